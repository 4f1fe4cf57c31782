/*
 * Binds LightingMapData to Lua with a zero-argument New and getter/setter pairs for an integer
 * index, two Texture2D fields and two string fields. Each callback takes the instance from stack
 * slot 1, then reads or assigns one field and pushes any result. Exceptions go to toluaL_exception
 * with a message naming the field.
 */
using System;
using LuaInterface;

public class LightingMapDataWrap
{
	/// <summary>
	/// Each RegVar links a Lua field name to its get_ and set_ callbacks, so renaming a field here
	/// changes the name Lua scripts must use.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LightingMapData), typeof(System.Object), null);
		L.RegFunction("New", new LuaCSFunction(_CreateLightingMapData));
		L.RegFunction("__tostring", new LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("originIndex", new LuaCSFunction(get_originIndex), new LuaCSFunction(set_originIndex));
		L.RegVar("lightMapFar", new LuaCSFunction(get_lightMapFar), new LuaCSFunction(set_lightMapFar));
		L.RegVar("lightMapNear", new LuaCSFunction(get_lightMapNear), new LuaCSFunction(set_lightMapNear));
		L.RegVar("keyFar", new LuaCSFunction(get_keyFar), new LuaCSFunction(set_keyFar));
		L.RegVar("keyNear", new LuaCSFunction(get_keyNear), new LuaCSFunction(set_keyNear));
		L.EndClass();
	}

	/// <summary>
	/// Any argument, such as New(0), falls through to luaL_throw; the catch handles only exceptions
	/// raised by the constructor or the push.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLightingMapData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LightingMapData obj = new LightingMapData();
				ToLua.PushObject(L, obj);
				return 1;
			}
		
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LightingMapData.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_originIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			int ret = obj.originIndex;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index originIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightMapFar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			UnityEngine.Texture2D ret = obj.lightMapFar;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapFar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightMapNear(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			UnityEngine.Texture2D ret = obj.lightMapNear;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapNear on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyFar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			string ret = obj.keyFar;
			// A null keyFar is passed straight to lua_pushstring; the getter does not substitute
			// any other value.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyFar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyNear(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			string ret = obj.keyNear;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyNear on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_originIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			// The Lua number is truncated toward zero, not rounded, so 2.9 stores 2 and -1.5
			// stores -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.originIndex = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index originIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightMapFar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			// Slot 2 is checked as a Texture2D and cast before the assignment, so the field
			// changes only after both succeed.
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Texture2D));
			obj.lightMapFar = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapFar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightMapNear(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			UnityEngine.Texture2D arg0 = (UnityEngine.Texture2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Texture2D));
			obj.lightMapNear = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapNear on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyFar(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			// If CheckString fails, keyFar keeps its old value because the assignment is never
			// reached.
			string arg0 = ToLua.CheckString(L, 2);
			obj.keyFar = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyFar on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyNear(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingMapData obj = (LightingMapData)o;
			// keyNear uses the same check-then-assign order as keyFar, and the two keys are set
			// independently of each other.
			string arg0 = ToLua.CheckString(L, 2);
			obj.keyNear = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyNear on a nil value");
		}
	}
}
