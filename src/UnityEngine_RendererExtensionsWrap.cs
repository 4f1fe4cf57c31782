/*
 * Registers a static Lua library called RendererExtensions with one function. That function
 * requires exactly one Renderer argument, calls UpdateGIMaterials on it and pushes no results.
 */
using System;
using LuaInterface;

public class UnityEngine_RendererExtensionsWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("RendererExtensions");
		L.RegFunction("UpdateGIMaterials", UpdateGIMaterials);
		L.EndStaticLibs();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UpdateGIMaterials(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Renderer arg0 = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 1);
			UnityEngine.RendererExtensions.UpdateGIMaterials(arg0);
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
