/*
 * Binds the UnityEngine.WebCamDevice struct for Lua as a class with no base type, a New that
 * yields a default device, and six read-only properties. Every getter reads slot 1 with ToObject,
 * casts it to the struct and reads one member. It then pushes that member as a Lua string,
 * boolean, enum or array. No setters are registered, so Lua code can read device fields but cannot
 * assign them.
 */
using System;
using LuaInterface;

public class UnityEngine_WebCamDeviceWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.WebCamDevice), null);
		L.RegFunction("New", _CreateUnityEngine_WebCamDevice);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("name", get_name, null);
		L.RegVar("isFrontFacing", get_isFrontFacing, null);
		L.RegVar("kind", get_kind, null);
		L.RegVar("depthCameraName", get_depthCameraName, null);
		L.RegVar("isAutoFocusPointSupported", get_isAutoFocusPointSupported, null);
		L.RegVar("availableResolutions", get_availableResolutions, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_WebCamDevice(IntPtr L)
	{
		// Arguments given to New are ignored; the result is a default-initialized struct, pushed
		// with PushValue.
		ToLua.PushValue(L, new UnityEngine.WebCamDevice());
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_name(IntPtr L)
	{
		// obj stays null until ToObject succeeds, so the catch can tell toluaL_exception what was
		// found when reporting the nil-index message.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// Casting a null object to a struct type throws, which sends a missing instance into
			// the catch.
			UnityEngine.WebCamDevice self = (UnityEngine.WebCamDevice)obj;
			System.String ret = self.name;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index name on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isFrontFacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.WebCamDevice self = (UnityEngine.WebCamDevice)obj;
			System.Boolean ret = self.isFrontFacing;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isFrontFacing on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_kind(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.WebCamDevice self = (UnityEngine.WebCamDevice)obj;
			UnityEngine.WebCamKind ret = self.kind;
			// WebCamKind is an enum, so it goes through the generic ToLua.Push overload rather
			// than a primitive push.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index kind on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_depthCameraName(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.WebCamDevice self = (UnityEngine.WebCamDevice)obj;
			System.String ret = self.depthCameraName;
			// Like name, the string is pushed with lua_pushstring.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index depthCameraName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isAutoFocusPointSupported(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.WebCamDevice self = (UnityEngine.WebCamDevice)obj;
			System.Boolean ret = self.isAutoFocusPointSupported;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index isAutoFocusPointSupported on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_availableResolutions(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.WebCamDevice self = (UnityEngine.WebCamDevice)obj;
			UnityEngine.Resolution[] ret = self.availableResolutions;
			// The whole Resolution array is handed to ToLua.Push in one call; how its elements
			// appear in Lua depends on that overload.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index availableResolutions on a nil value");
		}
	}
}
