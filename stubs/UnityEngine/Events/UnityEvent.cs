// Stand-in for Unity's UnityEngine.Events.UnityEventBase, UnityEvent and UnityEvent<T0..T2>: a list of
// listeners called in the order they were added. Listeners added or removed during Invoke take effect on
// the next Invoke.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public abstract class UnityEventBase
    {
        /// <summary>
        /// Only listeners added at run time are kept here, unlike Unity, which also stores and
        /// invokes the persistent listeners set up in the Inspector.
        /// </summary>
        [NonSerialized] internal readonly List<Delegate> m_Listeners = new List<Delegate>();

        public void RemoveAllListeners() { m_Listeners.Clear(); }

        internal void Add(Delegate call) { m_Listeners.Add(call); }

        /// <summary>
        /// This removes only the most recently added matching listener, unlike Unity, which removes
        /// every matching one.
        /// </summary>
        internal void Remove(Delegate call)
        {
            for (int i = m_Listeners.Count - 1; i >= 0; i--)
            {
                if (Equals(m_Listeners[i], call))
                {
                    m_Listeners.RemoveAt(i);
                    return;
                }
            }
        }

        internal Delegate[] Snapshot() { return m_Listeners.ToArray(); }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }

        public void Invoke()
        {
            foreach (var d in Snapshot()) ((UnityAction)d)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }

        public void Invoke(T0 arg0)
        {
            foreach (var d in Snapshot()) ((UnityAction<T0>)d)(arg0);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }

        public void Invoke(T0 arg0, T1 arg1)
        {
            foreach (var d in Snapshot()) ((UnityAction<T0, T1>)d)(arg0, arg1);
        }
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1, T2> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1, T2> call) { Remove(call); }

        public void Invoke(T0 arg0, T1 arg1, T2 arg2)
        {
            foreach (var d in Snapshot()) ((UnityAction<T0, T1, T2>)d)(arg0, arg1, arg2);
        }
    }
}
