/*
 * Exposes the HorizontalWrapMode enum to Lua as read-only Wrap and Overflow constants plus
 * IntToEnum. It registers CheckType and Push hooks so other bindings can check and push this enum.
 */
using System;
using LuaInterface;

public class UnityEngine_HorizontalWrapModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.HorizontalWrapMode));
		L.RegVar("Wrap", get_Wrap, null);
		L.RegVar("Overflow", get_Overflow, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.HorizontalWrapMode>.Check = CheckType;
		StackTraits<UnityEngine.HorizontalWrapMode>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.HorizontalWrapMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.HorizontalWrapMode), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Wrap(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HorizontalWrapMode.Wrap);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Overflow(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HorizontalWrapMode.Overflow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The number is truncated to int and cast without a range check, so an integer outside the
		// declared members still becomes a HorizontalWrapMode.
		UnityEngine.HorizontalWrapMode arg0 = (UnityEngine.HorizontalWrapMode)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
