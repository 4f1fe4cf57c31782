/*
 * Exposes RenderBufferStoreAction to Lua. Store, Resolve, StoreAndResolve and DontCare are
 * registered as read-only members whose getters push the matching constant, and IntToEnum is
 * registered alongside them. After EndEnum, the type check and push delegates go into the generic
 * TypeTraits and StackTraits slots.
 */
using System;
using LuaInterface;
using UnityEngine.Rendering;

public class UnityEngine_Rendering_RenderBufferStoreActionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(RenderBufferStoreAction));
		// Four getters are registered, each paired with a null setter.
		L.RegVar("Store", get_Store, null);
		L.RegVar("Resolve", get_Resolve, null);
		L.RegVar("StoreAndResolve", get_StoreAndResolve, null);
		L.RegVar("DontCare", get_DontCare, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<RenderBufferStoreAction>.Check = CheckType;
		StackTraits<RenderBufferStoreAction>.Push = Push;
	}

	private static void Push(IntPtr L, RenderBufferStoreAction arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		// Answers whether stack index pos holds a value TypeChecker.CheckEnumType accepts for
		// RenderBufferStoreAction.
		return TypeChecker.CheckEnumType(typeof(RenderBufferStoreAction), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Store(IntPtr L)
	{
		ToLua.Push(L, RenderBufferStoreAction.Store);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Resolve(IntPtr L)
	{
		ToLua.Push(L, RenderBufferStoreAction.Resolve);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_StoreAndResolve(IntPtr L)
	{
		ToLua.Push(L, RenderBufferStoreAction.StoreAndResolve);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DontCare(IntPtr L)
	{
		ToLua.Push(L, RenderBufferStoreAction.DontCare);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// The fraction is dropped before the enum cast, so 3.7 becomes 3. Out-of-range integers
		// pass through unchecked.
		var arg = (RenderBufferStoreAction)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg);
		return 1;
	}
}
