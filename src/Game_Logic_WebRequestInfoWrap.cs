/*
 * Exposes Game.Logic.WebRequestInfo to Lua through tolua: Register binds a zero-argument
 * constructor, tostring and four fields, each as a getter and setter pair. Every callback reads
 * the object from Lua stack slot 1, and a setter also reads the new value from slot 2. Each
 * callback returns the count of results it left on the stack, so getters return 1 and setters 0.
 * Exceptions inside a callback are caught and turned into Lua errors rather than escaping into
 * native code.
 */
using System;
using LuaInterface;

public class Game_Logic_WebRequestInfoWrap
{
	/// <summary>
	/// Registers Game.Logic.WebRequestInfo, so that scripts make the request a WebRequest sends
	/// and give it their onComplete and onError functions.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Everything registered until EndClass belongs to this class, with object given as its
		// base type.
		L.BeginClass(typeof(Game.Logic.WebRequestInfo), typeof(object));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Logic_WebRequestInfo));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// In Lua, reading url calls the first function and assigning it calls the second; the
		// other three fields pair the same way.
		L.RegVar("url", new LuaCSFunction(get_url), new LuaCSFunction(set_url));
		L.RegVar("timeout", new LuaCSFunction(get_timeout), new LuaCSFunction(set_timeout));
		L.RegVar("onComplete", new LuaCSFunction(get_onComplete), new LuaCSFunction(set_onComplete));
		L.RegVar("onError", new LuaCSFunction(get_onError), new LuaCSFunction(set_onError));
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets a static method be handed to native Lua as a callback under ahead-of-time
	/// compilation; every callback here carries it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGame_Logic_WebRequestInfo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an object; New with any argument ends in the
			// Lua error below.
			if (count == 0)
			{
				Game.Logic.WebRequestInfo obj = new Game.Logic.WebRequestInfo();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.WebRequestInfo.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_url(IntPtr L)
	{
		// obj stays null until slot 1 has been read, so the catch passes whatever was found, along
		// with the field-named message.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			string ret = ((Game.Logic.WebRequestInfo)obj).url;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index url on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_timeout(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			int ret = ((Game.Logic.WebRequestInfo)obj).timeout;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index timeout on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onComplete(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			System.Action<Game.Logic.VersionAsset, string> ret = ((Game.Logic.WebRequestInfo)obj).onComplete;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index onComplete on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onError(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			System.Action<Game.Logic.WebRequestInfo, string> ret = ((Game.Logic.WebRequestInfo)obj).onError;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index onError on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_url(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// A nil self casts to null without error, so the failure comes at the assignment,
			// after the new value in slot 2 has been checked.
			Game.Logic.WebRequestInfo self = (Game.Logic.WebRequestInfo)obj;
			string arg0 = ToLua.CheckString(L, 2);
			self.url = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index url on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_timeout(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.WebRequestInfo self = (Game.Logic.WebRequestInfo)obj;
			// luaL_checknumber raises a Lua error for a non-number and yields a double; the cast
			// truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.timeout = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index timeout on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onComplete(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.WebRequestInfo self = (Game.Logic.WebRequestInfo)obj;
			// CheckDelegate turns the Lua value in slot 2 into an Action taking a VersionAsset and
			// a string, which C# code can then invoke.
			System.Action<Game.Logic.VersionAsset, string> arg0 = (System.Action<Game.Logic.VersionAsset, string>)ToLua.CheckDelegate<System.Action<Game.Logic.VersionAsset, string>>(L, 2);
			self.onComplete = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index onComplete on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onError(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.WebRequestInfo self = (Game.Logic.WebRequestInfo)obj;
			// Unlike onComplete, this Action's first parameter is a WebRequestInfo rather than a
			// VersionAsset.
			System.Action<Game.Logic.WebRequestInfo, string> arg0 = (System.Action<Game.Logic.WebRequestInfo, string>)ToLua.CheckDelegate<System.Action<Game.Logic.WebRequestInfo, string>>(L, 2);
			self.onError = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index onError on a nil value");
		}
	}
}
