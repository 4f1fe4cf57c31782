/*
 * Exposes the UnityEngine.VerticalWrapMode enum to Lua as an enum table with two read-only
 * constants and an IntToEnum converter. Register also installs this file's check and push routines
 * in the generic TypeTraits and StackTraits slots for the enum.
 */
using System;
using LuaInterface;

public class UnityEngine_VerticalWrapModeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.VerticalWrapMode));
		L.RegVar("Truncate", get_Truncate, null);
		L.RegVar("Overflow", get_Overflow, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These trait delegates are set only when Register runs, so it must run before generic
		// code checks or pushes this enum.
		TypeTraits<UnityEngine.VerticalWrapMode>.Check = CheckType;
		StackTraits<UnityEngine.VerticalWrapMode>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.VerticalWrapMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.VerticalWrapMode), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Truncate(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.VerticalWrapMode.Truncate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Overflow(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.VerticalWrapMode.Overflow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{		
		// A non-number in slot 1 reads as 0, and the cast truncates toward zero, so 1.9 becomes 1;
		// the enum cast keeps any integer, named or not.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.VerticalWrapMode o = (UnityEngine.VerticalWrapMode)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
