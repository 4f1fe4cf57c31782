/*
 * Registers `Slider.SliderEvent` as a Lua class inheriting `UnityEvent<float>`, so Lua gets the
 * base event's members plus a `New` constructor and string conversion.
 */
using System;
using LuaInterface;
using Object = UnityEngine.Object;

public class UnityEngine_UI_Slider_SliderEventWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.Slider.SliderEvent), typeof(UnityEngine.Events.UnityEvent<float>));
		L.RegFunction("New", _CreateUnityEngine_UI_Slider_SliderEvent);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_UI_Slider_SliderEvent(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs; any argument count raises a Lua error.
			if (count == 0)
			{
				UnityEngine.UI.Slider.SliderEvent obj = new UnityEngine.UI.Slider.SliderEvent();
				ToLua.PushObject(L, obj);
				return 1;
			}

			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.UI.Slider.SliderEvent.New");
		}
		catch (Exception e)
		{
			// Turns a C# exception into a Lua error rather than letting it cross the native
			// callback.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
