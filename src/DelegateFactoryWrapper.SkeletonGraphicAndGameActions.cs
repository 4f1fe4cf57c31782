/*
 * Turns Lua functions into typed C# delegates for a set of Spine, Unity UI, event and game
 * callback signatures, and gives each signature a check and a push helper for the Lua stack. Every
 * factory follows the same path. A null function yields a do-nothing delegate. Otherwise an
 * `_Event` wrapper is built around the function, and the flag decides whether the delegate binds
 * to the wrapper's `Call` or to its `CallWithSelf` together with a self table. The wrapper then
 * gets the bound method's metadata before the delegate is returned.
 */
using System;
using UnityEngine;
using LuaInterface;
using UnityEngine.EventSystems;

public partial class DelegateFactoryWrapper
{
	/// <summary>
	/// Builds a mesh-assignment delegate for a single mesh, material and texture from a Lua
	/// function. The `self` table is used only when `flag` is true; on the false path it is never
	/// read, so passing null there has no effect.
	/// </summary>
	public Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle(LuaFunction func, LuaTable self, bool flag)
	{
		// A null function still produces a usable delegate, so callers can invoke the result
		// without a null check. Calling it with any mesh, material and texture does nothing.
		if (func == null)
		{
			return (UnityEngine.Mesh param0, UnityEngine.Material param1, UnityEngine.Texture param2) => {};
		}

		// Without self, the wrapper is built from the function alone and the delegate targets its
		// `Call` method.
		if (flag == false)
		{
			Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle_Event target = new Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle_Event(func);
			Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle d = target.Call;
			// The method is read back from the finished delegate rather than named directly, so
			// the wrapper records whichever of `Call` or `CallWithSelf` this branch bound. This
			// can only happen after the delegate exists.
			target.method = d.Method;
			return d;
		}
		else
		{
			// With self, both the function and the table go into the wrapper and the delegate
			// targets `CallWithSelf`. `self` is not checked for null here.
			Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle_Event target = new Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle_Event(func, self);
			Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Reports whatever `TypeChecker.CheckDelegateType` decides for the value at stack index `pos`
	/// of Lua state `L`, matched against the single-mesh delegate type.
	/// </summary>
	bool Check_Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle), L, pos);
	}

	/// <summary>
	/// Hands the delegate to `ToLua.Push` for the given Lua state; a null delegate is passed
	/// through unchanged.
	/// </summary>
	void Push_Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle(IntPtr L, Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Same construction as the single-mesh factory, for the signature that takes an int followed
	/// by parallel arrays of meshes, materials and textures.
	/// </summary>
	public Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub ignores all four arguments, so passing null arrays to it is harmless.
			return (int param0, UnityEngine.Mesh[] param1, UnityEngine.Material[] param2, UnityEngine.Texture[] param3) => {};
		}

		if (flag == false)
		{
			Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple_Event target = new Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple_Event(func);
			Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			// A new wrapper is allocated on every call, so two calls with the same Lua function
			// give two separate delegate objects.
			Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple_Event target = new Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple_Event(func, self);
			Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks the stack value against the multiple-mesh delegate type rather than the single one;
	/// the two types are distinct, so a value passing one check is not assumed to pass the other.
	/// </summary>
	bool Check_Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple), L, pos);
	}

	void Push_Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple(IntPtr L, Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Wraps a Lua function as a callback that receives the `SkeletonGraphic` instance itself.
	/// </summary>
	public Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The null-function stub takes the `SkeletonGraphic` and ignores it.
			return (Spine.Unity.SkeletonGraphic param0) => {};
		}

		if (flag == false)
		{
			// Of the two constructor overloads, only the one-argument form is used on the no-self
			// path; the self table never reaches this wrapper.
			Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event target = new Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event(func);
			Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event target = new Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate_Event(func, self);
			Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against the renderer-delegate type before a Lua value is converted to it.
	/// </summary>
	bool Check_Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate), L, pos);
	}

	void Push_Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate(IntPtr L, Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Wraps a Lua function as a callback receiving a `SkeletonRendererInstruction`. The branch
	/// structure matches the other factories: null function, then flag false, then flag true.
	/// </summary>
	public Spine.Unity.SkeletonGraphic.InstructionDelegate Spine_Unity_SkeletonGraphic_InstructionDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Calling the stub with any instruction, including null, does nothing.
			return (Spine.Unity.SkeletonRendererInstruction param0) => {};
		}

		if (flag == false)
		{
			Spine_Unity_SkeletonGraphic_InstructionDelegate_Event target = new Spine_Unity_SkeletonGraphic_InstructionDelegate_Event(func);
			Spine.Unity.SkeletonGraphic.InstructionDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			Spine_Unity_SkeletonGraphic_InstructionDelegate_Event target = new Spine_Unity_SkeletonGraphic_InstructionDelegate_Event(func, self);
			Spine.Unity.SkeletonGraphic.InstructionDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against the instruction-delegate type.
	/// </summary>
	bool Check_Spine_Unity_SkeletonGraphic_InstructionDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonGraphic.InstructionDelegate), L, pos);
	}

	void Push_Spine_Unity_SkeletonGraphic_InstructionDelegate(IntPtr L, Spine.Unity.SkeletonGraphic.InstructionDelegate o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` taking a `Material`. This factory is independent of the `SkeletonGraphic`
	/// delegates above: each signature has its own wrapper type and its own check.
	/// </summary>
	public System.Action<UnityEngine.Material> System_Action_UnityEngine_Material(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (UnityEngine.Material param0) => {};
		}

		if (flag == false)
		{
			// On the plain path the Lua function is the wrapper's only input.
			System_Action_UnityEngine_Material_Event target = new System_Action_UnityEngine_Material_Event(func);
			System.Action<UnityEngine.Material> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_UnityEngine_Material_Event target = new System_Action_UnityEngine_Material_Event(func, self);
			System.Action<UnityEngine.Material> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Matches only the exact closed generic type `Action&lt;Material&gt;`, not other `Action`
	/// instantiations.
	/// </summary>
	bool Check_System_Action_UnityEngine_Material(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Material>), L, pos);
	}

	void Push_System_Action_UnityEngine_Material(IntPtr L, System.Action<UnityEngine.Material> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a `UnityAction` taking `PointerEventData`, the form used by UnityEvent listeners,
	/// from a Lua function.
	/// </summary>
	public UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData> UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub drops the pointer event, so a listener built from a null function reacts to
			// no input.
			return (UnityEngine.EventSystems.PointerEventData param0) => {};
		}

		if (flag == false)
		{
			UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData_Event target = new UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData_Event(func);
			UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			// With self, the table is bound together with the function inside the wrapper.
			UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData_Event target = new UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData_Event(func, self);
			UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// The check is for `UnityAction&lt;PointerEventData&gt;`, not for
	/// `Action&lt;PointerEventData&gt;`; the two are separate delegate types.
	/// </summary>
	bool Check_UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData>), L, pos);
	}

	void Push_UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds a `UnityAction` taking a `GameObject`. A separate `Action&lt;GameObject&gt;` factory
	/// appears further down with its own wrapper type.
	/// </summary>
	public UnityEngine.Events.UnityAction<UnityEngine.GameObject> UnityEngine_Events_UnityAction_UnityEngine_GameObject(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// For example, invoking the stub with any `GameObject` returns immediately.
			return (UnityEngine.GameObject param0) => {};
		}

		if (flag == false)
		{
			UnityEngine_Events_UnityAction_UnityEngine_GameObject_Event target = new UnityEngine_Events_UnityAction_UnityEngine_GameObject_Event(func);
			UnityEngine.Events.UnityAction<UnityEngine.GameObject> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			UnityEngine_Events_UnityAction_UnityEngine_GameObject_Event target = new UnityEngine_Events_UnityAction_UnityEngine_GameObject_Event(func, self);
			UnityEngine.Events.UnityAction<UnityEngine.GameObject> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against the `UnityAction&lt;GameObject&gt;` type.
	/// </summary>
	bool Check_UnityEngine_Events_UnityAction_UnityEngine_GameObject(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityEngine.Events.UnityAction<UnityEngine.GameObject>), L, pos);
	}

	void Push_UnityEngine_Events_UnityAction_UnityEngine_GameObject(IntPtr L, UnityEngine.Events.UnityAction<UnityEngine.GameObject> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` taking an int and two strings.
	/// </summary>
	public System.Action<Int32, System.String, System.String> System_Action_int_string_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub accepts, say, (3, "a", "b") and does nothing with them.
			return (Int32 param0, System.String param1, System.String param2) => {};
		}

		if (flag == false)
		{
			System_Action_int_string_string_Event target = new System_Action_int_string_string_Event(func);
			System.Action<Int32, System.String, System.String> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_int_string_string_Event target = new System_Action_int_string_string_Event(func, self);
			System.Action<Int32, System.String, System.String> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against `Action&lt;int, string, string&gt;`. A four-argument variant with a trailing
	/// bool follows and has its own check.
	/// </summary>
	bool Check_System_Action_int_string_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<Int32, System.String, System.String>), L, pos);
	}

	void Push_System_Action_int_string_string(IntPtr L, System.Action<Int32, System.String, System.String> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Same as the three-argument factory with an extra bool parameter; its wrapper type is
	/// separate from the three-argument one.
	/// </summary>
	public System.Action<Int32, System.String, System.String, System.Boolean> System_Action_int_string_string_bool(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// For example, calling the stub with (1, "a", "b", true) does nothing.
			return (Int32 param0, System.String param1, System.String param2, System.Boolean param3) => {};
		}

		if (flag == false)
		{
			System_Action_int_string_string_bool_Event target = new System_Action_int_string_string_bool_Event(func);
			System.Action<Int32, System.String, System.String, System.Boolean> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_int_string_string_bool_Event target = new System_Action_int_string_string_bool_Event(func, self);
			System.Action<Int32, System.String, System.String, System.Boolean> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	bool Check_System_Action_int_string_string_bool(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<Int32, System.String, System.String, System.Boolean>), L, pos);
	}

	void Push_System_Action_int_string_string_bool(IntPtr L, System.Action<Int32, System.String, System.String, System.Boolean> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Unlike the other factories here, this delegate returns a value, so the null-function stub
	/// has to return something.
	/// </summary>
	public LPoolDataAction LPoolDataAction(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub ignores its int argument and returns null; for example, the result of d(5)
			// is null, and any caller reading it sees null.
			return (int param0) => {return null;};
		}

		if (flag == false)
		{
			// The wrapper's `Call` must match `LPoolDataAction`'s return type, since it is bound
			// directly as that delegate.
			LPoolDataAction_Event target = new LPoolDataAction_Event(func);
			LPoolDataAction d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			LPoolDataAction_Event target = new LPoolDataAction_Event(func, self);
			LPoolDataAction d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against the `LPoolDataAction` type.
	/// </summary>
	bool Check_LPoolDataAction(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(LPoolDataAction), L, pos);
	}

	void Push_LPoolDataAction(IntPtr L, LPoolDataAction o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action&lt;GameObject&gt;`. This is distinct from the
	/// `UnityAction&lt;GameObject&gt;` factory above even though both take a single `GameObject`.
	/// </summary>
	public System.Action<UnityEngine.GameObject> System_Action_UnityEngine_GameObject(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (UnityEngine.GameObject param0) => {};
		}

		if (flag == false)
		{
			System_Action_UnityEngine_GameObject_Event target = new System_Action_UnityEngine_GameObject_Event(func);
			System.Action<UnityEngine.GameObject> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_UnityEngine_GameObject_Event target = new System_Action_UnityEngine_GameObject_Event(func, self);
			System.Action<UnityEngine.GameObject> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks the `System.Action` form, so a value meant for the `UnityAction` form is checked by
	/// its own helper instead.
	/// </summary>
	bool Check_System_Action_UnityEngine_GameObject(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.GameObject>), L, pos);
	}

	void Push_System_Action_UnityEngine_GameObject(IntPtr L, System.Action<UnityEngine.GameObject> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` taking a list item and an untyped object; the object is passed on as is.
	/// </summary>
	public System.Action<LoopListViewItem, System.Object> System_Action_LoopListViewItem_object(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub ignores both the item and the object.
			return (LoopListViewItem param0, System.Object param1) => {};
		}

		if (flag == false)
		{
			System_Action_LoopListViewItem_object_Event target = new System_Action_LoopListViewItem_object_Event(func);
			System.Action<LoopListViewItem, System.Object> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_LoopListViewItem_object_Event target = new System_Action_LoopListViewItem_object_Event(func, self);
			System.Action<LoopListViewItem, System.Object> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against `Action&lt;LoopListViewItem, object&gt;`.
	/// </summary>
	bool Check_System_Action_LoopListViewItem_object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<LoopListViewItem, System.Object>), L, pos);
	}

	void Push_System_Action_LoopListViewItem_object(IntPtr L, System.Action<LoopListViewItem, System.Object> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` that receives a `VertexHelper`, from a Lua function.
	/// </summary>
	public System.Action<UnityEngine.UI.VertexHelper> System_Action_UnityEngine_UI_VertexHelper(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// With the stub, any `VertexHelper` handed to it is left unmodified because nothing
			// runs.
			return (UnityEngine.UI.VertexHelper param0) => {};
		}

		if (flag == false)
		{
			System_Action_UnityEngine_UI_VertexHelper_Event target = new System_Action_UnityEngine_UI_VertexHelper_Event(func);
			System.Action<UnityEngine.UI.VertexHelper> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_UnityEngine_UI_VertexHelper_Event target = new System_Action_UnityEngine_UI_VertexHelper_Event(func, self);
			System.Action<UnityEngine.UI.VertexHelper> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against `Action&lt;VertexHelper&gt;`.
	/// </summary>
	bool Check_System_Action_UnityEngine_UI_VertexHelper(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.UI.VertexHelper>), L, pos);
	}

	void Push_System_Action_UnityEngine_UI_VertexHelper(IntPtr L, System.Action<UnityEngine.UI.VertexHelper> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds the notch-update callback, whose signature takes two bools and two ints.
	/// </summary>
	public AndroidNotchAgent.UpdateNotchCallBack AndroidNotchAgent_UpdateNotchCallBack(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub ignores all four values; for example, calling it with (true, false, 0, 80)
			// has no effect.
			return (System.Boolean param0, System.Boolean param1, System.Int32 param2, System.Int32 param3) => {};
		}

		if (flag == false)
		{
			AndroidNotchAgent_UpdateNotchCallBack_Event target = new AndroidNotchAgent_UpdateNotchCallBack_Event(func);
			AndroidNotchAgent.UpdateNotchCallBack d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			AndroidNotchAgent_UpdateNotchCallBack_Event target = new AndroidNotchAgent_UpdateNotchCallBack_Event(func, self);
			AndroidNotchAgent.UpdateNotchCallBack d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against the `UpdateNotchCallBack` delegate type nested in `AndroidNotchAgent`.
	/// </summary>
	bool Check_AndroidNotchAgent_UpdateNotchCallBack(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(AndroidNotchAgent.UpdateNotchCallBack), L, pos);
	}

	void Push_AndroidNotchAgent_UpdateNotchCallBack(IntPtr L, AndroidNotchAgent.UpdateNotchCallBack o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` taking two strings.
	/// </summary>
	public System.Action<System.String, System.String> System_Action_string_string(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Null strings passed to the stub are fine, since it reads neither argument.
			return (System.String param0, System.String param1) => {};
		}

		if (flag == false)
		{
			System_Action_string_string_Event target = new System_Action_string_string_Event(func);
			System.Action<System.String, System.String> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_string_string_Event target = new System_Action_string_string_Event(func, self);
			System.Action<System.String, System.String> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against `Action&lt;string, string&gt;`.
	/// </summary>
	bool Check_System_Action_string_string(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<System.String, System.String>), L, pos);
	}

	void Push_System_Action_string_string(IntPtr L, System.Action<System.String, System.String> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` taking two 64-bit integers. The wrapper receives them as `long`, so
	/// values above 2^53 depend on how the wrapper hands them to Lua.
	/// </summary>
	public System.Action<Int64, Int64> System_Action_long_long(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			return (Int64 param0, Int64 param1) => {};
		}

		if (flag == false)
		{
			System_Action_long_long_Event target = new System_Action_long_long_Event(func);
			System.Action<Int64, Int64> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_long_long_Event target = new System_Action_long_long_Event(func, self);
			System.Action<Int64, Int64> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against `Action&lt;long, long&gt;`.
	/// </summary>
	bool Check_System_Action_long_long(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<Int64, Int64>), L, pos);
	}

	void Push_System_Action_long_long(IntPtr L, System.Action<Int64, Int64> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` taking two floats.
	/// </summary>
	public System.Action<Single, Single> System_Action_float_float(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The stub discards both floats, NaN included.
			return (Single param0, Single param1) => {};
		}

		if (flag == false)
		{
			System_Action_float_float_Event target = new System_Action_float_float_Event(func);
			System.Action<Single, Single> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_float_float_Event target = new System_Action_float_float_Event(func, self);
			System.Action<Single, Single> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against `Action&lt;float, float&gt;`.
	/// </summary>
	bool Check_System_Action_float_float(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<Single, Single>), L, pos);
	}

	void Push_System_Action_float_float(IntPtr L, System.Action<Single, Single> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` taking a `Color` and an untyped object.
	/// </summary>
	public System.Action<UnityEngine.Color, System.Object> System_Action_UnityEngine_Color_object(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// `Color` is a struct, so the stub receives a value and ignores it.
			return (UnityEngine.Color param0, System.Object param1) => {};
		}

		if (flag == false)
		{
			System_Action_UnityEngine_Color_object_Event target = new System_Action_UnityEngine_Color_object_Event(func);
			System.Action<UnityEngine.Color, System.Object> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			System_Action_UnityEngine_Color_object_Event target = new System_Action_UnityEngine_Color_object_Event(func, self);
			System.Action<UnityEngine.Color, System.Object> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against `Action&lt;Color, object&gt;`.
	/// </summary>
	bool Check_System_Action_UnityEngine_Color_object(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<UnityEngine.Color, System.Object>), L, pos);
	}

	void Push_System_Action_UnityEngine_Color_object(IntPtr L, System.Action<UnityEngine.Color, System.Object> o)
	{
		ToLua.Push(L, o);
	}

	/// <summary>
	/// Builds an `Action` taking an `LTEvent`, the last signature in this set; construction follows
	/// the same three-way branch as the others.
	/// </summary>
	public System.Action<LTEvent> System_Action_LTEvent(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Invoking the stub with any `LTEvent`, including null, returns without doing
			// anything.
			return (LTEvent param0) => {};
		}

		if (flag == false)
		{
			System_Action_LTEvent_Event target = new System_Action_LTEvent_Event(func);
			System.Action<LTEvent> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			// With self, the delegate binds to `CallWithSelf` on a wrapper holding both the
			// function and the table.
			System_Action_LTEvent_Event target = new System_Action_LTEvent_Event(func, self);
			System.Action<LTEvent> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Checks against `Action&lt;LTEvent&gt;`.
	/// </summary>
	bool Check_System_Action_LTEvent(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(System.Action<LTEvent>), L, pos);
	}

	/// <summary>
	/// Passes the delegate to `ToLua.Push` for state `L`, as every push helper here does.
	/// </summary>
	void Push_System_Action_LTEvent(IntPtr L, System.Action<LTEvent> o)
	{
		ToLua.Push(L, o);
	}
}
