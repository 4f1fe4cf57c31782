// Stand-in for Unity's UnityEngine.ParticleSystem.ColliderData: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        public struct ColliderData
        {
        }
    }
}
