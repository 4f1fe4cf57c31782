/*
 * Lets Lua build a Game.Logic.PathNode from three numbers and read and write its x, y, level, g, h
 * and parent fields. Each getter and setter takes the node at stack index 1, and a setter also
 * takes the new value at index 2. Numeric values are truncated to int on the way in. Parent is
 * passed as a reference, so setting it links nodes rather than copying them.
 */
using System;
using LuaInterface;

public class Game_Logic_PathNodeWrap
{
	/// <summary>
	/// Registers Game.Logic.PathNode, the cells of the paths and neighbour lists a Finder gives.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Logic.PathNode), typeof(object));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Logic_PathNode));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each field is registered with both a getter and a setter, so scripts can change any of
		// them, parent included.
		L.RegVar("x", new LuaCSFunction(get_x), new LuaCSFunction(set_x));
		L.RegVar("y", new LuaCSFunction(get_y), new LuaCSFunction(set_y));
		L.RegVar("level", new LuaCSFunction(get_level), new LuaCSFunction(set_level));
		L.RegVar("g", new LuaCSFunction(get_g), new LuaCSFunction(set_g));
		L.RegVar("h", new LuaCSFunction(get_h), new LuaCSFunction(set_h));
		L.RegVar("parent", new LuaCSFunction(get_parent), new LuaCSFunction(set_parent));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGame_Logic_PathNode(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the three-argument form builds a node; any other count ends in the Lua error
			// below.
			if (count == 3)
			{
				// Each number is truncated toward zero before the constructor sees it, so
				// PathNode.New(3.7, 2, 0) passes 3, 2 and 0.
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				// The new node goes to Lua as a reference to this C# object, so later field writes
				// from Lua change it.
				Game.Logic.PathNode obj = new Game.Logic.PathNode(arg0, arg1, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.PathNode.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_x(IntPtr L)
	{
		object obj = null;

		try
		{
			// A value that is not a PathNode makes the cast throw, and the catch turns that into a
			// Lua error.
			obj = ToLua.ToObject(L, 1);
			int ret = ((Game.Logic.PathNode)obj).x;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The message covers reading x through a nil value, which leaves obj null so that the
			// field read throws.
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index x on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_y(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((Game.Logic.PathNode)obj).y;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index y on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_level(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((Game.Logic.PathNode)obj).level;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_g(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((Game.Logic.PathNode)obj).g;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index g on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_h(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((Game.Logic.PathNode)obj).h;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index h on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_parent(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// The parent node itself is pushed, not a copy, so changes made through it in Lua
			// reach the same C# object.
			Game.Logic.PathNode ret = ((Game.Logic.PathNode)obj).parent;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index parent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_x(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.PathNode self = (Game.Logic.PathNode)obj;
			// A fractional value is truncated, so node.x = 4.9 stores 4 and node.x = -0.5 stores
			// 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.x = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index x on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_y(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.PathNode self = (Game.Logic.PathNode)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.y = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index y on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_level(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.PathNode self = (Game.Logic.PathNode)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.level = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index level on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_g(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.PathNode self = (Game.Logic.PathNode)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// g takes the same truncation, so node.g = 14.2 stores 14.
			self.g = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index g on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_h(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.PathNode self = (Game.Logic.PathNode)obj;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.h = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index h on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_parent(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.PathNode self = (Game.Logic.PathNode)obj;
			// Unlike the numeric setters, this one requires the new parent to pass CheckObject as
			// a PathNode, or a Lua error is raised before the field changes.
			Game.Logic.PathNode arg0 = (Game.Logic.PathNode)ToLua.CheckObject<Game.Logic.PathNode>(L, 2);
			self.parent = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index parent on a nil value");
		}
	}
}
