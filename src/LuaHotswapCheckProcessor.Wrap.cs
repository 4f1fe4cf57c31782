/*
 * Exposes Game.Logic.LuaHotswapCheckProcessor to Lua through a count-based constructor and two
 * instance methods. Each method takes only the processor itself.
 */
using System;
using LuaInterface;

public class Game_Logic_LuaHotswapCheckProcessorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Logic.LuaHotswapCheckProcessor), typeof(System.Object));
		L.RegFunction("DoCheckFirst", DoCheckFirst);
		L.RegFunction("DoCheck", DoCheck);
		L.RegFunction("New", _CreateGame_Logic_LuaHotswapCheckProcessor);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// Zero arguments use the default constructor, and one argument must be an Action&lt;int&gt;.
	/// Two arguments take an integer truncated from the Lua number, followed by that delegate. Any
	/// other count raises an error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Logic_LuaHotswapCheckProcessor(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Logic.LuaHotswapCheckProcessor obj = new Game.Logic.LuaHotswapCheckProcessor();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1)
			{
				Game.Logic.LuaHotswapCheckProcessor obj = new Game.Logic.LuaHotswapCheckProcessor((System.Action<System.Int32>)ToLua.CheckDelegate<System.Action<System.Int32>>(L, 1));
				ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 2)
			{
				System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 1);
				System.Action<System.Int32> arg1 = (System.Action<System.Int32>)ToLua.CheckDelegate<System.Action<System.Int32>>(L, 2);
				Game.Logic.LuaHotswapCheckProcessor obj = new Game.Logic.LuaHotswapCheckProcessor(arg0, arg1);
				ToLua.PushObject(L, obj);
				return 1;
			}
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.LuaHotswapCheckProcessor.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Exactly one argument is allowed: the processor in slot 1, as a Lua colon call such as
	/// p:DoCheckFirst() supplies it. Nothing is returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DoCheckFirst(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Logic.LuaHotswapCheckProcessor obj = (Game.Logic.LuaHotswapCheckProcessor)ToLua.CheckObject<Game.Logic.LuaHotswapCheckProcessor>(L, 1);
			obj.DoCheckFirst();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same calling rule as DoCheckFirst: one argument, the processor instance.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DoCheck(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Logic.LuaHotswapCheckProcessor obj = (Game.Logic.LuaHotswapCheckProcessor)ToLua.CheckObject<Game.Logic.LuaHotswapCheckProcessor>(L, 1);
			obj.DoCheck();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
