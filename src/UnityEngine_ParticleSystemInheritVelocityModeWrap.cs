/*
 * Publishes UnityEngine.ParticleSystemInheritVelocityMode to Lua with two constant getters and an
 * IntToEnum converter. Register builds the table and then wires CheckType and Push into the
 * generic traits that typed code consults.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemInheritVelocityModeWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.ParticleSystemInheritVelocityMode));
        L.RegVar("Initial", get_Initial, null);
        // Lua gets no setter for this member, so assignments to it from scripts are not routed to
        // C#.
        L.RegVar("Current", get_Current, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        TypeTraits<UnityEngine.ParticleSystemInheritVelocityMode>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemInheritVelocityMode>.Push = Push;
    }
    static void Push(IntPtr L, UnityEngine.ParticleSystemInheritVelocityMode arg)
    {
        // Delegates to the general enum overload of ToLua.Push, which is what the StackTraits hook
        // invokes.
        ToLua.Push(L, arg);
    }
    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemInheritVelocityMode), L, pos);
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Initial(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemInheritVelocityMode.Initial);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Current(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemInheritVelocityMode.Current);
        return 1;
    }        

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // The value is not checked against the named members: a fractional number truncates toward
        // zero and a non-number becomes 0.
        UnityEngine.ParticleSystemInheritVelocityMode arg0 = (UnityEngine.ParticleSystemInheritVelocityMode)LuaDLL.lua_tonumber(L, 1);
        ToLua.Push(L, arg0);
        return 1;
    }        
}
