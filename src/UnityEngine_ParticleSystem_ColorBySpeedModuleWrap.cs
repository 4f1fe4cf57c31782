/*
 * Exposes the particle color-by-speed module to Lua through a New constructor, a tostring hook and
 * the enabled, color and range properties. Each getter unboxes the module from stack slot 1 and
 * pushes one value. Each setter reads the new value from slot 2, assigns it to that unboxed copy
 * and writes the copy back into slot 1. Any exception becomes a Lua error.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystem_ColorBySpeedModuleWrap
{
	public static void Register(LuaState L)
	{
		// Entries registered between BeginClass and EndClass are attached to this type, so new
		// functions or properties must be added before EndClass.
		L.BeginClass(typeof(UnityEngine.ParticleSystem.ColorBySpeedModule), null, null);
		L.RegFunction("New", _CreateUnityEngine_ParticleSystem_ColorBySpeedModule);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("enabled", get_enabled, set_enabled);
		L.RegVar("color", get_color, set_color);
		L.RegVar("range", get_range, set_range);
		L.EndClass();
	}

	/// <summary>
	/// New ignores any Lua arguments and pushes a default-initialised module value. Returning 1
	/// tells Lua that one result was pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_ParticleSystem_ColorBySpeedModule(IntPtr L)
	{
		UnityEngine.ParticleSystem.ColorBySpeedModule module = new UnityEngine.ParticleSystem.ColorBySpeedModule();
		ToLua.PushValue(L, module);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_enabled(IntPtr L)
	{
		// Declared outside the try so the catch can report it. It stays null if ToObject throws.
		// If slot 1 yields null, the unboxing cast below throws NullReferenceException, so both
		// cases reach the catch.
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.ColorBySpeedModule module = (UnityEngine.ParticleSystem.ColorBySpeedModule)target;
			bool value = module.enabled;
			LuaDLL.lua_pushboolean(L, value);
			return 1;
		}
		catch (Exception e)
		{
			// The exception, the target read so far and the nil-index message go to
			// toluaL_exception, whose return value becomes this callback's result.
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index enabled on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_color(IntPtr L)
	{
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.ColorBySpeedModule module = (UnityEngine.ParticleSystem.ColorBySpeedModule)target;
			UnityEngine.ParticleSystem.MinMaxGradient value = module.color;
			ToLua.PushValue(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_range(IntPtr L)
	{
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.ColorBySpeedModule module = (UnityEngine.ParticleSystem.ColorBySpeedModule)target;
			UnityEngine.Vector2 value = module.range;
			// Vector2 goes through a dedicated Push overload rather than the generic PushValue
			// used for the gradient.
			ToLua.Push(L, value);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index range on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_enabled(IntPtr L)
	{
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.ColorBySpeedModule module = (UnityEngine.ParticleSystem.ColorBySpeedModule)target;
			bool value = LuaDLL.luaL_checkboolean(L, 2);
			module.enabled = value;
			// The cast unboxed a copy of the module, so SetBack stores the modified copy into slot
			// 1; without it the Lua value would keep the old setting. The setter returns 0 because
			// it pushes nothing.
			ToLua.SetBack(L, 1, module);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index enabled on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_color(IntPtr L)
	{
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.ColorBySpeedModule module = (UnityEngine.ParticleSystem.ColorBySpeedModule)target;
			// Gradient values are read from slot 2 through the generic StackTraits checker rather
			// than a dedicated ToLua reader.
			UnityEngine.ParticleSystem.MinMaxGradient value = StackTraits<UnityEngine.ParticleSystem.MinMaxGradient>.Check(L, 2);
			module.color = value;
			ToLua.SetBack(L, 1, module);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index color on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_range(IntPtr L)
	{
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.ColorBySpeedModule module = (UnityEngine.ParticleSystem.ColorBySpeedModule)target;
			UnityEngine.Vector2 value = ToLua.ToVector2(L, 2);
			module.range = value;
			ToLua.SetBack(L, 1, module);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index range on a nil value");
		}
	}
}
