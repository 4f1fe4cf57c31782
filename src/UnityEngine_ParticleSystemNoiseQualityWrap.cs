/*
 * Gives Lua access to UnityEngine.ParticleSystemNoiseQuality. Register builds an enum table with
 * Low, Medium and High as read-only fields and an IntToEnum function. It then registers CheckType
 * and Push as the type's generic traits. Getters and IntToEnum each push exactly one enum value.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemNoiseQualityWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.ParticleSystemNoiseQuality));
        L.RegVar("Low", get_Low, null);
        L.RegVar("Medium", get_Medium, null);
        L.RegVar("High", get_High, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // These two assignments happen after EndEnum, once the table itself is complete.
        TypeTraits<UnityEngine.ParticleSystemNoiseQuality>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemNoiseQuality>.Push = Push;
    }
    static void Push(IntPtr L, UnityEngine.ParticleSystemNoiseQuality arg)
    {
        ToLua.Push(L, arg);
    }
    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemNoiseQuality), L, pos);
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Low(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemNoiseQuality.Low);
        // The return value counts the results pushed, here the single constant.
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Medium(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemNoiseQuality.Medium);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_High(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemNoiseQuality.High);
        return 1;
    }        

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // Any number converts: 1.99 truncates to 1, and a non-number argument yields 0 from
        // lua_tonumber.
        UnityEngine.ParticleSystemNoiseQuality arg0 = (UnityEngine.ParticleSystemNoiseQuality)LuaDLL.lua_tonumber(L, 1);
        ToLua.Push(L, arg0);
        return 1;
    }        
}
