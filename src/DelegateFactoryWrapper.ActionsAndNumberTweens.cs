/*
 * Builds .NET delegates from Lua functions and moves delegates between C# and the Lua stack, with
 * three members per delegate type: a factory, a Check_ member and a Push_ member. The types are
 * plain actions, an int predicate, comparison and function, list-view callbacks, a pointer-event
 * action, DOTween's callback, and DOTween getter and setter delegates for several numeric types.
 * Each factory turns a null LuaFunction into an inert delegate. Otherwise it wraps the function in
 * a matching _Event object, binds that object's Call or CallWithSelf method depending on the flag,
 * and writes the bound delegate's MethodInfo back onto the wrapper before returning it. Each
 * Check_ member asks TypeChecker whether a Lua stack value fits the delegate type, and each Push_
 * member hands a delegate to ToLua.Push. None of these members reads or writes fields of the
 * class, and every non-null factory call creates a new wrapper.
 */
using System;
using LuaInterface;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public partial class DelegateFactoryWrapper
{
	/// <summary>
	/// Returns a parameterless delegate for Lua code. With flag false only func goes into the
	/// wrapper and self is ignored entirely. With flag true both func and self go in, and
	/// CallWithSelf is bound instead of Call. For example, (f, t, false) yields a delegate whose
	/// wrapper never saw t.
	/// </summary>
	public System.Action System_Action(LuaFunction func,LuaTable self,bool flag)
	{
		// A null func gives an empty action rather than null, so callers can invoke the result
		// without a null check. No wrapper is created on this path, so no method is recorded
		// anywhere.
		if(func == null)
		{
			return ()=>{};
		}

		if(!flag)
		{
			System_Action_Event d = new System_Action_Event(func);
			// Converting the method group to the delegate type makes d the delegate's target, so
			// the wrapper and the LuaFunction it holds stay reachable for as long as the delegate
			// does.
			System.Action d1 = d.Call;
			// Reads the MethodInfo from the delegate just built and stores it on the wrapper. This
			// has to follow the conversion, because the delegate is where that value comes from.
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			// Same steps as the branch above, except the wrapper is also given self and the
			// delegate is bound to CallWithSelf.
			System_Action_Event d = new System_Action_Event(func,self);
			System.Action d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	/// <summary>
	/// Asks TypeChecker whether the Lua value at stack index pos of state L can be taken as a
	/// System.Action. The answer comes entirely from CheckDelegateType, which is passed the exact
	/// delegate type.
	/// </summary>
	bool Check_System_Action(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action), L, pos);
	}
	
	/// <summary>
	/// Passes the delegate to ToLua.Push to place it on the stack of state L. Every Push_ member
	/// below repeats this one-line pattern for its own delegate type.
	/// </summary>
	void Push_System_Action(IntPtr L, System.Action o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Same shape as System_Action, but it yields UnityAction, the type Unity events take. The two
	/// are distinct delegate types, so a System.Action value is not accepted where a UnityAction is
	/// expected.
	/// </summary>
	public UnityEngine.Events.UnityAction UnityEngine_Events_UnityAction(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return ()=>{};
		}

		if(!flag)
		{
			UnityEngine_Events_UnityAction_Event d = new UnityEngine_Events_UnityAction_Event(func);
			UnityEngine.Events.UnityAction d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			UnityEngine_Events_UnityAction_Event d = new UnityEngine_Events_UnityAction_Event(func,self);
			UnityEngine.Events.UnityAction d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	/// <summary>
	/// Checks against typeof(UnityAction) specifically, so the result can differ from
	/// Check_System_Action for the same stack value.
	/// </summary>
	bool Check_UnityEngine_Events_UnityAction(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction), L, pos);
	}
	
	void Push_UnityEngine_Events_UnityAction(IntPtr L, UnityEngine.Events.UnityAction o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Builds an int predicate. Lua's answer reaches C# through the wrapper's bound method; the
	/// factory itself only chooses which wrapper and method to use.
	/// </summary>
	public System.Predicate<System.Int32> System_Predicate_int(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// With no Lua function the predicate answers default(bool), which is false, so a
			// search using it matches no element.
			return (System.Int32 param0)=>{return default(bool);};
		}

		if(!flag)
		{
			System_Predicate_int_Event d = new System_Predicate_int_Event(func);
			System.Predicate<System.Int32> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			System_Predicate_int_Event d = new System_Predicate_int_Event(func,self);
			System.Predicate<System.Int32> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_System_Predicate_int(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(System.Predicate<System.Int32>), L, pos);
	}
	
	void Push_System_Predicate_int(IntPtr L, System.Predicate<System.Int32> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Builds a one-int-argument action. With a null func the argument is accepted and dropped.
	/// </summary>
	public System.Action<System.Int32> System_Action_int(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return (System.Int32 param0)=>{};
		}

		if(!flag)
		{
			System_Action_int_Event d = new System_Action_int_Event(func);
			System.Action<System.Int32> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			System_Action_int_Event d = new System_Action_int_Event(func,self);
			System.Action<System.Int32> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_System_Action_int(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<System.Int32>), L, pos);
	}
	
	void Push_System_Action_int(IntPtr L, System.Action<System.Int32> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Builds an int comparison of the kind used to order ints, which returns a negative, zero or
	/// positive result.
	/// </summary>
	public System.Comparison<System.Int32> System_Comparison_int(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// A null func yields a comparison that returns 0 for every pair, reporting all ints as
			// equal.
			return (System.Int32 param0,System.Int32 param1)=>{return default(System.Int32);};
		}

		if(!flag)
		{
			System_Comparison_int_Event d = new System_Comparison_int_Event(func);
			System.Comparison<System.Int32> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			System_Comparison_int_Event d = new System_Comparison_int_Event(func,self);
			System.Comparison<System.Int32> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_System_Comparison_int(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(System.Comparison<System.Int32>), L, pos);
	}
	
	void Push_System_Comparison_int(IntPtr L, System.Comparison<System.Int32> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Builds an int-to-int function. The flag picks Call or CallWithSelf exactly as in the
	/// factories above.
	/// </summary>
	public System.Func<System.Int32,System.Int32> System_Func_int_int(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// Without a Lua function every input maps to default(int), for example 5 gives 0 and
			// -3 gives 0.
			return (System.Int32 param0)=>{return default(System.Int32);};
		}

		if(!flag)
		{
			System_Func_int_int_Event d = new System_Func_int_int_Event(func);
			System.Func<System.Int32,System.Int32> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			System_Func_int_int_Event d = new System_Func_int_int_Event(func,self);
			System.Func<System.Int32,System.Int32> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_System_Func_int_int(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<System.Int32,System.Int32>), L, pos);
	}
	
	void Push_System_Func_int_int(IntPtr L, System.Func<System.Int32,System.Int32> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Builds a function that takes a LoopListView and an int and returns a LoopListViewItem.
	/// </summary>
	public System.Func<LoopListView,System.Int32,LoopListViewItem> System_Func_LoopListView_int_LoopListViewItem(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The null case returns default(LoopListViewItem) whatever list and index are passed.
			return (LoopListView param0,System.Int32 param1)=>{return default(LoopListViewItem);};
		}

		if(!flag)
		{
			System_Func_LoopListView_int_LoopListViewItem_Event d = new System_Func_LoopListView_int_LoopListViewItem_Event(func);
			System.Func<LoopListView,System.Int32,LoopListViewItem> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			System_Func_LoopListView_int_LoopListViewItem_Event d = new System_Func_LoopListView_int_LoopListViewItem_Event(func,self);
			System.Func<LoopListView,System.Int32,LoopListViewItem> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_System_Func_LoopListView_int_LoopListViewItem(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(System.Func<LoopListView,System.Int32,LoopListViewItem>), L, pos);
	}
	
	void Push_System_Func_LoopListView_int_LoopListViewItem(IntPtr L, System.Func<LoopListView,System.Int32,LoopListViewItem> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Builds a two-argument action over a LoopListView and a LoopListViewItem. Null gives an
	/// action that ignores both arguments.
	/// </summary>
	public System.Action<LoopListView,LoopListViewItem> System_Action_LoopListView_LoopListViewItem(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return (LoopListView param0,LoopListViewItem param1)=>{};
		}

		if(!flag)
		{
			System_Action_LoopListView_LoopListViewItem_Event d = new System_Action_LoopListView_LoopListViewItem_Event(func);
			System.Action<LoopListView,LoopListViewItem> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			System_Action_LoopListView_LoopListViewItem_Event d = new System_Action_LoopListView_LoopListViewItem_Event(func,self);
			System.Action<LoopListView,LoopListViewItem> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_System_Action_LoopListView_LoopListViewItem(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<LoopListView,LoopListViewItem>), L, pos);
	}
	
	void Push_System_Action_LoopListView_LoopListViewItem(IntPtr L, System.Action<LoopListView,LoopListViewItem> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Builds an action that receives Unity's PointerEventData. The null case ignores the event
	/// data it is given.
	/// </summary>
	public System.Action<UnityEngine.EventSystems.PointerEventData> System_Action_UnityEngine_EventSystems_PointerEventData(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return (UnityEngine.EventSystems.PointerEventData param0)=>{};
		}

		if(!flag)
		{
			System_Action_UnityEngine_EventSystems_PointerEventData_Event d = new System_Action_UnityEngine_EventSystems_PointerEventData_Event(func);
			System.Action<UnityEngine.EventSystems.PointerEventData> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			System_Action_UnityEngine_EventSystems_PointerEventData_Event d = new System_Action_UnityEngine_EventSystems_PointerEventData_Event(func,self);
			System.Action<UnityEngine.EventSystems.PointerEventData> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_System_Action_UnityEngine_EventSystems_PointerEventData(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.EventSystems.PointerEventData>), L, pos);
	}
	
	void Push_System_Action_UnityEngine_EventSystems_PointerEventData(IntPtr L, System.Action<UnityEngine.EventSystems.PointerEventData> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// DOTween's parameterless callback type, built the same way as System_Action. A null func
	/// gives an empty callback.
	/// </summary>
	public DG.Tweening.TweenCallback DG_Tweening_TweenCallback(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return ()=>{};
		}

		if(!flag)
		{
			DG_Tweening_TweenCallback_Event d = new DG_Tweening_TweenCallback_Event(func);
			DG.Tweening.TweenCallback d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_TweenCallback_Event d = new DG_Tweening_TweenCallback_Event(func,self);
			DG.Tweening.TweenCallback d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	/// <summary>
	/// Uses typeof(TweenCallback) rather than System.Action, since the two are separate delegate
	/// types even though both take no arguments.
	/// </summary>
	bool Check_DG_Tweening_TweenCallback(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.TweenCallback), L, pos);
	}
	
	void Push_DG_Tweening_TweenCallback(IntPtr L, DG.Tweening.TweenCallback o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// DOTween reads a tween's current value through a getter of this type. This factory builds the
	/// float version.
	/// </summary>
	public DG.Tweening.Core.DOGetter<System.Single> DG_Tweening_Core_DOGetter_float(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// With a null func the getter always reports 0f, so a tween built on it reads its
			// current value as zero.
			return ()=>{return default(System.Single);};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOGetter_float_Event d = new DG_Tweening_Core_DOGetter_float_Event(func);
			DG.Tweening.Core.DOGetter<System.Single> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOGetter_float_Event d = new DG_Tweening_Core_DOGetter_float_Event(func,self);
			DG.Tweening.Core.DOGetter<System.Single> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOGetter_float(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<System.Single>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOGetter_float(IntPtr L, DG.Tweening.Core.DOGetter<System.Single> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// DOTween writes each new value through a setter of this type. This factory builds the float
	/// version.
	/// </summary>
	public DG.Tweening.Core.DOSetter<System.Single> DG_Tweening_Core_DOSetter_float(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			// The null version discards every value it is handed.
			return (System.Single param0)=>{};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOSetter_float_Event d = new DG_Tweening_Core_DOSetter_float_Event(func);
			DG.Tweening.Core.DOSetter<System.Single> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOSetter_float_Event d = new DG_Tweening_Core_DOSetter_float_Event(func,self);
			DG.Tweening.Core.DOSetter<System.Single> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOSetter_float(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<System.Single>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOSetter_float(IntPtr L, DG.Tweening.Core.DOSetter<System.Single> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Double getter, built on the same pattern as the float one. A null func always reports 0.0.
	/// </summary>
	public DG.Tweening.Core.DOGetter<System.Double> DG_Tweening_Core_DOGetter_double(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return ()=>{return default(System.Double);};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOGetter_double_Event d = new DG_Tweening_Core_DOGetter_double_Event(func);
			DG.Tweening.Core.DOGetter<System.Double> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOGetter_double_Event d = new DG_Tweening_Core_DOGetter_double_Event(func,self);
			DG.Tweening.Core.DOGetter<System.Double> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOGetter_double(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<System.Double>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOGetter_double(IntPtr L, DG.Tweening.Core.DOGetter<System.Double> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Double setter. A null func gives a setter that discards each double it receives.
	/// </summary>
	public DG.Tweening.Core.DOSetter<System.Double> DG_Tweening_Core_DOSetter_double(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return (System.Double param0)=>{};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOSetter_double_Event d = new DG_Tweening_Core_DOSetter_double_Event(func);
			DG.Tweening.Core.DOSetter<System.Double> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOSetter_double_Event d = new DG_Tweening_Core_DOSetter_double_Event(func,self);
			DG.Tweening.Core.DOSetter<System.Double> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOSetter_double(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<System.Double>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOSetter_double(IntPtr L, DG.Tweening.Core.DOSetter<System.Double> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Int getter. A null func returns 0 on every read.
	/// </summary>
	public DG.Tweening.Core.DOGetter<System.Int32> DG_Tweening_Core_DOGetter_int(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return ()=>{return default(System.Int32);};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOGetter_int_Event d = new DG_Tweening_Core_DOGetter_int_Event(func);
			DG.Tweening.Core.DOGetter<System.Int32> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOGetter_int_Event d = new DG_Tweening_Core_DOGetter_int_Event(func,self);
			DG.Tweening.Core.DOGetter<System.Int32> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOGetter_int(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<System.Int32>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOGetter_int(IntPtr L, DG.Tweening.Core.DOGetter<System.Int32> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Int setter. The flag chooses between the func-only wrapper bound to Call and the
	/// func-plus-self wrapper bound to CallWithSelf.
	/// </summary>
	public DG.Tweening.Core.DOSetter<System.Int32> DG_Tweening_Core_DOSetter_int(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return (System.Int32 param0)=>{};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOSetter_int_Event d = new DG_Tweening_Core_DOSetter_int_Event(func);
			DG.Tweening.Core.DOSetter<System.Int32> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOSetter_int_Event d = new DG_Tweening_Core_DOSetter_int_Event(func,self);
			DG.Tweening.Core.DOSetter<System.Int32> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOSetter_int(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<System.Int32>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOSetter_int(IntPtr L, DG.Tweening.Core.DOSetter<System.Int32> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Unsigned int getter. A null func returns 0u on every read.
	/// </summary>
	public DG.Tweening.Core.DOGetter<System.UInt32> DG_Tweening_Core_DOGetter_uint(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return ()=>{return default(System.UInt32);};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOGetter_uint_Event d = new DG_Tweening_Core_DOGetter_uint_Event(func);
			DG.Tweening.Core.DOGetter<System.UInt32> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOGetter_uint_Event d = new DG_Tweening_Core_DOGetter_uint_Event(func,self);
			DG.Tweening.Core.DOGetter<System.UInt32> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOGetter_uint(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<System.UInt32>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOGetter_uint(IntPtr L, DG.Tweening.Core.DOGetter<System.UInt32> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Unsigned int setter. A null func ignores the value it is given.
	/// </summary>
	public DG.Tweening.Core.DOSetter<System.UInt32> DG_Tweening_Core_DOSetter_uint(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return (System.UInt32 param0)=>{};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOSetter_uint_Event d = new DG_Tweening_Core_DOSetter_uint_Event(func);
			DG.Tweening.Core.DOSetter<System.UInt32> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOSetter_uint_Event d = new DG_Tweening_Core_DOSetter_uint_Event(func,self);
			DG.Tweening.Core.DOSetter<System.UInt32> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	/// <summary>
	/// Checks against DOSetter&lt;UInt32&gt;, which is a different type from DOSetter&lt;Int32&gt;.
	/// A value that passes one of these checks is not matched by the other.
	/// </summary>
	bool Check_DG_Tweening_Core_DOSetter_uint(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<System.UInt32>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOSetter_uint(IntPtr L, DG.Tweening.Core.DOSetter<System.UInt32> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Long getter. A null func returns 0L on every read.
	/// </summary>
	public DG.Tweening.Core.DOGetter<System.Int64> DG_Tweening_Core_DOGetter_long(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return ()=>{return default(System.Int64);};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOGetter_long_Event d = new DG_Tweening_Core_DOGetter_long_Event(func);
			DG.Tweening.Core.DOGetter<System.Int64> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOGetter_long_Event d = new DG_Tweening_Core_DOGetter_long_Event(func,self);
			DG.Tweening.Core.DOGetter<System.Int64> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOGetter_long(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<System.Int64>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOGetter_long(IntPtr L, DG.Tweening.Core.DOGetter<System.Int64> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Long setter. A null func ignores the value it is given.
	/// </summary>
	public DG.Tweening.Core.DOSetter<System.Int64> DG_Tweening_Core_DOSetter_long(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return (System.Int64 param0)=>{};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOSetter_long_Event d = new DG_Tweening_Core_DOSetter_long_Event(func);
			DG.Tweening.Core.DOSetter<System.Int64> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOSetter_long_Event d = new DG_Tweening_Core_DOSetter_long_Event(func,self);
			DG.Tweening.Core.DOSetter<System.Int64> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	bool Check_DG_Tweening_Core_DOSetter_long(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOSetter<System.Int64>), L, pos);
	}
	
	void Push_DG_Tweening_Core_DOSetter_long(IntPtr L, DG.Tweening.Core.DOSetter<System.Int64> o) 
	{
		ToLua.Push(L, o);
	}
	/// <summary>
	/// Unsigned long getter. A null func returns 0UL, and otherwise the wrapper and its recorded
	/// MethodInfo are set up as in every other factory here.
	/// </summary>
	public DG.Tweening.Core.DOGetter<System.UInt64> DG_Tweening_Core_DOGetter_ulong(LuaFunction func,LuaTable self,bool flag)
	{
		if(func == null)
		{
			return ()=>{return default(System.UInt64);};
		}

		if(!flag)
		{
			DG_Tweening_Core_DOGetter_ulong_Event d = new DG_Tweening_Core_DOGetter_ulong_Event(func);
			DG.Tweening.Core.DOGetter<System.UInt64> d1 = d.Call;
			d.method = d1.Method;
			return d1;
		}
		else 
		{
			DG_Tweening_Core_DOGetter_ulong_Event d = new DG_Tweening_Core_DOGetter_ulong_Event(func,self);
			DG.Tweening.Core.DOGetter<System.UInt64> d1 = d.CallWithSelf;
			d.method = d1.Method;
			return d1;
		}
	}
	
	/// <summary>
	/// Checks the stack value at pos against DOGetter&lt;UInt64&gt;, using the same
	/// CheckDelegateType call as every other Check_ member.
	/// </summary>
	bool Check_DG_Tweening_Core_DOGetter_ulong(IntPtr L, int pos) 
	{
		return TypeChecker.CheckDelegateType(typeof(DG.Tweening.Core.DOGetter<System.UInt64>), L, pos);
	}
	
	/// <summary>
	/// Pushes an unsigned long getter onto the Lua stack through ToLua.Push, the same way as every
	/// other Push_ member.
	/// </summary>
	void Push_DG_Tweening_Core_DOGetter_ulong(IntPtr L, DG.Tweening.Core.DOGetter<System.UInt64> o) 
	{
		ToLua.Push(L, o);
	}
}
