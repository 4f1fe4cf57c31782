using System;
using UnityEngine;
using LuaInterface;

#if UNITY_5_3_OR_NEWER || UNITY_5 || UNITY_4_7
public class UnityEngine_ParticleSystemSimulationSpaceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemSimulationSpace));
		L.RegVar("Local", get_Local, null);
		L.RegVar("World", get_World, null);
		L.RegVar("Custom", get_Custom, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.ParticleSystemSimulationSpace>.Check = CheckType;
		StackTraits<UnityEngine.ParticleSystemSimulationSpace>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.ParticleSystemSimulationSpace arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemSimulationSpace), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Local(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSimulationSpace.Local);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_World(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSimulationSpace.World);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Custom(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSimulationSpace.Custom);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ParticleSystemSimulationSpace o = (UnityEngine.ParticleSystemSimulationSpace)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

#endif
