// Stand-in for Unity's UnityEngine.ComputeBufferType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ComputeBufferType
    {
        Default = 0,
        Raw = 1,
        Append = 2,
        Counter = 3,
        Constant = 4,
        Structured = 5,
        IndirectArguments = 6,
    }
}
