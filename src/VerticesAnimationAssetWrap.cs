/*
 * Exposes VerticesAnimationAsset to Lua through tolua. Register opens the class with
 * ScriptableObject as its base, binds New, == and tostring, and pairs each of the five fields with
 * a getter and a setter. Callbacks take the object from stack index 1 and a new value from index
 * 2, return the number of values they pushed, and send any caught exception to toluaL_exception.
 */
using System;

using LuaInterface;

public class VerticesAnimationAssetWrap {
    /// <summary>
    /// Must run on the LuaState before Lua uses this type, because every RegFunction and RegVar
    /// call sits between BeginClass and EndClass so that it attaches to this class.
    /// </summary>
    public static void Register(LuaState L) {
        L.BeginClass(typeof(VerticesAnimationAsset), typeof(UnityEngine.ScriptableObject), null);
        L.RegFunction("New", _CreateVerticesAnimationAsset);
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", ToLua.op_ToString);
        L.RegVar("_TargetName", get__TargetName, set__TargetName);
        L.RegVar("_VertexNumber", get__VertexNumber, set__VertexNumber);
        L.RegVar("_FrameNumber", get__FrameNumber, set__FrameNumber);
        L.RegVar("_VerticesAnimationArray", get__VerticesAnimationArray, set__VerticesAnimationArray);
        L.RegVar("_Quality", get__Quality, set__Quality);
        L.EndClass();
    }

    /// <summary>
    /// New accepts zero arguments only, so New(1) or any other call with arguments raises the ctor
    /// error below. The new object's _Quality starts at 1 from its field initializer.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateVerticesAnimationAsset(IntPtr L) {
        try {
            int count = LuaDLL.lua_gettop(L);

            if (count == 0) {
                VerticesAnimationAsset obj = new VerticesAnimationAsset();
                ToLua.Push(L, obj);
                return 1;
            }

            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VerticesAnimationAsset.New");
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Lua == for this type uses Unity's Object equality, so an asset that has been destroyed
    /// compares equal to nil.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int op_Equality(IntPtr L) {
        try {
            // Exactly two operands are required.
            ToLua.CheckArgsCount(L, 2);
            UnityEngine.Object left = (UnityEngine.Object)ToLua.ToObject(L, 1);
            UnityEngine.Object right = (UnityEngine.Object)ToLua.ToObject(L, 2);
            bool equal = left == right;
            LuaDLL.lua_pushboolean(L, equal);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__TargetName(IntPtr L) {
        // o stays outside the try so that toluaL_exception receives the object that was read. A
        // nil at index 1 casts to null, and the field access then throws, which ends in the
        // nil-index error.
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            string ret = obj._TargetName;
            // _TargetName is a plain string and goes through lua_pushstring.
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _TargetName on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__VertexNumber(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            // The vertex count is stored on its own, and no getter or setter here checks it
            // against the array length.
            int ret = obj._VertexNumber;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VertexNumber on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__FrameNumber(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            // The frame count is read the same way.
            int ret = obj._FrameNumber;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FrameNumber on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__VerticesAnimationArray(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            // The static type Vector3[] selects the matching ToLua.Push overload.
            UnityEngine.Vector3[] ret = obj._VerticesAnimationArray;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VerticesAnimationArray on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__Quality(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            // Reads 1 on a fresh asset unless a setter or loaded data has changed it.
            int ret = obj._Quality;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Quality on a nil value");
        }
    }

    /// <summary>
    /// Setters return 0 because they push nothing. The value is converted before the assignment, so
    /// a failed conversion leaves the field unchanged.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__TargetName(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            string value = ToLua.CheckString(L, 2);
            obj._TargetName = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _TargetName on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__VertexNumber(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            // The double from luaL_checknumber truncates toward zero, so 99.7 stores 99.
            int value = (int)LuaDLL.luaL_checknumber(L, 2);
            obj._VertexNumber = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VertexNumber on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__FrameNumber(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            // The frame count is truncated the same way, and changing it does not resize
            // _VerticesAnimationArray.
            int value = (int)LuaDLL.luaL_checknumber(L, 2);
            obj._FrameNumber = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FrameNumber on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__VerticesAnimationArray(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            // Replaces the whole array in one assignment.
            UnityEngine.Vector3[] value = ToLua.CheckStructArray<UnityEngine.Vector3>(L, 2);
            obj._VerticesAnimationArray = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VerticesAnimationArray on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__Quality(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAnimationAsset obj = (VerticesAnimationAsset)o;
            // Quality also truncates, so 1.5 stores 1.
            int value = (int)LuaDLL.luaL_checknumber(L, 2);
            obj._Quality = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Quality on a nil value");
        }
    }
}
