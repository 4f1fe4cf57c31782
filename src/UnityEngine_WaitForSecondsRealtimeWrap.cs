/*
 * Binds UnityEngine.WaitForSecondsRealtime for Lua with a one-number New constructor, a Reset
 * method, a read-write waitTime and a read-only keepWaiting. Each callback finds the instance in
 * stack slot 1 and returns the number of results it pushed for Lua. Exceptions are caught in every
 * callback except Register, and toluaL_exception turns them into Lua errors instead of letting
 * them leave the callback.
 */
using System;
using LuaInterface;

public class UnityEngine_WaitForSecondsRealtimeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.WaitForSecondsRealtime), typeof(object), null);
		L.RegFunction("Reset", Reset);
		L.RegFunction("New", _CreateUnityEngine_WaitForSecondsRealtime);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("waitTime", get_waitTime, set_waitTime);
		L.RegVar("keepWaiting", get_keepWaiting, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_WaitForSecondsRealtime(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Exactly one argument is accepted, so New() or New(1, 2) falls to the error branch.
			if (count == 1)
			{
				// luaL_checknumber raises a Lua error for a non-number, and the double it returns
				// is narrowed to float.
				System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
				UnityEngine.WaitForSecondsRealtime obj = new UnityEngine.WaitForSecondsRealtime(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.WaitForSecondsRealtime.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.WaitForSecondsRealtime obj = (UnityEngine.WaitForSecondsRealtime)ToLua.CheckObject<UnityEngine.WaitForSecondsRealtime>(L, 1);
			obj.Reset();
			// Returning 0 means Lua receives no results from Reset.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_waitTime(IntPtr L)
	{
		// Declared before the try so the catch can pass whatever was read from slot 1 to
		// toluaL_exception, together with the nil-index message.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			System.Single ret = ((UnityEngine.WaitForSecondsRealtime)obj).waitTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index waitTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keepWaiting(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			System.Boolean ret = ((UnityEngine.WaitForSecondsRealtime)obj).keepWaiting;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index keepWaiting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_waitTime(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.WaitForSecondsRealtime self = (UnityEngine.WaitForSecondsRealtime)obj;
			// The value comes from slot 2, after the instance in slot 1, so obj.waitTime = 3
			// stores 3.0f.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.waitTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index waitTime on a nil value");
		}
	}
}
