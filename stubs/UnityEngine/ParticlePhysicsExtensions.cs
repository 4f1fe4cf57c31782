// Stand-in for Unity's UnityEngine.ParticlePhysicsExtensions: holds the values the Lua wraps set and read.
namespace UnityEngine
{
    /// <summary>
    /// Every method here does nothing or returns 0 and leaves the lists untouched, unlike Unity,
    /// which fills them with the trigger particles or collision events and writes changed particles
    /// back.
    /// </summary>
    public static class ParticlePhysicsExtensions
    {
        public static int GetTriggerParticles(UnityEngine.ParticleSystem arg0, UnityEngine.ParticleSystemTriggerEventType arg1, System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle> arg2, out UnityEngine.ParticleSystem.ColliderData arg3) { arg3 = default; return default; }
        public static void SetTriggerParticles(UnityEngine.ParticleSystem arg0, UnityEngine.ParticleSystemTriggerEventType arg1, System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle> arg2) { }
        public static void SetTriggerParticles(UnityEngine.ParticleSystem arg0, UnityEngine.ParticleSystemTriggerEventType arg1, System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle> arg2, int arg3, int arg4) { }
        public static int GetSafeCollisionEventSize(UnityEngine.ParticleSystem arg0) { return default; }
        public static int GetCollisionEvents(UnityEngine.ParticleSystem arg0, UnityEngine.GameObject arg1, System.Collections.Generic.List<UnityEngine.ParticleCollisionEvent> arg2) { return default; }
        public static int GetSafeTriggerParticlesSize(UnityEngine.ParticleSystem arg0, UnityEngine.ParticleSystemTriggerEventType arg1) { return default; }
        public static int GetTriggerParticles(UnityEngine.ParticleSystem arg0, UnityEngine.ParticleSystemTriggerEventType arg1, System.Collections.Generic.List<UnityEngine.ParticleSystem.Particle> arg2) { return default; }
    }
}
