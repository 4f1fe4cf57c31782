// Stand-in for the game's URP blur feature: while active and isBlur is set it renders the screen blurred,
// at settings.renderScale, into the common render texture (WLRendererUtils.GetCommonRt). Nothing is
// drawn here; the values are held.
namespace UnityEngine.Rendering.Universal
{
    public class WLBlurFeature : ScriptableRendererFeature
    {
        public class BlurSettings
        {
            public float renderScale = 1f;
        }

        static WLBlurFeature s_Instance;

        public static WLBlurFeature Instance
        {
            get { return s_Instance ?? (s_Instance = CreateInstance<WLBlurFeature>()); }
        }

        public BlurSettings settings = new BlurSettings();
        public bool isBlur;
    }
}
