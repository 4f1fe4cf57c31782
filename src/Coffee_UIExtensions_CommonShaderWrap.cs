/*
 * Binds the static members of Coffee.UIExtensions.CommonShader for Lua: adding a shader by name, a
 * New constructor, and the shaders dictionary as a read-write field. No instance is read from the
 * stack by any of the static callbacks.
 */
using System;
using LuaInterface;

public class Coffee_UIExtensions_CommonShaderWrap
{
	/// <summary>
	/// Registers Coffee.UIExtensions.CommonShader, the shaders kept by name.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Coffee.UIExtensions.CommonShader), typeof(object));
		L.RegFunction("AddCommonShader", new LuaCSFunction(AddCommonShader));
		L.RegFunction("New", new LuaCSFunction(_CreateCoffee_UIExtensions_CommonShader));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("shaders", new LuaCSFunction(get_shaders), new LuaCSFunction(set_shaders));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateCoffee_UIExtensions_CommonShader(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New accepts only zero arguments. Any other count falls through to luaL_throw with
			// the constructor message.
			if (count == 0)
			{
				Coffee.UIExtensions.CommonShader obj = new Coffee.UIExtensions.CommonShader();
				// PushObject hands the new instance to Lua as one result.
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Coffee.UIExtensions.CommonShader.New");
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int AddCommonShader(IntPtr L)
	{
		try
		{
			// Exactly a name string and a Shader are required, in that order.
			ToLua.CheckArgsCount(L, 2);
			string arg0 = ToLua.CheckString(L, 1);
			UnityEngine.Shader arg1 = ToLua.CheckShader(L, 2);
			Coffee.UIExtensions.CommonShader.AddCommonShader(arg0, arg1);
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_shaders(IntPtr L)
	{
		try
		{
			ToLua.Push(L, Coffee.UIExtensions.CommonShader.shaders);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_shaders(IntPtr L)
	{
		try
		{
			// The new value is at index 2. CheckObject refuses anything that is not this
			// Dictionary type before the static field is replaced.
			System.Collections.Generic.Dictionary<string, UnityEngine.Shader> arg0 = (System.Collections.Generic.Dictionary<string, UnityEngine.Shader>)ToLua.CheckObject<System.Collections.Generic.Dictionary<string, UnityEngine.Shader>>(L, 2);
			Coffee.UIExtensions.CommonShader.shaders = arg0;
			return 0;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}
}
