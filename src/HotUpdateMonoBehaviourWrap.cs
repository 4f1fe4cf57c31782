/*
 * Registers HotUpdateMonoBehaviour with a LuaState as a subclass of MonoBehaviour whose only own
 * entries are equality and string conversion.
 */
using System;
using LuaInterface;

public class HotUpdateMonoBehaviourWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(HotUpdateMonoBehaviour), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("__eq", op_Equality);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int op_Equality(System.IntPtr L)
	{
		try
		{
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object o1 = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object o2 = (UnityEngine.Object)ToLua.ToObject(L, 2);
            // Uses UnityEngine.Object's overloaded ==, so a destroyed object compares equal to
            // null.
            bool o = o1 == o2;
            LuaDLL.lua_pushboolean(L, o);
            return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

}
