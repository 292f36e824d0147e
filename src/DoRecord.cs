using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the child records of the recorded transform trees.
/// </summary>
public class DoRecord : MonoBehaviour
{
	public List<RecordData> otherChildDataList = new List<RecordData>();

	/// <summary>
	/// The record of a tree's child by its depth and its index among its siblings; null when none.
	/// </summary>
	public RecordData GetChildRecordData(int prefabUid, int depth, int width)
	{
		return otherChildDataList.Find(d => d.prefabUid == prefabUid && d.mDepth == depth && d.mWidth == width);
	}
}
