/*
 * Binds UnityEngine.EdgeCollider2D into Lua as a class under Collider2D. Register declares
 * methods, a zero-argument constructor, equality and string metamethods, and property accessor
 * pairs. Every callback receives the raw Lua state, pulls its arguments from stack slots, calls
 * the Unity member and pushes the result. Each callback wraps its work in try/catch and turns a
 * .NET exception into a Lua error through LuaDLL.toluaL_exception. Property callbacks expect the
 * collider in slot 1 and, for setters, the new value in slot 2.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class UnityEngine_EdgeCollider2DWrap
{
	public static void Register(LuaState L)
	{
		// Collider2D is given as the base type, which links this class's Lua table to the
		// Collider2D binding.
		L.BeginClass(typeof(EdgeCollider2D), typeof(Collider2D));
		L.RegFunction("Reset", Reset);
		L.RegFunction("GetPoints", GetPoints);
		L.RegFunction("SetPoints", SetPoints);
		L.RegFunction("New", _CreateUnityEngine_EdgeCollider2D);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("edgeRadius", get_edgeRadius, set_edgeRadius);
		// edgeCount and pointCount get null setters, so they are read-only from Lua; the other
		// properties register both a getter and a setter.
		L.RegVar("edgeCount", get_edgeCount, null);
		L.RegVar("pointCount", get_pointCount, null);
		L.RegVar("points", get_points, set_points);
		L.RegVar("useAdjacentStartPoint", get_useAdjacentStartPoint, set_useAdjacentStartPoint);
		L.RegVar("useAdjacentEndPoint", get_useAdjacentEndPoint, set_useAdjacentEndPoint);
		L.RegVar("adjacentStartPoint", get_adjacentStartPoint, set_adjacentStartPoint);
		L.RegVar("adjacentEndPoint", get_adjacentEndPoint, set_adjacentEndPoint);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_EdgeCollider2D(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments. Only a call with none is accepted, and any
			// other count raises a Lua error that names the constructor.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				EdgeCollider2D obj = new EdgeCollider2D();
				ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.EdgeCollider2D.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			// Exactly one argument, the collider itself, so Lua calls it as collider:Reset();
			// returning 0 leaves no results on the stack.
			ToLua.CheckArgsCount(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)ToLua.CheckObject(L, 1, typeof(EdgeCollider2D));
			obj.Reset();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPoints(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			EdgeCollider2D obj = (EdgeCollider2D)ToLua.CheckObject(L, 1, typeof(EdgeCollider2D));
			// The list must be a List<Vector2> object passed from C#, not a Lua table, because
			// CheckObject raises an error for other types. The int returned by GetPoints is pushed
			// as a Lua integer.
			List<Vector2> arg0 = (List<Vector2>)ToLua.CheckObject(L, 2, typeof(List<Vector2>));
			int o = obj.GetPoints(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPoints(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			EdgeCollider2D obj = (EdgeCollider2D)ToLua.CheckObject(L, 1, typeof(EdgeCollider2D));
			List<Vector2> arg0 = (List<Vector2>)ToLua.CheckObject(L, 2, typeof(List<Vector2>));
			// The bool result of SetPoints goes back to Lua as a boolean.
			bool o = obj.SetPoints(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject rather than CheckObject lets either operand be nil, which becomes null. The
			// comparison uses UnityEngine.Object's overloaded == operator instead of plain
			// reference equality, so a destroyed object compares equal to nil.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_edgeRadius(IntPtr L)
	{
		// Declared outside try so the catch block can pass the object to toluaL_exception along
		// with the nil-index message. It is still null if reading the receiver failed.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// A nil receiver casts to null, and the property access then throws, which the catch
			// reports; a receiver of another type fails the cast instead.
			EdgeCollider2D obj = (EdgeCollider2D)o;
			float ret = obj.edgeRadius;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index edgeRadius on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_edgeCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			int ret = obj.edgeCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index edgeCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_pointCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			int ret = obj.pointCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pointCount on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_points(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			// The collider's points array is read and pushed to Lua as an array value.
			Vector2[] ret = obj.points;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index points on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_useAdjacentStartPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			bool ret = obj.useAdjacentStartPoint;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useAdjacentStartPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_useAdjacentEndPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			bool ret = obj.useAdjacentEndPoint;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useAdjacentEndPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_adjacentStartPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			Vector2 ret = obj.adjacentStartPoint;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index adjacentStartPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_adjacentEndPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			Vector2 ret = obj.adjacentEndPoint;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index adjacentEndPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_edgeRadius(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			// luaL_checknumber raises a Lua error for a non-number. The double is narrowed to
			// float, so 0.1 is stored as the nearest float.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.edgeRadius = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index edgeRadius on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_points(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			// CheckStructArray converts the value in slot 2 into a Vector2[] before it is
			// assigned.
			Vector2[] arg0 = ToLua.CheckStructArray<Vector2>(L, 2);
			obj.points = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index points on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_useAdjacentStartPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.useAdjacentStartPoint = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useAdjacentStartPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_useAdjacentEndPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.useAdjacentEndPoint = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useAdjacentEndPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_adjacentStartPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			// ToVector2 reads slot 2 as a Vector2. Because Vector2 is a struct, the property
			// receives a copy.
			Vector2 arg0 = ToLua.ToVector2(L, 2);
			obj.adjacentStartPoint = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index adjacentStartPoint on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_adjacentEndPoint(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EdgeCollider2D obj = (EdgeCollider2D)o;
			// Works the same way as set_adjacentStartPoint, but for the end point.
			Vector2 arg0 = ToLua.ToVector2(L, 2);
			obj.adjacentEndPoint = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index adjacentEndPoint on a nil value");
		}
	}
}
