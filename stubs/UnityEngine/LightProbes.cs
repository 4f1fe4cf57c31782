// Stand-in for Unity's UnityEngine.LightProbes: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class LightProbes : Object
    {
    }
}
