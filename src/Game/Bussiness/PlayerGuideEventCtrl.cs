/*
 * Forwards guide events from C# to the Lua global PlayerGuideShadowUtils. The number of extra
 * arguments picks the Lua function: none goes to TriggerEvent, one int or LuaTable to
 * TriggerEvent1, two ints to TriggerEvent2 and three ints to TriggerEvent3. These are called as
 * plain functions with no instance argument, and the Lua table is looked up again on every call.
 * HasListenEvent uses the same table to ask Lua about listeners.
 */
using Game.Logic;
using LuaInterface;
using UnityEngine;
namespace Game.Bussiness
{
    public class PlayerGuideEventCtrl : Controller
    {
        private LuaTable ctrlInstance;
        private LuaFunction triggerMethod;
        private GameContext ctx = GameContext.GetInstance();
        
        public PlayerGuideEventCtrl(Facade facade) : base(facade) { }

        /// <summary>
        /// Drops the cached Lua instance reference when the controller is cleared.
        /// </summary>
        public override void OnClear()
        {
            ctrlInstance = null;
        }

        public override void OnLuaReload() { return; }
        public override void OnInitialize() { OnLuaReload(); }

        public void Trigger(string eventType)
        {
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideShadowUtils"];
            ctrlClassTbl.GetLuaFunction("TriggerEvent").Call(eventType);
        }
        
        public void Trigger(string eventType, int param)
        {
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideShadowUtils"];
            ctrlClassTbl.GetLuaFunction("TriggerEvent1").Call(eventType, param);
        }
        
        public void Trigger(string eventType, long param)
        {
            // Long and string payloads only log an error and never reach Lua.
            PrintUtils.LogError("暂未实现");
        }
        
        public void Trigger(string eventType, string param)
        {
            PrintUtils.LogError("暂未实现");
        }
        
        public void Trigger(string eventType, LuaTable param)
        {
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideShadowUtils"];
            // Shares TriggerEvent1 with the int overload, so Lua receives either type in the same
            // argument slot.
            ctrlClassTbl.GetLuaFunction("TriggerEvent1").Call(eventType, param);
        }
        
        public void Trigger(string eventType, int param1, int param2)
        {
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideShadowUtils"];
            ctrlClassTbl.GetLuaFunction("TriggerEvent2").Call(eventType, param1, param2);
        }
        
        public void Trigger(string eventType, int param1, int param2, int param3)
        {
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideShadowUtils"];
            ctrlClassTbl.GetLuaFunction("TriggerEvent3").Call(eventType, param1, param2, param3);
        }
        
        /// <summary>查找Proxy里是否有监听某事件</summary>
        public bool HasListenEvent(string eventType)
        {
            LuaTable ctrlClassTbl = (LuaTable) ctx.LuaState["PlayerGuideShadowUtils"];
            // Called without an instance, like the Trigger overloads, passing only eventType.
            return ctrlClassTbl.GetLuaFunction("HasListenEvent").Invoke<string, bool>(eventType);
        }
    }
}
