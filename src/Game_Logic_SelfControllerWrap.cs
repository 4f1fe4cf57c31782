/// <summary>
/// Binds Game.Logic.SelfController to Lua, registering RoleController as its Lua base. It exposes
/// Start, OnPointerClick, equality, string conversion and a read-write TriggerUnit property. Method
/// callbacks check argument count and type before forwarding. The property callbacks cast slot 1
/// directly and pass a possibly-null target to toluaL_exception on failure.
/// </summary>
public class Game_Logic_SelfControllerWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(Game.Logic.SelfController), typeof(Game.Logic.RoleController));
        L.RegFunction("Start", Start);
        L.RegFunction("OnPointerClick", OnPointerClick);
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        L.RegVar("TriggerUnit", get_TriggerUnit, set_TriggerUnit);
        L.EndClass();
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int Start(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // The call below goes through a cast to UnitController, so C# binds it to the Start
            // member visible on UnitController; if that member is virtual, an override further
            // down still runs.
            Game.Logic.SelfController obj = (Game.Logic.SelfController)LuaInterface.ToLua.CheckObject<Game.Logic.SelfController>(L, 1);
            ((Game.Logic.UnitController)obj).Start();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int OnPointerClick(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Game.Logic.SelfController obj = (Game.Logic.SelfController)LuaInterface.ToLua.CheckObject<Game.Logic.SelfController>(L, 1);
            // Slot 2 must hold a PointerEventData, which the generic CheckObject verifies before
            // the cast.
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)LuaInterface.ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnPointerClick(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
            // Equality is decided by UnityEngine.Object's overloaded == operator, so two values
            // compare by Unity's rules rather than by Lua reference identity.
            bool o = arg0 == arg1;
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_TriggerUnit(System.IntPtr L)
    {
        object o = null;

        try
        {
            // ToObject performs no type check, so a wrong type fails at the cast and a nil target
            // fails at the property access; both are handled in the catch.
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SelfController obj = (Game.Logic.SelfController)o;
            UnityEngine.GameObject ret = obj.TriggerUnit;
            LuaInterface.ToLua.PushGameObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TriggerUnit on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_TriggerUnit(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SelfController obj = (Game.Logic.SelfController)o;
            // CheckGameObject reads the new trigger object from slot 2 before it is assigned.
            UnityEngine.GameObject arg0 = LuaInterface.ToLua.CheckGameObject(L, 2);
            obj.TriggerUnit = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TriggerUnit on a nil value");
        }
    }
}
