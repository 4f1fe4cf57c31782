// Stand-in for the game's URP RenderingUtils: flipScene asks the renderer to draw the scene mirrored; only
// held here.
namespace UnityEngine.Rendering.Universal
{
    public static class RenderingUtils
    {
        public static bool flipScene;
    }
}
