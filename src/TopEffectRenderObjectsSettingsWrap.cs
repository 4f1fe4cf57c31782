/*
 * Binds TopEffectRenderObjectsSettings to Lua so scripts can create an instance and read or write
 * its seven fields as properties: an event, a layer mask, a material, three floats and a boolean.
 * Register maps each Lua name to a getter and setter pair. Every accessor takes the instance from
 * stack slot 1 and casts it, and each setter also reads the new value from slot 2. Getters push
 * one value and return 1, setters push nothing and return 0, and a failure in any accessor becomes
 * a Lua error that names the field.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using LuaInterface;

public class TopEffectRenderObjectsSettingsWrap
{
	public static void Register(LuaState L)
	{
		// Registration must stay between BeginClass and EndClass, and the string names are the
		// keys scripts index by, so renaming one means scripts using the old name no longer find
		// it.
		L.BeginClass(typeof(TopEffectRenderObjectsSettings), typeof(System.Object));
		L.RegFunction("New", _CreateTopEffectRenderObjectsSettings);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Event", get_Event, set_Event);
		L.RegVar("LayerMask", get_LayerMask, set_LayerMask);
		L.RegVar("AlphaMat", get_AlphaMat, set_AlphaMat);
		L.RegVar("scaleAlpha", get_scaleAlpha, set_scaleAlpha);
		L.RegVar("useDepth", get_useDepth, set_useDepth);
		L.RegVar("alpha", get_alpha, set_alpha);
		L.RegVar("screenScale", get_screenScale, set_screenScale);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTopEffectRenderObjectsSettings(System.IntPtr L)
	{
		try
		{
			// The argument count decides the overload, and only zero arguments is accepted, so New
			// with any argument raises the ctor error instead of ignoring the extras.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				TopEffectRenderObjectsSettings obj = new TopEffectRenderObjectsSettings();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: TopEffectRenderObjectsSettings.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Event(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever was read from slot 1,
		// possibly null, along with the message for this field.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// Another type in slot 1 makes this explicit cast throw InvalidCastException, and a
			// null makes the field read below throw NullReferenceException; both end in the catch.
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			var ret = obj.Event;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Event on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_LayerMask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			LayerMask ret = obj.LayerMask;
			// LayerMask uses its own push and read helpers, PushLayerMask here and ToLayerMask in
			// the setter, instead of the generic Push.
			ToLua.PushLayerMask(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LayerMask on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AlphaMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			Material ret = obj.AlphaMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AlphaMat on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_scaleAlpha(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			float ret = obj.scaleAlpha;
			// The float widens to a Lua number exactly, but the setters narrow it back with a
			// float cast, so a Lua value of 0.1 is stored as 0.100000001490116.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scaleAlpha on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_useDepth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			bool ret = obj.useDepth;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useDepth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_alpha(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			float ret = obj.alpha;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index alpha on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_screenScale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			float ret = obj.screenScale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index screenScale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Event(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			// The enum is read as a boxed object checked against RenderPassEvent and then unboxed
			// by the cast.
			RenderPassEvent arg0 = (RenderPassEvent)ToLua.CheckObject(L, 2, typeof(RenderPassEvent));
			obj.Event = arg0;
			// Setters return 0 because they leave no results on the Lua stack.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Event on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_LayerMask(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			LayerMask arg0 = ToLua.ToLayerMask(L, 2);
			obj.LayerMask = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index LayerMask on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_AlphaMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			// CheckMaterial validates slot 2 as a Material before the field is replaced, so a bad
			// value leaves the old material in place.
			Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.AlphaMat = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index AlphaMat on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_scaleAlpha(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.scaleAlpha = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scaleAlpha on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_useDepth(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.useDepth = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useDepth on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_alpha(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.alpha = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index alpha on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_screenScale(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderObjectsSettings obj = (TopEffectRenderObjectsSettings)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.screenScale = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index screenScale on a nil value");
		}
	}
}
