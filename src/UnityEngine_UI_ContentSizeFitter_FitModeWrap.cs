/*
 * Exposes Unity's ContentSizeFitter.FitMode enum to Lua. Register opens an enum table, binds three
 * fields and the IntToEnum function, then closes the table. It then stores CheckType and Push in
 * the generic trait slots, so generic code can check and push FitMode values through them.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_ContentSizeFitter_FitModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.UI.ContentSizeFitter.FitMode));
		// A null setter means no setter is registered, so Lua can read this field but not assign
		// it.
		L.RegVar("Unconstrained", get_Unconstrained, null);
		L.RegVar("MinSize", get_MinSize, null);
		L.RegVar("PreferredSize", get_PreferredSize, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.UI.ContentSizeFitter.FitMode>.Check = CheckType;
		StackTraits<UnityEngine.UI.ContentSizeFitter.FitMode>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.UI.ContentSizeFitter.FitMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.UI.ContentSizeFitter.FitMode), L, pos);
	}


	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Unconstrained(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.ContentSizeFitter.FitMode.Unconstrained);
		// The return value tells Lua how many results were pushed onto its stack.
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MinSize(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.ContentSizeFitter.FitMode.MinSize);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PreferredSize(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.ContentSizeFitter.FitMode.PreferredSize);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The double from Lua is cast straight to the enum, truncating toward zero; for example
		// 1.0 or 1.7 becomes MinSize and 2 becomes PreferredSize.
		UnityEngine.UI.ContentSizeFitter.FitMode arg0 = (UnityEngine.UI.ContentSizeFitter.FitMode)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
