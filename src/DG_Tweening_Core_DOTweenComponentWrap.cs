/*
 * Binds DOTweenComponent, a MonoBehaviour subclass, into Lua. Register declares the class with its
 * base type, then maps two instance methods, the equality and tostring metamethods, and the
 * inspectorUpdater property to the static callbacks below. Each callback reads its arguments from
 * the Lua stack, calls the C# member and returns how many results it pushed. An exception becomes
 * a Lua error through toluaL_exception instead of crossing back into native code.
 */
using LuaInterface;
using System;
using Object = UnityEngine.Object;

public class DG_Tweening_Core_DOTweenComponentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(DG.Tweening.Core.DOTweenComponent), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("OnApplicationPause", new LuaCSFunction(OnApplicationPause));
		L.RegFunction("SetCapacity", new LuaCSFunction(SetCapacity));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("inspectorUpdater", new LuaCSFunction(get_inspectorUpdater), new LuaCSFunction(set_inspectorUpdater));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks this static method as callable from native Lua code under ahead-of-time
	/// compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnApplicationPause(IntPtr L)
	{
		try
		{
		    // The count includes self, so two means the instance plus the bool.
		    ToLua.CheckArgsCount(L, 2);
		    DG.Tweening.Core.DOTweenComponent obj = (DG.Tweening.Core.DOTweenComponent)ToLua.CheckObject<DG.Tweening.Core.DOTweenComponent>(L, 1);
		    System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
		    obj.OnApplicationPause(arg0);
		    return 0;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCapacity(IntPtr L)
	{
		try
		{
		    ToLua.CheckArgsCount(L, 3);
		    DG.Tweening.Core.DOTweenComponent obj = (DG.Tweening.Core.DOTweenComponent)ToLua.CheckObject<DG.Tweening.Core.DOTweenComponent>(L, 1);
		    // luaL_checknumber raises a Lua error on a non-number; the cast truncates, so 3.7
		    // becomes 3.
		    System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
		    System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
		    DG.Tweening.IDOTweenInit o = obj.SetCapacity(arg0, arg1);
			// The returned IDOTweenInit is pushed as the single result, hence return 1.
			ToLua.PushObject(L, o);
		    return 1;
		}
		catch(System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			// ToObject is used rather than a checked read, so either side may be nil; the
			// comparison then goes through UnityEngine.Object's == overload, which also treats a
			// destroyed object as equal to null.
			Object arg0 = (Object)ToLua.ToObject(L, 1);
			Object arg1 = (Object)ToLua.ToObject(L, 2);
			bool o= arg0==arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}


	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_inspectorUpdater(IntPtr L)
	{
		// o sits outside the try so the catch can hand it, with a nil-index message, to
		// toluaL_exception.
		object o = null;
		try
		{
		    // A nil self yields null here, and the field read below then throws.
		    o = ToLua.ToObject(L, 1);
		    DG.Tweening.Core.DOTweenComponent obj = (DG.Tweening.Core.DOTweenComponent)o;
		    System.Int32 ret = obj.inspectorUpdater;
		    LuaDLL.lua_pushinteger(L, ret);
		    return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index inspectorUpdater on a nil value");
		}
	}
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_inspectorUpdater(IntPtr L)
	{
		object o = null;
		try
		{
		    o = ToLua.ToObject(L, 1);
		    DG.Tweening.Core.DOTweenComponent obj = (DG.Tweening.Core.DOTweenComponent)o;
		    // The value is truncated to int before assignment.
		    System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
		    obj.inspectorUpdater = arg0;
		    return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index inspectorUpdater on a nil value");
		}
	}
} 
