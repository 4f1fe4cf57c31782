// Stand-in for Unity's UnityEngine.Graphics: GPU copies and render targets. Nothing is drawn here; the
// target set last is kept as RenderTexture.active, as in Unity.
namespace UnityEngine
{
    public class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest) { }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1) { }

        public static void SetRenderTarget(RenderTexture rt)
        {
            RenderTexture.active = rt;
        }
    }
}
