/*
 * Registers InputField.SubmitEvent for Lua the same way, with base UnityEvent<string>, a
 * zero-argument New and __tostring.
 */
using System;
using LuaInterface;

public class UnityEngine_UI_InputField_SubmitEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.InputField.SubmitEvent), typeof(UnityEngine.Events.UnityEvent<string>));
		L.RegFunction("New", _CreateUnityEngine_UI_InputField_SubmitEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_UI_InputField_SubmitEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UnityEngine.UI.InputField.SubmitEvent obj = new UnityEngine.UI.InputField.SubmitEvent();
				// Hands the new event object to Lua as the single return value.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Reached when New gets any argument; luaL_throw raises a Lua error carrying this
				// message.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.UI.InputField.SubmitEvent.New");
			}			
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
