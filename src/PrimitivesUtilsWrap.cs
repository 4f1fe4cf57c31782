/*
 * Binds PrimitivesUtils to Lua: a New that takes no arguments, and ConverVector3, which takes one
 * number and returns three integers.
 */
using System;
using LuaInterface;

public class PrimitivesUtilsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(PrimitivesUtils), typeof(System.Object));
		L.RegFunction("ConverVector3", ConverVector3);
		L.RegFunction("New", _CreatePrimitivesUtils);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreatePrimitivesUtils(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				PrimitivesUtils obj = new PrimitivesUtils();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: PrimitivesUtils.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ConverVector3(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// The Lua number arrives as a double and is then cast to long. Integers beyond 2^53 in
			// size may already be rounded before the cast.
			long arg0 = (long)LuaDLL.luaL_checknumber(L, 1);
			int arg1;
			int arg2;
			int arg3;
			PrimitivesUtils.ConverVector3(arg0, out arg1, out arg2, out arg3);
			LuaDLL.lua_pushinteger(L, arg1);
			LuaDLL.lua_pushinteger(L, arg2);
			LuaDLL.lua_pushinteger(L, arg3);
			// The three out values come back to Lua as three results, in the order arg1, arg2,
			// arg3.
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
