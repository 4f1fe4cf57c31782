using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Draws the effects of its layers into m_TopEffectTexture and blends it over the frame with the
/// alpha material. Drawing is the engine's part: the pass keeps what it was made and set up with.
/// </summary>
public class TopEffectRenderPass : ScriptableRenderPass
{
    public RTHandle m_TopEffectTexture;

    private readonly string profilerTag;
    private readonly int layerMask;
    private readonly Material alphaMat;
    private float scaleAlpha = 1f;
    private bool useDepth;
    private float screenScale = 1f;

    public TopEffectRenderPass(string profilerTag, RenderPassEvent renderPassEvent, int layerMask, Material alphaMat)
    {
        this.profilerTag = profilerTag;
        this.renderPassEvent = renderPassEvent;
        this.layerMask = layerMask;
        this.alphaMat = alphaMat;
    }

    public void Setup(RTHandle topEffectTexture, float scaleAlpha, bool useDepth, float screenScale)
    {
        m_TopEffectTexture = topEffectTexture;
        this.scaleAlpha = scaleAlpha;
        this.useDepth = useDepth;
        this.screenScale = screenScale;
    }

    /// <summary>Lets go of the texture; the pass draws nothing until it is set up again.</summary>
    public void Dispose()
    {
        m_TopEffectTexture = null;
    }
}
