/*
 * Exposes the CubemapFace enum to Lua as a read-only table. Register opens an enum block, binds
 * one getter per member plus IntToEnum, and closes the block. It then installs CheckType and Push
 * as the generic TypeTraits and StackTraits hooks for this enum type. Each getter ignores the
 * stack, pushes one constant and reports one result.
 */
using System;
using LuaInterface;

public class UnityEngine_CubemapFaceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.CubemapFace));
		L.RegVar("Unknown", get_Unknown, null);
		L.RegVar("PositiveX", get_PositiveX, null);
		L.RegVar("NegativeX", get_NegativeX, null);
		L.RegVar("PositiveY", get_PositiveY, null);
		L.RegVar("NegativeY", get_NegativeY, null);
		L.RegVar("PositiveZ", get_PositiveZ, null);
		L.RegVar("NegativeZ", get_NegativeZ, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These hooks are set after the enum table is closed. Static fields of a generic class
		// exist once per closed type, so a later assignment for CubemapFace would replace these.
		TypeTraits<UnityEngine.CubemapFace>.Check = CheckType;
		StackTraits<UnityEngine.CubemapFace>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.CubemapFace arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.CubemapFace), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Unknown(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CubemapFace.Unknown);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PositiveX(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CubemapFace.PositiveX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NegativeX(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CubemapFace.NegativeX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PositiveY(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CubemapFace.PositiveY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NegativeY(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CubemapFace.NegativeY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PositiveZ(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CubemapFace.PositiveZ);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_NegativeZ(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CubemapFace.NegativeZ);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber yields 0 for a non-numeric argument, and the int cast truncates toward
		// zero, so 3.7 becomes 3. C# enum casts do no range check, so 99 yields a CubemapFace
		// value that has no named member.
		UnityEngine.CubemapFace arg0 = (UnityEngine.CubemapFace)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
