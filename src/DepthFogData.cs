using System;
using UnityEngine;

/// <summary>
/// The height fog of a map: its colour and density, the heights where it starts and ends, and the
/// scrolling noise texture (by asset key) that stirs it.
/// </summary>
[Serializable]
public class DepthFogData
{
    public bool isFog;

    public Color fogColor;

    public float fogDensity;

    public float fogUnderStart;

    public float fogTopEnd;

    public float worldPosScale;

    public float NoiseSpeedX;

    public float NoiseSpeedY;

    public float HeightNoiseScale;

    public string keyImage;
}
