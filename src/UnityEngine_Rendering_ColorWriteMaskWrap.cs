/*
 * Binds the ColorWriteMask enum for Lua in the same way: Register builds an enum table with a
 * getter-backed, read-only entry per member plus IntToEnum, then installs CheckType and Push as
 * this type's TypeTraits and StackTraits delegates.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_ColorWriteMaskWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.Rendering.ColorWriteMask));
		L.RegVar("Alpha", get_Alpha, null);
		L.RegVar("Blue", get_Blue, null);
		L.RegVar("Green", get_Green, null);
		L.RegVar("Red", get_Red, null);
		L.RegVar("All", get_All, null);
		// IntToEnum is the only function entry; the five members are variables.
		L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        TypeTraits<UnityEngine.Rendering.ColorWriteMask>.Check = CheckType;
        StackTraits<UnityEngine.Rendering.ColorWriteMask>.Push = Push;
    }

    static void Push(IntPtr L, UnityEngine.Rendering.ColorWriteMask arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.ColorWriteMask), L, pos);
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Alpha(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.ColorWriteMask.Alpha);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Blue(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.ColorWriteMask.Blue);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Green(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.ColorWriteMask.Green);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Red(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.ColorWriteMask.Red);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_All(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.ColorWriteMask.All);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The number in slot 1 is truncated to int and cast without a membership check, so any
		// integer, including one that combines several mask bits, comes through as a
		// ColorWriteMask; 1.9 becomes 1.
		UnityEngine.Rendering.ColorWriteMask arg0 = (UnityEngine.Rendering.ColorWriteMask)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
