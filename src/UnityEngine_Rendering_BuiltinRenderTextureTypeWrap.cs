/*
 * Makes the BuiltinRenderTextureType enum available to Lua scripts through the ToLua binding
 * layer. Register fills an enum table on the LuaState with one read-only entry per member, each
 * backed by a getter that pushes that constant, and adds IntToEnum for turning numbers into the
 * type. Once the table is closed, it stores CheckType and Push in the static TypeTraits and
 * StackTraits slots for the enum, so generic marshalling code can test and push values of this
 * type. Each callback returns the count of values it left on the Lua stack, as the Lua C
 * convention requires.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_BuiltinRenderTextureTypeWrap
{
	public static void Register(LuaState L)
	{
		// BeginEnum and EndEnum bracket the registrations for this type, so a RegVar for a new
		// member belongs between them.
		L.BeginEnum(typeof(UnityEngine.Rendering.BuiltinRenderTextureType));
		// Null is passed as the setter, so each entry gets only a getter: Lua can read the
		// constant, but this class offers no way to assign it.
		L.RegVar("PropertyName", get_PropertyName, null);
		L.RegVar("BufferPtr", get_BufferPtr, null);
		L.RegVar("RenderTexture", get_RenderTexture, null);
		L.RegVar("BindableTexture", get_BindableTexture, null);
		L.RegVar("None", get_None, null);
		L.RegVar("CurrentActive", get_CurrentActive, null);
		L.RegVar("CameraTarget", get_CameraTarget, null);
		L.RegVar("Depth", get_Depth, null);
		L.RegVar("DepthNormals", get_DepthNormals, null);
		L.RegVar("ResolvedDepth", get_ResolvedDepth, null);
		L.RegVar("GBuffer0", get_GBuffer0, null);
		L.RegVar("GBuffer1", get_GBuffer1, null);
		L.RegVar("GBuffer2", get_GBuffer2, null);
		L.RegVar("GBuffer3", get_GBuffer3, null);
		L.RegVar("Reflections", get_Reflections, null);
		L.RegVar("MotionVectors", get_MotionVectors, null);
		L.RegVar("GBuffer4", get_GBuffer4, null);
		L.RegVar("GBuffer5", get_GBuffer5, null);
		L.RegVar("GBuffer6", get_GBuffer6, null);
		L.RegVar("GBuffer7", get_GBuffer7, null);
		L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // These generic static slots belong to the enum type itself, so the assignments are shared
        // by every LuaState and overwrite any delegate set before.
        TypeTraits<UnityEngine.Rendering.BuiltinRenderTextureType>.Check = CheckType;
        StackTraits<UnityEngine.Rendering.BuiltinRenderTextureType>.Push = Push;
    }

    static void Push(IntPtr L, UnityEngine.Rendering.BuiltinRenderTextureType arg)
    {
        ToLua.Push(L, arg);
    }

    /// <summary>
    /// Asks TypeChecker whether the Lua value at stack index pos is accepted as this enum; Register
    /// installs it as the Check delegate.
    /// </summary>
    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.BuiltinRenderTextureType), L, pos);
    }

    /// <summary>
    /// The attribute lets native Lua call this static method as a LuaCSFunction in ahead-of-time
    /// compiled builds.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_PropertyName(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.PropertyName);
		// The return value is 1 because one result, the pushed constant, is on the stack.
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BufferPtr(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.BufferPtr);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_RenderTexture(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.RenderTexture);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BindableTexture(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.BindableTexture);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_None(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.None);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_CurrentActive(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.CurrentActive);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_CameraTarget(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.CameraTarget);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Depth(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.Depth);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_DepthNormals(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.DepthNormals);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_ResolvedDepth(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.ResolvedDepth);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GBuffer0(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer0);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GBuffer1(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer1);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GBuffer2(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer2);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GBuffer3(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer3);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_Reflections(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.Reflections);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_MotionVectors(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.MotionVectors);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GBuffer4(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer4);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GBuffer5(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer5);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GBuffer6(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer6);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_GBuffer7(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.BuiltinRenderTextureType.GBuffer7);
		return 1;
	}

	/// <summary>
	/// Lua scripts call this with a number to build a value of the enum from its integer form.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// lua_tonumber reads slot 1 as a double and the int cast truncates toward zero, so 3.9
		// becomes 3 and -1.5 becomes -1; the enum cast does not check that the integer names a
		// member.
		UnityEngine.Rendering.BuiltinRenderTextureType arg0 = (UnityEngine.Rendering.BuiltinRenderTextureType)(int)LuaDLL.lua_tonumber(L, 1);
		ToLua.Push(L, arg0);
		return 1;
	}
}
