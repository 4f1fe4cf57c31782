// Stand-in for Unity's UnityEngine.ColorSpace: the colour space rendering works in.
namespace UnityEngine
{
    public enum ColorSpace
    {
        Uninitialized = -1,
        Gamma = 0,
        Linear = 1,
    }
}
