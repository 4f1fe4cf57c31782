// Stand-in for Unity's UnityEngine.ParticleSystem.MainModule: as in Unity, the module is a struct whose
// properties read and write the particle system it came from.
namespace UnityEngine
{
    public partial class ParticleSystem
    {
        bool m_UseUnscaledTime;
        float m_SimulationSpeed = 1f;
        MinMaxCurve m_StartLifetime = new MinMaxCurve(5f);

        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public bool useUnscaledTime
            {
                get { return m_System.m_UseUnscaledTime; }
                set { m_System.m_UseUnscaledTime = value; }
            }

            public float simulationSpeed
            {
                get { return m_System.m_SimulationSpeed; }
                set { m_System.m_SimulationSpeed = value; }
            }

            public MinMaxCurve startLifetime
            {
                get { return m_System.m_StartLifetime; }
                set { m_System.m_StartLifetime = value; }
            }
        }
    }
}
