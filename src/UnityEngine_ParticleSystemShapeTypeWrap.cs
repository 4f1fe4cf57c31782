using System;
using UnityEngine;
using LuaInterface;

#if UNITY_5_3_OR_NEWER || UNITY_5 || UNITY_4_7
public class UnityEngine_ParticleSystemShapeTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(UnityEngine.ParticleSystemShapeType));
		L.RegVar("Sphere", get_Sphere, null);
		L.RegVar("Hemisphere", get_Hemisphere, null);
		L.RegVar("Cone", get_Cone, null);
		L.RegVar("Box", get_Box, null);
		L.RegVar("Mesh", get_Mesh, null);
		L.RegVar("ConeVolume", get_ConeVolume, null);
		L.RegVar("Circle", get_Circle, null);
		L.RegVar("SingleSidedEdge", get_SingleSidedEdge, null);
		L.RegVar("MeshRenderer", get_MeshRenderer, null);
		L.RegVar("SkinnedMeshRenderer", get_SkinnedMeshRenderer, null);
		L.RegVar("BoxShell", get_BoxShell, null);
		L.RegVar("BoxEdge", get_BoxEdge, null);
		L.RegVar("Donut", get_Donut, null);
		L.RegVar("Rectangle", get_Rectangle, null);
		L.RegVar("Sprite", get_Sprite, null);
		L.RegVar("SpriteRenderer", get_SpriteRenderer, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		TypeTraits<UnityEngine.ParticleSystemShapeType>.Check = CheckType;
		StackTraits<UnityEngine.ParticleSystemShapeType>.Push = Push;
	}

	static void Push(IntPtr L, UnityEngine.ParticleSystemShapeType arg)
	{
		ToLua.Push(L, arg);
	}

	static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemShapeType), L, pos);
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Sphere(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Sphere);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Hemisphere(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Hemisphere);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Cone(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Cone);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Box(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Box);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Mesh(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Mesh);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ConeVolume(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.ConeVolume);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Circle(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Circle);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SingleSidedEdge(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.SingleSidedEdge);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_MeshRenderer(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.MeshRenderer);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SkinnedMeshRenderer(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.SkinnedMeshRenderer);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_BoxShell(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.BoxShell);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_BoxEdge(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.BoxEdge);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Donut(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Donut);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Rectangle(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Rectangle);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Sprite(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.Sprite);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SpriteRenderer(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.ParticleSystemShapeType.SpriteRenderer);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
		UnityEngine.ParticleSystemShapeType o = (UnityEngine.ParticleSystemShapeType)arg0;
		ToLua.Push(L, o);
		return 1;
	}
}

#endif
