/*
 * Exposes Unity's ParticleSystem.SubEmittersModule to Lua scripts through ToLua bindings. Register
 * declares the type, binds each Lua-visible name to a static callback, and adds the enabled and
 * subEmittersCount properties. Each callback reads its arguments from the Lua stack, where slot 1
 * holds the module itself, and calls the matching Unity member. Because the module is a struct,
 * every mutating callback writes its local copy back into slot 1 so that later Lua calls see the
 * change. Failures become Lua errors rather than C# exceptions escaping into native code.
 */
using LuaInterface;
using System;
using UnityEngine;

public class UnityEngine_ParticleSystem_SubEmittersModuleWrap
{
	/// <summary>
	/// Must run between the state's other class registrations; BeginClass and EndClass bracket
	/// every RegFunction and RegVar call so they attach to this type's metatable.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The null second argument registers the type with no Lua base class.
		L.BeginClass(typeof(UnityEngine.ParticleSystem.SubEmittersModule), null);
		L.RegFunction("AddSubEmitter", new LuaCSFunction(AddSubEmitter));
		L.RegFunction("RemoveSubEmitter", new LuaCSFunction(RemoveSubEmitter));
		L.RegFunction("SetSubEmitterSystem", new LuaCSFunction(SetSubEmitterSystem));
		L.RegFunction("SetSubEmitterType", new LuaCSFunction(SetSubEmitterType));
		L.RegFunction("SetSubEmitterProperties", new LuaCSFunction(SetSubEmitterProperties));
		L.RegFunction("SetSubEmitterEmitProbability", new LuaCSFunction(SetSubEmitterEmitProbability));
		L.RegFunction("GetSubEmitterSystem", new LuaCSFunction(GetSubEmitterSystem));
		L.RegFunction("GetSubEmitterType", new LuaCSFunction(GetSubEmitterType));
		L.RegFunction("GetSubEmitterProperties", new LuaCSFunction(GetSubEmitterProperties));
		L.RegFunction("GetSubEmitterEmitProbability", new LuaCSFunction(GetSubEmitterEmitProbability));
		// "New" gives Lua a way to construct a value, since the struct has no constructor bound
		// here.
		L.RegFunction("New", new LuaCSFunction(_CreateUnityEngine_ParticleSystem_SubEmittersModule));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// enabled gets both a getter and a setter, while subEmittersCount passes null for the
		// setter, so Lua can read it but not assign it.
		L.RegVar("enabled", new LuaCSFunction(get_enabled), new LuaCSFunction(set_enabled));
		L.RegVar("subEmittersCount", new LuaCSFunction(get_subEmittersCount), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_ParticleSystem_SubEmittersModule(IntPtr L)
	{
		// Pushes an all-default struct, which is not tied to any particle system, so the module's
		// members only act on a real system once Lua obtains the module from that system.
		ToLua.PushValue(L, default(UnityEngine.ParticleSystem.SubEmittersModule));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddSubEmitter(IntPtr L)
	{
		try
		{
			// The count includes the receiver in slot 1, so a Lua call such as m:AddSubEmitter(ps,
			// t, p) yields 4.
			int count = LuaDLL.lua_gettop(L);

			// Four slots select the three-argument overload; five slots add an emit probability
			// read as a number and narrowed to float.
			if (count == 4)
			{
				UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
				UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystem));
				UnityEngine.ParticleSystemSubEmitterType arg1 = (UnityEngine.ParticleSystemSubEmitterType)ToLua.CheckObject(L, 3, typeof(UnityEngine.ParticleSystemSubEmitterType));
				UnityEngine.ParticleSystemSubEmitterProperties arg2 = (UnityEngine.ParticleSystemSubEmitterProperties)ToLua.CheckObject(L, 4, typeof(UnityEngine.ParticleSystemSubEmitterProperties));
				obj.AddSubEmitter(arg0, arg1, arg2);
				// Without this write-back the change would be made only on the local struct copy
				// and lost when the callback returns.
				ToLua.SetBack(L, 1, obj);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
				UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystem));
				UnityEngine.ParticleSystemSubEmitterType arg1 = (UnityEngine.ParticleSystemSubEmitterType)ToLua.CheckObject(L, 3, typeof(UnityEngine.ParticleSystemSubEmitterType));
				UnityEngine.ParticleSystemSubEmitterProperties arg2 = (UnityEngine.ParticleSystemSubEmitterProperties)ToLua.CheckObject(L, 4, typeof(UnityEngine.ParticleSystemSubEmitterProperties));
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
				obj.AddSubEmitter(arg0, arg1, arg2, arg3);
				ToLua.SetBack(L, 1, obj);
				return 0;
			}

