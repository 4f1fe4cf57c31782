/*
 * Registers the LightmapsMode enum with Lua as read-only constants plus IntToEnum. It also
 * installs check and push hooks so generic ToLua code can validate and push this enum type.
 */
using System;
using LuaInterface;

public class UnityEngine_LightmapsModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.LightmapsMode));
		// A null setter makes each constant read-only from Lua.
		L.RegVar("NonDirectional", get_NonDirectional, null);
		L.RegVar("CombinedDirectional", get_CombinedDirectional, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.LightmapsMode>.Check = CheckType;
		StackTraits<UnityEngine.LightmapsMode>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.LightmapsMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.LightmapsMode), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NonDirectional(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LightmapsMode.NonDirectional);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CombinedDirectional(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.LightmapsMode.CombinedDirectional);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double and the int cast truncates, so 1.9 becomes 1. The enum cast
		// accepts any int, including values with no named member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.LightmapsMode o = (UnityEngine.LightmapsMode)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
