/*
 * Registers UnityEngine.ParticleSystemSubEmitterType with ToLua as a Lua enum table holding five
 * read-only members and an IntToEnum converter. It then wires CheckType and Push into the type and
 * stack trait hooks. Lua reads a member by calling its getter, which pushes the constant. C# code
 * that marshals this enum goes through the hooks instead.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemSubEmitterTypeWrap
{
	public static void Register(LuaState L)
	{
		// Every RegVar and RegFunction call here sits between BeginEnum and EndEnum, which bracket
		// the table they populate.
		L.BeginEnum(typeof(UnityEngine.ParticleSystemSubEmitterType));
		L.RegVar("Birth", get_Birth, null);
		L.RegVar("Collision", get_Collision, null);
		L.RegVar("Death", get_Death, null);
		L.RegVar("Trigger", get_Trigger, null);
		L.RegVar("Manual", get_Manual, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.ParticleSystemSubEmitterType>.Check = CheckType;
		StackTraits<UnityEngine.ParticleSystemSubEmitterType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.ParticleSystemSubEmitterType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		// Reports whether the value at stack index pos holds this enum, leaving the test to
		// TypeChecker with the enum's Type.
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemSubEmitterType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Birth(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterType.Birth);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Collision(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterType.Collision);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Death(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterType.Death);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Trigger(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterType.Trigger);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Manual(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemSubEmitterType.Manual);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Only argument 1 is read; for example, 2.9 truncates to 2 and is then cast to the enum.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ParticleSystemSubEmitterType o = (UnityEngine.ParticleSystemSubEmitterType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
