using System;
using UnityEngine;

/// <summary>
/// A transparent renderer of a map and the keys of the lightmap images it shows.
/// </summary>
[Serializable]
public class AlphaRendererData
{
    public Renderer renderer;
    public string shaderName;
    public string keyImage;
    public string keyImage1;
}
