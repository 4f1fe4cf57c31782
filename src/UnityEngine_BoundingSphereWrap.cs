/*
 * Binds the UnityEngine.BoundingSphere struct to Lua with a New constructor that picks an overload
 * by argument count, __tostring, and get/set accessors for position and radius. Accessors unbox
 * the struct from slot 1 into a local copy; setters change that copy and pass it to ToLua.SetBack.
 * Caught exceptions are passed to LuaDLL.toluaL_exception, whose result the callback returns.
 */
using System;
using LuaInterface;

public class UnityEngine_BoundingSphereWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.BoundingSphere), null);
		L.RegFunction("New", _CreateUnityEngine_BoundingSphere);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("position", get_position, set_position);
		L.RegVar("radius", get_radius, set_radius);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_BoundingSphere(IntPtr L)
	{
		try
		{
			// The argument count alone chooses the constructor: 1 takes a Vector4, 2 take a
			// Vector3 and a radius, 0 gives the default sphere, and any other count reaches the
			// luaL_throw below.
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				// With a single Vector4 argument the BoundingSphere(Vector4) constructor is used;
				// its components are not read here.
				UnityEngine.Vector4 arg0 = ToLua.ToVector4(L, 1);
				UnityEngine.BoundingSphere obj = new UnityEngine.BoundingSphere(arg0);
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 1);
				System.Single arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.BoundingSphere obj = new UnityEngine.BoundingSphere(arg0, arg1);
				LuaInterface.ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 0)
			{
				// A default BoundingSphere has position (0,0,0) and radius 0.
				LuaInterface.ToLua.PushValue(L, new UnityEngine.BoundingSphere());
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.BoundingSphere.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_position(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoundingSphere obj = (UnityEngine.BoundingSphere)o;
			UnityEngine.Vector3 ret = obj.position;
			// position is a Vector3 and goes through the ToLua.Push overload for vectors, unlike
			// radius, which is pushed as a plain number.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index position on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_radius(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoundingSphere obj = (UnityEngine.BoundingSphere)o;
			System.Single ret = obj.radius;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index radius on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_position(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoundingSphere obj = (UnityEngine.BoundingSphere)o;
			UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
			obj.position = arg0;
			// Until SetBack is called, the new position exists only in the local copy.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index position on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_radius(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoundingSphere obj = (UnityEngine.BoundingSphere)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.radius = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index radius on a nil value");
		}
	}
}
