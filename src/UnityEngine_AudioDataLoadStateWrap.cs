/*
 * Exposes the four AudioDataLoadState members to Lua as read-only enum values, plus an IntToEnum
 * converter. It then stores CheckType and Push in the static trait slots for this enum type.
 * Register must run before Lua code reads these names.
 */
using System;
using LuaInterface;

public class UnityEngine_AudioDataLoadStateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.AudioDataLoadState));
		L.RegVar("Unloaded", get_Unloaded, null);
		L.RegVar("Loading", get_Loading, null);
		L.RegVar("Loaded", get_Loaded, null);
		L.RegVar("Failed", get_Failed, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.AudioDataLoadState>.Check = CheckType;
		// Push only forwards to ToLua.Push. It is held in StackTraits so that callers typed on
		// this enum can push it.
		StackTraits<UnityEngine.AudioDataLoadState>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.AudioDataLoadState arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.AudioDataLoadState), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Unloaded(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioDataLoadState.Unloaded);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Loading(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioDataLoadState.Loading);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Loaded(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioDataLoadState.Loaded);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Failed(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioDataLoadState.Failed);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// A value that is not a number or numeric string reads as 0, and fractions are dropped, so
		// 2.5 gives 2. The cast below keeps out-of-range ints instead of rejecting them.
		int gen_arg = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.AudioDataLoadState gen_ret = (UnityEngine.AudioDataLoadState)gen_arg;
		ToLua.Push(L, gen_ret);
		return 1;
	}
}
