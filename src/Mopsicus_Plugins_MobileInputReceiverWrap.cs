/*
 * Binds the base receiver component for Lua. Register declares its Lua class on top of
 * MonoBehaviour and exposes Send, Hide and the == and tostring metamethods. Each callback checks
 * the exact argument count, calls the C# method and turns any exception into a Lua error.
 */
using System;
using NiceJson;
using Mopsicus.Plugins;
using LuaInterface;

public class Mopsicus_Plugins_MobileInputReceiverWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Mopsicus.Plugins.MobileInputReceiver), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("Send", Send);
		L.RegFunction("Hide", Hide);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		try
		{
			// Slot 1 is self and slot 2 the JsonObject; a wrong type in either slot stops the call
			// before Send.
			ToLua.CheckArgsCount(L, 2);
			Mopsicus.Plugins.MobileInputReceiver obj = (Mopsicus.Plugins.MobileInputReceiver)ToLua.CheckObject<Mopsicus.Plugins.MobileInputReceiver>(L, 1);
			JsonObject arg0 = (JsonObject)ToLua.CheckObject<JsonObject>(L, 2);
			obj.Send(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Hide(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Mopsicus.Plugins.MobileInputReceiver obj = (Mopsicus.Plugins.MobileInputReceiver)ToLua.CheckObject<Mopsicus.Plugins.MobileInputReceiver>(L, 1);
			obj.Hide();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's overloaded == makes a destroyed receiver compare equal to a nil operand.
			bool o = arg0==arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
