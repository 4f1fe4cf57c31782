/*
 * Exposes InputFieldSubmit to Lua as a MonoBehaviour subclass with Unity equality, string
 * conversion and a read-only onSubmit property.
 */
using System;
using LuaInterface;

public partial class InputFieldSubmitWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(InputFieldSubmit), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// No setter is passed, so Lua can fetch the StringUnityEvent but cannot assign a different
		// one.
		L.RegVar("onSubmit", get_onSubmit, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object o1 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object o2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            bool o = o1 == o2;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_onSubmit(System.IntPtr L)
	{
		object o = null;
		try
		{
			// ToObject does no type check; a wrong type fails at the cast below and a nil target
			// at the field read, and both land in the catch.
			o = ToLua.ToObject(L, 1);
			InputFieldSubmit obj = (InputFieldSubmit)o;
            StringUnityEvent ret = obj.onSubmit;
            ToLua.PushObject(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onSubmit on a nil value");
		}
	}
}
