/*
 * Makes the ItemDrag component usable from Lua: Register declares it as a MonoBehaviour subclass
 * and maps its pointer and drag handlers, Update, SetClass and ten readable and writable values
 * onto static callbacks. Method callbacks check the argument count and types with the ToLua Check
 * helpers, then forward to the component; the accessors read the target with an unchecked ToObject
 * and cast it. Every callback follows the Lua C-function contract, returning the number of values
 * it pushed, and routes any exception through toluaL_exception. No state is kept here; each read
 * and write goes straight to the ItemDrag passed in slot 1.
 */
using System;
using LuaInterface;

public class ItemDragWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(ItemDrag), typeof(UnityEngine.MonoBehaviour));
		// The names given here are the keys Lua looks up; the C# callbacks they map to can be
		// renamed without affecting Lua code.
		L.RegFunction("Update", Update);
		L.RegFunction("OnPointerDown", OnPointerDown);
		L.RegFunction("OnPointerUp", OnPointerUp);
		L.RegFunction("OnPointerClick", OnPointerClick);
		L.RegFunction("OnBeginDrag", OnBeginDrag);
		L.RegFunction("OnDrag", OnDrag);
		L.RegFunction("OnEndDrag", OnEndDrag);
		L.RegFunction("SetClass", SetClass);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Each RegVar pairs a getter with a setter, so all ten values are both readable and
		// writable from Lua.
		L.RegVar("param", get_param, set_param);
		L.RegVar("scrollRect", get_scrollRect, set_scrollRect);
		// downTime and beginTime are floats, param is an int, scrollRect is a ScrollRect and the
		// remaining six are booleans.
		L.RegVar("downTime", get_downTime, set_downTime);
		L.RegVar("isDown", get_isDown, set_isDown);
		L.RegVar("beginTime", get_beginTime, set_beginTime);
		L.RegVar("isPointerDown", get_isPointerDown, set_isPointerDown);
		L.RegVar("isPointerUp", get_isPointerUp, set_isPointerUp);
		L.RegVar("isPointerClick", get_isPointerClick, set_isPointerClick);
		L.RegVar("isKeepDown", get_isKeepDown, set_isKeepDown);
		L.RegVar("isDrag", get_isDrag, set_isDrag);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback marks the method as callable from native code, which AOT platforms such
	/// as IL2CPP need for static Lua callbacks.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Update(System.IntPtr L)
	{
		try
		{
            // Exactly one value, the component itself, is accepted, as in obj:Update().
            ToLua.CheckArgsCount(L, 1);
            ItemDrag obj = (ItemDrag)ToLua.CheckObject<ItemDrag>(L, 1);
            // Runs the component's Update synchronously within the Lua call.
            obj.Update();
            // Zero results are pushed, so the Lua call returns nothing.
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerDown(System.IntPtr L)
	{
		try
		{
            // Two values are required: the component in slot 1 and the event data in slot 2, as
            // passed by obj:OnPointerDown(eventData).
            ToLua.CheckArgsCount(L, 2);
            ItemDrag obj = (ItemDrag)ToLua.CheckObject<ItemDrag>(L, 1);
            // CheckObject<T> validates slot 2 against PointerEventData instead of relying on the
            // cast alone.
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnPointerDown(arg0);
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerUp(System.IntPtr L)
	{
		try
		{
            // Same contract as OnPointerDown: the component, then a PointerEventData, and nothing
            // returned.
            ToLua.CheckArgsCount(L, 2);
            ItemDrag obj = (ItemDrag)ToLua.CheckObject<ItemDrag>(L, 1);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnPointerUp(arg0);
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnPointerClick(System.IntPtr L)
	{
		try
		{
            // Forwards a click with the caller-supplied event data; the wrapper itself does no
            // hit-testing and changes no state.
            ToLua.CheckArgsCount(L, 2);
            ItemDrag obj = (ItemDrag)ToLua.CheckObject<ItemDrag>(L, 1);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnPointerClick(arg0);
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnBeginDrag(System.IntPtr L)
	{
		try
		{
            // Begin, drag and end are three independent entries; the wrapper enforces no order
            // among them, so any sequencing must come from the caller or ItemDrag.
            ToLua.CheckArgsCount(L, 2);
            ItemDrag obj = (ItemDrag)ToLua.CheckObject<ItemDrag>(L, 1);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnBeginDrag(arg0);
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnDrag(System.IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 2);
            ItemDrag obj = (ItemDrag)ToLua.CheckObject<ItemDrag>(L, 1);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            // Each call forwards one drag step; PointerEventData is a class, so the component
            // receives the caller's object rather than a copy.
            obj.OnDrag(arg0);
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnEndDrag(System.IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 2);
            ItemDrag obj = (ItemDrag)ToLua.CheckObject<ItemDrag>(L, 1);
            UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
            obj.OnEndDrag(arg0);
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int SetClass(System.IntPtr L)
	{
		try
		{
            // Slot 2 must be a Lua table; CheckLuaTable wraps it as a LuaTable that is handed to
            // ItemDrag.SetClass.
            ToLua.CheckArgsCount(L, 2);
            ItemDrag obj = (ItemDrag)ToLua.CheckObject<ItemDrag>(L, 1);
            LuaInterface.LuaTable arg0 = ToLua.CheckLuaTable(L, 2);
            obj.SetClass(arg0);
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 2);
            // ToObject performs no type check; a non-Unity object in either slot fails the cast
            // and goes to the catch.
            UnityEngine.Object o1 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object o2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Uses UnityEngine.Object's overloaded ==, which also treats any destroyed object as
            // equal to null.
            bool o = o1 == o2;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_param(System.IntPtr L)
	{
		// o lives outside the try so the catch can pass the slot-1 value, possibly null, to
		// toluaL_exception along with the nil-index message; every accessor below uses this
		// pattern.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            int ret = obj.param;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index param on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_scrollRect(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            UnityEngine.UI.ScrollRect ret = obj.scrollRect;
            ToLua.Push(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollRect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_downTime(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            float ret = obj.downTime;
            // A float widens exactly to the double that lua_pushnumber takes, so downTime reaches
            // Lua without rounding.
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index downTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isDown(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            bool ret = obj.isDown;
            // Pushed as a Lua boolean, so Lua tests see true or false rather than a number.
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDown on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_beginTime(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            float ret = obj.beginTime;
            // Like downTime, widened from float to double when pushed.
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index beginTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isPointerDown(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            bool ret = obj.isPointerDown;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerDown on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isPointerUp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            bool ret = obj.isPointerUp;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerUp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isPointerClick(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            bool ret = obj.isPointerClick;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerClick on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isKeepDown(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            bool ret = obj.isKeepDown;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isKeepDown on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_isDrag(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
            bool ret = obj.isDrag;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDrag on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_param(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			// luaL_checknumber yields a double and the cast truncates toward zero: 2.7 becomes 2
			// and -2.7 becomes -2, with no rounding or range check.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.param = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index param on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_scrollRect(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			// Slot 2 is type-checked as a ScrollRect before assignment, unlike slot 1, which is
			// only cast.
			UnityEngine.UI.ScrollRect arg0 = (UnityEngine.UI.ScrollRect)ToLua.CheckObject<UnityEngine.UI.ScrollRect>(L, 2);
			obj.scrollRect = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index scrollRect on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_downTime(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			// The double from Lua is narrowed to float, so a value like 0.1 is stored as the
			// nearest float, about 0.100000001.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.downTime = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index downTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isDown(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			// luaL_checkboolean takes slot 2 as the new value; the field is overwritten directly,
			// with no check against the other pointer flags.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isDown = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDown on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_beginTime(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			// Same double-to-float narrowing as set_downTime; writing beginTime does not touch
			// downTime or any flag.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			obj.beginTime = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index beginTime on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isPointerDown(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			// Setting a flag here changes only that field; this wrapper does not keep
			// isPointerDown and isPointerUp mutually exclusive.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isPointerDown = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerDown on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isPointerUp(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isPointerUp = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerUp on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isPointerClick(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Lets Lua set isPointerClick directly, independent of OnPointerClick.
			obj.isPointerClick = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isPointerClick on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isKeepDown(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// isKeepDown is assigned as given; no timing from downTime or beginTime is checked
			// here.
			obj.isKeepDown = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isKeepDown on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_isDrag(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			ItemDrag obj = (ItemDrag)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// Like the other accessors, a null target surfaces as the nil-index error, here for
			// isDrag.
			obj.isDrag = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isDrag on a nil value");
		}
	}
}
