/*
 * Publishes the SpriteAlignment members to Lua as read-only getters on an enum table, each pushing
 * its constant and returning one result. IntToEnum turns a Lua number back into the enum. Register
 * finishes by storing CheckType and Push in TypeTraits and StackTraits so generic ToLua code can
 * validate and push this enum.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UnityEngine_SpriteAlignmentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(SpriteAlignment));
		L.RegVar("Center", get_Center, null);
		L.RegVar("TopLeft", get_TopLeft, null);
		L.RegVar("TopCenter", get_TopCenter, null);
		L.RegVar("TopRight", get_TopRight, null);
		L.RegVar("LeftCenter", get_LeftCenter, null);
		L.RegVar("RightCenter", get_RightCenter, null);
		L.RegVar("BottomLeft", get_BottomLeft, null);
		L.RegVar("BottomCenter", get_BottomCenter, null);
		L.RegVar("BottomRight", get_BottomRight, null);
		L.RegVar("Custom", get_Custom, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These hooks are assigned after EndEnum and overwrite any checker or pusher the generic
		// traits previously held for this type.
		TypeTraits<SpriteAlignment>.Check = CheckType;
		StackTraits<SpriteAlignment>.Push = Push;
	}

	private static void Push(IntPtr L, SpriteAlignment arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		// A stack slot passes only when TypeChecker recognises it as a SpriteAlignment enum value.
		return TypeChecker.CheckEnumType(typeof(SpriteAlignment), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Center(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.Center);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TopLeft(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.TopLeft);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TopCenter(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.TopCenter);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_TopRight(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.TopRight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_LeftCenter(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.LeftCenter);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_RightCenter(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.RightCenter);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BottomLeft(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.BottomLeft);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BottomCenter(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.BottomCenter);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BottomRight(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.BottomRight);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Custom(IntPtr L)
	{
		ToLua.Push(L, SpriteAlignment.Custom);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// A missing or non-number argument reads as 0, and a fractional number is truncated toward
		// zero before the cast, so 2.5 becomes enum value 2.
		SpriteAlignment e = (SpriteAlignment)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, e);
		return 1;
	}
}
