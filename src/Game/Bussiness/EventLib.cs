/*
 * Keeps a table of listeners keyed by the name of the callback method, combining delegates added
 * under the same name into one multicast delegate. Add and Remove go through OnLinstenerAdding and
 * OnLinstenerRemoving to get that key and, in debug builds, to reject a delegate whose type
 * differs from the stored one. After a removal, OnLinstenerRemoved drops the key once no delegate
 * is left. The Fire overloads snapshot the stored delegates and invoke those whose type fits the
 * given arguments, so one instance can hold listeners of different arities side by side. __delete
 * empties the table.
 */
using System;
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 单个事件的相关
    /// </summary>
    public class EventLib : BaseClass
    {
        /// <summary>
        /// Maps a method name to its combined delegate. Listeners on different objects whose
        /// methods share a name, for example two instances' OnHit, land in one entry and both run
        /// on Fire. A null value exists only between OnLinstenerAdding and the combine that follows
        /// it.
        /// </summary>
        Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();

        
        /// <summary>
        /// 销毁事件
        /// </summary>
        protected override void __delete()
        {
            // Listeners are dropped before the base teardown runs.
            RemoveAll();
            base.__delete();
        }

        private string OnLinstenerAdding(Delegate handler)
        {
            // The key is only the method's name, so same-named methods of different classes, or
            // overloads, collide in one entry.
            string eName = handler.Method.Name;
            if(!handlers.ContainsKey(eName))
            {
                // The null placeholder lets the Add overloads index handlers[eName] without a
                // check and combine onto it, since null + handler yields handler.
                handlers.Add(eName, null);
            }
            Delegate d = handlers[eName];
            // This check runs only in debug builds. Elsewhere a mismatched delegate type fails
            // later, in the cast or the combine in the Add overload, instead of with this message.
            if(DebugUtils.IS_DEBUG && d != null && d.GetType() != handler.GetType())
            {
                //当加入不是同一类型的委托类型时报错、
                string message = string.Format("添加事件错误，尝试为事件{0}添加不同类型的委托，当前事件的委托类型是{1}，要添加的委托类型是{2}", eName, d.GetType(), handler.GetType());
                throw new Exception(message);
            }
            return eName;
        }

        private string OnLinstenerRemoving(Delegate handler)
        {
            string eName = handler.Method.Name;
            // Validation runs only in debug builds. Elsewhere a name with no entry reaches
            // handlers[eName] in Remove, which throws KeyNotFoundException.
            if (DebugUtils.IS_DEBUG)
            {
                if (this.handlers.ContainsKey(eName))
                {
                    Delegate d = this.handlers[eName];
                    if (d == null)
                    {
                        throw new Exception(string.Format("移除事件{0}错误，事件{0}没有对应的委托", eName, eName));
                    }

                    if (d.GetType() != handler.GetType())
                    {
                        //当移除不是同一类型的委托类型时报错、
                        string message = string.Format("移除事件{0}错误，当前事件的委托类型是{1}，要添加的委托类型是{2}", eName, d.GetType(), handler.GetType());
                        throw new Exception(message);
                    }
                }
                else
                {
                    throw new Exception(string.Format("移除事件错误，没有名称为{0}的事件", eName));
                }
            }

            return eName;
        }

        private void OnLinstenerRemoved(string key)
        {
            // Delegate subtraction yields null once the last matching callback is gone. Removing
            // the key then keeps Fire from snapshotting empty entries, and the next Add starts
            // from a fresh placeholder.
            if (handlers[key] == null)
            {
                handlers.Remove(key);
            }
        }

        #region 委托类型事件
        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="handler"></param>
        public void Add(Action handler)
        {
            string eName = OnLinstenerAdding(handler);
            // For example, adding OnStart twice stores a two-item invocation list, so Fire calls
            // it twice, and each Remove takes off one copy.
            handlers[eName] = (Action)handlers[eName] + handler;
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="handler"></param>
        public void Add<T>(Action<T> handler)
        {
            string eName = OnLinstenerAdding(handler);
            handlers[eName] = (Action<T>)handlers[eName] + handler;
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="handler"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="X"></typeparam>
        public void Add<T, X>(Action<T, X> handler)
        {
            string eName = OnLinstenerAdding(handler);
            handlers[eName] = (Action<T, X>)handlers[eName] + handler;
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="handler"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="X"></typeparam>
        public void Add<T, X, Y>(Action<T, X, Y> handler)
        {
            string eName = OnLinstenerAdding(handler);
            handlers[eName] = (Action<T, X, Y>)handlers[eName] + handler;
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="handler"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="X"></typeparam>
        /// <typeparam name="Y"></typeparam>
        /// <typeparam name="Z"></typeparam>
        public void Add<T, X, Y, Z>(Action<T, X, Y, Z> handler)
        {
            string eName = OnLinstenerAdding(handler);
            handlers[eName] = (Action<T, X, Y, Z>)handlers[eName] + handler;
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        /// <param name="handler"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="X"></typeparam>
        /// <typeparam name="Y"></typeparam>
        /// <typeparam name="Z"></typeparam>
        /// <typeparam name="W"></typeparam>
        public void Add<T, X, Y, Z, W>(Action<T, X, Y, Z, W> handler)
        {
            string eName = OnLinstenerAdding(handler);
            handlers[eName] = (Action<T, X, Y, Z, W>)handlers[eName] + handler;
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="handler">回调函数</param>
        public void Remove(Action handler)
        {
            string eName = OnLinstenerRemoving(handler);
            // Subtraction removes the last matching occurrence. A handler that is not in the list
            // leaves the entry unchanged.
            handlers[eName] = (Action)handlers[eName] - handler;
            OnLinstenerRemoved(eName);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="handler">回调函数</param>
        public void Remove<T>(Action<T> handler)
        {
            string eName = OnLinstenerRemoving(handler);
            handlers[eName] = (Action<T>)handlers[eName] - handler;
            OnLinstenerRemoved(eName);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        /// <typeparam name="X"></typeparam>
        public void Remove<T, X>(Action<T, X> handler)
        {
            string eName = OnLinstenerRemoving(handler);
            handlers[eName] = (Action<T, X>)handlers[eName] - handler;
            OnLinstenerRemoved(eName);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        /// <typeparam name="X"></typeparam>
        public void Remove<T, X, Y>(Action<T, X, Y> handler)
        {
            string eName = OnLinstenerRemoving(handler);
            handlers[eName] = (Action<T, X, Y>)handlers[eName] - handler;
            OnLinstenerRemoved(eName);
        }


        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        /// <typeparam name="X"></typeparam>
        public void Remove<T, X, Y, Z>(Action<T, X, Y, Z> handler)
        {
            string eName = OnLinstenerRemoving(handler);
            handlers[eName] = (Action<T, X, Y, Z>)handlers[eName] - handler;
            OnLinstenerRemoved(eName);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        /// <param name="handler">回调函数</param>
        /// <typeparam name="T">参数类型</typeparam>
        /// <typeparam name="X"></typeparam>
        public void Remove<T, X, Y, Z, W>(Action<T, X, Y, Z, W> handler)
        {
            string eName = OnLinstenerRemoving(handler);
            handlers[eName] = (Action<T, X, Y, Z, W>)handlers[eName] - handler;
            OnLinstenerRemoved(eName);
        }

        /// <summary>
        /// 移除所有的监听
        /// </summary>
        public void RemoveAll()
        {
            // Clears every method-name entry at once. The instance stays usable, and later Add
            // calls start from an empty table.
            handlers.Clear();
        }
        #endregion

        #region 事件分发
        /// <summary>
        /// 分发事件
        /// </summary>
        public void Fire()
        {
            // The values are copied first so that a listener which adds or removes listeners
            // during dispatch does not change the dictionary while it is enumerated. That change
            // would throw. Because delegates are immutable, a listener removed mid-dispatch still
            // runs this time, and the change applies from the next Fire.
            List<Delegate> callList = new List<Delegate>();
            foreach (var item in handlers)
            {
                callList.Add(item.Value);
            }

            foreach (var d in callList)
            {
                // Only entries whose delegate is a parameterless Action run. Entries registered
                // with arguments are skipped silently, and so are null values, since the type test
                // is false for null.
                if (d is Action ac)
                {
                    ac();
                }
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        public void Fire<T>(T arg1)
        {
            List<Delegate> callList = new List<Delegate>();
            foreach (var item in handlers)
            {
                callList.Add(item.Value);
            }

            foreach (var d in callList)
            {
                // Matching tests the delegate's runtime type against Action<T>, with T taken from
                // the call site. For example, Fire<int>(5) reaches Action<int> listeners but not
                // Action<long> ones.
                if (d is Action<T> ac)
                {
                    ac(arg1);
                }
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="arg1"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="X"></typeparam>
        public void Fire<T, X>(T arg1, X arg2)
        {
            List<Delegate> callList = new List<Delegate>();
            foreach (var item in handlers)
            {
                callList.Add(item.Value);
            }

            foreach (var d in callList)
            {
                if (d is Action<T, X> ac)
                {
                    // There is no catch, so an exception from one listener stops the loop, and
                    // entries after it in the snapshot are not called for this dispatch.
                    ac(arg1, arg2);
                }
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="arg1"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="X"></typeparam>
        public void Fire<T, X, Y>(T arg1, X arg2, Y arg3)
        {
            List<Delegate> callList = new List<Delegate>();
            foreach (var item in handlers)
            {
                callList.Add(item.Value);
            }

            foreach (var d in callList)
            {
                if (d is Action<T, X, Y> ac)
                {
                    ac(arg1, arg2, arg3);
                }
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="arg1"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="X"></typeparam>
        public void Fire<T, X, Y, Z>(T arg1, X arg2, Y arg3, Z arg4)
        {
            List<Delegate> callList = new List<Delegate>();
            foreach (var item in handlers)
            {
                callList.Add(item.Value);
            }

            foreach (var d in callList)
            {
                if (d is Action<T, X, Y, Z> ac)
                {
                    ac(arg1, arg2, arg3, arg4);
                }
            }
        }

        /// <summary>
        /// 分发事件
        /// </summary>
        /// <param name="arg1"></param>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="X"></typeparam>
        public void Fire<T, X, Y, Z, W>(T arg1, X arg2, Y arg3, Z arg4, W arg5)
        {
            List<Delegate> callList = new List<Delegate>();
            foreach (var item in handlers)
            {
                callList.Add(item.Value);
            }

            foreach (var d in callList)
            {
                if (d is Action<T, X, Y, Z, W> ac)
                {
                    // Across entries, the order is whatever the dictionary enumerates. Within one
                    // entry's multicast delegate, callbacks run in the order they were added.
                    ac(arg1, arg2, arg3, arg4, arg5);
                }
            }
        }
        #endregion
    }
}
