/*
 * Lets Lua create, read and edit AudioConfiguration values. Register builds a class table with a
 * New constructor, a __tostring hook and one getter/setter pair per field. Getters read the value
 * at stack slot 1 and push one field. Setters change an unboxed copy and then write that copy back
 * to slot 1, because editing the copy alone would leave the Lua-side value unchanged. Every
 * accessor wraps its work in try/catch and hands any exception to toluaL_exception rather than
 * letting it propagate.
 */
using System;
using LuaInterface;

public class UnityEngine_AudioConfigurationWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.AudioConfiguration), null);
		L.RegFunction("New", _CreateUnityEngine_AudioConfiguration);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("speakerMode", get_speakerMode, set_speakerMode);
		L.RegVar("dspBufferSize", get_dspBufferSize, set_dspBufferSize);
		L.RegVar("sampleRate", get_sampleRate, set_sampleRate);
		L.RegVar("numRealVoices", get_numRealVoices, set_numRealVoices);
		L.RegVar("numVirtualVoices", get_numVirtualVoices, set_numVirtualVoices);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_AudioConfiguration(IntPtr L)
	{
		// PushValue is given a freshly constructed struct, so every field starts at its default,
		// such as 0 for sampleRate.
		ToLua.PushValue(L, new UnityEngine.AudioConfiguration());
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_speakerMode(IntPtr L)
	{
		// gen_obj is declared outside the try so the catch can pass along whatever was fetched, or
		// null if ToObject had not returned.
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			// The cast unboxes slot 1. If slot 1 held nil or another type, the cast throws and
			// control jumps to the catch.
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			UnityEngine.AudioSpeakerMode gen_ret = gen_to_be_invoked.speakerMode;
			// speakerMode is an enum, so it goes through ToLua.Push rather than through
			// lua_pushinteger like the int fields below.
			ToLua.Push(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			// The helper's result is returned as-is. The string is the message for a nil receiver.
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index speakerMode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dspBufferSize(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			int gen_ret = gen_to_be_invoked.dspBufferSize;
			// Integer fields are pushed as Lua integers.
			LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index dspBufferSize on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sampleRate(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			int gen_ret = gen_to_be_invoked.sampleRate;
			LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index sampleRate on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_numRealVoices(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			int gen_ret = gen_to_be_invoked.numRealVoices;
			LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index numRealVoices on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_numVirtualVoices(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			int gen_ret = gen_to_be_invoked.numVirtualVoices;
			LuaDLL.lua_pushinteger(L, gen_ret);
			return 1;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index numVirtualVoices on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_speakerMode(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			// Slot 2 holds the new value and slot 1 holds the configuration being changed. The
			// result of CheckObject is unboxed to AudioSpeakerMode.
			UnityEngine.AudioSpeakerMode gen_value = (UnityEngine.AudioSpeakerMode)ToLua.CheckObject(L, 2, typeof(UnityEngine.AudioSpeakerMode));
			gen_to_be_invoked.speakerMode = gen_value;
			// Without SetBack the assignment above would change only the local copy, because
			// gen_to_be_invoked is an unboxed struct and not a reference into slot 1.
			ToLua.SetBack(L, 1, gen_to_be_invoked);
			// Returns 0 because a setter leaves no values for Lua.
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index speakerMode on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dspBufferSize(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			// luaL_checknumber raises a Lua error if slot 2 is not a number. The int cast
			// truncates, so 1024.9 stores 1024.
			int gen_value = (int)LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.dspBufferSize = gen_value;
			ToLua.SetBack(L, 1, gen_to_be_invoked);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index dspBufferSize on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_sampleRate(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			// No range check is made, so zero or a negative rate is written into the struct
			// unchanged.
			int gen_value = (int)LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.sampleRate = gen_value;
			ToLua.SetBack(L, 1, gen_to_be_invoked);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index sampleRate on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_numRealVoices(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			// The value is truncated the same way, so 32.7 stores 32.
			int gen_value = (int)LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.numRealVoices = gen_value;
			ToLua.SetBack(L, 1, gen_to_be_invoked);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index numRealVoices on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_numVirtualVoices(IntPtr L)
	{
		object gen_obj = null;

		try
		{
			gen_obj = ToLua.ToObject(L, 1);
			UnityEngine.AudioConfiguration gen_to_be_invoked = (UnityEngine.AudioConfiguration)gen_obj;
			int gen_value = (int)LuaDLL.luaL_checknumber(L, 2);
			gen_to_be_invoked.numVirtualVoices = gen_value;
			// Like every setter here, this writes the modified copy back before returning, so Lua
			// observes the new count.
			ToLua.SetBack(L, 1, gen_to_be_invoked);
			return 0;
		}
		catch (Exception gen_e)
		{
			return LuaDLL.toluaL_exception(L, gen_e, gen_obj, "attempt to index numVirtualVoices on a nil value");
		}
	}
}
