/*
 * Binds UnityEngine.ParticleSystemCustomData to Lua as a table of two read-only constants plus an
 * IntToEnum function. Register also stores CheckType and Push in the generic traits so that typed
 * stack operations on this enum route through this class.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemCustomDataWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.ParticleSystemCustomData));
        L.RegVar("Custom1", get_Custom1, null);
        L.RegVar("Custom2", get_Custom2, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // After these assignments, generic checks and pushes of ParticleSystemCustomData call the
        // two static methods below.
        TypeTraits<UnityEngine.ParticleSystemCustomData>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemCustomData>.Push = Push;
    }
    static void Push(IntPtr L, UnityEngine.ParticleSystemCustomData arg)
    {
        ToLua.Push(L, arg);
    }
    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemCustomData), L, pos);
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Custom1(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemCustomData.Custom1);
        // Returning 1 tells Lua that one result was left on the stack.
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Custom2(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemCustomData.Custom2);
        return 1;
    }        

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        UnityEngine.ParticleSystemCustomData arg0 = (UnityEngine.ParticleSystemCustomData)LuaDLL.lua_tonumber(L, 1);
        ToLua.Push(L, arg0);
        return 1;
    }        
}
