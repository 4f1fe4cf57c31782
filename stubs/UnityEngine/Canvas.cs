// Stand-in for Unity's UnityEngine.Canvas: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();

        public RenderMode renderMode { get; set; }
        public Camera worldCamera { get; set; }
        public float planeDistance { get; set; } = 100f;
        public bool pixelPerfect { get; set; }
        public bool overrideSorting { get; set; }
        public int sortingOrder { get; set; }
        public AdditionalCanvasShaderChannels additionalShaderChannels { get; set; }

        /// <summary>Brings every canvas's layout up to date; layout is not computed here, so there is nothing to do.</summary>
        public static void ForceUpdateCanvases() { }
    }
}
