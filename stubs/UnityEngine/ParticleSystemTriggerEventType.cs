// Stand-in for Unity's UnityEngine.ParticleSystemTriggerEventType: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    public enum ParticleSystemTriggerEventType
    {
    }
}
