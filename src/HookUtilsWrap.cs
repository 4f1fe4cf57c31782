/*
 * Exposes HookUtils to Lua: a zero-argument constructor, tostring, and five static calls that each
 * take either nothing or one string and return nothing. Each callback checks the exact argument
 * count, forwards the call to the static method, and turns any exception into a Lua error.
 */
using System;
using LuaInterface;

public class HookUtilsWrap
{
	/// <summary>
	/// The methods are passed as method groups, which convert implicitly to LuaCSFunction, with the
	/// same effect as the explicit constructions in the other wrappers.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(HookUtils), typeof(System.Object));
		L.RegFunction("Start", Start);
		L.RegFunction("Begin", Begin);
		L.RegFunction("End", End);
		L.RegFunction("Stop", Stop);
		L.RegFunction("ToMessage", ToMessage);
		L.RegFunction("New", _CreateHookUtils);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateHookUtils(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				HookUtils obj = new HookUtils();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: HookUtils.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Start(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			HookUtils.Start();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Begin(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckString reads slot 1 as a string and raises a Lua error for a value it can't
			// convert; End reads its argument the same way.
			string arg0 = ToLua.CheckString(L, 1);
			HookUtils.Begin(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int End(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			HookUtils.End(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Stop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			HookUtils.Stop();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ToMessage(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			HookUtils.ToMessage();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
