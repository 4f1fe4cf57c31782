// Stand-in for Unity's UnityEngine.AnimatorUpdateMode: which clock an animation is stepped by.
namespace UnityEngine
{
    public enum AnimatorUpdateMode
    {
        Normal = 0,
        AnimatePhysics = 1,
        UnscaledTime = 2,
    }
}
