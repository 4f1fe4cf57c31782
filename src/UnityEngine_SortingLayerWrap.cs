/*
 * Binds Unity's SortingLayer struct to Lua. Register lists each exposed function and property,
 * plus a LayerCallback delegate constructor, under the SortingLayer class table. Each private
 * callback reads its arguments off the Lua stack, calls the Unity member, pushes the result and
 * returns how many values it pushed. Instance getters take the struct from position 1, while the
 * static setters read the new delegate from position 2. Every callback except New catches managed
 * exceptions and turns them into Lua errors through toluaL_exception.
 */
using System;
using LuaInterface;
using UnityEngine;

public class UnityEngine_SortingLayerWrap
{
	public static void Register(LuaState L)
	{
		// Passing null as the base type registers SortingLayer with no Lua parent class.
		L.BeginClass(typeof(SortingLayer), null);
		L.RegFunction("GetLayerValueFromID", GetLayerValueFromID);
		L.RegFunction("GetLayerValueFromName", GetLayerValueFromName);
		L.RegFunction("NameToID", NameToID);
		L.RegFunction("IDToName", IDToName);
		L.RegFunction("IsValid", IsValid);
		L.RegFunction("New", _CreateUnityEngine_SortingLayer);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("onLayerAdded", get_onLayerAdded, set_onLayerAdded);
		L.RegVar("onLayerRemoved", get_onLayerRemoved, set_onLayerRemoved);
		// A null setter makes id, name, value and layers read-only from Lua; only the two callback
		// properties accept assignment.
		L.RegVar("id", get_id, null);
		L.RegVar("name", get_name, null);
		L.RegVar("value", get_value, null);
		L.RegVar("layers", get_layers, null);
		// LayerCallback is registered as a function that builds a delegate from Lua arguments.
		L.RegFunction("LayerCallback", UnityEngine_SortingLayer_LayerCallback);
		L.EndClass();
	}

	/// <summary>
	/// Ignores any arguments and pushes default(SortingLayer), so New yields the zero-initialised
	/// struct rather than a layer looked up by name or id.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateUnityEngine_SortingLayer(IntPtr L)
	{
		ToLua.PushValue(L, default(SortingLayer));
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLayerValueFromID(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// luaL_checknumber raises a Lua error on a non-number, and the cast truncates toward
			// zero, so an id of 3.9 is passed to Unity as 3.
			int num = SortingLayer.GetLayerValueFromID((int)LuaDLL.luaL_checknumber(L, 1));
			LuaDLL.lua_pushinteger(L, num);
			// The return value is the count of results left on the Lua stack for the caller.
			result = 1;
		}
		catch (Exception ex)
		{
			// Converts any managed exception thrown above into a Lua error and returns the count
			// that helper reports.
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetLayerValueFromName(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// CheckString validates position 1 as a string before the name reaches Unity.
			string name = ToLua.CheckString(L, 1);
			int num = SortingLayer.GetLayerValueFromName(name);
			LuaDLL.lua_pushinteger(L, num);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int NameToID(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string name = ToLua.CheckString(L, 1);
			int num = SortingLayer.NameToID(name);
			LuaDLL.lua_pushinteger(L, num);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IDToName(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string s = SortingLayer.IDToName((int)LuaDLL.luaL_checknumber(L, 1));
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IsValid(IntPtr L)
	{
		int result;
		try
		{
			ToLua.CheckArgsCount(L, 1);
			// Uses the same truncating conversion as GetLayerValueFromID, and the answer goes back
			// as a Lua boolean.
			bool value = SortingLayer.IsValid((int)LuaDLL.luaL_checknumber(L, 1));
			LuaDLL.lua_pushboolean(L, value);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onLayerAdded(IntPtr L)
	{
		int result;
		try
		{
			// Takes nothing from the stack and pushes whatever delegate the static field currently
			// holds.
			ToLua.Push(L, SortingLayer.onLayerAdded);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_onLayerRemoved(IntPtr L)
	{
		int result;
		try
		{
			ToLua.Push(L, SortingLayer.onLayerRemoved);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_id(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			// Position 1 is the Lua-side SortingLayer value. If obj is null, unboxing it throws,
			// and the catch hands obj and the nil-index message to the exception helper.
			obj = ToLua.ToObject(L, 1);
			SortingLayer sortingLayer = (SortingLayer)obj;
			int value = sortingLayer.id;
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, obj, "attempt to index id on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_name(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SortingLayer sortingLayer = (SortingLayer)obj;
			// Follows the same self-from-position-1 pattern as get_id, but pushes a string.
			string s = sortingLayer.name;
			LuaDLL.lua_pushstring(L, s);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, obj, "attempt to index name on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_value(IntPtr L)
	{
		object obj = null;
		int result;
		try
		{
			obj = ToLua.ToObject(L, 1);
			SortingLayer sortingLayer = (SortingLayer)obj;
			int value = sortingLayer.value;
			LuaDLL.lua_pushinteger(L, value);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex, obj, "attempt to index value on a nil value");
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_layers(IntPtr L)
	{
		int result;
		try
		{
			// layers is static, so no self argument is read.
			ToLua.Push(L, SortingLayer.layers);
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onLayerAdded(IntPtr L)
	{
		int result;
		try
		{
			// The new value must convert to a LayerCallback delegate from position 2, and position
			// 1 is not read.
			object value = ToLua.CheckDelegate<SortingLayer.LayerCallback>(L, 2);
			SortingLayer.onLayerAdded = (SortingLayer.LayerCallback)value;
			// Setters push nothing, hence zero results.
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_onLayerRemoved(IntPtr L)
	{
		int result;
		try
		{
			object value = ToLua.CheckDelegate<SortingLayer.LayerCallback>(L, 2);
			SortingLayer.onLayerRemoved = (SortingLayer.LayerCallback)value;
			result = 0;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int UnityEngine_SortingLayer_LayerCallback(IntPtr L)
	{
		int result;
		try
		{
			// The argument count picks the overload. Position 1 must be a function, so zero
			// arguments fail there. With exactly one argument only the function is wrapped, and
			// with two or more a table is also taken.
			int num = LuaDLL.lua_gettop(L);
			LuaFunction func = ToLua.CheckLuaFunction(L, 1);
			if (num == 1)
			{
				Delegate delegate_ = DelegateTraits<SortingLayer.LayerCallback>.Create(func);
				ToLua.Push(L, delegate_);
			}
			else
			{
				// The table at position 2 is bound together with the function into the delegate,
				// and arguments past position 2 are not read.
				LuaTable self = ToLua.CheckLuaTable(L, 2);
				Delegate delegate_2 = DelegateTraits<SortingLayer.LayerCallback>.Create(func, self);
				ToLua.Push(L, delegate_2);
			}
			result = 1;
		}
		catch (Exception ex)
		{
			result = LuaDLL.toluaL_exception(L, ex);
		}
		return result;
	}
}
