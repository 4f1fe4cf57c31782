// Stand-in for Unity's UnityEngine.PlatformEffector2D: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class PlatformEffector2D : Effector2D
    {
    }
}
