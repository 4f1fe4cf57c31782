/*
 * Exposes LHorizontalScrollRect to Lua as a subclass of LScrollRect that adds only an equality
 * metamethod and string conversion.
 */
using System;
using LuaInterface;

public class LHorizontalScrollRectWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(LHorizontalScrollRect), typeof(UnityEngine.UI.LScrollRect), null);
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(LuaInterface.ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object o = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
			// nil, not just by reference.
			bool o_ret = obj == o;
			LuaDLL.lua_pushboolean(L, o_ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
