/*
 * Binds the plain data class DepthFogData into Lua, registered with System.Object as its base.
 * Register maps a zero-argument New constructor, tostring, and a getter and setter pair for each
 * of ten fields. Getters read self from slot 1 and push one value; setters read self from slot 1
 * and the new value from slot 2 and push nothing. Every accessor keeps the object in a variable
 * declared before its try, so the catch can report a nil self with a field-specific message.
 */
using LuaInterface;
using System;
using Object = UnityEngine.Object;

public class DepthFogDataWrap
{
	public static void Register(LuaState L)
	{
		// The base type given here is the one Lua inherits lookups from.
		L.BeginClass(typeof(DepthFogData), typeof(System.Object), null);
		// Only New and tostring are registered as functions; there is no __eq, so Lua compares
		// these objects by reference.
		L.RegFunction("New", new LuaCSFunction(_CreateDepthFogData));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("isFog", new LuaCSFunction(get_isFog), new LuaCSFunction(set_isFog));
		L.RegVar("fogColor", new LuaCSFunction(get_fogColor), new LuaCSFunction(set_fogColor));
		L.RegVar("fogDensity", new LuaCSFunction(get_fogDensity), new LuaCSFunction(set_fogDensity));
		L.RegVar("fogUnderStart", new LuaCSFunction(get_fogUnderStart), new LuaCSFunction(set_fogUnderStart));
		L.RegVar("fogTopEnd", new LuaCSFunction(get_fogTopEnd), new LuaCSFunction(set_fogTopEnd));
		L.RegVar("worldPosScale", new LuaCSFunction(get_worldPosScale), new LuaCSFunction(set_worldPosScale));
		L.RegVar("NoiseSpeedX", new LuaCSFunction(get_NoiseSpeedX), new LuaCSFunction(set_NoiseSpeedX));
		L.RegVar("NoiseSpeedY", new LuaCSFunction(get_NoiseSpeedY), new LuaCSFunction(set_NoiseSpeedY));
		L.RegVar("HeightNoiseScale", new LuaCSFunction(get_HeightNoiseScale), new LuaCSFunction(set_HeightNoiseScale));
		L.RegVar("keyImage", new LuaCSFunction(get_keyImage), new LuaCSFunction(set_keyImage));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateDepthFogData(IntPtr L)
	{
		try
		{
			// lua_gettop returns the argument count, which selects the constructor overload.
			int count = LuaDLL.lua_gettop(L);

			// Only the empty overload exists: New() builds an object, while New(x) with any
			// argument raises the ctor error below.
			if (count == 0)
			{
				DepthFogData obj = new DepthFogData();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: DepthFogData.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_isFog(IntPtr L)
	{
		// Declared outside the try so the catch can read it.
		object o = null;
		try
		{
			// ToObject returns null for a nil self instead of raising, so the failure surfaces
			// when the field is read.
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.Boolean ret = obj.isFog;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFog on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fogColor(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			UnityEngine.Color ret = obj.fogColor;
			// Color is pushed through ToLua.Push rather than a raw Lua call, since it is a struct,
			// not a Lua primitive.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogColor on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fogDensity(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.Single ret = obj.fogDensity;
			// float widens to double without loss on the Lua side.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogDensity on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fogUnderStart(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.Single ret = obj.fogUnderStart;
			// Same pattern as fogDensity: read the float field, push it as a Lua number, return 1.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogUnderStart on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fogTopEnd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.Single ret = obj.fogTopEnd;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogTopEnd on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_worldPosScale(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.Single ret = obj.worldPosScale;
			// Returns 1 because exactly one value is pushed.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index worldPosScale on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NoiseSpeedX(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.Single ret = obj.NoiseSpeedX;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NoiseSpeedX on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_NoiseSpeedY(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.Single ret = obj.NoiseSpeedY;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NoiseSpeedY on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_HeightNoiseScale(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.Single ret = obj.HeightNoiseScale;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HeightNoiseScale on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_keyImage(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			System.String ret = obj.keyImage;
			// The string is copied into a Lua string.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_isFog(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// Slot 2 must be a boolean; luaL_checkboolean raises otherwise.
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isFog = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isFog on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fogColor(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// ToColor converts the Lua color in slot 2 to a UnityEngine.Color.
			UnityEngine.Color arg0 = ToLua.ToColor(L, 2);
			obj.fogColor = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogColor on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fogDensity(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// Slot 2 must be a number; the double is narrowed to float, so 0.1 is stored as the
			// nearest float.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fogDensity = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogDensity on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fogUnderStart(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// Each float setter repeats this check-and-narrow step before storing the value.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fogUnderStart = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogUnderStart on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fogTopEnd(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// Stores the narrowed float into fogTopEnd.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.fogTopEnd = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index fogTopEnd on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_worldPosScale(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// Setter for worldPosScale; same check and narrowing as the other float fields.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.worldPosScale = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index worldPosScale on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NoiseSpeedX(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// A non-number here raises a Lua error before the field changes.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.NoiseSpeedX = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NoiseSpeedX on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_NoiseSpeedY(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// Stores the narrowed float into NoiseSpeedY.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.NoiseSpeedY = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index NoiseSpeedY on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_HeightNoiseScale(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// Stores the narrowed float into HeightNoiseScale.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.HeightNoiseScale = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index HeightNoiseScale on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_keyImage(IntPtr L)
	{
		// Declared outside the try for the same nil-self reporting as the other accessors.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			DepthFogData obj = (DepthFogData)o;
			// CheckString rejects a slot 2 value that is not a string.
			System.String arg0 = ToLua.CheckString(L, 2);
			// The field takes the new string only after the check passes.
			obj.keyImage = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Zero results on success; a thrown exception is reported here as a keyImage nil-index
			// error.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyImage on a nil value");
		}
	}
} 
