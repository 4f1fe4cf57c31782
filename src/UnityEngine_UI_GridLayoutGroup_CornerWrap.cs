/*
 * Registers GridLayoutGroup.Corner with Lua as an enum table that holds its four corners as
 * read-only members and an IntToEnum function. Once the table is closed, it sets the check and
 * push hooks for Corner to this class's methods. Every callback pushes one enum value and reports
 * one result.
 */
using System;
using LuaInterface;
using Debugger = UnityEngine.Debug;

public class UnityEngine_UI_GridLayoutGroup_CornerWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.UI.GridLayoutGroup.Corner));
		L.RegVar("UpperLeft", get_UpperLeft, null);
		L.RegVar("UpperRight", get_UpperRight, null);
		L.RegVar("LowerLeft", get_LowerLeft, null);
		L.RegVar("LowerRight", get_LowerRight, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These assignments come after EndEnum and replace whatever hook was previously set for
		// this type.
		TypeTraits<UnityEngine.UI.GridLayoutGroup.Corner>.Check = CheckType;
		StackTraits<UnityEngine.UI.GridLayoutGroup.Corner>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.UI.GridLayoutGroup.Corner arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		// pos is the Lua stack index of the value being tested.
		return TypeChecker.CheckEnumType(typeof(UnityEngine.UI.GridLayoutGroup.Corner), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UpperLeft(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Corner.UpperLeft);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_UpperRight(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Corner.UpperRight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LowerLeft(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Corner.LowerLeft);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LowerRight(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Corner.LowerRight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// No membership check is made, so any integer, including one outside the four registered
		// corners, passes through as a Corner value.
		UnityEngine.UI.GridLayoutGroup.Corner arg0 = (UnityEngine.UI.GridLayoutGroup.Corner)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
