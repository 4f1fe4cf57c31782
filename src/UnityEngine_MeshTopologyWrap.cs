/*
 * Exposes Unity's MeshTopology enum to Lua by registering each named value as a read-only field
 * plus an IntToEnum converter, and installs the type's check and push hooks so other bindings can
 * pass this enum across the Lua boundary.
 */
using System;
using LuaInterface;

public class UnityEngine_MeshTopologyWrap
{
	public static void Register(LuaState L)
	{
		// Everything registered before EndEnum goes into the enum's Lua table; passing null as the
		// setter makes each field read-only from Lua.
		L.BeginEnum(typeof(UnityEngine.MeshTopology));
		L.RegVar("Triangles", get_Triangles, null);
		L.RegVar("Quads", get_Quads, null);
		L.RegVar("Lines", get_Lines, null);
		L.RegVar("LineStrip", get_LineStrip, null);
		L.RegVar("Points", get_Points, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Hooks the generic TypeTraits and StackTraits so generic code reaches this type's check
		// and push routines.
		TypeTraits<UnityEngine.MeshTopology>.Check = CheckType;
		StackTraits<UnityEngine.MeshTopology>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.MeshTopology arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.MeshTopology), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Triangles(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.MeshTopology.Triangles);
		// Returns the count of values pushed onto the Lua stack, here the single enum value.
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Quads(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.MeshTopology.Quads);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Lines(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.MeshTopology.Lines);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_LineStrip(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.MeshTopology.LineStrip);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Points(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.MeshTopology.Points);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The Lua number arrives as a double and the int cast truncates it, so 2.7 becomes 2. The
		// C# enum cast does not validate, so integers matching no named member still produce a
		// MeshTopology value.
		UnityEngine.MeshTopology o = (UnityEngine.MeshTopology)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, o);
		return 1;
	}
}
