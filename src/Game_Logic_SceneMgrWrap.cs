/// <summary>
/// Exposes Game.Logic.SceneMgr to Lua through tolua. Register declares the class, its methods and
/// its properties on a LuaState, and each static callback runs when Lua uses the matching name.
/// Every callback gets the raw Lua state pointer. It reads the target object from stack slot 1 and
/// any argument from slot 2, forwards the call to SceneMgr, and returns the number of values it
/// pushed back. Exceptions are caught in every callback and handed to toluaL_exception, so a C#
/// failure is reported on the Lua side instead of escaping into native code. Method callbacks check
/// argument count and type strictly, while property callbacks cast slot 1 directly.
/// </summary>
public class Game_Logic_SceneMgrWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        // BeginClass and EndClass must bracket every registration below; everything between them
        // is attached to SceneMgr, whose Lua base is given as System.Object.
        L.BeginClass(typeof(Game.Logic.SceneMgr), typeof(System.Object));
        // The string is the name Lua code calls. For example, mgr:EnterScene(3) reaches the
        // EnterScene callback with mgr in slot 1 and 3 in slot 2.
        L.RegFunction("CleanCurrentClickObject", CleanCurrentClickObject);
        L.RegFunction("EnterScene", EnterScene);
        L.RegFunction("CleanScene", CleanScene);
        L.RegFunction("SetStatus", SetStatus);
        L.RegFunction("TransportToMap", TransportToMap);
        L.RegFunction("LoadMapData", LoadMapData);
        L.RegFunction("JumpToScene", JumpToScene);
        L.RegFunction("ModifyMap", ModifyMap);
        // "New" is bound to the constructor callback, so Lua creates instances by calling New
        // rather than through any C# constructor syntax.
        L.RegFunction("New", _CreateGame_Logic_SceneMgr);
        // __tostring is the Lua metamethod used when an instance is turned into a string; the
        // shared ToLua helper handles it.
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        // RegVar pairs a Lua-visible name with a getter and a setter callback; passing null for
        // the setter leaves the name without a write callback.
        L.RegVar("MapSizeConvertValue", get_MapSizeConvertValue, set_MapSizeConvertValue);
        L.RegVar("TargetSceneName", get_TargetSceneName, set_TargetSceneName);
        L.RegVar("LastSceneName", get_LastSceneName, set_LastSceneName);
        L.RegVar("MapLoaded", get_MapLoaded, set_MapLoaded);
        // Lua_SceneManager, Map, Status and PathFinder, like PrevClickObject below, are registered
        // with a null setter, so Lua can read them but has no callback for writing them.
        L.RegVar("Lua_SceneManager", get_Lua_SceneManager, null);
        L.RegVar("Map", get_Map, null);
        L.RegVar("Status", get_Status, null);
        L.RegVar("PathFinder", get_PathFinder, null);
        L.RegVar("CurrentClickObject", get_CurrentClickObject, set_CurrentClickObject);
        L.RegVar("PrevClickObject", get_PrevClickObject, null);
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks the method as a LuaCSFunction callback, the delegate shape every
    /// function registered above must have.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateGame_Logic_SceneMgr(System.IntPtr L)
    {
        try
        {
            // lua_gettop returns how many values are on the stack, which here is the number of
            // arguments passed to New.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // Only the zero-argument form builds an object: New() succeeds, while New(5) gives a
            // count of 1 and ends in luaL_throw.
            if (count == 0)
            {
                Game.Logic.SceneMgr obj = new Game.Logic.SceneMgr();
                LuaInterface.ToLua.PushSealed(L, obj);
                // Returns 1 because exactly one value, the new SceneMgr, was pushed.
                return 1;
            }
            else
            {
                // Any nonzero count lands here, and the value luaL_throw returns becomes the
                // callback's result.
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.SceneMgr.New");
            }
        }
        catch (System.Exception e)
        {
            // A failure while constructing is routed to toluaL_exception instead of escaping into
            // the native Lua caller.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int CleanCurrentClickObject(System.IntPtr L)
    {
        try
        {
            // Exactly one value, the instance itself, is required; an extra argument makes
            // CheckArgsCount throw into the catch.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // CheckObject verifies that slot 1 holds a SceneMgr before the cast, unlike the
            // property callbacks further down, which cast without checking.
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.SceneMgr));
            obj.CleanCurrentClickObject();
            // Returning 0 means the Lua call yields no values.
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int EnterScene(System.IntPtr L)
    {
        try
        {
            // Two values are required: the instance in slot 1 and the scene number in slot 2.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.SceneMgr));
            // luaL_checknumber yields a double, and the int cast truncates toward zero, so
            // EnterScene(3.7) enters scene 3.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.EnterScene(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int CleanScene(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.SceneMgr));
            obj.CleanScene();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int SetStatus(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.SceneMgr));
            // The status is read from slot 2 through CheckObject against SceneStatus, then unboxed
            // to the enum.
            Game.Logic.SceneStatus arg0 = (Game.Logic.SceneStatus)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Logic.SceneStatus));
            obj.SetStatus(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int TransportToMap(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.SceneMgr));
            // The number is converted to uint with its fraction dropped, so TransportToMap(12.9)
            // passes 12.
            uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.TransportToMap(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int LoadMapData(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.SceneMgr));
            // Uses the same uint conversion as TransportToMap: LoadMapData(7.5) receives 7.
            uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.LoadMapData(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int JumpToScene(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.SceneMgr));
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.JumpToScene(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int ModifyMap(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.SceneMgr));
            // The second argument is read as a LuaTable, and that table object is what ModifyMap
            // receives.
            LuaInterface.LuaTable arg0 = LuaInterface.ToLua.CheckLuaTable(L, 2);
            obj.ModifyMap(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_MapSizeConvertValue(System.IntPtr L)
    {
        try
        {
            // MapSizeConvertValue is static, so the getter reads it straight from the class and
            // never looks at slot 1.
            LuaInterface.LuaDLL.lua_pushnumber(L, Game.Logic.SceneMgr.MapSizeConvertValue);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_TargetSceneName(System.IntPtr L)
    {
        // o is declared outside the try so the catch can pass whatever was read from slot 1,
        // possibly null, to toluaL_exception along with the nil-index message.
        object o = null;

        try
        {
            // ToObject does no type check. The cast below throws InvalidCastException for a wrong
            // type, and a null o makes the property read throw NullReferenceException; both are
            // caught below.
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            string ret = obj.TargetSceneName;
            // Pushes the string result; the returned 1 tells Lua that one value came back.
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            // The message names the property, so a failed read reports which member was indexed on
            // a nil or invalid target.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TargetSceneName on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_LastSceneName(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            string ret = obj.LastSceneName;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index LastSceneName on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_MapLoaded(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            bool ret = obj.MapLoaded;
            // lua_pushboolean maps the C# bool onto a Lua boolean.
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MapLoaded on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Lua_SceneManager(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            // The LuaTableProxy goes back through PushObject, while Map and PathFinder below use
            // PushSealed and Status uses the general Push.
            Game.Logic.LuaTableProxy ret = obj.Lua_SceneManager;
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Lua_SceneManager on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Map(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            Game.Logic.Map ret = obj.Map;
            LuaInterface.ToLua.PushSealed(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Map on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_Status(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            Game.Logic.SceneStatus ret = obj.Status;
            // SceneStatus is pushed with the general Push overload for the enum value.
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Status on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_PathFinder(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            Game.Logic.Finder ret = obj.PathFinder;
            LuaInterface.ToLua.PushSealed(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index PathFinder on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_CurrentClickObject(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            UnityEngine.GameObject ret = obj.CurrentClickObject;
            // GameObject results are pushed with PushGameObject, as is PrevClickObject below.
            LuaInterface.ToLua.PushGameObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index CurrentClickObject on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_PrevClickObject(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            // PrevClickObject has only this getter, while CurrentClickObject has both a setter and
            // the CleanCurrentClickObject method.
            UnityEngine.GameObject ret = obj.PrevClickObject;
            LuaInterface.ToLua.PushGameObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index PrevClickObject on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_MapSizeConvertValue(System.IntPtr L)
    {
        try
        {
            // For this static setter the new value comes from slot 2, slot 1 is never examined,
            // and the double is narrowed to float.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            Game.Logic.SceneMgr.MapSizeConvertValue = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_TargetSceneName(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            // The new name comes from slot 2; slot 1 is the instance, as in the getters.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.TargetSceneName = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index TargetSceneName on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_LastSceneName(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.LastSceneName = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index LastSceneName on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_MapLoaded(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            // luaL_checkboolean reads slot 2 as a Lua boolean before it is assigned.
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.MapLoaded = arg0;
            // Returns 0 because a setter pushes nothing back to Lua.
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index MapLoaded on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_CurrentClickObject(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Game.Logic.SceneMgr obj = (Game.Logic.SceneMgr)o;
            // CheckGameObject reads slot 2 as the GameObject to store.
            UnityEngine.GameObject arg0 = LuaInterface.ToLua.CheckGameObject(L, 2);
            obj.CurrentClickObject = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index CurrentClickObject on a nil value");
        }
    }
}
