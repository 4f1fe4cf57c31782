/*
 * Exposes the UnityEngine.RuntimeInitializeLoadType enum to Lua through the ToLua binding layer.
 * Register opens an enum table on the given LuaState and binds each member as a field whose getter
 * pushes that constant. It also adds an IntToEnum conversion function, then installs the
 * type-check and push handlers for this enum in the generic trait slots. Each getter and IntToEnum
 * returns 1, the number of values they leave on the Lua stack.
 */
using System;
using LuaInterface;

public class UnityEngine_RuntimeInitializeLoadTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.RuntimeInitializeLoadType));
		// Passing null as the setter leaves the field with a getter only.
		L.RegVar("AfterSceneLoad", get_AfterSceneLoad, null);
		L.RegVar("BeforeSceneLoad", get_BeforeSceneLoad, null);
		L.RegVar("AfterAssembliesLoaded", get_AfterAssembliesLoaded, null);
		L.RegVar("BeforeSplashScreen", get_BeforeSplashScreen, null);
		L.RegVar("SubsystemRegistration", get_SubsystemRegistration, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These are set after EndEnum, outside the Lua table, as static per-type handlers.
		TypeTraits<UnityEngine.RuntimeInitializeLoadType>.Check = CheckType;
		StackTraits<UnityEngine.RuntimeInitializeLoadType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.RuntimeInitializeLoadType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.RuntimeInitializeLoadType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterSceneLoad(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.RuntimeInitializeLoadType.AfterSceneLoad);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeSceneLoad(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.RuntimeInitializeLoadType.BeforeSceneLoad);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AfterAssembliesLoaded(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.RuntimeInitializeLoadType.AfterAssembliesLoaded);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BeforeSplashScreen(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.RuntimeInitializeLoadType.BeforeSplashScreen);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_SubsystemRegistration(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.RuntimeInitializeLoadType.SubsystemRegistration);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Casting the Lua number at stack index 1 to int truncates toward zero, so 2.7 becomes 2
		// before the enum cast.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.RuntimeInitializeLoadType o = (UnityEngine.RuntimeInitializeLoadType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
