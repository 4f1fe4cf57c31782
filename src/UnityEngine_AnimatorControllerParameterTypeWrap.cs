/*
 * Exposes the AnimatorControllerParameterType enum to Lua. Register opens an enum table on the
 * LuaState and binds the four members as fields whose getters push the matching constant. It adds
 * IntToEnum for turning numbers into this enum, then installs CheckType and Push into the generic
 * TypeTraits and StackTraits hooks for this enum type.
 */
using System;
using LuaInterface;

public class UnityEngine_AnimatorControllerParameterTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.AnimatorControllerParameterType));
		// Passing null as the setter leaves each member read-only from Lua.
		L.RegVar("Float", get_Float, null);
		L.RegVar("Int", get_Int, null);
		L.RegVar("Bool", get_Bool, null);
		L.RegVar("Trigger", get_Trigger, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These hooks are set only when Register runs, so they are unset before that call.
		LuaInterface.TypeTraits<UnityEngine.AnimatorControllerParameterType>.Check = CheckType;
		LuaInterface.StackTraits<UnityEngine.AnimatorControllerParameterType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.AnimatorControllerParameterType arg)
	{
		LuaInterface.ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.AnimatorControllerParameterType), L, pos);
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Float(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.AnimatorControllerParameterType.Float);
		// A Lua C function returns how many values it left on the stack; each getter pushes one.
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Int(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.AnimatorControllerParameterType.Int);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Bool(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.AnimatorControllerParameterType.Bool);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Trigger(IntPtr L)
	{
		LuaInterface.ToLua.Push(L, UnityEngine.AnimatorControllerParameterType.Trigger);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-number, and the cast truncates toward zero, so 2.9
		// becomes 2 before the enum cast.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.AnimatorControllerParameterType o = (UnityEngine.AnimatorControllerParameterType)arg0;
		LuaInterface.ToLua.Push(L, o);
		return 1;
	}
}
