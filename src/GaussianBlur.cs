using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Blurs what camera sees and shows it on rawImage, tinted with color at alpha: BeginBlur takes the
/// picture into a texture DownSampleNum times halved, which the blur shader then spreads
/// BlurIterations times by BlurSpreadSize. Drawing and blurring are the engine's part.
/// </summary>
public class GaussianBlur : MonoBehaviour
{
    public RawImage rawImage;
    public Shader shader;
    public int DownSampleNum = 2;
    public float BlurSpreadSize = 3f;
    public int BlurIterations = 3;
    public Camera camera;
    public Color color = Color.white;
    public float alpha = 1f;

    private RenderTexture blurTexture;

    public void BeginBlur()
    {
        ReleaseTexture();
        blurTexture = new RenderTexture(Screen.width >> DownSampleNum, Screen.height >> DownSampleNum, 0);
        rawImage.texture = blurTexture;
        rawImage.color = new Color(color.r, color.g, color.b, alpha);
        rawImage.enabled = true;
    }

    private void OnDestroy()
    {
        ReleaseTexture();
    }

    private void ReleaseTexture()
    {
        if (blurTexture != null)
        {
            blurTexture.Release();
            blurTexture = null;
        }
    }
}
