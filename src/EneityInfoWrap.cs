/*
 * Maps the EneityInfo component's eight string fields onto Lua properties and gives Lua an
 * equality test based on Unity's object comparison. Getters read the component from slot 1 and
 * push one string; setters read it from slot 1, take a checked string from slot 2 and assign it.
 * Because the base type is MonoBehaviour and no New is registered, Lua can only work with
 * instances that already exist and were handed to it.
 */
using System;
using LuaInterface;

public class EneityInfoWrap
{
	public static void Register(LuaState L)
	{
		// Naming MonoBehaviour as the base links this class table to the registered MonoBehaviour
		// one, so inherited members resolve through it.
		L.BeginClass(typeof(EneityInfo), typeof(UnityEngine.MonoBehaviour));
		// __eq routes Lua's == between two of these handles into op_Equality below, so Lua gets
		// Unity's comparison rules.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("mainTex", get_mainTex, set_mainTex);
		L.RegVar("rimTex", get_rimTex, set_rimTex);
		L.RegVar("shadowTex", get_shadowTex, set_shadowTex);
		L.RegVar("emissionTex", get_emissionTex, set_emissionTex);
		L.RegVar("maskTex", get_maskTex, set_maskTex);
		L.RegVar("exInfo1", get_exInfo1, set_exInfo1);
		L.RegVar("exInfo2", get_exInfo2, set_exInfo2);
		L.RegVar("exInfo3", get_exInfo3, set_exInfo3);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			// Both operands must be present. Lua only calls __eq when both sides are userdata, so
			// a comparison with nil never reaches this method.
			ToLua.CheckArgsCount(L, 2);
			// A value in either slot that is not a UnityEngine.Object fails the cast and is
			// reported through the catch.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == applies because both values are typed as UnityEngine.Object. A
			// component destroyed on the native side counts as null, so two destroyed components
			// compare equal, while two live handles are equal only when they refer to the same
			// object.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mainTex(IntPtr L)
	{
		// o stays null if nothing is read from slot 1, and the catch passes it to toluaL_exception
		// so a missing receiver can be reported with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string ret = obj.mainTex;
			// The value reaches Lua as an immutable Lua string rather than a link to the field, so
			// later changes must go through set_mainTex.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_rimTex(IntPtr L)
	{
		object o = null;

		try
		{
			// The getters from rimTex to exInfo3 repeat get_mainTex step for step, differing only
			// in the field read and the name in the error text.
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string ret = obj.rimTex;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rimTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_shadowTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string ret = obj.shadowTex;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_emissionTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string ret = obj.emissionTex;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index emissionTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_maskTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string ret = obj.maskTex;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maskTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_exInfo1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string ret = obj.exInfo1;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_exInfo2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string ret = obj.exInfo2;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_exInfo3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string ret = obj.exInfo3;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo3 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mainTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			// CheckString checks slot 2 before the assignment, so a rejected argument leaves
			// mainTex as it was.
			string arg0 = ToLua.CheckString(L, 2);
			obj.mainTex = arg0;
			// A setter pushes nothing, so it tells Lua there are 0 results.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_rimTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			// Each setter below follows set_mainTex exactly: receiver from slot 1, checked string
			// from slot 2, one field assignment.
			string arg0 = ToLua.CheckString(L, 2);
			obj.rimTex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index rimTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_shadowTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.shadowTex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_emissionTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.emissionTex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index emissionTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_maskTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.maskTex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index maskTex on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_exInfo1(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			// exInfo1 to exInfo3 are plain string fields like the texture ones, and nothing here
			// gives them any further meaning or checks their content.
			obj.exInfo1 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo1 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_exInfo2(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			obj.exInfo2 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo2 on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_exInfo3(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EneityInfo obj = (EneityInfo)o;
			string arg0 = ToLua.CheckString(L, 2);
			// This is the last of the eight setters, and like the others it returns 0 after
			// storing the checked string.
			obj.exInfo3 = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index exInfo3 on a nil value");
		}
	}
}
