/*
 * Exposes window operations to C# by forwarding each call to the Lua-side WindowManager. Every
 * method looks up the global WindowManager table and its Instance afresh, then calls the named
 * function with Instance as its first argument. Invoke returns the function's result converted to
 * the requested type, while Call discards any result. Constructing the singleton also sets the UI
 * camera depth to 51.
 */
namespace Game.Bussiness
{
    using System;
    using UnityEngine;
    using Game.Logic;
    using LuaInterface;

    public class WindowManager
    {
        public static WindowManager Instance = new WindowManager();

        private GameContext ctx = GameContext.GetInstance();

        /// <summary>
        /// Runs when the static Instance is initialized, so the camera depth is set before any
        /// window call goes through this class.
        /// </summary>
        private WindowManager()
        {
            GameContext.GetInstance().UICamera.depth = 51;
        }

        /// <summary>
        /// Like every forwarding method here, this throws NullReferenceException if the global
        /// WindowManager table is missing, because the null cast succeeds and the indexer then
        /// fails.
        /// </summary>
        public int GetMaxOrderLayer()
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            return ((LuaFunction)WindowManagerTable["GetMaxOrderLayer"]).Invoke<LuaTable, int>(Instance);
        }

        /// <summary>
        /// Both parameters have defaults, so SetWatermarkPosition() passes 0 and false to Lua.
        /// </summary>
        public void SetWatermarkPosition(float offsetY = 0, bool isCenter = false)
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            ((LuaFunction)WindowManagerTable["SetWatermarkPosition"]).Call<LuaTable, float, bool>(Instance, offsetY, isCenter);
        }

        public void CloseAllWindowInBattle()
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            ((LuaFunction)WindowManagerTable["CloseAllWindowInBattle"]).Call<LuaTable>(Instance);
        }

        /// <summary>
        /// The GameObject comes from the Lua side, and this class keeps no reference to it.
        /// </summary>
        public GameObject GetHighCanvasObj()
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            return ((LuaFunction)WindowManagerTable["GetHighCanvasObj"]).Invoke<LuaTable, GameObject>(Instance);
        }

        public GameObject GetTopCanvas()
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            return ((LuaFunction)WindowManagerTable["GetTopCanvas"]).Invoke<LuaTable, GameObject>(Instance);
        }

        public void OpenWindow(string windownName, object args)
        {

        }

        public void CloseWindow(string windowName)
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            ((LuaFunction)WindowManagerTable["CloseWindow"]).Call<LuaTable, string>(Instance, windowName);
        }

        public void CheckEmptyWindow()
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            ((LuaFunction)WindowManagerTable["CheckEmptyWindow"]).Call<LuaTable>(Instance);
        }

        public void CloseAllWindow ()
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            ((LuaFunction)WindowManagerTable["CloseAllWindow"]).Call<LuaTable>(Instance);
        }

        /// <summary>
        /// 窗口数量
        /// </summary>
        public int GetWindowsCount()
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            // The count comes from Lua on each call; nothing here caches it between calls.
            return ((LuaFunction)WindowManagerTable["GetWindowsCount"]).Invoke<LuaTable, int>(Instance);
        }

        /// <summary>
        /// 获取最上层窗口
        /// </summary>
        public String GetCurWindow()
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            return ((LuaFunction)WindowManagerTable["GetCurWindow"]).Invoke<LuaTable, string>(Instance);
        }

        /// <summary>
        /// Forwards the name unchanged to the Lua function of the same name.
        /// </summary>
        public void tempShowWindow(string windowName)
        {
            var WindowManagerTable = (LuaTable)ctx.LuaState["WindowManager"];
            var Instance = (LuaTable)WindowManagerTable["Instance"];
            ((LuaFunction)WindowManagerTable["tempShowWindow"]).Call<LuaTable, string>(Instance, windowName);
        }
    }
}
