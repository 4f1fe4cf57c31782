// Stand-in for Unity's UnityEngine.MonoBehaviour: the game's script components. The stand-in sends their
// messages (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), found by reflection whatever
// their access, and runs their coroutines and Invoke calls; PlayerLoop.Step drives the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_EnableSent;
        [NonSerialized] internal bool m_Registered;

        // ---- messages ----

        internal sealed class Messages
        {
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy;
        }

        private static readonly Dictionary<Type, Messages> s_Messages = new Dictionary<Type, Messages>();

        [NonSerialized] private Messages m_Messages;

        /// <summary>The messages of this behaviour's type, looked up once per type and kept on first use.</summary>
        internal Messages messages
        {
            get
            {
                if (m_Messages != null) return m_Messages;
                Type type = GetType();
                if (!s_Messages.TryGetValue(type, out m_Messages))
                {
                    m_Messages = new Messages
                    {
                        Awake = FindMethod(type, "Awake", 0),
                        OnEnable = FindMethod(type, "OnEnable", 0),
                        Start = FindMethod(type, "Start", 0),
                        Update = FindMethod(type, "Update", 0),
                        LateUpdate = FindMethod(type, "LateUpdate", 0),
                        OnDisable = FindMethod(type, "OnDisable", 0),
                        OnDestroy = FindMethod(type, "OnDestroy", 0),
                    };
                    s_Messages[type] = m_Messages;
                }
                return m_Messages;
            }
        }

        internal override void OnActivationChanged()
        {
            Refresh();
            if (!m_Destroyed && !m_GameObject.activeInHierarchy) PlayerLoop.StopCoroutine(this, c => true);
        }

        internal override void OnEnabledChanged() { Refresh(); }

        /// <summary>Brings the messages sent in line with the state: Awake once active, OnEnable/OnDisable as
        /// active-and-enabled changes.</summary>
        private void Refresh()
        {
            if (m_Destroyed || m_GameObject == null) return;
            if (!m_Registered)
            {
                m_Registered = true;
                PlayerLoop.Register(this);
            }
            if (!m_Awoken)
            {
                if (!m_GameObject.activeInHierarchy) return;
                m_Awoken = true;
                Send(messages.Awake);
                if (m_Destroyed) return;
            }
            bool shouldBeEnabled = isActiveAndEnabled;
            if (shouldBeEnabled && !m_EnableSent)
            {
                m_EnableSent = true;
                Send(messages.OnEnable);
            }
            else if (!shouldBeEnabled && m_EnableSent)
            {
                m_EnableSent = false;
                Send(messages.OnDisable);
            }
        }

        internal override void BeforeDestroy(bool disablePass)
        {
            if (disablePass)
            {
                if (m_EnableSent)
                {
                    m_EnableSent = false;
                    Send(messages.OnDisable);
                }
                return;
            }
            if (m_Awoken)
            {
                m_Awoken = false;
                Send(messages.OnDestroy);
            }
            PlayerLoop.StopCoroutine(this, c => true);
            PlayerLoop.CancelInvokes(this);
            PlayerLoop.Unregister(this);
        }

        // ---- coroutines ----

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return PlayerLoop.StartCoroutine(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            if (m_GameObject == null || !m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var routine = (IEnumerator)method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
            return PlayerLoop.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(IEnumerator routine) { PlayerLoop.StopCoroutine(this, c => ReferenceEquals(c.m_Routine, routine)); }

        public void StopCoroutine(Coroutine routine) { PlayerLoop.StopCoroutine(this, c => ReferenceEquals(c, routine)); }

        public void StopCoroutine(string methodName) { PlayerLoop.StopCoroutine(this, c => c.m_MethodName == methodName); }

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time); }

        /// <summary>An instance method of that name and parameter count, whatever its access, on the type or a base
        /// below MonoBehaviour.</summary>
        internal static MethodInfo FindMethod(Type type, string methodName, int parameterCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && m.GetParameters().Length == parameterCount) return m;
            }
            return null;
        }
    }
}
