// Stand-in for Unity's UnityEngine.UI.GraphicRegistry: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public class GraphicRegistry
    {
    }
}
