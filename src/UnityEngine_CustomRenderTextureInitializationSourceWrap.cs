/*
 * Exposes the CustomRenderTextureInitializationSource enum to Lua. Register adds its two members
 * as read-only getters plus IntToEnum, then installs CheckType and Push as the generic check and
 * push hooks for this enum type.
 */
using System;
using LuaInterface;

public class UnityEngine_CustomRenderTextureInitializationSourceWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.CustomRenderTextureInitializationSource));
		L.RegVar("TextureAndColor", get_TextureAndColor, null);
		L.RegVar("Material", get_Material, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.CustomRenderTextureInitializationSource>.Check = CheckType;
		StackTraits<UnityEngine.CustomRenderTextureInitializationSource>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.CustomRenderTextureInitializationSource arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.CustomRenderTextureInitializationSource), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TextureAndColor(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CustomRenderTextureInitializationSource.TextureAndColor);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Material(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.CustomRenderTextureInitializationSource.Material);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// A non-numeric argument reads as 0 and fractions truncate toward zero, so 1.5 becomes 1.
		// An int with no named member still casts without error.
		UnityEngine.CustomRenderTextureInitializationSource arg0 = (UnityEngine.CustomRenderTextureInitializationSource)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
