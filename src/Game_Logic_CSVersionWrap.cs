/// <summary>
/// Exposes Game.Logic.CSVersion to Lua through the tolua runtime. Register builds the Lua class
/// table with a no-argument constructor, a string conversion hook and eight members, each bound as
/// a getter/setter pair. Every callback takes the raw Lua state pointer, reads any arguments off
/// the Lua stack, touches the member on CSVersion and returns how many values it pushed back. The
/// wrappers keep no state of their own: all values live in static members of CSVersion, so an
/// assignment from Lua is seen by every later read from Lua or C#. Each callback catches C#
/// exceptions and reports them as Lua errors.
/// </summary>
public class Game_Logic_CSVersionWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass must come before any RegFunction or RegVar, and EndClass must close it,
		// because the registrations go into the class table opened here; System.Object is given as
		// the base type.
		L.BeginClass(typeof(Game.Logic.CSVersion), typeof(System.Object), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Logic_CSVersion));
		// Binding __tostring lets Lua's tostring() on an instance return the C# text through the
		// library's op_ToString helper.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so both reads and assignments of
		// CSVersion.Version and the members below reach the static members directly.
		L.RegVar("Version", new LuaInterface.LuaCSFunction(get_Version), new LuaInterface.LuaCSFunction(set_Version));
		L.RegVar("GameName", new LuaInterface.LuaCSFunction(get_GameName), new LuaInterface.LuaCSFunction(set_GameName));
		L.RegVar("GamePackageName", new LuaInterface.LuaCSFunction(get_GamePackageName), new LuaInterface.LuaCSFunction(set_GamePackageName));
		L.RegVar("GameNameTxt", new LuaInterface.LuaCSFunction(get_GameNameTxt), new LuaInterface.LuaCSFunction(set_GameNameTxt));
		L.RegVar("Locale", new LuaInterface.LuaCSFunction(get_Locale), new LuaInterface.LuaCSFunction(set_Locale));
		L.RegVar("IsIce", new LuaInterface.LuaCSFunction(get_IsIce), new LuaInterface.LuaCSFunction(set_IsIce));
		L.RegVar("IsIAA", new LuaInterface.LuaCSFunction(get_IsIAA), new LuaInterface.LuaCSFunction(set_IsIAA));
		// The lower-case name platform matches the C# member exactly, and Lua code must use the
		// same spelling.
		L.RegVar("platform", new LuaInterface.LuaCSFunction(get_platform), new LuaInterface.LuaCSFunction(set_platform));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback, so it can be handed to the Lua
	/// runtime under ahead-of-time compilation.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Logic_CSVersion(System.IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of arguments. The constructor accepts none, so
			// CSVersion.New() succeeds, while CSVersion:New() passes the class table as a first
			// argument, making count 1, and falls into the error branch.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Logic.CSVersion obj = new Game.Logic.CSVersion();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error carrying this message instead of returning a value
				// to the caller.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Logic.CSVersion.New");
			}
		}
		catch (System.Exception e)
		{
			// Any C# exception is turned into a Lua error here, so it shows up as a failure in the
			// calling Lua script instead of escaping through the native call.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Version(System.IntPtr L)
	{
		try
		{
			// Because the member is static, no object is read from the stack. The current string
			// is pushed, and returning 1 tells Lua that one result is waiting.
			LuaInterface.LuaDLL.lua_pushstring(L, Game.Logic.CSVersion.Version);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_GameName(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Game.Logic.CSVersion.GameName);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_GamePackageName(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Game.Logic.CSVersion.GamePackageName);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_GameNameTxt(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Game.Logic.CSVersion.GameNameTxt);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Locale(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Game.Logic.CSVersion.Locale);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsIce(System.IntPtr L)
	{
		try
		{
			// Boolean members are pushed with lua_pushboolean, so Lua sees true or false rather
			// than a number or a string.
			LuaInterface.LuaDLL.lua_pushboolean(L, Game.Logic.CSVersion.IsIce);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsIAA(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushboolean(L, Game.Logic.CSVersion.IsIAA);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_platform(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushstring(L, Game.Logic.CSVersion.platform);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Version(System.IntPtr L)
	{
		try
		{
			// The assigned value is at index 2 because index 1 holds the table being indexed.
			// CheckString rejects a value that cannot be read as a string, and the member then
			// keeps its old value; returning 0 means nothing is pushed back.
			Game.Logic.CSVersion.Version = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_GameName(System.IntPtr L)
	{
		try
		{
			Game.Logic.CSVersion.GameName = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_GamePackageName(System.IntPtr L)
	{
		try
		{
			Game.Logic.CSVersion.GamePackageName = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_GameNameTxt(System.IntPtr L)
	{
		try
		{
			Game.Logic.CSVersion.GameNameTxt = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Locale(System.IntPtr L)
	{
		try
		{
			Game.Logic.CSVersion.Locale = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsIce(System.IntPtr L)
	{
		try
		{
			// luaL_checkboolean requires an actual Lua boolean at index 2. Other values are
			// rejected rather than converted by truthiness, so assigning 1 or "true" fails.
			Game.Logic.CSVersion.IsIce = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsIAA(System.IntPtr L)
	{
		try
		{
			Game.Logic.CSVersion.IsIAA = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_platform(System.IntPtr L)
	{
		try
		{
			// This follows the same pattern as the other string setters: CSVersion.platform =
			// value in Lua rewrites the shared static member that C# code reads as well.
			Game.Logic.CSVersion.platform = LuaInterface.ToLua.CheckString(L, 2);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
