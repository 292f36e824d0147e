/*
 * Records and restores a transform, its lightmap settings and its children, using static depth
 * counters to place each child in the hierarchy. Child records are not nested in their parent but
 * collected in the scene's DoRecord list, and they are looked up there by prefab UID, depth and
 * sibling index.
 */
using UnityEngine;


public class RecordUtil
{
	public static int sDepth = -1;

	public static int dDepth = -1;

	public static RecordData Serialized(Transform trans, int prefabId,int prefabUid = -1)
	{
		RecordData serializedInfo = new RecordData();
		serializedInfo.prefabId = prefabId;
		serializedInfo.position = trans.position;
		serializedInfo.rotation = trans.rotation;
		serializedInfo.localScale = trans.localScale;
		serializedInfo.prefabUid = prefabUid;
		
		// Only the root, at depth -1, keeps a parent reference.
		serializedInfo.mDepth = sDepth;
		if (sDepth == -1) {
			serializedInfo.mParent = trans.parent;
		}

		if (trans.gameObject.GetComponent<Renderer> () != null) {
			serializedInfo.lightmap = new LightmapData ();
			serializedInfo.lightmap.lightmapIndex = trans.gameObject.GetComponent<Renderer> ().lightmapIndex;
			serializedInfo.lightmap.lightmapTilingOffset = trans.gameObject.GetComponent<Renderer> ().lightmapScaleOffset;
		}

		if (trans.childCount > 0) {
			DoRecord doRecord = GameObject.FindObjectOfType <DoRecord> ();
			// Without a DoRecord in the scene, no children are recorded.
			if (doRecord != null) {
				for (int s = 0; s < trans.childCount; s++) {
					// The depth is raised before each child and lowered at the end of that child's
					// call, so a direct child records 0 and its children record 1. For example,
					// the root is -1, a child 0 and a grandchild 1, and the depth is back to -1
					// after each direct child.
					sDepth++;

					RecordData childRecordData = Serialized (trans.GetChild (s), prefabId,prefabUid);
					childRecordData.mWidth = s;
					
					doRecord.otherChildDataList.Add (childRecordData);
				}
			}
		} else {
			serializedInfo.childData = null;
		}

		if(sDepth > -1)
		{
			sDepth --;

		}

		return serializedInfo;
	}

    public static void Deserialize(Transform trans, RecordData info)
    {

		trans.position = info.position;
		trans.rotation = info.rotation;
		trans.localScale = info.localScale;
		
		if (info.mParent != null) {
			trans.parent = info.mParent;
		}

		if (trans.gameObject.GetComponent<Renderer> () != null) {
			trans.gameObject.GetComponent<Renderer> ().lightmapIndex = info.lightmap.lightmapIndex;
			trans.gameObject.GetComponent<Renderer> ().lightmapScaleOffset = info.lightmap.lightmapTilingOffset;
		}


		DoRecord doRecord = GameObject.FindObjectOfType <DoRecord> ();
		if (doRecord != null) {
			for (int s = 0; s < trans.childCount; s++) {
				// This mirrors the recording depths, so the lookup key matches what Serialized
				// stored: prefab UID, depth and sibling index.
				dDepth ++;
				RecordData childRecordData = doRecord.GetChildRecordData (info.prefabUid,dDepth,s);
				// A missing record leaves that child and its subtree as they are; the depth raised for
				// it is lowered here, as the child's own call would have done.
				if (childRecordData != null) {
					Deserialize (trans.GetChild (s), childRecordData);
				} else {
					dDepth --;
				}
			}
		} 


		if(dDepth > -1)
		{
			dDepth --;
		}
    }
}
