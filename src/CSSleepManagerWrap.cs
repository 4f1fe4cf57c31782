/// <summary>
/// Gives Lua access to CSSleepManager. GetInstance pushes the object returned by
/// CSSleepManager.GetInstance(), and the other functions call methods on a receiver passed at stack
/// index 1. Two bool members, canCheck and IsWakeUp, are registered as Lua properties with getter
/// and setter callbacks. The method callbacks validate the receiver with CheckObject. The property
/// callbacks read index 1 with ToObject and cast it, so a nil or mistyped receiver throws inside
/// the try and is reported with a message naming the property.
/// </summary>
public class CSSleepManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The base type is System.Object, not another bound game class.
		L.BeginClass(typeof(CSSleepManager), typeof(System.Object));
		L.RegFunction("GetInstance", GetInstance);
		L.RegFunction("OnWakeUp", OnWakeUp);
		L.RegFunction("OnSleep", OnSleep);
		L.RegFunction("OnPause", OnPause);
		L.RegFunction("OnResume", OnResume);
		L.RegFunction("InitFunction", InitFunction);
		L.RegFunction("OnTick", OnTick);
		L.RegFunction("SetLight", SetLight);
		L.RegFunction("ResetLight", ResetLight);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar pairs a getter and a setter, so Lua reads and writes canCheck and IsWakeUp as
		// fields instead of calling methods.
		L.RegVar("canCheck", get_canCheck, set_canCheck);
		L.RegVar("IsWakeUp", get_IsWakeUp, set_IsWakeUp);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetInstance(System.IntPtr L)
	{
		try
		{
			// GetInstance takes no arguments. Calling it with colon syntax on the class pushes the
			// class table as an argument, fails this count check, and raises a Lua error.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			CSSleepManager o = CSSleepManager.GetInstance();
			// The returned instance is pushed as the single result.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnWakeUp(System.IntPtr L)
	{
		try
		{
			// OnWakeUp, OnSleep, OnPause, OnResume, InitFunction, OnTick and ResetLight all share
			// this shape: receiver only, no results.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)LuaInterface.ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.OnWakeUp();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnSleep(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)LuaInterface.ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.OnSleep();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnPause(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)LuaInterface.ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.OnPause();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnResume(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)LuaInterface.ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.OnResume();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int InitFunction(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)LuaInterface.ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.InitFunction();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnTick(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)LuaInterface.ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.OnTick();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetLight(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			CSSleepManager obj = (CSSleepManager)LuaInterface.ToLua.CheckObject<CSSleepManager>(L, 1);
			// The light value is truncated to int, so SetLight(0.5) passes 0.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.SetLight(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ResetLight(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			CSSleepManager obj = (CSSleepManager)LuaInterface.ToLua.CheckObject<CSSleepManager>(L, 1);
			obj.ResetLight();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_canCheck(System.IntPtr L)
	{
		// o is declared outside the try so the catch can pass the receiver, null if reading it
		// failed, to toluaL_exception, which uses it to shape the error.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// A direct cast: a receiver of another type throws InvalidCastException, and a null
			// one throws when the member is read; both are caught below.
			CSSleepManager obj = (CSSleepManager)o;
			System.Boolean ret = obj.canCheck;
			// The bool is pushed as a Lua boolean and counted as one result.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index canCheck on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsWakeUp(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Same flow as the canCheck getter, reading IsWakeUp.
			o = LuaInterface.ToLua.ToObject(L, 1);
			CSSleepManager obj = (CSSleepManager)o;
			System.Boolean ret = obj.IsWakeUp;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsWakeUp on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_canCheck(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CSSleepManager obj = (CSSleepManager)o;
			// Index 2 must be a Lua boolean; the value is then stored with no further checks.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.canCheck = arg0;
			// Setters push nothing, so they return 0.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index canCheck on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsWakeUp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			CSSleepManager obj = (CSSleepManager)o;
			// Writing IsWakeUp from Lua only assigns the member; this path does not call OnWakeUp
			// or OnSleep.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.IsWakeUp = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsWakeUp on a nil value");
		}
	}
}
