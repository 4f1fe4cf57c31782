/*
 * Exposes ReflectionProbeUsage to Lua. Register opens an enum table and adds four read-only
 * members and IntToEnum. It then hooks this class's CheckType and Push into the generic trait
 * slots. Lua reads a member by invoking its getter, which pushes the matching constant.
 */
using System;
using LuaInterface;
using UnityEngine.Rendering;

public class UnityEngine_Rendering_ReflectionProbeUsageWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(ReflectionProbeUsage));
		// The private getter names Off and BlendProbes repeat those in the LightProbeUsage
		// wrapper, but these push ReflectionProbeUsage values.
		L.RegVar("Off", get_Off, null);
		L.RegVar("BlendProbes", get_BlendProbes, null);
		L.RegVar("BlendProbesAndSkybox", get_BlendProbesAndSkybox, null);
		L.RegVar("Simple", get_Simple, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<ReflectionProbeUsage>.Check = CheckType;
		// StackTraits receives this class's Push, which passes the value on to ToLua.Push
		// unchanged.
		StackTraits<ReflectionProbeUsage>.Push = Push;
	}

	private static void Push(IntPtr L, ReflectionProbeUsage arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(ReflectionProbeUsage), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Off(IntPtr L)
	{
		ToLua.Push(L, ReflectionProbeUsage.Off);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BlendProbes(IntPtr L)
	{
		ToLua.Push(L, ReflectionProbeUsage.BlendProbes);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_BlendProbesAndSkybox(IntPtr L)
	{
		ToLua.Push(L, ReflectionProbeUsage.BlendProbesAndSkybox);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Simple(IntPtr L)
	{
		ToLua.Push(L, ReflectionProbeUsage.Simple);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Only stack slot 1 is read, so any extra arguments are ignored.
		var arg = (ReflectionProbeUsage)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg);
		return 1;
	}
}
