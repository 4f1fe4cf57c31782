/*
 * Maps ParticleSystemCollisionMode into Lua as an enum table holding Collision3D and Collision2D,
 * plus IntToEnum for numeric conversion. After EndEnum, CheckType and Push are stored in the
 * per-type TypeTraits and StackTraits slots for typed use.
 */
using System;
using LuaInterface;


public class UnityEngine_ParticleSystemCollisionModeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemCollisionMode));
		L.RegVar("Collision3D", get_Collision3D, null);
		L.RegVar("Collision2D", get_Collision2D, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
        TypeTraits<UnityEngine.ParticleSystemCollisionMode>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemCollisionMode>.Push = Push;
	}

    static void Push(IntPtr L, UnityEngine.ParticleSystemCollisionMode arg)
    {
        ToLua.Push(L, arg);
    }

    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemCollisionMode), L, pos);
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Collision3D(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemCollisionMode.Collision3D);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Collision2D(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemCollisionMode.Collision2D);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Truncation applies before the cast, so 1.5 gives the value 1; numbers outside the enum
		// pass through unchecked.
		UnityEngine.ParticleSystemCollisionMode o = (UnityEngine.ParticleSystemCollisionMode)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, o);
		return 1;
	}
}
