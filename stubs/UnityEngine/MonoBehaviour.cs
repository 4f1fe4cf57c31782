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

        internal Messages messages
        {
            get
            {
                Type type = GetType();
                Messages m;
                if (!s_Messages.TryGetValue(type, out m))
                {
                    m = new Messages
                    {
                        Awake = FindMessage(type, "Awake"),
                        OnEnable = FindMessage(type, "OnEnable"),
                        Start = FindMessage(type, "Start"),
                        Update = FindMessage(type, "Update"),
                        LateUpdate = FindMessage(type, "LateUpdate"),
                        OnDisable = FindMessage(type, "OnDisable"),
                        OnDestroy = FindMessage(type, "OnDestroy"),
                    };
                    s_Messages[type] = m;
                }
                return m;
            }
        }

        /// <summary>A parameterless instance method of that name on the type or a base below MonoBehaviour.</summary>
        internal static MethodInfo FindMessage(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        /// <summary>Calls a message; an exception is logged, as the engine does, and the frame goes on.</summary>
        internal object Send(MethodInfo method)
        {
            if (method == null) return null;
            try
            {
                return method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, this);
                return null;
            }
        }

        internal override void OnActivationChanged()
        {
            Refresh();
            if (!m_Destroyed && !m_GameObject.activeInHierarchy) PlayerLoop.StopCoroutines(this);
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
            PlayerLoop.StopCoroutines(this);
            PlayerLoop.CancelInvokes(this, null);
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
            var method = FindMethod(methodName, value == null ? 0 : 1);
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

        public void StopAllCoroutines() { PlayerLoop.StopCoroutines(this); }

        // ---- Invoke ----

        public void Invoke(string methodName, float time) { PlayerLoop.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (repeatRate <= 0.00001f && repeatRate != 0f) throw new UnityException("Invoke repeat rate has to be larger than 0.00001F)");
            PlayerLoop.AddInvoke(this, methodName, time, repeatRate);
        }

        public void CancelInvoke() { PlayerLoop.CancelInvokes(this, null); }

        public void CancelInvoke(string methodName) { PlayerLoop.CancelInvokes(this, methodName); }

        public bool IsInvoking() { return PlayerLoop.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return PlayerLoop.IsInvoking(this, methodName); }

        internal MethodInfo FindMethod(string methodName, int parameterCount)
        {
            for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == methodName && m.GetParameters().Length == parameterCount) return m;
            }
            return null;
        }
    }
}
