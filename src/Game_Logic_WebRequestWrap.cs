/*
 * Exposes Game.Logic.WebRequest to Lua as a class with a two-argument New constructor and a
 * Download method. Each callback reads its arguments from the Lua stack, calls the C# object, and
 * turns any thrown exception into a Lua error rather than letting it escape into the native
 * caller.
 */
using System;
using LuaInterface;

public class Game_Logic_WebRequestWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(global::Game.Logic.WebRequest), typeof(object), (string)null);
		L.RegFunction("Download", new LuaCSFunction(Download));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Logic_WebRequest));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGame_Logic_WebRequest(IntPtr L)
	{
		try
		{
			int num = LuaDLL.lua_gettop(L);
			// A WebRequest is built only when there are exactly two arguments, a WebRequestInfo
			// then a VersionAsset. Any other count raises the invalid-arguments Lua error.
			if (num == 2)
			{
				global::Game.Logic.WebRequestInfo arg = (global::Game.Logic.WebRequestInfo)ToLua.CheckObject<global::Game.Logic.WebRequestInfo>(L, 1);
				global::Game.Logic.VersionAsset arg2 = (global::Game.Logic.VersionAsset)ToLua.CheckObject<global::Game.Logic.VersionAsset>(L, 2);
				global::Game.Logic.WebRequest obj = new global::Game.Logic.WebRequest(arg, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.WebRequest.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Download(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			global::Game.Logic.WebRequest arg = (global::Game.Logic.WebRequest)ToLua.CheckObject<global::Game.Logic.WebRequest>(L, 1);
			arg.Download();
			// Returning 0 tells Lua that Download yields no values.
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}
}
