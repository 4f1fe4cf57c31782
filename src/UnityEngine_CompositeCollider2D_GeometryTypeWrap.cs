/*
 * Exposes the CompositeCollider2D.GeometryType enum to Lua. Register publishes Outlines and
 * Polygons as read-only fields and adds IntToEnum. It also installs CheckType and Push as this
 * enum's type-check and push hooks in TypeTraits and StackTraits, so those hooks depend on
 * Register having run.
 */
using System;
using LuaInterface;

public class UnityEngine_CompositeCollider2D_GeometryTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.CompositeCollider2D.GeometryType));
		L.RegVar("Outlines", get_Outlines, null);
		L.RegVar("Polygons", get_Polygons, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.CompositeCollider2D.GeometryType>.Check = CheckType;
		StackTraits<UnityEngine.CompositeCollider2D.GeometryType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.CompositeCollider2D.GeometryType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{ 
		return TypeChecker.CheckEnumType(typeof(UnityEngine.CompositeCollider2D.GeometryType), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Outlines(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CompositeCollider2D.GeometryType.Outlines);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Polygons(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CompositeCollider2D.GeometryType.Polygons);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Non-numbers read as 0 rather than raising, and fractions truncate (1.8 becomes 1). The
		// cast accepts any integer, whether or not it is a declared member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.CompositeCollider2D.GeometryType o = (UnityEngine.CompositeCollider2D.GeometryType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
