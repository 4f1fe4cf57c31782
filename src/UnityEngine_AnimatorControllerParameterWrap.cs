/*
 * Binds AnimatorControllerParameter to Lua as a class deriving from System.Object. Register
 * declares the class table with Equals, GetHashCode, a New constructor, a __tostring metamethod
 * and five properties. nameHash has only a getter, while the other four have getters and setters.
 * Each callback reads the instance from stack slot 1, converts values between Lua and C#, and
 * returns how many results it pushed. Exceptions are caught and handed to toluaL_exception, whose
 * result is returned.
 */
using System;
using LuaInterface;

public class UnityEngine_AnimatorControllerParameterWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.AnimatorControllerParameter), typeof(System.Object));
		L.RegFunction("Equals", Equals);
		L.RegFunction("GetHashCode", GetHashCode);
		L.RegFunction("New", _CreateUnityEngine_AnimatorControllerParameter);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// A null setter makes nameHash read-only from Lua.
		L.RegVar("nameHash", get_nameHash, null);
		L.RegVar("type", get_type, set_type);
		L.RegVar("defaultFloat", get_defaultFloat, set_defaultFloat);
		L.RegVar("defaultInt", get_defaultInt, set_defaultInt);
		L.RegVar("defaultBool", get_defaultBool, set_defaultBool);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateUnityEngine_AnimatorControllerParameter(IntPtr L)
	{
		try 
		{
			// lua_gettop gives the number of arguments passed to New; only the zero-argument form
			// builds an object, and any argument leads to luaL_throw.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UnityEngine.AnimatorControllerParameter obj = new UnityEngine.AnimatorControllerParameter();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.AnimatorControllerParameter.New");
			}
		}
		catch(Exception e) 
		{ 
			return LuaDLL.toluaL_exception(L, e); 
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Equals(IntPtr L)
	{
		try
		{
			// Exactly two arguments are required: the instance and the value to compare.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)ToLua.CheckObject<UnityEngine.AnimatorControllerParameter>(L, 1);
			System.Object arg0 = ToLua.ToVarObject(L, 2);
			// A null instance counts as equal only to a null argument; otherwise the instance's
			// own Equals decides.
			bool o = obj==null ? arg0==null : obj.Equals(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetHashCode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)ToLua.CheckObject<UnityEngine.AnimatorControllerParameter>(L, 1);
			// The hash is pushed as a Lua integer.
			int o = obj.GetHashCode();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_nameHash(IntPtr L)
	{
		// o is declared before try so the catch can pass whatever was read from slot 1, possibly
		// null, to toluaL_exception along with the nil-index message.
		object o = null;
		try
		{
			// ToObject does no type check; an object of another type fails at the cast below, and
			// a null passes the cast but throws when the property is read, both landing in the
			// catch.
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			int ret = obj.nameHash;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nameHash on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			UnityEngine.AnimatorControllerParameterType ret = obj.type;
			LuaInterface.ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_defaultFloat(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			float ret = obj.defaultFloat;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultFloat on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_defaultInt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			int ret = obj.defaultInt;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultInt on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_defaultBool(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			bool ret = obj.defaultBool;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultBool on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			// CheckObject checks slot 2 against the enum type before the cast.
			UnityEngine.AnimatorControllerParameterType arg0 = (UnityEngine.AnimatorControllerParameterType)ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimatorControllerParameterType));
			obj.type = arg0;
			// Setters return 0 because they push nothing back to Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_defaultFloat(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			// luaL_checknumber raises a Lua error when slot 2 is not a number; the double is then
			// narrowed to float, keeping about seven significant digits.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.defaultFloat = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultFloat on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_defaultInt(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			// The number is truncated toward zero, so 3.7 stores 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.defaultInt = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultInt on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_defaultBool(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.AnimatorControllerParameter obj = (UnityEngine.AnimatorControllerParameter)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.defaultBool = arg0;
			return 0;
		}
		catch(Exception e)
		{
			// Setter failures reuse the same nil-index message as the matching getter.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultBool on a nil value");
		}
	}
}
