/*
 * Exposes Unity's ParticleSystem.MinMaxCurve struct to Lua through ToLua. Register installs a
 * constructor, Evaluate, a __tostring hook and a getter/setter pair per property. Every callback
 * reads the struct from Lua stack slot 1 as a boxed copy. Callbacks that change or may change that
 * copy write it back with ToLua.SetBack, so Lua sees the new value.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystem_MinMaxCurveWrap
{
	public static void Register(LuaState L)
	{
		// The base type is null, so the Lua class has no parent metatable. Each RegFunction and
		// RegVar between BeginClass and EndClass attaches to this class. EndClass must come last
		// to close the registration.
		L.BeginClass(typeof(UnityEngine.ParticleSystem.MinMaxCurve), null);
		L.RegFunction("Evaluate", new LuaCSFunction(Evaluate));
		L.RegFunction("New", new LuaCSFunction(_CreateUnityEngine_ParticleSystem_MinMaxCurve));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter and a setter, so Lua code can both read and assign the field,
		// e.g. c.constant = 2.
		L.RegVar("mode", new LuaCSFunction(get_mode), new LuaCSFunction(set_mode));
		L.RegVar("curveMultiplier", new LuaCSFunction(get_curveMultiplier), new LuaCSFunction(set_curveMultiplier));
		L.RegVar("curveMax", new LuaCSFunction(get_curveMax), new LuaCSFunction(set_curveMax));
		L.RegVar("curveMin", new LuaCSFunction(get_curveMin), new LuaCSFunction(set_curveMin));
		L.RegVar("constantMax", new LuaCSFunction(get_constantMax), new LuaCSFunction(set_constantMax));
		L.RegVar("constantMin", new LuaCSFunction(get_constantMin), new LuaCSFunction(set_constantMin));
		L.RegVar("constant", new LuaCSFunction(get_constant), new LuaCSFunction(set_constant));
		L.RegVar("curve", new LuaCSFunction(get_curve), new LuaCSFunction(set_curve));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUnityEngine_ParticleSystem_MinMaxCurve(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			if (count == 1)
			{
				float d1 = (float)LuaDLL.luaL_checknumber(L, 1);
				UnityEngine.ParticleSystem.MinMaxCurve obj = new UnityEngine.ParticleSystem.MinMaxCurve(d1);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.AnimationCurve>(L, 2))
			{
				float d1 = (float)LuaDLL.luaL_checknumber(L, 1);
				UnityEngine.AnimationCurve arg1 = (UnityEngine.AnimationCurve)ToLua.ToObject(L, 2);
				UnityEngine.ParticleSystem.MinMaxCurve obj = new UnityEngine.ParticleSystem.MinMaxCurve(d1, arg1);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<float>(L, 2))
			{
				// Slot 2 already passed the float type check, so the plain lua_tonumber is enough
				// here. Slot 1 still uses luaL_checknumber, which raises a Lua error on a
				// non-number.
				float d1 = (float)LuaDLL.luaL_checknumber(L, 1);
				float d2 = (float)LuaDLL.lua_tonumber(L, 2);
				UnityEngine.ParticleSystem.MinMaxCurve obj = new UnityEngine.ParticleSystem.MinMaxCurve(d1, d2);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 3)
			{
				float d1 = (float)LuaDLL.luaL_checknumber(L, 1);
				UnityEngine.AnimationCurve arg1 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
				UnityEngine.AnimationCurve arg2 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 3);
				UnityEngine.ParticleSystem.MinMaxCurve obj = new UnityEngine.ParticleSystem.MinMaxCurve(d1, arg1, arg2);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 0)
			{
				// With no arguments, the default struct is pushed and every field has its zero or
				// null value.
				ToLua.PushValue(L, new UnityEngine.ParticleSystem.MinMaxCurve());
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.ParticleSystem.MinMaxCurve.New");
		}
		catch(Exception e)
		{
			// Managed exceptions are turned into Lua errors here, so they don't cross back into
			// native Lua code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Evaluate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.MinMaxCurve));
				float d1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float o = obj.Evaluate(d1);
				LuaDLL.lua_pushnumber(L, o);
				// The struct is written back even though evaluating only reads it. This keeps the
				// Lua-side value the same as the copy used here.
				ToLua.SetBack(L, 1, obj);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.MinMaxCurve));
				float d1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float d2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float o = obj.Evaluate(d1, d2);
				LuaDLL.lua_pushnumber(L, o);
				ToLua.SetBack(L, 1, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ParticleSystem.MinMaxCurve.Evaluate");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_mode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			UnityEngine.ParticleSystemCurveMode ret = obj.mode;
			// The enum goes through ToLua.Push rather than lua_pushnumber, so Lua gets the value
			// in the form ToLua uses for ParticleSystemCurveMode.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curveMultiplier(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			float ret = obj.curveMultiplier;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curveMultiplier on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curveMax(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			UnityEngine.AnimationCurve ret = obj.curveMax;
			// AnimationCurve is a class, so PushObject pushes a reference that Lua code can change
			// in place. The field may be null when no curve was assigned.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curveMax on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curveMin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			UnityEngine.AnimationCurve ret = obj.curveMin;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curveMin on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_constantMax(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			float ret = obj.constantMax;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index constantMax on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_constantMin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			float ret = obj.constantMin;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index constantMin on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_constant(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			float ret = obj.constant;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index constant on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_curve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			// This reads the single-curve field. curveMin and curveMax are read by their own
			// getters.
			UnityEngine.AnimationCurve ret = obj.curve;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_mode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			// CheckObject with the enum type raises an error if slot 2 is not a
			// ParticleSystemCurveMode.
			UnityEngine.ParticleSystemCurveMode arg0 = (UnityEngine.ParticleSystemCurveMode)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCurveMode));
			obj.mode = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curveMultiplier(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			// luaL_checknumber raises a Lua error on a non-number. The double result is narrowed
			// to float, so large or very precise Lua numbers lose precision.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.curveMultiplier = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curveMultiplier on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curveMax(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			// The assigned curve is stored by reference, so later edits to that AnimationCurve are
			// seen through this struct.
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			obj.curveMax = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curveMax on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curveMin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			obj.curveMin = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curveMin on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_constantMax(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.constantMax = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index constantMax on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_constantMin(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.constantMin = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index constantMin on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_constant(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// This sets the value read back by get_constant. constantMin and constantMax are set
			// separately.
			obj.constant = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index constant on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_curve(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.MinMaxCurve obj = (UnityEngine.ParticleSystem.MinMaxCurve)o;
			// CheckObject&lt;AnimationCurve&gt; rejects values that are not AnimationCurves before
			// the assignment happens.
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			obj.curve = arg0;
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index curve on a nil value");
		}
	}
}
