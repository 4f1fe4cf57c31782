// Stand-in for Unity's UnityEngine.ComputeShader: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public sealed class ComputeShader : Object
    {
    }
}
