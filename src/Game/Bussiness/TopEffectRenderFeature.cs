namespace Game.Bussiness
{
    /// <summary>
    /// The render pass that draws the battle's top effects; SetAlphaEffect switches its alpha blend
    /// on or off. Rendering is the engine's part, so only the switch is kept here.
    /// </summary>
    public class TopEffectRenderFeature
    {
        public static TopEffectRenderFeature Instance = new TopEffectRenderFeature();

        public bool isAlphaEffect;

        public void SetAlphaEffect(bool flag)
        {
            isAlphaEffect = flag;
        }
    }
}
