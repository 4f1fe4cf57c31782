using UnityEngine;

/// <summary>
/// A radial (zoom) blur of the camera's picture around blurCenter (in screen fractions), blurFactor
/// strong, mixed with the sharp picture by lerpFactor, on a picture downSampleFactor times smaller.
/// The blurring is the engine's part; _Material is made from shader when first asked for.
/// </summary>
public class RadialBlurEffect : MonoBehaviour
{
    public Shader shader;
    public float blurFactor = 1f;
    public float lerpFactor = 0.5f;
    public int downSampleFactor = 2;
    public Vector2 blurCenter = new Vector2(0.5f, 0.5f);

    private Material material;

    public Material _Material
    {
        get
        {
            if (material == null && shader != null)
            {
                material = new Material(shader);
            }
            return material;
        }
    }
}
