/*
 * Exposes the mobile input field component to Lua through tolua. Register declares a Lua class for
 * MobileInputField with MobileInputReceiver as its base, and binds each Lua-visible name to one
 * static function below. Each function gets only the Lua state pointer. It reads self from stack
 * slot 1 and any argument from slot 2, calls the matching C# member, and returns how many values
 * it pushed back. Methods check the exact argument count first; property accessors do not. No
 * state is kept here, and any exception is turned into a Lua error instead of escaping.
 */
using UnityEngine;
using System;
using NiceJson;
using UnityEngine.Events;
using UnityEngine.UI;
using Mopsicus.Plugins;
using LuaInterface;

/// <summary>
/// Holds only static callbacks and is never instantiated; Register has to run against a LuaState
/// before Lua code can reach any MobileInputField member.
/// </summary>
public class Mopsicus_Plugins_MobileInputFieldWrap
{
	/// <summary>
	/// Every RegFunction and RegVar call has to sit between BeginClass and EndClass so it lands on
	/// this class's table. Passing MobileInputReceiver as the base links this class to that
	/// binding's table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Mopsicus.Plugins.MobileInputField), typeof(Mopsicus.Plugins.MobileInputReceiver), null);
		L.RegFunction("GetScreenRectFromRectTransform", GetScreenRectFromRectTransform);
		L.RegFunction("Send", Send);
		L.RegFunction("Hide", Hide);
		L.RegFunction("RemoveNative", RemoveNative);
		L.RegFunction("SetRectNative", SetRectNative);
		L.RegFunction("SetFocus", SetFocus);
		L.RegFunction("SetVisible", SetVisible);
		// __eq and __tostring are Lua metamethods, so == and tostring() on these objects go to
		// op_Equality and tolua's shared ToString helper.
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("CustomFont", get_CustomFont, set_CustomFont);
		L.RegVar("IsManualHideControl", get_IsManualHideControl, set_IsManualHideControl);
		L.RegVar("IsWithDoneButton", get_IsWithDoneButton, set_IsWithDoneButton);
		L.RegVar("IsWithClearButton", get_IsWithClearButton, set_IsWithClearButton);
		L.RegVar("ReturnKey", get_ReturnKey, set_ReturnKey);
		L.RegVar("OnReturnPressed", get_OnReturnPressed, set_OnReturnPressed);
		L.RegVar("OnFocusChanged", get_OnFocusChanged, set_OnFocusChanged);
		L.RegVar("OnReturnPressedEvent", get_OnReturnPressedEvent, set_OnReturnPressedEvent);
		L.RegVar("keyBoardHeight", get_keyBoardHeight, set_keyBoardHeight);
		L.RegVar("isShowKeyBoard", get_isShowKeyBoard, set_isShowKeyBoard);
		// With a null setter, InputField and Visible have nothing Lua can assign through; only
		// their getters are reachable.
		L.RegVar("InputField", get_InputField, null);
		L.RegVar("Visible", get_Visible, null);
		L.RegVar("Text", get_Text, set_Text);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as callable from native Lua code, which ahead-of-time
	/// platforms need to know about the callback.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetScreenRectFromRectTransform(IntPtr L)
	{
		try
		{
			// The C# method is static, so the single Lua argument is the RectTransform itself
			// rather than a self object.
			ToLua.CheckArgsCount(L, 1);
			Rect o = Mopsicus.Plugins.MobileInputField.GetScreenRectFromRectTransform(ToLua.CheckRectTransform(L,1));
			// PushValue sends the Rect to Lua as a value, and returning 1 tells Lua that one
			// result sits on the stack.
			ToLua.PushValue(L, o);
			return 1;
		}
		catch (Exception e)
		{
			// Converts any managed exception into a Lua error so it does not unwind through the
			// native call boundary.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Send(IntPtr L)
	{
		try
		{
			// Slot 1 is self and slot 2 a JsonObject. CheckObject raises an error on a wrong type
			// in either slot before Send runs.
			ToLua.CheckArgsCount(L, 2);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)ToLua.CheckObject<Mopsicus.Plugins.MobileInputField>(L, 1);
			JsonObject arg0 = (JsonObject)ToLua.CheckObject<JsonObject>(L, 2);
			obj.Send(arg0);
			// Send gives nothing back to Lua, hence zero results.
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
			// Only self is passed, and CheckArgsCount rejects a call such as field:Hide(x) that
			// adds an extra argument.
			ToLua.CheckArgsCount(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)ToLua.CheckObject<Mopsicus.Plugins.MobileInputField>(L, 1);
			obj.Hide();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveNative(IntPtr L)
	{
		try
		{
			// Same shape as Hide: self only, with no results.
			ToLua.CheckArgsCount(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)ToLua.CheckObject<Mopsicus.Plugins.MobileInputField>(L, 1);
			obj.RemoveNative();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetRectNative(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)ToLua.CheckObject<Mopsicus.Plugins.MobileInputField>(L, 1);
			// CheckRectTransform validates that slot 2 holds a RectTransform before SetRectNative
			// is called.
			UnityEngine.RectTransform arg0 = ToLua.CheckRectTransform(L, 2);
			obj.SetRectNative(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFocus(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)ToLua.CheckObject<Mopsicus.Plugins.MobileInputField>(L, 1);
			// luaL_checkboolean requires a real Lua boolean, so SetFocus(1) or SetFocus(nil) fails
			// instead of being coerced.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetFocus(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)ToLua.CheckObject<Mopsicus.Plugins.MobileInputField>(L, 1);
			// As in SetFocus, only a true Lua boolean is accepted in slot 2.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetVisible(arg0);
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
			// ToObject does no type check. An operand that is not a UnityEngine.Object throws
			// InvalidCastException here and surfaces as a Lua error.
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Uses UnityEngine.Object's overloaded ==, so a destroyed component compares equal to
			// a nil operand, unlike plain reference equality.
			bool o = arg0==arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CustomFont(IntPtr L)
	{
		// o is declared outside the try so the handler receives it and can report the nil-index
		// message when self was nil.
		object o = null;

		try
		{
			// Getters skip CheckArgsCount and CheckObject. A nil self leaves o null and the member
			// access throws; a self of another type throws InvalidCastException at the cast.
			o = ToLua.ToObject(L, 1);
			string ret = ((Mopsicus.Plugins.MobileInputField)o).CustomFont;
			// The string is pushed as a Lua string; set_CustomFont reads it back with CheckString.
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CustomFont on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsManualHideControl(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Mopsicus.Plugins.MobileInputField)o).IsManualHideControl;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsManualHideControl on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsWithDoneButton(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Mopsicus.Plugins.MobileInputField)o).IsWithDoneButton;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsWithDoneButton on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_IsWithClearButton(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Mopsicus.Plugins.MobileInputField)o).IsWithClearButton;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsWithClearButton on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ReturnKey(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField.ReturnKeyType ret = ((Mopsicus.Plugins.MobileInputField)o).ReturnKey;
			// set_ReturnKey reads the value back with CheckObject against the same enum type, so
			// values round-trip through Lua.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ReturnKey on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnReturnPressed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Action ret = ((Mopsicus.Plugins.MobileInputField)o).OnReturnPressed;
			// Pushes the delegate object itself, so Lua can read or call the handler currently
			// assigned.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnReturnPressed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnFocusChanged(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			System.Action<bool> ret = ((Mopsicus.Plugins.MobileInputField)o).OnFocusChanged;
			// Pushes the Action<bool> currently stored; set_OnFocusChanged is the only path here
			// that replaces it.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnFocusChanged on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnReturnPressedEvent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEvent ret = ((Mopsicus.Plugins.MobileInputField)o).OnReturnPressedEvent;
			// PushObject hands Lua the UnityEvent instance itself. Listeners that Lua adds through
			// it therefore change the event stored on the field.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnReturnPressedEvent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_keyBoardHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			int ret = ((Mopsicus.Plugins.MobileInputField)o).keyBoardHeight;
			// Pushed as a Lua integer; set_keyBoardHeight reads it back as a number and truncates.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyBoardHeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_isShowKeyBoard(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Mopsicus.Plugins.MobileInputField)o).isShowKeyBoard;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isShowKeyBoard on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_InputField(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.UI.InputField ret = ((Mopsicus.Plugins.MobileInputField)o).InputField;
			// Gives Lua the InputField reference; the binding registers no setter for it.
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index InputField on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Visible(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((Mopsicus.Plugins.MobileInputField)o).Visible;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Visible on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Text(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			string ret = ((Mopsicus.Plugins.MobileInputField)o).Text;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Text on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CustomFont(IntPtr L)
	{
		object o = null;

		try
		{
			// Setters read self the same unchecked way as getters, and only the value in slot 2 is
			// type-checked.
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			// CheckString validates slot 2 before the assignment, so a bad value leaves CustomFont
			// unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			obj.CustomFont = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index CustomFont on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsManualHideControl(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsManualHideControl = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsManualHideControl on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsWithDoneButton(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsWithDoneButton = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsWithDoneButton on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_IsWithClearButton(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.IsWithClearButton = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index IsWithClearButton on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_ReturnKey(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			// CheckObject with an explicit Type confirms that slot 2 holds a ReturnKeyType before
			// the unboxing cast.
			Mopsicus.Plugins.MobileInputField.ReturnKeyType arg0 = (Mopsicus.Plugins.MobileInputField.ReturnKeyType)ToLua.CheckObject(L, 2, typeof(Mopsicus.Plugins.MobileInputField.ReturnKeyType));
			obj.ReturnKey = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ReturnKey on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnReturnPressed(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			// CheckDelegate turns the Lua function in slot 2 into a System.Action. The assignment
			// replaces any earlier handler instead of adding to it.
			System.Action arg0 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 2);
			obj.OnReturnPressed = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnReturnPressed on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnFocusChanged(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			// As with OnReturnPressed, this wraps the Lua function as an Action<bool> and replaces
			// the previous handler.
			System.Action<bool> arg0 = (System.Action<bool>)ToLua.CheckDelegate<System.Action<bool>>(L, 2);
			obj.OnFocusChanged = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnFocusChanged on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_OnReturnPressedEvent(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			// Assigns a different UnityEvent instance. Listeners added to the previous instance
			// stay on that instance, not on the new one.
			UnityEvent arg0 = (UnityEvent)ToLua.CheckObject<UnityEvent>(L, 2);
			obj.OnReturnPressedEvent = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index OnReturnPressedEvent on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_keyBoardHeight(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			// luaL_checknumber yields a double and the cast truncates toward zero, e.g. 300.9
			// becomes 300 and -2.5 becomes -2.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.keyBoardHeight = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index keyBoardHeight on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_isShowKeyBoard(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			// As in the other boolean setters, a non-boolean in slot 2 raises an error and leaves
			// isShowKeyBoard unchanged.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.isShowKeyBoard = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index isShowKeyBoard on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Text(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Mopsicus.Plugins.MobileInputField obj = (Mopsicus.Plugins.MobileInputField)o;
			// A non-string in slot 2 fails here, before Text is touched.
			string arg0 = ToLua.CheckString(L, 2);
			obj.Text = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Text on a nil value");
		}
	}
}
