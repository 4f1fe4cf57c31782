/*
 * Exposes UnityEngine.LocationServiceStatus to Lua as an enum. Register opens an enum table and
 * binds the four members as read-only fields; each getter pushes its constant. It also adds
 * IntToEnum to turn a number back into the enum, and installs the check and push hooks that
 * generic ToLua code uses for this type.
 */
using System;
using LuaInterface;

public class UnityEngine_LocationServiceStatusWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.LocationServiceStatus));
		L.RegVar("Stopped", get_Stopped, null);
		L.RegVar("Initializing", get_Initializing, null);
		L.RegVar("Running", get_Running, null);
		L.RegVar("Failed", get_Failed, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Setting these traits lets ToLua code that is generic over this enum check and push
		// values through CheckType and Push below.
		TypeTraits<UnityEngine.LocationServiceStatus>.Check = CheckType;
		StackTraits<UnityEngine.LocationServiceStatus>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.LocationServiceStatus arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.LocationServiceStatus), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Stopped(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LocationServiceStatus.Stopped);
		// Returning 1 tells Lua that the one pushed constant is the result.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Initializing(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LocationServiceStatus.Initializing);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Running(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LocationServiceStatus.Running);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Failed(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LocationServiceStatus.Failed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double and the cast truncates it, so 1.9 becomes the member
		// numbered 1; nothing limits the result to the four named members.
		UnityEngine.LocationServiceStatus arg0 = (UnityEngine.LocationServiceStatus)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
