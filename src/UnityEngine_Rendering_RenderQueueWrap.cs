/*
 * Exposes the UnityEngine.Rendering.RenderQueue enum to Lua as read-only constants plus an
 * IntToEnum converter. It also installs check and push hooks so that generic tolua code can handle
 * this enum type without a separate lookup.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_RenderQueueWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.Rendering.RenderQueue));
		L.RegVar("Background", get_Background, null);
		L.RegVar("Geometry", get_Geometry, null);
		L.RegVar("AlphaTest", get_AlphaTest, null);
		L.RegVar("GeometryLast", get_GeometryLast, null);
		L.RegVar("Transparent", get_Transparent, null);
		L.RegVar("Overlay", get_Overlay, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// Assigning these delegates lets generic TypeTraits and StackTraits callers check and push
		// RenderQueue values through this wrapper.
		TypeTraits<UnityEngine.Rendering.RenderQueue>.Check = CheckType;
		StackTraits<UnityEngine.Rendering.RenderQueue>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.Rendering.RenderQueue arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.RenderQueue), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Background(IntPtr L)
	{
		// The constant getters read no arguments and push a fixed enum value, returning 1 for the
		// single result.
		ToLua.Push(L, UnityEngine.Rendering.RenderQueue.Background);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Geometry(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.RenderQueue.Geometry);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AlphaTest(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.RenderQueue.AlphaTest);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_GeometryLast(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.RenderQueue.GeometryLast);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Transparent(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.RenderQueue.Transparent);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Overlay(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.RenderQueue.Overlay);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields a double, and the cast truncates it, so 2450.9 becomes 2450, which
		// is AlphaTest. No range check follows, so 2451 becomes a RenderQueue value with no named
		// member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.Rendering.RenderQueue o = (UnityEngine.Rendering.RenderQueue)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
