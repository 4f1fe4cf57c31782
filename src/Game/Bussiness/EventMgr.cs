/*
 * Routes named events to per-name EventLib instances held by the single static Instance. The
 * AddListener overloads check the name and handler with AssertExUtils, create the EventLib for a
 * name on first use and pass the callback on. RemoveListener, RemoveAllListener and Fire look the
 * name up and do nothing for a name that was never registered. The generic arity chosen at the
 * call site decides which stored callbacks a Fire reaches, because EventLib invokes only delegates
 * whose type fits. Entries in events are never removed, so an EventLib created for a name stays in
 * place after its listeners are cleared.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 事件管理器
    /// </summary>
    public class EventMgr
    {
        /// <summary>
        /// This field is set when the type initializes. Since the constructor is private, it is the
        /// only place this class builds an instance, and every caller shares its dictionary.
        /// </summary>
        public static EventMgr Instance = new EventMgr();

        /// <summary>
        /// Maps an event name to its EventLib. Inside an EventLib, listeners are further keyed by
        /// callback method name, so two listeners for one event whose methods share a name are
        /// combined and both run.
        /// </summary>
        Dictionary<string, EventLib> events = new Dictionary<string, EventLib>();

        private EventMgr() { }

        #region 委托类型事件
        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        public void AddListener(string eventName, Action handler)
        {
            // Both checks go through AssertExUtils. If they let a null name pass, the TryGetValue
            // below throws ArgumentNullException.
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            // The first listener for a name creates its EventLib, and later listeners reuse it.
            if (!events.TryGetValue(eventName, out var eventLib))
            {
                eventLib = new EventLib();
                events[eventName] = eventLib;
            }

            // The callback's method name, not eventName, decides which entry inside the EventLib
            // it joins.
            eventLib.Add(handler);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        public void AddListener<T>(string eventName, Action<T> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (!events.TryGetValue(eventName, out var eventLib))
            {
                eventLib = new EventLib();
                events[eventName] = eventLib;
            }

            // For example, AddListener<int>("hp", OnHp) followed by Fire("hp", 5) reaches OnHp,
            // since the int argument infers T = int.
            eventLib.Add(handler);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        public void AddListener<T, X>(string eventName, Action<T, X> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (!events.TryGetValue(eventName, out var eventLib))
            {
                eventLib = new EventLib();
                events[eventName] = eventLib;
            }

            // Listeners of different arities can share one event name as long as their method
            // names differ. Each Fire overload reaches only the listeners of its own shape.
            eventLib.Add(handler);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        public void AddListener<T, X, Y>(string eventName, Action<T, X, Y> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (!events.TryGetValue(eventName, out var eventLib))
            {
                eventLib = new EventLib();
                events[eventName] = eventLib;
            }

            eventLib.Add(handler);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        /// <typeparam name="X"></typeparam>
        /// <typeparam name="Y"></typeparam>
        public void AddListener<T, X, Y, Z>(string eventName, Action<T, X, Y, Z> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (!events.TryGetValue(eventName, out var eventLib))
            {
                eventLib = new EventLib();
                events[eventName] = eventLib;
            }

            eventLib.Add(handler);
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        /// <typeparam name="X"></typeparam>
        /// <typeparam name="Y"></typeparam>
        public void AddListener<T, X, Y, Z, W>(string eventName, Action<T, X, Y, Z, W> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (!events.TryGetValue(eventName, out var eventLib))
            {
                eventLib = new EventLib();
                events[eventName] = eventLib;
            }

            // Five arguments is the widest shape offered here and by EventLib.
            eventLib.Add(handler);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        public void RemoveListener(string eventName, Action handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            // Removing from an unknown event name does nothing. Once the name exists, EventLib's
            // own checks apply, and in debug builds they throw when the callback's method name has
            // no entry.
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // The EventLib stays in events even when this call removes its last listener.
                eventLib.Remove(handler);
            }
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        public void RemoveListener<T>(string eventName, Action<T> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // Delegate removal matches on target and method, so passing a fresh delegate for
                // the same method of the same object removes the one added earlier.
                eventLib.Remove(handler);
            }
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        public void RemoveListener<T, X>(string eventName, Action<T, X> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // T and X must match the types used at AddListener. In debug builds, a different
                // delegate type under the same method name throws inside EventLib.
                eventLib.Remove(handler);
            }
        }


        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        public void RemoveListener<T, X, Y>(string eventName, Action<T, X, Y> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                eventLib.Remove(handler);
            }
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        public void RemoveListener<T, X, Y, Z>(string eventName, Action<T, X, Y, Z> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                eventLib.Remove(handler);
            }
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        public void RemoveListener<T, X, Y, Z, W>(string eventName, Action<T, X, Y, Z, W> handler)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            AssertExUtils.IsNotNull(handler, "必须传入回调函数");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                eventLib.Remove(handler);
            }
        }

        /// <summary>
        /// 移除所有的监听
        /// </summary>
        /// <param name="eventName">监听的事件名</param>
        public void RemoveAllListener(string eventName)
        {
            // Unlike the other members, this one takes no handler, so only the name is checked.
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // Clears every listener of this event but keeps the empty EventLib in events, so a
                // later AddListener reuses it.
                eventLib.RemoveAll();
            }
        }
        #endregion

        #region 事件分发
        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="eventName">事件名</param>
        public void Fire(string eventName)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            // Firing a name nobody has listened to does nothing, so a publisher can fire before
            // any listener is registered.
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // Only parameterless Action listeners on this name run. Listeners registered with
                // arguments are skipped.
                eventLib.Fire();
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <typeparam name="T">参数类型</typeparam>
        public void Fire<T>(string eventName, T arg1)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // For example, Fire("hp", 5L) infers T = long and skips an Action<int> listener
                // without any error. Passing an int value, or calling Fire<int> explicitly,
                // reaches it.
                eventLib.Fire(arg1);
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="arg1">参数1</param>
        /// <param name="arg2">参数2</param>
        /// <typeparam name="T">参数类型1</typeparam>
        /// <typeparam name="X">参数类型2</typeparam>
        public void Fire<T, X>(string eventName, T arg1, X arg2)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // Listeners run synchronously on the calling thread before Fire returns. An
                // exception thrown in one of them propagates to this caller.
                eventLib.Fire(arg1, arg2);
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="arg1">参数1</param>
        /// <param name="arg2">参数2</param>
        /// <param name="arg3">参数3</param>
        /// <typeparam name="T">参数类型1</typeparam>
        /// <typeparam name="X">参数类型2</typeparam>
        /// <typeparam name="Y">参数类型3</typeparam>
        public void Fire<T, X, Y>(string eventName, T arg1, X arg2, Y arg3)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // The same argument values go to every matching listener, so a reference argument
                // is shared, and changes one listener makes to it are visible to listeners called
                // after it.
                eventLib.Fire(arg1, arg2, arg3);
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="arg1">参数1</param>
        /// <param name="arg2">参数2</param>
        /// <param name="arg3">参数3</param>
        /// <param name="arg4">参数4</param>
        /// <typeparam name="T">参数类型1</typeparam>
        /// <typeparam name="X">参数类型2</typeparam>
        /// <typeparam name="Y">参数类型3</typeparam>
        /// <typeparam name="Z">参数类型4</typeparam>
        public void Fire<T, X, Y, Z>(string eventName, T arg1, X arg2, Y arg3, Z arg4)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // Because EventLib snapshots its delegates, a listener may call AddListener or
                // RemoveListener on this event during dispatch, and the change applies from the
                // next Fire.
                eventLib.Fire(arg1, arg2, arg3, arg4);
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="eventName">事件名</param>
        /// <param name="arg1">参数1</param>
        /// <param name="arg2">参数2</param>
        /// <param name="arg3">参数3</param>
        /// <param name="arg4">参数4</param>
        /// <param name="arg5">参数5</param>
        /// <typeparam name="T">参数类型1</typeparam>
        /// <typeparam name="X">参数类型2</typeparam>
        /// <typeparam name="Y">参数类型3</typeparam>
        /// <typeparam name="Z">参数类型4</typeparam>
        public void Fire<T, X, Y, Z, W>(string eventName, T arg1, X arg2, Y arg3, Z arg4, W arg5)
        {
            AssertExUtils.IsTrue(!string.IsNullOrEmpty(eventName), "事件名要为字符串");
            if (events.TryGetValue(eventName, out var eventLib))
            {
                // The arity and types must line up with the AddListener call. A listener added
                // with four type parameters is not reached by this five-argument overload.
                eventLib.Fire(arg1, arg2, arg3, arg4, arg5);
            }
        }
        #endregion
    }
}
