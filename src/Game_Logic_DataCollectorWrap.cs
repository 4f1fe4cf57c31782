/// <summary>
/// Binds Game.Logic.DataCollector to Lua. Register publishes a static GetInstance accessor, a set
/// of instance methods that mostly return strings, two send calls, a __tostring hook and one
/// read-write IsRunning property. Lua first calls DataCollector.GetInstance() to get the object,
/// then calls the rest with colon syntax, because every instance wrapper expects that object in
/// stack slot 1 and counts it in the argument total. Each wrapper checks the exact argument count,
/// converts the Lua values to C# types, calls the method and pushes at most one result. Failures of
/// any kind become Lua errors through toluaL_exception.
/// </summary>
public class Game_Logic_DataCollectorWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// No New function is registered, so Lua cannot construct a DataCollector itself and has to
		// obtain one through GetInstance.
		L.BeginClass(typeof(Game.Logic.DataCollector), typeof(object), null);
		L.RegFunction("GetInstance", new LuaInterface.LuaCSFunction(GetInstance));
		L.RegFunction("SendDeviceActiveData", new LuaInterface.LuaCSFunction(SendDeviceActiveData));
		L.RegFunction("SendUserEntryDataX", new LuaInterface.LuaCSFunction(SendUserEntryDataX));
		L.RegFunction("GetPlatformName", new LuaInterface.LuaCSFunction(GetPlatformName));
		L.RegFunction("GetPlatformChannelName", new LuaInterface.LuaCSFunction(GetPlatformChannelName));
		L.RegFunction("GetChannelGroupId", new LuaInterface.LuaCSFunction(GetChannelGroupId));
		L.RegFunction("GetMD5", new LuaInterface.LuaCSFunction(GetMD5));
		L.RegFunction("GetSign", new LuaInterface.LuaCSFunction(GetSign));
		L.RegFunction("GetOS", new LuaInterface.LuaCSFunction(GetOS));
		L.RegFunction("GetDeviceType", new LuaInterface.LuaCSFunction(GetDeviceType));
		L.RegFunction("GetNetworkType", new LuaInterface.LuaCSFunction(GetNetworkType));
		L.RegFunction("UrlEncode", new LuaInterface.LuaCSFunction(UrlEncode));
		L.RegFunction("GetCarrier", new LuaInterface.LuaCSFunction(GetCarrier));
		L.RegFunction("GetDeviceId", new LuaInterface.LuaCSFunction(GetDeviceId));
		L.RegFunction("GetEnvironment", new LuaInterface.LuaCSFunction(GetEnvironment));
		L.RegFunction("GetPlatformNameNative", new LuaInterface.LuaCSFunction(GetPlatformNameNative));
		L.RegFunction("IsDebug", new LuaInterface.LuaCSFunction(IsDebug));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// IsRunning is the only property here. Unlike the methods it is reached with dot syntax
		// (collector.IsRunning), which puts the object at index 1 and, on assignment, the new
		// value at index 2.
		L.RegVar("IsRunning", new LuaInterface.LuaCSFunction(get_IsRunning), new LuaInterface.LuaCSFunction(set_IsRunning));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetInstance(System.IntPtr L)
	{
		try
		{
			// This is a static call, so the count must be exactly 0: DataCollector.GetInstance()
			// works, while DataCollector:GetInstance() passes the class table and fails this
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			Game.Logic.DataCollector o = Game.Logic.DataCollector.GetInstance();
			// PushObject gives Lua a userdata that refers to this C# object, so later colon calls
			// on it resolve back to the same instance.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SendDeviceActiveData(System.IntPtr L)
	{
		try
		{
			// The count of 1 covers only the self object; this method takes no further arguments
			// and returns nothing to Lua.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject<T> rejects any value in slot 1 that is not a DataCollector before the
			// method runs.
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			obj.SendDeviceActiveData();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SendUserEntryDataX(System.IntPtr L)
	{
		try
		{
			// Five slots means self plus four arguments, as in collector:SendUserEntryDataX(3, a,
			// b, c). Leaving out an argument or adding one fails here, before anything is sent.
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			// luaL_checknumber yields a double, and the cast to Int32 drops the fractional part,
			// so 7.9 arrives as 7 and -2.5 as -2.
			System.Int32 arg0 = (System.Int32)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The arguments are read in slot order 2 to 5 and passed on in the same order as arg0
			// to arg3.
			System.String arg1 = LuaInterface.ToLua.CheckString(L, 3);
			System.String arg2 = LuaInterface.ToLua.CheckString(L, 4);
			System.String arg3 = LuaInterface.ToLua.CheckString(L, 5);
			obj.SendUserEntryDataX(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlatformName(System.IntPtr L)
	{
		try
		{
			// Getter-style methods take only self, so any extra argument raises an error rather
			// than being ignored.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetPlatformName();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlatformChannelName(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetPlatformChannelName();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetChannelGroupId(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetChannelGroupId();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetMD5(System.IntPtr L)
	{
		try
		{
			// Two slots, for self and the input string. DataCollector.GetMD5 computes the result;
			// the wrapper only forwards the string and pushes the returned string.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			System.String o = obj.GetMD5(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetSign(System.IntPtr L)
	{
		try
		{
			// Same shape as GetMD5: self in slot 1, one string in and one string out.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			System.String o = obj.GetSign(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetOS(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetOS();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetDeviceType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetDeviceType();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetNetworkType(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetNetworkType();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int UrlEncode(System.IntPtr L)
	{
		try
		{
			// Self plus the text to pass in; the converted string comes back as the single result.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			System.String o = obj.UrlEncode(arg0);
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetCarrier(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetCarrier();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetDeviceId(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetDeviceId();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetEnvironment(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			// GetEnvironment is the only query here that returns Int32, so it is pushed with
			// lua_pushinteger and reaches Lua as a whole number.
			System.Int32 o = obj.GetEnvironment();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetPlatformNameNative(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			System.String o = obj.GetPlatformNameNative();
			LuaInterface.LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IsDebug(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)LuaInterface.ToLua.CheckObject<Game.Logic.DataCollector>(L, 1);
			// IsDebug returns a C# bool, which is pushed as a Lua boolean so it can be tested
			// directly in an if.
			System.Boolean o = obj.IsDebug();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsRunning(System.IntPtr L)
	{
		// o is declared outside the try so that the catch can pass whatever was read from slot 1
		// on to the error report.
		object o = null;

		try
		{
			// ToObject does not check the type the way CheckObject does. A nil or wrong value in
			// slot 1 makes the cast or the property read throw, and the catch turns that into a
			// Lua error.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)o;
			System.Boolean ret = obj.IsRunning;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// The object and a fixed message are passed to toluaL_exception, so the error it
			// reports can mention indexing IsRunning when slot 1 held nil.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsRunning on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsRunning(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Logic.DataCollector obj = (Game.Logic.DataCollector)o;
			// The new value must be a Lua boolean. It is read before the assignment, so a wrong
			// type leaves IsRunning unchanged.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.IsRunning = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index IsRunning on a nil value");
		}
	}
}
