/// <summary>
/// Exposes Unity's ParticleSystem.Burst value type to Lua through ToLua. Register must run against
/// a LuaState to bind the class table: a New constructor, string conversion, and seven fields that
/// each have a getter and a setter. Every callback reads its arguments from the Lua stack, with the
/// burst itself at index 1 for field access, and returns how many values it pushed. Because Burst
/// is a struct, getters read from an unboxed copy, and setters change a copy and then write it back
/// to stack slot 1 with SetBack. Any C# exception is caught and turned into a Lua error through
/// toluaL_exception.
/// </summary>
public class UnityEngine_ParticleSystem_BurstWrap
{
	/// <summary>
	/// The names passed to RegFunction and RegVar are the names Lua code sees, and they only take
	/// effect between BeginClass and EndClass.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// Passing null as the second argument registers the class with no Lua base type.
		L.BeginClass(typeof(UnityEngine.ParticleSystem.Burst), null);
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUnityEngine_ParticleSystem_Burst));
		// String conversion uses the shared ToLua helper rather than a Burst-specific formatter.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so every field is both readable and writable
		// from Lua.
		L.RegVar("time", new LuaInterface.LuaCSFunction(get_time), new LuaInterface.LuaCSFunction(set_time));
		L.RegVar("count", new LuaInterface.LuaCSFunction(get_count), new LuaInterface.LuaCSFunction(set_count));
		L.RegVar("minCount", new LuaInterface.LuaCSFunction(get_minCount), new LuaInterface.LuaCSFunction(set_minCount));
		L.RegVar("maxCount", new LuaInterface.LuaCSFunction(get_maxCount), new LuaInterface.LuaCSFunction(set_maxCount));
		L.RegVar("cycleCount", new LuaInterface.LuaCSFunction(get_cycleCount), new LuaInterface.LuaCSFunction(set_cycleCount));
		L.RegVar("repeatInterval", new LuaInterface.LuaCSFunction(get_repeatInterval), new LuaInterface.LuaCSFunction(set_repeatInterval));
		L.RegVar("probability", new LuaInterface.LuaCSFunction(get_probability), new LuaInterface.LuaCSFunction(set_probability));
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUnityEngine_ParticleSystem_Burst(System.IntPtr L)
	{
		// The overload is chosen by argument count alone, except for two arguments, where the type
		// of the second argument also decides.
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// The Int16 test runs before the MinMaxCurve test, so a plain number in the second
			// slot takes the short overload; for example, New(0.5, 30) builds Burst(0.5f, 30).
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes<System.Int16>(L, 2))
			{
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				// No checked read is needed here because CheckTypes has already confirmed the
				// slot, and the cast drops any fraction, so 30.7 becomes 30.
				System.Int16 arg1 = (System.Int16)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				UnityEngine.ParticleSystem.Burst obj = new UnityEngine.ParticleSystem.Burst(arg0, arg1);
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<UnityEngine.ParticleSystem.MinMaxCurve>(L, 2))
			{
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				// To is used instead of Check because the type of slot 2 was already confirmed by
				// the branch test.
				UnityEngine.ParticleSystem.MinMaxCurve arg1 = LuaInterface.StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.To(L, 2);
				UnityEngine.ParticleSystem.Burst obj = new UnityEngine.ParticleSystem.Burst(arg0, arg1);
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 3)
			{
				// Three arguments are always read as time, minimum count and maximum count;
				// luaL_checknumber raises a Lua error if any of them is not a number.
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				System.Int16 arg1 = (System.Int16)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Int16 arg2 = (System.Int16)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				UnityEngine.ParticleSystem.Burst obj = new UnityEngine.ParticleSystem.Burst(arg0, arg1, arg2);
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 4)
			{
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				// The four-argument form is time, a count curve, an int cycle count and a float
				// repeat interval; Check raises an error if slot 2 cannot become a MinMaxCurve.
				UnityEngine.ParticleSystem.MinMaxCurve arg1 = LuaInterface.StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.Check(L, 2);
				int arg2 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.ParticleSystem.Burst obj = new UnityEngine.ParticleSystem.Burst(arg0, arg1, arg2, arg3);
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 5)
			{
				// The five-argument form is time, minimum count, maximum count, cycle count and
				// repeat interval, in that stack order.
				float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				System.Int16 arg1 = (System.Int16)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
				System.Int16 arg2 = (System.Int16)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
				int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
				UnityEngine.ParticleSystem.Burst obj = new UnityEngine.ParticleSystem.Burst(arg0, arg1, arg2, arg3, arg4);
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 0)
			{
				// With no arguments the struct's default value is pushed.
				UnityEngine.ParticleSystem.Burst obj = new UnityEngine.ParticleSystem.Burst();
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			// Every other case reaches this line, such as one argument or two arguments whose
			// second is neither a number nor a curve; for example, New(1.0) raises this error.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.ParticleSystem.Burst.New");
		}
		catch (System.Exception e)
		{
			// Exceptions from the constructors or conversions become a Lua error here, so they do
			// not propagate out of the callback.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_time(System.IntPtr L)
	{
		// o is declared outside the try block so the catch can hand it, possibly still null, to
		// toluaL_exception together with the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// The cast unboxes a copy of the stored struct; if slot 1 holds nil, o is null, the
			// cast throws, and the catch reports the nil-index message.
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			float ret = obj.time;
			// The float is widened to a Lua number.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index time on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_count(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			UnityEngine.ParticleSystem.MinMaxCurve ret = obj.count;
			// count is a MinMaxCurve, so it is pushed through PushValue as a wrapped value rather
			// than a number, and Lua receives a curve object.
			LuaInterface.ToLua.PushValue(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_minCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			// minCount is a short, which widens to a Lua number with no loss.
			short ret = obj.minCount;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index minCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_maxCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			short ret = obj.maxCount;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index maxCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_cycleCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			int ret = obj.cycleCount;
			// cycleCount is pushed with lua_pushinteger, unlike the other scalar fields, which use
			// lua_pushnumber.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index cycleCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_repeatInterval(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			float ret = obj.repeatInterval;
			// The return value of 1 tells Lua that one result was pushed.
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index repeatInterval on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_probability(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			float ret = obj.probability;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index probability on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_time(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			// luaL_checknumber raises a Lua error when the new value is not a number, before any
			// field is changed.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.time = arg0;
			// obj is only a copy of the struct held in slot 1, so without this write-back the
			// assignment would be lost and Lua would still see the old time.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			// Setters return 0 because they push no results.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index time on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_count(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			// The new count must convert to a MinMaxCurve; Check raises a Lua error otherwise.
			UnityEngine.ParticleSystem.MinMaxCurve arg0 = LuaInterface.StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.Check(L, 2);
			obj.count = arg0;
			// The updated copy replaces the value in slot 1, just as in set_time.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index count on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_minCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			// The Lua number is cast to Int16, so a fraction is dropped; for example, 12.9 becomes
			// 12.
			System.Int16 arg0 = (System.Int16)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.minCount = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index minCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_maxCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			// maxCount uses the same Int16 cast as minCount, so 40.5 is stored as 40.
			System.Int16 arg0 = (System.Int16)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.maxCount = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index maxCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_cycleCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			// cycleCount is cast to int rather than Int16, which matches the int type its getter
			// pushes.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.cycleCount = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index cycleCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_repeatInterval(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The interval is narrowed from a Lua number to float before it is assigned.
			obj.repeatInterval = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index repeatInterval on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_probability(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.Burst obj = (UnityEngine.ParticleSystem.Burst)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.probability = arg0;
			// As in every setter, the modified copy must be written back, or the probability
			// change would not reach the Lua-side value.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index probability on a nil value");
		}
	}
}
