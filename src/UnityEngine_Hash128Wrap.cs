/*
 * Exposes UnityEngine.Hash128 to Lua. Register builds the class table, binding each callback under
 * a Lua name, including the __eq and __tostring metamethods and a read-only isValid. Each callback
 * reads its arguments from the Lua stack starting at index 1, which holds self for instance
 * methods. It then calls the matching Hash128 member, pushes one result and returns 1 as the count
 * of Lua return values. An unsupported argument shape raises a Lua error through luaL_throw, and a
 * thrown .NET exception is turned into one by toluaL_exception.
 */
using System;
using LuaInterface;

public class UnityEngine_Hash128Wrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that it
		// lands in this type's table.
		L.BeginClass(typeof(UnityEngine.Hash128), null, null);
		L.RegFunction("CompareTo", CompareTo);
		L.RegFunction("ToString", ToString);
		L.RegFunction("Parse", Parse);
		L.RegFunction("Equals", Equals);
		L.RegFunction("GetHashCode", GetHashCode);
		L.RegFunction("New", _CreateUnityEngine_Hash128);
		// Binding op_Equality to __eq lets Lua's == operator compare two Hash128 values by
		// content.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Passing null as the setter makes isValid read-only from Lua.
		L.RegVar("isValid", get_isValid, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_Hash128(IntPtr L)
	{
		try
		{
			// The argument count picks the constructor. Two numbers give the 64-bit halves, four
			// give 32-bit parts, and none gives the default all-zero value; one or three arguments
			// raise an error.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				// luaL_checknumber returns a double, and doubles hold integers exactly only up to
				// 2^53, so larger 64-bit halves arrive rounded before the cast.
				UInt64 arg0 = (System.UInt64)LuaDLL.luaL_checknumber(L, 1);
				UInt64 arg1 = (System.UInt64)LuaDLL.luaL_checknumber(L, 2);
				UnityEngine.Hash128 obj = new UnityEngine.Hash128(arg0, arg1);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 4)
			{
				System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 1);
				System.UInt32 arg1 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
				System.UInt32 arg2 = (System.UInt32)LuaDLL.luaL_checknumber(L, 3);
				System.UInt32 arg3 = (System.UInt32)LuaDLL.luaL_checknumber(L, 4);
				UnityEngine.Hash128 obj = new UnityEngine.Hash128(arg0, arg1, arg2, arg3);
				ToLua.PushValue(L, obj);
				return 1;
			}
			else if (count == 0)
			{
				UnityEngine.Hash128 obj = new UnityEngine.Hash128();
				ToLua.PushValue(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.Hash128.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CompareTo(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The Hash128 check comes first, so a Hash128 argument goes to the strongly typed
			// CompareTo overload, and any other value falls through to the object overload.
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Hash128>(L, 2))
			{
				UnityEngine.Hash128 obj = (UnityEngine.Hash128)ToLua.CheckObject(L, 1, typeof(UnityEngine.Hash128));
				UnityEngine.Hash128 arg0 = StackTraits<UnityEngine.Hash128>.To(L, 2);
				System.Int32 o = obj.CompareTo(arg0);
				// Lua receives the signed comparison result as an integer: negative, zero or
				// positive.
				LuaDLL.lua_pushinteger(L, o);
				ToLua.SetBack(L, 1, obj);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.Object>(L, 2))
			{
				UnityEngine.Hash128 obj = (UnityEngine.Hash128)ToLua.CheckObject(L, 1, typeof(UnityEngine.Hash128));
				System.Object arg0 = ToLua.ToVarObject(L, 2);
				System.Int32 o = obj.CompareTo(arg0);
				LuaDLL.lua_pushinteger(L, o);
				ToLua.SetBack(L, 1, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Hash128.CompareTo");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ToString(IntPtr L)
	{
		try
		{
			// Exactly one argument, the receiver, is accepted; any other count is rejected before
			// the cast.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Hash128 obj = (UnityEngine.Hash128)ToLua.CheckObject(L, 1, typeof(UnityEngine.Hash128));
			string o = obj.ToString();
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Parse(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Parse accepts only a Lua string, and any error thrown while parsing reaches the
			// catch below.
			System.String arg0 = ToLua.CheckString(L, 1);
			UnityEngine.Hash128 o = UnityEngine.Hash128.Parse(arg0);
			ToLua.PushValue(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Equals(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// This branch order mirrors CompareTo: a Hash128 argument selects the typed Equals,
			// and other values select Equals(object).
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Hash128>(L, 2))
			{
				UnityEngine.Hash128 obj = (UnityEngine.Hash128)ToLua.CheckObject(L, 1, typeof(UnityEngine.Hash128));
				UnityEngine.Hash128 arg0 = StackTraits<UnityEngine.Hash128>.To(L, 2);
				System.Boolean o = obj.Equals(arg0);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.SetBack(L, 1, obj);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<System.Object>(L, 2))
			{
				UnityEngine.Hash128 obj = (UnityEngine.Hash128)ToLua.CheckObject(L, 1, typeof(UnityEngine.Hash128));
				System.Object arg0 = ToLua.ToVarObject(L, 2);
				System.Boolean o = obj.Equals(arg0);
				LuaDLL.lua_pushboolean(L, o);
				ToLua.SetBack(L, 1, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.Hash128.Equals");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetHashCode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Hash128 obj = (UnityEngine.Hash128)ToLua.CheckObject(L, 1, typeof(UnityEngine.Hash128));
			System.Int32 o = obj.GetHashCode();
			LuaDLL.lua_pushinteger(L, o);
			ToLua.SetBack(L, 1, obj);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Lua passes both operands of == to __eq, so exactly two arguments are required and
			// both are converted to Hash128.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Hash128 arg0 = StackTraits<UnityEngine.Hash128>.To(L, 1);
			UnityEngine.Hash128 arg1 = StackTraits<UnityEngine.Hash128>.To(L, 2);
			System.Boolean o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isValid(IntPtr L)
	{
		// o is declared outside the try so the handler can pass it along and report an indexing
		// attempt on nil.
		object o = null;

		try
		{
			// No type check happens here, so a non-Hash128 receiver fails at the cast and is
			// reported by the catch.
			o = ToLua.ToObject(L, 1);
			UnityEngine.Hash128 obj = (UnityEngine.Hash128)o;
			System.Boolean ret = obj.isValid;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isValid on a nil value");
		}
	}
}
