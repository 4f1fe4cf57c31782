/*
 * Forwards opening, closing and hiding of views to the Lua-side ViewManager and keeps a local
 * dictionary of views for lookups. Each forwarding method fetches the global ViewManager table and
 * its Instance on every call, then passes Instance as the first argument to the named Lua
 * function. IsExistView, GetView, CacheView and CloseAllView read only the local views dictionary.
 */
namespace Game.Bussiness
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Game.Logic;
    using Object = UnityEngine.Object;
    using LuaInterface;

    public class ViewManager
    {
        public static ViewManager Instance = new ViewManager();

        private GameContext ctx = GameContext.GetInstance();
        private string classNameSpace = "Game.Bussiness.";

        private Dictionary<string, BaseView> views = new Dictionary<string, BaseView>();

        public ViewManager()
        {
        }

        /// <summary>
        /// Always returns true; nothing from the Lua call is checked. If the global ViewManager
        /// table is absent, the cast yields null and the next indexing throws.
        /// </summary>
        public bool OpenView(string viewName, object args = null)
        {
            var ViewManagerTable = (LuaTable)ctx.LuaState["ViewManager"];
            var Instance = (LuaTable)ViewManagerTable["Instance"];
            ((LuaFunction)ViewManagerTable["OpenView"]).Call<LuaTable, string, object>(Instance, viewName, args);
            return true;
        }

        public void CloseView(string viewName)
        {
            var ViewManagerTable = (LuaTable)ctx.LuaState["ViewManager"];
            var Instance = (LuaTable)ViewManagerTable["Instance"];
            ((LuaFunction)ViewManagerTable["CloseView"]).Call<LuaTable, string>(Instance, viewName);
        }

        public void HideView(string viewName, bool isReshow)
        {
            var ViewManagerTable = (LuaTable)ctx.LuaState["ViewManager"];
            var Instance = (LuaTable)ViewManagerTable["Instance"];
            ((LuaFunction)ViewManagerTable["HideView"]).Call<LuaTable, string, bool>(Instance, viewName, isReshow);
        }

        public bool IsExistView(string viewName)
        {
            return this.views.ContainsKey(viewName);
        }

        /// <summary>
        /// Views marked by CacheView are skipped; the rest are closed through Lua by their name
        /// field.
        /// </summary>
        public void CloseAllView()
        {
            foreach (var kv in views)
            {
                var v = kv.Value;
                if (!v.cache)
                {
                    CloseView(v.name);
                }
            }
        }

        public BaseView GetView(string viewName)
        {
            BaseView view;
            if (!this.views.TryGetValue(viewName, out view))
            {
                return null;
            }

            return view;
        }

        /// <summary>
        /// Throws KeyNotFoundException when viewName is not in views.
        /// </summary>
        public void CacheView(string viewName)
        {
            this.views[viewName].cache = true;
        }

        private int activeViewCount;

        /// <summary>
        /// A plain counter with no lower bound, so unbalanced calls can take it below zero.
        /// </summary>
        public void CaculateActiveViewCount(bool isAdd)
        {
            if (isAdd)
            {
                activeViewCount++;
            }
            else
            {
                activeViewCount--;
            }
        }
    }
}
