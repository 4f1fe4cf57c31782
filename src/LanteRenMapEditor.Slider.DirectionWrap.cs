/*
 * Exposes the `UnityEngine.UI.Slider.Direction` enum to Lua as a read-only table of its four
 * members plus an `IntToEnum` converter. `Register` also installs `CheckType` and `Push` into the
 * generic trait hooks, so other bindings can type-check and push this enum.
 */
using System;
using LuaInterface;
using Object = UnityEngine.Object;

public class UnityEngine_UI_Slider_DirectionWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.UI.Slider.Direction));
		// A null setter leaves each member read-only from Lua.
		L.RegVar("LeftToRight", get_LeftToRight, null);
		L.RegVar("RightToLeft", get_RightToLeft, null);
		L.RegVar("BottomToTop", get_BottomToTop, null);
		L.RegVar("TopToBottom", get_TopToBottom, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.UI.Slider.Direction>.Check = CheckType;
		StackTraits<UnityEngine.UI.Slider.Direction>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.UI.Slider.Direction arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.UI.Slider.Direction), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LeftToRight(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.Slider.Direction.LeftToRight);
		// Each getter returns 1, the count of values it left on the Lua stack.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_RightToLeft(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.Slider.Direction.RightToLeft);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_BottomToTop(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.Slider.Direction.BottomToTop);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TopToBottom(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.UI.Slider.Direction.TopToBottom);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Fractions are truncated, so 2.7 becomes 2, and any int is accepted: 7 yields a
		// `Direction` with no named member.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.UI.Slider.Direction o = (UnityEngine.UI.Slider.Direction)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
