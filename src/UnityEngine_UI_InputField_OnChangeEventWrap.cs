/*
 * Registers InputField.OnChangeEvent as a Lua class deriving from UnityEvent<string>, with a New
 * constructor that takes no arguments and a __tostring metamethod.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_InputField_OnChangeEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.InputField.OnChangeEvent), typeof(UnityEngine.Events.UnityEvent<string>));
		L.RegFunction("New", _CreateUnityEngine_UI_InputField_OnChangeEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_UI_InputField_OnChangeEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Any argument count other than zero raises a Lua error instead of constructing.
			if (count == 0)
			{
				UnityEngine.UI.InputField.OnChangeEvent obj = new UnityEngine.UI.InputField.OnChangeEvent();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.UI.InputField.OnChangeEvent.New");
			}			
		}
		catch(Exception e)
		{
			// Turns a C# exception into a Lua error so it does not escape into native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
