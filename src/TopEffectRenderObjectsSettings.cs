using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;

/// <summary>
/// What the top-effect pass draws and how: when it runs, the layers of the effects, the material
/// that blends them in with their alpha (scaled by scaleAlpha), whether depth is tested, and the
/// scale of its texture against the screen.
/// </summary>
[Serializable]
public class TopEffectRenderObjectsSettings
{
    public RenderPassEvent Event;

    public LayerMask LayerMask;

    public Material AlphaMat;

    public float scaleAlpha = 1f;

    public bool useDepth;

    public float alpha = 1f;

    public float screenScale = 1f;
}
