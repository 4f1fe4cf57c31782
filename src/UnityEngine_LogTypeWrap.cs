/*
 * Exposes UnityEngine.LogType to Lua as a read-only enum table. Register opens an enum block,
 * binds each member name to a getter that pushes that constant, adds IntToEnum, and closes the
 * block. It also installs CheckType and Push as the LogType hooks in TypeTraits and StackTraits.
 * Every getter returns 1, the number of values it leaves on the Lua stack.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UnityEngine_LogTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.LogType));
		// Passing null as the setter registers no setter for the member.
		L.RegVar("Error", get_Error, null);
		L.RegVar("Assert", get_Assert, null);
		L.RegVar("Warning", get_Warning, null);
		L.RegVar("Log", get_Log, null);
		L.RegVar("Exception", get_Exception, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.LogType>.Check = CheckType;
		StackTraits<UnityEngine.LogType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.LogType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.LogType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Error(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LogType.Error);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Assert(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LogType.Assert);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Warning(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LogType.Warning);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Log(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LogType.Log);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Exception(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LogType.Exception);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Argument 1 is read as a double and the cast truncates it, so 2.9 becomes 2. The enum
		// cast then accepts any int, not only the named members.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.LogType o = (UnityEngine.LogType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
