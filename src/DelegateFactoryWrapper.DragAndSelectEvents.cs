/*
 * Turns Lua functions into Unity ExecuteEvents.EventFunction delegates for eleven handler
 * interfaces: pointer click, potential drag, begin drag, drag, end drag, drop, scroll, update
 * selected, select, deselect and move. Each interface also gets a check helper and a push helper.
 * Each factory takes a LuaFunction, a LuaTable and a flag. A null function yields an empty
 * delegate; otherwise a per-interface _Event wrapper is built around the function, plus the table
 * when flag is true, and the delegate is bound to that wrapper's Call or CallWithSelf. After
 * binding, the delegate's MethodInfo is written into the wrapper's method field, so the order is
 * fixed: wrapper first, then delegate, then that assignment. The check and push helpers keep no
 * state and only forward to LuaInterface.TypeChecker.CheckDelegateType and ToLua.Push with the
 * exact closed EventFunction type.
 */
using System;
using LuaInterface;

public partial class DelegateFactoryWrapper
{
	/// <summary>
	/// Builds the click EventFunction. func decides whether anything runs at all, and flag alone
	/// picks the constructor, whether or not self is null. Example: with func non-null and flag
	/// false, the delegate is bound to the wrapper's Call and self is ignored. With flag true, it
	/// is bound to CallWithSelf and self is passed to the wrapper's constructor.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        // A missing function still returns a real delegate rather than null, so a caller can
        // invoke the result without checking it first.
        if (func == null)
        {
            // The empty body discards both handler and eventData. No wrapper object is created on
            // this path, so no method field is set.
            return (UnityEngine.EventSystems.IPointerClickHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        // With flag false the table is not passed on, so the wrapper only receives func.
        if (!flag)
        {
            // The wrapper is created first because the delegate below needs it as its target
            // instance.
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler_Event(func);
            // Binding to target.Call makes target the delegate's Target, so the wrapper stays
            // reachable for as long as the delegate is.
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler>(target.Call);
            // result.Method is the MethodInfo of target.Call. It can only be read once result
            // exists, which is why these three statements run in this order.
            target.method = result.Method;
            return result;
        }
        else
        {
            // With flag true, self is handed to the wrapper together with func, and this method
            // does not inspect it.
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler_Event(func, self);
            // This branch has the same shape as the other one, but the delegate is bound to
            // CallWithSelf. The two branches differ only in constructor arity and in the bound
            // method.
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler>(target.CallWithSelf);
            // Here method records CallWithSelf's MethodInfo, so the stored value tells which
            // branch built the delegate.
            target.method = result.Method;
            return result;
        }
    }

	/// <summary>
	/// Forwards L and pos to TypeChecker.CheckDelegateType together with the closed click
	/// EventFunction type, and returns its bool unchanged. The type argument must match the
	/// factory's return type exactly, or the check concerns a different delegate type.
	/// </summary>
	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler>), L, pos);
    }

	/// <summary>
	/// Hands o and L to ToLua.Push. The parameter's static type decides which Push overload the
	/// compiler picks for this delegate.
	/// </summary>
	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// Same construction as the click factory, here for IInitializePotentialDragHandler. Only the
	/// handler type and the wrapper class change.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        // A null func returns before flag is read, so flag and self have no effect on this path.
        if (func == null)
        {
            return (UnityEngine.EventSystems.IInitializePotentialDragHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        if (!flag)
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler>(target.Call);
            // method is set after the delegate is constructed and before it is returned, in both
            // branches. A caller therefore never receives a delegate whose wrapper has not been
            // given its method.
            target.method = result.Method;
            return result;
        }
        else
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }

	/// <summary>
	/// Must name the same EventFunction&lt;IInitializePotentialDragHandler&gt; type the factory
	/// returns. That type argument is the only thing separating this check from its siblings.
	/// </summary>
	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler>), L, pos);
    }

	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// For IBeginDragHandler, a call with (f, t, true) returns a delegate bound to CallWithSelf on
	/// a wrapper built from f and t. A call with (null, t, true) returns the empty delegate and
	/// drops t.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (UnityEngine.EventSystems.IBeginDragHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        if (!flag)
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // self is passed exactly as received. Any handling of a null table is left to the
            // wrapper's constructor.
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }

	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler>), L, pos);
    }

	/// <summary>
	/// Pure forwarding to ToLua.Push; no conversion or validation happens in this method.
	/// </summary>
	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// IDragHandler factory. The returned delegate has the (handler, eventData) signature that
	/// EventFunction&lt;IDragHandler&gt; requires.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The lambda's explicit parameter types must match the delegate signature exactly for
            // the conversion to the return type to compile.
            return (UnityEngine.EventSystems.IDragHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        if (!flag)
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler>(target.Call);
            // Stored after construction because Delegate.Method is read from the finished
            // delegate, not from the wrapper.
            target.method = result.Method;
            return result;
        }
        else
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }

	/// <summary>
	/// Returns whatever CheckDelegateType decides for the value at pos against
	/// EventFunction&lt;IDragHandler&gt;.
	/// </summary>
	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler>), L, pos);
    }

	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// IEndDragHandler version. Every non-null call allocates a new wrapper and delegate; nothing
	/// is cached between calls.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        // Because a new empty lambda is returned, a null func never reaches the wrapper
        // constructors below.
        if (func == null)
        {
            return (UnityEngine.EventSystems.IEndDragHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        if (!flag)
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // self reaches the wrapper only on this branch; with flag false the same table would
            // be silently unused.
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }

	/// <summary>
	/// Check helper for EventFunction&lt;IEndDragHandler&gt;, following the same pattern as the
	/// other drag checks.
	/// </summary>
	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler>), L, pos);
    }

	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// IDropHandler factory. Two calls with the same func yield delegates with different Target
	/// instances. Under .NET delegate equality they therefore do not compare equal.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (UnityEngine.EventSystems.IDropHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        if (!flag)
        {
            // A fresh wrapper per call means its method field describes only the delegate created
            // just below.
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler>(target.CallWithSelf);
            // The recorded MethodInfo belongs to CallWithSelf, in contrast to the Call recorded in
            // the flag-false branch.
            target.method = result.Method;
            return result;
        }
    }

	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler(IntPtr L, int pos)
    {
        // Type argument IDropHandler keeps this check distinct from the factories' other delegate
        // types.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler>), L, pos);
    }

	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// IScrollHandler factory, following the same null, flag-false and flag-true paths as the drag
	/// factories.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // The no-op delegate lets scroll events pass through harmlessly when no Lua function
            // is supplied.
            return (UnityEngine.EventSystems.IScrollHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        if (!flag)
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler_Event(func, self);
            // Binding here uses the two-argument wrapper, so the delegate's Target holds both func
            // and self.
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }

	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler>), L, pos);
    }

	/// <summary>
	/// Forwards the scroll delegate to ToLua.Push with L.
	/// </summary>
	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// IUpdateSelectedHandler factory. flag chooses Call or CallWithSelf, exactly as in the pointer
	/// factories.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (UnityEngine.EventSystems.IUpdateSelectedHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        // A flag of false ignores self even when a table is supplied.
        if (!flag)
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler>(target.CallWithSelf);
            // method is assigned on the wrapper held in target, not on result. The returned
            // delegate carries no extra state beyond its Target and Method.
            target.method = result.Method;
            return result;
        }
    }

	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler(IntPtr L, int pos)
    {
        // Checks against EventFunction<IUpdateSelectedHandler>; the result is returned unchanged.
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler>), L, pos);
    }

	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// ISelectHandler factory. Example: (f, null, false) gives a Call-bound delegate, and (f, null,
	/// true) still takes the CallWithSelf branch because only flag is tested.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (UnityEngine.EventSystems.ISelectHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        if (!flag)
        {
            // The single-argument constructor is used, so the wrapper receives no table.
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }

	/// <summary>
	/// Check helper whose only variable part is the ISelectHandler type argument.
	/// </summary>
	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler>), L, pos);
    }

	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// IDeselectHandler factory. The empty delegate, Call binding and CallWithSelf binding are its
	/// three possible outcomes.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            return (UnityEngine.EventSystems.IDeselectHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        // func has already been shown non-null here, so both wrappers below always receive a
        // function.
        if (!flag)
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler>(target.CallWithSelf);
            // As in every branch of this file, the MethodInfo is written back before the delegate
            // leaves the method.
            target.method = result.Method;
            return result;
        }
    }

	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler>), L, pos);
    }

	/// <summary>
	/// Push helper for EventFunction&lt;IDeselectHandler&gt;; o is passed through untouched.
	/// </summary>
	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler> o)
    {
        ToLua.Push(L, o);
    }

	/// <summary>
	/// IMoveHandler factory, the last of the eleven.
	/// </summary>
	public UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler> UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler(LuaInterface.LuaFunction func, LuaInterface.LuaTable self, bool flag)
    {
        if (func == null)
        {
            // Empty body, so a null func makes move events do nothing through this delegate.
            return (UnityEngine.EventSystems.IMoveHandler handler, UnityEngine.EventSystems.BaseEventData eventData) =>
            {
                
            };
        }

        if (!flag)
        {
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler_Event(func);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler>(target.Call);
            target.method = result.Method;
            return result;
        }
        else
        {
            // flag true: the wrapper gets both func and self, and CallWithSelf is bound next.
            UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler_Event target = new UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler_Event(func, self);
            UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler> result = new UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler>(target.CallWithSelf);
            target.method = result.Method;
            return result;
        }
    }

	/// <summary>
	/// Check helper for EventFunction&lt;IMoveHandler&gt;, forwarding L and pos unchanged.
	/// </summary>
	private bool Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler(IntPtr L, int pos)
    {
        return LuaInterface.TypeChecker.CheckDelegateType(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler>), L, pos);
    }

	/// <summary>
	/// Push helper that hands the move delegate and L to ToLua.Push.
	/// </summary>
	private void Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler(IntPtr L, UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler> o)
    {
        ToLua.Push(L, o);
    }
}
