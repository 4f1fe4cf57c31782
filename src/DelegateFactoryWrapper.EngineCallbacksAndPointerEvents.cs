/*
 * Turns Lua functions into typed .NET delegates for engine callbacks (sorting layers, scene
 * events, audio configuration changes, font texture rebuilds) and UI pointer events, and moves
 * such delegates to and from the Lua side. Each delegate type gets three members: a factory, a
 * Check_ method and a Push_ method. The factory wraps a LuaFunction, and optionally a LuaTable
 * receiver, in a per-type _Event object and returns a delegate bound to that object's Call or
 * CallWithSelf method. The Check_ method asks TypeChecker whether a stack value fits the delegate
 * type, and the Push_ method hands a delegate to ToLua.Push. None of the members shown reads or
 * writes a field of the class, so no call order is required among them.
 */
using System;
using LuaInterface;
using UnityEngine;

public partial class DelegateFactoryWrapper
{
    /// <summary>
    /// Factory for the sorting-layer callback, and the pattern for every factory below: func is the
    /// Lua function to run, self is the table passed along as a receiver, and flag picks which of
    /// the two wrapper methods the returned delegate points at.
    /// </summary>
    public UnityEngine.SortingLayer.LayerCallback UnityEngine_SortingLayer_LayerCallback(LuaFunction func, LuaTable self, bool flag)
    {
        // A null func still yields a non-null delegate whose parameter list matches the delegate
        // type but whose body does nothing. Callers can then invoke or subscribe the result
        // without a null check, and no _Event object is created.
        if (func == null) return (param0) => { };
        // With flag false, self is never read, so a table passed here is ignored. Only the true
        // branch hands self to the wrapper.
        if (!flag)
        {
            // The wrapper holds only func; the delegate below is bound to its Call method.
            var d = new UnityEngine_SortingLayer_LayerCallback_Event(func);
            UnityEngine.SortingLayer.LayerCallback ret = d.Call;
            // The delegate's MethodInfo exists only once the method group has been converted into
            // ret. It is therefore stored on the wrapper after the conversion, and the wrapper
            // keeps a record of the exact method its delegate targets.
            d.method = ret.Method;
            return ret;
        }
        else
        {
            // The wrapper keeps both func and self; binding to CallWithSelf makes this delegate
            // use the receiver, unlike the Call branch above.
            var d = new UnityEngine_SortingLayer_LayerCallback_Event(func, self);
            UnityEngine.SortingLayer.LayerCallback ret = d.CallWithSelf;
            // Same ordering as the other branch: method is taken from ret, so it names
            // CallWithSelf here rather than Call.
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Returns whatever TypeChecker.CheckDelegateType reports for this delegate type at stack
    /// position pos. L and pos are passed through unchanged, and nothing is converted or pushed.
    /// </summary>
    private bool Check_UnityEngine_SortingLayer_LayerCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.SortingLayer.LayerCallback), L, pos);
    }
    
    /// <summary>
    /// Delegates the whole push to ToLua.Push. This member adds no checks of its own, so a null o
    /// goes to ToLua.Push as is.
    /// </summary>
    private void Push_UnityEngine_SortingLayer_LayerCallback(IntPtr L, UnityEngine.SortingLayer.LayerCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Same shape as the sorting-layer factory. The closed generic type
    /// UnityAction&lt;SpriteRenderer&gt; fixes the single parameter that the no-op and the wrapper
    /// methods must accept.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer> UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer(LuaFunction func, LuaTable self, bool flag)
    {
        // One-parameter no-op, matching the single SpriteRenderer argument.
        if (func == null) return (param0) => { };
        if (!flag)
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// The check uses the closed generic type, so a UnityAction with a different type argument is a
    /// different type here.
    /// </summary>
    private bool Check_UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer>), L, pos);
    }
    
    private void Push_UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for the two-argument scene callback, which takes a Scene and a LoadSceneMode.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode(LuaFunction func, LuaTable self, bool flag)
    {
        // The no-op must declare two parameters because the delegate type has two; a one-parameter
        // lambda would not convert to this UnityAction.
        if (func == null) return (param0, param1) => { };
        if (!flag)
        {
            // The _Event type is specific to this two-argument signature, so its Call and
            // CallWithSelf accept a Scene and a LoadSceneMode.
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Distinct from the one-argument Scene check further down, because UnityAction&lt;Scene,
    /// LoadSceneMode&gt; and UnityAction&lt;Scene&gt; are unrelated types.
    /// </summary>
    private bool Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>), L, pos);
    }
    
    private void Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Single-Scene variant; its no-op and wrapper take exactly one Scene argument.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene(LuaFunction func, LuaTable self, bool flag)
    {
        if (func == null) return (param0) => { };
        if (!flag)
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Tests against UnityAction&lt;Scene&gt; only, not the two-argument forms.
    /// </summary>
    private bool Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene>), L, pos);
    }
    
    private void Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for callbacks that receive two Scene values; both type arguments are Scene, which
    /// still counts as two parameters.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene(LuaFunction func, LuaTable self, bool flag)
    {
        // Two-parameter no-op, one for each Scene argument.
        if (func == null) return (param0, param1) => { };
        if (!flag)
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Matches only UnityAction&lt;Scene, Scene&gt;; a UnityAction&lt;Scene, LoadSceneMode&gt; at
    /// pos is checked by a different member.
    /// </summary>
    private bool Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>), L, pos);
    }
    
    private void Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for the audio configuration change handler, a nested delegate type of AudioSettings
    /// with one parameter.
    /// </summary>
    public UnityEngine.AudioSettings.AudioConfigurationChangeHandler UnityEngine_AudioSettings_AudioConfigurationChangeHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // One-parameter no-op, matching the handler's single argument.
        if (func == null) return (param0) => { };
        if (!flag)
        {
            var d = new UnityEngine_AudioSettings_AudioConfigurationChangeHandler_Event(func);
            UnityEngine.AudioSettings.AudioConfigurationChangeHandler ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_AudioSettings_AudioConfigurationChangeHandler_Event(func, self);
            UnityEngine.AudioSettings.AudioConfigurationChangeHandler ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Checks against the nested delegate type AudioSettings.AudioConfigurationChangeHandler.
    /// </summary>
    private bool Check_UnityEngine_AudioSettings_AudioConfigurationChangeHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.AudioSettings.AudioConfigurationChangeHandler), L, pos);
    }
    
    private void Push_UnityEngine_AudioSettings_AudioConfigurationChangeHandler(IntPtr L, UnityEngine.AudioSettings.AudioConfigurationChangeHandler o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for the font texture rebuild callback, the one delegate in this group that takes no
    /// arguments.
    /// </summary>
    public UnityEngine.Font.FontTextureRebuildCallback UnityEngine_Font_FontTextureRebuildCallback(LuaFunction func, LuaTable self, bool flag)
    {
        // The no-op here has an empty parameter list, since FontTextureRebuildCallback takes none.
        if (func == null) return () => { };
        if (!flag)
        {
            // Even with no arguments, the wrapper is still created per call, so each returned
            // delegate has its own _Event object holding func.
            var d = new UnityEngine_Font_FontTextureRebuildCallback_Event(func);
            UnityEngine.Font.FontTextureRebuildCallback ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_Font_FontTextureRebuildCallback_Event(func, self);
            UnityEngine.Font.FontTextureRebuildCallback ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Checks against Font.FontTextureRebuildCallback, a type distinct from
    /// System.Action&lt;Font&gt; below even though both concern fonts.
    /// </summary>
    private bool Check_UnityEngine_Font_FontTextureRebuildCallback(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Font.FontTextureRebuildCallback), L, pos);
    }
    
    private void Push_UnityEngine_Font_FontTextureRebuildCallback(IntPtr L, UnityEngine.Font.FontTextureRebuildCallback o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for a plain System.Action taking a Font, which is a different delegate type from
    /// Font.FontTextureRebuildCallback above.
    /// </summary>
    public System.Action<UnityEngine.Font> System_Action_UnityEngine_Font(LuaFunction func, LuaTable self, bool flag)
    {
        // One-parameter no-op for the Font argument.
        if (func == null) return (param0) => { };
        if (!flag)
        {
            var d = new System_Action_UnityEngine_Font_Event(func);
            System.Action<UnityEngine.Font> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new System_Action_UnityEngine_Font_Event(func, self);
            System.Action<UnityEngine.Font> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Uses typeof(System.Action&lt;UnityEngine.Font&gt;), so a UnityAction with the same argument
    /// would not satisfy this check.
    /// </summary>
    private bool Check_System_Action_UnityEngine_Font(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Font>), L, pos);
    }
    
    private void Push_System_Action_UnityEngine_Font(IntPtr L, System.Action<UnityEngine.Font> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for a UnityAction that receives BaseEventData, the base type of the event-system
    /// event data.
    /// </summary>
    public UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData(LuaFunction func, LuaTable self, bool flag)
    {
        // One-parameter no-op for the BaseEventData argument.
        if (func == null) return (param0) => { };
        if (!flag)
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData_Event(func);
            UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData_Event(func, self);
            UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Checks only the BaseEventData form of UnityAction; the pointer EventFunction types below are
    /// separate delegate types.
    /// </summary>
    private bool Check_UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>), L, pos);
    }
    
    private void Push_UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Factory for ExecuteEvents.EventFunction closed over IPointerEnterHandler. That delegate
    /// takes the handler and a BaseEventData, so the no-op and the wrapper methods take two
    /// arguments.
    /// </summary>
    public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // Two-parameter no-op for the handler and the event data.
        if (func == null) return (param0, param1) => { };
        if (!flag)
        {
            // The wrapper type is specific to the IPointerEnterHandler form; each of the four
            // pointer interfaces below gets its own _Event class.
            var d = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// The type argument matters: this check accepts EventFunction&lt;IPointerEnterHandler&gt;
    /// only, not the exit, down or up variants.
    /// </summary>
    private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler>), L, pos);
    }
    
    private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Pointer-exit counterpart of the enter factory. It has the same two-argument shape, with the
    /// handler typed as IPointerExitHandler.
    /// </summary>
    public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // Two-parameter no-op, as for the other EventFunction factories.
        if (func == null) return (param0, param1) => { };
        if (!flag)
        {
            var d = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Accepts only EventFunction&lt;IPointerExitHandler&gt;.
    /// </summary>
    private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler>), L, pos);
    }
    
    private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Pointer-down counterpart; the handler argument is typed as IPointerDownHandler.
    /// </summary>
    public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // Two-parameter no-op for the handler and event data.
        if (func == null) return (param0, param1) => { };
        if (!flag)
        {
            var d = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            // As in every factory, self reaches the wrapper only on this flag-true path.
            var d = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler> ret = d.CallWithSelf;
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Accepts only EventFunction&lt;IPointerDownHandler&gt;.
    /// </summary>
    private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler>), L, pos);
    }
    
    private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler> o)
    {
        ToLua.Push(L, o);
    }

    /// <summary>
    /// Pointer-up counterpart and the last factory here; the handler argument is typed as
    /// IPointerUpHandler.
    /// </summary>
    public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler(LuaFunction func, LuaTable self, bool flag)
    {
        // Two-parameter no-op for the handler and event data.
        if (func == null) return (param0, param1) => { };
        if (!flag)
        {
            var d = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler> ret = d.Call;
            d.method = ret.Method;
            return ret;
        }
        else
        {
            var d = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler> ret = d.CallWithSelf;
            // Records the CallWithSelf MethodInfo on the wrapper, mirroring the flag-false branch.
            d.method = ret.Method;
            return ret;
        }
    }

    /// <summary>
    /// Accepts only EventFunction&lt;IPointerUpHandler&gt;.
    /// </summary>
    private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler(IntPtr L, int pos)
    {
        return TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler>), L, pos);
    }
    
    /// <summary>
    /// Like every Push_ member here, this only forwards L and o to ToLua.Push.
    /// </summary>
    private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler> o)
    {
        ToLua.Push(L, o);
    }
}
