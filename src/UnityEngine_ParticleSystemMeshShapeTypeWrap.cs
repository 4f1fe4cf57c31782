/*
 * Wraps UnityEngine.ParticleSystemMeshShapeType for Lua scripts. Register declares three read-only
 * members and IntToEnum inside one BeginEnum/EndEnum pair. It then assigns the type's Check and
 * Push traits, so that generic stack code handles this enum through CheckType and Push.
 */
using System;
using LuaInterface;

public class UnityEngine_ParticleSystemMeshShapeTypeWrap
{
    public static void Register(LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.ParticleSystemMeshShapeType));
        L.RegVar("Vertex", get_Vertex, null);
        L.RegVar("Edge", get_Edge, null);
        L.RegVar("Triangle", get_Triangle, null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        TypeTraits<UnityEngine.ParticleSystemMeshShapeType>.Check = CheckType;
        // This hook is what generic pushes of ParticleSystemMeshShapeType call.
        StackTraits<UnityEngine.ParticleSystemMeshShapeType>.Push = Push;
    }
    static void Push(IntPtr L, UnityEngine.ParticleSystemMeshShapeType arg)
    {
        ToLua.Push(L, arg);
    }
    static bool CheckType(IntPtr L, int pos)
    {
        // pos is a Lua stack index, and the result is true only when that slot holds this enum
        // type.
        return TypeChecker.CheckEnumType(typeof(UnityEngine.ParticleSystemMeshShapeType), L, pos);
    }

    /// <summary>
    /// The attribute keeps this method callable as a native Lua C function under ahead-of-time
    /// compilation.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Vertex(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemMeshShapeType.Vertex);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Edge(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemMeshShapeType.Edge);
        return 1;
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_Triangle(IntPtr L)
    {
        ToLua.Push(L, UnityEngine.ParticleSystemMeshShapeType.Triangle);
        return 1;
    }        

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // Casting the double means 2.5 truncates to 2, and a non-numeric argument reads as 0.
        UnityEngine.ParticleSystemMeshShapeType arg0 = (UnityEngine.ParticleSystemMeshShapeType)LuaDLL.lua_tonumber(L, 1);
        ToLua.Push(L, arg0);
        return 1;
    }        
}
