/*
 * Exposes the static members of FlyingItemBuilder to Lua through one class table. Register binds
 * each Lua name to a callback. Each callback checks the exact argument count on the Lua stack,
 * converts every slot by position to its C# type, calls the matching static method and pushes any
 * result. A callback's return value is the number of values it pushed: 1 hands one object back to
 * Lua and 0 returns nothing. Any exception from conversion or from the call is turned into a Lua
 * error by toluaL_exception, so it does not cross into native code.
 */
using System;
using LuaInterface;

public class FlyingItemBuilderWrap
{
	public static void Register(LuaState L)
	{
		// Opens the class table. Every RegFunction and RegVar up to EndClass lands in it, so
		// EndClass must follow the last registration.
		L.BeginClass(typeof(FlyingItemBuilder), typeof(System.Object));
		L.RegFunction("SetOffsetParam", SetOffsetParam);
		L.RegFunction("CreateCommon", CreateCommon);
		L.RegFunction("CreateScaleBase", CreateScaleBase);
		L.RegFunction("CreateCrit", CreateCrit);
		L.RegFunction("CreateKill", CreateKill);
		L.RegFunction("CreateLevelLife", CreateLevelLife);
		L.RegFunction("CreateConsumeSp", CreateConsumeSp);
		L.RegFunction("PushFlyingItemAnim", PushFlyingItemAnim);
		L.RegFunction("ClearFlyingItemAnimPools", ClearFlyingItemAnimPools);
		// Lua builds instances through New, which runs _CreateFlyingItemBuilder.
		L.RegFunction("New", _CreateFlyingItemBuilder);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// usePool becomes a Lua field whose reads go to get_usePool and whose writes go to
		// set_usePool.
		L.RegVar("usePool", get_usePool, set_usePool);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets native Lua code call this static method in an ahead-of-time build; every
	/// callback here carries it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateFlyingItemBuilder(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance; New(1), for example, reaches the
			// throw below.
			if (count == 0)
			{
				FlyingItemBuilder obj = new FlyingItemBuilder();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FlyingItemBuilder.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetOffsetParam(IntPtr L)
	{
		try
		{
			// A call with any count other than four fails here, before any slot is read.
			ToLua.CheckArgsCount(L, 4);
			// luaL_checknumber returns a double, and the cast to int drops the fraction, so 2.7
			// from Lua arrives as 2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
			FlyingItemBuilder.SetOffsetParam(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateCommon(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.TextMesh arg0 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 1);
			// The Lua function in slot 2 is turned into an Action<object> delegate that
			// FlyingItemBuilder can invoke later.
			System.Action<object> arg1 = (System.Action<object>)ToLua.CheckDelegate<System.Action<object>>(L, 2);
			CSParallelTween o = FlyingItemBuilder.CreateCommon(arg0, arg1);
			// The tween is pushed as a userdata object, so Lua can hold it and later pass it to
			// PushFlyingItemAnim.
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateScaleBase(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.TextMesh arg0 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 1);
			System.Action<object> arg1 = (System.Action<object>)ToLua.CheckDelegate<System.Action<object>>(L, 2);
			// The third argument is narrowed from double to float before the call.
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			CSParallelTween o = FlyingItemBuilder.CreateScaleBase(arg0, arg1, arg2);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateCrit(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.TextMesh arg0 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 1);
			System.Action<object> arg1 = (System.Action<object>)ToLua.CheckDelegate<System.Action<object>>(L, 2);
			CSParallelTween o = FlyingItemBuilder.CreateCrit(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateKill(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.TextMesh arg0 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 1);
			System.Action<object> arg1 = (System.Action<object>)ToLua.CheckDelegate<System.Action<object>>(L, 2);
			CSParallelTween o = FlyingItemBuilder.CreateKill(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateLevelLife(IntPtr L)
	{
		try
		{
			// Slot 1 must hold a Transform and slot 2 a UI Text. Unlike the TextMesh creators,
			// this one returns a CSSequenceTween.
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.UI.Text arg1 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Action<object> arg4 = (System.Action<object>)ToLua.CheckDelegate<System.Action<object>>(L, 5);
			CSSequenceTween o = FlyingItemBuilder.CreateLevelLife(arg0, arg1, arg2, arg3, arg4);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateConsumeSp(IntPtr L)
	{
		try
		{
			// Same layout as CreateLevelLife: Transform, Text, two floats, then the callback in
			// slot 5.
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.UI.Text arg1 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			System.Action<object> arg4 = (System.Action<object>)ToLua.CheckDelegate<System.Action<object>>(L, 5);
			CSSequenceTween o = FlyingItemBuilder.CreateConsumeSp(arg0, arg1, arg2, arg3, arg4);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PushFlyingItemAnim(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			CSParallelTween arg0 = (CSParallelTween)ToLua.CheckObject<CSParallelTween>(L, 1);
			// The index is truncated like any Lua number cast to int, so 3.9 becomes 3.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			FlyingItemBuilder.PushFlyingItemAnim(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearFlyingItemAnimPools(IntPtr L)
	{
		try
		{
			// Takes no arguments; passing any raises a Lua error.
			ToLua.CheckArgsCount(L, 0);
			FlyingItemBuilder.ClearFlyingItemAnimPools();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_usePool(IntPtr L)
	{
		try
		{
			// Pushes the current static flag as a Lua boolean, the single value returned.
			LuaDLL.lua_pushboolean(L, FlyingItemBuilder.usePool);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_usePool(IntPtr L)
	{
		try
		{
			// The new value is read from slot 2, and slot 1 is not read; a non-boolean there
			// raises a Lua error.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			FlyingItemBuilder.usePool = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
