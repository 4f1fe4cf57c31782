/*
 * Exposes ElteVex.FlyText.FlyTextSetting to Lua through tolua. Register builds a Lua class table
 * whose New, __tostring and five fields map onto the static callbacks below. Every callback
 * follows one pattern: read the receiver from stack slot 1, check the new value in slot 2 for
 * setters, touch one field, and return how many values it pushed (1 for getters and New, 0 for
 * setters). Any C# exception is caught and turned into a Lua error by toluaL_exception, so none
 * crosses the native boundary.
 */
using System;
using LuaInterface;

public class ElteVex_FlyText_FlyTextSettingWrap
{
	/// <summary>
	/// Registers ElteVex.FlyText.FlyTextSetting, the curves and spacing of one fly text style.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call must come between BeginClass and EndClass, which open
		// and close this class's Lua table.
		L.BeginClass(typeof(ElteVex.FlyText.FlyTextSetting), typeof(object));
		L.RegFunction("New", new LuaCSFunction(_CreateElteVex_FlyText_FlyTextSetting));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, so both setting.moveCurve and
		// setting.moveCurve = curve in Lua route to the matching static method.
		L.RegVar("moveCurve", new LuaCSFunction(get_moveCurve), new LuaCSFunction(set_moveCurve));
		L.RegVar("scaleCurve", new LuaCSFunction(get_scaleCurve), new LuaCSFunction(set_scaleCurve));
		L.RegVar("alphaCurve", new LuaCSFunction(get_alphaCurve), new LuaCSFunction(set_alphaCurve));
		L.RegVar("characterSpacing", new LuaCSFunction(get_characterSpacing), new LuaCSFunction(set_characterSpacing));
		L.RegVar("follow", new LuaCSFunction(get_follow), new LuaCSFunction(set_follow));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateElteVex_FlyText_FlyTextSetting(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values on the Lua stack, here the argument count.
			// Only a call with none, such as FlyTextSetting.New(), builds an object;
			// FlyTextSetting:New() passes the class table, counts 1 and reaches the throw.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				ElteVex.FlyText.FlyTextSetting obj = new ElteVex.FlyText.FlyTextSetting();
				ToLua.PushObject(L, obj);
				return 1;
			}

			// Any argument count other than zero ends here with a Lua error naming the
			// constructor.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: ElteVex.FlyText.FlyTextSetting.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_moveCurve(IntPtr L)
	{
		// obj is declared before the try so the catch can hand it to toluaL_exception, which uses
		// it with the nil-index message to report access on a nil or invalid receiver.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// The cast throws InvalidCastException when slot 1 holds another type, and reading the
			// field throws NullReferenceException when it is null; both land in the catch.
			UnityEngine.AnimationCurve ret = ((ElteVex.FlyText.FlyTextSetting)obj).moveCurve;
			// PushSealed fits because AnimationCurve is a sealed class, so the declared type is
			// also the runtime type.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index moveCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_scaleCurve(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// The scaleCurve and alphaCurve getters repeat the moveCurve getter step for step,
			// differing only in the field and the name in the error text.
			UnityEngine.AnimationCurve ret = ((ElteVex.FlyText.FlyTextSetting)obj).scaleCurve;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index scaleCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_alphaCurve(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.AnimationCurve ret = ((ElteVex.FlyText.FlyTextSetting)obj).alphaCurve;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index alphaCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_characterSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// characterSpacing is an int, so it goes back as a Lua integer rather than a float
			// number.
			int ret = ((ElteVex.FlyText.FlyTextSetting)obj).characterSpacing;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index characterSpacing on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_follow(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((ElteVex.FlyText.FlyTextSetting)obj).follow;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index follow on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_moveCurve(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ElteVex.FlyText.FlyTextSetting self = (ElteVex.FlyText.FlyTextSetting)obj;
			// CheckObject checks slot 2 against AnimationCurve before anything is assigned, so a
			// rejected argument leaves moveCurve as it was.
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			self.moveCurve = arg0;
			// Setters leave no values on the Lua stack, so they return 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index moveCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_scaleCurve(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ElteVex.FlyText.FlyTextSetting self = (ElteVex.FlyText.FlyTextSetting)obj;
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			self.scaleCurve = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index scaleCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_alphaCurve(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ElteVex.FlyText.FlyTextSetting self = (ElteVex.FlyText.FlyTextSetting)obj;
			UnityEngine.AnimationCurve arg0 = (UnityEngine.AnimationCurve)ToLua.CheckObject<UnityEngine.AnimationCurve>(L, 2);
			self.alphaCurve = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index alphaCurve on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_characterSpacing(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ElteVex.FlyText.FlyTextSetting self = (ElteVex.FlyText.FlyTextSetting)obj;
			// luaL_checknumber yields a double, and the cast to int truncates toward zero: 2.9
			// becomes 2 and -2.9 becomes -2, so a fractional spacing from Lua loses its fraction.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			self.characterSpacing = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index characterSpacing on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_follow(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			ElteVex.FlyText.FlyTextSetting self = (ElteVex.FlyText.FlyTextSetting)obj;
			// luaL_checkboolean requires a Lua boolean in slot 2 instead of reading any value as
			// truthy.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.follow = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index follow on a nil value");
		}
	}
}
