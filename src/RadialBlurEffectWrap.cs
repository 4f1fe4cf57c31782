/*
 * Exposes a RadialBlurEffect component to Lua through tolua#. Register declares the class and maps
 * each Lua field name to a static getter and setter callback. Lua calls these with the component
 * at stack index 1 and, for setters, the new value at index 2. Each callback converts its
 * arguments, reads or writes one member, and turns any thrown exception into a Lua error so that
 * nothing escapes across the native boundary. The returned integer is the number of values left on
 * the Lua stack: 1 for getters and 0 for setters.
 */
using LuaInterface;

public class RadialBlurEffectWrap
{
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base links this type's Lua metatable to the base type's, so
		// inherited Unity members stay reachable from Lua.
		L.BeginClass(typeof(RadialBlurEffect), typeof(UnityEngine.MonoBehaviour), null);
		// __eq goes through UnityEngine.Object's overloaded ==, so Lua comparisons follow Unity's
		// rule that a destroyed object equals null.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("shader", get_shader, set_shader);
		L.RegVar("blurFactor", get_blurFactor, set_blurFactor);
		L.RegVar("lerpFactor", get_lerpFactor, set_lerpFactor);
		L.RegVar("downSampleFactor", get_downSampleFactor, set_downSampleFactor);
		L.RegVar("blurCenter", get_blurCenter, set_blurCenter);
		// The setter is null, so Lua can read _Material but any assignment to it from Lua fails.
		L.RegVar("_Material", get__Material, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			// Exactly two operands are required; any other count raises a Lua error through the
			// catch below.
			ToLua.CheckArgsCount(L, 2);
			// ToObject does no type check, so an operand that is not a UnityEngine.Object fails
			// the cast and is reported as a Lua error.
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object o1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = obj == o1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_shader(System.IntPtr L)
	{
		// Declared outside the try so the catch can hand the target to toluaL_exception, which
		// reports a nil receiver with the given message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Shader ret = ((RadialBlurEffect)o).shader;
			// Shader is a sealed type, so it is pushed with PushSealed.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shader on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_blurFactor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((RadialBlurEffect)o).blurFactor;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blurFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_lerpFactor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((RadialBlurEffect)o).lerpFactor;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lerpFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_downSampleFactor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			int ret = ((RadialBlurEffect)o).downSampleFactor;
			// Pushed as a Lua integer, so Lua code sees a whole number rather than a float.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index downSampleFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_blurCenter(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Vector2 ret = ((RadialBlurEffect)o).blurCenter;
			// Vector2 is a struct, so Lua gets a copy. Changing its x or y in Lua does not move
			// the blur center until the vector is assigned back through set_blurCenter.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blurCenter on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get__Material(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Material ret = ((RadialBlurEffect)o)._Material;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Material on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_shader(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RadialBlurEffect obj = (RadialBlurEffect)o;
			// CheckShader requires the second argument to be a Shader and raises a Lua error
			// otherwise.
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.shader = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shader on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_blurFactor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RadialBlurEffect obj = (RadialBlurEffect)o;
			// luaL_checknumber rejects a value that is not a number, and the error fires before
			// the assignment, so blurFactor keeps its old value.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.blurFactor = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blurFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_lerpFactor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RadialBlurEffect obj = (RadialBlurEffect)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.lerpFactor = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lerpFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_downSampleFactor(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RadialBlurEffect obj = (RadialBlurEffect)o;
			// The cast truncates toward zero, so assigning 2.9 from Lua stores 2 and assigning
			// -1.5 stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.downSampleFactor = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index downSampleFactor on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_blurCenter(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			RadialBlurEffect obj = (RadialBlurEffect)o;
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 2);
			obj.blurCenter = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blurCenter on a nil value");
		}
	}
}
