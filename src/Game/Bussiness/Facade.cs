/*
 * Keeps three process-wide registries keyed by exact runtime type, for facades, proxies and
 * controllers, plus a per-instance table of named events in which each name holds one multicast
 * delegate of a single delegate type. A facade runs its own __initFacade and then registers itself
 * during construction. After that, the static GetFacade, GetProxy and GetCtrl find instances by
 * type. InitModuleComplete runs GetModuleClass and OnInitComplete over every proxy and then every
 * controller, and raises the shared completion flag. BindEvent overloads add handlers, RemoveEvent
 * overloads take them out after checking the stored delegate type, and NotifyEvent overloads
 * invoke the stored delegate when its type matches the argument list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Game.Logic;
using UnityEngine.EventSystems;
using LuaInterface;
using Game.BussinessData;

namespace Game.Bussiness {
    // 模块
    public abstract class Facade : BaseModule {
        /// <summary>
        /// Shared by every facade. It holds one proxy instance per exact proxy type, filled by
        /// BindProxy and read by GetProxy. A proxy bound under a derived type does not answer a
        /// lookup for its base type.
        /// </summary>
        private static Dictionary<Type, Proxy> proxyDict = new Dictionary<Type, Proxy>();
        /// <summary>
        /// Controller counterpart of proxyDict, filled by BindCtrl and read by GetCtrl. It is
        /// static, so all facades share this one table.
        /// </summary>
        private static Dictionary<Type, Controller> ctrlDict = new Dictionary<Type, Controller>();
        /// <summary>
        /// Holds one facade instance per concrete facade type, added by the constructor.
        /// Constructing a second instance of the same type makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private static Dictionary<Type, Facade> facadeDict = new Dictionary<Type, Facade>();
        /// <summary>
        /// Set by InitModuleComplete and reset by ClearCacheData. It is static, so IsComplete
        /// reports the same value on every facade.
        /// </summary>
        private static bool isComplete = false;

        /// <summary>
        /// Called from the base constructor. A derived override therefore runs after the derived
        /// class's field initializers but before its constructor body, and before this facade is
        /// entered in facadeDict.
        /// </summary>
        protected abstract void __initFacade();

        /// <summary>
        /// 存放回调的字典
        /// </summary>
        public Dictionary<string, Delegate> events = new Dictionary<string, Delegate>();

        // 构造
		public Facade() {
            // Field initializers run before the constructor body, so the events table already
            // exists here and __initFacade may bind events. GetFacade for this facade's own type
            // still misses during this call. If __initFacade throws, the Add below never runs and
            // the type stays unregistered.
            __initFacade();
			// Keyed by GetType(), the most derived type, so GetFacade<T> must name that concrete
			// type. Looking up a base facade type finds nothing.
			facadeDict.Add(this.GetType(), this);
		}

        // 模块相关数据清空
        void ClearData() {
            // Walks the shared tables, not tables owned by this facade, so every registered proxy
            // and controller is cleared whichever facade calls this. Through ClearModuleData each
            // one gets OnClear once per facade in facadeDict, for example three times when three
            // facades exist.
            foreach (var item in proxyDict) {
                item.Value.OnClear();
            }
            foreach (var item in ctrlDict) {
                item.Value.OnClear();
            }
        }

        // 初始化
        public void OnInitialize() {
            // Runs OnInitialize on all proxies before any controller, over the shared tables, so
            // one call from any facade covers every module. Calling it from two facades runs each
            // OnInitialize twice. A callback that binds a new proxy or controller during this loop
            // adds to the dictionary being enumerated, and Dictionary then throws
            // InvalidOperationException.
            foreach (var item in proxyDict) item.Value.OnInitialize();
            foreach (var item in ctrlDict) item.Value.OnInitialize();
        }

        // 绑定Proxy
        public void BindProxy<T>(Facade self) where T : Proxy {
            // typeof(T) is never null, so of the debug checks only the duplicate-type test can
            // fire. Outside debug builds, binding the same type a second time replaces the earlier
            // instance through the indexer, with no error.
            Type type = typeof(T);
            if (DebugUtils.IS_DEBUG) {
                AssertExUtils.IsTrue(type != null, "Proxy组件为空[module:{0}][proxy.null]", new object[] { name });
                AssertExUtils.IsTrue(proxyDict.ContainsKey(type) == false, "Proxy重复注册[module:{0}][proxy:{1}]", 
                    new object[] { name, type.Name });
            }
            // The facade passed as self goes into a one-element argument array for
            // ClassUtils.CreateInstance. The new proxy is stored under the exact type T, which is
            // the key GetProxy<T> later uses.
            proxyDict[type] = ClassUtils.CreateInstance<T>(type, new object[] { (self) });
        }

        // 绑定逻辑模块
        public void BindCtrl<T>(Facade self) where T : Controller {
            // Mirrors BindProxy against ctrlDict: the same debug-only duplicate check, and a
            // silent overwrite outside debug builds.
            Type type = typeof(T);
            if (DebugUtils.IS_DEBUG) {
                AssertExUtils.IsTrue(type != null, "Ctrl组件为空[module:{0}][ctrl.null]", new object[] { name });
                AssertExUtils.IsTrue(ctrlDict.ContainsKey(type) == false, "Ctrl重复注册[module:{0}][ctrl:{1}]",
                    new object[] { name, type.Name });
            }
            // The controller receives self in the same argument array form and is stored under T
            // for GetCtrl<T>.
            ctrlDict[type] = ClassUtils.CreateInstance<T>(type, new object[] { (self) });
        }

        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action handler)
        {
            // OnBindEvent first makes sure the key exists, so the indexer read below cannot throw
            // KeyNotFoundException. A fresh key holds null, the cast of null succeeds, and null +
            // handler is simply handler. If the name already holds a delegate of another type, the
            // explicit cast throws InvalidCastException and the entry is left as it was.
            OnBindEvent(eventName, handler);
            // Delegates are immutable, so + builds a new multicast delegate that is stored back.
            // Binding the same handler twice puts it in the invocation list twice, and it then
            // runs twice per notify.
            events[eventName] = (Action)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<long> handler)
        {
            // The stored type is exactly Action<long>, and only a NotifyEvent call whose argument
            // is statically long finds it. Binding Action<long> and then calling NotifyEvent("e",
            // 5) picks the int overload, whose as-cast fails, so it throws. The caller must pass
            // 5L or a long variable.
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<long>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<bool> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<bool>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<string> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<string>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Vector3Cls> handler)
        {
            // Vector3Cls and Vector3 are different types. An event bound here is raised only by
            // the NotifyEvent overload taking Vector3Cls, never by one passing a Vector3.
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Vector3Cls>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<LuaTable> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<LuaTable>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BattleNpcEntity> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BattleNpcEntity>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<object> handler)
        {
            // Stores an exact Action<object>. Removal compares exact runtime types, so this entry
            // is removed through an Action<object> handler as well, for example
            // RemoveEvent<object>.
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<object>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Vector3> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Vector3>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BaseEventData> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BaseEventData>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<List<int>> handler)
        {
            // Mixing shapes under one name fails in both directions. Over an Action<object> entry,
            // the cast here succeeds through contravariance, but combining two different delegate
            // types throws ArgumentException. Over an Action<List<int>> entry, the Action<object>
            // overload's cast throws InvalidCastException.
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<List<int>>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Dictionary<string, object>> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Dictionary<string, object>>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<FlyRampartSkillData> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<FlyRampartSkillData>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<LuaDirection> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<LuaDirection>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Dictionary<string, bool>> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Dictionary<string, bool>>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Dictionary<float, string>> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Dictionary<float, string>>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BattleConfirmData> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BattleConfirmData>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Vector3, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Vector3, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Vector3, Action<object>> handler)
        {
            // The handler receives a callback as its second argument. NotifyEvent hands that
            // callback over as the caller gave it, and the handler decides whether to invoke it.
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Vector3, Action<object>>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, List<TextValueItem>> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, List<TextValueItem>>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<float, float> handler)
        {
            // Literals matter on the notify side. NotifyEvent("e", 1, 2) resolves to the (int,
            // int) overload, so an entry bound here needs float arguments such as 1f, 2f, or its
            // notify throws.
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<float, float>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<bool, object> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<bool, object>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<bool, long> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<bool, long>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<RangeInfo, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<RangeInfo, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Transform, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Transform, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, RogueTipsItem> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, RogueTipsItem>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BattleMiniCoinItem, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BattleMiniCoinItem, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, Vector3> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, Vector3>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<float, string> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<float, string>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, int, bool> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, int, bool>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BattleHeroEntity, int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BattleHeroEntity, int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, int, PointerEventData> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, int, PointerEventData>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<string, int, Vector3> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<string, int, Vector3>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Vector2, Vector2, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Vector2, Vector2, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BaseEventData, int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BaseEventData, int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BattleLotteryInfo, List<BigLotteryRogueElement>, List<BigLotteryCategroyElement>> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BattleLotteryInfo, List<BigLotteryRogueElement>, List<BigLotteryCategroyElement>>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, Vector3, bool> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, Vector3, bool>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, int, int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, int, int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<bool, float, int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<bool, float, int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, int, BattleDefine.UseRogueType, bool> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, int, BattleDefine.UseRogueType, bool>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<string, float, string, float> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<string, float, string, float>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Vector3, int, float, bool> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Vector3, int, float, bool>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Vector2, int, float, string> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Vector2, int, float, string>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, Vector3, bool, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, Vector3, bool, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, string, int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, string, int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<bool, float, int, int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<bool, float, int, int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<List<RoguePoolElement>, bool, int, bool, string> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<List<RoguePoolElement>, bool, int, bool, string>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<int, Vector3, bool, int, bool> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<int, Vector3, bool, int, bool>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<Vector3, int, float, bool, string> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<Vector3, int, float, bool, string>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BattleDefine.AtkPreviewType, BattleHeroEntity, int, int, int> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BattleDefine.AtkPreviewType, BattleHeroEntity, int, int, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        public void BindEvent(string eventName, Action<BattleDefine.FlyingText, BattleBaseEntity, BattleDefine.FlyingTextScale, long, int, BattleDefine.DmgShow, int> handler)
        {
            // This is the only seven-parameter shape. It pairs with the last NotifyEvent overload,
            // whose trailing five parameters have defaults. The generic overloads below stop at
            // five type parameters.
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<BattleDefine.FlyingText, BattleBaseEntity, BattleDefine.FlyingTextScale, long, int, BattleDefine.DmgShow, int>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// The generic overloads serve the views' calls that name their type arguments, as
        /// BaseView.BindEvent{int}(M) does; the entry is cast to the same Action type as the
        /// overload written out for that shape casts to.
        /// </summary>
        public void BindEvent<T>(string eventName, Action<T> handler)
        {
            // Mismatches fail the same way as in the written-out overloads. BindEvent<long> on a
            // name that already holds Action<int> throws InvalidCastException from this cast.
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<T>)events[eventName] + handler;
        }
        /// <summary>
        /// Serves two-argument shapes that have no written-out overload, such as the
        /// Action&lt;Vector3, Action&gt; entry that NotifyEvent(string, Vector3, Action) invokes.
        /// </summary>
        public void BindEvent<T, X>(string eventName, Action<T, X> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<T, X>)events[eventName] + handler;
        }
        public void BindEvent<T, X, Y>(string eventName, Action<T, X, Y> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<T, X, Y>)events[eventName] + handler;
        }
        public void BindEvent<T, X, Y, Z>(string eventName, Action<T, X, Y, Z> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<T, X, Y, Z>)events[eventName] + handler;
        }
        /// <summary>
        /// Serves five-argument shapes such as Action&lt;bool, int, int, int, int&gt;, which the
        /// matching NotifyEvent overload expects.
        /// </summary>
        public void BindEvent<T, X, Y, Z, W>(string eventName, Action<T, X, Y, Z, W> handler)
        {
            OnBindEvent(eventName, handler);
            events[eventName] = (Action<T, X, Y, Z, W>)events[eventName] + handler;
        }
        /// <summary>
        /// 绑定事件
        /// </summary>
        private void OnBindEvent(string eventName, Delegate handler) {
            // Only ensures the key exists, with a null placeholder. Agreement between the stored
            // delegate type and the new handler is enforced afterwards by the cast in each caller.
            if (!events.ContainsKey(eventName)) {
                events.Add(eventName, null);
            }
        }
        /// <summary>
        /// 移除事件
        /// </summary>
        public void RemoveDelegateEvent(string eventName, Delegate handler) {
            // Takes any Delegate, so a caller holding an untyped delegate can remove it, but
            // OnEventRemoving still demands the stored entry's exact runtime type. Delegate.Remove
            // drops the last occurrence of handler's invocation list, so a handler bound twice
            // needs two removals. A handler not found in the list leaves the entry unchanged and
            // raises no error.
            OnEventRemoving(eventName, handler);
            events[eventName] = Delegate.Remove(events[eventName], handler);
            // If removal left nothing, OnEventRemoved deletes the key, which frees the name to be
            // bound again later with a different delegate type.
            OnEventRemoved(eventName);
        }
        /// <summary>
        /// 移除事件
        /// </summary>
        public void RemoveEvent(string eventName, Action handler)
        {
            // Validation runs before the table is touched. An unknown name or a mismatched type
            // throws while the entry is still intact.
            OnEventRemoving(eventName, handler);
            // Delegate subtraction follows the same last-occurrence rule as Delegate.Remove.
            // Subtracting a handler that was never bound returns the entry unchanged.
            events[eventName] = (Action)events[eventName] - handler;
            OnEventRemoved(eventName);
        }
        /// <summary>
        /// 移除事件
        /// </summary>
        public void RemoveEvent<T>(string eventName, Action<T> handler)
        {
            // The generic removers cover every shape of up to five parameters. The seven-parameter
            // entry goes through RemoveDelegateEvent instead.
            OnEventRemoving(eventName, handler);
            events[eventName] = (Action<T>)events[eventName] - handler;
            OnEventRemoved(eventName);
        }
        public void RemoveEvent<T, X>(string eventName, Action<T,X> handler)
        {
            OnEventRemoving(eventName, handler);
            events[eventName] = (Action<T, X>)events[eventName] - handler;
            OnEventRemoved(eventName);
        }
        public void RemoveEvent<T, X, Y>(string eventName, Action<T, X, Y> handler)
        {
            OnEventRemoving(eventName, handler);
            events[eventName] = (Action<T, X, Y>)events[eventName] - handler;
            OnEventRemoved(eventName);
        }
        public void RemoveEvent<T, X, Y, Z>(string eventName, Action<T, X, Y,Z> handler)
        {
            // A type mismatch throws from OnEventRemoving before the table changes. An example is
            // removing Action<int, int, int, long> from an entry stored as Action<int, int, int,
            // int>.
            OnEventRemoving(eventName, handler);
            events[eventName] = (Action<T, X, Y, Z>)events[eventName] - handler;
            OnEventRemoved(eventName);
        }
        public void RemoveEvent<T, X, Y, Z, W>(string eventName, Action<T, X, Y, Z, W> handler)
        {
            OnEventRemoving(eventName, handler);
            events[eventName] = (Action<T, X, Y, Z, W>)events[eventName] - handler;
            OnEventRemoved(eventName);
        }
        /// <summary>
        /// 移除事件
        /// </summary>
        private void OnEventRemoving(string eventName, Delegate handler)
        {
            Delegate d;
            // Three failures are possible, each thrown before any change: the name is absent, the
            // entry is null, or the entry's runtime type differs from handler's. The comparison
            // uses exact GetType, so contravariance does not help; an Action<object> entry cannot
            // be removed with an Action<string>. A null handler makes handler.GetType() throw
            // NullReferenceException.
            if (events.TryGetValue(eventName, out d))
            {
                // A null entry remains in the table only when a bind combined the null placeholder
                // with a null handler. OnEventRemoved deletes keys that removal has emptied.
                if (d == null)
                {
                    throw new Exception(string.Format("移除事件{0}错误，事件{0}没有对应的委托", eventName, eventName));
                }
                else if (d.GetType() != handler.GetType())
                {
                    throw new Exception(string.Format("移除事件{0}错误，当前事件的委托类型是{1}，要添加的委托类型是{2}", eventName, d.GetType(), handler.GetType()));
                }
            }
            else
            {
                throw new Exception(string.Format("移除事件错误，没有名称为{0}的事件", eventName));
            }
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        private void OnEventRemoved(string eventName)
        {
            Delegate d;
            // An emptied entry is dropped rather than kept as null. NotifyEvent then treats the
            // name as unbound and does nothing, instead of throwing on a null entry, and a later
            // bind may use another delegate type.
            events.TryGetValue(eventName, out d);
            if (d == null)
            {
                events.Remove(eventName);
            }
        }

        public void NotifyEvent(string eventName)
        {
            Delegate d;
            // An unknown name is not an error; nothing runs. Handlers run in bind order against
            // the delegate read here. One that unbinds itself or others during the call changes
            // the table only for the next notify. An exception from any handler stops the handlers
            // after it and propagates to the caller.
            if (events.TryGetValue(eventName, out d))
            {
                Action callback = d as Action;
                if (callback != null)
                {
                    callback();
                }
                else
                {
                    // The as-cast yields null for a null entry as well as for a wrong type, so
                    // both cases land in this exception.
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // The caller's static argument types pick the overload, not the stored entry.
                // NotifyEvent("e", (short)3) resolves here by implicit widening to int and so
                // reaches an Action<int> entry.
                Action<int> callback = d as Action<int>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, long arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<long> callback = d as Action<long>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, bool arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<bool> callback = d as Action<bool>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, string arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // A null argument needs a cast, as in NotifyEvent("e", (string)null). A bare null
                // literal fits several reference-type overloads, such as string and List<int>, and
                // that call is ambiguous.
                Action<string> callback = d as Action<string>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector3Cls arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Vector3Cls> callback = d as Action<Vector3Cls>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, LuaTable arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<LuaTable> callback = d as Action<LuaTable>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, BattleNpcEntity arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<BattleNpcEntity> callback = d as Action<BattleNpcEntity>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, object arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // Action's parameter is contravariant, so the as-cast in each reference-type
                // overload also accepts an entry stored as Action<object>. Binding Action<object>
                // and calling NotifyEvent("e", "text") reaches it through the string overload.
                // This overload is chosen when the argument's static type has no more specific
                // overload. It never matches an Action<string> entry.
                Action<object> callback = d as Action<object>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector3 arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // Variance does not apply to value types, so a Vector3 argument reaches only an
                // exact Action<Vector3> entry. An Action<object> entry under this name makes the
                // call throw.
                Action<Vector3> callback = d as Action<Vector3>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, BaseEventData arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<BaseEventData> callback = d as Action<BaseEventData>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, List<int> arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<List<int>> callback = d as Action<List<int>>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Dictionary<string, object> arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Dictionary<string, object>> callback = d as Action<Dictionary<string, object>>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, FlyRampartSkillData arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<FlyRampartSkillData> callback = d as Action<FlyRampartSkillData>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, LuaDirection arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<LuaDirection> callback = d as Action<LuaDirection>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Dictionary<string, bool> arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Dictionary<string, bool>> callback = d as Action<Dictionary<string, bool>>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Dictionary<float, string> arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Dictionary<float, string>> callback = d as Action<Dictionary<float, string>>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, BattleConfirmData arg1)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<BattleConfirmData> callback = d as Action<BattleConfirmData>;
                if (callback != null)
                {
                    callback(arg1);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector3 arg1, int arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Vector3, int> callback = d as Action<Vector3, int>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector3 arg1, Action<object> arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // An entry bound as Action<Vector3, Action<object>> is reached only when the
                // second argument is typed Action<object>. A lambda with one parameter selects
                // this overload; a parameterless lambda selects the overload taking a plain
                // Action.
                Action<Vector3, Action<object>> callback = d as Action<Vector3, Action<object>>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, List<TextValueItem> arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, List<TextValueItem>> callback = d as Action<int, List<TextValueItem>>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, int arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, int> callback = d as Action<int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, float arg1, float arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<float, float> callback = d as Action<float, float>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, bool arg1, object arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<bool, object> callback = d as Action<bool, object>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, bool arg1, long arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<bool, long> callback = d as Action<bool, long>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, RangeInfo arg1, int arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<RangeInfo, int> callback = d as Action<RangeInfo, int>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Transform arg1, int arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Transform, int> callback = d as Action<Transform, int>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, RogueTipsItem arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, RogueTipsItem> callback = d as Action<int, RogueTipsItem>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, BattleMiniCoinItem arg1, int arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<BattleMiniCoinItem, int> callback = d as Action<BattleMiniCoinItem, int>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, Vector3 arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, Vector3> callback = d as Action<int, Vector3>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, float arg1, string arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<float, string> callback = d as Action<float, string>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector3 arg1, Action arg2)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // Pairs with the generic BindEvent<Vector3, Action>. arg2 reaches the handler as
                // given, null included.
                Action<Vector3, Action> callback = d as Action<Vector3, Action>;
                if (callback != null)
                {
                    callback(arg1, arg2);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, int arg2, int arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // Three int arguments resolve here, not to the (int, int, bool) or (int, int,
                // PointerEventData) overloads. NotifyEvent("e", 1, 2, 0) therefore cannot reach an
                // Action<int, int, bool> entry, because 0 does not convert to bool.
                Action<int, int, int> callback = d as Action<int, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, int arg2, bool arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, int, bool> callback = d as Action<int, int, bool>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, BattleHeroEntity arg1, int arg2, int arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<BattleHeroEntity, int, int> callback = d as Action<BattleHeroEntity, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, int arg2, PointerEventData arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, int, PointerEventData> callback = d as Action<int, int, PointerEventData>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, string arg1, int arg2, Vector3 arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<string, int, Vector3> callback = d as Action<string, int, Vector3>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector2 arg1, Vector2 arg2, int arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Vector2, Vector2, int> callback = d as Action<Vector2, Vector2, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, BaseEventData arg1, int arg2, int arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<BaseEventData, int, int> callback = d as Action<BaseEventData, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, BattleLotteryInfo arg1, List<BigLotteryRogueElement> arg2, List<BigLotteryCategroyElement> arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // Lists are reference types, so every handler in the chain receives the caller's
                // same list objects and sees changes made to them by earlier handlers.
                Action<BattleLotteryInfo, List<BigLotteryRogueElement>, List<BigLotteryCategroyElement>> callback = d as Action<BattleLotteryInfo, List<BigLotteryRogueElement>, List<BigLotteryCategroyElement>>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, Vector3 arg2, bool arg3)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, Vector3, bool> callback = d as Action<int, Vector3, bool>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, int arg2, int arg3, int arg4)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, int, int, int> callback = d as Action<int, int, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, bool arg1, float arg2, int arg3, int arg4)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<bool, float, int, int> callback = d as Action<bool, float, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, int arg2, BattleDefine.UseRogueType arg3, bool arg4)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, int, BattleDefine.UseRogueType, bool> callback = d as Action<int, int, BattleDefine.UseRogueType, bool>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, string arg1, float arg2, string arg3, float arg4)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<string, float, string, float> callback = d as Action<string, float, string, float>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector3 arg1, int arg2, float arg3, bool arg4)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Vector3, int, float, bool> callback = d as Action<Vector3, int, float, bool>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector2 arg1, int arg2, float arg3, string arg4)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Vector2, int, float, string> callback = d as Action<Vector2, int, float, string>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, Vector3 arg2, bool arg3, int arg4)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, Vector3, bool, int> callback = d as Action<int, Vector3, bool, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, string arg2, int arg3, int arg4)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, string, int, int> callback = d as Action<int, string, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, List<RoguePoolElement> arg1, bool arg2, int arg3, bool arg4, string arg5)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<List<RoguePoolElement>, bool, int, bool, string> callback = d as Action<List<RoguePoolElement>, bool, int, bool, string>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4, arg5);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, int arg1, Vector3 arg2, bool arg3, int arg4, bool arg5)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<int, Vector3, bool, int, bool> callback = d as Action<int, Vector3, bool, int, bool>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4, arg5);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, Vector3 arg1, int arg2, float arg3, bool arg4, string arg5)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<Vector3, int, float, bool, string> callback = d as Action<Vector3, int, float, bool, string>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4, arg5);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, bool arg1, int arg2, int arg3, int arg4, int arg5)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                // Pairs with the generic BindEvent<bool, int, int, int, int>. With an int second
                // argument this overload wins over the (bool, float, int, int, int) one, so an
                // entry stored with a float second parameter must be notified with a float value
                // such as 1f.
                Action<bool, int, int, int, int> callback = d as Action<bool, int, int, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4, arg5);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, bool arg1, float arg2, int arg3, int arg4, int arg5)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<bool, float, int, int, int> callback = d as Action<bool, float, int, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4, arg5);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        public void NotifyEvent(string eventName, BattleDefine.AtkPreviewType arg1, BattleHeroEntity arg2, int arg3, int arg4, int arg5)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<BattleDefine.AtkPreviewType, BattleHeroEntity, int, int, int> callback = d as Action<BattleDefine.AtkPreviewType, BattleHeroEntity, int, int, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4, arg5);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }
        /// <summary>
        /// Callers may give only the first two arguments. The rest then default to
        /// FlyingTextScale.normal, 0, 0, DmgShow.phy and 0, and the handler always receives all
        /// seven values.
        /// </summary>
        public void NotifyEvent(string eventName, BattleDefine.FlyingText arg1, BattleBaseEntity arg2, BattleDefine.FlyingTextScale arg3 = BattleDefine.FlyingTextScale.normal, long arg4 = 0, int arg5 = 0, BattleDefine.DmgShow arg6 = BattleDefine.DmgShow.phy, int arg7 = 0)
        {
            Delegate d;
            if (events.TryGetValue(eventName, out d))
            {
                Action<BattleDefine.FlyingText, BattleBaseEntity, BattleDefine.FlyingTextScale, long, int, BattleDefine.DmgShow, int> callback = d as Action<BattleDefine.FlyingText, BattleBaseEntity, BattleDefine.FlyingTextScale, long, int, BattleDefine.DmgShow, int>;
                if (callback != null)
                {
                    callback(arg1, arg2, arg3, arg4, arg5, arg6, arg7);
                }
                else
                {
                    throw new Exception(string.Format("触发事件错误，事件{0}具有不同类型的委托", eventName));
                }
            }
        }

        /// <summary>
        /// 获取门面
        /// </summary>
		public static Facade GetFacade(Type facadeType) {
			// Both checks run only in debug builds. Otherwise an unregistered type returns null,
			// because TryGetValue sets model to its default. The lookup uses the exact type, so
			// passing a base facade type finds nothing.
			if (DebugUtils.IS_DEBUG) {
				AssertExUtils.IsNotNull(facadeType, "传入的Facade类型为空[null]");
			}
			bool flag = facadeDict.TryGetValue(facadeType, out Facade model);
			if (DebugUtils.IS_DEBUG) {
                AssertExUtils.IsTrue(flag, "不存在Facade[{0}]", new object[] { facadeType.Name });
            }
			return model;
        }
        /// <summary>
        /// 获取门面
        /// </summary>
		public static T GetFacade<T>() where T : Facade {
			// typeof(T) is never null, so only the presence check can fire. For a found entry the
			// cast cannot fail, because the constructor keys each facade by its own runtime type.
			// For a missing entry the code casts null and returns null.
			Type facadeType = typeof(T);
			if (DebugUtils.IS_DEBUG) {
				AssertExUtils.IsNotNull(facadeType, "传入的Facade类型为空[null]");
			}
			bool flag = facadeDict.TryGetValue(facadeType, out Facade model);
			if (DebugUtils.IS_DEBUG) {
                AssertExUtils.IsTrue(flag, "不存在Facade[{0}]", new object[] { facadeType.Name });
            }
			return (T)model;
        }

        /// <summary>
        /// 获得指定的Proxy
        /// </summary>
        public static T GetProxy<T>() where T : Proxy {
			Type type = typeof(T);
			if (DebugUtils.IS_DEBUG) {
				AssertExUtils.IsNotNull(type, "传入的Proxy类型为空[null]");
			}
			// Looks up the exact type T, so asking for a base class of the bound proxy type
			// returns nothing. Outside debug builds a miss returns null rather than throwing, so
			// the failure appears where the caller first uses the result.
			bool result = proxyDict.TryGetValue(type, out Proxy proxy);
			if (DebugUtils.IS_DEBUG) {
                AssertExUtils.IsTrue(result, "不存在Proxy[{0}],请检查是否已调用BindProxy方法", new object[] { type.Name});
			}
			return (T)proxy;
		}

		/// <summary>
		/// 获得指定的代码逻辑处理类
		/// </summary>
		public static T GetCtrl<T>() where T : Controller {
			Type type = typeof(T);
			if (DebugUtils.IS_DEBUG) {
				AssertExUtils.IsNotNull(type, "传入的Proxy类型为空[null]");
			}
			// Same lookup rules as GetProxy, applied to ctrlDict.
			bool flag = ctrlDict.TryGetValue(type, out Controller ctrl);
			if (DebugUtils.IS_DEBUG) {
                AssertExUtils.IsTrue(flag, "不存在Ctrl[{0}],请检查是否已调用BindCtrl方法", new object[] { type.Name });
			}
			return (T)ctrl;
		}

        /// <summary>
        /// 获取Proxy
        /// </summary>
        public Dictionary<Type, Proxy> GetModuleProxy() {
            // Returns the shared static dictionary itself, the same object for every facade.
            // Anything the caller adds or removes changes what GetProxy and the lifecycle loops
            // see.
            return proxyDict;
        }

        /// <summary>
        /// 获取逻辑类
        /// </summary>
        public Dictionary<Type, Controller> GetModuleCtrl() {
            // Likewise returns the live, shared controller table.
            return ctrlDict;
        }

        /// <summary>
        /// 初始化逻辑
        /// </summary>
        public static void InitModuleComplete() {
            // Each proxy, and then each controller, gets GetModuleClass followed immediately by
            // its OnInitComplete, in dictionary enumeration order, so all proxies finish before
            // any controller starts. As in OnInitialize, binding from inside these calls modifies
            // a dictionary under enumeration and throws.
            foreach (var item in proxyDict) {
                item.Value.GetModuleClass();
                item.Value.OnInitComplete();
            }
            foreach (var item in ctrlDict) {
                item.Value.GetModuleClass();
                item.Value.OnInitComplete();
            }
            // Raised only after both loops finish. If any callback throws, the flag stays false.
            isComplete = true;
        }

        // 清理模块数据 
        void ClearModuleData() {
            // Registrations stay in place. Only the proxies' and controllers' own OnClear runs, so
            // GetProxy and GetCtrl still return the same instances afterwards.
            foreach (var item in facadeDict) {
                item.Value.ClearData();
            }
        }

        // 清理所有缓存对象
        void ClearCacheData() {
            // Drops every registration and resets the flag, but leaves each facade's events table
            // alone. Afterwards the constructor can register a facade type again without Add
            // throwing, and GetProxy and GetCtrl miss until BindProxy and BindCtrl run again. No
            // OnClear is called here.
            facadeDict.Clear();
            proxyDict.Clear();
            ctrlDict.Clear();
            isComplete = false;
        }

        // 是否已加载完成
        public bool IsComplete() {
            // True from the end of InitModuleComplete until ClearCacheData runs.
            return isComplete;
        }
    }
}
