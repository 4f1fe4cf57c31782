/*
 * Registers Game.Logic.MeshVerticesComponent for Lua as a MonoBehaviour subtype, adding only
 * equality and tostring of its own.
 */
using System;
using LuaInterface;

public class Game_Logic_MeshVerticesComponentWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Logic.MeshVerticesComponent), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int op_Equality(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.ToObject(L, 1);
			UnityEngine.Object arg1 = (UnityEngine.Object)ToLua.ToObject(L, 2);
			// Unity's == on UnityEngine.Object is used, so a destroyed component compares equal to
			// nil.
			bool o = arg0 == arg1;
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
