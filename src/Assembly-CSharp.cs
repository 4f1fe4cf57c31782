/*
 * Exposes three engine types to Lua through tolua-style wrapper classes: the UniversalRendererData
 * asset class, with a constructor, equality, string conversion and read/write access to its
 * settings, plus the UVChannelFlags and RenderMode enums. Each Register method must be run against
 * a LuaState so that the static callbacks get bound to names inside a BeginClass/EndClass or
 * BeginEnum/EndEnum bracket. At call time a callback receives the raw Lua state pointer and reads
 * its arguments from stack slots. For property accessors, slot 1 is the target object and slot 2
 * is the new value. The callback performs one C# operation and returns how many values it left on
 * the stack. Exceptions are caught inside each callback and handed to toluaL_exception, and the
 * enum wrappers also install push and type-check delegates in the generic trait tables.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering.Universal;

/// <summary>
/// Static binding class for UniversalRendererData, holding no state of its own. The only entry
/// point is Register, and every other method is a callback that Lua reaches through the names
/// Register assigns.
/// </summary>
public class UnityEngine_Rendering_Universal_UniversalRendererDataWrap
{
    /// <summary>
    /// Builds the Lua-side class table for UniversalRendererData. All RegFunction and RegVar calls
    /// must sit between BeginClass and EndClass, because they add entries to the class currently
    /// open on this LuaState. Moving one outside the bracket would attach it to another class or to
    /// none.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        // Passing ScriptableRendererData as the base type registers the class as derived from it.
        // This gives Lua scripts access to the members bound for the base type as well as those
        // listed here.
        L.BeginClass(typeof(UnityEngine.Rendering.Universal.UniversalRendererData), typeof(UnityEngine.Rendering.Universal.ScriptableRendererData));
        // "New" is the Lua-side constructor, and "__eq" and "__tostring" are Lua metamethods. They
        // make == between two wrapped objects and tostring(obj) run the C# logic instead of Lua's
        // default reference comparison and address printing.
        L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateUnityEngine_Rendering_Universal_UniversalRendererData));
        L.RegFunction("__eq", new LuaInterface.LuaCSFunction(op_Equality));
        L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
        // Each RegVar pairs a getter with a setter, so the property is readable and writable from
        // Lua. Assigning obj.postProcessData = x in Lua runs set_postProcessData, and reading it
        // runs get_postProcessData.
        L.RegVar("postProcessData", new LuaInterface.LuaCSFunction(get_postProcessData), new LuaInterface.LuaCSFunction(set_postProcessData));
        L.RegVar("shaders", new LuaInterface.LuaCSFunction(get_shaders), new LuaInterface.LuaCSFunction(set_shaders));
        L.RegVar("opaqueLayerMask", new LuaInterface.LuaCSFunction(get_opaqueLayerMask), new LuaInterface.LuaCSFunction(set_opaqueLayerMask));
        L.RegVar("transparentLayerMask", new LuaInterface.LuaCSFunction(get_transparentLayerMask), new LuaInterface.LuaCSFunction(set_transparentLayerMask));
        L.RegVar("defaultStencilState", new LuaInterface.LuaCSFunction(get_defaultStencilState), new LuaInterface.LuaCSFunction(set_defaultStencilState));
        L.RegVar("shadowTransparentReceive", new LuaInterface.LuaCSFunction(get_shadowTransparentReceive), new LuaInterface.LuaCSFunction(set_shadowTransparentReceive));
        L.RegVar("renderingMode", new LuaInterface.LuaCSFunction(get_renderingMode), new LuaInterface.LuaCSFunction(set_renderingMode));
        L.RegVar("depthPrimingMode", new LuaInterface.LuaCSFunction(get_depthPrimingMode), new LuaInterface.LuaCSFunction(set_depthPrimingMode));
        L.RegVar("copyDepthMode", new LuaInterface.LuaCSFunction(get_copyDepthMode), new LuaInterface.LuaCSFunction(set_copyDepthMode));
        L.RegVar("accurateGbufferNormals", new LuaInterface.LuaCSFunction(get_accurateGbufferNormals), new LuaInterface.LuaCSFunction(set_accurateGbufferNormals));
        L.RegVar("intermediateTextureMode", new LuaInterface.LuaCSFunction(get_intermediateTextureMode), new LuaInterface.LuaCSFunction(set_intermediateTextureMode));
        L.EndClass();
    }

    /// <summary>
    /// Lua constructor callback, which accepts only a call with no arguments. It returns 1 because
    /// it leaves the new object as the single result on the Lua stack.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int _CreateUnityEngine_Rendering_Universal_UniversalRendererData(IntPtr L)
    {
        try
        {
            // lua_gettop gives the number of values on the stack, which here is the number of
            // arguments Lua passed. A call like New() gives 0, and New(x) gives 1.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            // Only the empty argument list is accepted. Any other count falls to the else branch,
            // which raises a Lua error through luaL_throw naming this constructor.
            if (count == 0)
            {
                UnityEngine.Rendering.Universal.UniversalRendererData obj = new UnityEngine.Rendering.Universal.UniversalRendererData();
                LuaInterface.ToLua.Push(L, obj);

                return 1;
            }
            else
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: UnityEngine.Rendering.Universal.UniversalRendererData.New");
        }
        catch (Exception e)
        {
            // Any C# exception, for example one thrown while constructing the object, is converted
            // into a Lua error here. This keeps it from propagating out of the callback.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Backs the Lua __eq metamethod for two wrapped values and pushes a single boolean result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int op_Equality(IntPtr L)
    {
        try
        {
            // Exactly two arguments are required, the left and right operands of the Lua ==
            // comparison, and any other count is rejected before either is read.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // Both operands are cast to UnityEngine.Object rather than UniversalRendererData. A
            // value of another type that is not a UnityEngine.Object throws InvalidCastException,
            // which the catch block turns into a Lua error.
            UnityEngine.Object obj = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Object obj2 = (UnityEngine.Object)LuaInterface.ToLua.ToObject(L, 2);
            // This uses UnityEngine.Object's overloaded == operator, not plain reference equality,
            // so a destroyed engine object compares equal to null.
            bool o = obj == obj2;
            LuaInterface.LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    /// <summary>
    /// Property getter. Slot 1 holds the UniversalRendererData instance, the property value is
    /// pushed, and the callback returns 1 for that single result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_postProcessData(IntPtr L)
    {
        // o is declared outside the try block so the catch block can still see what was read from
        // slot 1. When slot 1 held nil, o stays null and the nil-index message passed alongside it
        // describes the failure.
        object o = null;

        try
        {
            // ToObject reads the object at stack slot 1, which in a property access obj.x is the
            // table or userdata being indexed.
            o = LuaInterface.ToLua.ToObject(L, 1);
            // A wrong type in slot 1 throws InvalidCastException here, and a null object throws
            // NullReferenceException on the next line. Both end up in the catch block.
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.PostProcessData ret = obj.postProcessData;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            // Passes the exception together with o and a message naming the property, so the error
            // raised in Lua can report an index on nil.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index postProcessData on a nil value");
        }
    }

    /// <summary>
    /// Getter for the shader resource bundle. Unlike postProcessData, the result is pushed with
    /// PushSealed rather than the general Push overload.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_shaders(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.UniversalRendererData.ShaderResources ret = obj.shaders;
            LuaInterface.ToLua.PushSealed(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index shaders on a nil value");
        }
    }

    /// <summary>
    /// Getter for the opaque layer mask. PushLayerMask is the dedicated push routine for the
    /// LayerMask struct, used instead of boxing it as a generic object.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_opaqueLayerMask(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.LayerMask ret = obj.opaqueLayerMask;
            LuaInterface.ToLua.PushLayerMask(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index opaqueLayerMask on a nil value");
        }
    }

    /// <summary>
    /// Same pattern as get_opaqueLayerMask, reading transparentLayerMask instead.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_transparentLayerMask(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.LayerMask ret = obj.transparentLayerMask;
            LuaInterface.ToLua.PushLayerMask(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index transparentLayerMask on a nil value");
        }
    }

    /// <summary>
    /// Getter for the default stencil settings, which pushes the value with PushObject.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_defaultStencilState(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.StencilStateData ret = obj.defaultStencilState;
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultStencilState on a nil value");
        }
    }

    /// <summary>
    /// Boolean getter. lua_pushboolean pushes a native Lua boolean, so scripts receive true or
    /// false rather than a wrapped C# object.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_shadowTransparentReceive(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            bool ret = obj.shadowTransparentReceive;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowTransparentReceive on a nil value");
        }
    }

    /// <summary>
    /// Enum getter. The enum value goes through the generic Push overload, so Lua receives whatever
    /// representation the binding layer uses for enums.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_renderingMode(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.RenderingMode ret = obj.renderingMode;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index renderingMode on a nil value");
        }
    }

    /// <summary>
    /// Same pattern as get_renderingMode, reading the depth priming mode enum.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_depthPrimingMode(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.DepthPrimingMode ret = obj.depthPrimingMode;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index depthPrimingMode on a nil value");
        }
    }

    /// <summary>
    /// Same pattern as get_renderingMode, reading the depth copy mode enum.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_copyDepthMode(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.CopyDepthMode ret = obj.copyDepthMode;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index copyDepthMode on a nil value");
        }
    }

    /// <summary>
    /// Boolean getter, same shape as get_shadowTransparentReceive.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_accurateGbufferNormals(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            bool ret = obj.accurateGbufferNormals;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index accurateGbufferNormals on a nil value");
        }
    }

    /// <summary>
    /// Enum getter for the intermediate texture mode, same shape as get_renderingMode.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_intermediateTextureMode(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.IntermediateTextureMode ret = obj.intermediateTextureMode;
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index intermediateTextureMode on a nil value");
        }
    }

    /// <summary>
    /// Property setter. Slot 1 holds the target object and slot 2 the new value. It returns 0
    /// because an assignment leaves no results on the Lua stack.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_postProcessData(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            // CheckObject<T> validates slot 2 as a PostProcessData before the cast. A value of
            // another type fails the check, and the property is left unchanged.
            UnityEngine.Rendering.Universal.PostProcessData arg0 = (UnityEngine.Rendering.Universal.PostProcessData)LuaInterface.ToLua.CheckObject<UnityEngine.Rendering.Universal.PostProcessData>(L, 2);
            obj.postProcessData = arg0;
            // Returning 0 tells Lua the assignment produced no values.
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index postProcessData on a nil value");
        }
    }

    /// <summary>
    /// Setter for the shader resources. It uses the CheckObject overload that takes a Type argument
    /// instead of the generic one used for postProcessData.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_shaders(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.UniversalRendererData.ShaderResources arg0 = (UnityEngine.Rendering.Universal.UniversalRendererData.ShaderResources)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Rendering.Universal.UniversalRendererData.ShaderResources));
            obj.shaders = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index shaders on a nil value");
        }
    }

    /// <summary>
    /// LayerMask setter. ToLayerMask converts the Lua value in slot 2 into the LayerMask struct
    /// before it is assigned.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_opaqueLayerMask(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.LayerMask arg0 = LuaInterface.ToLua.ToLayerMask(L, 2);
            obj.opaqueLayerMask = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index opaqueLayerMask on a nil value");
        }
    }

    /// <summary>
    /// Same pattern as set_opaqueLayerMask, writing transparentLayerMask.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_transparentLayerMask(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.LayerMask arg0 = LuaInterface.ToLua.ToLayerMask(L, 2);
            obj.transparentLayerMask = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index transparentLayerMask on a nil value");
        }
    }

    /// <summary>
    /// Stencil state setter. Slot 2 is validated as StencilStateData through the generic
    /// CheckObject before assignment.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_defaultStencilState(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.StencilStateData arg0 = (UnityEngine.Rendering.Universal.StencilStateData)LuaInterface.ToLua.CheckObject<UnityEngine.Rendering.Universal.StencilStateData>(L, 2);
            obj.defaultStencilState = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index defaultStencilState on a nil value");
        }
    }

    /// <summary>
    /// luaL_checkboolean validates that slot 2 is a Lua boolean. Passing a number or string raises
    /// an error instead of being coerced.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_shadowTransparentReceive(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.shadowTransparentReceive = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowTransparentReceive on a nil value");
        }
    }

    /// <summary>
    /// Enum setter. CheckObject with the enum Type validates slot 2 as a RenderingMode, and the
    /// result is then unboxed by the cast.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_renderingMode(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.RenderingMode arg0 = (UnityEngine.Rendering.Universal.RenderingMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Rendering.Universal.RenderingMode));
            obj.renderingMode = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index renderingMode on a nil value");
        }
    }

    /// <summary>
    /// Same pattern as set_renderingMode, for the depth priming mode.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_depthPrimingMode(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.DepthPrimingMode arg0 = (UnityEngine.Rendering.Universal.DepthPrimingMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Rendering.Universal.DepthPrimingMode));
            obj.depthPrimingMode = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index depthPrimingMode on a nil value");
        }
    }

    /// <summary>
    /// Same pattern as set_renderingMode, for the depth copy mode.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_copyDepthMode(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.CopyDepthMode arg0 = (UnityEngine.Rendering.Universal.CopyDepthMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Rendering.Universal.CopyDepthMode));
            obj.copyDepthMode = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index copyDepthMode on a nil value");
        }
    }

    /// <summary>
    /// Boolean setter, same validation as set_shadowTransparentReceive.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_accurateGbufferNormals(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
            obj.accurateGbufferNormals = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index accurateGbufferNormals on a nil value");
        }
    }

    /// <summary>
    /// Enum setter for the intermediate texture mode, same shape as set_renderingMode.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int set_intermediateTextureMode(IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            UnityEngine.Rendering.Universal.UniversalRendererData obj = (UnityEngine.Rendering.Universal.UniversalRendererData)o;
            UnityEngine.Rendering.Universal.IntermediateTextureMode arg0 = (UnityEngine.Rendering.Universal.IntermediateTextureMode)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.Rendering.Universal.IntermediateTextureMode));
            obj.intermediateTextureMode = arg0;
            return 0;
        }
        catch (Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index intermediateTextureMode on a nil value");
        }
    }
}

/// <summary>
/// Binds the UVChannelFlags enum as a read-only Lua table of named constants, plus an IntToEnum
/// conversion function.
/// </summary>
public class UnityEngine_Rendering_UVChannelFlagsWrap
{
    /// <summary>
    /// Each RegVar passes null as the setter, so the constants can be read but not assigned from
    /// Lua. BeginEnum and EndEnum bracket these registrations.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.Rendering.UVChannelFlags));
        L.RegVar("UV0", new LuaInterface.LuaCSFunction(get_UV0), null);
        L.RegVar("UV1", new LuaInterface.LuaCSFunction(get_UV1), null);
        L.RegVar("UV2", new LuaInterface.LuaCSFunction(get_UV2), null);
        L.RegVar("UV3", new LuaInterface.LuaCSFunction(get_UV3), null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        // Installs this wrapper's CheckType and Push as the handlers for UVChannelFlags in the
        // generic trait tables. Generic binding code then checks and pushes this enum through
        // these methods.
        LuaInterface.TypeTraits<UnityEngine.Rendering.UVChannelFlags>.Check = CheckType;
        LuaInterface.StackTraits<UnityEngine.Rendering.UVChannelFlags>.Push = Push;
    }

    /// <summary>
    /// Delegate target for StackTraits. It forwards to the shared ToLua.Push overload for enum
    /// values.
    /// </summary>
    static void Push(IntPtr L, UnityEngine.Rendering.UVChannelFlags arg)
    {
        LuaInterface.ToLua.Push(L, arg);
    }

    /// <summary>
    /// Delegate target for TypeTraits. It reports whether the Lua value at pos can be treated as a
    /// UVChannelFlags.
    /// </summary>
    static bool CheckType(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckEnumType(typeof(UnityEngine.Rendering.UVChannelFlags), L, pos);
    }

    /// <summary>
    /// Constant getter. It pushes a fixed enum member and returns 1 for that single value, with no
    /// argument read from the stack.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_UV0(IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.Rendering.UVChannelFlags.UV0);

        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_UV1(IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.Rendering.UVChannelFlags.UV1);

        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_UV2(IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.Rendering.UVChannelFlags.UV2);

        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_UV3(IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.Rendering.UVChannelFlags.UV3);

        return 1;
    }


    /// <summary>
    /// Converts a Lua number in slot 1 into a UVChannelFlags value and pushes it as the single
    /// result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        // lua_tonumber yields a double, and the cast to int truncates toward zero, so 2.9 becomes
        // 2. A non-numeric argument makes lua_tonumber return 0.
        int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
        // The cast does not check that the integer names a member. Combined bit values and
        // out-of-range numbers pass through unchanged as enum values.
        UnityEngine.Rendering.UVChannelFlags o = (UnityEngine.Rendering.UVChannelFlags)arg0;
        LuaInterface.ToLua.Push(L, o);
        return 1;
    }
}

/// <summary>
/// Binds the RenderMode enum the same way as the UVChannelFlags wrapper, exposing three named
/// constants plus IntToEnum.
/// </summary>
public class UnityEngine_RenderModeWrap
{
    /// <summary>
    /// Registration must finish before Lua code reads RenderMode constants. The trait assignments
    /// after EndEnum route generic push and type checks for RenderMode through this wrapper.
    /// </summary>
    public static void Register(LuaInterface.LuaState L)
    {
        L.BeginEnum(typeof(UnityEngine.RenderMode));
        L.RegVar("ScreenSpaceOverlay", new LuaInterface.LuaCSFunction(get_ScreenSpaceOverlay), null);
        L.RegVar("ScreenSpaceCamera", new LuaInterface.LuaCSFunction(get_ScreenSpaceCamera), null);
        L.RegVar("WorldSpace", new LuaInterface.LuaCSFunction(get_WorldSpace), null);
        L.RegFunction("IntToEnum", IntToEnum);
        L.EndEnum();
        LuaInterface.TypeTraits<UnityEngine.RenderMode>.Check = CheckType;
        LuaInterface.StackTraits<UnityEngine.RenderMode>.Push = Push;
    }

    static void Push(IntPtr L, UnityEngine.RenderMode arg)
    {
        LuaInterface.ToLua.Push(L, arg);
    }

    /// <summary>
    /// Delegate target for TypeTraits. It reports whether the Lua value at pos can be treated as a
    /// RenderMode.
    /// </summary>
    static bool CheckType(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckEnumType(typeof(UnityEngine.RenderMode), L, pos);
    }

    /// <summary>
    /// Constant getter that pushes a fixed RenderMode member and returns 1, reading no arguments.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ScreenSpaceOverlay(IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.RenderMode.ScreenSpaceOverlay);

        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_ScreenSpaceCamera(IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.RenderMode.ScreenSpaceCamera);

        return 1;
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int get_WorldSpace(IntPtr L)
    {
        LuaInterface.ToLua.Push(L, UnityEngine.RenderMode.WorldSpace);

        return 1;
    }


    /// <summary>
    /// Same conversion as the UVChannelFlags IntToEnum. The number in slot 1 is truncated to int
    /// and cast to RenderMode without checking that it matches a defined member.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    static int IntToEnum(IntPtr L)
    {
        int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
        UnityEngine.RenderMode o = (UnityEngine.RenderMode)arg0;
        LuaInterface.ToLua.Push(L, o);
        return 1;
    }
}
