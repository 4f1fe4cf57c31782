/*
 * Binds RadarChart, a Graphic, to Lua. The four method callbacks forward their checked arguments
 * to InitVectorNum, SetVectorPoint, SetValue and Refresh. The getter and setter pairs read or
 * replace vectorPoints, vertexes, values and customPoint. Each callback returns the count of
 * values it pushed, and toluaL_exception turns any exception into a Lua error.
 */
using System;
using LuaInterface;

public class RadarChartWrap
{
	/// <summary>
	/// Registers RadarChart as a Graphic subclass: its axis tips, values and the vertexes Refresh computes.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(RadarChart), typeof(UnityEngine.UI.Graphic));
		L.RegFunction("InitVectorNum", new LuaCSFunction(InitVectorNum));
		L.RegFunction("SetVectorPoint", new LuaCSFunction(SetVectorPoint));
		L.RegFunction("SetValue", new LuaCSFunction(SetValue));
		L.RegFunction("Refresh", new LuaCSFunction(Refresh));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("vectorPoints", new LuaCSFunction(get_vectorPoints), new LuaCSFunction(set_vectorPoints));
		L.RegVar("vertexes", new LuaCSFunction(get_vertexes), new LuaCSFunction(set_vertexes));
		L.RegVar("values", new LuaCSFunction(get_values), new LuaCSFunction(set_values));
		L.RegVar("customPoint", new LuaCSFunction(get_customPoint), new LuaCSFunction(set_customPoint));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int InitVectorNum(IntPtr L)
	{
		try
		{
			// The arguments are the chart and the count. The count is truncated toward zero when
			// cast to int, so 4 stays 4 and 3.6 becomes 3.
			ToLua.CheckArgsCount(L, 2);
			RadarChart obj = (RadarChart)ToLua.CheckObject<RadarChart>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.InitVectorNum(arg0);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetVectorPoint(IntPtr L)
	{
		try
		{
			// The order is chart, index, point; ToVector2 reads the point as a Lua Vector2.
			ToLua.CheckArgsCount(L, 3);
			RadarChart obj = (RadarChart)ToLua.CheckObject<RadarChart>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Vector2 arg1 = ToLua.ToVector2(L, 3);
			obj.SetVectorPoint(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetValue(IntPtr L)
	{
		try
		{
			// The index is truncated to int, and the value is narrowed from double to float.
			ToLua.CheckArgsCount(L, 3);
			RadarChart obj = (RadarChart)ToLua.CheckObject<RadarChart>(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			obj.SetValue(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Refresh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			RadarChart obj = (RadarChart)ToLua.CheckObject<RadarChart>(L, 1);
			// Refresh takes no arguments besides the chart itself.
			obj.Refresh();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject lets either side be nil, and Unity's overloaded == treats a destroyed chart
			// as equal to nil.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_vectorPoints(IntPtr L)
	{
		// obj stays outside the try so the catch can pass it along with the nil-index message.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			// The cast throws for a nil or for a value of another type, and either case lands in
			// the catch.
			UnityEngine.Vector2[] ret = ((RadarChart)obj).vectorPoints;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index vectorPoints on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_vertexes(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UnityEngine.Vector3[] ret = ((RadarChart)obj).vertexes;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index vertexes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_values(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float[] ret = ((RadarChart)obj).values;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index values on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_customPoint(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			bool ret = ((RadarChart)obj).customPoint;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index customPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_vectorPoints(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			RadarChart self = (RadarChart)obj;
			// CheckStructArray turns the Lua value at index 2 into a Vector2 array. The array is
			// assigned as it is, and nothing here calls Refresh.
			UnityEngine.Vector2[] arg0 = ToLua.CheckStructArray<UnityEngine.Vector2>(L, 2);
			self.vectorPoints = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index vectorPoints on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_vertexes(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			RadarChart self = (RadarChart)obj;
			// The same conversion is done for vertexes, this time as Vector3 values, again without
			// a call to Refresh.
			UnityEngine.Vector3[] arg0 = ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
			self.vertexes = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index vertexes on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_values(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			RadarChart self = (RadarChart)obj;
			// CheckNumberArray converts the Lua numbers at index 2 into a float array, which
			// replaces values.
			float[] arg0 = ToLua.CheckNumberArray<float>(L, 2);
			self.values = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index values on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_customPoint(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			RadarChart self = (RadarChart)obj;
			// luaL_checkboolean raises a Lua error unless argument 2 is a boolean.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			self.customPoint = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index customPoint on a nil value");
		}
	}
}
