/*
 * Makes OpaqueSortMode usable from Lua. Three member getters and IntToEnum are registered between
 * BeginEnum and EndEnum. The type-check and push delegates are then placed in the generic trait
 * slots for OpaqueSortMode.
 */
using System;
using LuaInterface;
using UnityEngine.Rendering;

public class UnityEngine_Rendering_OpaqueSortModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(OpaqueSortMode));
		L.RegVar("Default", get_Default, null);
		L.RegVar("FrontToBack", get_FrontToBack, null);
		L.RegVar("NoDistanceSort", get_NoDistanceSort, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<OpaqueSortMode>.Check = CheckType;
		StackTraits<OpaqueSortMode>.Push = Push;
	}

	private static void Push(IntPtr L, OpaqueSortMode arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(OpaqueSortMode), L, pos);
	}

	/// <summary>
	/// MonoPInvokeCallback marks the static method as a callback from native Lua code, which
	/// ahead-of-time compiled platforms need for methods passed as function pointers.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Default(IntPtr L)
	{
		ToLua.Push(L, OpaqueSortMode.Default);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_FrontToBack(IntPtr L)
	{
		ToLua.Push(L, OpaqueSortMode.FrontToBack);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_NoDistanceSort(IntPtr L)
	{
		ToLua.Push(L, OpaqueSortMode.NoDistanceSort);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 when argument 1 cannot be converted to a number. The (int) cast
		// truncates toward zero, so 2.9 becomes 2.
		var arg = (OpaqueSortMode)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg);
		return 1;
	}
}
