/*
 * Exposes a SceneMirror component's settings to Lua as read-only fields. Register declares the
 * class under MonoBehaviour and adds Unity-style equality. It registers five getters with no
 * setters, so Lua can read the mirror plane, the camera and the frustum and near-clip settings,
 * but cannot assign any of them. Each getter casts the value at stack index 1 to SceneMirror and
 * pushes one result. A nil or wrongly typed receiver is reported as a Lua error.
 */
using LuaInterface;

public partial class SceneMirrorWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(SceneMirror), typeof(UnityEngine.MonoBehaviour), null);
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// The setter argument is null for each of these names, so any assignment to them from Lua
		// fails.
		L.RegVar("mirrorPlane", get_mirrorPlane, null);
		L.RegVar("mainCamera", get_mainCamera, null);
		L.RegVar("estimateViewFrustum", get_estimateViewFrustum, null);
		L.RegVar("setNearClipPlane", get_setNearClipPlane, null);
		L.RegVar("nearClipDistanceOffset", get_nearClipDistanceOffset, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object obj = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object o1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// UnityEngine.Object's == treats a destroyed object as equal to null, and Lua equality
			// inherits that rule.
			bool o = obj == o1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mirrorPlane(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.GameObject ret = ((SceneMirror)o).mirrorPlane;
			ToLua.PushGameObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// The receiver is passed along so that a nil target produces the "attempt to index"
			// message instead of a bare exception.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mirrorPlane on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_mainCamera(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.Camera ret = ((SceneMirror)o).mainCamera;
			// Camera is a sealed type, so it is pushed with PushSealed.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mainCamera on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_estimateViewFrustum(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((SceneMirror)o).estimateViewFrustum;
			// The bool is pushed as a Lua boolean, not as a number, so Lua tests on it behave as
			// true or false.
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index estimateViewFrustum on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_setNearClipPlane(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			bool ret = ((SceneMirror)o).setNearClipPlane;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index setNearClipPlane on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_nearClipDistanceOffset(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			float ret = ((SceneMirror)o).nearClipDistanceOffset;
			// The float widens to a Lua number, and the return of 1 reports that one value was
			// pushed.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index nearClipDistanceOffset on a nil value");
		}
	}
}
