// Stand-in for Unity's UnityEngine.Canvas: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public delegate void WillRenderCanvases();
    }
}
