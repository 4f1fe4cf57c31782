/// <summary>
/// Exposes Unity's PlatformEffector2D to Lua through ToLua, registered with Effector2D as its base
/// class. Register binds a constructor, equality and tostring metamethods, and seven read-write
/// properties: four flags and three float values. Every getter pulls the effector from stack slot
/// 1, reads one property and pushes it as a single result; every setter pulls the effector from
/// slot 1 and the value from slot 2, assigns it and returns no results. Each callback catches
/// managed exceptions and passes them to toluaL_exception, and the property callbacks also pass the
/// receiver and a nil-index message.
/// </summary>
public class UnityEngine_PlatformEffector2DWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// The registrations that follow are bracketed by BeginClass and EndClass; Effector2D is
		// named as the base type.
		L.BeginClass(typeof(UnityEngine.PlatformEffector2D), typeof(UnityEngine.Effector2D));
		L.RegFunction("New", _CreateUnityEngine_PlatformEffector2D);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Every RegVar binds one Lua field to a getter and setter pair; the four flags travel as
		// Lua booleans and the three arcs and offset travel as Lua numbers.
		L.RegVar("useOneWay", get_useOneWay, set_useOneWay);
		L.RegVar("useOneWayGrouping", get_useOneWayGrouping, set_useOneWayGrouping);
		L.RegVar("useSideFriction", get_useSideFriction, set_useSideFriction);
		L.RegVar("useSideBounce", get_useSideBounce, set_useSideBounce);
		L.RegVar("surfaceArc", get_surfaceArc, set_surfaceArc);
		L.RegVar("sideArc", get_sideArc, set_sideArc);
		L.RegVar("rotationalOffset", get_rotationalOffset, set_rotationalOffset);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateUnityEngine_PlatformEffector2D(System.IntPtr L)
	{
		try
		{
			// Only the empty call New() is accepted; New(x) or any other count with arguments goes
			// to luaL_throw, whose return value is then returned.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				// The component is made with its parameterless constructor and pushed as the only
				// result.
				UnityEngine.PlatformEffector2D obj = new UnityEngine.PlatformEffector2D();
				LuaInterface.ToLua.Push(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.PlatformEffector2D.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int op_Equality(System.IntPtr L)
	{
		try
		{
			// Two operands are required; fewer or more fail in CheckArgsCount and reach the catch.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Both sides are cast to UnityEngine.Object, so the comparison below uses Unity's
			// overloaded == and a non-Object operand throws InvalidCastException.
			UnityEngine.Object arg0 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_useOneWay(System.IntPtr L)
	{
		// o stays outside the try so the catch can report whatever slot 1 held, which for the nil
		// case goes with the message naming useOneWay.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// A null from slot 1 passes the cast and then throws NullReferenceException on the
			// property read; an object of another type throws InvalidCastException right here.
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			bool ret = obj.useOneWay;
			// The bool is pushed as a Lua boolean, and the single pushed value matches the
			// returned count of 1.
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index useOneWay on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_useOneWayGrouping(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			bool ret = obj.useOneWayGrouping;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index useOneWayGrouping on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_useSideFriction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			bool ret = obj.useSideFriction;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index useSideFriction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_useSideBounce(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			bool ret = obj.useSideBounce;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index useSideBounce on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_surfaceArc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			// surfaceArc is a float; lua_pushnumber widens it to a double, so Lua sees the exact
			// stored value.
			float ret = obj.surfaceArc;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index surfaceArc on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_sideArc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			float ret = obj.sideArc;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index sideArc on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int get_rotationalOffset(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			float ret = obj.rotationalOffset;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotationalOffset on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_useOneWay(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			// luaL_checkboolean requires slot 2 to hold a boolean, so the receiver's flag only
			// changes when that value is read successfully.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.useOneWay = arg0;
			// Returning 0 tells Lua the assignment produced no values.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index useOneWay on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_useOneWayGrouping(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.useOneWayGrouping = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index useOneWayGrouping on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_useSideFriction(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.useSideFriction = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index useSideFriction on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_useSideBounce(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.useSideBounce = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index useSideBounce on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_surfaceArc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			// The Lua number in slot 2 is a double and is narrowed to float before assignment, so
			// 180.3 is stored as the nearest float, about 180.300003.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.surfaceArc = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index surfaceArc on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_sideArc(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.sideArc = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index sideArc on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int set_rotationalOffset(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.PlatformEffector2D obj = (UnityEngine.PlatformEffector2D)o;
			// Same narrowing as the other float setters: a whole number such as 90 converts
			// exactly, while fractions are rounded to the nearest float.
			float arg0 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.rotationalOffset = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// Any failure in reading the receiver, checking the value or assigning it ends here
			// with the same property-specific message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index rotationalOffset on a nil value");
		}
	}
}
