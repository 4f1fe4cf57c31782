/*
 * Binds the particle color-over-lifetime module for Lua with a New constructor, a tostring hook
 * and the enabled and color properties. Each getter unboxes the module from stack slot 1 and
 * pushes one value. Each setter reads slot 2, assigns it to that unboxed copy and writes the copy
 * back to slot 1 with SetBack. Errors, including a nil receiver, are routed to toluaL_exception
 * with a property-specific message.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystem_ColorOverLifetimeModuleWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.ParticleSystem.ColorOverLifetimeModule), null, null);
		L.RegFunction("New", _CreateUnityEngine_ParticleSystem_ColorOverLifetimeModule);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("enabled", get_enabled, set_enabled);
		L.RegVar("color", get_color, set_color);
		L.EndClass();
	}

	/// <summary>
	/// Pushes a default module value; New reads no Lua arguments.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_ParticleSystem_ColorOverLifetimeModule(IntPtr L)
	{
		UnityEngine.ParticleSystem.ColorOverLifetimeModule module = new UnityEngine.ParticleSystem.ColorOverLifetimeModule();
		ToLua.PushValue(L, module);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_enabled(IntPtr L)
	{
		// Kept outside the try so the catch can pass whatever was read to the error report. A null
		// here makes the unboxing cast throw.
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.ColorOverLifetimeModule module = (UnityEngine.ParticleSystem.ColorOverLifetimeModule)target;
			bool value = module.enabled;
			LuaDLL.lua_pushboolean(L, value);
			return 1;
		}
		catch (Exception e)
		{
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
			UnityEngine.ParticleSystem.ColorOverLifetimeModule module = (UnityEngine.ParticleSystem.ColorOverLifetimeModule)target;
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
	static int set_enabled(IntPtr L)
	{
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.ColorOverLifetimeModule module = (UnityEngine.ParticleSystem.ColorOverLifetimeModule)target;
			bool value = LuaDLL.luaL_checkboolean(L, 2);
			module.enabled = value;
			// The setter changed only a local copy of the value-type module, so SetBack stores
			// that copy into slot 1.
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
			UnityEngine.ParticleSystem.ColorOverLifetimeModule module = (UnityEngine.ParticleSystem.ColorOverLifetimeModule)target;
			// Reads the gradient from slot 2 through the generic StackTraits checker, the same
			// path the color-by-speed color setter uses.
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
}
