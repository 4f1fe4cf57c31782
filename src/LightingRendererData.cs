using System;
using UnityEngine;

/// <summary>
/// A lightmapped renderer of a map: its lightmap slot and scale-offset, up to four texture keys
/// and the shader it is drawn with.
/// </summary>
[Serializable]
public class LightingRendererData
{
    public Renderer renderer;

    public int lightmapIndex;

    public Vector4 lightmapScaleOffset;

    public string keyImage;

    public string keyImage1;

    public string keyImage2;

    public string keyImage3;

    public string shaderName;
}
