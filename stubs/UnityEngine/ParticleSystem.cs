// Stand-in for Unity's UnityEngine.ParticleSystem: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem : Component
    {
    }
}
