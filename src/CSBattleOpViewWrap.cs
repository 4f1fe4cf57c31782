/*
 * Lets Lua scripts construct CSBattleOpView and call its static methods. Register fills a Lua
 * class table with one callback per method. Each callback checks the Lua stack's argument count,
 * converts the arguments, forwards them to the C# method and returns how many results it pushed
 * back. Any exception thrown on the C# side is caught and turned into a Lua error instead of
 * escaping into the native caller.
 */
using System;
using LuaInterface;

public class CSBattleOpViewWrap
{
	public static void Register(LuaState L)
	{
		// Every RegFunction call must sit between BeginClass and EndClass so that it lands in this
		// class's table.
		L.BeginClass(typeof(CSBattleOpView), typeof(System.Object));
		L.RegFunction("CreateChangeSpAnim", CreateChangeSpAnim);
		L.RegFunction("RemoveChangeSpAnim", RemoveChangeSpAnim);
		L.RegFunction("SaveSpText", SaveSpText);
		L.RegFunction("ShowSpTextAnim", ShowSpTextAnim);
		L.RegFunction("RemoveSpTextAnim", RemoveSpTextAnim);
		L.RegFunction("New", _CreateCSBattleOpView);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateCSBattleOpView(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New takes no arguments; passing any raises a Lua error rather than being ignored.
			if (count == 0)
			{
				CSBattleOpView obj = new CSBattleOpView();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: CSBattleOpView.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateChangeSpAnim(IntPtr L)
	{
		try
		{
			// The method is static, so Lua must call it with a dot; a colon call adds the table as
			// an extra argument and fails this count of 3.
			ToLua.CheckArgsCount(L, 3);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			CSBattleOpView.CreateChangeSpAnim(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveChangeSpAnim(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CSBattleOpView.RemoveChangeSpAnim();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SaveSpText(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
			CSBattleOpView.SaveSpText(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowSpTextAnim(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CSBattleOpView.ShowSpTextAnim();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveSpTextAnim(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CSBattleOpView.RemoveSpTextAnim();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
