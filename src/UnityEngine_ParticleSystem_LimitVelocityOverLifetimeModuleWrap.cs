/*
 * Exposes Unity's particle-system limit-velocity module to Lua through ToLua. Register declares
 * the type with a constructor, a string conversion and a getter/setter pair for each property, and
 * every other method here is one of those static callbacks. Each getter reads the module at stack
 * slot 1, pushes one Lua value and returns 1. Each setter also reads the new value at slot 2,
 * assigns it and returns 0. Because the module is a struct, a setter edits an unboxed copy and
 * must call ToLua.SetBack to store it into the Lua-side value at slot 1. Every callback routes
 * exceptions through LuaDLL.toluaL_exception with a message naming the property.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state. All callbacks are private static methods, so Lua reaches them only through the
/// delegates Register hands to the LuaState.
/// </summary>
public class UnityEngine_ParticleSystem_LimitVelocityOverLifetimeModuleWrap
{
    /// <summary>
    /// Must be called with a live LuaState before any script uses this type. Every RegFunction and
    /// RegVar call belongs between BeginClass and EndClass so that it attaches to this class.
    /// </summary>
    public static void Register(LuaState L)
    {
        // The null second argument gives the class no base type.
        L.BeginClass(typeof(UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule), null);
        // New is bound to the parameterless-constructor callback, which reads nothing from the
        // stack, so any arguments passed from Lua are ignored.
        L.RegFunction("New", _CreateUnityEngine_ParticleSystem_LimitVelocityOverLifetimeModule);
        // __tostring is the Lua metamethod that tostring() consults, so printing the value from
        // Lua goes through ToLua.op_ToString.
        L.RegFunction("__tostring", ToLua.op_ToString);
        // Each RegVar pairs a Lua-visible name with a getter and a setter: reading the field from
        // Lua calls the first, and assigning it calls the second. The string must match the
        // spelling scripts use.
        L.RegVar("enabled", get_enabled, set_enabled);
        // Each curve property (limitX, limitY, limitZ, limit, drag) is registered next to its
        // float Multiplier counterpart. The curve travels as a MinMaxCurve value, but the
        // multiplier travels as a plain number.
        L.RegVar("limitX", get_limitX, set_limitX);
        L.RegVar("limitXMultiplier", get_limitXMultiplier, set_limitXMultiplier);
        L.RegVar("limitY", get_limitY, set_limitY);
        L.RegVar("limitYMultiplier", get_limitYMultiplier, set_limitYMultiplier);
        L.RegVar("limitZ", get_limitZ, set_limitZ);
        L.RegVar("limitZMultiplier", get_limitZMultiplier, set_limitZMultiplier);
        L.RegVar("limit", get_limit, set_limit);
        L.RegVar("limitMultiplier", get_limitMultiplier, set_limitMultiplier);
        L.RegVar("dampen", get_dampen, set_dampen);
        L.RegVar("separateAxes", get_separateAxes, set_separateAxes);
        // space is an enum, so it is pushed with ToLua.Push and read back through
        // ToLua.CheckObject rather than as a number.
        L.RegVar("space", get_space, set_space);
        L.RegVar("drag", get_drag, set_drag);
        L.RegVar("dragMultiplier", get_dragMultiplier, set_dragMultiplier);
        L.RegVar("multiplyDragByParticleSize", get_multiplyDragByParticleSize, set_multiplyDragByParticleSize);
        L.RegVar("multiplyDragByParticleVelocity", get_multiplyDragByParticleVelocity, set_multiplyDragByParticleVelocity);
        // Closes the class opened by BeginClass above.
        L.EndClass();
    }

    /// <summary>
    /// MonoPInvokeCallback marks the method so native code can call it through a function pointer,
    /// which ahead-of-time compiled runtimes need. Every callback here carries it and keeps the
    /// static int(IntPtr) shape of LuaCSFunction.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int _CreateUnityEngine_ParticleSystem_LimitVelocityOverLifetimeModule(IntPtr L)
    {
        // A struct built with new starts with default field values. PushValue places it on the Lua
        // stack through the value-type path, and returning 1 tells Lua that one result was pushed.
        ToLua.PushValue(L, new UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule());
        return 1;
    }

    /// <summary>
    /// Every get_ method below follows this shape: read slot 1, cast it to the module, read one
    /// property, push it, and return the count of pushed values.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_enabled(IntPtr L)
    {
        // Declared outside the try so the catch can still pass whatever ToObject produced,
        // including null, to the error helper.
        object o = null;

        try
        {
            // Slot 1 holds the module being indexed, because Lua passes the indexed value first
            // when a field is read.
            o = ToLua.ToObject(L, 1);
            // The cast unboxes into a local copy. If slot 1 held nil, o is null and unboxing
            // throws NullReferenceException; any other type throws InvalidCastException. Both land
            // in the catch below.
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            bool ret = self.enabled;
            // Pushes a Lua boolean. The following return of 1 tells Lua that one result is on the
            // stack.
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            // The helper's return value is returned directly, so on failure the callback's result
            // is whatever toluaL_exception decides. The message names the property so the Lua
            // error points at the field involved.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index enabled on a nil value");
        }
    }

    /// <summary>
    /// Same shape as get_enabled, but the value is a MinMaxCurve instead of a bool.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_limitX(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            UnityEngine.ParticleSystem.MinMaxCurve ret = self.limitX;
            // MinMaxCurve is a struct and goes through PushValue, the value-type push path. The
            // float multiplier getters use lua_pushnumber instead.
            ToLua.PushValue(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitX on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_limitXMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            float ret = self.limitXMultiplier;
            // The float is widened to a Lua number without loss. For example, 2.5f arrives in Lua
            // as 2.5.
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitXMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_limitY(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            UnityEngine.ParticleSystem.MinMaxCurve ret = self.limitY;
            ToLua.PushValue(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitY on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_limitYMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            float ret = self.limitYMultiplier;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitYMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_limitZ(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            UnityEngine.ParticleSystem.MinMaxCurve ret = self.limitZ;
            ToLua.PushValue(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitZ on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_limitZMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            float ret = self.limitZMultiplier;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitZMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_limit(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // limit is the single curve used alongside separateAxes; its per-axis counterparts are
            // limitX, limitY and limitZ.
            UnityEngine.ParticleSystem.MinMaxCurve ret = self.limit;
            ToLua.PushValue(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limit on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_limitMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            float ret = self.limitMultiplier;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_dampen(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // dampen is a plain float and is pushed the same way as the multipliers.
            float ret = self.dampen;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index dampen on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_separateAxes(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // Pushed as a Lua boolean, like enabled.
            bool ret = self.separateAxes;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index separateAxes on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_space(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            UnityEngine.ParticleSystemSimulationSpace ret = self.space;
            // The enum goes through ToLua.Push rather than lua_pushnumber, so Lua receives the
            // value in whatever form ToLua uses for this enum type.
            ToLua.Push(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index space on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_drag(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // drag is returned as a whole curve. Its scale is read separately through
            // get_dragMultiplier.
            UnityEngine.ParticleSystem.MinMaxCurve ret = self.drag;
            ToLua.PushValue(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index drag on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_dragMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            float ret = self.dragMultiplier;
            LuaDLL.lua_pushnumber(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index dragMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_multiplyDragByParticleSize(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // This and the next getter push booleans, matching the luaL_checkboolean reads in
            // their setters.
            bool ret = self.multiplyDragByParticleSize;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiplyDragByParticleSize on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int get_multiplyDragByParticleVelocity(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            bool ret = self.multiplyDragByParticleVelocity;
            LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiplyDragByParticleVelocity on a nil value");
        }
    }

    /// <summary>
    /// Every set_ method below follows this shape: read the module at slot 1 and the new value at
    /// slot 2, assign, write the copy back, and return 0 because nothing is pushed.
    /// </summary>
    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_enabled(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // The value comes from slot 2 because an assignment such as m.enabled = v passes m
            // first and v second.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            self.enabled = arg0;
            // self is an unboxed copy, so the assignment above changes only this local until
            // SetBack stores it into the Lua value at slot 1. Later reads from Lua see the change
            // only because of this call, and it must come after the assignment.
            ToLua.SetBack(L, 1, self);
            // Returns 0 because a setter leaves no results for Lua.
            return 0;
        }
        catch(Exception e)
        {
            // Any exception in the try gets this message, including one raised while reading slot
            // 2, so a bad value is also reported as indexing enabled.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index enabled on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_limitX(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // StackTraits<MinMaxCurve>.Check reads slot 2 as a MinMaxCurve, and the whole curve
            // replaces limitX on the local copy.
            UnityEngine.ParticleSystem.MinMaxCurve arg0 = StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.Check(L, 2);
            self.limitX = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitX on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_limitXMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // luaL_checknumber returns a double, so the cast narrows it to float. For example, 0.1
            // from Lua becomes the nearest float, about 0.100000001.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.limitXMultiplier = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitXMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_limitY(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // Same curve read as set_limitX, applied to the Y axis.
            UnityEngine.ParticleSystem.MinMaxCurve arg0 = StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.Check(L, 2);
            self.limitY = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitY on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_limitYMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.limitYMultiplier = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitYMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_limitZ(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // Same curve read as set_limitX, applied to the Z axis.
            UnityEngine.ParticleSystem.MinMaxCurve arg0 = StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.Check(L, 2);
            self.limitZ = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitZ on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_limitZMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.limitZMultiplier = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitZMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_limit(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // limit takes a whole curve from slot 2, read the same way as the per-axis curves.
            UnityEngine.ParticleSystem.MinMaxCurve arg0 = StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.Check(L, 2);
            self.limit = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limit on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_limitMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.limitMultiplier = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index limitMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_dampen(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // The same double-to-float narrowing applies to dampen. A value beyond float range,
            // such as 1e40, becomes positive infinity instead of raising an error.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.dampen = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index dampen on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_separateAxes(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // separateAxes is read as a boolean from slot 2 and stored before the write-back.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            self.separateAxes = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index separateAxes on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_space(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // CheckObject takes the expected enum type and returns an object, which the cast then
            // unboxes to ParticleSystemSimulationSpace.
            UnityEngine.ParticleSystemSimulationSpace arg0 = (UnityEngine.ParticleSystemSimulationSpace)ToLua.CheckObject(L, 2, typeof(UnityEngine.ParticleSystemSimulationSpace));
            self.space = arg0;
            // As in every setter, this write-back is what makes the new space visible from Lua.
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index space on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_drag(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // drag is replaced as a whole curve. Its multiplier is a separate property set through
            // set_dragMultiplier.
            UnityEngine.ParticleSystem.MinMaxCurve arg0 = StackTraits<UnityEngine.ParticleSystem.MinMaxCurve>.Check(L, 2);
            self.drag = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index drag on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_dragMultiplier(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // The number is narrowed to float as in set_limitXMultiplier before it is assigned.
            float arg0 = (float)LuaDLL.luaL_checknumber(L, 2);
            self.dragMultiplier = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index dragMultiplier on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_multiplyDragByParticleSize(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            // The boolean comes from slot 2, mirroring the value that
            // get_multiplyDragByParticleSize pushes.
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            self.multiplyDragByParticleSize = arg0;
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiplyDragByParticleSize on a nil value");
        }
    }

    [MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
    static int set_multiplyDragByParticleVelocity(IntPtr L)
    {
        object o = null;

        try
        {
            o = ToLua.ToObject(L, 1);
            UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule self = (UnityEngine.ParticleSystem.LimitVelocityOverLifetimeModule)o;
            bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
            // Assigns the flag on the local copy only. The SetBack call after it is what reaches
            // the Lua-side module.
            self.multiplyDragByParticleVelocity = arg0;
            // Removing SetBack from any setter here would leave the Lua value unchanged while the
            // callback still returns normally.
            ToLua.SetBack(L, 1, self);
            return 0;
        }
        catch(Exception e)
        {
            // Uses the same per-property message pattern as every other callback, so errors can be
            // traced to the exact field name scripts used.
            return LuaDLL.toluaL_exception(L, e, o, "attempt to index multiplyDragByParticleVelocity on a nil value");
        }
    }
}
