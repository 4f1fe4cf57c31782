/*
 * Exposes TransitionButton, a MonoBehaviour, to Lua. Scripts can call its pointer-down and
 * pointer-up handlers directly with a PointerEventData, compare two instances with ==, and read or
 * write six fields: two booleans, three floats and an int. Accessors take the button from slot 1,
 * and setters read the value from slot 2 and return nothing. No New is registered, so Lua cannot
 * construct a button through this wrapper.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using LuaInterface;

public class TransitionButtonWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(TransitionButton), typeof(MonoBehaviour));
		L.RegFunction("OnPointerDown", OnPointerDown);
		L.RegFunction("OnPointerUp", OnPointerUp);
		// __eq is mapped to UnityEngine.Object equality instead of plain Lua identity; see
		// op_Equality.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("scaleSetting", get_scaleSetting, set_scaleSetting);
		L.RegVar("downScaleRate", get_downScaleRate, set_downScaleRate);
		L.RegVar("upScaleRate", get_upScaleRate, set_upScaleRate);
		L.RegVar("deltaTime", get_deltaTime, set_deltaTime);
		L.RegVar("soundSetting", get_soundSetting, set_soundSetting);
		L.RegVar("soundId", get_soundId, set_soundId);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerDown(IntPtr L)
	{
		try
		{
			// Slot 1 is the button and slot 2 the event data. Both are type-checked before the
			// handler runs, so a wrong type raises a Lua error instead of calling the handler.
			ToLua.CheckArgsCount(L, 2);
			TransitionButton obj = (TransitionButton)ToLua.CheckObject<TransitionButton>(L, 1);
			PointerEventData arg0 = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			obj.OnPointerDown(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnPointerUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			TransitionButton obj = (TransitionButton)ToLua.CheckObject<TransitionButton>(L, 1);
			PointerEventData arg0 = (PointerEventData)ToLua.CheckObject<PointerEventData>(L, 2);
			obj.OnPointerUp(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both operands go through the == overload of UnityEngine.Object, which also treats a
			// destroyed object as equal to null. An operand that is not a Unity object makes the
			// cast throw and lands in the catch.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scaleSetting(IntPtr L)
	{
		// o lives outside the try so the catch can report the button, or null, with a message that
		// names the field being read.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A value in slot 1 that is not a button throws InvalidCastException here, and a nil
			// throws on the field read; the catch reports both.
			TransitionButton obj = (TransitionButton)o;
			bool ret = obj.scaleSetting;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scaleSetting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_downScaleRate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			float ret = obj.downScaleRate;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index downScaleRate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_upScaleRate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			float ret = obj.upScaleRate;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index upScaleRate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_deltaTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			float ret = obj.deltaTime;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index deltaTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_soundSetting(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			bool ret = obj.soundSetting;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index soundSetting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_soundId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			int ret = obj.soundId;
			// soundId is pushed as a Lua integer, but set_soundId reads a general number and casts
			// it, so 3.7 is stored as 3.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index soundId on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_scaleSetting(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			// The check helper reads slot 2 before the assignment, so the field is written only
			// after a successful read.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.scaleSetting = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scaleSetting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_downScaleRate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			// The Lua number is narrowed to float, so 1/3 is stored as 0.333333343.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.downScaleRate = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index downScaleRate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_upScaleRate(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.upScaleRate = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index upScaleRate on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_deltaTime(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			// The wrapper does no range check, so zero or negative values are stored as given.
			obj.deltaTime = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index deltaTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_soundSetting(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.soundSetting = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index soundSetting on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_soundId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TransitionButton obj = (TransitionButton)o;
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.soundId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index soundId on a nil value");
		}
	}
}
