using System;
using UnityEngine;
using LuaInterface;

#if UNITY_5_3_OR_NEWER || UNITY_5 || UNITY_4_7
public class UnityEngine_ParticleSystemSortModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemSortMode));
		L.RegVar("None", get_None, null);
		L.RegVar("Distance", get_Distance, null);
		L.RegVar("OldestInFront", get_OldestInFront, null);
		L.RegVar("YoungestInFront", get_YoungestInFront, null);
		L.RegVar("Depth", get_Depth, null);
		L.RegVar("DistanceReverse", get_DistanceReverse, null);
		L.RegVar("DepthReverse", get_DepthReverse, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.ParticleSystemSortMode>.Check = CheckType;
		StackTraits<UnityEngine.ParticleSystemSortMode>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.ParticleSystemSortMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemSortMode), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSortMode.None);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Distance(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSortMode.Distance);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_OldestInFront(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSortMode.OldestInFront);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_YoungestInFront(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSortMode.YoungestInFront);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Depth(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSortMode.Depth);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DistanceReverse(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSortMode.DistanceReverse);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DepthReverse(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSortMode.DepthReverse);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ParticleSystemSortMode o = (UnityEngine.ParticleSystemSortMode)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

#endif
