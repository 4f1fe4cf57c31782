/*
 * Builds typed C# delegates on top of Lua functions and moves such delegates across the Lua stack.
 * There is one group of three members per delegate type, covering UnityEngine values, UI images
 * and Spine runtime callbacks. Each factory turns a LuaFunction, an optional LuaTable and a flag
 * into a delegate whose invocation target is a new per-type _Event object, bound to that object's
 * Call method or, when the flag is set, to its CallWithSelf method. A null function yields a
 * do-nothing delegate instead of null. Check_ members test whether a Lua stack slot fits a
 * delegate type, and Push_ members hand a delegate to ToLua.Push; the groups share no state.
 */
using System;
using LuaInterface;
using UnityEngine.Events;

public partial class DelegateFactoryWrapper
{
	// Action<Color>
	public Action<UnityEngine.Color> System_Action_UnityEngine_Color(LuaFunction func, LuaTable self, bool flag)
	{
		// A missing Lua function is answered with a fresh no-op lambda rather than null, so
		// whoever stores or invokes the result never needs a null check; invoking it with any
		// color simply returns.
		if (func == null)
		{
			return (param0) =>
			{
				return;
			};
		}

		// flag picks the binding. With false, the target is built from func alone and self is
		// ignored. With true, self is also given to the target and CallWithSelf is bound. Example:
		// (f, t, false) yields a delegate over target.Call, and (f, t, true) yields one over
		// target.CallWithSelf of a target built with t.
		if (!flag)
		{
			DelegateFactoryWrapper.System_Action_UnityEngine_Color_Event target = new DelegateFactoryWrapper.System_Action_UnityEngine_Color_Event(func);
			// Binding the method group to target makes that wrapper the delegate's Target, so each
			// invocation of d runs Call on this particular wrapper object and no other.
			Action<UnityEngine.Color> d = target.Call;
			// d.Method is the MethodInfo of the bound instance method, here Call. It can only be
			// read once the delegate exists, which is why it is stored on the target after binding
			// rather than in the constructor.
			target.method = d.Method;
			return d;
		}
		else
		{
			// self is passed on as given, so flag set to true with a null table still takes this
			// branch.
			DelegateFactoryWrapper.System_Action_UnityEngine_Color_Event target = new DelegateFactoryWrapper.System_Action_UnityEngine_Color_Event(func, self);
			Action<UnityEngine.Color> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	/// <summary>
	/// Decides whether the value at stack index pos of state L matches Action&lt;Color&gt; by
	/// handing the exact closed generic type to TypeChecker.CheckDelegateType; no check is done
	/// here.
	/// </summary>
	private bool Check_System_Action_UnityEngine_Color(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Action<UnityEngine.Color>), L, pos);
	}

