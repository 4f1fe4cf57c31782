/*
 * Gives Lua read-only access to each CopyTextureSupport member and a way to turn a number into
 * that enum. The values come from the getters and IntToEnum registered between BeginEnum and
 * EndEnum. The final two assignments in Register route generic pushes and type checks for this
 * enum through Push and CheckType.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_CopyTextureSupportWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.Rendering.CopyTextureSupport));
		// Each RegVar pairs a Lua field name with the getter that produces its value.
		L.RegVar("None", get_None, null);
		L.RegVar("Basic", get_Basic, null);
		L.RegVar("Copy3D", get_Copy3D, null);
		L.RegVar("DifferentTypes", get_DifferentTypes, null);
		L.RegVar("TextureToRT", get_TextureToRT, null);
		L.RegVar("RTToTexture", get_RTToTexture, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These hooks are set only after EndEnum closes the enum table.
		TypeTraits<UnityEngine.Rendering.CopyTextureSupport>.Check = CheckType;
		StackTraits<UnityEngine.Rendering.CopyTextureSupport>.Push = Push;
	}

	private static void Push(IntPtr L, UnityEngine.Rendering.CopyTextureSupport arg)
	{
		ToLua.Push(L, (Enum)arg);
	}

	private static bool CheckType(IntPtr L, int pos)
	{
		// CheckType reports whether the Lua value at stack index pos is usable as this enum type,
		// and leaves the decision to TypeChecker.
		return TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.CopyTextureSupport), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_None(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CopyTextureSupport.None);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Basic(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CopyTextureSupport.Basic);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_Copy3D(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CopyTextureSupport.Copy3D);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_DifferentTypes(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CopyTextureSupport.DifferentTypes);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_TextureToRT(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CopyTextureSupport.TextureToRT);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int get_RTToTexture(IntPtr L)
	{
		ToLua.Push(L, (Enum)UnityEngine.Rendering.CopyTextureSupport.RTToTexture);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// Under the Lua C API a non-numeric first argument reads as 0, so it is converted as the
		// value 0.
		int value = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.Rendering.CopyTextureSupport result = (UnityEngine.Rendering.CopyTextureSupport)value;
		ToLua.Push(L, (Enum)result);
		return 1;
	}
}
