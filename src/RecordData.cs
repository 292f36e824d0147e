/*
 * Serializable records of a transform's pose, its lightmap settings and its place in the
 * hierarchy.
 */
using UnityEngine;
using System;

[Serializable]
public class LightmapData
{
    public Vector4 lightmapTilingOffset;
    public int lightmapIndex;
}

[Serializable]
public class RecordData
{
    public int prefabId;
    public Vector3 position;
    public Vector3 localScale;
    public Quaternion rotation;
    public LightmapData lightmap;
    [NonSerialized]
    public RecordData[] childData;
    public int prefabUid = -1;

    public bool isActive;

    public Transform mParent;
    /// <summary>
    /// mDepth is the nesting level below the recorded root and mWidth the sibling index, and both
    /// stay -1 for the root.
    /// </summary>
    public int mDepth = -1;
    public int mWidth = -1;

}
