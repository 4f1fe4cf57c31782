/*
 * Exposes the HideFlags enum to Lua as a table of read-only constants, with one getter per member
 * plus IntToEnum. Register also installs CheckType and Push into the generic TypeTraits and
 * StackTraits hooks, so other bindings can check and push this enum without knowing its wrapper.
 */
using System;
using LuaInterface;

public class UnityEngine_HideFlagsWrap
{
	public static void Register(LuaState L)
	{
		// The RegVar entries pass null setters, so Lua code can read these constants but not
		// assign them.
		L.BeginEnum(typeof(UnityEngine.HideFlags));
		L.RegVar("None", get_None, null);
		L.RegVar("HideInHierarchy", get_HideInHierarchy, null);
		L.RegVar("HideInInspector", get_HideInInspector, null);
		L.RegVar("DontSaveInEditor", get_DontSaveInEditor, null);
		L.RegVar("NotEditable", get_NotEditable, null);
		L.RegVar("DontSaveInBuild", get_DontSaveInBuild, null);
		L.RegVar("DontUnloadUnusedAsset", get_DontUnloadUnusedAsset, null);
		L.RegVar("DontSave", get_DontSave, null);
		L.RegVar("HideAndDontSave", get_HideAndDontSave, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These static hooks are set once per enum type, and Register must run before any binding
		// relies on them.
		TypeTraits<UnityEngine.HideFlags>.Check = CheckType;
		StackTraits<UnityEngine.HideFlags>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.HideFlags arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.HideFlags), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_None(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.None);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HideInHierarchy(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.HideInHierarchy);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HideInInspector(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.HideInInspector);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DontSaveInEditor(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.DontSaveInEditor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NotEditable(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.NotEditable);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DontSaveInBuild(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.DontSaveInBuild);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DontUnloadUnusedAsset(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.DontUnloadUnusedAsset);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_DontSave(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.DontSave);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_HideAndDontSave(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.HideFlags.HideAndDontSave);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-number, giving None. The double is truncated, so 3.9
		// becomes 3, and the int is cast without a range check, which means unnamed values and
		// flag combinations pass through unchanged.
		UnityEngine.HideFlags arg0 = (UnityEngine.HideFlags)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
