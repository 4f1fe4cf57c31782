/*
 * Exposes class T to Lua. Register adds a New that takes no arguments, a TI18N function that takes
 * one string and returns the string that T.TI18N gives back, and tostring support. Each callback
 * catches C# exceptions and hands them to toluaL_exception so they surface as Lua errors.
 */
using System;
using UnityEngine;
using LuaInterface;

public class TWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(T), typeof(System.Object));
		L.RegFunction("TI18N", TI18N);
		L.RegFunction("New", _CreateT);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateT(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments builds an instance, so T.New(x) fails with the ctor
			// message.
			if (count == 0)
			{
				T obj = new T();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: T.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TI18N(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			string o = T.TI18N(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
