/*
 * Gives Lua read-only access to the three GridLayoutGroup.Constraint members and an IntToEnum
 * converter. Register builds the enum table first and then points the type-wide check and push
 * hooks at this class's CheckType and Push. Each getter and IntToEnum leaves exactly one value on
 * the Lua stack.
 */
using System;
using LuaInterface;
using Debugger = UnityEngine.Debug;

public class UnityEngine_UI_GridLayoutGroup_ConstraintWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.UI.GridLayoutGroup.Constraint));
		L.RegVar("Flexible", get_Flexible, null);
		L.RegVar("FixedColumnCount", get_FixedColumnCount, null);
		L.RegVar("FixedRowCount", get_FixedRowCount, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// TypeTraits and StackTraits are the per-type hooks that generic marshalling reads.
		TypeTraits<UnityEngine.UI.GridLayoutGroup.Constraint>.Check = CheckType;
		StackTraits<UnityEngine.UI.GridLayoutGroup.Constraint>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.UI.GridLayoutGroup.Constraint arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.UI.GridLayoutGroup.Constraint), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Flexible(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Constraint.Flexible);
		// The return value is the count of results pushed for Lua.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FixedColumnCount(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Constraint.FixedColumnCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FixedRowCount(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.GridLayoutGroup.Constraint.FixedRowCount);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-numeric argument, and the double-to-int cast truncates
		// toward zero, so 2.9 becomes 2 before the enum cast.
		UnityEngine.UI.GridLayoutGroup.Constraint arg0 = (UnityEngine.UI.GridLayoutGroup.Constraint)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
