using UnityEngine;
using UnityEngine.UI;

namespace Coffee.UIExtensions
{
    /// <summary>
    /// A band of light that sweeps across the graphic: effectFactor is the band's position (0 to 1),
    /// which Play runs up over duration seconds. The shader draws the band from these parameters, so the
    /// vertices are left as they are.
    /// </summary>
    [LuaInterface.CustomLuaClass]
    public class UIShiny : UIEffectBase
    {
        public float effectFactor = 0f;
        public float width = 0.25f;
        public float softness = 1f;
        public float brightness = 1f;
        public float gloss = 1f;
        public float rotation = 0f;
        public EffectArea effectArea = EffectArea.RectTransform;
        public float duration = 1f;
        public AnimatorUpdateMode updateMode = AnimatorUpdateMode.Normal;

        private bool playing;

        public string shaderName { get { return "UI/Hidden/UI-Effect-Shiny"; } }

        public void Play(bool reset = true)
        {
            if (reset) effectFactor = 0f;
            playing = true;
        }

        public void Stop(bool reset = true)
        {
            playing = false;
            if (reset) effectFactor = 0f;
        }

        void Update()
        {
            if (!playing) return;
            float delta = updateMode == AnimatorUpdateMode.UnscaledTime ? Time.unscaledDeltaTime : Time.deltaTime;
            effectFactor = duration > 0f ? Mathf.Min(1f, effectFactor + delta / duration) : 1f;
            if (effectFactor >= 1f) playing = false;
        }

        public override void ModifyMesh(VertexHelper vh)
        {
        }

        public void ModifyMesh(Mesh mesh)
        {
        }
    }
}
