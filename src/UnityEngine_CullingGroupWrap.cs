/*
 * Binds the CullingGroup class to Lua with System.Object as its base. Register lists its methods,
 * three read-write properties and a StateChanged factory. Most method wrappers follow one path:
 * check the argument count, fetch the instance from slot 1 with CheckObject, convert the remaining
 * slots, call the engine method, and push any result. Overloaded methods choose a branch from
 * lua_gettop and ordered TypeChecker tests. StateChanged turns a Lua function into a delegate that
 * Lua can then assign to onStateChanged. Exceptions become Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;

public class UnityEngine_CullingGroupWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UnityEngine.CullingGroup), typeof(System.Object));
		L.RegFunction("Dispose", Dispose);
		L.RegFunction("SetBoundingSpheres", SetBoundingSpheres);
		L.RegFunction("SetBoundingSphereCount", SetBoundingSphereCount);
		L.RegFunction("EraseSwapBack", EraseSwapBack);
		L.RegFunction("QueryIndices", QueryIndices);
		L.RegFunction("IsVisible", IsVisible);
		L.RegFunction("GetDistance", GetDistance);
		L.RegFunction("SetBoundingDistances", SetBoundingDistances);
		L.RegFunction("SetDistanceReferencePoint", SetDistanceReferencePoint);
		L.RegFunction("New", _CreateUnityEngine_CullingGroup);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("onStateChanged", get_onStateChanged, set_onStateChanged);
		L.RegVar("enabled", get_enabled, set_enabled);
		L.RegVar("targetCamera", get_targetCamera, set_targetCamera);
		L.RegFunction("StateChanged", UnityEngine_CullingGroup_StateChanged);
		L.EndClass();
	}

	/// <summary>
	/// Only the zero-argument form is accepted. New(x) with any argument raises the
	/// invalid-arguments error rather than ignoring x.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateUnityEngine_CullingGroup(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				UnityEngine.CullingGroup obj = new UnityEngine.CullingGroup();
				// PushObject hands Lua a reference to the new instance, so later calls through
				// this class act on that same object.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.CullingGroup.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Dispose(IntPtr L)
	{
		try
		{
			// CheckArgsCount(L, 1) leaves room for the instance alone, so obj:Dispose() passes the
			// count check.
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
			obj.Dispose();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBoundingSpheres(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
			// Slot 2 is read as an array of BoundingSphere values through CheckStructArray before
			// the engine call.
			UnityEngine.BoundingSphere[] arg0 = ToLua.CheckStructArray<UnityEngine.BoundingSphere>(L, 2);
			obj.SetBoundingSpheres(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBoundingSphereCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
			// Lua numbers arrive as doubles and the int cast truncates toward zero, so passing 2.9
			// sets a count of 2.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.SetBoundingSphereCount(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int EraseSwapBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
			// The index goes through the same truncation, so 1.9 erases entry 1.
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.EraseSwapBack(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int QueryIndices(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Overloads are tried in order. With four arguments, slot 2 decides the branch: a
			// boolean selects this one and a number selects the next. Five arguments go to the
			// third form, and any other count raises the invalid-arguments error.
			if (count == 4 && TypeChecker.CheckTypes<System.Boolean, System.Int32[], System.Int32>(L, 2))
			{
				UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
				// CheckTypes has already matched slots 2 to 4, so these reads use the unchecked
				// lua_to* and ToNumberArray forms.
				System.Boolean arg0 = LuaDLL.lua_toboolean(L, 2);
				System.Int32[] arg1 = ToLua.ToNumberArray<System.Int32>(L, 3);
				System.Int32 arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				System.Int32 o = obj.QueryIndices(arg0,arg1,arg2);
				// The Int32 returned by QueryIndices is the only value pushed, which is why the
				// wrapper reports 1 result.
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && TypeChecker.CheckTypes<System.Int32, System.Int32[], System.Int32>(L, 2))
			{
				UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
				System.Int32 arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				System.Int32[] arg1 = ToLua.ToNumberArray<System.Int32>(L, 3);
				System.Int32 arg2 = (int)LuaDLL.lua_tonumber(L, 4);
				System.Int32 o = obj.QueryIndices(arg0,arg1,arg2);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 5)
			{
				UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
				// This branch has no type pre-check, so each slot is read with a luaL_check* or
				// CheckNumberArray call that raises an error on a mismatch.
				System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
				System.Int32 arg1 = (int)LuaDLL.luaL_checknumber(L, 3);
				System.Int32[] arg2 = ToLua.CheckNumberArray<System.Int32>(L, 4);
				System.Int32 arg3 = (int)LuaDLL.luaL_checknumber(L, 5);
				System.Int32 o = obj.QueryIndices(arg0,arg1,arg2,arg3);
				LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.CullingGroup.QueryIndices");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsVisible(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Boolean o = obj.IsVisible(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDistance(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
			System.Int32 arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			System.Int32 o = obj.GetDistance(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetBoundingDistances(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
			// Slot 2 becomes a Single array, so each Lua double is narrowed to float before
			// SetBoundingDistances receives it.
			System.Single[] arg0 = ToLua.CheckNumberArray<System.Single>(L, 2);
			obj.SetBoundingDistances(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetDistanceReferencePoint(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Vector3 is tested before Transform, so a Vector3 in slot 2 always takes this branch.
			// A value matching neither type, or a count other than 2, raises the invalid-arguments
			// error.
			if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Vector3>(L, 2))
			{
				UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
				UnityEngine.Vector3 arg0 = ToLua.ToVector3(L, 2);
				obj.SetDistanceReferencePoint(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes<UnityEngine.Transform>(L, 2))
			{
				UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)ToLua.CheckObject<UnityEngine.CullingGroup>(L, 1);
				// CheckTypes has already confirmed the Transform, so a plain ToObject and cast are
				// enough here.
				UnityEngine.Transform arg0 = (UnityEngine.Transform)ToLua.ToObject(L, 2);
				obj.SetDistanceReferencePoint(arg0);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: UnityEngine.CullingGroup.SetDistanceReferencePoint");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_onStateChanged(IntPtr L)
	{
		// Property accessors read self with ToObject rather than CheckObject. They let the cast or
		// member access throw, so the catch can report a nil self with the message below.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)o;
			UnityEngine.CullingGroup.StateChanged ret = obj.onStateChanged;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onStateChanged on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_enabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)o;
			System.Boolean ret = obj.enabled;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enabled on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_targetCamera(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)o;
			UnityEngine.Camera ret = obj.targetCamera;
			// The Camera result goes out through PushSealed rather than the generic Push used for
			// the delegate in get_onStateChanged.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index targetCamera on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_onStateChanged(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)o;
			// CheckDelegate converts slot 2 into a StateChanged delegate. The plain assignment
			// replaces the current handler rather than adding to it.
			UnityEngine.CullingGroup.StateChanged arg0 = (UnityEngine.CullingGroup.StateChanged)ToLua.CheckDelegate<UnityEngine.CullingGroup.StateChanged>(L, 2);
			obj.onStateChanged = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index onStateChanged on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_enabled(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)o;
			System.Boolean arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.enabled = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index enabled on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_targetCamera(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			UnityEngine.CullingGroup obj = (UnityEngine.CullingGroup)o;
			// Passing typeof(Camera) makes CheckObject validate slot 2 before the cast.
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckObject(L, 2, typeof(UnityEngine.Camera));
			obj.targetCamera = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index targetCamera on a nil value");
		}
	}

	/// <summary>
	/// Builds a StateChanged delegate from a Lua function. StateChanged(func) wraps the function
	/// alone, and StateChanged(func, self) also binds a table through Create(func, self).
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnityEngine_CullingGroup_StateChanged(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);
			// The function in slot 1 is checked before the count is used, so a non-function fails
			// even when a table follows.
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);

			if (count == 1)
			{
				Delegate arg0 = DelegateTraits<UnityEngine.CullingGroup.StateChanged>.Create(func);
				ToLua.Push(L, arg0);
			}
			else
			{
				// Any count above one takes this branch, but only slot 2 is read, and it must be a
				// table.
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate arg0 = DelegateTraits<UnityEngine.CullingGroup.StateChanged>.Create(func, self);
				ToLua.Push(L, arg0);
			}

			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
