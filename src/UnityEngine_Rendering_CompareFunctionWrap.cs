/*
 * Publishes the CompareFunction enum to Lua as a table of read-only named values plus an IntToEnum
 * converter. Register has to run on a LuaState before Lua code can see that table. Register also
 * installs the push and type-check hooks that other bindings use to move this enum across the
 * boundary.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_CompareFunctionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.Rendering.CompareFunction));
		// A null setter makes each name readable but not assignable from Lua.
		L.RegVar("Disabled", get_Disabled, null);
		L.RegVar("Never", get_Never, null);
		L.RegVar("Less", get_Less, null);
		L.RegVar("Equal", get_Equal, null);
		L.RegVar("LessEqual", get_LessEqual, null);
		L.RegVar("Greater", get_Greater, null);
		L.RegVar("NotEqual", get_NotEqual, null);
		L.RegVar("GreaterEqual", get_GreaterEqual, null);
		L.RegVar("Always", get_Always, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// TypeTraits<T> and StackTraits<T> are generic static classes, so these hooks are stored
		// per enum type, and a later Register call overwrites them.
		TypeTraits<UnityEngine.Rendering.CompareFunction>.Check = CheckType;
		StackTraits<UnityEngine.Rendering.CompareFunction>.Push = Push;
	}

	private static void Push(IntPtr L, UnityEngine.Rendering.CompareFunction arg)
	{
		// The cast to Enum boxes the value, which selects the Enum overload of ToLua.Push.
		ToLua.Push(L, (Enum)arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.CompareFunction), L, pos);
	}

	/// <summary>
	/// The attribute marks each getter as a Lua C callback that native code can invoke. The
	/// returned 1 is the count of values left on the Lua stack.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Disabled(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.Disabled);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Never(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.Never);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Less(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.Less);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Equal(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.Equal);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_LessEqual(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.LessEqual);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Greater(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.Greater);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_NotEqual(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.NotEqual);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_GreaterEqual(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.GreaterEqual);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Always(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CompareFunction.Always);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Lua argument 1 is read as a double and truncated toward zero, so 2.7 becomes 2.
		int value = (int)LuaDLL.lua_tonumber(L, 1);
		// The cast accepts any int and does not check it against the named members.
		UnityEngine.Rendering.CompareFunction result = (UnityEngine.Rendering.CompareFunction)value;
		ToLua.Push(L, (Enum)result);
		return 1;
	}
}
