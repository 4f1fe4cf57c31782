/*
 * Exposes the static functions of Game.Logic.FrameOpUtils to Lua. Each wrapper checks the argument
 * count, reads its arguments from the Lua stack, calls the C# function, pushes any results and
 * returns how many it pushed. Any exception is turned into a Lua error by toluaL_exception.
 */
using System;
using LuaInterface;

public class Game_Logic_FrameOpUtilsWrap
{
	public static void Register(LuaState L)
	{
		// No New is registered, so scripts reach only these functions, called with a dot since
		// none takes a self argument.
		L.BeginClass(typeof(Game.Logic.FrameOpUtils), typeof(System.Object));
		L.RegFunction("MakesureLocalFrameFile", MakesureLocalFrameFile);
		L.RegFunction("DeleteLocalFrameFile", DeleteLocalFrameFile);
		L.RegFunction("IsExistsLocalFrameFile", IsExistsLocalFrameFile);
		L.RegFunction("SetTotalFrameCount", SetTotalFrameCount);
		L.RegFunction("SaveLocalFrame", SaveLocalFrame);
		L.RegFunction("ReadAllLocalFrame", ReadAllLocalFrame);
		L.RegFunction("IsMatchResVersion", IsMatchResVersion);
		L.RegFunction("TestWrite", TestWrite);
		L.RegFunction("TestRead", TestRead);
		// __tostring lets Lua's tostring show the object through its C# ToString.
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int MakesureLocalFrameFile(IntPtr L)
	{
		try
		{
			// Any other number of arguments raises a Lua error here, before FrameOpUtils is
			// called.
			ToLua.CheckArgsCount(L, 0);
			Game.Logic.FrameOpUtils.MakesureLocalFrameFile();
			// Returning 0 tells Lua the call left no results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DeleteLocalFrameFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			Game.Logic.FrameOpUtils.DeleteLocalFrameFile();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsExistsLocalFrameFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool o = Game.Logic.FrameOpUtils.IsExistsLocalFrameFile();
			// The bool becomes a Lua boolean, the single result.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTotalFrameCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The Lua number is truncated toward zero, so 12.9 becomes 12 and -1.5 becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			Game.Logic.FrameOpUtils.SetTotalFrameCount(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SaveLocalFrame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			// The fourth argument must convert to a BattleFrameOp array; otherwise the check
			// raises a Lua error.
			Game.Logic.BattleFrameOp[] arg3 = ToLua.CheckObjectArray<Game.Logic.BattleFrameOp>(L, 4);
			Game.Logic.FrameOpUtils.SaveLocalFrame(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReadAllLocalFrame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			int arg0;
			// The out count is pushed after the array, so Lua receives two results in that order:
			// local frames, count = ...
			Game.Logic.BattleFrame[] o = Game.Logic.FrameOpUtils.ReadAllLocalFrame(out arg0);
			ToLua.Push(L, o);
			LuaDLL.lua_pushinteger(L, arg0);
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsMatchResVersion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			bool o = Game.Logic.FrameOpUtils.IsMatchResVersion();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TestWrite(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			Game.Logic.FrameOpUtils.TestWrite();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TestRead(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			Game.Logic.FrameOpUtils.TestRead();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
