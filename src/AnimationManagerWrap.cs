/*
 * Exposes the static members of AnimationManager to Lua through tolua. Register builds the Lua
 * class table once and binds each name to a static callback. When Lua calls one, the callback
 * checks the argument count, reads arguments from the Lua stack starting at index 1 (there is no
 * self, because every call here goes to a static AnimationManager member), forwards them and
 * pushes any result. Each callback returns how many values it left for Lua and converts a C#
 * exception into a Lua error.
 */
using System;
using LuaInterface;

public class AnimationManagerWrap
{
	/// <summary>
	/// Must run on the LuaState before any Lua code indexes AnimationManager. Every RegFunction and
	/// RegVar call has to sit between BeginClass and EndClass to land in this class table.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(AnimationManager), typeof(System.Object));
		L.RegFunction("CreateAnimation", CreateAnimation);
		L.RegFunction("GetAnimation", GetAnimation);
		L.RegFunction("AddAnimationClip", AddAnimationClip);
		L.RegFunction("RemoveAllVerticesAnimation", RemoveAllVerticesAnimation);
		L.RegFunction("Update", Update);
		L.RegFunction("GetAnimationNames", GetAnimationNames);
		L.RegFunction("LoadAssetCallBack", LoadAssetCallBack);
		L.RegFunction("LoadAssetNewCallBack", LoadAssetNewCallBack);
		L.RegFunction("CheckMeshCache", CheckMeshCache);
		L.RegFunction("LoadAssetFramesCallBack", LoadAssetFramesCallBack);
		L.RegFunction("ClearAll", ClearAll);
		// Lua's tostring on an AnimationManager value is handled by the shared tolua helper.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Binds GameSpeed as a Lua variable: reads go to get_GameSpeed and assignments go to
		// set_GameSpeed.
		L.RegVar("GameSpeed", get_GameSpeed, set_GameSpeed);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets AOT builds hand this static method to native Lua as a function pointer.
	/// Lua passes a MeshFilter, an int and a string array, and gets the created VerticesAnimation
	/// back.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateAnimation(IntPtr L)
	{
		try
		{
			// Exactly three arguments are accepted; any other count raises a Lua error before
			// AnimationManager is called.
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.MeshFilter arg0 = (UnityEngine.MeshFilter)ToLua.CheckObject<UnityEngine.MeshFilter>(L, 1);
			// The Lua number is truncated toward zero, so 4.8 arrives as 4.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			string[] arg2 = ToLua.CheckStringArray(L, 3);
			VerticesAnimation o = AnimationManager.CreateAnimation(arg0, arg1, arg2);
			ToLua.PushObject(L, o);
			// One result, the pushed VerticesAnimation, is handed back to Lua.
			return 1;
		}
		catch (Exception e)
		{
			// Turns the exception into a Lua error, so the failure surfaces in the calling script
			// instead of unwinding through native code.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAnimation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.MeshFilter arg0 = (UnityEngine.MeshFilter)ToLua.CheckObject<UnityEngine.MeshFilter>(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			VerticesAnimation o = AnimationManager.GetAnimation(arg0, arg1);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddAnimationClip(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			VerticesAnimation arg0 = (VerticesAnimation)ToLua.CheckObject<VerticesAnimation>(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			AnimationManager.AddAnimationClip(arg0, arg1, arg2);
			// Nothing was pushed, so the Lua call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemoveAllVerticesAnimation(IntPtr L)
	{
		try
		{
			// Zero arguments are expected, so a call that passes anything is rejected.
			ToLua.CheckArgsCount(L, 0);
			AnimationManager.RemoveAllVerticesAnimation();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Update(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AnimationManager.Update();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAnimationNames(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			string[] o = AnimationManager.GetAnimationNames(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadAssetCallBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			AnimationManager.LoadAssetCallBack(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadAssetNewCallBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			AnimationManager.LoadAssetNewCallBack(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckMeshCache(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			bool o = AnimationManager.CheckMeshCache(arg0);
			// The C# bool becomes a Lua boolean and is the only result.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadAssetFramesCallBack(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			string[] arg1 = ToLua.CheckStringArray(L, 2);
			// Reads a Lua table of numbers at index 3 as an int[] for the third parameter.
			int[] arg2 = ToLua.CheckNumberArray<int>(L, 3);
			AnimationManager.LoadAssetFramesCallBack(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearAll(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			AnimationManager.ClearAll();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_GameSpeed(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushnumber(L, AnimationManager.GameSpeed);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_GameSpeed(IntPtr L)
	{
		try
		{
			// Index 2 holds the assigned value and index 1 is not read. The double is narrowed to
			// float before it is stored.
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
			AnimationManager.GameSpeed = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
