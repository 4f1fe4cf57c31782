using System;
using UnityEngine;

/// <summary>One lightmap slot of a map: its far and near textures and their asset keys.</summary>
[Serializable]
public class LightingMapData
{
    public int originIndex;

    public Texture2D lightMapFar;

    public Texture2D lightMapNear;

    public string keyFar;

    public string keyNear;
}
