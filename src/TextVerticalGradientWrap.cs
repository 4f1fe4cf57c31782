/*
 * Lets Lua call ModifyMesh on a TextVerticalGradient and read or replace its colors array. Each
 * callback pulls its arguments from the Lua stack, returns the count of values it pushed, and
 * turns any exception into a Lua error.
 */
using System;
using LuaInterface;

public class TextVerticalGradientWrap
{
	/// <summary>
	/// Registers TextVerticalGradient as a BaseMeshEffect subclass: its colour stops and ModifyMesh.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(TextVerticalGradient), typeof(UnityEngine.UI.BaseMeshEffect));
		L.RegFunction("ModifyMesh", new LuaCSFunction(ModifyMesh));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("colors", new LuaCSFunction(get_colors), new LuaCSFunction(set_colors));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ModifyMesh(IntPtr L)
	{
		try
		{
			// Expects the component and a VertexHelper, both type-checked, then passes the helper
			// to the component's own ModifyMesh.
			ToLua.CheckArgsCount(L, 2);
			TextVerticalGradient obj = (TextVerticalGradient)ToLua.CheckObject<TextVerticalGradient>(L, 1);
			UnityEngine.UI.VertexHelper arg0 = (UnityEngine.UI.VertexHelper)ToLua.CheckObject<UnityEngine.UI.VertexHelper>(L, 2);
			obj.ModifyMesh(arg0);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's == on UnityEngine.Object, so a destroyed component equals nil.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_colors(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// The getter pushes the component's colors array as a whole.
			UnityEngine.Color[] ret = ((TextVerticalGradient)obj).colors;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index colors on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_colors(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			TextVerticalGradient self = (TextVerticalGradient)obj;
			// CheckStructArray converts the Lua value at index 2 into a Color[] before it replaces
			// the field.
			UnityEngine.Color[] arg0 = ToLua.CheckStructArray<UnityEngine.Color>(L, 2);
			self.colors = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index colors on a nil value");
		}
	}
}
