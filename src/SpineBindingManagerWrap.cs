/*
 * Exposes the static methods of SpineBindingManager to Lua through tolua. Register declares the
 * class and maps each Lua name to a callback. Each callback reads its arguments off the Lua stack,
 * calls the matching C# overload and pushes any result back. Overloads are told apart by argument
 * count and, where two share a count, by TypeChecker.CheckTypes on the stack before anything is
 * converted. Every callback returns how many values it left on the stack, and hands a caught C#
 * exception to toluaL_exception so it reaches Lua as an error.
 */
using System;
using LuaInterface;

public class SpineBindingManagerWrap
{
	public static void Register(LuaState L)
	{
		// The class is registered with System.Object as its base; "New" is the constructor Lua
		// calls, and __tostring uses the shared tolua formatter.
		L.BeginClass(typeof(SpineBindingManager), typeof(System.Object));
		L.RegFunction("GetSlot", GetSlot);
		L.RegFunction("GetAttachment", GetAttachment);
		L.RegFunction("SetBindingObject", SetBindingObject);
		L.RegFunction("SetBindingObjectUI", SetBindingObjectUI);
		L.RegFunction("ClearBindingObject", ClearBindingObject);
		L.RegFunction("ClearBindingObjectUI", ClearBindingObjectUI);
		L.RegFunction("New", _CreateSpineBindingManager);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	/// <summary>
	/// MonoPInvokeCallback lets this static method be handed to native Lua as a function pointer;
	/// Lua calls New with no arguments, and any argument raises the error below.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateSpineBindingManager(IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed, which is what selects the
			// branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				SpineBindingManager obj = new SpineBindingManager();
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error carrying this message; its result is returned only
				// to fit the int signature.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: SpineBindingManager.New");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSlot(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Both overloads take two arguments, so the type of the first decides:
			// SkeletonAnimation here, SkeletonGraphic in the next branch. Types are already
			// checked, so ToObject and ToString convert without checking again.
			if (count == 2 && TypeChecker.CheckTypes<Spine.Unity.SkeletonAnimation, string>(L, 1))
			{
				Spine.Unity.SkeletonAnimation arg0 = (Spine.Unity.SkeletonAnimation)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				Spine.Slot o = SpineBindingManager.GetSlot(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 2 && TypeChecker.CheckTypes<Spine.Unity.SkeletonGraphic, string>(L, 1))
			{
				Spine.Unity.SkeletonGraphic arg0 = (Spine.Unity.SkeletonGraphic)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				Spine.Slot o = SpineBindingManager.GetSlot(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: SpineBindingManager.GetSlot");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAttachment(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Counts 2 and 3 each match one overload, so the Check functions validate and convert
			// in one step; the optional third argument is a Lua number narrowed to float.
			if (count == 2)
			{
				Spine.Unity.SpineAtlasAsset arg0 = (Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<Spine.Unity.SpineAtlasAsset>(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				Spine.RegionAttachment o = SpineBindingManager.GetAttachment(arg0, arg1);
				ToLua.PushObject(L, o);
				return 1;
			}
			else if (count == 3)
			{
				Spine.Unity.SpineAtlasAsset arg0 = (Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<Spine.Unity.SpineAtlasAsset>(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				Spine.RegionAttachment o = SpineBindingManager.GetAttachment(arg0, arg1, arg2);
				ToLua.PushObject(L, o);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: SpineBindingManager.GetAttachment");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetBindingObject(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Five overloads: count 2 takes (attachment, slot), count 3 takes (atlas, name, slot),
			// count 4 has two shapes, and count 5 adds a float to the four-argument skeleton form.
			if (count == 2)
			{
				Spine.RegionAttachment arg0 = (Spine.RegionAttachment)ToLua.CheckObject<Spine.RegionAttachment>(L, 1);
				Spine.Slot arg1 = (Spine.Slot)ToLua.CheckObject<Spine.Slot>(L, 2);
				SpineBindingManager.SetBindingObject(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				Spine.Unity.SpineAtlasAsset arg0 = (Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<Spine.Unity.SpineAtlasAsset>(L, 1);
				string arg1 = ToLua.CheckString(L, 2);
				Spine.Slot arg2 = (Spine.Slot)ToLua.CheckObject<Spine.Slot>(L, 3);
				SpineBindingManager.SetBindingObject(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Spine.Unity.SkeletonAnimation, Spine.Unity.SpineAtlasAsset, string, string>(L, 1))
			{
				Spine.Unity.SkeletonAnimation arg0 = (Spine.Unity.SkeletonAnimation)ToLua.ToObject(L, 1);
				Spine.Unity.SpineAtlasAsset arg1 = (Spine.Unity.SpineAtlasAsset)ToLua.ToObject(L, 2);
				string arg2 = ToLua.ToString(L, 3);
				string arg3 = ToLua.ToString(L, 4);
				SpineBindingManager.SetBindingObject(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Spine.Unity.SpineAtlasAsset, string, Spine.Slot, float>(L, 1))
			{
				Spine.Unity.SpineAtlasAsset arg0 = (Spine.Unity.SpineAtlasAsset)ToLua.ToObject(L, 1);
				string arg1 = ToLua.ToString(L, 2);
				Spine.Slot arg2 = (Spine.Slot)ToLua.ToObject(L, 3);
				// lua_tonumber is enough here because CheckTypes has already confirmed a number at
				// index 4.
				float arg3 = (float)LuaDLL.lua_tonumber(L, 4);
				SpineBindingManager.SetBindingObject(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				Spine.Unity.SkeletonAnimation arg0 = (Spine.Unity.SkeletonAnimation)ToLua.CheckObject<Spine.Unity.SkeletonAnimation>(L, 1);
				Spine.Unity.SpineAtlasAsset arg1 = (Spine.Unity.SpineAtlasAsset)ToLua.CheckObject<Spine.Unity.SpineAtlasAsset>(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				string arg3 = ToLua.CheckString(L, 4);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				SpineBindingManager.SetBindingObject(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: SpineBindingManager.SetBindingObject");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetBindingObjectUI(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Three arguments map to one overload, (SkeletonGraphic, attachment, slot), all
			// type-checked as they are read.
			if (count == 3)
			{
				Spine.Unity.SkeletonGraphic arg0 = (Spine.Unity.SkeletonGraphic)ToLua.CheckObject<Spine.Unity.SkeletonGraphic>(L, 1);
				Spine.RegionAttachment arg1 = (Spine.RegionAttachment)ToLua.CheckObject<Spine.RegionAttachment>(L, 2);
				Spine.Slot arg2 = (Spine.Slot)ToLua.CheckObject<Spine.Slot>(L, 3);
				SpineBindingManager.SetBindingObjectUI(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Spine.Unity.SkeletonGraphic, Spine.Unity.SpineAtlasAsset, string, string>(L, 1))
			{
				Spine.Unity.SkeletonGraphic arg0 = (Spine.Unity.SkeletonGraphic)ToLua.ToObject(L, 1);
				Spine.Unity.SpineAtlasAsset arg1 = (Spine.Unity.SpineAtlasAsset)ToLua.ToObject(L, 2);
				string arg2 = ToLua.ToString(L, 3);
				string arg3 = ToLua.ToString(L, 4);
				SpineBindingManager.SetBindingObjectUI(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes<Spine.Unity.SkeletonGraphic, Spine.Unity.SpineAtlasAsset, string, Spine.Slot>(L, 1))
			{
				Spine.Unity.SkeletonGraphic arg0 = (Spine.Unity.SkeletonGraphic)ToLua.ToObject(L, 1);
				Spine.Unity.SpineAtlasAsset arg1 = (Spine.Unity.SpineAtlasAsset)ToLua.ToObject(L, 2);
				string arg2 = ToLua.ToString(L, 3);
				Spine.Slot arg3 = (Spine.Slot)ToLua.ToObject(L, 4);
				SpineBindingManager.SetBindingObjectUI(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: SpineBindingManager.SetBindingObjectUI");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearBindingObject(IntPtr L)
	{
		try
		{
			// There is a single overload, so CheckArgsCount insists on exactly two arguments
			// before they are read.
			ToLua.CheckArgsCount(L, 2);
			Spine.Unity.SkeletonAnimation arg0 = (Spine.Unity.SkeletonAnimation)ToLua.CheckObject<Spine.Unity.SkeletonAnimation>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			SpineBindingManager.ClearBindingObject(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearBindingObjectUI(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Spine.Unity.SkeletonGraphic arg0 = (Spine.Unity.SkeletonGraphic)ToLua.CheckObject<Spine.Unity.SkeletonGraphic>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			SpineBindingManager.ClearBindingObjectUI(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
