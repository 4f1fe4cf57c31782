/*
 * Gives Lua the ParticleSystemCollisionType enum with Planes and World getters and IntToEnum, and
 * registers CheckType and Push in TypeTraits and StackTraits so typed checks and pushes of this
 * enum go through them.
 */
using System;
using LuaInterface;


public class UnityEngine_ParticleSystemCollisionTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemCollisionType));
		L.RegVar("Planes", get_Planes, null);
		L.RegVar("World", get_World, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
        TypeTraits<UnityEngine.ParticleSystemCollisionType>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemCollisionType>.Push = Push;
	}

    static void Push(IntPtr L, UnityEngine.ParticleSystemCollisionType arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemCollisionType), L, pos);
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Planes(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemCollisionType.Planes);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_World(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemCollisionType.World);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Fractions are dropped and no range check is made, so 0.7 maps to 0 and 3 to an unnamed
		// value.
		UnityEngine.ParticleSystemCollisionType o = (UnityEngine.ParticleSystemCollisionType)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, o);
		return 1;
	}
}
