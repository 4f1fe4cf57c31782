/*
 * Exposes the IMECompositionMode enum to Lua as read-only Auto, On and Off constants plus
 * IntToEnum. Register also installs the enum's CheckType and Push hooks for use by other generated
 * bindings.
 */
using System;
using LuaInterface;

public class UnityEngine_IMECompositionModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.IMECompositionMode));
		L.RegVar("Auto", get_Auto, null);
		L.RegVar("On", get_On, null);
		L.RegVar("Off", get_Off, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Setting these hooks after EndEnum is what lets other bindings check and push this enum
		// through the generic TypeTraits and StackTraits.
		TypeTraits<UnityEngine.IMECompositionMode>.Check = CheckType;
		StackTraits<UnityEngine.IMECompositionMode>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.IMECompositionMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.IMECompositionMode), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Auto(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.IMECompositionMode.Auto);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_On(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.IMECompositionMode.On);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Off(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.IMECompositionMode.Off);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// A non-number argument reads as 0. A fractional value is truncated, so 2.7 becomes 2, and
		// no range check is made.
		UnityEngine.IMECompositionMode arg0 = (UnityEngine.IMECompositionMode)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
