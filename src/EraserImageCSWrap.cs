/*
 * Exposes the EraserImageCS component to Lua: its pointer and drag handlers, lifecycle methods,
 * CheckChangeNum and the endDragCallback field. Each method callback calls CheckArgsCount with an
 * exact count that includes the component in slot 1, validates that slot with CheckObject, checks
 * any further arguments by type, and pushes the call's result if there is one. There is no New,
 * and Lua equality goes through Unity's object comparison.
 */
using System;
using LuaInterface;

public class EraserImageCSWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(EraserImageCS), typeof(UnityEngine.MonoBehaviour));
		// OnEnable and Update are Unity message methods; calling them from Lua runs them directly,
		// on top of the calls Unity itself makes on an active component.
		L.RegFunction("OnEnable", OnEnable);
		// Destory is registered under that exact spelling, so Lua must call it the same way.
		L.RegFunction("Destory", Destory);
		L.RegFunction("OnPointerDown", OnPointerDown);
		L.RegFunction("OnPointerUp", OnPointerUp);
		L.RegFunction("OnDrag", OnDrag);
		L.RegFunction("OnEndDrag", OnEndDrag);
		L.RegFunction("Reset", Reset);
		L.RegFunction("Update", Update);
		L.RegFunction("CheckChangeNum", CheckChangeNum);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("endDragCallback", get_endDragCallback, set_endDragCallback);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnEnable(IntPtr L)
	{
		try
		{
			// The count is 1 because a colon call such as eraser:OnEnable() passes only the
			// component; a dot call without it fails the count check.
			ToLua.CheckArgsCount(L, 1);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			obj.OnEnable();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Destory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			obj.Destory();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPointerDown(IntPtr L)
	{
		try
		{
			// Pointer handlers require 2 arguments: the component and a PointerEventData, which
			// Lua must pass on from an event it received, since nothing here creates one.
			ToLua.CheckArgsCount(L, 2);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerDown(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnPointerUp(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnPointerUp(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnDrag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			obj.OnDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OnEndDrag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			// Calling OnEndDrag from Lua runs the component's own end-drag handling; whether
			// endDragCallback fires then depends on that method, not on this callback.
			obj.OnEndDrag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Reset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			obj.Reset();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			obj.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckChangeNum(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			EraserImageCS obj = (EraserImageCS)ToLua.CheckObject<EraserImageCS>(L, 1);
			// Both numbers are cast to int, which truncates toward zero, so
			// eraser:CheckChangeNum(3.7, -1.2) passes 3 and -1.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
			int o = obj.CheckChangeNum(arg0, arg1);
			// The int result comes back as a Lua integer; among the component's registered
			// methods, this is the only one that returns a value.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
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
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// As with other components here, destroyed objects count as null under Unity's ==, so
			// a destroyed eraser compares equal to another destroyed one.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_endDragCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EraserImageCS obj = (EraserImageCS)o;
			// The getter pushes whatever delegate is stored at the moment, whether it was set from
			// Lua or from C#.
			System.Action<EraserImageCS> ret = obj.endDragCallback;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index endDragCallback on a nil value");
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_endDragCallback(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			EraserImageCS obj = (EraserImageCS)o;
			// CheckDelegate turns the Lua function in slot 2 into an Action<EraserImageCS>. The
			// field is assigned rather than combined, so any callback held before is replaced.
			System.Action<EraserImageCS> arg0 = (System.Action<EraserImageCS>)ToLua.CheckDelegate<System.Action<EraserImageCS>>(L, 2);
			obj.endDragCallback = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index endDragCallback on a nil value");
		}
	}
}
