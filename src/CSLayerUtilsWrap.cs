/*
 * Binds a zero-argument constructor and the three static methods of CSLayerUtils into Lua.
 * Arguments are read from the Lua stack as numbers and forwarded. Only TranslateLayer pushes a
 * result back, and each callback turns a thrown exception into a Lua error.
 */
using System;
using LuaInterface;

public class CSLayerUtilsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(CSLayerUtils), typeof(System.Object));
		L.RegFunction("ClearMatchLayers", ClearMatchLayers);
		L.RegFunction("SetMatchLayers", SetMatchLayers);
		L.RegFunction("TranslateLayer", TranslateLayer);
		L.RegFunction("New", _CreateCSLayerUtils);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCSLayerUtils(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				CSLayerUtils obj = new CSLayerUtils();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CSLayerUtils.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearMatchLayers(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CSLayerUtils.ClearMatchLayers();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetMatchLayers(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber returns a double and the cast truncates toward zero, so 3.8 becomes
			// 3 and -3.8 becomes -3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			CSLayerUtils.SetMatchLayers(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TranslateLayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// Both arguments are truncated the same way as in SetMatchLayers.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int o = CSLayerUtils.TranslateLayer(arg0, arg1);
			// The int result is pushed as a Lua integer, and returning 1 tells Lua that one value
			// is on the stack.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
