/*
 * Binds HyperlinkText, a subclass of UI Text, into Lua: Register builds the class table and maps
 * two methods and two properties onto static callbacks. Each callback reads its target from Lua
 * stack slot 1 and any argument from slot 2, calls the component, pushes at most one result and
 * returns how many values it pushed. Exceptions are caught and handed to toluaL_exception rather
 * than escaping into native Lua code.
 */
using System;
using LuaInterface;

public class HyperlinkTextWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(HyperlinkText), typeof(UnityEngine.UI.Text));
		L.RegFunction("AttachHyperlinkClick", AttachHyperlinkClick);
		L.RegFunction("RemoveHyperlinkClick", RemoveHyperlinkClick);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("innerTextColor", get_innerTextColor, set_innerTextColor);
		// Registered with a getter only, so Lua can read GetHyperlinkInfo but has no setter for
		// it.
		L.RegVar("GetHyperlinkInfo", get_GetHyperlinkInfo, null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int AttachHyperlinkClick(System.IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 2);
            HyperlinkText obj = (HyperlinkText)ToLua.CheckObject<HyperlinkText>(L, 1);
            // CheckDelegate converts the Lua function in slot 2 into an Action<string>.
            System.Action<string> arg0 = (System.Action<string>)ToLua.CheckDelegate<System.Action<string>>(L, 2);
            obj.AttachHyperlinkClick(arg0);
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveHyperlinkClick(System.IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 1);
            HyperlinkText obj = (HyperlinkText)ToLua.CheckObject<HyperlinkText>(L, 1);
            obj.RemoveHyperlinkClick();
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
            UnityEngine.Object o1 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object o2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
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
	static int get_innerTextColor(System.IntPtr L)
	{
		// Declared outside the try so the handler receives whatever sat in slot 1, together with
		// the nil-index message, when the cast or property read fails.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			HyperlinkText obj = (HyperlinkText)o;
            // Color32 is a struct, so this is a copy; the component changes only through
            // set_innerTextColor.
            UnityEngine.Color32 ret = obj.innerTextColor;
            ToLua.PushValue(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index innerTextColor on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_GetHyperlinkInfo(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			HyperlinkText obj = (HyperlinkText)o;
            string ret = obj.GetHyperlinkInfo;
            LuaDLL.lua_pushstring(L, ret);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index GetHyperlinkInfo on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_innerTextColor(System.IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			HyperlinkText obj = (HyperlinkText)o;
			// StackTraits converts slot 2 to a Color32 before the assignment.
			UnityEngine.Color32 arg0 = StackTraits<UnityEngine.Color32>.Check(L, 2);
			obj.innerTextColor = arg0;
            return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index innerTextColor on a nil value");
		}
	}
}
