/*
 * Exposes the UnityEngine.ComputeBufferType enum to Lua. Register publishes its seven named
 * members as read-only fields, each backed by a getter that pushes that constant, and adds
 * IntToEnum for converting a plain number. It also installs CheckType and Push as this enum's
 * type-check and push hooks in TypeTraits and StackTraits.
 */
using System;
using LuaInterface;

public class UnityEngine_ComputeBufferTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ComputeBufferType));
		L.RegVar("Default", get_Default, null);
		L.RegVar("Raw", get_Raw, null);
		L.RegVar("Append", get_Append, null);
		L.RegVar("Counter", get_Counter, null);
		L.RegVar("Constant", get_Constant, null);
		L.RegVar("Structured", get_Structured, null);
		L.RegVar("IndirectArguments", get_IndirectArguments, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These static hooks are assigned only when Register runs. Until then, any generic type
		// check or push for ComputeBufferType that goes through TypeTraits or StackTraits has no
		// hook set by this wrapper.
		TypeTraits<UnityEngine.ComputeBufferType>.Check = CheckType;
		StackTraits<UnityEngine.ComputeBufferType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.ComputeBufferType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{ 
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ComputeBufferType), L, pos);
	}

	/// <summary>
	/// Each getter ignores its stack arguments, pushes one fixed constant and returns 1. Because
	/// Register passes null as the setter, assigning one of these fields from Lua has no setter
	/// here to call.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Default(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ComputeBufferType.Default);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Raw(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ComputeBufferType.Raw);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Append(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ComputeBufferType.Append);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Counter(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ComputeBufferType.Counter);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Constant(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ComputeBufferType.Constant);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Structured(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ComputeBufferType.Structured);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_IndirectArguments(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ComputeBufferType.IndirectArguments);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber does not raise on a non-number; it yields 0, and a fraction truncates
		// toward zero, so 3.7 becomes 3. C# enum casts do not validate, so an integer matching no
		// declared member still passes through and is pushed as a ComputeBufferType.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ComputeBufferType o = (UnityEngine.ComputeBufferType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
