/*
 * Exposes Unity's ParticleSystem.EmitParams value type to Lua through the tolua runtime. Register
 * builds the Lua class table and maps Lua names to the static callbacks below: a constructor, ten
 * Reset methods, a string conversion and fifteen properties, of which meshIndex has no getter.
 * Every callback except the constructor takes its receiver from Lua stack slot 1. Because
 * EmitParams is a struct, each mutating callback changes a local copy and then writes it back with
 * ToLua.SetBack, so the Lua-held value sees the change. Getters push one result and return 1,
 * mutators return 0, and any exception is handed to LuaDLL.toluaL_exception.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no fields and every member is static, so the wrapper keeps no state between calls; all
/// data lives on the Lua stack passed into each callback.
/// </summary>
public class UnityEngine_ParticleSystem_EmitParamsWrap
{
    /// <summary>
    /// Every RegFunction and RegVar call sits between BeginClass and EndClass, which bracket the
    /// class table being built for EmitParams, so new bindings belong inside that bracket.
    /// </summary>
    public static void Register(LuaState L)
    {
        // The null second argument supplies no base type, so this call gives the Lua class for
        // EmitParams no parent.
        L.BeginClass(typeof(UnityEngine.ParticleSystem.EmitParams), null);
        // Each RegFunction binds a Lua-visible name to a static LuaCSFunction. The Reset entries
        // read their receiver from slot 1, so Lua must call them with method syntax, for example
        // params:ResetPosition().
        L.RegFunction("ResetPosition", ResetPosition);
        L.RegFunction("ResetVelocity", ResetVelocity);
        L.RegFunction("ResetAxisOfRotation", ResetAxisOfRotation);
        L.RegFunction("ResetRotation", ResetRotation);
        L.RegFunction("ResetAngularVelocity", ResetAngularVelocity);
        L.RegFunction("ResetStartSize", ResetStartSize);
        L.RegFunction("ResetStartColor", ResetStartColor);
        L.RegFunction("ResetRandomSeed", ResetRandomSeed);
        L.RegFunction("ResetStartLifetime", ResetStartLifetime);
        L.RegFunction("ResetMeshIndex", ResetMeshIndex);
        // "New" maps to the constructor callback, which reads nothing from the stack, so any
        // arguments given to New in Lua are ignored.
        L.RegFunction("New", _CreateUnityEngine_ParticleSystem_EmitParams);
        // __tostring is the Lua metamethod name, so tostring() on an instance in Lua is routed to
        // ToLua.op_ToString.
        L.RegFunction("__tostring", ToLua.op_ToString);
        // RegVar pairs a getter with a setter. Each getter below reads the receiver from slot 1.
        // Each setter reads the receiver from slot 1 and the new value from slot 2.
        L.RegVar("particle", get_particle, set_particle);
        L.RegVar("position", get_position, set_position);
        L.RegVar("applyShapeToPosition", get_applyShapeToPosition, set_applyShapeToPosition);
        L.RegVar("velocity", get_velocity, set_velocity);
        L.RegVar("startLifetime", get_startLifetime, set_startLifetime);
        L.RegVar("startSize", get_startSize, set_startSize);
        L.RegVar("startSize3D", get_startSize3D, set_startSize3D);
        L.RegVar("axisOfRotation", get_axisOfRotation, set_axisOfRotation);
        L.RegVar("rotation", get_rotation, set_rotation);
        L.RegVar("rotation3D", get_rotation3D, set_rotation3D);
        L.RegVar("angularVelocity", get_angularVelocity, set_angularVelocity);
        L.RegVar("angularVelocity3D", get_angularVelocity3D, set_angularVelocity3D);
        L.RegVar("startColor", get_startColor, set_startColor);
        L.RegVar("randomSeed", get_randomSeed, set_randomSeed);
        // The null getter leaves meshIndex with no read callback here; Lua code can assign it but
        // this wrapper registers nothing to read it back.
        L.RegVar("meshIndex", null, set_meshIndex);
        // Closes the class table opened by BeginClass.
        L.EndClass();
    }

    /// <summary>
    /// MonoPInvokeCallback marks this static method as a native callback of the LuaCSFunction
    /// delegate type. Ahead-of-time compiled Mono and IL2CPP builds need this mark so that native
    /// Lua code can call the method.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int _CreateUnityEngine_ParticleSystem_EmitParams(IntPtr L)
    {
        // Pushes a default-initialised EmitParams as a new boxed value; no argument slot is read.
        ToLua.PushValue(L, new UnityEngine.ParticleSystem.EmitParams());
        // The return value tells Lua how many results were pushed: here one, the new struct.
        return 1;
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetPosition(IntPtr L)
    {
        try
        {
            // Requires exactly one Lua argument, the receiver; calls with no argument or with
            // extra arguments are rejected before anything is reset.
            ToLua.CheckArgsCount(L, 1);
            // CheckObject verifies that slot 1 holds an EmitParams before the cast. Because
            // EmitParams is a struct, the cast unboxes into the local obj, a copy and not a
            // reference to the Lua-held value.
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Only the local copy is reset at this point.
            obj.ResetPosition();
            // Without this SetBack the reset would be lost when obj goes out of scope, since obj
            // is a copy; SetBack stores the changed struct back into argument slot 1.
            ToLua.SetBack(L, 1, obj);
            // Returns 0 because nothing was pushed, so the Lua call yields no results.
            return 0;
        }
        catch (Exception e)
        {
            // Any exception from the argument check, the cast or the reset ends here;
            // toluaL_exception receives it and its return value becomes the callback's result.
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetVelocity(IntPtr L)
    {
        try
        {
            // Same single-argument rule as ResetPosition: exactly one argument, the receiver.
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Changes only the velocity of the copy; the SetBack on the next line is what makes it
            // visible to Lua.
            obj.ResetVelocity();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetAxisOfRotation(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Follows the same check, mutate and SetBack order as the other Reset callbacks;
            // reordering SetBack before the reset would write back the unmodified struct.
            obj.ResetAxisOfRotation();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetRotation(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Acts on the copy only, like every Reset here.
            obj.ResetRotation();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetAngularVelocity(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Resets the copy's angular velocity; SetBack then replaces the Lua-held struct as a
            // whole.
            obj.ResetAngularVelocity();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetStartSize(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Resets the start size on the local copy.
            obj.ResetStartSize();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetStartColor(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Resets the start colour on the local copy before it is written back.
            obj.ResetStartColor();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetRandomSeed(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Resets the random seed on the copy; SetBack then stores it.
            obj.ResetRandomSeed();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetStartLifetime(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // Resets the start lifetime on the copy only.
            obj.ResetStartLifetime();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int ResetMeshIndex(IntPtr L)
    {
        try
        {
            ToLua.CheckArgsCount(L, 1);
            UnityEngine.ParticleSystem.EmitParams obj = (UnityEngine.ParticleSystem.EmitParams)ToLua.CheckObject(L, 1, typeof(UnityEngine.ParticleSystem.EmitParams));
            // The only way this wrapper offers to clear meshIndex once set, since that property
            // has no getter here.
            obj.ResetMeshIndex();
            ToLua.SetBack(L, 1, obj);
            return 0;
        }
        catch (Exception e)
        {
            return LuaDLL.toluaL_exception(L, e);
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_particle(IntPtr L)
    {
        // Declared before the try so that the catch can pass along whatever was read from slot 1,
        // or null if reading it failed.
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                // Unlike the Reset callbacks, the getters and setters read slot 1 with ToObject
                // and do no type check or argument count. If the result is null, the unboxing cast
                // on the next line throws NullReferenceException; an object of another type throws
                // InvalidCastException. Both reach the catch.
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Particle is itself a struct read from a local copy of the EmitParams, so nothing
                // pushed here can alias the Lua-held EmitParams; changing the result in Lua
                // affects this EmitParams only if it is assigned back through set_particle.
                UnityEngine.ParticleSystem.Particle __cl_gen_result = __cl_gen_ret.particle;
                // Particle and Color32 results are pushed with PushValue, while Vector3 results
                // elsewhere go through ToLua.Push.
                ToLua.PushValue(L, __cl_gen_result);
                // One result pushed, so the getter returns 1.
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            // The handler receives the exception together with the receiver and a message naming
            // the property; the same pattern repeats in every getter and setter below.
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index particle on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_position(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Vector3 is copied out of the local struct; modifying it in Lua does not change
                // this EmitParams.
                UnityEngine.Vector3 __cl_gen_result = __cl_gen_ret.position;
                // Uses the Vector3 overload of ToLua.Push.
                ToLua.Push(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index position on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_applyShapeToPosition(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // A bool property, pushed below as a native Lua boolean rather than a boxed
                // object.
                bool __cl_gen_result = __cl_gen_ret.applyShapeToPosition;
                LuaDLL.lua_pushboolean(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index applyShapeToPosition on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_velocity(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Reads velocity from the unboxed copy.
                UnityEngine.Vector3 __cl_gen_result = __cl_gen_ret.velocity;
                ToLua.Push(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index velocity on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_startLifetime(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                float __cl_gen_result = __cl_gen_ret.startLifetime;
                // The float widens to a Lua number exactly, but it shows the float's binary value:
                // 0.1f appears in Lua as 0.100000001490116..., not 0.1.
                LuaDLL.lua_pushnumber(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index startLifetime on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_startSize(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Scalar size, pushed as a Lua number; startSize3D below carries the per-axis size
                // as a Vector3.
                float __cl_gen_result = __cl_gen_ret.startSize;
                LuaDLL.lua_pushnumber(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index startSize on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_startSize3D(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Per-axis size returned as a Vector3 copy.
                UnityEngine.Vector3 __cl_gen_result = __cl_gen_ret.startSize3D;
                ToLua.Push(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index startSize3D on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_axisOfRotation(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Vector3 copy of the rotation axis.
                UnityEngine.Vector3 __cl_gen_result = __cl_gen_ret.axisOfRotation;
                ToLua.Push(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index axisOfRotation on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rotation(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // The single-float rotation; rotation3D below is the Vector3 form.
                float __cl_gen_result = __cl_gen_ret.rotation;
                LuaDLL.lua_pushnumber(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index rotation on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_rotation3D(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Vector3 form of rotation, pushed like the other Vector3 getters.
                UnityEngine.Vector3 __cl_gen_result = __cl_gen_ret.rotation3D;
                ToLua.Push(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index rotation3D on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_angularVelocity(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Single-float angular velocity, widened to a Lua number.
                float __cl_gen_result = __cl_gen_ret.angularVelocity;
                LuaDLL.lua_pushnumber(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index angularVelocity on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_angularVelocity3D(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Vector3 form of angular velocity.
                UnityEngine.Vector3 __cl_gen_result = __cl_gen_ret.angularVelocity3D;
                ToLua.Push(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index angularVelocity3D on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_startColor(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Color32 is a struct, so this is a copy of the stored colour.
                UnityEngine.Color32 __cl_gen_result = __cl_gen_ret.startColor;
                ToLua.PushValue(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index startColor on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int get_randomSeed(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // The uint widens to a Lua number; every uint up to 4294967295 fits exactly in a
                // double, so the seed is never rounded on the way out.
                uint __cl_gen_result = __cl_gen_ret.randomSeed;
                LuaDLL.lua_pushnumber(L, __cl_gen_result);
                return 1;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index randomSeed on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_particle(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                // Receiver from slot 1 without a type check, as in the getters.
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // StackTraits<Particle>.Check reads slot 2 and checks it as a Particle; the value
                // to assign always comes from slot 2.
                UnityEngine.ParticleSystem.Particle __cl_gen_arg1 = StackTraits<UnityEngine.ParticleSystem.Particle>.Check(L, 2);

                // Assigns to the local copy only.
                __cl_gen_ret.particle = __cl_gen_arg1;
                // Writes the modified copy back into slot 1. Without it the assignment from Lua
                // would have no effect, since __cl_gen_ret is an unboxed copy.
                ToLua.SetBack(L, 1, __cl_gen_ret);
                // Nothing is pushed, so the setter returns 0.
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index particle on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_position(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Slot 2 is read with ToLua.ToVector3, which has no Check in its name, unlike the
                // StackTraits and luaL_check calls used for the other types.
                UnityEngine.Vector3 __cl_gen_arg1 = ToLua.ToVector3(L, 2);

                __cl_gen_ret.position = __cl_gen_arg1;
                // Same write-back as every setter; it replaces the whole struct in slot 1, not
                // just the position.
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index position on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_applyShapeToPosition(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // luaL_checkboolean reads slot 2 as a boolean.
                bool __cl_gen_arg1 = LuaDLL.luaL_checkboolean(L, 2);

                __cl_gen_ret.applyShapeToPosition = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index applyShapeToPosition on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_velocity(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Vector3 read from slot 2 for the velocity.
                UnityEngine.Vector3 __cl_gen_arg1 = ToLua.ToVector3(L, 2);

                __cl_gen_ret.velocity = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index velocity on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_startLifetime(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // luaL_checknumber yields a double, and the float cast rounds it to the nearest
                // single: 0.1 becomes 0.100000001490116, and a value beyond float range becomes
                // infinity.
                float __cl_gen_arg1 = (float)LuaDLL.luaL_checknumber(L, 2);

                __cl_gen_ret.startLifetime = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index startLifetime on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_startSize(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Same double-to-float narrowing as startLifetime.
                float __cl_gen_arg1 = (float)LuaDLL.luaL_checknumber(L, 2);

                __cl_gen_ret.startSize = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index startSize on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_startSize3D(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Per-axis size taken from slot 2 as a Vector3.
                UnityEngine.Vector3 __cl_gen_arg1 = ToLua.ToVector3(L, 2);

                __cl_gen_ret.startSize3D = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index startSize3D on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_axisOfRotation(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Rotation axis read from slot 2 as a Vector3 and stored unchanged.
                UnityEngine.Vector3 __cl_gen_arg1 = ToLua.ToVector3(L, 2);

                __cl_gen_ret.axisOfRotation = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index axisOfRotation on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rotation(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Double-to-float narrowing applies here too.
                float __cl_gen_arg1 = (float)LuaDLL.luaL_checknumber(L, 2);

                __cl_gen_ret.rotation = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index rotation on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_rotation3D(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Vector3 rotation read from slot 2.
                UnityEngine.Vector3 __cl_gen_arg1 = ToLua.ToVector3(L, 2);

                __cl_gen_ret.rotation3D = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index rotation3D on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_angularVelocity(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Narrowed from double to float like the other float setters.
                float __cl_gen_arg1 = (float)LuaDLL.luaL_checknumber(L, 2);

                __cl_gen_ret.angularVelocity = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index angularVelocity on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_angularVelocity3D(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Vector3 angular velocity read from slot 2.
                UnityEngine.Vector3 __cl_gen_arg1 = ToLua.ToVector3(L, 2);

                __cl_gen_ret.angularVelocity3D = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index angularVelocity3D on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_startColor(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // StackTraits<Color32>.Check reads slot 2 as a Color32, the same helper used for
                // Particle.
                UnityEngine.Color32 __cl_gen_arg1 = StackTraits<UnityEngine.Color32>.Check(L, 2);

                __cl_gen_ret.startColor = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index startColor on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_randomSeed(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Casting the double to uint truncates toward zero, so 7.9 becomes seed 7.
                uint __cl_gen_arg1 = (uint)LuaDLL.luaL_checknumber(L, 2);

                __cl_gen_ret.randomSeed = __cl_gen_arg1;
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index randomSeed on a nil value");
        }
    }

    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    static int set_meshIndex(IntPtr L)
    {
        object __cl_gen_to_be_invoked = null;

        try
        {
            {
                __cl_gen_to_be_invoked = ToLua.ToObject(L, 1);
                UnityEngine.ParticleSystem.EmitParams __cl_gen_ret = (UnityEngine.ParticleSystem.EmitParams)__cl_gen_to_be_invoked;
                // Casting the double to int truncates toward zero: 2.9 becomes index 2 and -1.5
                // becomes -1.
                int __cl_gen_arg1 = (int)LuaDLL.luaL_checknumber(L, 2);

                __cl_gen_ret.meshIndex = __cl_gen_arg1;
                // The write-back is the only way this assignment reaches Lua, since no meshIndex
                // getter is registered for checking the result.
                ToLua.SetBack(L, 1, __cl_gen_ret);
                return 0;
            }
        }
        catch (Exception __cl_gen_e)
        {
            return LuaDLL.toluaL_exception(L, __cl_gen_e, __cl_gen_to_be_invoked, "attempt to index meshIndex on a nil value");
        }
    }
}
