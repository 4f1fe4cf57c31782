/*
 * Binds UnityEngine.WaitWhile for Lua in the same shape as the WaitUntil binding: a New
 * constructor taking one predicate and a read-only keepWaiting. Only the wrapped type and the
 * error texts differ.
 */
using System;
using LuaInterface;

public class UnityEngine_WaitWhileWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.WaitWhile), typeof(object), null);
		L.RegFunction("New", _CreateUnityEngine_WaitWhile);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("keepWaiting", get_keepWaiting, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_WaitWhile(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument count other than one leads to the ctor error instead of a new object.
			if (count == 1)
			{
				// The Lua argument in slot 1 is converted by CheckDelegate into the Func<bool> the
				// constructor needs.
				System.Func<System.Boolean> arg0 = (System.Func<System.Boolean>)ToLua.CheckDelegate<System.Func<System.Boolean>>(L, 1);
				UnityEngine.WaitWhile obj = new UnityEngine.WaitWhile(arg0);
				ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.WaitWhile.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keepWaiting(IntPtr L)
	{
		object obj = null;

		try
		{
			// The instance is read from slot 1; if the read or the cast fails, the catch receives
			// whatever was read.
			obj = ToLua.ToObject(L, 1);
			System.Boolean ret = ((UnityEngine.WaitWhile)obj).keepWaiting;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index keepWaiting on a nil value");
		}
	}
}
