/// <summary>
/// Exposes Spine.EventData to Lua by registering a constructor, a ToString method, a string
/// conversion and seven properties on a tolua class table. Register is the only entry point and
/// must run against a LuaState before any script touches the type. Each other method is a native
/// callback that reads its arguments from the Lua stack, with the object at index 1 and any value
/// at index 2. It returns how many results it pushed: one for the constructor and the getters, zero
/// for the setters. Any managed exception is turned into a Lua error instead of escaping across the
/// native boundary.
/// </summary>
public class Spine_EventDataWrap
{
    /// <summary>
    /// Every RegFunction and RegVar call has to sit between BeginClass and EndClass, which open and
    /// close the Lua class table for Spine.EventData; System.Object is named as its base type.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginClass(typeof(Spine.EventData), typeof(System.Object), null);
        
        L.RegFunction("ToString", ToString);
        // Lua scripts create instances with EventData.New(name), which is routed to
        // _CreateSpine_EventData.
        L.RegFunction("New", _CreateSpine_EventData);
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        // Name is registered with a null setter, so only reading it from Lua is handled; the other
        // six properties get both a getter and a setter.
        L.RegVar("Name", get_Name, null);
        L.RegVar("Int", get_Int, set_Int);
        L.RegVar("Float", get_Float, set_Float);
        L.RegVar("String", get_String, set_String);
        L.RegVar("AudioPath", get_AudioPath, set_AudioPath);
        L.RegVar("Volume", get_Volume, set_Volume);
        L.RegVar("Balance", get_Balance, set_Balance);
        L.EndClass();
    }
    
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateSpine_EventData(System.IntPtr L)
    {
        try
        {
            // lua_gettop gives the number of arguments Lua passed, because the constructor is
            // called with no self value.
            int count = LuaInterface.LuaDLL.lua_gettop(L);
            
            // Only the one-argument form is accepted: New("hit") gives a count of 1 and builds an
            // object, while New() or New("a", "b") falls to the error branch.
            if (count == 1)
            {
                // CheckString raises a Lua error if argument 1 is not a string, and that error is
                // raised before any EventData is created.
                Spine.EventData obj = new Spine.EventData(LuaInterface.ToLua.CheckString(L, 1));
                LuaInterface.ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                // The call raises the error and its return value is handed back as the callback
                // result.
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Spine.EventData.New");
            }
        }
        catch(System.Exception e)
        {
            // Catching here keeps a managed exception from unwinding through the Lua runtime; the
            // exception is reported as a Lua error instead.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int ToString(System.IntPtr L)
    {
        try
        {
            // Exactly one argument, the object itself, is allowed, so the call must use method
            // syntax such as ev:ToString().
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            Spine.EventData obj = (Spine.EventData)LuaInterface.ToLua.CheckObject<Spine.EventData>(L, 1);
            System.String o = obj.ToString();
            LuaInterface.LuaDLL.lua_pushstring(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_Name(System.IntPtr L)
    {
        // o is declared outside the try so the catch can pass whatever was read from index 1. If
        // that slot held nil, o is still null and the nil-index message applies instead of the raw
        // exception.
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            string ret = obj.Name;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Name on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_Int(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            int ret = obj.Int;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Int on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_Float(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            float ret = obj.Float;
            // lua_pushnumber takes a double, so the float widens without loss, e.g. 0.5f arrives
            // in Lua as 0.5.
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Float on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_String(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            string ret = obj.String;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index String on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_AudioPath(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            string ret = obj.AudioPath;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AudioPath on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_Volume(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            float ret = obj.Volume;
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Volume on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int get_Balance(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            float ret = obj.Balance;
            LuaInterface.LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Balance on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_Int(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            // luaL_checknumber raises a Lua error for non-numeric input, and the cast to int
            // truncates toward zero, so 3.9 is stored as 3 and -2.7 as -2.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.Int = arg0;
            // A setter pushes nothing, so it reports zero results.
            return 0;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Int on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_Float(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            // The Lua number is a double and is narrowed to float here, so values like 0.1 are
            // stored as the nearest float rather than exactly.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.Float = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Float on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_String(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            // Unlike the numeric setters, a non-string value at index 2 raises an error through
            // CheckString instead of being converted.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.String = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index String on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_AudioPath(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.AudioPath = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index AudioPath on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_Volume(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            // No clamping or range check happens in this wrapper: whatever number Lua supplies is
            // narrowed to float and assigned as is.
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.Volume = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Volume on a nil value");
        }
    }
    
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    static int set_Balance(System.IntPtr L)
    {
        object o = null;
        
        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            Spine.EventData obj = (Spine.EventData)o;
            float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            // Balance follows the same rule as Volume, so any bounds would have to be enforced by
            // EventData itself or by the Lua caller.
            obj.Balance = arg0;
            return 0;
        }
        catch(System.Exception e)
        {
             return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Balance on a nil value");
        }
    }
}
