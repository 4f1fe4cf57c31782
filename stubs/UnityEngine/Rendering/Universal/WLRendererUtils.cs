// Stand-in for the game's URP render texture helper: the common render texture the blur writes and a few
// numbered temporary ones, made once at screen size.
namespace UnityEngine.Rendering.Universal
{
    public static class WLRendererUtils
    {
        public enum TempRt
        {
            SlotID1,
            SlotID2,
            SlotID3,
            SlotID4
        }

        static RenderTexture s_CommonRt;
        static readonly RenderTexture[] s_TempRts = new RenderTexture[4];

        public static RenderTexture GetCommonRt()
        {
            return s_CommonRt ?? (s_CommonRt = new RenderTexture(Screen.width, Screen.height, 0));
        }

        public static RenderTexture GetTempRt(TempRt slot)
        {
            return GetTempRt((int)slot);
        }

        public static RenderTexture GetTempRt(int slot)
        {
            return s_TempRts[slot] ?? (s_TempRts[slot] = new RenderTexture(Screen.width, Screen.height, 0));
        }
    }
}
