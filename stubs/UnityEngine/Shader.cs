// Stand-in for Unity's UnityEngine.Shader: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class Shader : Object
    {
    }
}
