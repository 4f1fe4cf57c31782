/*
 * Serves as the base for protocol proxies tied to a Facade. The constructor stores the facade as
 * the cached module, then calls the virtual __initProxy, so an override runs before the subclass
 * constructor body. Subclasses must supply OnLuaReload and OnInitialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 代理类,协议转发器
    /// 现阶段该类的生命周期绑定了Facade,理论上来说是不一定需要的.带宽够用的话,整个账号生命周期来讲事件转发没那么复杂,但是内存开销还是大的,
    /// 所以需要使用完立刻释放的还是得主动释放
    /// </summary>
    public abstract class Proxy : BaseModule
    {
        public Proxy(Facade facade)
        {
            module = facade;
            __initProxy();
        }

        public virtual void ResetData()
        {
        }

        protected virtual void __initProxy()
        {
        }

        #region Event List
        private Dictionary<int, Delegate> sendDict = new Dictionary<int, Delegate>();

        private void BindRecv(int msgId)
        {
        }
        #endregion
        public abstract void OnLuaReload();

        public abstract void OnInitialize();

        public virtual void OnClear()
        {
        }
    }
}
