/// <summary>
/// Binds the static GraphicRegistry API to Lua as a class deriving from System.Object. Register
/// lists four functions that add or remove a Graphic for a Canvas, two that fetch a Canvas's
/// graphics as an IList, a __tostring handler and a read-only instance property. Each function
/// callback checks the exact argument count, then reads and type-checks the arguments from stack
/// positions 1 and 2. It forwards them to the matching GraphicRegistry static and pushes the
/// result, if there is one. An exception raised while checking or calling is caught and handed to
/// toluaL_exception instead of leaving the callback.
/// </summary>
public class UnityEngine_UI_GraphicRegistryWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.UI.GraphicRegistry), typeof(System.Object));
		L.RegFunction("RegisterGraphicForCanvas", RegisterGraphicForCanvas);
		L.RegFunction("RegisterRaycastGraphicForCanvas", RegisterRaycastGraphicForCanvas);
		L.RegFunction("UnregisterGraphicForCanvas", UnregisterGraphicForCanvas);
		L.RegFunction("UnregisterRaycastGraphicForCanvas", UnregisterRaycastGraphicForCanvas);
		L.RegFunction("GetGraphicsForCanvas", GetGraphicsForCanvas);
		L.RegFunction("GetRaycastableGraphicsForCanvas", GetRaycastableGraphicsForCanvas);
		// Routes Lua's tostring on a registry object to the shared ToLua handler.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter leaves instance read-only from Lua.
		L.RegVar("instance", get_instance, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterGraphicForCanvas(System.IntPtr L)
	{
		try
		{
			// Rejects calls with anything other than exactly two arguments before any argument is
			// read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Argument 1 must be the Canvas and argument 2 the Graphic. The Canvas goes through
			// the Type-based CheckObject overload, and the Graphic goes through the generic one.
			UnityEngine.Canvas arg0 = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Canvas));
			UnityEngine.UI.Graphic arg1 = (UnityEngine.UI.Graphic)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Graphic>(L, 2);
			UnityEngine.UI.GraphicRegistry.RegisterGraphicForCanvas(arg0, arg1);
			// Returns 0 because the registry call produces nothing to push back to Lua.
			return 0;
		}
		catch(System.Exception e)
		{
			// toluaL_exception reports the caught failure to Lua, and its return value becomes
			// this callback's result.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RegisterRaycastGraphicForCanvas(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Canvas arg0 = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Canvas));
			UnityEngine.UI.Graphic arg1 = (UnityEngine.UI.Graphic)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Graphic>(L, 2);
			UnityEngine.UI.GraphicRegistry.RegisterRaycastGraphicForCanvas(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UnregisterGraphicForCanvas(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Canvas arg0 = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Canvas));
			UnityEngine.UI.Graphic arg1 = (UnityEngine.UI.Graphic)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Graphic>(L, 2);
			UnityEngine.UI.GraphicRegistry.UnregisterGraphicForCanvas(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int UnregisterRaycastGraphicForCanvas(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			UnityEngine.Canvas arg0 = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Canvas));
			UnityEngine.UI.Graphic arg1 = (UnityEngine.UI.Graphic)LuaInterface.ToLua.CheckObject<UnityEngine.UI.Graphic>(L, 2);
			// Mirrors the raycast registration above, with the same argument order: Canvas first,
			// then Graphic.
			UnityEngine.UI.GraphicRegistry.UnregisterRaycastGraphicForCanvas(arg0, arg1);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetGraphicsForCanvas(System.IntPtr L)
	{
		try
		{
			// Takes exactly one argument, the Canvas whose graphics are requested.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Canvas arg0 = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Canvas));
			System.Collections.Generic.IList<UnityEngine.UI.Graphic> o = UnityEngine.UI.GraphicRegistry.GetGraphicsForCanvas(arg0);
			// The whole list is pushed as a single object, so the callback reports one result.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRaycastableGraphicsForCanvas(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			UnityEngine.Canvas arg0 = (UnityEngine.Canvas)LuaInterface.ToLua.CheckObject(L, 1, typeof(UnityEngine.Canvas));
			// Follows the same steps as GetGraphicsForCanvas but reads the registry's raycastable
			// list for the Canvas.
			System.Collections.Generic.IList<UnityEngine.UI.Graphic> o = UnityEngine.UI.GraphicRegistry.GetRaycastableGraphicsForCanvas(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_instance(System.IntPtr L)
	{
		try
		{
			// Reading the static instance stays inside try, so an exception from the property
			// getter reaches Lua the same way as in the other functions.
			LuaInterface.ToLua.PushObject(L, UnityEngine.UI.GraphicRegistry.instance);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
