/*
 * Exposes the GridLayoutGroup.Axis enum to Lua as a table holding its two members and an integer
 * converter, then installs hooks so that generic marshalling checks and pushes Axis values through
 * this class.
 */
using System;
using LuaInterface;
using Debugger = UnityEngine.Debug;

public class UnityEngine_UI_GridLayoutGroup_AxisWrap
{
	public static void Register(LuaState L)
	{
		// Every registration between BeginEnum and EndEnum goes into the enum's table, so the two
		// calls have to stay paired.
		L.BeginEnum(typeof(UnityEngine.UI.GridLayoutGroup.Axis));
		// A null setter makes the member read-only from Lua.
		L.RegVar("Horizontal", get_Horizontal, null);
		L.RegVar("Vertical", get_Vertical, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.UI.GridLayoutGroup.Axis>.Check = CheckType;
		StackTraits<UnityEngine.UI.GridLayoutGroup.Axis>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.UI.GridLayoutGroup.Axis arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.UI.GridLayoutGroup.Axis), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Horizontal(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Axis.Horizontal);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Vertical(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Axis.Vertical);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		UnityEngine.UI.GridLayoutGroup.Axis arg0 = (UnityEngine.UI.GridLayoutGroup.Axis)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