	private void Push_System_Action_UnityEngine_Color(IntPtr L, Action<UnityEngine.Color> o)
	{
		// The as Delegate cast makes overload resolution pick ToLua.Push's Delegate overload;
		// since o is already a delegate the cast cannot fail, and a null o stays null.
		ToLua.Push(L, o as Delegate);
	}
	// Action<Rect>
	public Action<UnityEngine.Rect> System_Action_UnityEngine_Rect(LuaFunction func, LuaTable self, bool flag)
	{
		// Same null-function rule as the Color factory: a callable no-op comes back, never null.
		if (func == null)
		{
			return (param0) =>
			{
				return;
			};
		}

		// Without flag only func reaches the target; with flag the table is kept as well and the
		// call goes through CallWithSelf.
		if (!flag)
		{
			DelegateFactoryWrapper.System_Action_UnityEngine_Rect_Event target = new DelegateFactoryWrapper.System_Action_UnityEngine_Rect_Event(func);
			Action<UnityEngine.Rect> d = target.Call;
			// The MethodInfo of Call is recorded on the freshly built target, mirroring the Color
			// path.
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.System_Action_UnityEngine_Rect_Event target = new DelegateFactoryWrapper.System_Action_UnityEngine_Rect_Event(func, self);
			Action<UnityEngine.Rect> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_System_Action_UnityEngine_Rect(IntPtr L, int pos)
	{
		// The check is keyed on Action<Rect>, so a delegate of another signature at pos is judged
		// by TypeChecker, not by this method.
		return TypeChecker.CheckDelegateType(typeof(Action<UnityEngine.Rect>), L, pos);
	}

	private void Push_System_Action_UnityEngine_Rect(IntPtr L, Action<UnityEngine.Rect> o)
	{
		// Upcast only to choose the Delegate overload of ToLua.Push.
		ToLua.Push(L, o as Delegate);
	}
	// Action<RectOffset>
	public Action<UnityEngine.RectOffset> System_Action_UnityEngine_RectOffset(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// A null func gives a no-op that also ignores a null RectOffset argument, because the
			// parameter is never read.
			return (param0) =>
			{
				return;
			};
		}

		// self only matters on the flag branch; it is not passed to the single-argument
		// constructor.
		if (!flag)
		{
			DelegateFactoryWrapper.System_Action_UnityEngine_RectOffset_Event target = new DelegateFactoryWrapper.System_Action_UnityEngine_RectOffset_Event(func);
			Action<UnityEngine.RectOffset> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.System_Action_UnityEngine_RectOffset_Event target = new DelegateFactoryWrapper.System_Action_UnityEngine_RectOffset_Event(func, self);
			// CallWithSelf is bound here, so the stored MethodInfo below describes CallWithSelf
			// rather than Call.
			Action<UnityEngine.RectOffset> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_System_Action_UnityEngine_RectOffset(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Action<UnityEngine.RectOffset>), L, pos);
	}

	private void Push_System_Action_UnityEngine_RectOffset(IntPtr L, Action<UnityEngine.RectOffset> o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Action<EraserImageCS>
	public Action<EraserImageCS> System_Action_EraserImageCS(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The no-op fallback accepts any EraserImageCS, null included, and does nothing.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			DelegateFactoryWrapper.System_Action_EraserImageCS_Event target = new DelegateFactoryWrapper.System_Action_EraserImageCS_Event(func);
			// Binding target.Call is what ties this Action to the per-call wrapper holding func.
			Action<EraserImageCS> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.System_Action_EraserImageCS_Event target = new DelegateFactoryWrapper.System_Action_EraserImageCS_Event(func, self);
			Action<EraserImageCS> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_System_Action_EraserImageCS(IntPtr L, int pos)
	{
		// The type passed is Action<EraserImageCS>, matching the factory's return type exactly.
		return TypeChecker.CheckDelegateType(typeof(Action<EraserImageCS>), L, pos);
	}

	private void Push_System_Action_EraserImageCS(IntPtr L, Action<EraserImageCS> o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// UnityAction<Image>
	public UnityAction<UnityEngine.UI.Image> UnityEngine_Events_UnityAction_UnityEngine_UI_Image(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// UnityAction<Image> gets the same treatment as the System.Action groups: a no-op
			// stands in for a missing function.
			return (param0) =>
			{
				return;
			};
		}

		// Identical two-way choice as above; only the wrapper and delegate types change.
		if (!flag)
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_UI_Image_Event target = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_UI_Image_Event(func);
			UnityAction<UnityEngine.UI.Image> d = target.Call;
			// Method is taken from d, the UnityAction, after binding; the Call method it names
			// belongs to the Image wrapper type.
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_UI_Image_Event target = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_UI_Image_Event(func, self);
			UnityAction<UnityEngine.UI.Image> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_UnityEngine_Events_UnityAction_UnityEngine_UI_Image(IntPtr L, int pos)
	{
		// Checks against UnityAction<Image>, not Action<Image>; these are distinct delegate types,
		// so one does not satisfy a check for the other.
		return TypeChecker.CheckDelegateType(typeof(UnityAction<UnityEngine.UI.Image>), L, pos);
	}

	private void Push_UnityEngine_Events_UnityAction_UnityEngine_UI_Image(IntPtr L, UnityAction<UnityEngine.UI.Image> o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// UnityAction<RawImage>
	public UnityAction<UnityEngine.UI.RawImage> UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Fallback for a missing function when the argument is a RawImage.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage_Event target = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage_Event(func);
			UnityAction<UnityEngine.UI.RawImage> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			// The table is kept by the wrapper so CallWithSelf has it available when the delegate
			// fires.
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage_Event target = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage_Event(func, self);
			UnityAction<UnityEngine.UI.RawImage> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(UnityAction<UnityEngine.UI.RawImage>), L, pos);
	}

	private void Push_UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage(IntPtr L, UnityAction<UnityEngine.UI.RawImage> o)
	{
		// o as Delegate only widens the static type for the push call.
		ToLua.Push(L, o as Delegate);
	}
	// UnityAction<Spine.TrackEntry>
	public UnityAction<Spine.TrackEntry> UnityEngine_Events_UnityAction_Spine_TrackEntry(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// For track-entry callbacks, a null func still produces a delegate that can be invoked
			// without effect.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			// A new wrapper is allocated on every factory call, so two calls with the same func
			// give two distinct delegates with different targets.
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Spine_TrackEntry_Event target = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Spine_TrackEntry_Event(func);
			UnityAction<Spine.TrackEntry> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Spine_TrackEntry_Event target = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Spine_TrackEntry_Event(func, self);
			UnityAction<Spine.TrackEntry> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_UnityEngine_Events_UnityAction_Spine_TrackEntry(IntPtr L, int pos)
	{
		// Type check for the single-argument UnityAction over Spine.TrackEntry.
		return TypeChecker.CheckDelegateType(typeof(UnityAction<Spine.TrackEntry>), L, pos);
	}

	private void Push_UnityEngine_Events_UnityAction_Spine_TrackEntry(IntPtr L, UnityAction<Spine.TrackEntry> o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// UnityAction<Spine.TrackEntry,Spine.Event>
	public UnityAction<Spine.TrackEntry, Spine.Event> UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// This delegate takes two arguments; the fallback accepts both and ignores them.
			return (param0, param1) =>
			{
				return;
			};
		}

		if (!flag)
		{
			// The wrapper type for the two-argument UnityAction is separate from the one-argument
			// TrackEntry wrapper above, so each signature has its own Call.
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event_Event target = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event_Event(func);
			UnityAction<Spine.TrackEntry, Spine.Event> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event_Event target = new DelegateFactoryWrapper.UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event_Event(func, self);
			UnityAction<Spine.TrackEntry, Spine.Event> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event(IntPtr L, int pos)
	{
		// The two-argument closed type is checked; a one-argument UnityAction<TrackEntry> at pos
		// is a different delegate type.
		return TypeChecker.CheckDelegateType(typeof(UnityAction<Spine.TrackEntry, Spine.Event>), L, pos);
	}

	private void Push_UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event(IntPtr L, UnityAction<Spine.TrackEntry, Spine.Event> o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Spine.SpineAnimationState.TrackEntryDelegate
	public Spine.SpineAnimationState.TrackEntryDelegate Spine_SpineAnimationState_TrackEntryDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The lambda shape shows TrackEntryDelegate takes one argument and returns nothing;
			// the no-op matches that.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			DelegateFactoryWrapper.Spine_SpineAnimationState_TrackEntryDelegate_Event target = new DelegateFactoryWrapper.Spine_SpineAnimationState_TrackEntryDelegate_Event(func);
			// Assigning target.Call to the Spine delegate type compiles only if Call's signature
			// matches TrackEntryDelegate.
			Spine.SpineAnimationState.TrackEntryDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.Spine_SpineAnimationState_TrackEntryDelegate_Event target = new DelegateFactoryWrapper.Spine_SpineAnimationState_TrackEntryDelegate_Event(func, self);
			Spine.SpineAnimationState.TrackEntryDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_Spine_SpineAnimationState_TrackEntryDelegate(IntPtr L, int pos)
	{
		// Checks the nested delegate type declared inside Spine.SpineAnimationState.
		return TypeChecker.CheckDelegateType(typeof(Spine.SpineAnimationState.TrackEntryDelegate), L, pos);
	}

	private void Push_Spine_SpineAnimationState_TrackEntryDelegate(IntPtr L, Spine.SpineAnimationState.TrackEntryDelegate o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Spine.SpineAnimationState.TrackEntryEventDelegate
	public Spine.SpineAnimationState.TrackEntryEventDelegate Spine_SpineAnimationState_TrackEntryEventDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Two-argument no-op for TrackEntryEventDelegate; both arguments are ignored.
			return (param0, param1) =>
			{
				return;
			};
		}

		if (!flag)
		{
			DelegateFactoryWrapper.Spine_SpineAnimationState_TrackEntryEventDelegate_Event target = new DelegateFactoryWrapper.Spine_SpineAnimationState_TrackEntryEventDelegate_Event(func);
			Spine.SpineAnimationState.TrackEntryEventDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			// With flag set, the self table travels with func into the wrapper.
			DelegateFactoryWrapper.Spine_SpineAnimationState_TrackEntryEventDelegate_Event target = new DelegateFactoryWrapper.Spine_SpineAnimationState_TrackEntryEventDelegate_Event(func, self);
			Spine.SpineAnimationState.TrackEntryEventDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_Spine_SpineAnimationState_TrackEntryEventDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.SpineAnimationState.TrackEntryEventDelegate), L, pos);
	}

	private void Push_Spine_SpineAnimationState_TrackEntryEventDelegate(IntPtr L, Spine.SpineAnimationState.TrackEntryEventDelegate o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>
	public Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader> System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Because this delegate returns a value, the fallback returns null, so code asking it
			// for a TextureLoader must cope with null whenever no Lua function was supplied.
			return (param0) =>
			{
				return null;
			};
		}

		// Same split between Call and CallWithSelf, though here the bound method must also return
		// a Spine.TextureLoader.
		if (!flag)
		{
			DelegateFactoryWrapper.System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader_Event target = new DelegateFactoryWrapper.System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader_Event(func);
			Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader_Event target = new DelegateFactoryWrapper.System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader_Event(func, self);
			Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader(IntPtr L, int pos)
	{
		// Checks the exact Func<SpineAtlasAsset, TextureLoader> type; a Func with other type
		// arguments is a different type.
		return TypeChecker.CheckDelegateType(typeof(Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>), L, pos);
	}

	private void Push_System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader(IntPtr L, Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader> o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Spine.Unity.ISkeletonAnimationDelegate
	public Spine.Unity.ISkeletonAnimationDelegate Spine_Unity_ISkeletonAnimationDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Despite its name, ISkeletonAnimationDelegate is assigned a lambda here, so it is a
			// delegate type taking one argument and returning nothing.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			// The wrapper for this type is built the same way; only func is given on this branch.
			DelegateFactoryWrapper.Spine_Unity_ISkeletonAnimationDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_ISkeletonAnimationDelegate_Event(func);
			Spine.Unity.ISkeletonAnimationDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.Spine_Unity_ISkeletonAnimationDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_ISkeletonAnimationDelegate_Event(func, self);
			Spine.Unity.ISkeletonAnimationDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_Spine_Unity_ISkeletonAnimationDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.ISkeletonAnimationDelegate), L, pos);
	}

	private void Push_Spine_Unity_ISkeletonAnimationDelegate(IntPtr L, Spine.Unity.ISkeletonAnimationDelegate o)
	{
		// The Delegate cast compiles because ISkeletonAnimationDelegate is a delegate type, as the
		// lambda assignment above requires.
		ToLua.Push(L, o as Delegate);
	}
	// Spine.Unity.UpdateBonesDelegate
	public Spine.Unity.UpdateBonesDelegate Spine_Unity_UpdateBonesDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Single-argument no-op for UpdateBonesDelegate.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			DelegateFactoryWrapper.Spine_Unity_UpdateBonesDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_UpdateBonesDelegate_Event(func);
			Spine.Unity.UpdateBonesDelegate d = target.Call;
			// The bound Call's MethodInfo is stored on the wrapper, as in every other group.
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.Spine_Unity_UpdateBonesDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_UpdateBonesDelegate_Event(func, self);
			Spine.Unity.UpdateBonesDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_Spine_Unity_UpdateBonesDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.UpdateBonesDelegate), L, pos);
	}

