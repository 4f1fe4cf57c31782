/// <summary>
/// Exposes Game.Logic.Finder to Lua. The bindings cover a no-argument constructor, a setup call
/// that takes a Game.Logic.Map, integer-argument queries, calls that return lists of
/// Game.Logic.PathNode, and a read-only Model value. Lua creates a Finder with Finder.New() and
/// then calls the methods with colon syntax, so the Finder sits in slot 1 for every instance
/// wrapper. Integer arguments arrive as Lua numbers and are truncated to Int32. List results are
/// handed back as C# List objects rather than Lua tables.
/// </summary>
public class Game_Logic_FinderWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Logic.Finder), typeof(object), null);
		L.RegFunction("Initialization", new LuaInterface.LuaCSFunction(Initialization));
		L.RegFunction("IsTarget", new LuaInterface.LuaCSFunction(IsTarget));
		L.RegFunction("GetNeighboursByXYAndLevel", new LuaInterface.LuaCSFunction(GetNeighboursByXYAndLevel));
		L.RegFunction("GetNeighbours", new LuaInterface.LuaCSFunction(GetNeighbours));
		L.RegFunction("GetAllNeighbours", new LuaInterface.LuaCSFunction(GetAllNeighbours));
		L.RegFunction("GetPath", new LuaInterface.LuaCSFunction(GetPath));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Logic_Finder));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Passing null as the setter makes Model read-only from Lua; no assignment path is bound.
		L.RegVar("Model", new LuaInterface.LuaCSFunction(get_Model), null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Logic_Finder(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Logic.Finder obj = new Game.Logic.Finder();
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.Finder.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Initialization(System.IntPtr L)
	{
		try
		{
			// Two slots, for self and the Map. CheckObject with an explicit Type rejects any value
			// in slot 2 that is not a Game.Logic.Map.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Logic.Finder obj = (Game.Logic.Finder)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.Finder));
			Game.Logic.Map arg0 = (Game.Logic.Map)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Logic.Map));
			obj.Initialization(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsTarget(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Logic.Finder obj = (Game.Logic.Finder)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.Finder));
			// Both integers come from Lua numbers truncated toward zero, so finder:IsTarget(4.6,
			// 2) passes 4 and 2.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Boolean o = obj.IsTarget(arg0, arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetNeighboursByXYAndLevel(System.IntPtr L)
	{
		try
		{
			// Four slots: the Finder and three integers, passed through in order as arg0, arg1 and
			// arg2.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Game.Logic.Finder obj = (Game.Logic.Finder)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.Finder));
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			System.Collections.Generic.List<Game.Logic.PathNode> o = obj.GetNeighboursByXYAndLevel(arg0, arg1, arg2);
			// The List is pushed as a wrapped C# object, not copied into a Lua table, so Lua code
			// works with it as a C# List.
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetNeighbours(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Logic.Finder obj = (Game.Logic.Finder)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.Finder));
			// The node must be a Game.Logic.PathNode object, such as one taken from a list
			// returned by another call on this class.
			Game.Logic.PathNode arg0 = (Game.Logic.PathNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Logic.PathNode));
			System.Collections.Generic.List<Game.Logic.PathNode> o = obj.GetNeighbours(arg0);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetAllNeighbours(System.IntPtr L)
	{
		try
		{
			// Same argument shape as GetNeighbours: the Finder plus one PathNode.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Logic.Finder obj = (Game.Logic.Finder)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.Finder));
			Game.Logic.PathNode arg0 = (Game.Logic.PathNode)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Logic.PathNode));
			System.Collections.Generic.List<Game.Logic.PathNode> o = obj.GetAllNeighbours(arg0);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetPath(System.IntPtr L)
	{
		try
		{
			// Five slots: the Finder and four integers. For example, finder:GetPath(1, 2, 5, 6)
			// forwards 1, 2, 5 and 6 as arg0 to arg3 in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			Game.Logic.Finder obj = (Game.Logic.Finder)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Logic.Finder));
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Int32 arg1 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Int32 arg2 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			System.Int32 arg3 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			System.Collections.Generic.List<Game.Logic.PathNode> o = obj.GetPath(arg0, arg1, arg2, arg3);
			LuaInterface.ToLua.PushSealed(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Model(System.IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does not check the type. A nil or non-Finder value in slot 1 makes the cast
			// throw, and the catch reports it together with the nil-index message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.FinderModel ret = ((Game.Logic.Finder)o).Model;
			// The cast to System.Enum selects the Enum overload of ToLua.Push, so the FinderModel
			// value is pushed through that overload.
			LuaInterface.ToLua.Push(L, (System.Enum)ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index Model on a nil value");
		}
	}
}
