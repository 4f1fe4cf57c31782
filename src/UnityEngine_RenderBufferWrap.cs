/*
 * Exposes UnityEngine.RenderBuffer to Lua through ToLua. Register binds a constructor, a
 * native-pointer getter and string conversion to the class table. Each callback reads its
 * arguments from the Lua stack and returns how many values it pushed.
 */
using System;
using LuaInterface;

public class UnityEngine_RenderBufferWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.RenderBuffer), null);
		L.RegFunction("GetNativeRenderBufferPtr", GetNativeRenderBufferPtr);
		L.RegFunction("New", _CreateUnityEngine_RenderBuffer);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_RenderBuffer(IntPtr L)
	{
		ToLua.PushValue(L, new UnityEngine.RenderBuffer());
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNativeRenderBufferPtr(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.RenderBuffer obj = (UnityEngine.RenderBuffer)ToLua.CheckObject(L, 1, typeof(UnityEngine.RenderBuffer));
			IntPtr o = obj.GetNativeRenderBufferPtr();
			// A light userdata is a raw pointer that Lua can store and pass back but cannot index.
			LuaDLL.lua_pushlightuserdata(L, o);
			ToLua.SetBack(L, 1, obj);
			return 1;
		}
		catch(Exception e)
		{
			// A failing argument check or call lands here and is reported to Lua through
			// toluaL_exception.
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
