/*
 * Exposes VerticesAllAnimationAsset to Lua through the tolua binding layer. Register must run
 * against a LuaState first: it opens the class with ScriptableObject as its base, binds a
 * constructor, equality and tostring, and pairs each serialized field with a getter and a setter.
 * Every callback reads its arguments from the Lua stack, with the target object at index 1 and any
 * new value at index 2. Each returns how many values it pushed back, 1 for a read and 0 for a
 * write. Any exception thrown inside a callback is caught and passed to toluaL_exception, which
 * reports it to Lua as an error.
 */
using System;

using LuaInterface;

public class VerticesAllAnimationAssetWrap {
    /// <summary>
    /// Must run on the LuaState before Lua code uses this type, because every RegFunction and
    /// RegVar call between BeginClass and EndClass attaches to the class that BeginClass opened.
    /// </summary>
    public static void Register(LuaState L) {
        // Naming UnityEngine.ScriptableObject as the base links this class to that type's
        // registration on the Lua side.
        L.BeginClass(typeof(VerticesAllAnimationAsset), typeof(UnityEngine.ScriptableObject), null);
        L.RegFunction("New", _CreateVerticesAllAnimationAsset);
        // __eq makes Lua's == on two of these objects call op_Equality below instead of comparing
        // the raw userdata.
        L.RegFunction("__eq", op_Equality);
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each RegVar pairs a field name with its getter and setter; the string is the key Lua
        // code indexes, and it is independent of the C# field that the callbacks touch.
        L.RegVar("_TargetsName", get__TargetsName, set__TargetsName);
        L.RegVar("_VertexNumber", get__VertexNumber, set__VertexNumber);
        L.RegVar("_FramesNumber", get__FramesNumber, set__FramesNumber);
        L.RegVar("_ID", get__ID, set__ID);
        L.RegVar("_VerticesAnimationArray", get__VerticesAnimationArray, set__VerticesAnimationArray);
        L.RegVar("_Quality", get__Quality, set__Quality);
        L.RegVar("_AnimationTimeDelta", get__AnimationTimeDelta, set__AnimationTimeDelta);
        L.RegVar("_TrianglesNum", get__TrianglesNum, set__TrianglesNum);
        L.RegVar("_Colors", get__Colors, set__Colors);
        L.RegVar("_VertUvs", get__VertUvs, set__VertUvs);
        L.RegVar("_VertTriangles", get__VertTriangles, set__VertTriangles);
        L.RegVar("_FrameColorIndexs", get__FrameColorIndexs, set__FrameColorIndexs);
        L.RegVar("_FrameUvIndexs", get__FrameUvIndexs, set__FrameUvIndexs);
        L.RegVar("_FrameTriangleIndexs", get__FrameTriangleIndexs, set__FrameTriangleIndexs);
        // Closes the class registration that BeginClass opened, so it has to stay after the last
        // RegVar.
        L.EndClass();
    }

