/*
 * Makes UnityEngine.ParticleSystemGradientMode usable from Lua. Register fills an enum table with
 * five read-only members and an IntToEnum function between BeginEnum and EndEnum, then sets the
 * type's check and push traits. Every getter pushes its fixed member and reports one result.
 * IntToEnum turns a Lua number back into the enum.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemGradientModeWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.ParticleSystemGradientMode));
        L.RegVar("Color", get_Color, null);
        L.RegVar("Gradient", get_Gradient, null);
        L.RegVar("TwoColors", get_TwoColors, null);
        L.RegVar("TwoGradients", get_TwoGradients, null);
        L.RegVar("RandomColor", get_RandomColor, null);
        // IntToEnum is registered as a function rather than a variable, so Lua calls it with a
        // number argument.
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        TypeTraits<UnityEngine.ParticleSystemGradientMode>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemGradientMode>.Push = Push;
    }
    static void Push(IntPtr L, UnityEngine.ParticleSystemGradientMode arg)
    {
        ToLua.Push(L, arg);
    }
    static bool CheckType(IntPtr L, int pos)
    {
        // Reports whether the Lua value at stack index pos is a ParticleSystemGradientMode; the
        // enum type's own Type object is what the test matches against.
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemGradientMode), L, pos);
    }

    /// <summary>
    /// Each getter runs on every read of its field from Lua, since no cached value is stored in the
    /// table.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Color(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemGradientMode.Color);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Gradient(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemGradientMode.Gradient);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_TwoColors(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemGradientMode.TwoColors);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_TwoGradients(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemGradientMode.TwoGradients);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_RandomColor(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemGradientMode.RandomColor);
        return 1;
    }        

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // The argument at index 1 is read as a double and cast directly: 3.9 gives the member with
        // value 3, and a string or nil reads as 0.
        UnityEngine.ParticleSystemGradientMode arg0 = (UnityEngine.ParticleSystemGradientMode)LuaDLL.lua_tonumber(L, 1);
        ToLua.Push(L, arg0);
        return 1;
    }        
}
