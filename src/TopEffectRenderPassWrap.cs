/*
 * Exposes TopEffectRenderPass to Lua as a subclass of ScriptableRenderPass. Lua gets a
 * four-argument constructor, Setup, the OnCameraSetup and Execute pass hooks, Dispose, and read
 * and write access to m_TopEffectTexture. Each method checks the argument count and the type of
 * each slot before it calls the instance, which always sits in slot 1.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using LuaInterface;

public class TopEffectRenderPassWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(TopEffectRenderPass), typeof(ScriptableRenderPass));
		L.RegFunction("Setup", Setup);
		L.RegFunction("OnCameraSetup", OnCameraSetup);
		L.RegFunction("Execute", Execute);
		L.RegFunction("Dispose", Dispose);
		L.RegFunction("New", _CreateTopEffectRenderPass);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("m_TopEffectTexture", get_m_TopEffectTexture, set_m_TopEffectTexture);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateTopEffectRenderPass(System.IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// New needs exactly four arguments: a string, a RenderPassEvent, a number and a
			// Material. Any other count raises the ctor error.
			if (count == 4)
			{
				string arg0 = ToLua.CheckString(L, 1);
				RenderPassEvent arg1 = (RenderPassEvent)ToLua.CheckObject(L, 2, typeof(RenderPassEvent));
				// The cast truncates the Lua number toward zero, so 2.9 becomes 2.
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				Material arg3 = ToLua.CheckMaterial(L, 4);
				TopEffectRenderPass obj = new TopEffectRenderPass(arg0, arg1, arg2, arg3);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: TopEffectRenderPass.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Setup(IntPtr L)
	{
		try
		{
			// There are five slots: the pass itself, then the RTHandle, a float, a boolean and a
			// second float that go to Setup.
			ToLua.CheckArgsCount(L, 5);
			TopEffectRenderPass obj = (TopEffectRenderPass)ToLua.CheckObject<TopEffectRenderPass>(L, 1);
			RTHandle arg0 = (RTHandle)ToLua.CheckObject<RTHandle>(L, 2);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 3);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 5);
			obj.Setup(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnCameraSetup(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TopEffectRenderPass obj = (TopEffectRenderPass)ToLua.CheckObject<TopEffectRenderPass>(L, 1);
			CommandBuffer arg0 = (CommandBuffer)ToLua.CheckObject<CommandBuffer>(L, 2);
			// RenderingData is a struct copied off the stack and passed by ref. The cast only
			// selects the base signature, and because the method is virtual, the pass's override
			// still runs.
			RenderingData arg1 = StackTraits<RenderingData>.Check(L, 3);
			((ScriptableRenderPass)obj).OnCameraSetup(arg0, ref arg1);
			// Pushing arg1 after the call is how Lua sees any changes the pass made, because Lua's
			// own copy is not updated.
			ToLua.PushValue(L, arg1);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Execute(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			TopEffectRenderPass obj = (TopEffectRenderPass)ToLua.CheckObject<TopEffectRenderPass>(L, 1);
			ScriptableRenderContext arg0 = StackTraits<ScriptableRenderContext>.Check(L, 2);
			RenderingData arg1 = StackTraits<RenderingData>.Check(L, 3);
			((ScriptableRenderPass)obj).Execute(arg0, ref arg1);
			// As in OnCameraSetup, the updated RenderingData is the single value returned to Lua.
			ToLua.PushValue(L, arg1);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			TopEffectRenderPass obj = (TopEffectRenderPass)ToLua.CheckObject<TopEffectRenderPass>(L, 1);
			obj.Dispose();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_m_TopEffectTexture(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderPass obj = (TopEffectRenderPass)o;
			RTHandle ret = obj.m_TopEffectTexture;
			// The RTHandle is pushed with PushObject, and the setter requires an RTHandle in slot
			// 2 through CheckObject.
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_TopEffectTexture on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_m_TopEffectTexture(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			TopEffectRenderPass obj = (TopEffectRenderPass)o;
			RTHandle arg0 = (RTHandle)ToLua.CheckObject<RTHandle>(L, 2);
			obj.m_TopEffectTexture = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index m_TopEffectTexture on a nil value");
		}
	}
}
