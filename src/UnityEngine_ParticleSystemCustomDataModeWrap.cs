/*
 * Exposes UnityEngine.ParticleSystemCustomDataMode to Lua as a read-only enum table. Register
 * opens the table, adds one getter per member plus an IntToEnum converter, and closes it. It then
 * installs CheckType and Push as the generic hooks through which other bindings test for and push
 * this enum type.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemCustomDataModeWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.ParticleSystemCustomDataMode));
        // Passing null as the setter makes each member read-only from Lua.
        L.RegVar("Disabled", get_Disabled, null);
        L.RegVar("Vector", get_Vector, null);
        L.RegVar("Color", get_Color, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        TypeTraits<UnityEngine.ParticleSystemCustomDataMode>.Check = CheckType;
        StackTraits<UnityEngine.ParticleSystemCustomDataMode>.Push = Push;
    }
    static void Push(IntPtr L, UnityEngine.ParticleSystemCustomDataMode arg)
    {
        ToLua.Push(L, arg);
    }
    static bool CheckType(IntPtr L, int pos)
    {
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemCustomDataMode), L, pos);
    }

    /// <summary>
    /// The attribute lets native Lua call this static method as a C function, which ahead-of-time
    /// compiled platforms need.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Disabled(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemCustomDataMode.Disabled);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Vector(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemCustomDataMode.Vector);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Color(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemCustomDataMode.Color);
        return 1;
    }        

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // lua_tonumber reads a non-numeric argument as 0, and the cast truncates toward zero, so
        // 1.8 becomes the member with value 1; any number converts, named or not.
        UnityEngine.ParticleSystemCustomDataMode arg0 = (UnityEngine.ParticleSystemCustomDataMode)LuaDLL.lua_tonumber(L, 1);
        ToLua.Push(L, arg0);
        return 1;
    }        
}
