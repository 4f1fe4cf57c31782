// Stand-in for Unity's UnityEngine.UI.DefaultControls: holds the values the Lua wraps set and read.
namespace UnityEngine.UI
{
    public static partial class DefaultControls
    {
    }
}
