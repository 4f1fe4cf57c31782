/// <summary>
/// Exposes UnityEngine.Compass to Lua scripts through the ToLua binding layer. Register opens a
/// class table, binds a zero-argument constructor, string conversion, six property accessors and
/// their callbacks, then closes the table with EndClass, so all registration must sit between those
/// two calls. Each accessor takes the Compass instance from Lua stack slot 1, reads or writes one
/// property, and returns how many values it pushed back to Lua. Any C# exception is caught and
/// handed to toluaL_exception, which turns it into a Lua error.
/// </summary>
public class UnityEngine_CompassWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Compass is registered with System.Object as its base type.
		L.BeginClass(typeof(UnityEngine.Compass), typeof(System.Object), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUnityEngine_Compass));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// A null setter leaves this property, like the four after it, with no C# handler for
		// assignment from Lua.
		L.RegVar("magneticHeading", new LuaInterface.LuaCSFunction(get_magneticHeading), null);
		L.RegVar("trueHeading", new LuaInterface.LuaCSFunction(get_trueHeading), null);
		L.RegVar("headingAccuracy", new LuaInterface.LuaCSFunction(get_headingAccuracy), null);
		L.RegVar("rawVector", new LuaInterface.LuaCSFunction(get_rawVector), null);
		L.RegVar("timestamp", new LuaInterface.LuaCSFunction(get_timestamp), null);
		// enabled is the only property registered with both a getter and a setter.
		L.RegVar("enabled", new LuaInterface.LuaCSFunction(get_enabled), new LuaInterface.LuaCSFunction(set_enabled));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUnityEngine_Compass(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed to New.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with zero arguments builds an object; any argument at all falls through
			// to the error branch.
			if (count == 0)
			{
				UnityEngine.Compass obj = new UnityEngine.Compass();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.Compass.New");
			}
		}
		catch (System.Exception e)
		{
			// This handler has no instance in hand, so it is called without an object or a nil
			// message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_magneticHeading(System.IntPtr L)
	{
		// o is declared outside the try so the catch block can pass it to toluaL_exception. If
		// slot 1 holds nil, the cast of null still succeeds, the property read then throws, and
		// the nil-index message applies.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Compass obj = (UnityEngine.Compass)o;
			System.Single ret = obj.magneticHeading;
			// The float heading reaches Lua as a plain number.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index magneticHeading on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_trueHeading(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Compass obj = (UnityEngine.Compass)o;
			System.Single ret = obj.trueHeading;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index trueHeading on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_headingAccuracy(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Compass obj = (UnityEngine.Compass)o;
			System.Single ret = obj.headingAccuracy;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index headingAccuracy on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_rawVector(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Compass obj = (UnityEngine.Compass)o;
			UnityEngine.Vector3 ret = obj.rawVector;
			// Vector3 is pushed with ToLua.Push rather than lua_pushnumber because it is a struct,
			// not a single number.
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rawVector on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_timestamp(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Compass obj = (UnityEngine.Compass)o;
			// timestamp is a double, so it keeps full precision as a Lua number.
			System.Double ret = obj.timestamp;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index timestamp on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_enabled(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Compass obj = (UnityEngine.Compass)o;
			System.Boolean ret = obj.enabled;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enabled on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_enabled(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Compass obj = (UnityEngine.Compass)o;
			// luaL_checkboolean reads the assigned value from slot 2.
			System.Boolean arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.enabled = arg0;
			// A setter pushes nothing, so it returns zero results.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index enabled on a nil value");
		}
	}
}
