/*
 * Exposes the FramePressState enum to Lua as a table of four named constants plus an IntToEnum
 * converter, then installs per-type check and push hooks for it. Entries registered between
 * BeginEnum and EndEnum attach to the enum table. Each getter pushes one constant and returns 1,
 * the count of Lua results.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UnityEngine_EventSystems_PointerEventData_FramePressStateWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.EventSystems.PointerEventData.FramePressState));
		// A null setter is passed, so Lua gets no write path for these constants.
		L.RegVar("Pressed", get_Pressed, null);
		L.RegVar("Released", get_Released, null);
		L.RegVar("PressedAndReleased", get_PressedAndReleased, null);
		L.RegVar("NotChanged", get_NotChanged, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These static assignments install CheckType and Push as the TypeTraits and StackTraits
		// hooks for this enum type.
		TypeTraits<UnityEngine.EventSystems.PointerEventData.FramePressState>.Check = CheckType;
		StackTraits<UnityEngine.EventSystems.PointerEventData.FramePressState>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.EventSystems.PointerEventData.FramePressState arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.EventSystems.PointerEventData.FramePressState), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Pressed(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.EventSystems.PointerEventData.FramePressState.Pressed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Released(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.EventSystems.PointerEventData.FramePressState.Released);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PressedAndReleased(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.EventSystems.PointerEventData.FramePressState.PressedAndReleased);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NotChanged(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.EventSystems.PointerEventData.FramePressState.NotChanged);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-numeric argument, and the int cast truncates, so 2.9
		// becomes 2. The enum cast below does no range check, so an integer with no named member
		// still produces a value.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.EventSystems.PointerEventData.FramePressState o = (UnityEngine.EventSystems.PointerEventData.FramePressState)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
