/*
 * Binds RenderBufferLoadAction for Lua. Load, Clear and DontCare become read-only enum members,
 * and IntToEnum is added as a function. The CheckType and Push delegates are then stored in the
 * generic trait slots for this type.
 */
using System;
using LuaInterface;
using UnityEngine.Rendering;

public class UnityEngine_Rendering_RenderBufferLoadActionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(RenderBufferLoadAction));
		L.RegVar("Load", get_Load, null);
		L.RegVar("Clear", get_Clear, null);
		L.RegVar("DontCare", get_DontCare, null);
		// The conversion function converts numbers in place of member names, for example a value
		// read back from data.
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<RenderBufferLoadAction>.Check = CheckType;
		StackTraits<RenderBufferLoadAction>.Push = Push;
	}

	private static void Push(IntPtr L, RenderBufferLoadAction arg)
	{
		ToLua.Push(L, arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(RenderBufferLoadAction), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Load(IntPtr L)
	{
		ToLua.Push(L, RenderBufferLoadAction.Load);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Clear(IntPtr L)
	{
		ToLua.Push(L, RenderBufferLoadAction.Clear);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_DontCare(IntPtr L)
	{
		ToLua.Push(L, RenderBufferLoadAction.DontCare);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// lua_tonumber reads argument 1 only. A non-numeric argument gives 0 before the cast.
		var arg = (RenderBufferLoadAction)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg);
		return 1;
	}
}
