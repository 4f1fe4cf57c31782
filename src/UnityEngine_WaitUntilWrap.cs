/*
 * Binds UnityEngine.WaitUntil for Lua with a one-argument New constructor and a read-only
 * keepWaiting property. The constructor converts the Lua argument into a Func<bool> predicate
 * before building the object.
 */
using System;
using LuaInterface;

public class UnityEngine_WaitUntilWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.WaitUntil), typeof(object), null);
		L.RegFunction("New", _CreateUnityEngine_WaitUntil);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("keepWaiting", get_keepWaiting, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_WaitUntil(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a single argument is valid; zero or several arguments raise the ctor error.
			if (count == 1)
			{
				// CheckDelegate converts slot 1 into the Func<bool> that the new WaitUntil stores.
				System.Func<System.Boolean> arg0 = (System.Func<System.Boolean>)ToLua.CheckDelegate<System.Func<System.Boolean>>(L, 1);
				UnityEngine.WaitUntil obj = new UnityEngine.WaitUntil(arg0);
				ToLua.PushSealed(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.WaitUntil.New");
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
			// A missing instance in slot 1 ends in the catch, which reports the keepWaiting
			// nil-index message.
			obj = ToLua.ToObject(L, 1);
			System.Boolean ret = ((UnityEngine.WaitUntil)obj).keepWaiting;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index keepWaiting on a nil value");
		}
	}
}
