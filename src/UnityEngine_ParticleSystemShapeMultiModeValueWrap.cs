using System;
using UnityEngine;
using LuaInterface;

#if UNITY_5_3_OR_NEWER || UNITY_5 || UNITY_4_7
public class UnityEngine_ParticleSystemShapeMultiModeValueWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemShapeMultiModeValue));
		L.RegVar("Random", get_Random, null);
		L.RegVar("Loop", get_Loop, null);
		L.RegVar("PingPong", get_PingPong, null);
		L.RegVar("BurstSpread", get_BurstSpread, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.ParticleSystemShapeMultiModeValue>.Check = CheckType;
		StackTraits<UnityEngine.ParticleSystemShapeMultiModeValue>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.ParticleSystemShapeMultiModeValue arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemShapeMultiModeValue), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Random(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeMultiModeValue.Random);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Loop(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeMultiModeValue.Loop);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_PingPong(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeMultiModeValue.PingPong);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_BurstSpread(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeMultiModeValue.BurstSpread);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ParticleSystemShapeMultiModeValue o = (UnityEngine.ParticleSystemShapeMultiModeValue)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

#endif
