/*
 * Exposes the Spine.Unity.UpdateMode enum to Lua, with each member as a read-only value and
 * IntToEnum to convert a number. Register also installs Check and Push hooks so generic ToLua code
 * can type-check and push this enum.
 */
using System;
using LuaInterface;

public class Spine_Unity_UpdateModeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(global::Spine.Unity.UpdateMode));
		L.RegVar("Nothing", get_Nothing, null);
		L.RegVar("OnlyAnimationStatus", get_OnlyAnimationStatus, null);
		L.RegVar("OnlyEventTimelines", get_OnlyEventTimelines, null);
		L.RegVar("EverythingExceptMesh", get_EverythingExceptMesh, null);
		L.RegVar("FullUpdate", get_FullUpdate, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These hooks are set after EndEnum. Generic TypeChecker and StackTraits calls for
		// UpdateMode then use CheckType and Push below.
		TypeTraits<global::Spine.Unity.UpdateMode>.Check = CheckType;
		StackTraits<global::Spine.Unity.UpdateMode>.Push = Push;
	}

	static void Push(IntPtr L, global::Spine.Unity.UpdateMode arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(global::Spine.Unity.UpdateMode), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Nothing(IntPtr L)
	{
		ToLua.Push(L, global::Spine.Unity.UpdateMode.Nothing);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnlyAnimationStatus(IntPtr L)
	{
		ToLua.Push(L, global::Spine.Unity.UpdateMode.OnlyAnimationStatus);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_OnlyEventTimelines(IntPtr L)
	{
		ToLua.Push(L, global::Spine.Unity.UpdateMode.OnlyEventTimelines);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_EverythingExceptMesh(IntPtr L)
	{
		ToLua.Push(L, global::Spine.Unity.UpdateMode.EverythingExceptMesh);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FullUpdate(IntPtr L)
	{
		ToLua.Push(L, global::Spine.Unity.UpdateMode.FullUpdate);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// No range check is made. The double from Lua is truncated by the int cast, so 2.7 becomes
		// 2, and any integer, even one matching no member, becomes an UpdateMode value.
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		global::Spine.Unity.UpdateMode o = (global::Spine.Unity.UpdateMode)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}
