/*
 * Registers DefaultReflectionMode in Lua with the Skybox and Custom getters and an IntToEnum
 * function. It then sets this enum's push and type-check hooks so that values crossing between C#
 * and Lua go through Push and CheckType.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_DefaultReflectionModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.Rendering.DefaultReflectionMode));
		L.RegVar("Skybox", get_Skybox, null);
		L.RegVar("Custom", get_Custom, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.Rendering.DefaultReflectionMode>.Check = CheckType;
		// Without this assignment, StackTraits has no Push delegate for this enum type.
		StackTraits<UnityEngine.Rendering.DefaultReflectionMode>.Push = Push;
	}

	private static void Push(IntPtr L, UnityEngine.Rendering.DefaultReflectionMode arg)
	{
		ToLua.Push(L, (Enum)arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.DefaultReflectionMode), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Skybox(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.DefaultReflectionMode.Skybox);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Custom(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.DefaultReflectionMode.Custom);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// The number is read from stack index 1, and any further arguments are ignored.
		int value = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.Rendering.DefaultReflectionMode result = (UnityEngine.Rendering.DefaultReflectionMode)value;
		ToLua.Push(L, (Enum)result);
		return 1;
	}
}
