/*
 * Exposes UnityEngine.LightmapData to Lua through ToLua: Register builds a Lua class whose New
 * creates an instance and whose three texture fields map to getter and setter callbacks. Each
 * callback works on the Lua stack. It reads the instance from slot 1 and, for setters, the new
 * Texture2D from slot 2, then returns how many values it pushed. Any exception is turned into a
 * Lua error instead of escaping the callback.
 */
using System;
using LuaInterface;
using Object = UnityEngine.Object;

public class UnityEngine_LightmapDataWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass, because each
		// one adds to the class being built.
		L.BeginClass(typeof(UnityEngine.LightmapData), typeof(System.Object));
		L.RegFunction("New", _CreateUnityEngine_LightmapData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("lightmapColor", get_lightmapColor, set_lightmapColor);
		L.RegVar("lightmapDir", get_lightmapDir, set_lightmapDir);
		L.RegVar("shadowMask", get_shadowMask, set_shadowMask);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_LightmapData(IntPtr L)
	{
		try
		{
			// lua_gettop gives the argument count. Only the no-argument form is supported, so
			// New(x) raises the ctor error instead of ignoring x.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UnityEngine.LightmapData obj = new UnityEngine.LightmapData();
				ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.LightmapData.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightmapColor(IntPtr L)
	{
		// Declared outside the try so the catch can pass whatever was read from slot 1 to
		// toluaL_exception along with the nil-index message. It is still null if ToObject itself
		// threw.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.LightmapData obj = (UnityEngine.LightmapData)o;
			UnityEngine.Texture2D ret = obj.lightmapColor;
			// Returning 1 tells Lua that one value, the texture, was pushed.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightmapColor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightmapDir(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.LightmapData obj = (UnityEngine.LightmapData)o;
			UnityEngine.Texture2D ret = obj.lightmapDir;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightmapDir on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shadowMask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.LightmapData obj = (UnityEngine.LightmapData)o;
			UnityEngine.Texture2D ret = obj.shadowMask;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowMask on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightmapColor(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.LightmapData obj = (UnityEngine.LightmapData)o;
			// CheckObject validates that slot 2 holds a Texture2D before the cast. A wrong type
			// throws and lands in the catch below.
			UnityEngine.Texture2D arg1 = (UnityEngine.Texture2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Texture2D));
			obj.lightmapColor = arg1;
			// A setter pushes nothing, so it reports zero results.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightmapColor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightmapDir(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.LightmapData obj = (UnityEngine.LightmapData)o;
			UnityEngine.Texture2D arg1 = (UnityEngine.Texture2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Texture2D));
			obj.lightmapDir = arg1;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightmapDir on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shadowMask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.LightmapData obj = (UnityEngine.LightmapData)o;
			UnityEngine.Texture2D arg1 = (UnityEngine.Texture2D)ToLua.CheckObject(L, 2, typeof(UnityEngine.Texture2D));
			obj.shadowMask = arg1;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowMask on a nil value");
		}
	}
}
