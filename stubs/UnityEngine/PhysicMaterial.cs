// Stand-in for Unity's UnityEngine.PhysicMaterial: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
    }
}
