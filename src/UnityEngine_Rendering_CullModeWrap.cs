/*
 * Binds the three CullMode members and an integer-to-enum converter into a read-only Lua table,
 * then registers Push and CheckType as the generic converters for CullMode.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_CullModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.Rendering.CullMode));
		L.RegVar("Off", get_Off, null);
		L.RegVar("Front", get_Front, null);
		L.RegVar("Back", get_Back, null);
		// IntToEnum sits in the same table as the named values, so Lua calls it through the enum's
		// table.
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.Rendering.CullMode>.Check = CheckType;
		StackTraits<UnityEngine.Rendering.CullMode>.Push = Push;
	}

	private static void Push(IntPtr L, UnityEngine.Rendering.CullMode arg)
	{
		ToLua.Push(L, (Enum)arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.CullMode), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Off(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CullMode.Off);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Front(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CullMode.Front);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Back(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CullMode.Back);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Fractions are dropped, not rounded: -1.5 becomes -1.
		int value = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.Rendering.CullMode result = (UnityEngine.Rendering.CullMode)value;
		// A single result is pushed whether or not the value matches Off, Front or Back.
		ToLua.Push(L, (Enum)result);
		return 1;
	}
}