			// Any other count, for example 3 or 6, raises a Lua error naming the method.
			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ParticleSystem.SubEmittersModule.AddSubEmitter");
		}
		catch (Exception e)
		{
			// Converts the caught exception into a Lua error, so a bad argument or a Unity failure
			// surfaces in the calling script.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveSubEmitter(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The int test runs before the ParticleSystem test, so m:RemoveSubEmitter(0) removes
			// by index and m:RemoveSubEmitter(ps) removes by system.
			if (count == 2 && TypeChecker.CheckTypes<int>(L, 2))
			{
				UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
				// The type was already checked, so the unchecked read is used; the cast truncates,
				// so 2.9 becomes index 2.
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				obj.RemoveSubEmitter(arg0);
				ToLua.SetBack(L, 1, obj);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.ParticleSystem>(L, 2))
			{
				UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
				// ToObject suffices here because CheckTypes has already confirmed slot 2 holds a
				// ParticleSystem.
				UnityEngine.ParticleSystem arg0 = (UnityEngine.ParticleSystem)ToLua.ToObject(L, 2);
				obj.RemoveSubEmitter(arg0);
				ToLua.SetBack(L, 1, obj);
				return 0;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.ParticleSystem.SubEmittersModule.RemoveSubEmitter");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSubEmitterSystem(IntPtr L)
	{
		try
		{
			// Three slots are required: receiver, sub-emitter index and new value; any other count
			// errors before anything is read.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
			// luaL_checknumber raises a Lua error for a non-number, and the cast truncates a
			// fractional index toward zero.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.ParticleSystem arg1 = (UnityEngine.ParticleSystem)ToLua.CheckObject(L, 3, typeof(UnityEngine.ParticleSystem));
			obj.SetSubEmitterSystem(arg0, arg1);
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSubEmitterType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.ParticleSystemSubEmitterType arg1 = (UnityEngine.ParticleSystemSubEmitterType)ToLua.CheckObject(L, 3, typeof(UnityEngine.ParticleSystemSubEmitterType));
			obj.SetSubEmitterType(arg0, arg1);
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSubEmitterProperties(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.ParticleSystemSubEmitterProperties arg1 = (UnityEngine.ParticleSystemSubEmitterProperties)ToLua.CheckObject(L, 3, typeof(UnityEngine.ParticleSystemSubEmitterProperties));
			obj.SetSubEmitterProperties(arg0, arg1);
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetSubEmitterEmitProbability(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			// The Lua number is a double and is narrowed to float for Unity, which can lose
			// precision.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetSubEmitterEmitProbability(arg0, arg1);
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSubEmitterSystem(IntPtr L)
	{
		try
		{
			// Getters take only the receiver and the index, so exactly two slots are required.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.ParticleSystem o = obj.GetSubEmitterSystem(arg0);
			// PushSealed puts the returned ParticleSystem on top of the stack as the single
			// result.
			ToLua.PushSealed(L, o);
			// The write-back replaces slot 1 only, leaving the pushed result on top where the
			// return count of 1 picks it up.
			ToLua.SetBack(L, 1, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSubEmitterType(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.ParticleSystemSubEmitterType o = obj.GetSubEmitterType(arg0);
			ToLua.Push(L, o);
			ToLua.SetBack(L, 1, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSubEmitterProperties(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.ParticleSystemSubEmitterProperties o = obj.GetSubEmitterProperties(arg0);
			ToLua.Push(L, o);
			ToLua.SetBack(L, 1, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSubEmitterEmitProbability(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.SubEmittersModule));
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			float o = obj.GetSubEmitterEmitProbability(arg0);
			// The float is widened to a Lua number, so Lua sees the same value it would get back
			// from a later Set call.
			LuaDLL.lua_pushnumber(L, o);
			ToLua.SetBack(L, 1, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enabled(IntPtr L)
	{
		// o is declared outside the try so the catch can pass the receiver it read to the error
		// handler.
		object o = null;

		try
		{
			// Unlike the methods, the property callbacks read slot 1 without a type check; casting
			// a null or non-module object to the struct throws, and the catch reports it.
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)o;
			// Reading a property changes nothing, so no write-back follows.
			bool ret = obj.enabled;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The receiver and a nil-index message are handed to the error conversion along with
			// the exception.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enabled on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_subEmittersCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)o;
			int ret = obj.subEmittersCount;
			// The count is pushed as a Lua integer rather than a float number.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index subEmittersCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.ParticleSystem.SubEmittersModule obj = (UnityEngine.ParticleSystem.SubEmittersModule)o;
			// luaL_checkboolean raises a Lua error if slot 2 is not a boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.enabled = arg0;
			// Required so Lua's copy of the module keeps the new enabled value; without it the
			// assignment would be lost.
			ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enabled on a nil value");
		}
	}
}
