/*
 * Maps UnityEngine.ParticleSystemOverlapAction into Lua. Register creates an enum table whose
 * Ignore, Kill and Callback fields are getter-only, and adds IntToEnum for number-to-enum
 * conversion. It finishes by setting the generic Check and Push traits for the type to this
 * class's methods.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemOverlapActionWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.ParticleSystemOverlapAction));
        L.RegVar("Ignore", get_Ignore, null);
        L.RegVar("Kill", get_Kill, null);
        L.RegVar("Callback", get_Callback, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        TypeTraits<UnityEngine.ParticleSystemOverlapAction>.Check = CheckType;
        // Generic code that pushes a ParticleSystemOverlapAction onto the Lua stack goes through
        // this delegate.
        StackTraits<UnityEngine.ParticleSystemOverlapAction>.Push = Push;
    }
    static void Push(IntPtr L, UnityEngine.ParticleSystemOverlapAction arg)
    {
        ToLua.Push(L, arg);
    }
    static bool CheckType(IntPtr L, int pos)
    {
        // Checks the value at stack index pos against the ParticleSystemOverlapAction type.
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemOverlapAction), L, pos);
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Ignore(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemOverlapAction.Ignore);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Kill(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemOverlapAction.Kill);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Callback(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemOverlapAction.Callback);
        return 1;
    }        

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // The double from index 1 is cast with truncation, so 0.6 yields the member with value 0,
        // and values without a named member still convert.
        UnityEngine.ParticleSystemOverlapAction arg0 = (UnityEngine.ParticleSystemOverlapAction)LuaDLL.lua_tonumber(L, 1);
        ToLua.Push(L, arg0);
        return 1;
    }        
}
