// Stand-in for Unity's UnityEngine.AnimatorControllerParameterType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum AnimatorControllerParameterType
    {
        Float = 0,
        Int = 1,
        Bool = 2,
        Trigger = 3,
    }
}
