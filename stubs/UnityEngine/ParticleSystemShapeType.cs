// Stand-in for Unity's UnityEngine.ParticleSystemShapeType: the named values the Lua wraps register.
namespace UnityEngine
{
    public enum ParticleSystemShapeType
    {
        Sphere = 0,
        Hemisphere = 1,
        Cone = 2,
        Box = 3,
        Mesh = 4,
        ConeVolume = 5,
        Circle = 6,
        SingleSidedEdge = 7,
        MeshRenderer = 8,
        SkinnedMeshRenderer = 9,
        BoxShell = 10,
        BoxEdge = 11,
        Donut = 12,
        Rectangle = 13,
        Sprite = 14,
        SpriteRenderer = 15,
    }
}
