/*
 * Gives Lua read and write access to UIAtlasInfo.atlasFolder, plus an __eq that compares through
 * UnityEngine.Object equality. The getter and setter take the component at stack index 1.
 */
using System;
using LuaInterface;

public class UIAtlasInfoWrap
{
	/// <summary>
	/// Registers UIAtlasInfo as a MonoBehaviour subclass: its atlas folder.
	/// </summary>
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(UIAtlasInfo), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("__eq", new LuaCSFunction(op_Equality));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.RegVar("atlasFolder", new LuaCSFunction(get_atlasFolder), new LuaCSFunction(set_atlasFolder));
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception ex)
		{
			return LuaDLL.toluaL_exception(L, ex);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_atlasFolder(IntPtr L)
	{
		// obj is declared outside the try so the catch can report it when the receiver is nil.
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			string ret = ((UIAtlasInfo)obj).atlasFolder;
			LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index atlasFolder on a nil value");
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int set_atlasFolder(IntPtr L)
	{
		object obj = null;

		try
		{
			obj = ToLua.ToObject(L, 1);
			UIAtlasInfo self = (UIAtlasInfo)obj;
			// CheckString requires a string at index 2; the receiver itself is only cast, so a
			// wrong receiver type ends in the catch.
			string arg0 = ToLua.CheckString(L, 2);
			self.atlasFolder = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, obj, "attempt to index atlasFolder on a nil value");
		}
	}
}
