/*
 * Publishes the twelve PassType members to Lua as read-only enum variables, plus an IntToEnum
 * function. Each getter pushes one fixed PassType value. After the table is closed, CheckType and
 * Push are installed in TypeTraits<PassType> and StackTraits<PassType>, so other binding code can
 * test for and push PassType values without knowing this class.
 */
using System;
using LuaInterface;
using UnityEngine.Rendering;

public class UnityEngine_Rendering_PassTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginEnum(typeof(PassType));
		L.RegVar("Normal", get_Normal, null);
		L.RegVar("Vertex", get_Vertex, null);
		L.RegVar("VertexLM", get_VertexLM, null);
		L.RegVar("ForwardBase", get_ForwardBase, null);
		L.RegVar("ForwardAdd", get_ForwardAdd, null);
		L.RegVar("ShadowCaster", get_ShadowCaster, null);
		L.RegVar("Deferred", get_Deferred, null);
		L.RegVar("Meta", get_Meta, null);
		L.RegVar("MotionVectors", get_MotionVectors, null);
		L.RegVar("ScriptableRenderPipeline", get_ScriptableRenderPipeline, null);
		L.RegVar("ScriptableRenderPipelineDefaultUnlit", get_ScriptableRenderPipelineDefaultUnlit, null);
		L.RegVar("GrabPass", get_GrabPass, null);
		// IntToEnum is registered as a function rather than a variable, so Lua calls it with the
		// number to convert.
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
		// These assignments run after EndEnum and overwrite whatever delegates the PassType trait
		// slots held before.
		TypeTraits<PassType>.Check = CheckType;
		StackTraits<PassType>.Push = Push;
	}

	private static void Push(IntPtr L, PassType arg)
	{
		ToLua.Push(L, arg);
	}

	/// <summary>
	/// Reports whether the Lua value at stack index pos is accepted as a PassType. The decision is
	/// left entirely to TypeChecker.CheckEnumType.
	/// </summary>
	private static bool CheckType(IntPtr L, int pos)
	{
		return TypeChecker.CheckEnumType(typeof(PassType), L, pos);
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Normal(IntPtr L)
	{
		ToLua.Push(L, PassType.Normal);
		// Each getter ignores its arguments, pushes one constant and returns 1, so Lua receives
		// exactly that value.
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Vertex(IntPtr L)
	{
		ToLua.Push(L, PassType.Vertex);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_VertexLM(IntPtr L)
	{
		ToLua.Push(L, PassType.VertexLM);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ForwardBase(IntPtr L)
	{
		ToLua.Push(L, PassType.ForwardBase);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ForwardAdd(IntPtr L)
	{
		ToLua.Push(L, PassType.ForwardAdd);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ShadowCaster(IntPtr L)
	{
		ToLua.Push(L, PassType.ShadowCaster);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Deferred(IntPtr L)
	{
		ToLua.Push(L, PassType.Deferred);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_Meta(IntPtr L)
	{
		ToLua.Push(L, PassType.Meta);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_MotionVectors(IntPtr L)
	{
		ToLua.Push(L, PassType.MotionVectors);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScriptableRenderPipeline(IntPtr L)
	{
		ToLua.Push(L, PassType.ScriptableRenderPipeline);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_ScriptableRenderPipelineDefaultUnlit(IntPtr L)
	{
		ToLua.Push(L, PassType.ScriptableRenderPipelineDefaultUnlit);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int get_GrabPass(IntPtr L)
	{
		ToLua.Push(L, PassType.GrabPass);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int IntToEnum(IntPtr L)
	{
		// A C# enum cast does not check membership. A number such as 99 gives a PassType holding
		// 99 rather than an error.
		var arg = (PassType)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg);
		return 1;
	}
}
