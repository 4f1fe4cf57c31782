/*
 * Exposes the static API of HeroEntityTopContainer to Lua, plus a zero-argument constructor and
 * tostring. Each callback first insists on an exact argument count, then reads arguments by
 * position from stack slot 1 upward, and calls the static method with them. It returns how many
 * results it pushed: 1 for Attach and ShowBaseInfomation, 0 for the rest. Numbers arrive as
 * doubles and are cast to int or float, and any exception becomes a Lua error instead of escaping
 * into native code.
 */
using System;
using LuaInterface;

public class HeroEntityTopContainerWrap
{
	/// <summary>
	/// Registers HeroEntityTopContainer, whose static functions drive the overhead display
	/// of each hero by the instance id Attach returns.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The static functions sit directly in the class table, so Lua must call them with a dot;
		// a colon call adds the class as an extra first argument and fails the count check.
		L.BeginClass(typeof(HeroEntityTopContainer), typeof(object));
		L.RegFunction("Attach", new LuaCSFunction(Attach));
		L.RegFunction("OnBindEntity", new LuaCSFunction(OnBindEntity));
		L.RegFunction("SetHpScale", new LuaCSFunction(SetHpScale));
		L.RegFunction("OnReset", new LuaCSFunction(OnReset));
		L.RegFunction("ShowBaseInfomation", new LuaCSFunction(ShowBaseInfomation));
		L.RegFunction("ShowInfoNode", new LuaCSFunction(ShowInfoNode));
		L.RegFunction("Clear", new LuaCSFunction(Clear));
		L.RegFunction("StarNodeRemove", new LuaCSFunction(StarNodeRemove));
		L.RegFunction("StarNodeReset", new LuaCSFunction(StarNodeReset));
		L.RegFunction("UpdateStar", new LuaCSFunction(UpdateStar));
		L.RegFunction("ChangeSameStarNum", new LuaCSFunction(ChangeSameStarNum));
		L.RegFunction("ClearAll", new LuaCSFunction(ClearAll));
		L.RegFunction("New", new LuaCSFunction(_CreateHeroEntityTopContainer));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateHeroEntityTopContainer(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument to New ends in the Lua error below rather than being ignored.
			if (count == 0)
			{
				HeroEntityTopContainer obj = new HeroEntityTopContainer();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: HeroEntityTopContainer.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Attach(IntPtr L)
	{
		try
		{
			// CheckArgsCount raises a Lua error unless exactly three values were passed; every
			// other function here applies the same rule with its own count.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			// Slot 2 is narrowed from double to float, while slot 3 is cast to int, which
			// truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			int o = HeroEntityTopContainer.Attach(arg0, arg1, arg2);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnBindEntity(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// A fractional value such as 3.5 is truncated to 3 rather than rejected, and this
			// holds for every int argument in this class.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			HeroEntityTopContainer.OnBindEntity(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int SetHpScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			// These three float arguments keep their fractional parts, unlike the int in slot 1.
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			HeroEntityTopContainer.SetHpScale(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int OnReset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			HeroEntityTopContainer.OnReset(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowBaseInfomation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			// Attach and this call are the only two that hand a value back to Lua; here it is the
			// CSLeanBase object, hence the 1 returned.
			CSLeanBase o = HeroEntityTopContainer.ShowBaseInfomation(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ShowInfoNode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckTransform raises a Lua error for a value of another type; this is the only call
			// here that is given a Transform rather than an int or GameObject.
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			HeroEntityTopContainer.ShowInfoNode(arg0);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clear(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			HeroEntityTopContainer.Clear(arg0);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StarNodeRemove(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			HeroEntityTopContainer.StarNodeRemove(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int StarNodeReset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			HeroEntityTopContainer.StarNodeReset(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UpdateStar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			HeroEntityTopContainer.UpdateStar(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ChangeSameStarNum(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			HeroEntityTopContainer.ChangeSameStarNum(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int ClearAll(IntPtr L)
	{
		try
		{
			// No arguments are allowed, and even an explicit nil counts as one and fails the
			// check.
			ToLua.CheckArgsCount(L, 0);
			HeroEntityTopContainer.ClearAll();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}
}
