/*
 * Exposes the static lightmap settings of UnityEngine.LightmapSettings to Lua as class fields,
 * plus an __eq metamethod. Getters read the static properties and ignore the stack. Setters take
 * the new value from slot 2 and write it to the static property, and any failure is raised as a
 * Lua error.
 */
using System;
using LuaInterface;
using Object = UnityEngine.Object;

public class UnityEngine_LightmapSettingsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.LightmapSettings), typeof(UnityEngine.Object));
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("lightmaps", get_lightmaps, set_lightmaps);
		L.RegVar("lightmapsMode", get_lightmapsMode, set_lightmapsMode);
		L.RegVar("lightProbes", get_lightProbes, set_lightProbes);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// The comparison needs exactly two operands on the stack. Any other count throws into
			// the catch.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so the result follows Unity's rules (a
			// destroyed object compares equal to null) and not plain reference equality.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightmaps(IntPtr L)
	{
		try
		{
			UnityEngine.LightmapData[] ret = UnityEngine.LightmapSettings.lightmaps;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightmapsMode(IntPtr L)
	{
		try
		{
			UnityEngine.LightmapsMode ret = UnityEngine.LightmapSettings.lightmapsMode;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightProbes(IntPtr L)
	{
		try
		{
			UnityEngine.LightProbes ret = UnityEngine.LightmapSettings.lightProbes;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightmaps(IntPtr L)
	{
		try
		{
			// Slot 1 is not read: only the value at slot 2 is used. CheckObjectArray requires an
			// array of LightmapData there and throws otherwise.
			UnityEngine.LightmapData[] arg0 = ToLua.CheckObjectArray<UnityEngine.LightmapData>(L, 2);
			UnityEngine.LightmapSettings.lightmaps = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightmapsMode(IntPtr L)
	{
		try
		{
			// CheckObject rejects anything that is not a LightmapsMode, then the cast unboxes the
			// returned object into the enum.
			UnityEngine.LightmapsMode arg0 = (UnityEngine.LightmapsMode)ToLua.CheckObject(L, 2, typeof(UnityEngine.LightmapsMode));
			UnityEngine.LightmapSettings.lightmapsMode = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightProbes(IntPtr L)
	{
		try
		{
			UnityEngine.LightProbes arg0 = (UnityEngine.LightProbes)ToLua.CheckObject(L, 2, typeof(UnityEngine.LightProbes));
			UnityEngine.LightmapSettings.lightProbes = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
