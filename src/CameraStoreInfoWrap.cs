/*
 * Exposes CameraStoreInfo to Lua through tolua. Register declares the type as a MonoBehaviour
 * subclass and binds Lua's equality and tostring operators, plus eight read-write fields (two
 * strings, six floats), to the static callbacks below. Every getter takes the object from stack
 * index 1 and pushes one value. Every setter takes the object from index 1 and the new value from
 * index 2, and pushes nothing. Each callback returns the number of values it left for Lua, and any
 * exception is turned into a Lua error by toluaL_exception.
 */
using System;
using LuaInterface;

public class CameraStoreInfoWrap
{
	public static void Register(LuaState L)
	{
		// The second type names MonoBehaviour as the registered base class, so members registered
		// for it are reachable through this class in Lua.
		L.BeginClass(typeof(CameraStoreInfo), typeof(UnityEngine.MonoBehaviour));
		// Lua calls __eq for a == b between two userdata, so equality here follows op_Equality
		// below and not the identity of the Lua wrappers.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Each RegVar pairs a getter and a setter under one Lua field name; reads go to get_ and
		// assignments to set_.
		L.RegVar("s1", get_s1, set_s1);
		L.RegVar("s2", get_s2, set_s2);
		L.RegVar("f1", get_f1, set_f1);
		L.RegVar("f2", get_f2, set_f2);
		L.RegVar("f3", get_f3, set_f3);
		L.RegVar("f4", get_f4, set_f4);
		L.RegVar("f5", get_f5, set_f5);
		L.RegVar("f6", get_f6, set_f6);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both sides are cast to UnityEngine.Object so that Unity's overloaded == is used,
			// under which a destroyed object compares equal to null. A value that is not a
			// UnityEngine.Object makes the cast throw, and the catch reports that as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			// One boolean was pushed, so the count returned is 1.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_s1(IntPtr L)
	{
		// o is declared outside the try so that the catch can pass whatever was read to
		// toluaL_exception, together with the message used for a nil receiver.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// If the first argument is not a CameraStoreInfo, the cast throws InvalidCastException
			// and the catch turns it into a Lua error.
			CameraStoreInfo obj = (CameraStoreInfo)o;
			string ret = obj.s1;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index s1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_s2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			string ret = obj.s2;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index s2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_f1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float ret = obj.f1;
			// lua_pushnumber takes a double, so the float widens to it without loss.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_f2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float ret = obj.f2;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_f3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float ret = obj.f3;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_f4(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float ret = obj.f4;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f4 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_f5(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float ret = obj.f5;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f5 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_f6(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float ret = obj.f6;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f6 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_s1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			// The value sits at index 2, after the object at index 1, and CheckString validates it
			// before it is stored.
			string arg0 = ToLua.CheckString(L, 2);
			obj.s1 = arg0;
			// A setter gives Lua no results, so the count returned is 0.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index s1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_s2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.s2 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index s2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_f1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			// luaL_checknumber yields a double, which is narrowed to float here: 0.1 from Lua is
			// stored as about 0.100000001.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.f1 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_f2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.f2 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_f3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.f3 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_f4(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.f4 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f4 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_f5(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.f5 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f5 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_f6(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CameraStoreInfo obj = (CameraStoreInfo)o;
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.f6 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index f6 on a nil value");
		}
	}
}
