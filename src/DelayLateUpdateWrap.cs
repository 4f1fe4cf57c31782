/*
 * Binds the DelayLateUpdate MonoBehaviour into Lua. Register maps SetActive, SetFixedVal,
 * LateUpdate, equality and tostring to static callbacks. Each callback checks the argument count,
 * checks slot 1 as a DelayLateUpdate instance, reads the remaining arguments, calls the method and
 * returns the number of pushed results, zero for the void methods.
 */
using LuaInterface;
using System;
using Object = UnityEngine.Object;

public class DelayLateUpdateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DelayLateUpdate), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("SetActive", new LuaCSFunction(SetActive));
		L.RegFunction("SetFixedVal", new LuaCSFunction(SetFixedVal));
		L.RegFunction("LateUpdate", new LuaCSFunction(LateUpdate));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetActive(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			DelayLateUpdate obj = (DelayLateUpdate)ToLua.CheckObject<DelayLateUpdate>(L, 1);
			// luaL_checkboolean rejects a non-boolean argument.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetActive(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetFixedVal(IntPtr L)
	{
		try
		{
		    ToLua.CheckArgsCount(L, 2);
		    DelayLateUpdate obj = (DelayLateUpdate)ToLua.CheckObject<DelayLateUpdate>(L, 1);
		    // Lua numbers are doubles; this narrows to float, dropping precision past about seven
		    // digits.
		    System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
		    obj.SetFixedVal(arg0);
		    return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LateUpdate(IntPtr L)
	{
		try
		{
		    // Only self is expected, so any extra argument fails the count check.
		    ToLua.CheckArgsCount(L, 1);
		    DelayLateUpdate obj = (DelayLateUpdate)ToLua.CheckObject<DelayLateUpdate>(L, 1);
		    // This is the method Unity invokes each frame, here run on demand from Lua.
		    obj.LateUpdate();
		    return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int op_Equality(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 2);
            // Unchecked reads allow nil on either side; Unity's == overload then compares,
            // counting destroyed objects as null.
            Object lhs = (Object)ToLua.ToObject(L, 1);
            Object rhs = (Object)ToLua.ToObject(L, 2);
            bool o = lhs == rhs;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
} }
