/*
 * Publishes ParticleSystemCollisionQuality to Lua with read-only High, Medium and Low entries and
 * an IntToEnum helper. Register ends by storing CheckType and Push in the generic TypeTraits and
 * StackTraits slots, which later typed checks and pushes of this enum read.
 */
using System;
using LuaInterface;


public class UnityEngine_ParticleSystemCollisionQualityWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemCollisionQuality));
		L.RegVar("High", get_High, null);
		L.RegVar("Medium", get_Medium, null);
		L.RegVar("Low", get_Low, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
        // These static slots hold one delegate per enum type, so a second Register call overwrites
        // them with the same methods.
        TypeTraits<UnityEngine.ParticleSystemCollisionQuality>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemCollisionQuality>.Push = Push;
	}

    static void Push(IntPtr L, UnityEngine.ParticleSystemCollisionQuality arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemCollisionQuality), L, pos);
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_High(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemCollisionQuality.High);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Medium(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemCollisionQuality.Medium);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Low(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemCollisionQuality.Low);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// A missing or non-numeric argument converts to 0, and the unchecked cast lets any integer
		// through, e.g. 9 yields an enum value with no name.
		UnityEngine.ParticleSystemCollisionQuality o = (UnityEngine.ParticleSystemCollisionQuality)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, o);
		return 1;
	}
}
