/*
 * Exposes UnityEngine.CompositeCollider2D to Lua through the LuaInterface (tolua) layer. Register
 * binds Lua-side names to the static callbacks below. Each callback reads its receiver from stack
 * slot 1 and its arguments from the later slots, calls the matching Unity member and pushes any
 * result back. Each returns the number of values it pushed: 0 for setters and void calls, 1
 * otherwise. Every callback body sits in a try block whose catch hands the exception to
 * LuaDLL.toluaL_exception and returns its result, so no exception propagates out of a callback.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class UnityEngine_CompositeCollider2DWrap
{
	/// <summary>
	/// Registration runs between BeginClass and EndClass, with Collider2D named as the base type.
	/// Each property gets a getter and setter pair, while pathCount and pointCount pass null as the
	/// setter, so they are read-only from Lua.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.CompositeCollider2D), typeof(UnityEngine.Collider2D));
		L.RegFunction("GenerateGeometry", GenerateGeometry);
		L.RegFunction("GetPathPointCount", GetPathPointCount);
		L.RegFunction("GetPath", GetPath);
		L.RegFunction("New", _CreateUnityEngine_CompositeCollider2D);
		// __eq is the Lua metamethod behind ==, so comparing two of these objects in Lua goes
		// through op_Equality below.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("geometryType", get_geometryType, set_geometryType);
		L.RegVar("generationType", get_generationType, set_generationType);
		L.RegVar("useDelaunayMesh", get_useDelaunayMesh, set_useDelaunayMesh);
		L.RegVar("vertexDistance", get_vertexDistance, set_vertexDistance);
		L.RegVar("edgeRadius", get_edgeRadius, set_edgeRadius);
		L.RegVar("offsetDistance", get_offsetDistance, set_offsetDistance);
		L.RegVar("pathCount", get_pathCount, null);
		L.RegVar("pointCount", get_pointCount, null);
		L.EndClass();
	}

	/// <summary>
	/// Backs Lua's New(). Only the zero-argument form is accepted; any other argument count raises
	/// a Lua error through luaL_throw and constructs nothing. PushSealed pushes the new object, and
	/// the returned 1 tells Lua one value is on the stack.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_CompositeCollider2D(IntPtr L)
	{
		try
		{
			// lua_gettop is the number of values on the stack, which is the number of arguments
			// New was called with.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UnityEngine.CompositeCollider2D obj = new UnityEngine.CompositeCollider2D();
				ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.CompositeCollider2D.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckArgsCount(L, 1) allows only the receiver, and CheckObject rejects a slot 1 that does
	/// not hold a CompositeCollider2D. Nothing is pushed, hence the 0.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GenerateGeometry(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)ToLua.CheckObject(L, 1, typeof(UnityEngine.CompositeCollider2D));
			obj.GenerateGeometry();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPathPointCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)ToLua.CheckObject(L, 1, typeof(UnityEngine.CompositeCollider2D));
			// Lua numbers arrive as double, and the cast truncates toward zero, so a path index of
			// 2.9 becomes 2 and -0.5 becomes 0.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int o = obj.GetPathPointCount(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Chooses an overload by the type in slot 3. The count of 3 includes the receiver in slot 1
	/// and the path index in slot 2. A Vector2 array is tested first, then a List&lt;Vector2&gt;;
	/// any other type or argument count ends in luaL_throw. Both branches push the int returned by
	/// CompositeCollider2D.GetPath.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPath(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes<UnityEngine.Vector2[]>(L, 3))
			{
				UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)ToLua.CheckObject(L, 1, typeof(UnityEngine.CompositeCollider2D));
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Vector2[] arg1 = ToLua.ToStructArray<UnityEngine.Vector2>(L, 3);
				int o = obj.GetPath(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && TypeChecker.CheckTypes<List<UnityEngine.Vector2>>(L, 3))
			{
				UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)ToLua.CheckObject(L, 1, typeof(UnityEngine.CompositeCollider2D));
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
				// The list branch uses the object already held in slot 3 as-is, and the CheckTypes
				// test on the line above guards this cast.
				List<UnityEngine.Vector2> arg1 = (List<UnityEngine.Vector2>)ToLua.ToObject(L, 3);
				int o = obj.GetPath(arg0, arg1);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.CompositeCollider2D.GetPath");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both slots are read with ToObject and cast to UnityEngine.Object, so the comparison uses
	/// UnityEngine.Object's overloaded == operator. A value in either slot that is not a
	/// UnityEngine.Object makes the cast throw, and the catch reports it as a Lua error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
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

	/// <summary>
	/// Getters read slot 1 with ToObject and cast it without a type check. A nil receiver makes the
	/// property access throw NullReferenceException, and a wrong type makes the cast throw
	/// InvalidCastException; both land in the catch. o is declared before the try so the catch can
	/// pass whatever was read, possibly null, to toluaL_exception along with a nil-index message.
	/// The getters that follow use the same pattern.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_geometryType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			UnityEngine.CompositeCollider2D.GeometryType ret = obj.geometryType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index geometryType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_generationType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			UnityEngine.CompositeCollider2D.GenerationType ret = obj.generationType;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index generationType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_useDelaunayMesh(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			bool ret = obj.useDelaunayMesh;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useDelaunayMesh on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_vertexDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			float ret = obj.vertexDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vertexDistance on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_edgeRadius(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			float ret = obj.edgeRadius;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index edgeRadius on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_offsetDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			float ret = obj.offsetDistance;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index offsetDistance on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_pathCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			// pathCount is pushed with lua_pushinteger, so Lua receives an integer rather than a
			// float.
			int ret = obj.pathCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pathCount on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_pointCount(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			int ret = obj.pointCount;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pointCount on a nil value");
		}
	}

	/// <summary>
	/// Setters read the receiver from slot 1 the same unchecked way as the getters. The new value
	/// in slot 2 is checked, here by CheckObject against the GeometryType enum. The assignment runs
	/// only after both reads succeed, so a rejected value leaves the property unchanged.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_geometryType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			UnityEngine.CompositeCollider2D.GeometryType arg0 = (UnityEngine.CompositeCollider2D.GeometryType)ToLua.CheckObject(L, 2, typeof(UnityEngine.CompositeCollider2D.GeometryType));
			obj.geometryType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index geometryType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_generationType(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			UnityEngine.CompositeCollider2D.GenerationType arg0 = (UnityEngine.CompositeCollider2D.GenerationType)ToLua.CheckObject(L, 2, typeof(UnityEngine.CompositeCollider2D.GenerationType));
			obj.generationType = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index generationType on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_useDelaunayMesh(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.useDelaunayMesh = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index useDelaunayMesh on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_vertexDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			// The Lua double is narrowed to float, so any precision beyond a float's roughly seven
			// significant digits is dropped before vertexDistance is set.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.vertexDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index vertexDistance on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_edgeRadius(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.edgeRadius = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index edgeRadius on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_offsetDistance(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CompositeCollider2D obj = (UnityEngine.CompositeCollider2D)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.offsetDistance = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index offsetDistance on a nil value");
		}
	}
}
