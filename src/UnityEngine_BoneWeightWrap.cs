/*
 * Binds the UnityEngine.BoneWeight struct to Lua as a class with a New constructor, GetHashCode,
 * Equals, an __eq metamethod, __tostring, and get/set accessors for four weights and four bone
 * indices. Every accessor reads the struct from stack slot 1 as a boxed object and unboxes it into
 * a local copy. Getters push one field, while setters change the copy and hand it to ToLua.SetBack
 * for slot 1. Exceptions inside a callback are caught and passed to LuaDLL.toluaL_exception, whose
 * result the callback returns.
 */
using System;
using LuaInterface;

public class UnityEngine_BoneWeightWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.BoneWeight), null);
		L.RegFunction("GetHashCode", GetHashCode);
		L.RegFunction("Equals", Equals);
		// New reads nothing from the Lua stack, so any arguments are ignored and a
		// default-initialised BoneWeight is produced.
		L.RegFunction("New", _CreateUnityEngine_BoneWeight);
		// __eq is the Lua equality metamethod, so a == b between two BoneWeight values from Lua
		// goes through op_Equality.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("weight0", get_weight0, set_weight0);
		L.RegVar("weight1", get_weight1, set_weight1);
		L.RegVar("weight2", get_weight2, set_weight2);
		L.RegVar("weight3", get_weight3, set_weight3);
		L.RegVar("boneIndex0", get_boneIndex0, set_boneIndex0);
		L.RegVar("boneIndex1", get_boneIndex1, set_boneIndex1);
		L.RegVar("boneIndex2", get_boneIndex2, set_boneIndex2);
		L.RegVar("boneIndex3", get_boneIndex3, set_boneIndex3);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_BoneWeight(IntPtr L)
	{
		// PushValue is used because BoneWeight is a struct; the fresh value has all weights 0 and
		// all bone indices 0.
		LuaInterface.ToLua.PushValue(L, new UnityEngine.BoneWeight());
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetHashCode(IntPtr L)
	{
		try
		{
			// Exactly one argument, the receiver, is required; any other count raises an error
			// before the hash is computed.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.BoneWeight));
			var o = obj.GetHashCode();
			LuaDLL.lua_pushinteger(L, o);
			// SetBack is called with the unchanged copy, matching the pattern of the other methods
			// that read the receiver with CheckObject.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Equals(IntPtr L)
	{
		try
		{
			// Only a two-value stack (receiver plus one argument) is accepted; any other count
			// falls through to the luaL_throw below.
			int count = LuaDLL.lua_gettop(L);

			// The BoneWeight-typed branch is tested first so a BoneWeight argument reaches the
			// Equals(BoneWeight) overload; the object branch then takes anything else that
			// CheckTypes<object> accepts.
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.BoneWeight>(L, 2))
			{
				UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.BoneWeight));
				UnityEngine.BoneWeight arg0 = StackTraits<UnityEngine.BoneWeight>.To(L, 2);
				var o = obj.Equals(arg0);
				LuaDLL.lua_pushboolean(L, o);
				LuaInterface.ToLua.SetBack(L, 1, obj);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<object>(L, 2))
			{
				UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.BoneWeight));
				// ToVarObject hands the argument over as a plain object, so this call resolves to
				// Equals(object).
				System.Object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
				var o = obj.Equals(arg0);
				LuaDLL.lua_pushboolean(L, o);
				LuaInterface.ToLua.SetBack(L, 1, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.BoneWeight.Equals");
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Both operands are read with StackTraits<BoneWeight>.To; nothing is written back
			// since == does not modify either value.
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.BoneWeight arg0 = StackTraits<UnityEngine.BoneWeight>.To(L, 1);
			UnityEngine.BoneWeight arg1 = StackTraits<UnityEngine.BoneWeight>.To(L, 2);
			var o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_weight0(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it on; it stays null if ToObject
		// throws, and if ToObject returns null the unboxing cast below throws
		// NullReferenceException, so the catch receives null together with the nil-index message.
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Single ret = obj.weight0;
			// The float is pushed as a Lua number; weight1 to weight3 below follow the same steps.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weight0 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_weight1(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Single ret = obj.weight1;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weight1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_weight2(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Single ret = obj.weight2;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weight2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_weight3(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Single ret = obj.weight3;
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weight3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_boneIndex0(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Int32 ret = obj.boneIndex0;
			// Bone indices are pushed as Lua integers rather than numbers, unlike the weights.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index boneIndex0 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_boneIndex1(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Int32 ret = obj.boneIndex1;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index boneIndex1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_boneIndex2(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Int32 ret = obj.boneIndex2;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index boneIndex2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_boneIndex3(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Int32 ret = obj.boneIndex3;
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index boneIndex3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_weight0(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			// luaL_checknumber raises a Lua error if argument 2 is not a number; the result is
			// narrowed from double to float, so precision beyond single precision is lost.
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.weight0 = arg0;
			// obj is an unboxed copy, so the assignment above only changes the local; the modified
			// copy has to be handed to SetBack for slot 1.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			// Setters return 0 because they leave no results for Lua.
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weight0 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_weight1(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.weight1 = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weight1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_weight2(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.weight2 = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weight2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_weight3(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Single arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.weight3 = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index weight3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_boneIndex0(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			// The double-to-int cast truncates toward zero, so setting boneIndex0 to 2.7 stores 2
			// and -0.5 stores 0.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.boneIndex0 = arg0;
			// As with the weight setters, the changed index lives only in the local copy until it
			// is passed to SetBack.
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index boneIndex0 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_boneIndex1(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.boneIndex1 = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index boneIndex1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_boneIndex2(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.boneIndex2 = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index boneIndex2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_boneIndex3(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			UnityEngine.BoneWeight obj = (UnityEngine.BoneWeight)o;
			// Same conversion as boneIndex0: a value of 3.99 becomes index 3.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.boneIndex3 = arg0;
			LuaInterface.ToLua.SetBack(L, 1, obj);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index boneIndex3 on a nil value");
		}
	}
}
