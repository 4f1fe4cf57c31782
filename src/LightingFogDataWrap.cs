/*
 * Binds LightingFogData to Lua with a zero-argument constructor and a getter/setter pair for each
 * of its seven fields. Register maps each Lua field name to its pair of callbacks. Each callback
 * takes the instance from stack slot 1, then reads or writes one field, and a getter also pushes
 * the result. Every callback wraps its work in try/catch and passes failures to toluaL_exception,
 * so a C# exception is reported as a Lua error. A getter returns 1 and a setter returns 0, which
 * is the count of values each leaves on the Lua stack.
 */
using System;
using LuaInterface;

public class LightingFogDataWrap
{
	/// <summary>
	/// BeginClass and EndClass bracket the registrations; each RegVar pairs a getter with its
	/// setter, so reading obj.fogDensity in Lua calls get_fogDensity and assigning it calls
	/// set_fogDensity.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LightingFogData), typeof(System.Object), null);
		L.RegFunction("New", new LuaCSFunction(_CreateLightingFogData));
		L.RegFunction("__tostring", new LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("forceRef", new LuaCSFunction(get_forceRef), new LuaCSFunction(set_forceRef));
		L.RegVar("isFog", new LuaCSFunction(get_isFog), new LuaCSFunction(set_isFog));
		L.RegVar("fogMode", new LuaCSFunction(get_fogMode), new LuaCSFunction(set_fogMode));
		L.RegVar("fogColor", new LuaCSFunction(get_fogColor), new LuaCSFunction(set_fogColor));
		L.RegVar("fogStartDistance", new LuaCSFunction(get_fogStartDistance), new LuaCSFunction(set_fogStartDistance));
		L.RegVar("fogEndDistance", new LuaCSFunction(get_fogEndDistance), new LuaCSFunction(set_fogEndDistance));
		L.RegVar("fogDensity", new LuaCSFunction(get_fogDensity), new LuaCSFunction(set_fogDensity));
		L.EndClass();
	}

	/// <summary>
	/// Handles LightingFogData.New(): lua_gettop gives the argument count, and only a call with no
	/// arguments builds an instance, while New(1) falls through to luaL_throw.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLightingFogData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LightingFogData obj = new LightingFogData();
				ToLua.PushObject(L, obj);
				return 1;
			}
		
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LightingFogData.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Every getter below has this shape: o sits outside the try so the catch can pass whatever was
	/// in slot 1 to toluaL_exception with a message naming the field. A nil self leaves obj null,
	/// so the field read throws, and a self of another type fails the cast; both end in the catch.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_forceRef(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			bool ret = obj.forceRef;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index forceRef on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isFog(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			bool ret = obj.isFog;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFog on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fogMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			UnityEngine.FogMode ret = obj.fogMode;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fogColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			UnityEngine.Color ret = obj.fogColor;
			// Color is a struct, so Lua receives a copy; changing it in Lua does not change the
			// stored fogColor until it is assigned back through set_fogColor.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogColor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fogStartDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			float ret = obj.fogStartDistance;
			// The float is widened to a Lua number, so a stored 0.1f arrives as about
			// 0.10000000149 rather than exactly 0.1.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogStartDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fogEndDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			float ret = obj.fogEndDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogEndDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_fogDensity(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			float ret = obj.fogDensity;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogDensity on a nil value");
		}
	}

	/// <summary>
	/// Every setter below has this shape: slot 1 is the instance and slot 2 is the new value. The
	/// value is read before the assignment, so if reading it throws or errors, the field keeps its
	/// old value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_forceRef(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.forceRef = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index forceRef on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isFog(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isFog = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFog on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fogMode(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			// The object from CheckObject is unboxed to FogMode; if it is not a FogMode, the cast
			// throws and the catch reports it.
			UnityEngine.FogMode arg0 = (UnityEngine.FogMode)ToLua.CheckObject(L, 2, typeof(UnityEngine.FogMode));
			obj.fogMode = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogMode on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fogColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.fogColor = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogColor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fogStartDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			// luaL_checknumber yields a double that is narrowed to float here: 0.1 becomes the
			// nearest float, about 0.100000001, and 1e40 becomes positive infinity.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fogStartDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogStartDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fogEndDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			// The value goes through the same float narrowing and is stored as given, with no
			// comparison against fogStartDistance.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fogEndDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogEndDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_fogDensity(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingFogData obj = (LightingFogData)o;
			// Any number is accepted, including zero and negatives, and stored after the float
			// narrowing.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fogDensity = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogDensity on a nil value");
		}
	}
}
