using System;
using UnityEngine;

/// <summary>The distance fog of a map as the lighting settings hold it; forceRef marks it to be applied even when unchanged.</summary>
[Serializable]
public class LightingFogData
{
    public bool forceRef;

    public bool isFog;

    public FogMode fogMode = FogMode.Linear;

    public Color fogColor;

    public float fogStartDistance;

    public float fogEndDistance;

    public float fogDensity;
}
