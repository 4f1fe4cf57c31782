/*
 * Binds the SpriteDrawMode enum to Lua with read-only Simple, Sliced and Tiled getters and an
 * IntToEnum converter. Register then installs CheckType and Push in the generic traits tables so
 * other ToLua code paths can check and push SpriteDrawMode values.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UnityEngine_SpriteDrawModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(SpriteDrawMode));
		L.RegVar("Simple", get_Simple, null);
		L.RegVar("Sliced", get_Sliced, null);
		L.RegVar("Tiled", get_Tiled, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<SpriteDrawMode>.Check = CheckType;
		StackTraits<SpriteDrawMode>.Push = Push;
	}

	private static void Push(IntPtr L, SpriteDrawMode arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(SpriteDrawMode), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Simple(IntPtr L)
	{
		ToLua.Push(L, SpriteDrawMode.Simple);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Sliced(IntPtr L)
	{
		ToLua.Push(L, SpriteDrawMode.Sliced);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Tiled(IntPtr L)
	{
		ToLua.Push(L, SpriteDrawMode.Tiled);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// A missing or non-number argument becomes 0, and fractions are truncated toward zero
		// before the cast, so 1.9 becomes enum value 1.
		SpriteDrawMode e = (SpriteDrawMode)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, e);
		return 1;
	}
}
