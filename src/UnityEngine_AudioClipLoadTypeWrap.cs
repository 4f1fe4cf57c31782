/*
 * Exposes the AudioClipLoadType enum to Lua as three read-only named values and an IntToEnum
 * converter, and installs its check and push hooks in the generic traits.
 */
using System;
using LuaInterface;

public class UnityEngine_AudioClipLoadTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.AudioClipLoadType));
		// A null setter leaves each member read-only from Lua.
		L.RegVar("DecompressOnLoad", get_DecompressOnLoad, null);
		L.RegVar("CompressedInMemory", get_CompressedInMemory, null);
		L.RegVar("Streaming", get_Streaming, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.AudioClipLoadType>.Check = CheckType;
		StackTraits<UnityEngine.AudioClipLoadType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.AudioClipLoadType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.AudioClipLoadType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DecompressOnLoad(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioClipLoadType.DecompressOnLoad);
		// Each getter returns 1, the count of values it left on the Lua stack.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CompressedInMemory(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioClipLoadType.CompressedInMemory);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Streaming(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.AudioClipLoadType.Streaming);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// The Lua number is truncated to int with no range check, so 2.9 becomes 2, and 7 gives an
		// enum value with no name.
		UnityEngine.AudioClipLoadType arg0 = (UnityEngine.AudioClipLoadType)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
