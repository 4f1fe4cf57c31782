// Stand-in for Unity's player loop: the host (start/ or a test) calls PlayerLoop.Step once per frame. A frame
// advances Time, sends Start to behaviours not yet started, then Update, runs due Invoke calls, resumes
// coroutines, sends LateUpdate, resumes WaitForEndOfFrame coroutines and finally destroys what Destroy asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<InvokeCall> s_Invokes = new List<InvokeCall>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();

        private sealed class InvokeCall
        {
            public MonoBehaviour Owner;
            public string Method;
            public float Time;
        }

        /// <summary>Runs one frame of deltaTime unscaled seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);

            var behaviours = s_Behaviours.ToArray();
            foreach (var b in behaviours)
            {
                if (b.m_Started || !Alive(b) || !b.isActiveAndEnabled) continue;
                b.m_Started = true;
                var result = b.Send(b.messages.Start);
                if (result is IEnumerator routine && Alive(b) && b.gameObject.activeInHierarchy) StartCoroutine(b, routine, null);
            }
            // A behaviour without the message is passed over before its state is read.
            foreach (var b in behaviours)
                if (b.messages.Update != null && b.m_Started && Alive(b) && b.isActiveAndEnabled) b.Send(b.messages.Update);

            RunInvokes();
            ResumeCoroutines(false);

            foreach (var b in behaviours)
                if (b.messages.LateUpdate != null && b.m_Started && Alive(b) && b.isActiveAndEnabled) b.Send(b.messages.LateUpdate);

            ResumeCoroutines(true);
            RunDestroys();
        }

        private static bool Alive(Object o) { return !o.m_Destroyed; }

        internal static void Register(MonoBehaviour b) { s_Behaviours.Add(b); }

        internal static void Unregister(MonoBehaviour b) { s_Behaviours.Remove(b); }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            foreach (var pending in s_Destroys)
                if (ReferenceEquals(pending.Key, obj)) return;
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        private static void RunDestroys()
        {
            if (s_Destroys.Count == 0) return;
            var due = s_Destroys.FindAll(p => p.Value <= Time.time);
            s_Destroys.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) Object.DestroyNow(p.Key);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (var c in s_Coroutines.ToArray())
                if (ReferenceEquals(c.m_Owner, owner) && match(c)) Finish(c);
        }

        private static void Finish(Coroutine c)
        {
            c.m_Done = true;
            c.m_Stack.Clear();
            s_Coroutines.Remove(c);
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.m_Done || (c.m_Waiting is WaitForEndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && c.m_YieldFrame >= Time.frameCount) continue;
                if (c.m_Waiting is WaitForSeconds && Time.time < c.m_ResumeTime) continue;
                if (c.m_Waiting is Coroutine inner && !inner.m_Done) continue;
                Advance(c);
            }
        }

        /// <summary>Runs the coroutine until its next wait (or its end).</summary>
        private static void Advance(Coroutine c)
        {
            while (!c.m_Done)
            {
                // Only destruction ends a coroutine here. Unity also stops a behaviour's
                // coroutines when its GameObject is deactivated.
                if (c.m_Owner.m_Destroyed)
                {
                    Finish(c);
                    return;
                }
                IEnumerator top = c.m_Stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e, c.m_Owner);
                    Finish(c);
                    return;
                }
                if (c.m_Done) return;
                if (!moved)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0)
                    {
                        Finish(c);
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    c.m_Stack.Push(nested);
                    continue;
                }
                if (current is Coroutine inner && inner.m_Done) continue;
                c.m_Waiting = current;
                c.m_YieldFrame = Time.frameCount;
                if (current is WaitForSeconds wait) c.m_ResumeTime = Time.time + wait.m_Seconds;
                return;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            s_Invokes.Add(new InvokeCall { Owner = owner, Method = method, Time = Time.time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour owner)
        {
            s_Invokes.RemoveAll(i => ReferenceEquals(i.Owner, owner));
        }

        private static void RunInvokes()
        {
            foreach (var call in s_Invokes.ToArray())
            {
                if (call.Time > Time.time || !s_Invokes.Contains(call)) continue;
                s_Invokes.Remove(call);
                if (call.Owner.m_Destroyed) continue;
                var method = MonoBehaviour.FindMethod(call.Owner.GetType(), call.Method, 0);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + call.Owner.GetType().Name + "." + call.Method + " couldn't be called.");
                    continue;
                }
                call.Owner.Send(method);
            }
        }
    }
}
