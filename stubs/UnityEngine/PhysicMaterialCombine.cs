// Stand-in for Unity's UnityEngine.PhysicMaterialCombine: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum PhysicMaterialCombine
    {
    }
}
