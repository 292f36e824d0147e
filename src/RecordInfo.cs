/*
 * Component that records or restores its own transform hierarchy through RecordUtil under its
 * prefab ID.
 */
using UnityEngine;

public class RecordInfo : MonoBehaviour
{
	public int prefabId;

    [HideInInspector]
    public bool isInViewRect;
    
	public RecordData Serialized(int prefabUid = -1)
	{
        // Resets the shared depth counter so that this object is recorded as a root.
        RecordUtil.sDepth = -1;
		return RecordUtil.Serialized(transform, prefabId, prefabUid);
	}

	public void Deserialize(RecordData info)
	{
		RecordUtil.Deserialize(transform, info);
	}
}
