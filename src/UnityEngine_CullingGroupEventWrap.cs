/*
 * Wraps the CullingGroupEvent struct for Lua. Register binds a constructor, a tostring metamethod
 * and seven properties. Each property has a getter and a null setter, so Lua can read them but not
 * assign them. Every getter reads slot 1, unboxes it as the struct, reads one member and pushes it
 * as a Lua integer or boolean. Errors go through toluaL_exception.
 */
using System;
using LuaInterface;

public class UnityEngine_CullingGroupEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.CullingGroupEvent), null);
		L.RegFunction("New", _CreateUnityEngine_CullingGroupEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("index", get_index, null);
		L.RegVar("isVisible", get_isVisible, null);
		L.RegVar("wasVisible", get_wasVisible, null);
		L.RegVar("hasBecomeVisible", get_hasBecomeVisible, null);
		L.RegVar("hasBecomeInvisible", get_hasBecomeInvisible, null);
		L.RegVar("currentDistance", get_currentDistance, null);
		L.RegVar("previousDistance", get_previousDistance, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_CullingGroupEvent(IntPtr L)
	{
		// New reads nothing from the stack, so any arguments are ignored. It pushes
		// default(CullingGroupEvent) with PushValue because the type is a struct.
		ToLua.PushValue(L, new UnityEngine.CullingGroupEvent());
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_index(IntPtr L)
	{
		// o is declared outside the try so that the catch can pass whatever was read, possibly
		// null, to toluaL_exception together with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Unboxing a null o throws, and so does a boxed value of another type. Both cases land
			// in the catch below.
			UnityEngine.CullingGroupEvent obj = (UnityEngine.CullingGroupEvent)o;
			System.Int32 ret = obj.index;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index index on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isVisible(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroupEvent obj = (UnityEngine.CullingGroupEvent)o;
			System.Boolean ret = obj.isVisible;
			// Boolean members go out through lua_pushboolean, so Lua sees true or false rather
			// than 1 or 0.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isVisible on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_wasVisible(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroupEvent obj = (UnityEngine.CullingGroupEvent)o;
			System.Boolean ret = obj.wasVisible;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wasVisible on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasBecomeVisible(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroupEvent obj = (UnityEngine.CullingGroupEvent)o;
			System.Boolean ret = obj.hasBecomeVisible;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hasBecomeVisible on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_hasBecomeInvisible(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroupEvent obj = (UnityEngine.CullingGroupEvent)o;
			System.Boolean ret = obj.hasBecomeInvisible;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index hasBecomeInvisible on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_currentDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroupEvent obj = (UnityEngine.CullingGroupEvent)o;
			// The member is read as Int32 and pushed with lua_pushinteger, so Lua receives an
			// integer with no float conversion. The same holds for index and previousDistance.
			System.Int32 ret = obj.currentDistance;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index currentDistance on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_previousDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroupEvent obj = (UnityEngine.CullingGroupEvent)o;
			System.Int32 ret = obj.previousDistance;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index previousDistance on a nil value");
		}
	}
}
