// Stand-in for Unity Standard Assets' ColorCorrectionCurves image effect: holds its curves and
// colours, and UpdateParameters bakes the curves into 256-wide lookup textures (one row each for
// red, green and blue; the depth curves likewise) as the effect's shaders would sample them.
using UnityEngine;

public class ColorCorrectionCurves : PostEffectsBase
{
    public enum ColorCorrectionMode
    {
        Simple = 0,
        Advanced = 1
    }

    public AnimationCurve redChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public AnimationCurve greenChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public AnimationCurve blueChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public bool useDepthCorrection;
    public AnimationCurve zCurve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public AnimationCurve depthRedChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public AnimationCurve depthGreenChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public AnimationCurve depthBlueChannel = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
    public float saturation = 1f;
    public bool selectiveCc;
    public Color selectiveFromColor = Color.white;
    public Color selectiveToColor = Color.white;
    public ColorCorrectionMode mode;
    public bool updateTextures = true;

    public Shader colorCorrectionCurvesShader;
    public Shader simpleColorCorrectionCurvesShader;
    public Shader colorCorrectionSelectiveShader;

    Texture2D rgbChannelTex;
    Texture2D rgbDepthChannelTex;
    Texture2D zCurveTex;

    public void SetShader(Shader simpleShader, Shader curvesShader, Shader selectiveShader)
    {
        simpleColorCorrectionCurvesShader = simpleShader;
        colorCorrectionCurvesShader = curvesShader;
        colorCorrectionSelectiveShader = selectiveShader;
    }

    /// <summary>True when the shaders the current mode needs are set; makes the lookup textures.</summary>
    public override bool CheckResources()
    {
        CheckSupport(mode == ColorCorrectionMode.Advanced);
        // Only checks that the shader is set; the Standard Assets version also builds a material
        // from each shader and fails when the shader is not supported.
        bool ok = CheckShader(mode == ColorCorrectionMode.Advanced ? colorCorrectionCurvesShader : simpleColorCorrectionCurvesShader);
        if (ok && selectiveCc) ok = CheckShader(colorCorrectionSelectiveShader);
        if (rgbChannelTex == null) rgbChannelTex = new Texture2D(256, 4, TextureFormat.ARGB32, false, true);
        if (rgbDepthChannelTex == null) rgbDepthChannelTex = new Texture2D(256, 4, TextureFormat.ARGB32, false, true);
        if (zCurveTex == null) zCurveTex = new Texture2D(256, 1, TextureFormat.ARGB32, false, true);
        rgbChannelTex.wrapMode = TextureWrapMode.Clamp;
        rgbDepthChannelTex.wrapMode = TextureWrapMode.Clamp;
        zCurveTex.wrapMode = TextureWrapMode.Clamp;
        return ok && isSupported;
    }

    public void UpdateParameters()
    {
        CheckResources();
        if (redChannel == null || greenChannel == null || blueChannel == null) return;
        for (int i = 0; i < 256; i++)
        {
            float t = i / 255f;
            float r = Mathf.Clamp01(redChannel.Evaluate(t));
            float g = Mathf.Clamp01(greenChannel.Evaluate(t));
            float b = Mathf.Clamp01(blueChannel.Evaluate(t));
            rgbChannelTex.SetPixel(i, 0, new Color(r, r, r));
            rgbChannelTex.SetPixel(i, 1, new Color(g, g, g));
            rgbChannelTex.SetPixel(i, 2, new Color(b, b, b));
            float z = Mathf.Clamp01(zCurve.Evaluate(t));
            zCurveTex.SetPixel(i, 0, new Color(z, z, z));
            r = Mathf.Clamp01(depthRedChannel.Evaluate(t));
            g = Mathf.Clamp01(depthGreenChannel.Evaluate(t));
            b = Mathf.Clamp01(depthBlueChannel.Evaluate(t));
            rgbDepthChannelTex.SetPixel(i, 0, new Color(r, r, r));
            rgbDepthChannelTex.SetPixel(i, 1, new Color(g, g, g));
            rgbDepthChannelTex.SetPixel(i, 2, new Color(b, b, b));
        }
        rgbChannelTex.Apply();
        rgbDepthChannelTex.Apply();
        zCurveTex.Apply();
    }

    /// <summary>
    /// The textures are baked once here, but this stub has no OnRenderImage, so nothing draws them,
    /// unlike the Standard Assets effect, which renders the camera image through these textures.
    /// </summary>
    void Start()
    {
        UpdateParameters();
    }
}
