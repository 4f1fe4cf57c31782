/*
 * Exposes the UnityEngine.ParticleSystemStopBehavior enum to Lua through ToLua. Register builds an
 * enum table with two read-only members and an IntToEnum converter, then installs the type-check
 * and push hooks that generic marshaling uses when this enum crosses the Lua boundary.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemStopBehaviorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemStopBehavior));
		L.RegVar("StopEmittingAndClear", get_StopEmittingAndClear, null);
		L.RegVar("StopEmitting", get_StopEmitting, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These generic hooks hold one static slot per enum type, so calling Register again
		// replaces them rather than adding to them.
		TypeTraits<UnityEngine.ParticleSystemStopBehavior>.Check = CheckType;
		StackTraits<UnityEngine.ParticleSystemStopBehavior>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.ParticleSystemStopBehavior arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemStopBehavior), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StopEmittingAndClear(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemStopBehavior.StopEmittingAndClear);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_StopEmitting(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemStopBehavior.StopEmitting);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Argument 1 is read as a Lua number and the cast truncates it toward zero, so 1.7 becomes
		// 1 before it is turned into the enum.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ParticleSystemStopBehavior o = (UnityEngine.ParticleSystemStopBehavior)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
