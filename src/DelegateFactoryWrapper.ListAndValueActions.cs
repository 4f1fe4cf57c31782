/*
 * Turns Lua functions into typed .NET delegates for a set of Action, Predicate and Comparison
 * types, and provides per-type checks and pushes for moving these delegates across the Lua stack.
 * Each factory takes a Lua function, a Lua table and a flag. A null function yields an inert
 * delegate. Otherwise a new per-type event object wraps the function, and one of its two entry
 * points, Call or CallWithSelf, becomes the returned delegate. The Check methods ask TypeChecker
 * whether the value at a stack position fits the exact closed delegate type, and the Push methods
 * pass a delegate to ToLua.Push for the given state. None of these methods reads or writes fields
 * of the class, so they can be called in any order.
 */
using System;
using LuaInterface;

public partial class DelegateFactoryWrapper {
	/// <summary>
	/// Pushes a Predicate over UILineInfo onto the Lua state L through ToLua.Push. The compiler
	/// picks the Push overload from the parameter's static delegate type, so changing the parameter
	/// type here can change which overload is bound.
	/// </summary>
	private void Push_System_Predicate_UnityEngine_UILineInfo(IntPtr L, System.Predicate<UnityEngine.UILineInfo> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over UILineInfo that forwards to the Lua function func. The flag selects
    /// between the wrapper's plain entry point, Call, and its self-passing entry point,
    /// CallWithSelf. Every other factory below follows the same three-way shape: null function,
    /// flag false, flag true.
    /// </summary>
    public System.Action<UnityEngine.UILineInfo> System_Action_UnityEngine_UILineInfo(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null function yields a delegate that ignores its argument and never reaches Lua,
            // so callers can invoke the result without a null check.
            return (param0) => {};
        }

        // With flag false the self table is never read, even when it is non-null; only func goes
        // into the wrapper.
        if (!flag) {
            // A fresh wrapper is created on every call. Delegate equality compares both target and
            // method, so two delegates built from the same func by separate calls are not equal.
            // Removing one with -= from an event that holds the other removes nothing.
            System_Action_UnityEngine_UILineInfo_Event target = new System_Action_UnityEngine_UILineInfo_Event(func);
            System.Action<UnityEngine.UILineInfo> d = target.Call;
            // Stores on the wrapper the MethodInfo of the entry point just bound, here Call, so
            // the wrapper carries which of its two methods the returned delegate targets.
            target.method = d.Method;
            return d;
        }
        else
        {			
            // With flag true, self is handed to the wrapper exactly as received; this method does
            // not check it for null.
            System_Action_UnityEngine_UILineInfo_Event target = new System_Action_UnityEngine_UILineInfo_Event(func, self);
            System.Action<UnityEngine.UILineInfo> d = target.CallWithSelf;
            // Same bookkeeping as the plain branch, but the recorded MethodInfo is CallWithSelf's,
            // because that is what d was bound to.
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Returns TypeChecker's verdict on whether the Lua value at stack index pos of state L is
	/// acceptable as an Action over UILineInfo. The type is passed as the closed generic, so a
	/// delegate of another closed type is judged on its own type, not treated as a match.
	/// </summary>
	private bool Check_System_Action_UnityEngine_UILineInfo(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.UILineInfo>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over UILineInfo onto L. Any null handling is left to ToLua.Push.
	/// </summary>
	private void Push_System_Action_UnityEngine_UILineInfo(IntPtr L, System.Action<UnityEngine.UILineInfo> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds a Comparison over UILineInfo from a Lua function, using the same null, plain and
    /// self-passing branches as the Action factory above. The wrapper's entry points supply the
    /// integer that a sort reads as less than, equal to or greater than zero.
    /// </summary>
    public System.Comparison<UnityEngine.UILineInfo> System_Comparison_UnityEngine_UILineInfo(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // default(int) is 0, so the inert comparison reports every pair as equal. Passed to
            // List.Sort, it imposes no order. Because that sort is not stable, the resulting order
            // of, say, three items a, b and c is not guaranteed to stay a, b, c.
            return (param0, param1) => { return default(int); };
        }

        if (!flag) {
            // Plain branch: the comparison calls func with the two items and no self table.
            System_Comparison_UnityEngine_UILineInfo_Event target = new System_Comparison_UnityEngine_UILineInfo_Event(func);
            System.Comparison<UnityEngine.UILineInfo> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            // Self branch: CallWithSelf becomes the delegate, so the self table travels with every
            // comparison the sort performs.
            System_Comparison_UnityEngine_UILineInfo_Event target = new System_Comparison_UnityEngine_UILineInfo_Event(func, self);
            System.Comparison<UnityEngine.UILineInfo> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Asks TypeChecker whether the value at pos can stand for a Comparison over UILineInfo.
	/// </summary>
	private bool Check_System_Comparison_UnityEngine_UILineInfo(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<UnityEngine.UILineInfo>), L, pos);
	}

	/// <summary>
	/// Pushes a Comparison over UILineInfo onto L via ToLua.Push.
	/// </summary>
	private void Push_System_Comparison_UnityEngine_UILineInfo(IntPtr L, System.Comparison<UnityEngine.UILineInfo> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds a Predicate over UICharInfo from a Lua function. The flag chooses whether the wrapper
    /// is given self and bound through CallWithSelf, or bound through Call without it.
    /// </summary>
    public System.Predicate<UnityEngine.UICharInfo> System_Predicate_UnityEngine_UICharInfo(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // default(bool) is false, so the inert predicate rejects everything. With the List
            // methods this means Find returns default(UICharInfo), FindAll returns an empty list,
            // Exists returns false and RemoveAll removes nothing and returns 0.
            return (param0) => { return default(bool); };
        }

        if (!flag) {
            System_Predicate_UnityEngine_UICharInfo_Event target = new System_Predicate_UnityEngine_UICharInfo_Event(func);
            System.Predicate<UnityEngine.UICharInfo> d = target.Call;
            // Records Call's MethodInfo on the wrapper, matching the delegate returned below.
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Predicate_UnityEngine_UICharInfo_Event target = new System_Predicate_UnityEngine_UICharInfo_Event(func, self);
            System.Predicate<UnityEngine.UICharInfo> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks through TypeChecker that the stack value at pos fits a Predicate over UICharInfo.
	/// </summary>
	private bool Check_System_Predicate_UnityEngine_UICharInfo(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<UnityEngine.UICharInfo>), L, pos);
	}

	/// <summary>
	/// Hands a Predicate over UICharInfo to ToLua.Push for state L.
	/// </summary>
	private void Push_System_Predicate_UnityEngine_UICharInfo(IntPtr L, System.Predicate<UnityEngine.UICharInfo> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over UICharInfo. Each UICharInfo argument is a struct, so the wrapper
    /// receives its own copy of each value.
    /// </summary>
    public System.Action<UnityEngine.UICharInfo> System_Action_UnityEngine_UICharInfo(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // Inert form for a null func: accepts a UICharInfo and does nothing.
            return (param0) => {};
        }

        if (!flag) {
            System_Action_UnityEngine_UICharInfo_Event target = new System_Action_UnityEngine_UICharInfo_Event(func);
            System.Action<UnityEngine.UICharInfo> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            // Self branch: self is stored in the new wrapper alongside func, and CallWithSelf is
            // bound.
            System_Action_UnityEngine_UICharInfo_Event target = new System_Action_UnityEngine_UICharInfo_Event(func, self);
            System.Action<UnityEngine.UICharInfo> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Asks TypeChecker whether stack index pos holds something usable as an Action over
	/// UICharInfo.
	/// </summary>
	private bool Check_System_Action_UnityEngine_UICharInfo(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.UICharInfo>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over UICharInfo onto L.
	/// </summary>
	private void Push_System_Action_UnityEngine_UICharInfo(IntPtr L, System.Action<UnityEngine.UICharInfo> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds a Comparison over UICharInfo. With a null func it returns a comparer that reports 0
    /// for every pair; otherwise it wraps func as in the other factories.
    /// </summary>
    public System.Comparison<UnityEngine.UICharInfo> System_Comparison_UnityEngine_UICharInfo(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // The inert comparer returns 0 regardless of its arguments, so it treats all
            // characters as equal.
            return (param0, param1) => { return default(int); };
        }

        if (!flag) {
            System_Comparison_UnityEngine_UICharInfo_Event target = new System_Comparison_UnityEngine_UICharInfo_Event(func);
            System.Comparison<UnityEngine.UICharInfo> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Comparison_UnityEngine_UICharInfo_Event target = new System_Comparison_UnityEngine_UICharInfo_Event(func, self);
            System.Comparison<UnityEngine.UICharInfo> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the stack value at pos against the closed type Comparison over UICharInfo.
	/// </summary>
	private bool Check_System_Comparison_UnityEngine_UICharInfo(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<UnityEngine.UICharInfo>), L, pos);
	}

	/// <summary>
	/// Pushes a Comparison over UICharInfo onto L.
	/// </summary>
	private void Push_System_Comparison_UnityEngine_UICharInfo(IntPtr L, System.Comparison<UnityEngine.UICharInfo> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds a Predicate over EventTrigger.Entry. Entry is a reference type, so a null list
    /// element reaches the bound entry point unchanged as a null argument.
    /// </summary>
    public System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry> System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func gives a predicate that answers false for every entry, including null
            // ones.
            return (param0) => { return default(bool); };
        }

        if (!flag) {
            System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry_Event target = new System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry_Event(func);
            System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            // The self-passing branch builds its wrapper from both func and self before binding
            // CallWithSelf.
            System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry_Event target = new System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry_Event(func, self);
            System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// TypeChecker decides whether the value at pos fits a Predicate over EventTrigger.Entry.
	/// </summary>
	private bool Check_System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry>), L, pos);
	}

	/// <summary>
	/// Pushes a Predicate over EventTrigger.Entry onto L.
	/// </summary>
	private void Push_System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry(IntPtr L, System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over EventTrigger.Entry, following the same null, plain and self branches.
    /// </summary>
    public System.Action<UnityEngine.EventSystems.EventTrigger.Entry> System_Action_UnityEngine_EventSystems_EventTrigger_Entry(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_UnityEngine_EventSystems_EventTrigger_Entry_Event target = new System_Action_UnityEngine_EventSystems_EventTrigger_Entry_Event(func);
            System.Action<UnityEngine.EventSystems.EventTrigger.Entry> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            // Self branch; one wrapper per call, so the delegate returned here is not equal to one
            // returned by an earlier call with the same func and self.
            System_Action_UnityEngine_EventSystems_EventTrigger_Entry_Event target = new System_Action_UnityEngine_EventSystems_EventTrigger_Entry_Event(func, self);
            System.Action<UnityEngine.EventSystems.EventTrigger.Entry> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks that the stack value at pos can serve as an Action over EventTrigger.Entry.
	/// </summary>
	private bool Check_System_Action_UnityEngine_EventSystems_EventTrigger_Entry(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.EventSystems.EventTrigger.Entry>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over EventTrigger.Entry onto L.
	/// </summary>
	private void Push_System_Action_UnityEngine_EventSystems_EventTrigger_Entry(IntPtr L, System.Action<UnityEngine.EventSystems.EventTrigger.Entry> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds a Comparison over EventTrigger.Entry. Either argument may be null because Entry is a
    /// reference type, and the bound entry point receives them as given.
    /// </summary>
    public System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry> System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // Inert comparer: 0 for every pair, so entries are all treated as equal.
            return (param0, param1) => { return default(int); };
        }

        if (!flag) {
            System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry_Event target = new System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry_Event(func);
            System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry_Event target = new System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry_Event(func, self);
            System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Asks TypeChecker whether the value at pos fits a Comparison over EventTrigger.Entry.
	/// </summary>
	private bool Check_System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry>), L, pos);
	}

	/// <summary>
	/// Pushes a Comparison over EventTrigger.Entry onto L.
	/// </summary>
	private void Push_System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry(IntPtr L, System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds a Predicate over UnityEngine.Camera. With a null func, every camera is rejected.
    /// Otherwise the wrapper's Call or CallWithSelf decides, depending on flag.
    /// </summary>
    public System.Predicate<UnityEngine.Camera> System_Predicate_UnityEngine_Camera(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => { return default(bool); };
        }

        if (!flag) {
            System_Predicate_UnityEngine_Camera_Event target = new System_Predicate_UnityEngine_Camera_Event(func);
            System.Predicate<UnityEngine.Camera> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            // Self branch: the wrapper keeps self so that each test can pass it along.
            System_Predicate_UnityEngine_Camera_Event target = new System_Predicate_UnityEngine_Camera_Event(func, self);
            System.Predicate<UnityEngine.Camera> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Predicate over Camera.
	/// </summary>
	private bool Check_System_Predicate_UnityEngine_Camera(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<UnityEngine.Camera>), L, pos);
	}

	/// <summary>
	/// Pushes a Predicate over Camera onto L.
	/// </summary>
	private void Push_System_Predicate_UnityEngine_Camera(IntPtr L, System.Predicate<UnityEngine.Camera> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over Camera from func. The flag and self act exactly as in the other
    /// factories.
    /// </summary>
    public System.Action<UnityEngine.Camera> System_Action_UnityEngine_Camera(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_UnityEngine_Camera_Event target = new System_Action_UnityEngine_Camera_Event(func);
            System.Action<UnityEngine.Camera> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            // CallWithSelf is bound here, and the following line records its MethodInfo on the
            // wrapper.
            System_Action_UnityEngine_Camera_Event target = new System_Action_UnityEngine_Camera_Event(func, self);
            System.Action<UnityEngine.Camera> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks whether pos holds something acceptable as an Action over Camera.
	/// </summary>
	private bool Check_System_Action_UnityEngine_Camera(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Camera>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over Camera onto L.
	/// </summary>
	private void Push_System_Action_UnityEngine_Camera(IntPtr L, System.Action<UnityEngine.Camera> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds a Comparison over Camera. Cameras are reference types, so null arguments pass
    /// straight through to the bound entry point.
    /// </summary>
    public System.Comparison<UnityEngine.Camera> System_Comparison_UnityEngine_Camera(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            // A null func yields a comparer that reports every pair of cameras as equal by
            // returning 0.
            return (param0, param1) => { return default(int); };
        }

        if (!flag) {
            System_Comparison_UnityEngine_Camera_Event target = new System_Comparison_UnityEngine_Camera_Event(func);
            System.Comparison<UnityEngine.Camera> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Comparison_UnityEngine_Camera_Event target = new System_Comparison_UnityEngine_Camera_Event(func, self);
            System.Comparison<UnityEngine.Camera> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the stack value at pos against Comparison over Camera.
	/// </summary>
	private bool Check_System_Comparison_UnityEngine_Camera(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<UnityEngine.Camera>), L, pos);
	}

	/// <summary>
	/// Pushes a Comparison over Camera onto L.
	/// </summary>
	private void Push_System_Comparison_UnityEngine_Camera(IntPtr L, System.Comparison<UnityEngine.Camera> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over uint that forwards each value to func, or a do-nothing action when
    /// func is null.
    /// </summary>
    public System.Action<uint> System_Action_uint(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_uint_Event target = new System_Action_uint_Event(func);
            System.Action<uint> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            // Self branch for the uint action: the wrapper holds func and self, and CallWithSelf
            // is bound.
            System_Action_uint_Event target = new System_Action_uint_Event(func, self);
            System.Action<uint> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// TypeChecker tests the value at pos against Action over uint specifically. An Action over
	/// long or another numeric type is a distinct closed type.
	/// </summary>
	private bool Check_System_Action_uint(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<uint>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over uint onto L.
	/// </summary>
	private void Push_System_Action_uint(IntPtr L, System.Action<uint> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over double with the usual null, plain and self branches.
    /// </summary>
    public System.Action<double> System_Action_double(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_double_Event target = new System_Action_double_Event(func);
            System.Action<double> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Action_double_Event target = new System_Action_double_Event(func, self);
            System.Action<double> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Action over double.
	/// </summary>
	private bool Check_System_Action_double(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<double>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over double onto L.
	/// </summary>
	private void Push_System_Action_double(IntPtr L, System.Action<double> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over float. Float and double actions are separate delegate types with
    /// separate wrapper classes, and one cannot be passed where the other is expected.
    /// </summary>
    public System.Action<float> System_Action_float(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_float_Event target = new System_Action_float_Event(func);
            System.Action<float> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Action_float_Event target = new System_Action_float_Event(func, self);
            System.Action<float> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Action over float.
	/// </summary>
	private bool Check_System_Action_float(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<float>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over float onto L.
	/// </summary>
	private void Push_System_Action_float(IntPtr L, System.Action<float> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over long, using the same branching as the other factories.
    /// </summary>
    public System.Action<long> System_Action_long(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_long_Event target = new System_Action_long_Event(func);
            System.Action<long> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Action_long_Event target = new System_Action_long_Event(func, self);
            System.Action<long> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Action over long.
	/// </summary>
	private bool Check_System_Action_long(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<long>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over long onto L.
	/// </summary>
	private void Push_System_Action_long(IntPtr L, System.Action<long> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over ulong. A null func again yields an action that discards its argument.
    /// </summary>
    public System.Action<ulong> System_Action_ulong(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_ulong_Event target = new System_Action_ulong_Event(func);
            System.Action<ulong> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Action_ulong_Event target = new System_Action_ulong_Event(func, self);
            System.Action<ulong> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Action over ulong.
	/// </summary>
	private bool Check_System_Action_ulong(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<ulong>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over ulong onto L.
	/// </summary>
	private void Push_System_Action_ulong(IntPtr L, System.Action<ulong> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over Quaternion. The struct is passed by value, so the wrapper's entry
    /// point gets a copy and cannot change the caller's quaternion.
    /// </summary>
    public System.Action<UnityEngine.Quaternion> System_Action_UnityEngine_Quaternion(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_UnityEngine_Quaternion_Event target = new System_Action_UnityEngine_Quaternion_Event(func);
            System.Action<UnityEngine.Quaternion> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Action_UnityEngine_Quaternion_Event target = new System_Action_UnityEngine_Quaternion_Event(func, self);
            System.Action<UnityEngine.Quaternion> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Action over Quaternion.
	/// </summary>
	private bool Check_System_Action_UnityEngine_Quaternion(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Quaternion>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over Quaternion onto L.
	/// </summary>
	private void Push_System_Action_UnityEngine_Quaternion(IntPtr L, System.Action<UnityEngine.Quaternion> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over Vector2 with the usual three branches.
    /// </summary>
    public System.Action<UnityEngine.Vector2> System_Action_UnityEngine_Vector2(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_UnityEngine_Vector2_Event target = new System_Action_UnityEngine_Vector2_Event(func);
            System.Action<UnityEngine.Vector2> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Action_UnityEngine_Vector2_Event target = new System_Action_UnityEngine_Vector2_Event(func, self);
            System.Action<UnityEngine.Vector2> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Action over Vector2.
	/// </summary>
	private bool Check_System_Action_UnityEngine_Vector2(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Vector2>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over Vector2 onto L.
	/// </summary>
	private void Push_System_Action_UnityEngine_Vector2(IntPtr L, System.Action<UnityEngine.Vector2> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over Vector3. The flag decides whether self is kept on the wrapper and
    /// CallWithSelf is bound.
    /// </summary>
    public System.Action<UnityEngine.Vector3> System_Action_UnityEngine_Vector3(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_UnityEngine_Vector3_Event target = new System_Action_UnityEngine_Vector3_Event(func);
            System.Action<UnityEngine.Vector3> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Action_UnityEngine_Vector3_Event target = new System_Action_UnityEngine_Vector3_Event(func, self);
            System.Action<UnityEngine.Vector3> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Action over Vector3.
	/// </summary>
	private bool Check_System_Action_UnityEngine_Vector3(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Vector3>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over Vector3 onto L.
	/// </summary>
	private void Push_System_Action_UnityEngine_Vector3(IntPtr L, System.Action<UnityEngine.Vector3> o) {
		ToLua.Push(L, o);
	}

    /// <summary>
    /// Builds an Action over Vector4, wrapping func in a new event object, or returning an inert
    /// action when func is null.
    /// </summary>
    public System.Action<UnityEngine.Vector4> System_Action_UnityEngine_Vector4(LuaFunction func, LuaTable self, bool flag) {
        if (func == null) {
            return (param0) => {};
        }

        if (!flag) {
            System_Action_UnityEngine_Vector4_Event target = new System_Action_UnityEngine_Vector4_Event(func);
            System.Action<UnityEngine.Vector4> d = target.Call;
            target.method = d.Method;
            return d;
        }
        else
        {			
            System_Action_UnityEngine_Vector4_Event target = new System_Action_UnityEngine_Vector4_Event(func, self);
            System.Action<UnityEngine.Vector4> d = target.CallWithSelf;
            target.method = d.Method;
            return d;
        }
    }

	/// <summary>
	/// Checks the value at pos against Action over Vector4.
	/// </summary>
	private bool Check_System_Action_UnityEngine_Vector4(IntPtr L, int pos) {
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Vector4>), L, pos);
	}

	/// <summary>
	/// Pushes an Action over Vector4 onto L through ToLua.Push.
	/// </summary>
	private void Push_System_Action_UnityEngine_Vector4(IntPtr L, System.Action<UnityEngine.Vector4> o) {
		ToLua.Push(L, o);
	}
}
