/*
 * Binds MouseButtonEventData as a Lua class derived from System.Object, with a no-argument
 * constructor, two per-frame query methods, a tostring hook, and read-write buttonState and
 * buttonData properties. Every binding runs inside try/catch and turns a managed exception into a
 * Lua error through toluaL_exception. The methods validate their receiver with CheckArgsCount and
 * CheckObject. The property accessors fetch it with ToObject and rely on the cast or the member
 * access to fail.
 */
using System;
using UnityEngine;
using LuaInterface;

public class UnityEngine_EventSystems_PointerInputModule_MouseButtonEventDataWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData), typeof(System.Object));
		L.RegFunction("PressedThisFrame", PressedThisFrame);
		L.RegFunction("ReleasedThisFrame", ReleasedThisFrame);
		L.RegFunction("New", _CreateUnityEngine_EventSystems_PointerInputModule_MouseButtonEventData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("buttonState", get_buttonState, set_buttonState);
		L.RegVar("buttonData", get_buttonData, set_buttonData);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_EventSystems_PointerInputModule_MouseButtonEventData(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments passed to New. Only the empty call is
			// accepted, so New(x) reaches luaL_throw with the invalid-arguments message.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData obj = new UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData.New");
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int PressedThisFrame(IntPtr L)
	{
		try
		{
			// Exactly one argument, the instance, is required, so Lua must call this as
			// data:PressedThisFrame(). A dot call with no arguments fails this check.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData obj = (UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData>(L, 1);
			bool o = obj.PressedThisFrame();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReleasedThisFrame(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData obj = (UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData>(L, 1);
			bool o = obj.ReleasedThisFrame();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_buttonState(IntPtr L)
	{
		// o is declared outside the try so the catch can pass whatever ToObject returned, possibly
		// null, to toluaL_exception along with the nil-index message.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			// No type check happens here. A receiver of the wrong type fails this cast. A nil
			// receiver passes the cast as null and fails on the property read. Both cases land in
			// the catch.
			UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData self = (UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData)o;
			UnityEngine.EventSystems.PointerEventData.FramePressState ret = self.buttonState;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buttonState on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_buttonData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData self = (UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData)o;
			UnityEngine.EventSystems.PointerEventData ret = self.buttonData;
			// buttonData is a reference type, so it goes through PushObject, while the enum state
			// above uses Push.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buttonData on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_buttonState(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData self = (UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData)o;
			// The non-generic CheckObject, given the enum's Type, validates argument 2 and returns
			// a boxed value that this cast unboxes.
			UnityEngine.EventSystems.PointerEventData.FramePressState arg0 = (UnityEngine.EventSystems.PointerEventData.FramePressState)ToLua.CheckObject(L, 2, typeof(UnityEngine.EventSystems.PointerEventData.FramePressState));
			self.buttonState = arg0;
			// Setters return 0 because they leave no results on the Lua stack.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buttonState on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_buttonData(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData self = (UnityEngine.EventSystems.PointerInputModule.MouseButtonEventData)o;
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			self.buttonData = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index buttonData on a nil value");
		}
	}
}
