/*
 * Lets Lua build a Game.Logic.VersionAsset from three strings, read and write its name, url and
 * localPath, check its local copy with CheckMd5, and hash bytes with the static Md5. Each wrapper
 * converts the Lua values, calls the C# member and pushes its single result, if any. C# exceptions
 * become Lua errors.
 */
using System;
using LuaInterface;

public class Game_Logic_VersionAssetWrap
{
	/// <summary>
	/// Registers Game.Logic.VersionAsset: a resource of the version list, made by scripts for
	/// WebRequest.New.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Logic.VersionAsset), typeof(object));
		L.RegFunction("CheckMd5", new LuaCSFunction(CheckMd5));
		L.RegFunction("Md5", new LuaCSFunction(Md5));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Logic_VersionAsset));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// All three fields have setters, so scripts can repoint an asset after creating it.
		L.RegVar("name", new LuaCSFunction(get_name), new LuaCSFunction(set_name));
		L.RegVar("url", new LuaCSFunction(get_url), new LuaCSFunction(set_url));
		L.RegVar("localPath", new LuaCSFunction(get_localPath), new LuaCSFunction(set_localPath));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateGame_Logic_VersionAsset(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only three arguments build an asset, in the order name, url, localPath, as the
			// constructor assigns them.
			if (count == 3)
			{
				string arg0 = ToLua.CheckString(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				Game.Logic.VersionAsset obj = new Game.Logic.VersionAsset(arg0, arg1, arg2);
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.VersionAsset.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int CheckMd5(IntPtr L)
	{
		try
		{
			// Called with a colon: the asset at index 1 and the expected md5 text at index 2.
			ToLua.CheckArgsCount(L, 2);
			Game.Logic.VersionAsset obj = (Game.Logic.VersionAsset)ToLua.CheckObject<Game.Logic.VersionAsset>(L, 1);
			string arg0 = ToLua.CheckString(L, 2);
			// CheckMd5 is false when no file exists at localPath. Otherwise it hashes the whole
			// file and compares ignoring case, so an upper-case hex digest matches a lower-case
			// one.
			bool o = obj.CheckMd5(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Md5(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The single argument is read as a byte buffer; Md5 is static, so it is called with a
			// dot and takes no asset.
			byte[] arg0 = ToLua.CheckByteBuffer(L, 1);
			string o = Game.Logic.VersionAsset.Md5(arg0);
			// The digest text from CustomUnityUtils.GetMd5 is pushed as a Lua string.
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_name(IntPtr L)
	{
		object obj = null;

		try
		{
			// Getters need the asset at index 1. A nil there leaves obj null, so the field read
			// throws and the message below names the nil case.
			obj = ToLua.ToObject(L, 1);
			string ret = ((Game.Logic.VersionAsset)obj).name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_url(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			string ret = ((Game.Logic.VersionAsset)obj).url;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index url on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_localPath(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			string ret = ((Game.Logic.VersionAsset)obj).localPath;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index localPath on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_name(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.VersionAsset self = (Game.Logic.VersionAsset)obj;
			// Setters replace the field with the string at index 2, so changing localPath changes
			// which file a later CheckMd5 reads.
			string arg0 = ToLua.CheckString(L, 2);
			self.name = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_url(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.VersionAsset self = (Game.Logic.VersionAsset)obj;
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
	private static int set_localPath(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			Game.Logic.VersionAsset self = (Game.Logic.VersionAsset)obj;
			string arg0 = ToLua.CheckString(L, 2);
			self.localPath = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index localPath on a nil value");
		}
	}
}
