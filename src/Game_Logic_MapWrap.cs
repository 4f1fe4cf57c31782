/*
 * Lets Lua create a Game.Logic.Map from two numbers, call InMap, GetLevel and SetLevel on it, and
 * read width and height. Its methods are called with a colon, so the Map sits at stack index 1 and
 * the numbers follow.
 */
using System;
using LuaInterface;

public class Game_Logic_MapWrap
{
	/// <summary>
	/// Registers Game.Logic.Map, the walk grid a Finder is initialized with.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Logic.Map), typeof(object));
		L.RegFunction("InMap", new LuaCSFunction(InMap));
		L.RegFunction("GetLevel", new LuaCSFunction(GetLevel));
		L.RegFunction("SetLevel", new LuaCSFunction(SetLevel));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Logic_Map));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A null setter leaves width and height readable but not assignable from Lua.
		L.RegVar("width", new LuaCSFunction(get_width), null);
		L.RegVar("height", new LuaCSFunction(get_height), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGame_Logic_Map(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the two-argument form is accepted; any other count ends in the Lua error below.
			if (count == 2)
			{
				// Both values are truncated toward zero, so Map.New(10.8, 6) passes 10 and 6 to
				// the constructor.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				Game.Logic.Map obj = new Game.Logic.Map(arg0, arg1);
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.Map.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InMap(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			// CheckObject raises a Lua error unless the first value is a Map, as when InMap is
			// called with a dot and no self.
			Game.Logic.Map obj = (Game.Logic.Map)ToLua.CheckObject<Game.Logic.Map>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.InMap(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLevel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Game.Logic.Map obj = (Game.Logic.Map)ToLua.CheckObject<Game.Logic.Map>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int o = obj.GetLevel(arg0, arg1);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetLevel(IntPtr L)
	{
		try
		{
			// Three numbers follow the map, each truncated to int; SetLevel returns nothing, so no
			// result is pushed.
			ToLua.CheckArgsCount(L, 4);
			Game.Logic.Map obj = (Game.Logic.Map)ToLua.CheckObject<Game.Logic.Map>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 4);
			obj.SetLevel(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_width(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((Game.Logic.Map)obj).width;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The message covers reading width through a nil value, which leaves obj null so that
			// reading its field throws.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index width on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_height(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((Game.Logic.Map)obj).height;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index height on a nil value");
		}
	}
}
