/*
 * Binds LightingRendererData to Lua with a zero-argument New and getter/setter pairs for a
 * Renderer, a lightmap index, a Vector4 scale-offset, four image-key strings and a shader name.
 * Register maps each Lua field name to its pair of callbacks. Each getter reads the instance from
 * slot 1 and pushes one value. Each setter reads slot 2 as the value, assigns it and returns 0
 * because it leaves nothing on the stack. Failures go to toluaL_exception together with the object
 * taken from slot 1 and a message naming the field.
 */
using System;
using LuaInterface;

public class LightingRendererDataWrap
{
	/// <summary>
	/// Each of the eight RegVar entries has both a getter and a setter, so every field is readable
	/// and writable from Lua; a field left out here is not reachable from scripts.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LightingRendererData), typeof(System.Object), null);
		L.RegFunction("New", new LuaCSFunction(_CreateLightingRendererData));
		L.RegFunction("__tostring", new LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.RegVar("renderer", new LuaCSFunction(get_renderer), new LuaCSFunction(set_renderer));
		L.RegVar("lightmapIndex", new LuaCSFunction(get_lightmapIndex), new LuaCSFunction(set_lightmapIndex));
		L.RegVar("lightmapScaleOffset", new LuaCSFunction(get_lightmapScaleOffset), new LuaCSFunction(set_lightmapScaleOffset));
		L.RegVar("keyImage", new LuaCSFunction(get_keyImage), new LuaCSFunction(set_keyImage));
		L.RegVar("keyImage1", new LuaCSFunction(get_keyImage1), new LuaCSFunction(set_keyImage1));
		L.RegVar("keyImage2", new LuaCSFunction(get_keyImage2), new LuaCSFunction(set_keyImage2));
		L.RegVar("keyImage3", new LuaCSFunction(get_keyImage3), new LuaCSFunction(set_keyImage3));
		L.RegVar("shaderName", new LuaCSFunction(get_shaderName), new LuaCSFunction(set_shaderName));
		L.EndClass();
	}

	/// <summary>
	/// Counts arguments with lua_gettop: New() pushes a fresh instance and returns 1, while New
	/// with any argument ends in luaL_throw.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLightingRendererData(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				LightingRendererData obj = new LightingRendererData();
				ToLua.PushObject(L, obj);
				return 1;
			}
		
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: LightingRendererData.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// With a nil self, obj is null and the field read throws NullReferenceException, so the catch
	/// runs with o still null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_renderer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			UnityEngine.Renderer ret = obj.renderer;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index renderer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightmapIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			// lightmapIndex reaches Lua as an integer, so a value such as -1 is passed through
			// unchanged.
			int ret = obj.lightmapIndex;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightmapIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_lightmapScaleOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			// Vector4 is a struct, so Lua gets a copy; the stored lightmapScaleOffset changes only
			// when a value is written back through set_lightmapScaleOffset.
			UnityEngine.Vector4 ret = obj.lightmapScaleOffset;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightmapScaleOffset on a nil value");
		}
	}

	/// <summary>
	/// keyImage, keyImage1, keyImage2, keyImage3 and shaderName all have this same getter shape:
	/// read one string field, push it with lua_pushstring and return 1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyImage(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			string ret = obj.keyImage;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyImage1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			string ret = obj.keyImage1;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage1 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyImage2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			string ret = obj.keyImage2;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage2 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyImage3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			string ret = obj.keyImage3;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage3 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_shaderName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			string ret = obj.shaderName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shaderName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_renderer(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			// The generic CheckObject reads slot 2 as a Renderer, and the field is assigned only
			// after that call returns.
			UnityEngine.Renderer arg0 = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 2);
			obj.renderer = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index renderer on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightmapIndex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			// Truncates toward zero, so 3.7 stores 3 and -0.5 stores 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.lightmapIndex = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightmapIndex on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_lightmapScaleOffset(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			// ToVector4 reads slot 2 into a Vector4 value, so the field holds a copy and later
			// edits to the Lua value do not reach it.
			UnityEngine.Vector4 arg0 = ToLua.ToVector4(L, 2);
			obj.lightmapScaleOffset = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightmapScaleOffset on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyImage(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			// Every string setter reads slot 2 with CheckString and assigns only after it returns,
			// so a failed check leaves the old key in place.
			string arg0 = ToLua.CheckString(L, 2);
			obj.keyImage = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyImage1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.keyImage1 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage1 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyImage2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.keyImage2 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage2 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyImage3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			// keyImage3 uses the same check-then-assign order as keyImage, and each of the four
			// keys is stored independently.
			string arg0 = ToLua.CheckString(L, 2);
			obj.keyImage3 = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage3 on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_shaderName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			LightingRendererData obj = (LightingRendererData)o;
			// shaderName is stored as given; nothing here looks up the name or checks that a
			// matching shader exists.
			string arg0 = ToLua.CheckString(L, 2);
			obj.shaderName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shaderName on a nil value");
		}
	}
}
