/*
 * Exposes UnityEngine.WebCamFlags to Lua as an enum table with FrontFacing and
 * AutoFocusPointSupported constants and an IntToEnum converter. Register also installs this file's
 * check and push delegates in TypeTraits and StackTraits.
 */
using System;
using LuaInterface;

public class UnityEngine_WebCamFlagsWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.WebCamFlags));
		L.RegVar("FrontFacing", get_FrontFacing, null);
		L.RegVar("AutoFocusPointSupported", get_AutoFocusPointSupported, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Other bindings can check or push WebCamFlags through these traits only after Register
		// has run.
		TypeTraits<UnityEngine.WebCamFlags>.Check = CheckType;
		StackTraits<UnityEngine.WebCamFlags>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.WebCamFlags arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.WebCamFlags), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FrontFacing(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.WebCamFlags.FrontFacing);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AutoFocusPointSupported(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.WebCamFlags.AutoFocusPointSupported);
		return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // The cast keeps any integer, so bitwise combinations of flags pass through unchanged; a
        // non-number in slot 1 reads as 0, and fractions truncate toward zero.
        int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
        UnityEngine.WebCamFlags o = (UnityEngine.WebCamFlags)arg0;
        ToLua.Push(L, o);
        return 1;
    }
}
