/*
 * Gives Lua the three AudioRolloffMode members as read-only values and an IntToEnum converter. It
 * uses the same Register, trait-slot and getter pattern as the other enum wrappers here.
 */
using System;
using LuaInterface;

public class UnityEngine_AudioRolloffModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.AudioRolloffMode));
		L.RegVar("Logarithmic", get_Logarithmic, null);
		L.RegVar("Linear", get_Linear, null);
		L.RegVar("Custom", get_Custom, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// CheckType defers to TypeChecker.CheckEnumType, which does the test of whether slot pos
		// holds this enum.
		TypeTraits<UnityEngine.AudioRolloffMode>.Check = CheckType;
		StackTraits<UnityEngine.AudioRolloffMode>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.AudioRolloffMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.AudioRolloffMode), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Logarithmic(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioRolloffMode.Logarithmic);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Linear(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioRolloffMode.Linear);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Custom(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioRolloffMode.Custom);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber gives 0 for nil or a non-numeric string, and the cast truncates, so 1.8
		// becomes 1. No check rejects ints outside the three members.
		int gen_arg = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.AudioRolloffMode gen_ret = (UnityEngine.AudioRolloffMode)gen_arg;
		ToLua.Push(L, gen_ret);
		return 1;
	}
}