	private void Push_Spine_Unity_UpdateBonesDelegate(IntPtr L, Spine.Unity.UpdateBonesDelegate o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Spine.Unity.SkeletonRenderer.InstructionDelegate
	public Spine.Unity.SkeletonRenderer.InstructionDelegate Spine_Unity_SkeletonRenderer_InstructionDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Single-argument no-op for SkeletonRenderer.InstructionDelegate.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			DelegateFactoryWrapper.Spine_Unity_SkeletonRenderer_InstructionDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(func);
			Spine.Unity.SkeletonRenderer.InstructionDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.Spine_Unity_SkeletonRenderer_InstructionDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_SkeletonRenderer_InstructionDelegate_Event(func, self);
			// CallWithSelf is bound only when flag is true.
			Spine.Unity.SkeletonRenderer.InstructionDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_Spine_Unity_SkeletonRenderer_InstructionDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonRenderer.InstructionDelegate), L, pos);
	}

	private void Push_Spine_Unity_SkeletonRenderer_InstructionDelegate(IntPtr L, Spine.Unity.SkeletonRenderer.InstructionDelegate o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Spine.Unity.MeshGeneratorDelegate
	public Spine.Unity.MeshGeneratorDelegate Spine_Unity_MeshGeneratorDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Single-argument no-op for MeshGeneratorDelegate.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			DelegateFactoryWrapper.Spine_Unity_MeshGeneratorDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_MeshGeneratorDelegate_Event(func);
			Spine.Unity.MeshGeneratorDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.Spine_Unity_MeshGeneratorDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_MeshGeneratorDelegate_Event(func, self);
			// The self table given here is held by this wrapper alone; other factory calls build
			// their own.
			Spine.Unity.MeshGeneratorDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_Spine_Unity_MeshGeneratorDelegate(IntPtr L, int pos)
	{
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.MeshGeneratorDelegate), L, pos);
	}

	private void Push_Spine_Unity_MeshGeneratorDelegate(IntPtr L, Spine.Unity.MeshGeneratorDelegate o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate
	public Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// Single-argument no-op for SkeletonRenderer.SkeletonRendererDelegate.
			return (param0) =>
			{
				return;
			};
		}

		if (!flag)
		{
			DelegateFactoryWrapper.Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(func);
			Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event target = new DelegateFactoryWrapper.Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate_Event(func, self);
			Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(IntPtr L, int pos)
	{
		// Checks the delegate type nested in Spine.Unity.SkeletonRenderer.
		return TypeChecker.CheckDelegateType(typeof(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate), L, pos);
	}

	private void Push_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate(IntPtr L, Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate o)
	{
		ToLua.Push(L, o as Delegate);
	}
	// Func<string,bool>
	public Func<string, bool> System_Func_string_bool(LuaFunction func, LuaTable self, bool flag)
	{
		if (func == null)
		{
			// The fallback predicate answers false for every string, null or empty included, since
			// its parameter is never read.
			return (param0) =>
			{
				return false;
			};
		}

		// As in every group, flag alone decides the branch; func is known to be non-null here.
		if (!flag)
		{
			DelegateFactoryWrapper.System_Func_string_bool_Event target = new DelegateFactoryWrapper.System_Func_string_bool_Event(func);
			Func<string, bool> d = target.Call;
			target.method = d.Method;
			return d;
		}
		else
		{
			DelegateFactoryWrapper.System_Func_string_bool_Event target = new DelegateFactoryWrapper.System_Func_string_bool_Event(func, self);
			// The bound CallWithSelf must return bool to be assignable to Func<string, bool>.
			Func<string, bool> d = target.CallWithSelf;
			target.method = d.Method;
			return d;
		}
	}

	private bool Check_System_Func_string_bool(IntPtr L, int pos)
	{
		// Checks for Func<string, bool> specifically; another Func over string is a different
		// type.
		return TypeChecker.CheckDelegateType(typeof(Func<string, bool>), L, pos);
	}

	private void Push_System_Func_string_bool(IntPtr L, Func<string, bool> o)
	{
		// Same upcast to reach ToLua.Push's Delegate overload.
		ToLua.Push(L, o as Delegate);
	}
}
