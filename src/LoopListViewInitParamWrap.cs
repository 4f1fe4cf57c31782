/*
 * Exposes LoopListViewInitParam to Lua through ToLua. Register builds the Lua class table: a
 * constructor, a static factory, a tostring hook, and eight float fields, each with a getter and a
 * setter. Every callback receives the raw Lua state pointer, reads its arguments by stack
 * position, pushes any results, and returns how many values it pushed. Exceptions thrown inside a
 * callback are caught and handed to toluaL_exception, so they are not left to unwind through the
 * native Lua caller. All RegFunction and RegVar calls must sit between BeginClass and EndClass,
 * because those calls open and close the table being filled.
 */
using System;
using LuaInterface;

public class LoopListViewInitParamWrap
{
    public static void Register(LuaState L)
    {
        // The second argument declares System.Object as the base type of the class registered in
        // Lua.
        L.BeginClass(typeof(LoopListViewInitParam), typeof(System.Object));
        L.RegFunction("CopyDefaultInitParam", CopyDefaultInitParam);
        // Lua scripts create instances with LoopListViewInitParam.New(), which dispatches to the
        // constructor wrapper below.
        L.RegFunction("New", _CreateLoopListViewInitParam);
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each RegVar pairs a getter and a setter. A Lua field read calls the getter with the
        // object at stack index 1. A Lua assignment calls the setter with the object at index 1
        // and the new value at index 2.
        L.RegVar("mDistanceForRecycle0", get_mDistanceForRecycle0, set_mDistanceForRecycle0);
        L.RegVar("mDistanceForNew0", get_mDistanceForNew0, set_mDistanceForNew0);
        L.RegVar("mDistanceForRecycle1", get_mDistanceForRecycle1, set_mDistanceForRecycle1);
        L.RegVar("mDistanceForNew1", get_mDistanceForNew1, set_mDistanceForNew1);
        L.RegVar("mSmoothDumpRate", get_mSmoothDumpRate, set_mSmoothDumpRate);
        L.RegVar("mSnapFinishThreshold", get_mSnapFinishThreshold, set_mSnapFinishThreshold);
        L.RegVar("mSnapVecThreshold", get_mSnapVecThreshold, set_mSnapVecThreshold);
        L.RegVar("mItemDefaultWithPaddingSize", get_mItemDefaultWithPaddingSize, set_mItemDefaultWithPaddingSize);
        L.EndClass();
    }

    /// <summary>
    /// The attribute marks the static method as a native-callable callback, which ahead-of-time
    /// compiled builds need before Lua can invoke it through a function pointer.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateLoopListViewInitParam(IntPtr L)
    {
        try
        {
            // lua_gettop gives the number of arguments Lua passed. Only zero is accepted: New()
            // gives 0 and builds an object, while New(5) gives 1 and reaches the throw branch.
            int count = LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                LoopListViewInitParam obj = new LoopListViewInitParam();
                ToLua.PushObject(L, obj);
                // Returning 1 tells Lua that one value, the new object, is on the stack as the
                // call's result.
                return 1;
            }
            else
            {
                // luaL_throw raises a Lua error with this message. The return exists only to
                // satisfy the int signature.
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LoopListViewInitParam.New");
            }
        }
        catch (Exception e)
        {
            // Any managed exception, including one thrown by the constructor, is turned into a Lua
            // error here.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int CopyDefaultInitParam(IntPtr L)
    {
        try
        {
            // Any argument makes this check raise an error. The factory must therefore be called
            // with a dot, because colon syntax passes the class table as a first argument and the
            // count becomes 1.
            ToLua.CheckArgsCount(L, 0);
            // The static factory on the wrapped type produces the instance; this wrapper only
            // pushes whatever it returns.
            LoopListViewInitParam o = LoopListViewInitParam.CopyDefaultInitParam();
            ToLua.PushObject(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mDistanceForRecycle0(IntPtr L)
    {
        // o is declared outside the try block so the catch block can pass it on. toluaL_exception
        // uses it to tell a nil receiver, which gets the nil-index message, apart from other
        // failures.
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            // If argument 1 is some other userdata type, this cast throws InvalidCastException. If
            // Lua passed nil, o is null and the field read on the next line throws instead, which
            // leads to the nil-index message.
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float ret = obj.mDistanceForRecycle0;
            // lua_pushnumber takes a double, so the float is widened without loss before it is
            // pushed.
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            // The message names the field, so a Lua script reading from nil sees which access
            // failed.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistanceForRecycle0 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mDistanceForNew0(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float ret = obj.mDistanceForNew0;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistanceForNew0 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mDistanceForRecycle1(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float ret = obj.mDistanceForRecycle1;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistanceForRecycle1 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mDistanceForNew1(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float ret = obj.mDistanceForNew1;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistanceForNew1 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mSmoothDumpRate(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            // All eight getters share this same read, widen, push sequence and differ only in the
            // field they read.
            float ret = obj.mSmoothDumpRate;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSmoothDumpRate on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mSnapFinishThreshold(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float ret = obj.mSnapFinishThreshold;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSnapFinishThreshold on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mSnapVecThreshold(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float ret = obj.mSnapVecThreshold;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSnapVecThreshold on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_mItemDefaultWithPaddingSize(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float ret = obj.mItemDefaultWithPaddingSize;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mItemDefaultWithPaddingSize on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mDistanceForRecycle0(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            // luaL_checknumber raises a Lua error if argument 2 is not a number. The double is
            // then narrowed to float, so 0.1 is stored as the nearest float, and values beyond the
            // float range become infinity.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mDistanceForRecycle0 = arg0;
            // Returning 0 means the setter pushes nothing, which matches an assignment in Lua
            // producing no value.
            return 0;
        }
        catch (Exception e)
        {
            // A setter on a nil receiver gets the same nil-index wording as a read of that field.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistanceForRecycle0 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mDistanceForNew0(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mDistanceForNew0 = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistanceForNew0 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mDistanceForRecycle1(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mDistanceForRecycle1 = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistanceForRecycle1 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mDistanceForNew1(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mDistanceForNew1 = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mDistanceForNew1 on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mSmoothDumpRate(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            // As in every setter, the object is fetched before the number is checked, so a nil
            // receiver is reported even when argument 2 is also invalid.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mSmoothDumpRate = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSmoothDumpRate on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mSnapFinishThreshold(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            // The new value is applied without a range check, so negative or zero thresholds are
            // stored as given.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mSnapFinishThreshold = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSnapFinishThreshold on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mSnapVecThreshold(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            // The number is narrowed to float here the same way as in the other setters.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            obj.mSnapVecThreshold = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mSnapVecThreshold on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_mItemDefaultWithPaddingSize(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            LoopListViewInitParam obj = (LoopListViewInitParam)o;
            // Converting to float before the assignment keeps the field's declared type, because
            // Lua supplies every number as a double.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            // The store goes straight to the field on the object passed from Lua, so every Lua
            // reference to that same object sees the new size.
            obj.mItemDefaultWithPaddingSize = arg0;
            return 0;
        }
        catch (Exception e)
        {
            // As in every other callback, the catch routes the failure back into Lua as an error.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index mItemDefaultWithPaddingSize on a nil value");
        }
    }
}
