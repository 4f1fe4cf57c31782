/*
 * Exposes BlendModeMaterials.ReplacementMaterial to Lua through tolua, so scripts can create one
 * and read or write its page name and material. Register links each Lua name to a static callback
 * that takes self from stack slot 1 and, for setters, the new value from slot 2. An exception
 * thrown in any callback is returned to Lua as a Lua error.
 */
using System;
using LuaInterface;

public class Spine_Unity_BlendModeMaterials_ReplacementMaterialWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Spine.Unity.BlendModeMaterials.ReplacementMaterial), typeof(System.Object), null);
		L.RegFunction("New", new LuaCSFunction(_CreateSpine_Unity_BlendModeMaterials_ReplacementMaterial));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("pageName", new LuaCSFunction(get_pageName), new LuaCSFunction(set_pageName));
		L.RegVar("material", new LuaCSFunction(get_material), new LuaCSFunction(set_material));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int _CreateSpine_Unity_BlendModeMaterials_ReplacementMaterial(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only New() with no arguments builds an instance. A colon call or any argument makes
			// the count nonzero and raises the error.
			if (count == 0)
			{
				Spine.Unity.BlendModeMaterials.ReplacementMaterial obj = new Spine.Unity.BlendModeMaterials.ReplacementMaterial();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Spine.Unity.BlendModeMaterials.ReplacementMaterial.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_pageName(IntPtr L)
	{
		object o = null;

		try
		{
			// ToObject does not check the type, so a nil self becomes null, and the resulting
			// exception is reported with the nil-index message.
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials.ReplacementMaterial obj = (Spine.Unity.BlendModeMaterials.ReplacementMaterial)o;
			string ret = obj.pageName;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pageName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_material(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials.ReplacementMaterial obj = (Spine.Unity.BlendModeMaterials.ReplacementMaterial)o;
			UnityEngine.Material ret = obj.material;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index material on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_pageName(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials.ReplacementMaterial obj = (Spine.Unity.BlendModeMaterials.ReplacementMaterial)o;
			// The field is set only after CheckString returns, so a rejected argument leaves
			// pageName unchanged.
			string arg0 = ToLua.CheckString(L, 2);
			obj.pageName = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index pageName on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_material(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Spine.Unity.BlendModeMaterials.ReplacementMaterial obj = (Spine.Unity.BlendModeMaterials.ReplacementMaterial)o;
			// The material setter keeps the same order: CheckMaterial runs before the assignment,
			// so a value that is not a Material raises a Lua error and the field keeps its old
			// value.
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.material = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index material on a nil value");
		}
	}
}
