/*
 * Binds MouseManager to Lua. Register lists its static cursor functions plus a New constructor.
 * Each callback checks the argument count, converts the Lua values, calls the static member and
 * returns the number of results it pushed, which is zero for every cursor call. Exceptions become
 * Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class MouseManagerWrap
{
	/// <summary>
	/// Registers MouseManager, whose static functions take the cursor modes as plain ints.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(MouseManager), typeof(object));
		L.RegFunction("CursorShow", new LuaCSFunction(CursorShow));
		L.RegFunction("CursorHide", new LuaCSFunction(CursorHide));
		L.RegFunction("CursorLoackModel", new LuaCSFunction(CursorLoackModel));
		L.RegFunction("CursorIcon", new LuaCSFunction(CursorIcon));
		L.RegFunction("ClickMouse", new LuaCSFunction(ClickMouse));
		L.RegFunction("New", new LuaCSFunction(_CreateMouseManager));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateMouseManager(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts no arguments; with any argument it raises a Lua error instead of
			// building an object.
			if (count == 0)
			{
				MouseManager obj = new MouseManager();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: MouseManager.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CursorShow(IntPtr L)
	{
		try
		{
			// Static calls take no self, so the count covers only the real arguments.
			ToLua.CheckArgsCount(L, 0);
			MouseManager.CursorShow();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CursorHide(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			MouseManager.CursorHide();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CursorLoackModel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber gives a double, and the cast truncates toward zero, so 2.9 arrives
			// as 2 and -1.5 as -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			MouseManager.CursorLoackModel(arg0);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CursorIcon(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// The order is texture, Vector2, number: argument 1 must be a Texture2D, argument 2 is
			// read as a Lua Vector2, and argument 3 is truncated to int.
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckObject<UnityEngine.Texture2D>(L, 1);
			UnityEngine.Vector2 arg1 = ToLua.ToVector2(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			MouseManager.CursorIcon(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClickMouse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both numbers are truncated to int in the same way before the call.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			MouseManager.ClickMouse(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}
}
