/*
 * Exposes the CompositeCollider2D.GenerationType enum to Lua. Register publishes Synchronous and
 * Manual as read-only fields and adds IntToEnum. It also installs CheckType and Push as this
 * enum's hooks in TypeTraits and StackTraits; those hooks are set only once Register has run.
 */
using System;
using LuaInterface;

public class UnityEngine_CompositeCollider2D_GenerationTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.CompositeCollider2D.GenerationType));
		L.RegVar("Synchronous", get_Synchronous, null);
		L.RegVar("Manual", get_Manual, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.CompositeCollider2D.GenerationType>.Check = CheckType;
		StackTraits<UnityEngine.CompositeCollider2D.GenerationType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.CompositeCollider2D.GenerationType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{ 
		return TypeChecker.CheckEnumType(typeof(UnityEngine.CompositeCollider2D.GenerationType), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Synchronous(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CompositeCollider2D.GenerationType.Synchronous);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Manual(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CompositeCollider2D.GenerationType.Manual);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-number instead of raising, and the result is truncated,
		// so 1.9 becomes 1. The enum cast does not check that the integer names a declared member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.CompositeCollider2D.GenerationType o = (UnityEngine.CompositeCollider2D.GenerationType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
