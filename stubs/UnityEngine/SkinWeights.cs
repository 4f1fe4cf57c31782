// Stand-in for Unity's UnityEngine.SkinWeights: how many bones may move a vertex.
namespace UnityEngine
{
    public enum SkinWeights
    {
        None = 0,
        OneBone = 1,
        TwoBones = 2,
        FourBones = 4,
        Unlimited = 255
    }
}
