/*
 * Exposes UnityEngine.AnisotropicFiltering to Lua. Register builds a table of its named values
 * plus an IntToEnum converter, then installs this class's checker and pusher into the generic
 * trait slots.
 */
using System;
using LuaInterface;

public class UnityEngine_AnisotropicFilteringWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.AnisotropicFiltering));
		// A null setter makes the value read-only from Lua.
		L.RegVar("Disable", get_Disable, null);
		L.RegVar("Enable", get_Enable, null);
		L.RegVar("ForceEnable", get_ForceEnable, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.AnisotropicFiltering>.Check = CheckType;
		StackTraits<UnityEngine.AnisotropicFiltering>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.AnisotropicFiltering arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.AnisotropicFiltering), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Disable(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AnisotropicFiltering.Disable);
		// The returned 1 tells Lua how many results were pushed.
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Enable(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AnisotropicFiltering.Enable);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ForceEnable(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AnisotropicFiltering.ForceEnable);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The int cast truncates toward zero, so 1.7 from Lua becomes 1. The enum cast below
		// accepts any int, including ones that match no named member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.AnisotropicFiltering o = (UnityEngine.AnisotropicFiltering)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
