/*
 * Binds ReflectionCubemapCompression for Lua. Uncompressed, Compressed and Auto become read-only
 * members with getter callbacks, and IntToEnum turns a Lua number into this enum. Register also
 * installs the type-check and push delegates used by generic marshalling.
 */
using System;
using LuaInterface;
using UnityEngine.Rendering;

public class UnityEngine_Rendering_ReflectionCubemapCompressionWrap
{
	public static void Register(LuaState L)
	{
		// RegVar and RegFunction calls sit between BeginEnum and EndEnum so that they attach to
		// the enum being defined.
		L.BeginEnum(typeof(ReflectionCubemapCompression));
		L.RegVar("Uncompressed", get_Uncompressed, null);
		L.RegVar("Compressed", get_Compressed, null);
		L.RegVar("Auto", get_Auto, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<ReflectionCubemapCompression>.Check = CheckType;
		StackTraits<ReflectionCubemapCompression>.Push = Push;
	}

	private static void Push(IntPtr L, ReflectionCubemapCompression arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(ReflectionCubemapCompression), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Uncompressed(IntPtr L)
	{
		ToLua.Push(L, ReflectionCubemapCompression.Uncompressed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Compressed(IntPtr L)
	{
		ToLua.Push(L, ReflectionCubemapCompression.Compressed);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Auto(IntPtr L)
	{
		ToLua.Push(L, ReflectionCubemapCompression.Auto);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// A negative number such as -1.5 truncates to -1 before the enum cast.
		var arg = (ReflectionCubemapCompression)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg);
		return 1;
	}
}
