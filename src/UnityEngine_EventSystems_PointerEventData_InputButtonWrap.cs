/*
 * Exposes the InputButton enum to Lua the same way: three named constants with no setters and an
 * IntToEnum converter. Check and push hooks are installed after the enum table is closed.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UnityEngine_EventSystems_PointerEventData_InputButtonWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.EventSystems.PointerEventData.InputButton));
		L.RegVar("Left", get_Left, null);
		L.RegVar("Right", get_Right, null);
		L.RegVar("Middle", get_Middle, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These static assignments make TypeTraits and StackTraits use CheckType and Push for
		// InputButton.
		TypeTraits<UnityEngine.EventSystems.PointerEventData.InputButton>.Check = CheckType;
		StackTraits<UnityEngine.EventSystems.PointerEventData.InputButton>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.EventSystems.PointerEventData.InputButton arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.EventSystems.PointerEventData.InputButton), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Left(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.EventSystems.PointerEventData.InputButton.Left);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Right(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.EventSystems.PointerEventData.InputButton.Right);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Middle(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.EventSystems.PointerEventData.InputButton.Middle);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Non-numeric input reads as 0 and fractions truncate toward zero. The cast accepts any
		// integer, including ones that are not Left, Right or Middle.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.EventSystems.PointerEventData.InputButton o = (UnityEngine.EventSystems.PointerEventData.InputButton)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