    /// <summary>
    /// Lua-side New, which accepts only an empty argument list. MonoPInvokeCallback marks the
    /// static method so that it can be handed to native Lua as a callback under ahead-of-time
    /// compilation.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateVerticesAllAnimationAsset(IntPtr L) {
        try {
            // lua_gettop gives the number of arguments on the stack: New() gives 0 and New(x)
            // gives 1.
            int count = LuaDLL.lua_gettop(L);

            if (count == 0) {
                VerticesAllAnimationAsset obj = new VerticesAllAnimationAsset();
                ToLua.Push(L, obj);
                return 1;
            }

            // Any argument count other than zero raises a Lua error with this message, and no
            // object is created.
            return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: VerticesAllAnimationAsset.New");
        } catch (Exception e) {
            // An exception raised while constructing or pushing becomes a Lua error instead of
            // propagating out of the callback.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Backs Lua's == for this type. Both stack values are cast to UnityEngine.Object, so Unity's
    /// own equality applies and a destroyed object compares equal to nil. A value that is not a
    /// UnityEngine.Object makes the cast throw, and the catch turns that into a Lua error.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int op_Equality(IntPtr L) {
        try {
            // Raises an error unless exactly two arguments are present, which is what Lua passes
            // to an __eq handler.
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

    /// <summary>
    /// Getter for _TargetsName: reads the object at stack index 1 and pushes the field's array back
    /// to Lua as one value.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__TargetsName(IntPtr L) {
        // o is declared outside the try so that the catch can pass whatever object was read, null
        // included, to toluaL_exception along with the nil-index message.
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            // If index 1 held nil, o is null and this cast succeeds, so the field access on the
            // next line throws NullReferenceException and lands in the catch. A value of another
            // type throws InvalidCastException here instead.
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            string[] ret = obj._TargetsName;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _TargetsName on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__VertexNumber(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            int ret = obj._VertexNumber;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VertexNumber on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__FramesNumber(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            int[] ret = obj._FramesNumber;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FramesNumber on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__ID(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            string ret = obj._ID;
            // _ID is a single string, so it goes through lua_pushstring instead of ToLua.Push.
            LuaDLL.lua_pushstring(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _ID on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__VerticesAnimationArray(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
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
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // The field initializer sets 1 on a new object, so an asset made by New() reads back 1
            // until something assigns it.
            int ret = obj._Quality;
            LuaDLL.lua_pushinteger(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Quality on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__AnimationTimeDelta(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Float array of per-animation timing values, pushed whole.
            float[] ret = obj._AnimationTimeDelta;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _AnimationTimeDelta on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__TrianglesNum(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Elements are ushort, so each value read here is in 0..65535.
            ushort[] ret = obj._TrianglesNum;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _TrianglesNum on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__Colors(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Color32 array, pushed through the struct-array overload.
            UnityEngine.Color32[] ret = obj._Colors;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Colors on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__VertUvs(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Vector2 UV array, pushed the same way.
            UnityEngine.Vector2[] ret = obj._VertUvs;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VertUvs on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__VertTriangles(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Triangle index array as ushort.
            ushort[] ret = obj._VertTriangles;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VertTriangles on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__FrameColorIndexs(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            int[] ret = obj._FrameColorIndexs;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FrameColorIndexs on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__FrameUvIndexs(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Per-frame UV index array, read unchanged.
            int[] ret = obj._FrameUvIndexs;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FrameUvIndexs on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get__FrameTriangleIndexs(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Per-frame triangle index array, read unchanged.
            int[] ret = obj._FrameTriangleIndexs;
            ToLua.Push(L, ret);
            return 1;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FrameTriangleIndexs on a nil value");
        }
    }

    /// <summary>
    /// Setters start here: each reads the object from index 1 and the new value from index 2,
    /// assigns it, and returns 0 because nothing is pushed back. Array fields are replaced whole,
    /// so Lua cannot change a single element through these setters.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__TargetsName(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // The Lua value at index 2 is converted before the assignment line, so a failed
            // conversion throws first and leaves the old field value in place.
            string[] value = ToLua.CheckStringArray(L, 2);
            obj._TargetsName = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _TargetsName on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__VertexNumber(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // luaL_checknumber returns a double and the cast truncates toward zero, so 12.9
            // becomes 12 and -3.5 becomes -3.
            int value = (int)LuaDLL.luaL_checknumber(L, 2);
            obj._VertexNumber = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VertexNumber on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__FramesNumber(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Replacing _FramesNumber does not resize or recheck _VerticesAnimationArray; keeping
            // the counts and the flat array in step rests with the caller.
            int[] value = ToLua.CheckNumberArray<int>(L, 2);
            obj._FramesNumber = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FramesNumber on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__ID(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // The new ID is read from index 2 as a string.
            string value = ToLua.CheckString(L, 2);
            obj._ID = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _ID on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__VerticesAnimationArray(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // The Vector3[] is built from the Lua value before the field is touched.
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
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Same truncating cast as for _VertexNumber: setting 2.9 stores 2.
            int value = (int)LuaDLL.luaL_checknumber(L, 2);
            obj._Quality = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Quality on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__AnimationTimeDelta(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Converts the Lua value into a float array for the timing values.
            float[] value = ToLua.CheckNumberArray<float>(L, 2);
            obj._AnimationTimeDelta = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _AnimationTimeDelta on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__TrianglesNum(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // The stored elements are ushort, so each one is in 0..65535.
            ushort[] value = ToLua.CheckNumberArray<ushort>(L, 2);
            obj._TrianglesNum = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _TrianglesNum on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__Colors(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Replaces all vertex colours in one assignment.
            UnityEngine.Color32[] value = ToLua.CheckStructArray<UnityEngine.Color32>(L, 2);
            obj._Colors = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _Colors on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__VertUvs(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Converts the Lua value into a Vector2 array for the UV data.
            UnityEngine.Vector2[] value = ToLua.CheckStructArray<UnityEngine.Vector2>(L, 2);
            obj._VertUvs = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VertUvs on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__VertTriangles(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Triangle indices are stored as ushort, like _TrianglesNum.
            ushort[] value = ToLua.CheckNumberArray<ushort>(L, 2);
            obj._VertTriangles = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _VertTriangles on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__FrameColorIndexs(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Setting one index array leaves the colour, UV and triangle arrays unchanged.
            int[] value = ToLua.CheckNumberArray<int>(L, 2);
            obj._FrameColorIndexs = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FrameColorIndexs on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__FrameUvIndexs(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Same int-array conversion for the per-frame UV indices.
            int[] value = ToLua.CheckNumberArray<int>(L, 2);
            obj._FrameUvIndexs = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FrameUvIndexs on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set__FrameTriangleIndexs(IntPtr L) {
        object o = null;

        try {
            o = ToLua.ToObject(L, 1);
            VerticesAllAnimationAsset obj = (VerticesAllAnimationAsset)o;
            // Same int-array conversion for the per-frame triangle indices.
            int[] value = ToLua.CheckNumberArray<int>(L, 2);
            obj._FrameTriangleIndexs = value;
            return 0;
        } catch (Exception e) {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index _FrameTriangleIndexs on a nil value");
        }
    }
}
