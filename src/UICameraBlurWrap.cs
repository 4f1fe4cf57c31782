/*
 * Exposes UICameraBlur to Lua. Blur and Clean run on the component passed as the sole argument,
 * the receiver of a colon call, and blurredResolutionScale is read and written as a Lua number.
 * Every callback reports the number of values it pushed and turns exceptions into Lua errors.
 */
using System;
using LuaInterface;

public class UICameraBlurWrap
{
	/// <summary>
	/// Registers UICameraBlur as a MonoBehaviour subclass: Blur, Clean and the blurred resolution scale.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UICameraBlur), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Blur", new LuaCSFunction(Blur));
		L.RegFunction("Clean", new LuaCSFunction(Clean));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("blurredResolutionScale", new LuaCSFunction(get_blurredResolutionScale), new LuaCSFunction(set_blurredResolutionScale));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Blur(IntPtr L)
	{
		try
		{
			// Exactly one argument, the component, is allowed: obj:Blur() fits, and an extra
			// argument fails the count check.
			ToLua.CheckArgsCount(L, 1);
			UICameraBlur obj = (UICameraBlur)ToLua.CheckObject<UICameraBlur>(L, 1);
			obj.Blur();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int Clean(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UICameraBlur obj = (UICameraBlur)ToLua.CheckObject<UICameraBlur>(L, 1);
			obj.Clean();
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's == on UnityEngine.Object, so a destroyed component equals nil.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_blurredResolutionScale(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			float ret = ((UICameraBlur)obj).blurredResolutionScale;
			// The float field is widened to a Lua number when pushed.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index blurredResolutionScale on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_blurredResolutionScale(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UICameraBlur self = (UICameraBlur)obj;
			// luaL_checknumber requires a number at index 2; the double it returns is narrowed to
			// float, so precision beyond float is lost.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			self.blurredResolutionScale = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index blurredResolutionScale on a nil value");
		}
	}
}
