/*
 * Exposes the particle custom-data module to Lua with methods that set and read a stream's mode,
 * its vector component count, a per-component curve and a color gradient, plus the enabled
 * property and a New constructor. Before touching the module, the method callbacks check the exact
 * argument count and the type of each object argument. The enabled accessors instead read slot 1
 * without a type check and rely on the cast to fail. Every method, read or write, ends by storing
 * the unboxed module back into slot 1 with SetBack, and each returns the number of values it
 * pushed: 1 for getters, 0 for setters.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystem_CustomDataModuleWrap
{
	public static void Register(LuaState L)
	{
		// Methods are registered with RegFunction and take the module as their first argument,
		// while enabled is a RegVar property backed by accessor callbacks.
		L.BeginClass(typeof(UnityEngine.ParticleSystem.CustomDataModule), null, null);
		L.RegFunction("SetMode", SetMode);
		L.RegFunction("GetMode", GetMode);
		L.RegFunction("SetVectorComponentCount", SetVectorComponentCount);
		L.RegFunction("GetVectorComponentCount", GetVectorComponentCount);
		L.RegFunction("SetVector", SetVector);
		L.RegFunction("GetVector", GetVector);
		L.RegFunction("SetColor", SetColor);
		L.RegFunction("GetColor", GetColor);
		L.RegFunction("New", _CreateUnityEngine_ParticleSystem_CustomDataModule);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("enabled", get_enabled, set_enabled);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_ParticleSystem_CustomDataModule(IntPtr L)
	{
		UnityEngine.ParticleSystem.CustomDataModule module = new UnityEngine.ParticleSystem.CustomDataModule();
		ToLua.PushValue(L, module);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetMode(IntPtr L)
	{
		try
		{
			// Exactly three arguments are required (module, stream and mode), and the count is
			// checked before any conversion.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.CustomDataModule));
			UnityEngine.ParticleSystemCustomData stream = (UnityEngine.ParticleSystemCustomData)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCustomData));
			// The mode enum is read from slot 3 through CheckObject, which also validates its
			// type.
			UnityEngine.ParticleSystemCustomDataMode mode = (UnityEngine.ParticleSystemCustomDataMode)ToLua.CheckObject(L, 3, typeof(UnityEngine.ParticleSystemCustomDataMode));
			module.SetMode(stream, mode);
			// SetMode changed only the unboxed copy, so it is written back into slot 1.
			ToLua.SetBack(L, 1, module);
			return 0;
		}
		catch (Exception e)
		{
			// Method failures use the short toluaL_exception overload, with no target or nil-index
			// message, unlike the property accessors.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.CustomDataModule));
			UnityEngine.ParticleSystemCustomData stream = (UnityEngine.ParticleSystemCustomData)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCustomData));
			UnityEngine.ParticleSystemCustomDataMode mode = module.GetMode(stream);
			// The cast to Enum boxes the mode and selects Push's Enum overload.
			ToLua.Push(L, (Enum)mode);
			// Read-only calls also write the module back into slot 1 before returning the single
			// pushed result.
			ToLua.SetBack(L, 1, module);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetVectorComponentCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.CustomDataModule));
			UnityEngine.ParticleSystemCustomData stream = (UnityEngine.ParticleSystemCustomData)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCustomData));
			// luaL_checknumber returns a double and the int cast truncates toward zero, so 2.9
			// becomes 2 and -1.5 becomes -1. No range check is made here before
			// SetVectorComponentCount.
			int count = (int)LuaDLL.luaL_checknumber(L, 3);
			module.SetVectorComponentCount(stream, count);
			ToLua.SetBack(L, 1, module);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetVectorComponentCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.CustomDataModule));
			UnityEngine.ParticleSystemCustomData stream = (UnityEngine.ParticleSystemCustomData)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCustomData));
			int count = module.GetVectorComponentCount(stream);
			// The count is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, count);
			ToLua.SetBack(L, 1, module);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetVector(IntPtr L)
	{
		try
		{
			// Four arguments are required: module, stream, component index and curve.
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.CustomDataModule));
			UnityEngine.ParticleSystemCustomData stream = (UnityEngine.ParticleSystemCustomData)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCustomData));
			// Uses the same truncating conversion as the component count, so 1.7 selects component
			// 1.
			int component = (int)LuaDLL.luaL_checknumber(L, 3);
			// The MinMaxCurve is read from slot 4 through the generic StackTraits checker.
			UnityEngine.ParticleSystem.MinMaxCurve curve = StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.Check(L, 4);
			module.SetVector(stream, component, curve);
			ToLua.SetBack(L, 1, module);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetVector(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.CustomDataModule));
			UnityEngine.ParticleSystemCustomData stream = (UnityEngine.ParticleSystemCustomData)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCustomData));
			int component = (int)LuaDLL.luaL_checknumber(L, 3);
			UnityEngine.ParticleSystem.MinMaxCurve curve = module.GetVector(stream, component);
			// The curve is pushed through PushValue, the same path New uses for the module struct.
			ToLua.PushValue(L, curve);
			ToLua.SetBack(L, 1, module);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.CustomDataModule));
			UnityEngine.ParticleSystemCustomData stream = (UnityEngine.ParticleSystemCustomData)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCustomData));
			// The gradient sits in slot 3 here because SetColor takes no component index.
			UnityEngine.ParticleSystem.MinMaxGradient gradient = StackTraits<UnityEngine.ParticleSystem.MinMaxGradient>.Check(L, 3);
			module.SetColor(stream, gradient);
			ToLua.SetBack(L, 1, module);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.CustomDataModule));
			UnityEngine.ParticleSystemCustomData stream = (UnityEngine.ParticleSystemCustomData)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemCustomData));
			UnityEngine.ParticleSystem.MinMaxGradient gradient = module.GetColor(stream);
			ToLua.PushValue(L, gradient);
			ToLua.SetBack(L, 1, module);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_enabled(IntPtr L)
	{
		object target = null;

		try
		{
			// There is no CheckObject here. A nil or wrong-typed slot 1 surfaces as an exception
			// from the cast and is reported with the nil-index message.
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)target;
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
	static int set_enabled(IntPtr L)
	{
		object target = null;

		try
		{
			target = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.CustomDataModule module = (UnityEngine.ParticleSystem.CustomDataModule)target;
			bool value = LuaDLL.luaL_checkboolean(L, 2);
			module.enabled = value;
			// Writes the changed copy back so the Lua-side value holds the new flag. Returns 0
			// because nothing is pushed.
			ToLua.SetBack(L, 1, module);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, target, "attempt to index enabled on a nil value");
		}
	}
}
