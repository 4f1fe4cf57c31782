/*
 * Exposes the OperatingSystemFamily enum to Lua as a read-only table. Register declares one getter
 * per member plus IntToEnum, then installs CheckType and Push into the generic TypeTraits and
 * StackTraits slots so typed checks and pushes of this enum go through these two methods. Each
 * getter pushes its constant and returns 1, the count of values left on the Lua stack.
 */
using System;
using LuaInterface;


public class UnityEngine_OperatingSystemFamilyWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.OperatingSystemFamily));
		L.RegVar("Other", get_Other, null);
		L.RegVar("MacOSX", get_MacOSX, null);
		L.RegVar("Windows", get_Windows, null);
		L.RegVar("Linux", get_Linux, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
        TypeTraits<UnityEngine.OperatingSystemFamily>.Check = CheckType;
        StackTraits<UnityEngine.OperatingSystemFamily>.Push = Push;
	}

    static void Push(IntPtr L, UnityEngine.OperatingSystemFamily arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.OperatingSystemFamily), L, pos);
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Other(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.OperatingSystemFamily.Other);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_MacOSX(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.OperatingSystemFamily.MacOSX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Windows(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.OperatingSystemFamily.Windows);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Linux(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.OperatingSystemFamily.Linux);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-numeric argument, and the cast truncates, so 2.9 becomes
		// 2; the C# enum cast checks no range, so 7 gives an unnamed value rather than an error.
		UnityEngine.OperatingSystemFamily o = (UnityEngine.OperatingSystemFamily)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, o);
		return 1;
	}
}
