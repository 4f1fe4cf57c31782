/*
 * Exposes the LightProbeUsage enum to Lua. Register builds an enum table in which each of the four
 * members is a read-only variable backed by a getter callback, and adds an IntToEnum conversion
 * function. It then stores CheckType and Push in the generic TypeTraits and StackTraits slots, so
 * generic marshalling code handles this enum through them.
 */
using System;
using LuaInterface;
using UnityEngine.Rendering;

public class UnityEngine_Rendering_LightProbeUsageWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(LightProbeUsage));
		// The null argument means no setter is registered, so each member has only a getter.
		L.RegVar("Off", get_Off, null);
		L.RegVar("BlendProbes", get_BlendProbes, null);
		L.RegVar("UseProxyVolume", get_UseProxyVolume, null);
		L.RegVar("CustomProvided", get_CustomProvided, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<LightProbeUsage>.Check = CheckType;
		StackTraits<LightProbeUsage>.Push = Push;
	}

	private static void Push(IntPtr L, LightProbeUsage arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(LightProbeUsage), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Off(IntPtr L)
	{
		ToLua.Push(L, LightProbeUsage.Off);
		// Returns how many values this callback left on the Lua stack as results, here one.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BlendProbes(IntPtr L)
	{
		ToLua.Push(L, LightProbeUsage.BlendProbes);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_UseProxyVolume(IntPtr L)
	{
		ToLua.Push(L, LightProbeUsage.UseProxyVolume);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_CustomProvided(IntPtr L)
	{
		ToLua.Push(L, LightProbeUsage.CustomProvided);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		var arg = (LightProbeUsage)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg);
		return 1;
	}
}
