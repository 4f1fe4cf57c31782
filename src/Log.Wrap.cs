/*
 * Lets Lua drive the static Game.Logic.Log class. Scripts can set a level with SetLev, emit
 * messages through Debug, Info, Warn and Error, and read or overwrite the integer fields DEBUG,
 * WARN, INFO, ERROR and CLOSE plus the printWay flag. Apart from the parameterless constructor,
 * every member reached is static, so no callback reads a receiver from the stack. Exceptions are
 * reported to Lua without a receiver argument.
 */
using System;
using LuaInterface;

public class Game_Logic_LogWrap
{
	/// <summary>
	/// The five level fields are registered with setters as well as getters, so Lua code can
	/// reassign them at run time.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Logic.Log), typeof(System.Object));
		L.RegFunction("SetLev", SetLev);
		L.RegFunction("Debug", Debug);
		L.RegFunction("Info", Info);
		L.RegFunction("Warn", Warn);
		L.RegFunction("Error", Error);
		L.RegFunction("New", _CreateGame_Logic_Log);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("DEBUG", get_DEBUG, set_DEBUG);
		L.RegVar("WARN", get_WARN, set_WARN);
		L.RegVar("INFO", get_INFO, set_INFO);
		L.RegVar("ERROR", get_ERROR, set_ERROR);
		L.RegVar("CLOSE", get_CLOSE, set_CLOSE);
		L.RegVar("printWay", get_printWay, set_printWay);
		L.EndClass();
	}

	/// <summary>
	/// Only a zero-argument call succeeds; passing any argument raises the ctor error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Logic_Log(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Logic.Log obj = new Game.Logic.Log();
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.Log.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckArgsCount demands exactly one argument. The Lua number is cast to Int32, which
	/// truncates toward zero, so SetLev(2.9) passes 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLev(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
			Game.Logic.Log.SetLev(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Debug, Info, Warn and Error each require exactly one argument, and it must be a string. Any
	/// other call fails before Log is reached.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Debug(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			Game.Logic.Log.Debug(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Info(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			Game.Logic.Log.Info(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Warn(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			Game.Logic.Log.Warn(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Error(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			System.String arg0 = ToLua.CheckString(L, 1);
			Game.Logic.Log.Error(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Static getters read nothing from the stack. They push the field's current value as a Lua
	/// integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_DEBUG(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Logic.Log.DEBUG);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_WARN(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Logic.Log.WARN);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_INFO(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Logic.Log.INFO);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ERROR(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Logic.Log.ERROR);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_CLOSE(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, Game.Logic.Log.CLOSE);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// printWay is pushed as a Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_printWay(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushboolean(L, Game.Logic.Log.printWay);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Static setters read only slot 2. The number there is truncated to Int32 before it overwrites
	/// the field, so assigning 1.5 to DEBUG stores 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_DEBUG(IntPtr L)
	{
		try
		{
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			Game.Logic.Log.DEBUG = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_WARN(IntPtr L)
	{
		try
		{
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			Game.Logic.Log.WARN = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_INFO(IntPtr L)
	{
		try
		{
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			Game.Logic.Log.INFO = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ERROR(IntPtr L)
	{
		try
		{
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			Game.Logic.Log.ERROR = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_CLOSE(IntPtr L)
	{
		try
		{
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			Game.Logic.Log.CLOSE = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Slot 2 must be a Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_printWay(IntPtr L)
	{
		try
		{
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			Game.Logic.Log.printWay = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
