// Stand-in for Unity's UnityEngine.Rendering.Universal.ClearFlag: holds the values the Lua wraps set and read.
namespace UnityEngine.Rendering.Universal
{
    [System.Flags] public enum ClearFlag
    {
    }
}
