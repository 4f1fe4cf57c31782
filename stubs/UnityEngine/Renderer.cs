// Stand-in for Unity's UnityEngine.Renderer: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Renderer : Component
    {
    }
}
