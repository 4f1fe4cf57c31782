/*
 * Registers ParticleSystemAnimationType as a Lua enum table with getters for WholeSheet and
 * SingleRow and an IntToEnum converter, then installs CheckType and Push into TypeTraits and
 * StackTraits so typed checks and pushes of this enum use these methods.
 */
using System;
using LuaInterface;


public class UnityEngine_ParticleSystemAnimationTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemAnimationType));
		L.RegVar("WholeSheet", get_WholeSheet, null);
		L.RegVar("SingleRow", get_SingleRow, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
        TypeTraits<UnityEngine.ParticleSystemAnimationType>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemAnimationType>.Push = Push;
	}

    static void Push(IntPtr L, UnityEngine.ParticleSystemAnimationType arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemAnimationType), L, pos);
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_WholeSheet(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemAnimationType.WholeSheet);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SingleRow(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemAnimationType.SingleRow);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// A non-number argument reads as 0, and since the cast checks no range, a value such as 5
		// comes back as an unnamed enum value rather than failing.
		UnityEngine.ParticleSystemAnimationType o = (UnityEngine.ParticleSystemAnimationType)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, o);
		return 1;
	}
}
