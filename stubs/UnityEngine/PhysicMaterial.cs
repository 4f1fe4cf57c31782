// Stand-in for Unity's UnityEngine.PhysicMaterial: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
        public float dynamicFriction { get; set; }
        public float staticFriction { get; set; }
        public UnityEngine.PhysicMaterialCombine frictionCombine { get; set; }
        public UnityEngine.PhysicMaterialCombine bounceCombine { get; set; }
        public float bounciness { get; set; }
        public PhysicMaterial() { }
        public PhysicMaterial(string name) { this.name = name; }
    }
}
