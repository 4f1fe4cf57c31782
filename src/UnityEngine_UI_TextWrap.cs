/*
 * Exposes UnityEngine.UI.Text to Lua as a class whose Lua base is MaskableGraphic, with one
 * read-only text property whose getter pushes the component's string.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_TextWrap
{
	/// <summary>
	/// Registers UnityEngine.UI.Text, the base HyperlinkTextWrap names, with the text it shows.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Text), typeof(UnityEngine.UI.MaskableGraphic));
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Passing null as the setter leaves text readable but not assignable from Lua.
		L.RegVar("text", get_text, null);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_text(IntPtr L)
	{
		// o is declared before the try so the catch can pass the receiver, or null, to the
		// exception helper.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.UI.Text obj = (UnityEngine.UI.Text)o;
			LuaDLL.lua_pushstring(L, obj.text);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}
}
