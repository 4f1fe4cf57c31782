/*
 * Gives Lua scripts access to the CameraEvent enum through ToLua, in the same shape as the other
 * enum wrappers. Register opens an enum table and adds a read-only entry for each member listed
 * there, each tied to a getter that pushes its constant. It then registers IntToEnum and closes
 * the table. Next it installs CheckType and Push as the TypeTraits and StackTraits delegates for
 * CameraEvent, which lets generic binding code validate and push this enum. The getters keep no
 * state: each pushes a fixed constant and reports one result.
 */
using System;
using LuaInterface;

public class UnityEngine_Rendering_CameraEventWrap
{
	public static void Register(LuaState L)
	{
		// Everything registered up to EndEnum lands in the CameraEvent table opened here.
		L.BeginEnum(typeof(UnityEngine.Rendering.CameraEvent));
		// Each Lua name is paired with the getter of the same member and a null setter, so scripts
		// can read the value but get no assignment path from this class.
		L.RegVar("BeforeDepthTexture", get_BeforeDepthTexture, null);
		L.RegVar("AfterDepthTexture", get_AfterDepthTexture, null);
		L.RegVar("BeforeDepthNormalsTexture", get_BeforeDepthNormalsTexture, null);
		L.RegVar("AfterDepthNormalsTexture", get_AfterDepthNormalsTexture, null);
		L.RegVar("BeforeGBuffer", get_BeforeGBuffer, null);
		L.RegVar("AfterGBuffer", get_AfterGBuffer, null);
		L.RegVar("BeforeLighting", get_BeforeLighting, null);
		L.RegVar("AfterLighting", get_AfterLighting, null);
		L.RegVar("BeforeFinalPass", get_BeforeFinalPass, null);
		L.RegVar("AfterFinalPass", get_AfterFinalPass, null);
		L.RegVar("BeforeForwardOpaque", get_BeforeForwardOpaque, null);
		L.RegVar("AfterForwardOpaque", get_AfterForwardOpaque, null);
		L.RegVar("BeforeImageEffectsOpaque", get_BeforeImageEffectsOpaque, null);
		L.RegVar("AfterImageEffectsOpaque", get_AfterImageEffectsOpaque, null);
		L.RegVar("BeforeSkybox", get_BeforeSkybox, null);
		L.RegVar("AfterSkybox", get_AfterSkybox, null);
		L.RegVar("BeforeForwardAlpha", get_BeforeForwardAlpha, null);
		L.RegVar("AfterForwardAlpha", get_AfterForwardAlpha, null);
		L.RegVar("BeforeImageEffects", get_BeforeImageEffects, null);
		L.RegVar("AfterImageEffects", get_AfterImageEffects, null);
		L.RegVar("AfterEverything", get_AfterEverything, null);
		L.RegVar("BeforeReflections", get_BeforeReflections, null);
		L.RegVar("AfterReflections", get_AfterReflections, null);
		L.RegVar("BeforeHaloAndLensFlares", get_BeforeHaloAndLensFlares, null);
		L.RegVar("AfterHaloAndLensFlares", get_AfterHaloAndLensFlares, null);
		// Because it is registered with RegFunction, IntToEnum is called from Lua with an argument
		// rather than read as a field.
		L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // This runs after EndEnum. The slot is static per enum type, so one assignment serves
        // every LuaState and replaces any earlier Check delegate for CameraEvent.
        TypeTraits<UnityEngine.Rendering.CameraEvent>.Check = CheckType;
        // Generic code that pushes a CameraEvent through StackTraits ends up in the Push method
        // below.
        StackTraits<UnityEngine.Rendering.CameraEvent>.Push = Push;
    }

    /// <summary>
    /// Sends one CameraEvent to the Lua stack of L through ToLua.Push; Register stores it as the
    /// StackTraits delegate.
    /// </summary>
    static void Push(IntPtr L, UnityEngine.Rendering.CameraEvent arg)
    {
        ToLua.Push(L, arg);
    }

    /// <summary>
    /// Returns whether the value at stack position pos passes TypeChecker.CheckEnumType for
    /// CameraEvent; Register stores it as the TypeTraits check.
    /// </summary>
    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.CameraEvent), L, pos);
    }

    /// <summary>
    /// Like every getter here, this is marked so native Lua code can invoke it as a LuaCSFunction
    /// callback under ahead-of-time compilation; it never reads the arguments on the stack.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeDepthTexture(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeDepthTexture);
		// Lua reads this return value as the number of results pushed, here the single enum
		// constant.
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterDepthTexture(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterDepthTexture);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeDepthNormalsTexture(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeDepthNormalsTexture);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterDepthNormalsTexture(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterDepthNormalsTexture);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeGBuffer(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeGBuffer);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterGBuffer(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterGBuffer);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeLighting(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeLighting);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterLighting(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterLighting);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeFinalPass(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeFinalPass);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterFinalPass(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterFinalPass);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeForwardOpaque(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeForwardOpaque);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterForwardOpaque(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterForwardOpaque);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeImageEffectsOpaque(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeImageEffectsOpaque);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterImageEffectsOpaque(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterImageEffectsOpaque);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeSkybox(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeSkybox);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterSkybox(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterSkybox);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeForwardAlpha(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeForwardAlpha);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterForwardAlpha(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterForwardAlpha);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeImageEffects(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeImageEffects);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterImageEffects(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterImageEffects);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterEverything(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterEverything);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeReflections(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeReflections);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterReflections(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterReflections);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_BeforeHaloAndLensFlares(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.BeforeHaloAndLensFlares);
		return 1;
	}

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_AfterHaloAndLensFlares(IntPtr L)
	{
		ToLua.Push(L, UnityEngine.Rendering.CameraEvent.AfterHaloAndLensFlares);
		return 1;
	}

	/// <summary>
	/// Converts a Lua number into a CameraEvent, for scripts that hold the integer form of an
	/// event.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IntToEnum(IntPtr L)
	{
		// Slot 1 is read as a double and cast to int, which truncates toward zero (2.8 becomes 2,
		// -0.5 becomes 0). The enum cast then accepts integers that match no named event as well.
		UnityEngine.Rendering.CameraEvent arg0 = (UnityEngine.Rendering.CameraEvent)(int)LuaDLL.lua_tonumber(L, 1);
		// The converted value is pushed the same way as the getters' constants, and 1 is returned
		// for it.
		ToLua.Push(L, arg0);
		return 1;
	}
}
