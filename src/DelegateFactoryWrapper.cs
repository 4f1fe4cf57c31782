/*
 * Sets up the LuaInterface binding tables so that Lua functions can be turned into C# delegates of
 * a fixed list of delegate types, and delegates of those types can be checked and pushed back onto
 * the Lua stack. Register first empties dict. It then goes over the same 167 delegate types, in
 * the same order, four times: into dict keyed by System.Type, then into the DelegateTraits,
 * TypeTraits and StackTraits generic slots. Every entry points at a member of factory whose name
 * is the delegate type's full name flattened to underscores, with Check_ or Push_ in front in the
 * last two passes. dict can be queried with a runtime Type value, while each generic slot can only
 * be reached by code that names the closed type.
 */
using System;

public partial class DelegateFactoryWrapper 
{
	/// <summary>
	/// Register is static and uses dict and factory without qualification, so both resolve without
	/// an instance and what it sets up is shared by the whole process. Nothing here returns a value
	/// or reports failure; a failing line throws and leaves the later blocks unset. To add a
	/// delegate type, add one line to each of the four blocks. Each line is a method-group
	/// reference, so a misspelled factory member name stops compilation instead of failing at run
	/// time.
	/// </summary>
	public static void Register()
	{
	    // Clearing first lets Register run more than once. Without it, every Add below would
	    // collide with the entry left by the previous run, and with a Dictionary an Add of a key
	    // already present throws ArgumentException. It also removes any Type entry that other code
	    // put into dict before this call, so entries added elsewhere have to be added after
	    // Register to survive.
	    dict.Clear();
		// Each entry maps one closed delegate type to a DelegateCreate wrapper around the factory
		// member with the flattened name. Dots and generic argument separators become single
		// underscores and the closing bracket is dropped. For example, System.Action becomes
		// System_Action, and System.Func<LoopListView, int, LoopListViewItem> further down becomes
		// System_Func_LoopListView_int_LoopListViewItem. The explicit new DelegateCreate(...)
		// converts the method group to the value type, so every factory member used in this block
		// must match DelegateCreate's signature.
		dict.Add(typeof(System.Action), new LuaInterface.DelegateCreate(factory.System_Action));
		// UnityAction and System.Action both take no arguments and return nothing, yet C# has no
		// conversion between two different delegate types of the same shape, so each needs its own
		// key. A Lua function meant for a UnityEvent listener, which takes a UnityAction, needs
		// this entry; the System.Action entry above does not stand in for it.
		dict.Add(typeof(UnityEngine.Events.UnityAction), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction));
		// This entry and the next two cover Predicate<int>, Action<int> and Comparison<int>, the
		// three delegate types that List<int> takes in Find, FindAll, RemoveAll, ForEach and Sort.
		// The same triple recurs below for object, UILineInfo, UICharInfo, EventTrigger.Entry and
		// Camera. For string, only Predicate and Comparison sit together, and Action<string> is
		// registered earlier on its own.
		dict.Add(typeof(System.Predicate<int>), new LuaInterface.DelegateCreate(factory.System_Predicate_int));
		// Closed generic types are separate keys. Action<int> here and Action<uint>, Action<long>,
		// Action<ulong> and Action<int, int> further down are five different entries. An exact
		// lookup of typeof(Action<short>) matches none of them, because no conversion between the
		// argument types is considered when comparing Type keys.
		dict.Add(typeof(System.Action<int>), new LuaInterface.DelegateCreate(factory.System_Action_int));
		// A Comparison<int> returns an int whose sign orders its two arguments. For
		// List<int>.Sort, a negative result puts the first argument before the second, zero treats
		// them as equal, and a positive result puts it after. The factory member behind this key
		// therefore has to produce a delegate with an int result, unlike the Action entries around
		// it.
		dict.Add(typeof(System.Comparison<int>), new LuaInterface.DelegateCreate(factory.System_Comparison_int));
		// Func<int, int> is the first key in the list whose delegate returns a value. Its
		// flattened name lists the type arguments in source order, so the result type always comes
		// last: System_Func_int_int reads as one int argument and an int result, and
		// System_Func_string_bool further down as a string argument and a bool result.
		dict.Add(typeof(System.Func<int, int>), new LuaInterface.DelegateCreate(factory.System_Func_int_int));
		// The two LoopListView entries and Action<LoopListViewItem, object> near the end are the
		// only keys built from LoopListView types. Those types are written without a namespace, so
		// their flattened names start directly with the type name after System_Func_ or
		// System_Action_.
		dict.Add(typeof(System.Func<LoopListView, int, LoopListViewItem>), new LuaInterface.DelegateCreate(factory.System_Func_LoopListView_int_LoopListViewItem));
		dict.Add(typeof(System.Action<LoopListView, LoopListViewItem>), new LuaInterface.DelegateCreate(factory.System_Action_LoopListView_LoopListViewItem));
		// Action<PointerEventData> is a different key from UnityAction<PointerEventData>, which is
		// registered much later. A pointer callback typed with one delegate type is not found
		// under the other, even though both take a single PointerEventData and return nothing.
		dict.Add(typeof(System.Action<UnityEngine.EventSystems.PointerEventData>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_EventSystems_PointerEventData));
		// DOTween's TweenCallback takes no arguments and returns nothing, which makes it a third
		// zero-argument delegate type after System.Action and UnityAction, and it needs its own
		// key for the same reason. The generic TweenCallback<int> is a separate type and comes
		// after the getter and setter run below.
		dict.Add(typeof(DG.Tweening.TweenCallback), new LuaInterface.DelegateCreate(factory.DG_Tweening_TweenCallback));
		// From here on, DOTween getters and setters come in pairs, one pair per value type: float,
		// double, int, uint, long, ulong, string, Vector2, Vector3, Vector4, Quaternion, Color,
		// Rect and RectOffset. That is fourteen types and twenty-eight keys. DOTween.To takes a
		// DOGetter<T> and a DOSetter<T> of the same T, so a generic tween built from Lua over a
		// given T needs both halves of its pair.
		dict.Add(typeof(DG.Tweening.Core.DOGetter<float>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_float));
		// Each setter directly follows the getter for the same T, and the three later blocks keep
		// that order. A pair can therefore be checked, added or removed as a unit in all four
		// places.
		dict.Add(typeof(DG.Tweening.Core.DOSetter<float>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_float));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<double>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_double));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<double>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_double));
		// Signed and unsigned integer widths are separate instantiations: DOGetter<int>,
		// DOGetter<uint>, DOGetter<long> and DOGetter<ulong> are four keys. A tween over a uint
		// value needs the uint pair and gets nothing from the int pair.
		dict.Add(typeof(DG.Tweening.Core.DOGetter<int>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_int));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<int>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_int));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<uint>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_uint));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<uint>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_uint));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<long>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_long));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<long>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_long));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<ulong>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_ulong));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<ulong>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_ulong));
		// string is a reference type, while the numeric and Unity vector types around it are
		// structs. The key is the closed generic type in both cases, so reference and value
		// instantiations are registered in exactly the same way and the factory name simply
		// appends the C# keyword, giving DG_Tweening_Core_DOGetter_string.
		dict.Add(typeof(DG.Tweening.Core.DOGetter<string>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_string));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<string>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_string));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector2>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector2>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector3>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector3>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Vector4>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Vector4>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4));
		// Quaternion gets its own pair separate from Vector4, although both have four float
		// components. Vector4 and Quaternion are different Unity types, so DOGetter<Vector4> and
		// DOGetter<Quaternion> are unrelated keys.
		dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Color>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Color));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Color>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Color));
		dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.Rect>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_Rect));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.Rect>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_Rect));
		// RectOffset is a class in Unity, whereas Rect, Color, the vectors and Quaternion are
		// structs. This closes the fourteen-type getter and setter run. Every one of its fourteen
		// types also has a matching single-argument Action<T> entry somewhere in the list.
		dict.Add(typeof(DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset));
		dict.Add(typeof(DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>), new LuaInterface.DelegateCreate(factory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset));
		// TweenCallback<int> shares its simple name with the parameterless TweenCallback above,
		// but it is another type. The flattened name tells them apart only by the trailing _int,
		// in the same way the getter and setter names append their type argument.
		dict.Add(typeof(DG.Tweening.TweenCallback<int>), new LuaInterface.DelegateCreate(factory.DG_Tweening_TweenCallback_int));
		// Nested delegate types keep their declaring type in the flattened name, so
		// Camera.CameraCallback becomes UnityEngine_Camera_CameraCallback. Unity passes a Camera
		// to this delegate type in its static camera events such as onPreCull, onPreRender and
		// onPostRender.
		dict.Add(typeof(UnityEngine.Camera.CameraCallback), new LuaInterface.DelegateCreate(factory.UnityEngine_Camera_CameraCallback));
		// RectTransform.ReapplyDrivenProperties receives the RectTransform whose driven properties
		// need reapplying. Unity raises it through the static
		// RectTransform.reapplyDrivenProperties event. Like CameraCallback, it is nested, and the
		// declaring type appears in the flattened name.
		dict.Add(typeof(UnityEngine.RectTransform.ReapplyDrivenProperties), new LuaInterface.DelegateCreate(factory.UnityEngine_RectTransform_ReapplyDrivenProperties));
		// UnityEngine.Object is written in full in both the key and the name. It therefore
		// flattens to UnityEngine_Object and stays distinct from System.Object, which appears in
		// this list as the keyword object, for example in Predicate<object> and Action<object>.
		dict.Add(typeof(System.Func<string, UnityEngine.Object>), new LuaInterface.DelegateCreate(factory.System_Func_string_UnityEngine_Object));
		// Func<string, string> differs from the previous key only in its last type argument, the
		// result type. That alone makes it another key with its own factory member, because a
		// Func's result type is part of its closed generic type.
		dict.Add(typeof(System.Func<string, string>), new LuaInterface.DelegateCreate(factory.System_Func_string_string));
		// Canvas.WillRenderCanvases takes no arguments and is the delegate type of Unity's static
		// Canvas.willRenderCanvases event. It is another zero-argument type that cannot be covered
		// by the System.Action or UnityAction entries.
		dict.Add(typeof(UnityEngine.Canvas.WillRenderCanvases), new LuaInterface.DelegateCreate(factory.UnityEngine_Canvas_WillRenderCanvases));
		// The three Application delegates have different shapes. AdvertisingIdentifierCallback
		// takes the advertising id, a tracking flag and an error message. LowMemoryCallback takes
		// nothing. LogCallback takes the log condition, the stack trace and a LogType, as used by
		// Application.logMessageReceived.
		dict.Add(typeof(UnityEngine.Application.AdvertisingIdentifierCallback), new LuaInterface.DelegateCreate(factory.UnityEngine_Application_AdvertisingIdentifierCallback));
		dict.Add(typeof(UnityEngine.Application.LowMemoryCallback), new LuaInterface.DelegateCreate(factory.UnityEngine_Application_LowMemoryCallback));
		dict.Add(typeof(UnityEngine.Application.LogCallback), new LuaInterface.DelegateCreate(factory.UnityEngine_Application_LogCallback));
		// Action<bool> and Action<string> take one argument and return nothing. Func<bool> takes
		// no argument and returns a bool, so it is not interchangeable with Predicate<T>, which
		// also returns bool but takes an argument.
		dict.Add(typeof(System.Action<bool>), new LuaInterface.DelegateCreate(factory.System_Action_bool));
		dict.Add(typeof(System.Action<string>), new LuaInterface.DelegateCreate(factory.System_Action_string));
		dict.Add(typeof(System.Func<bool>), new LuaInterface.DelegateCreate(factory.System_Func_bool));
		// AudioClip.Create takes both of these callbacks for a streamed clip: PCMReaderCallback is
		// handed a float array to fill with samples, and PCMSetPositionCallback receives the new
		// sample position as an int. They are listed side by side here and in the later blocks.
		dict.Add(typeof(UnityEngine.AudioClip.PCMReaderCallback), new LuaInterface.DelegateCreate(factory.UnityEngine_AudioClip_PCMReaderCallback));
		dict.Add(typeof(UnityEngine.AudioClip.PCMSetPositionCallback), new LuaInterface.DelegateCreate(factory.UnityEngine_AudioClip_PCMSetPositionCallback));
		// Action<AsyncOperation> is the delegate type of AsyncOperation.completed, so a Lua
		// function attached to a load or unload operation's completion needs this key.
		dict.Add(typeof(System.Action<UnityEngine.AsyncOperation>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_AsyncOperation));
		// Multi-argument Action types are keyed by all their type arguments in order. Action<int,
		// string> and a hypothetical Action<string, int> would be different keys, and their
		// flattened names System_Action_int_string and System_Action_string_int differ in the same
		// way.
		dict.Add(typeof(System.Action<int, int>), new LuaInterface.DelegateCreate(factory.System_Action_int_int));
		dict.Add(typeof(System.Action<int, string>), new LuaInterface.DelegateCreate(factory.System_Action_int_string));
		// CullingGroup.StateChanged receives a CullingGroupEvent describing the bounding sphere
		// whose visibility or distance band changed. It is assigned through
		// CullingGroup.onStateChanged.
		dict.Add(typeof(UnityEngine.CullingGroup.StateChanged), new LuaInterface.DelegateCreate(factory.UnityEngine_CullingGroup_StateChanged));
		// Display.DisplaysUpdatedDelegate takes no arguments and is the delegate type of the
		// static Display.onDisplaysUpdated event.
		dict.Add(typeof(UnityEngine.Display.DisplaysUpdatedDelegate), new LuaInterface.DelegateCreate(factory.UnityEngine_Display_DisplaysUpdatedDelegate));
		dict.Add(typeof(UnityEngine.SortingLayer.LayerCallback), new LuaInterface.DelegateCreate(factory.UnityEngine_SortingLayer_LayerCallback));
		// UnityAction<SpriteRenderer> is a closed generic UnityAction with one argument. It is a
		// different type from Action<SpriteRenderer>, which is not registered here.
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer));
		// These three entries are the delegate types of SceneManager's static events: sceneLoaded
		// takes UnityAction<Scene, LoadSceneMode>, sceneUnloaded takes UnityAction<Scene>, and
		// activeSceneChanged takes UnityAction<Scene, Scene>. Each has a different argument list
		// and so a different key.
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode));
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene));
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene));
		// AudioSettings.AudioConfigurationChangeHandler receives a bool telling whether the output
		// device changed. It is the delegate type of AudioSettings.OnAudioConfigurationChanged.
		dict.Add(typeof(UnityEngine.AudioSettings.AudioConfigurationChangeHandler), new LuaInterface.DelegateCreate(factory.UnityEngine_AudioSettings_AudioConfigurationChangeHandler));
		// Font.FontTextureRebuildCallback takes no arguments. The next entry, Action<Font>, takes
		// the font that was rebuilt and is the type of the static Font.textureRebuilt event. Both
		// are listed, and neither can stand in for the other.
		dict.Add(typeof(UnityEngine.Font.FontTextureRebuildCallback), new LuaInterface.DelegateCreate(factory.UnityEngine_Font_FontTextureRebuildCallback));
		dict.Add(typeof(System.Action<UnityEngine.Font>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Font));
		// UnityAction<BaseEventData> is the listener type of EventTrigger.Entry.callback, whose
		// UnityEvent carries BaseEventData. It is not the same key as
		// UnityAction<PointerEventData> further down, although PointerEventData derives from
		// BaseEventData.
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData));
		// ExecuteEvents.EventFunction<T> takes a handler of interface T and a BaseEventData, and
		// is the last argument of ExecuteEvents.Execute<T>. This entry starts a run of seventeen
		// closed instantiations, one per handler interface from IPointerEnterHandler to
		// ICancelHandler.
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler));
		// Every handler interface produces its own closed EventFunction<T>. The flattened name
		// repeats the UnityEngine_EventSystems prefix twice, once for ExecuteEvents and once for
		// the interface, giving ..._EventFunction_UnityEngine_EventSystems_IDropHandler.
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler));
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler));
		// ICancelHandler ends the EventFunction run. A handler interface not in this run, for
		// example a custom one, has no EventFunction key, because EventFunction<ICustom> is a
		// separate closed type.
		dict.Add(typeof(UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler>), new LuaInterface.DelegateCreate(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler));
		// UnityAction<int> and UnityAction<bool> are the listener types of Dropdown.onValueChanged
		// and Toggle.onValueChanged. They are distinct from Action<int> and Action<bool>
		// registered elsewhere in the list.
		dict.Add(typeof(UnityEngine.Events.UnityAction<int>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_int));
		dict.Add(typeof(UnityEngine.Events.UnityAction<bool>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_bool));
		// MemberFilter takes a MemberInfo and a criteria object and returns bool; it is the filter
		// argument of Type.FindMembers. TypeFilter takes a Type and a criteria object and returns
		// bool, as used by Type.FindInterfaces.
		dict.Add(typeof(System.Reflection.MemberFilter), new LuaInterface.DelegateCreate(factory.System_Reflection_MemberFilter));
		dict.Add(typeof(System.Reflection.TypeFilter), new LuaInterface.DelegateCreate(factory.System_Reflection_TypeFilter));
		// These two Func types match the assembly-resolver and type-resolver parameters of the
		// Type.GetType overload that accepts custom resolvers. The four-argument Func<Assembly,
		// string, bool, Type> has its result type last, as its flattened name shows.
		dict.Add(typeof(System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly>), new LuaInterface.DelegateCreate(factory.System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly));
		dict.Add(typeof(System.Func<System.Reflection.Assembly, string, bool, System.Type>), new LuaInterface.DelegateCreate(factory.System_Func_System_Reflection_Assembly_string_bool_System_Type));
		// InputField.OnValidateInput receives the current text, the insertion index and the added
		// char, and returns the char to insert. It is the first key here whose result is a char,
		// so its factory member has to return one.
		dict.Add(typeof(UnityEngine.UI.InputField.OnValidateInput), new LuaInterface.DelegateCreate(factory.UnityEngine_UI_InputField_OnValidateInput));
		// UnityAction<string> is the listener type of InputField.onValueChanged and onEndEdit. It
		// is a separate key from Action<string>, registered earlier.
		dict.Add(typeof(UnityEngine.Events.UnityAction<string>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_string));
		// Func<ILayoutElement, float> is the selector argument of LayoutUtility.GetLayoutProperty,
		// which reads one float from each layout element.
		dict.Add(typeof(System.Func<UnityEngine.UI.ILayoutElement, float>), new LuaInterface.DelegateCreate(factory.System_Func_UnityEngine_UI_ILayoutElement_float));
		// UnityAction<float> is the listener type of Slider.onValueChanged and
		// Scrollbar.onValueChanged. UnityAction<Vector2>, next, is the listener type of
		// ScrollRect.onValueChanged.
		dict.Add(typeof(UnityEngine.Events.UnityAction<float>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_float));
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.Vector2>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_Vector2));
		// Predicate<string> and Comparison<string> sit together, while Action<string> was
		// registered earlier on its own. The string version of List<T>.ForEach is still covered,
		// just not by a neighbouring line.
		dict.Add(typeof(System.Predicate<string>), new LuaInterface.DelegateCreate(factory.System_Predicate_string));
		dict.Add(typeof(System.Comparison<string>), new LuaInterface.DelegateCreate(factory.System_Comparison_string));
		// Here object means System.Object. Predicate<object>, Action<object> and
		// Comparison<object> are the delegate types List<object> takes, and they do not match the
		// UnityEngine.Object entries at the end of the list.
		dict.Add(typeof(System.Predicate<object>), new LuaInterface.DelegateCreate(factory.System_Predicate_object));
		dict.Add(typeof(System.Action<object>), new LuaInterface.DelegateCreate(factory.System_Action_object));
		dict.Add(typeof(System.Comparison<object>), new LuaInterface.DelegateCreate(factory.System_Comparison_object));
		// These two triples match the delegate parameters of List<UILineInfo> and
		// List<UICharInfo>, the list types that TextGenerator.GetLines and GetCharacters fill.
		// UILineInfo and UICharInfo are structs, so the delegates receive copies of each element.
		dict.Add(typeof(System.Predicate<UnityEngine.UILineInfo>), new LuaInterface.DelegateCreate(factory.System_Predicate_UnityEngine_UILineInfo));
		dict.Add(typeof(System.Action<UnityEngine.UILineInfo>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_UILineInfo));
		dict.Add(typeof(System.Comparison<UnityEngine.UILineInfo>), new LuaInterface.DelegateCreate(factory.System_Comparison_UnityEngine_UILineInfo));
		dict.Add(typeof(System.Predicate<UnityEngine.UICharInfo>), new LuaInterface.DelegateCreate(factory.System_Predicate_UnityEngine_UICharInfo));
		dict.Add(typeof(System.Action<UnityEngine.UICharInfo>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_UICharInfo));
		dict.Add(typeof(System.Comparison<UnityEngine.UICharInfo>), new LuaInterface.DelegateCreate(factory.System_Comparison_UnityEngine_UICharInfo));
		// EventTrigger.Entry is nested in EventTrigger, so the flattened names keep both parts:
		// System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry. EventTrigger.triggers is a
		// List<EventTrigger.Entry>, whose search, iteration and sort methods take these three
		// types.
		dict.Add(typeof(System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry>), new LuaInterface.DelegateCreate(factory.System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry));
		dict.Add(typeof(System.Action<UnityEngine.EventSystems.EventTrigger.Entry>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_EventSystems_EventTrigger_Entry));
		dict.Add(typeof(System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry>), new LuaInterface.DelegateCreate(factory.System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry));
		// The Camera triple closes the List<T> delegate groups. Camera is also the argument of
		// Camera.CameraCallback above, but Action<Camera> is a different key from that nested
		// delegate type.
		dict.Add(typeof(System.Predicate<UnityEngine.Camera>), new LuaInterface.DelegateCreate(factory.System_Predicate_UnityEngine_Camera));
		dict.Add(typeof(System.Action<UnityEngine.Camera>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Camera));
		dict.Add(typeof(System.Comparison<UnityEngine.Camera>), new LuaInterface.DelegateCreate(factory.System_Comparison_UnityEngine_Camera));
		// Single-argument Actions over numeric types continue here with uint, double, float, long
		// and ulong. Action<int> and Action<bool> were registered earlier, so the full set is
		// spread across the list and not grouped in one place.
		dict.Add(typeof(System.Action<uint>), new LuaInterface.DelegateCreate(factory.System_Action_uint));
		dict.Add(typeof(System.Action<double>), new LuaInterface.DelegateCreate(factory.System_Action_double));
		dict.Add(typeof(System.Action<float>), new LuaInterface.DelegateCreate(factory.System_Action_float));
		dict.Add(typeof(System.Action<long>), new LuaInterface.DelegateCreate(factory.System_Action_long));
		dict.Add(typeof(System.Action<ulong>), new LuaInterface.DelegateCreate(factory.System_Action_ulong));
		// Action<T> over the Unity value types Quaternion, Vector2, Vector3, Vector4, Color and
		// Rect, plus the class RectOffset, follows. Together with the numeric and string Actions,
		// every T that has a DOGetter/DOSetter pair also has an Action<T> entry.
		dict.Add(typeof(System.Action<UnityEngine.Quaternion>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Quaternion));
		dict.Add(typeof(System.Action<UnityEngine.Vector2>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Vector2));
		dict.Add(typeof(System.Action<UnityEngine.Vector3>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Vector3));
		dict.Add(typeof(System.Action<UnityEngine.Vector4>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Vector4));
		dict.Add(typeof(System.Action<UnityEngine.Color>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Color));
		dict.Add(typeof(System.Action<UnityEngine.Rect>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Rect));
		dict.Add(typeof(System.Action<UnityEngine.RectOffset>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_RectOffset));
		// EraserImageCS is written without a namespace, so the flattened name is just
		// System_Action_ followed by the type name as it stands.
		dict.Add(typeof(System.Action<EraserImageCS>), new LuaInterface.DelegateCreate(factory.System_Action_EraserImageCS));
		// UnityAction<Image> and UnityAction<RawImage> are separate keys even though both types
		// derive from Graphic. A lookup by exact Type does not fall back to a base-class
		// instantiation.
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.UI.Image>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_UI_Image));
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.UI.RawImage>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage));
		// Spine.Event is Spine's own event type. The namespace kept in the flattened name,
		// Spine_Event, separates it from UnityEngine.Event. The one-argument and two-argument
		// UnityAction forms are distinct keys.
		dict.Add(typeof(UnityEngine.Events.UnityAction<Spine.TrackEntry>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_Spine_TrackEntry));
		dict.Add(typeof(UnityEngine.Events.UnityAction<Spine.TrackEntry, Spine.Event>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event));
		// TrackEntryDelegate takes the same single TrackEntry argument as
		// UnityAction<Spine.TrackEntry> above. It is still a different delegate type, so both need
		// entries, and a Lua function registered for one is not usable as the other.
		dict.Add(typeof(Spine.SpineAnimationState.TrackEntryDelegate), new LuaInterface.DelegateCreate(factory.Spine_SpineAnimationState_TrackEntryDelegate));
		dict.Add(typeof(Spine.SpineAnimationState.TrackEntryEventDelegate), new LuaInterface.DelegateCreate(factory.Spine_SpineAnimationState_TrackEntryEventDelegate));
		// Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader> returns a TextureLoader built
		// from an atlas asset. Its flattened name joins two namespaced types, and the result type
		// again comes last.
		dict.Add(typeof(System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>), new LuaInterface.DelegateCreate(factory.System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader));
		dict.Add(typeof(Spine.Unity.ISkeletonAnimationDelegate), new LuaInterface.DelegateCreate(factory.Spine_Unity_ISkeletonAnimationDelegate));
		dict.Add(typeof(Spine.Unity.UpdateBonesDelegate), new LuaInterface.DelegateCreate(factory.Spine_Unity_UpdateBonesDelegate));
		// SkeletonRenderer.InstructionDelegate and SkeletonGraphic.InstructionDelegate further
		// down share a simple name. They are nested in different types, so they are two keys, told
		// apart in their flattened names by the SkeletonRenderer or SkeletonGraphic segment.
		dict.Add(typeof(Spine.Unity.SkeletonRenderer.InstructionDelegate), new LuaInterface.DelegateCreate(factory.Spine_Unity_SkeletonRenderer_InstructionDelegate));
		dict.Add(typeof(Spine.Unity.MeshGeneratorDelegate), new LuaInterface.DelegateCreate(factory.Spine_Unity_MeshGeneratorDelegate));
		// SkeletonRenderer.SkeletonRendererDelegate and SkeletonGraphic.SkeletonRendererDelegate
		// follow the same rule: same short name, different declaring type, two separate keys and
		// two separate factory members.
		dict.Add(typeof(Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate), new LuaInterface.DelegateCreate(factory.Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate));
		// Func<string, bool> sits among the Spine entries. Where an entry falls in the list has no
		// effect on a lookup by Type; what matters is that it appears in all four blocks.
		dict.Add(typeof(System.Func<string, bool>), new LuaInterface.DelegateCreate(factory.System_Func_string_bool));
		// MeshAssignmentDelegateSingle and MeshAssignmentDelegateMultiple are two delegate types
		// nested in SkeletonGraphic. Each gets its own key and factory member, with the suffix of
		// the type name carried into the flattened name unchanged.
		dict.Add(typeof(Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle), new LuaInterface.DelegateCreate(factory.Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle));
		dict.Add(typeof(Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple), new LuaInterface.DelegateCreate(factory.Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple));
		dict.Add(typeof(Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate), new LuaInterface.DelegateCreate(factory.Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate));
		dict.Add(typeof(Spine.Unity.SkeletonGraphic.InstructionDelegate), new LuaInterface.DelegateCreate(factory.Spine_Unity_SkeletonGraphic_InstructionDelegate));
		// Action<Material> takes a single Material and returns nothing. Like the other Action<T>
		// entries, it is a closed instantiation that no other Action key covers.
		dict.Add(typeof(System.Action<UnityEngine.Material>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Material));
		// This is the UnityAction form of the PointerEventData callback. The System.Action form
		// was registered near the top, and the two must stay separate keys.
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData));
		// UnityAction<GameObject> here and Action<GameObject> a few entries below are both
		// registered, for the same reason as the PointerEventData pair: same shape, different
		// delegate types.
		dict.Add(typeof(UnityEngine.Events.UnityAction<UnityEngine.GameObject>), new LuaInterface.DelegateCreate(factory.UnityEngine_Events_UnityAction_UnityEngine_GameObject));
		// Action<int, string, string> and Action<int, string, string, bool> differ only in the
		// trailing bool. The extra type argument makes a different closed generic type, and the
		// name gains a trailing _bool.
		dict.Add(typeof(System.Action<int, string, string>), new LuaInterface.DelegateCreate(factory.System_Action_int_string_string));
		dict.Add(typeof(System.Action<int, string, string, bool>), new LuaInterface.DelegateCreate(factory.System_Action_int_string_string_bool));
		// LPoolDataAction is a non-generic delegate type without a namespace, so its flattened
		// name is the type name itself, and the Check_ and Push_ members below use the same bare
		// name.
		dict.Add(typeof(LPoolDataAction), new LuaInterface.DelegateCreate(factory.LPoolDataAction));
		dict.Add(typeof(System.Action<UnityEngine.GameObject>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_GameObject));
		// Action<LoopListViewItem, object> takes an object as its second argument. Any value
		// passed there from C# reaches the delegate as System.Object, whatever its runtime type.
		dict.Add(typeof(System.Action<LoopListViewItem, object>), new LuaInterface.DelegateCreate(factory.System_Action_LoopListViewItem_object));
		// Action<VertexHelper> takes the UI mesh builder type from UnityEngine.UI. The namespace
		// is kept, giving System_Action_UnityEngine_UI_VertexHelper.
		dict.Add(typeof(System.Action<UnityEngine.UI.VertexHelper>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_UI_VertexHelper));
		// AndroidNotchAgent.UpdateNotchCallBack is nested in AndroidNotchAgent. The flattened name
		// keeps both parts and the capital B of CallBack exactly as written, because the rule only
		// replaces separators.
		dict.Add(typeof(AndroidNotchAgent.UpdateNotchCallBack), new LuaInterface.DelegateCreate(factory.AndroidNotchAgent_UpdateNotchCallBack));
		// Action<string, string>, Action<long, long> and Action<float, float> each repeat one type
		// argument, and their flattened names repeat it too, for example System_Action_long_long.
		dict.Add(typeof(System.Action<string, string>), new LuaInterface.DelegateCreate(factory.System_Action_string_string));
		dict.Add(typeof(System.Action<long, long>), new LuaInterface.DelegateCreate(factory.System_Action_long_long));
		dict.Add(typeof(System.Action<float, float>), new LuaInterface.DelegateCreate(factory.System_Action_float_float));
		// Action<Color, object>, and later Action<float, object> and Action<Vector3, object>, pair
		// a value with an object argument. Each first argument makes a different key, even though
		// the second is the same.
		dict.Add(typeof(System.Action<UnityEngine.Color, object>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Color_object));
		// Action<LTEvent> and the two LTDescr delegate types that follow are named without a
		// namespace. The nested ones flatten as declaring type then delegate name, for example
		// LTDescr_EaseTypeDelegate.
		dict.Add(typeof(System.Action<LTEvent>), new LuaInterface.DelegateCreate(factory.System_Action_LTEvent));
		dict.Add(typeof(LTDescr.EaseTypeDelegate), new LuaInterface.DelegateCreate(factory.LTDescr_EaseTypeDelegate));
		dict.Add(typeof(LTDescr.ActionMethodDelegate), new LuaInterface.DelegateCreate(factory.LTDescr_ActionMethodDelegate));
		dict.Add(typeof(System.Action<float, object>), new LuaInterface.DelegateCreate(factory.System_Action_float_object));
		dict.Add(typeof(System.Action<UnityEngine.Vector3, object>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Vector3_object));
		// Mopsicus.Plugins.MobileInput.ShowDelegate flattens every namespace segment and the
		// nesting dot into underscores: Mopsicus_Plugins_MobileInput_ShowDelegate. A type in a
		// deep namespace therefore gets a long but predictable member name.
		dict.Add(typeof(Mopsicus.Plugins.MobileInput.ShowDelegate), new LuaInterface.DelegateCreate(factory.Mopsicus_Plugins_MobileInput_ShowDelegate));
		// gcloud_voice already contains an underscore, so System_Action_gcloud_voice_VoiceAction
		// cannot be split back into namespace and type by underscores alone. The flattening only
		// goes from type to name, and the key stays the typeof expression, not the name.
		dict.Add(typeof(System.Action<gcloud_voice.VoiceAction>), new LuaInterface.DelegateCreate(factory.System_Action_gcloud_voice_VoiceAction));
		// The three Game.Logic entries take LoadTask alone, or WebRequestInfo or VersionAsset
		// together with a string. Each keeps the Game_Logic prefix in its flattened name.
		dict.Add(typeof(System.Action<Game.Logic.LoadTask>), new LuaInterface.DelegateCreate(factory.System_Action_Game_Logic_LoadTask));
		dict.Add(typeof(System.Action<Game.Logic.WebRequestInfo, string>), new LuaInterface.DelegateCreate(factory.System_Action_Game_Logic_WebRequestInfo_string));
		dict.Add(typeof(System.Action<Game.Logic.VersionAsset, string>), new LuaInterface.DelegateCreate(factory.System_Action_Game_Logic_VersionAsset_string));
		// Action<UnityEngine.Object> and Action<GameObject> are separate keys. C# lets an
		// Action<UnityEngine.Object> be assigned to an Action<GameObject> because Action<in T> is
		// contravariant, but the two Type values still differ, so an exact dict lookup for one
		// does not find the other.
		dict.Add(typeof(System.Action<UnityEngine.Object>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Object));
		// Action<UnityEngine.Object, string> is the last dict entry. Each of the three trait
		// blocks below ends on the same type, so comparing the ends of the four blocks is a quick
		// check that none has gained or lost an entry.
		dict.Add(typeof(System.Action<UnityEngine.Object, string>), new LuaInterface.DelegateCreate(factory.System_Action_UnityEngine_Object_string));
		// Second pass over the same types in the same order. Each closed DelegateTraits<T> is its
		// own generic class instantiation with its own static state, so each Init stores the
		// creator for exactly one T. Here the method group is passed straight to Init, so C#
		// converts it to whatever delegate type Init's parameter declares, instead of the explicit
		// DelegateCreate used for dict.
		LuaInterface.DelegateTraits<System.Action>.Init(factory.System_Action);
		// The compiler does not notice if a type is listed twice in this block, and Register does
		// not check for it. Because this block repeats the list used for dict, a duplicate would
		// surface there first, as a colliding Add.
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction>.Init(factory.UnityEngine_Events_UnityAction);
		LuaInterface.DelegateTraits<System.Predicate<int>>.Init(factory.System_Predicate_int);
		LuaInterface.DelegateTraits<System.Action<int>>.Init(factory.System_Action_int);
		LuaInterface.DelegateTraits<System.Comparison<int>>.Init(factory.System_Comparison_int);
		// The generic argument must be written exactly as in the dict block.
		// DelegateTraits<Func<int, int>> reaches only that instantiation, and writing Func<int,
		// long> by mistake would fill an unrelated slot while still compiling, if a matching
		// factory member existed.
		LuaInterface.DelegateTraits<System.Func<int, int>>.Init(factory.System_Func_int_int);
		LuaInterface.DelegateTraits<System.Func<LoopListView, int, LoopListViewItem>>.Init(factory.System_Func_LoopListView_int_LoopListViewItem);
		LuaInterface.DelegateTraits<System.Action<LoopListView, LoopListViewItem>>.Init(factory.System_Action_LoopListView_LoopListViewItem);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.EventSystems.PointerEventData>>.Init(factory.System_Action_UnityEngine_EventSystems_PointerEventData);
		LuaInterface.DelegateTraits<DG.Tweening.TweenCallback>.Init(factory.DG_Tweening_TweenCallback);
		// A getter and a setter for the same T fill two different DelegateTraits slots,
		// DelegateTraits<DOGetter<float>> and DelegateTraits<DOSetter<float>>, because the
		// delegate types are unrelated even though they share float.
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<float>>.Init(factory.DG_Tweening_Core_DOGetter_float);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<float>>.Init(factory.DG_Tweening_Core_DOSetter_float);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<double>>.Init(factory.DG_Tweening_Core_DOGetter_double);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<double>>.Init(factory.DG_Tweening_Core_DOSetter_double);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<int>>.Init(factory.DG_Tweening_Core_DOGetter_int);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<int>>.Init(factory.DG_Tweening_Core_DOSetter_int);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<uint>>.Init(factory.DG_Tweening_Core_DOGetter_uint);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<uint>>.Init(factory.DG_Tweening_Core_DOSetter_uint);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<long>>.Init(factory.DG_Tweening_Core_DOGetter_long);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<long>>.Init(factory.DG_Tweening_Core_DOSetter_long);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<ulong>>.Init(factory.DG_Tweening_Core_DOGetter_ulong);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<ulong>>.Init(factory.DG_Tweening_Core_DOSetter_ulong);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<string>>.Init(factory.DG_Tweening_Core_DOGetter_string);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<string>>.Init(factory.DG_Tweening_Core_DOSetter_string);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector2>>.Init(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector2);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector2>>.Init(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector2);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector3>>.Init(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector3);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector3>>.Init(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector3);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector4>>.Init(factory.DG_Tweening_Core_DOGetter_UnityEngine_Vector4);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector4>>.Init(factory.DG_Tweening_Core_DOSetter_UnityEngine_Vector4);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>>.Init(factory.DG_Tweening_Core_DOGetter_UnityEngine_Quaternion);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>>.Init(factory.DG_Tweening_Core_DOSetter_UnityEngine_Quaternion);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Color>>.Init(factory.DG_Tweening_Core_DOGetter_UnityEngine_Color);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Color>>.Init(factory.DG_Tweening_Core_DOSetter_UnityEngine_Color);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.Rect>>.Init(factory.DG_Tweening_Core_DOGetter_UnityEngine_Rect);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.Rect>>.Init(factory.DG_Tweening_Core_DOSetter_UnityEngine_Rect);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>>.Init(factory.DG_Tweening_Core_DOGetter_UnityEngine_RectOffset);
		LuaInterface.DelegateTraits<DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>>.Init(factory.DG_Tweening_Core_DOSetter_UnityEngine_RectOffset);
		// TweenCallback<int> and the parameterless TweenCallback above name different generic
		// types, so they land in two unrelated static slots and cannot overwrite each other.
		LuaInterface.DelegateTraits<DG.Tweening.TweenCallback<int>>.Init(factory.DG_Tweening_TweenCallback_int);
		LuaInterface.DelegateTraits<UnityEngine.Camera.CameraCallback>.Init(factory.UnityEngine_Camera_CameraCallback);
		LuaInterface.DelegateTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Init(factory.UnityEngine_RectTransform_ReapplyDrivenProperties);
		LuaInterface.DelegateTraits<System.Func<string, UnityEngine.Object>>.Init(factory.System_Func_string_UnityEngine_Object);
		LuaInterface.DelegateTraits<System.Func<string, string>>.Init(factory.System_Func_string_string);
		LuaInterface.DelegateTraits<UnityEngine.Canvas.WillRenderCanvases>.Init(factory.UnityEngine_Canvas_WillRenderCanvases);
		LuaInterface.DelegateTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Init(factory.UnityEngine_Application_AdvertisingIdentifierCallback);
		LuaInterface.DelegateTraits<UnityEngine.Application.LowMemoryCallback>.Init(factory.UnityEngine_Application_LowMemoryCallback);
		LuaInterface.DelegateTraits<UnityEngine.Application.LogCallback>.Init(factory.UnityEngine_Application_LogCallback);
		LuaInterface.DelegateTraits<System.Action<bool>>.Init(factory.System_Action_bool);
		LuaInterface.DelegateTraits<System.Action<string>>.Init(factory.System_Action_string);
		LuaInterface.DelegateTraits<System.Func<bool>>.Init(factory.System_Func_bool);
		LuaInterface.DelegateTraits<UnityEngine.AudioClip.PCMReaderCallback>.Init(factory.UnityEngine_AudioClip_PCMReaderCallback);
		LuaInterface.DelegateTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Init(factory.UnityEngine_AudioClip_PCMSetPositionCallback);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.AsyncOperation>>.Init(factory.System_Action_UnityEngine_AsyncOperation);
		LuaInterface.DelegateTraits<System.Action<int, int>>.Init(factory.System_Action_int_int);
		LuaInterface.DelegateTraits<System.Action<int, string>>.Init(factory.System_Action_int_string);
		LuaInterface.DelegateTraits<UnityEngine.CullingGroup.StateChanged>.Init(factory.UnityEngine_CullingGroup_StateChanged);
		LuaInterface.DelegateTraits<UnityEngine.Display.DisplaysUpdatedDelegate>.Init(factory.UnityEngine_Display_DisplaysUpdatedDelegate);
		LuaInterface.DelegateTraits<UnityEngine.SortingLayer.LayerCallback>.Init(factory.UnityEngine_SortingLayer_LayerCallback);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer);
		// Init receives only the factory member, not the type. The pairing of T with its creator
		// exists solely because both are written on the same line, so a copied line with only one
		// of the two edited still compiles whenever the member's signature fits.
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene);
		LuaInterface.DelegateTraits<UnityEngine.AudioSettings.AudioConfigurationChangeHandler>.Init(factory.UnityEngine_AudioSettings_AudioConfigurationChangeHandler);
		LuaInterface.DelegateTraits<UnityEngine.Font.FontTextureRebuildCallback>.Init(factory.UnityEngine_Font_FontTextureRebuildCallback);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Font>>.Init(factory.System_Action_UnityEngine_Font);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler);
		LuaInterface.DelegateTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler>>.Init(factory.UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<int>>.Init(factory.UnityEngine_Events_UnityAction_int);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<bool>>.Init(factory.UnityEngine_Events_UnityAction_bool);
		// The reflection delegate types get DelegateTraits slots like the Unity and DOTween ones.
		// None of the blocks treats framework types, library types or project types differently.
		LuaInterface.DelegateTraits<System.Reflection.MemberFilter>.Init(factory.System_Reflection_MemberFilter);
		LuaInterface.DelegateTraits<System.Reflection.TypeFilter>.Init(factory.System_Reflection_TypeFilter);
		LuaInterface.DelegateTraits<System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly>>.Init(factory.System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly);
		LuaInterface.DelegateTraits<System.Func<System.Reflection.Assembly, string, bool, System.Type>>.Init(factory.System_Func_System_Reflection_Assembly_string_bool_System_Type);
		LuaInterface.DelegateTraits<UnityEngine.UI.InputField.OnValidateInput>.Init(factory.UnityEngine_UI_InputField_OnValidateInput);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<string>>.Init(factory.UnityEngine_Events_UnityAction_string);
		LuaInterface.DelegateTraits<System.Func<UnityEngine.UI.ILayoutElement, float>>.Init(factory.System_Func_UnityEngine_UI_ILayoutElement_float);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<float>>.Init(factory.UnityEngine_Events_UnityAction_float);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.Vector2>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_Vector2);
		LuaInterface.DelegateTraits<System.Predicate<string>>.Init(factory.System_Predicate_string);
		LuaInterface.DelegateTraits<System.Comparison<string>>.Init(factory.System_Comparison_string);
		LuaInterface.DelegateTraits<System.Predicate<object>>.Init(factory.System_Predicate_object);
		LuaInterface.DelegateTraits<System.Action<object>>.Init(factory.System_Action_object);
		LuaInterface.DelegateTraits<System.Comparison<object>>.Init(factory.System_Comparison_object);
		LuaInterface.DelegateTraits<System.Predicate<UnityEngine.UILineInfo>>.Init(factory.System_Predicate_UnityEngine_UILineInfo);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.UILineInfo>>.Init(factory.System_Action_UnityEngine_UILineInfo);
		LuaInterface.DelegateTraits<System.Comparison<UnityEngine.UILineInfo>>.Init(factory.System_Comparison_UnityEngine_UILineInfo);
		LuaInterface.DelegateTraits<System.Predicate<UnityEngine.UICharInfo>>.Init(factory.System_Predicate_UnityEngine_UICharInfo);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.UICharInfo>>.Init(factory.System_Action_UnityEngine_UICharInfo);
		LuaInterface.DelegateTraits<System.Comparison<UnityEngine.UICharInfo>>.Init(factory.System_Comparison_UnityEngine_UICharInfo);
		LuaInterface.DelegateTraits<System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry>>.Init(factory.System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.EventSystems.EventTrigger.Entry>>.Init(factory.System_Action_UnityEngine_EventSystems_EventTrigger_Entry);
		LuaInterface.DelegateTraits<System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry>>.Init(factory.System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry);
		LuaInterface.DelegateTraits<System.Predicate<UnityEngine.Camera>>.Init(factory.System_Predicate_UnityEngine_Camera);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Camera>>.Init(factory.System_Action_UnityEngine_Camera);
		LuaInterface.DelegateTraits<System.Comparison<UnityEngine.Camera>>.Init(factory.System_Comparison_UnityEngine_Camera);
		LuaInterface.DelegateTraits<System.Action<uint>>.Init(factory.System_Action_uint);
		LuaInterface.DelegateTraits<System.Action<double>>.Init(factory.System_Action_double);
		LuaInterface.DelegateTraits<System.Action<float>>.Init(factory.System_Action_float);
		LuaInterface.DelegateTraits<System.Action<long>>.Init(factory.System_Action_long);
		LuaInterface.DelegateTraits<System.Action<ulong>>.Init(factory.System_Action_ulong);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Quaternion>>.Init(factory.System_Action_UnityEngine_Quaternion);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Vector2>>.Init(factory.System_Action_UnityEngine_Vector2);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Vector3>>.Init(factory.System_Action_UnityEngine_Vector3);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Vector4>>.Init(factory.System_Action_UnityEngine_Vector4);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Color>>.Init(factory.System_Action_UnityEngine_Color);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Rect>>.Init(factory.System_Action_UnityEngine_Rect);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.RectOffset>>.Init(factory.System_Action_UnityEngine_RectOffset);
		// Project types such as EraserImageCS are registered with the same Init call as System
		// types. The only requirement this file places on them is that the matching factory member
		// exists under the flattened name.
		LuaInterface.DelegateTraits<System.Action<EraserImageCS>>.Init(factory.System_Action_EraserImageCS);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.UI.Image>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_UI_Image);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.UI.RawImage>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<Spine.TrackEntry>>.Init(factory.UnityEngine_Events_UnityAction_Spine_TrackEntry);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<Spine.TrackEntry, Spine.Event>>.Init(factory.UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event);
		LuaInterface.DelegateTraits<Spine.SpineAnimationState.TrackEntryDelegate>.Init(factory.Spine_SpineAnimationState_TrackEntryDelegate);
		LuaInterface.DelegateTraits<Spine.SpineAnimationState.TrackEntryEventDelegate>.Init(factory.Spine_SpineAnimationState_TrackEntryEventDelegate);
		LuaInterface.DelegateTraits<System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>>.Init(factory.System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader);
		LuaInterface.DelegateTraits<Spine.Unity.ISkeletonAnimationDelegate>.Init(factory.Spine_Unity_ISkeletonAnimationDelegate);
		LuaInterface.DelegateTraits<Spine.Unity.UpdateBonesDelegate>.Init(factory.Spine_Unity_UpdateBonesDelegate);
		LuaInterface.DelegateTraits<Spine.Unity.SkeletonRenderer.InstructionDelegate>.Init(factory.Spine_Unity_SkeletonRenderer_InstructionDelegate);
		LuaInterface.DelegateTraits<Spine.Unity.MeshGeneratorDelegate>.Init(factory.Spine_Unity_MeshGeneratorDelegate);
		LuaInterface.DelegateTraits<Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate>.Init(factory.Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate);
		LuaInterface.DelegateTraits<System.Func<string, bool>>.Init(factory.System_Func_string_bool);
		LuaInterface.DelegateTraits<Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle>.Init(factory.Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle);
		LuaInterface.DelegateTraits<Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple>.Init(factory.Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple);
		LuaInterface.DelegateTraits<Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate>.Init(factory.Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate);
		LuaInterface.DelegateTraits<Spine.Unity.SkeletonGraphic.InstructionDelegate>.Init(factory.Spine_Unity_SkeletonGraphic_InstructionDelegate);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Material>>.Init(factory.System_Action_UnityEngine_Material);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData);
		LuaInterface.DelegateTraits<UnityEngine.Events.UnityAction<UnityEngine.GameObject>>.Init(factory.UnityEngine_Events_UnityAction_UnityEngine_GameObject);
		LuaInterface.DelegateTraits<System.Action<int, string, string>>.Init(factory.System_Action_int_string_string);
		LuaInterface.DelegateTraits<System.Action<int, string, string, bool>>.Init(factory.System_Action_int_string_string_bool);
		// LPoolDataAction is not generic, so the traits instantiation uses the bare type name,
		// matching the bare factory member name used for dict.
		LuaInterface.DelegateTraits<LPoolDataAction>.Init(factory.LPoolDataAction);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.GameObject>>.Init(factory.System_Action_UnityEngine_GameObject);
		LuaInterface.DelegateTraits<System.Action<LoopListViewItem, object>>.Init(factory.System_Action_LoopListViewItem_object);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.UI.VertexHelper>>.Init(factory.System_Action_UnityEngine_UI_VertexHelper);
		LuaInterface.DelegateTraits<AndroidNotchAgent.UpdateNotchCallBack>.Init(factory.AndroidNotchAgent_UpdateNotchCallBack);
		LuaInterface.DelegateTraits<System.Action<string, string>>.Init(factory.System_Action_string_string);
		LuaInterface.DelegateTraits<System.Action<long, long>>.Init(factory.System_Action_long_long);
		LuaInterface.DelegateTraits<System.Action<float, float>>.Init(factory.System_Action_float_float);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Color, object>>.Init(factory.System_Action_UnityEngine_Color_object);
		LuaInterface.DelegateTraits<System.Action<LTEvent>>.Init(factory.System_Action_LTEvent);
		LuaInterface.DelegateTraits<LTDescr.EaseTypeDelegate>.Init(factory.LTDescr_EaseTypeDelegate);
		LuaInterface.DelegateTraits<LTDescr.ActionMethodDelegate>.Init(factory.LTDescr_ActionMethodDelegate);
		LuaInterface.DelegateTraits<System.Action<float, object>>.Init(factory.System_Action_float_object);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Vector3, object>>.Init(factory.System_Action_UnityEngine_Vector3_object);
		// Deeply namespaced types, such as the Mopsicus delegate, need their full name inside the
		// angle brackets unless a using directive brings the namespace in. The only using
		// directive in this file is System, and even System types are written in full.
		LuaInterface.DelegateTraits<Mopsicus.Plugins.MobileInput.ShowDelegate>.Init(factory.Mopsicus_Plugins_MobileInput_ShowDelegate);
		LuaInterface.DelegateTraits<System.Action<gcloud_voice.VoiceAction>>.Init(factory.System_Action_gcloud_voice_VoiceAction);
		LuaInterface.DelegateTraits<System.Action<Game.Logic.LoadTask>>.Init(factory.System_Action_Game_Logic_LoadTask);
		LuaInterface.DelegateTraits<System.Action<Game.Logic.WebRequestInfo, string>>.Init(factory.System_Action_Game_Logic_WebRequestInfo_string);
		LuaInterface.DelegateTraits<System.Action<Game.Logic.VersionAsset, string>>.Init(factory.System_Action_Game_Logic_VersionAsset_string);
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Object>>.Init(factory.System_Action_UnityEngine_Object);
		// This is the last DelegateTraits line and the 167th Init in the block, the same count as
		// the dict entries.
		LuaInterface.DelegateTraits<System.Action<UnityEngine.Object, string>>.Init(factory.System_Action_UnityEngine_Object_string);
		// Third pass: TypeTraits<T>.Init receives, for each delegate type, a Check_ member of
		// factory named with the Check_ prefix followed by the same flattened name. As with
		// DelegateTraits, each closed TypeTraits<T> holds state for exactly one T, so every line
		// here fills a separate slot.
		LuaInterface.TypeTraits<System.Action>.Init(factory.Check_System_Action);
		// The prefix makes the three members for one delegate type easy to find together.
		// UnityAction's members are UnityEngine_Events_UnityAction,
		// Check_UnityEngine_Events_UnityAction and Push_UnityEngine_Events_UnityAction, all ending
		// in the same suffix.
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction>.Init(factory.Check_UnityEngine_Events_UnityAction);
		LuaInterface.TypeTraits<System.Predicate<int>>.Init(factory.Check_System_Predicate_int);
		LuaInterface.TypeTraits<System.Action<int>>.Init(factory.Check_System_Action_int);
		LuaInterface.TypeTraits<System.Comparison<int>>.Init(factory.Check_System_Comparison_int);
		LuaInterface.TypeTraits<System.Func<int, int>>.Init(factory.Check_System_Func_int_int);
		LuaInterface.TypeTraits<System.Func<LoopListView, int, LoopListViewItem>>.Init(factory.Check_System_Func_LoopListView_int_LoopListViewItem);
		LuaInterface.TypeTraits<System.Action<LoopListView, LoopListViewItem>>.Init(factory.Check_System_Action_LoopListView_LoopListViewItem);
		LuaInterface.TypeTraits<System.Action<UnityEngine.EventSystems.PointerEventData>>.Init(factory.Check_System_Action_UnityEngine_EventSystems_PointerEventData);
		LuaInterface.TypeTraits<DG.Tweening.TweenCallback>.Init(factory.Check_DG_Tweening_TweenCallback);
		// Getters and setters each get their own check member, because DOGetter<float> and
		// DOSetter<float> are separate types. A check registered for one says nothing about values
		// of the other.
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<float>>.Init(factory.Check_DG_Tweening_Core_DOGetter_float);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<float>>.Init(factory.Check_DG_Tweening_Core_DOSetter_float);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<double>>.Init(factory.Check_DG_Tweening_Core_DOGetter_double);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<double>>.Init(factory.Check_DG_Tweening_Core_DOSetter_double);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<int>>.Init(factory.Check_DG_Tweening_Core_DOGetter_int);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<int>>.Init(factory.Check_DG_Tweening_Core_DOSetter_int);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<uint>>.Init(factory.Check_DG_Tweening_Core_DOGetter_uint);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<uint>>.Init(factory.Check_DG_Tweening_Core_DOSetter_uint);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<long>>.Init(factory.Check_DG_Tweening_Core_DOGetter_long);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<long>>.Init(factory.Check_DG_Tweening_Core_DOSetter_long);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<ulong>>.Init(factory.Check_DG_Tweening_Core_DOGetter_ulong);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<ulong>>.Init(factory.Check_DG_Tweening_Core_DOSetter_ulong);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<string>>.Init(factory.Check_DG_Tweening_Core_DOGetter_string);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<string>>.Init(factory.Check_DG_Tweening_Core_DOSetter_string);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector2>>.Init(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector2);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector2>>.Init(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector2);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector3>>.Init(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector3);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector3>>.Init(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector3);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector4>>.Init(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Vector4);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector4>>.Init(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Vector4);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>>.Init(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>>.Init(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Color>>.Init(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Color);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Color>>.Init(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Color);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.Rect>>.Init(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_Rect);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.Rect>>.Init(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_Rect);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>>.Init(factory.Check_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset);
		LuaInterface.TypeTraits<DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>>.Init(factory.Check_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset);
		// The generic TweenCallback<int> check is separate from Check_DG_Tweening_TweenCallback,
		// matching the separate creator entries in the first two blocks.
		LuaInterface.TypeTraits<DG.Tweening.TweenCallback<int>>.Init(factory.Check_DG_Tweening_TweenCallback_int);
		LuaInterface.TypeTraits<UnityEngine.Camera.CameraCallback>.Init(factory.Check_UnityEngine_Camera_CameraCallback);
		LuaInterface.TypeTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Init(factory.Check_UnityEngine_RectTransform_ReapplyDrivenProperties);
		LuaInterface.TypeTraits<System.Func<string, UnityEngine.Object>>.Init(factory.Check_System_Func_string_UnityEngine_Object);
		LuaInterface.TypeTraits<System.Func<string, string>>.Init(factory.Check_System_Func_string_string);
		LuaInterface.TypeTraits<UnityEngine.Canvas.WillRenderCanvases>.Init(factory.Check_UnityEngine_Canvas_WillRenderCanvases);
		LuaInterface.TypeTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Init(factory.Check_UnityEngine_Application_AdvertisingIdentifierCallback);
		LuaInterface.TypeTraits<UnityEngine.Application.LowMemoryCallback>.Init(factory.Check_UnityEngine_Application_LowMemoryCallback);
		LuaInterface.TypeTraits<UnityEngine.Application.LogCallback>.Init(factory.Check_UnityEngine_Application_LogCallback);
		LuaInterface.TypeTraits<System.Action<bool>>.Init(factory.Check_System_Action_bool);
		LuaInterface.TypeTraits<System.Action<string>>.Init(factory.Check_System_Action_string);
		LuaInterface.TypeTraits<System.Func<bool>>.Init(factory.Check_System_Func_bool);
		LuaInterface.TypeTraits<UnityEngine.AudioClip.PCMReaderCallback>.Init(factory.Check_UnityEngine_AudioClip_PCMReaderCallback);
		LuaInterface.TypeTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Init(factory.Check_UnityEngine_AudioClip_PCMSetPositionCallback);
		LuaInterface.TypeTraits<System.Action<UnityEngine.AsyncOperation>>.Init(factory.Check_System_Action_UnityEngine_AsyncOperation);
		LuaInterface.TypeTraits<System.Action<int, int>>.Init(factory.Check_System_Action_int_int);
		LuaInterface.TypeTraits<System.Action<int, string>>.Init(factory.Check_System_Action_int_string);
		LuaInterface.TypeTraits<UnityEngine.CullingGroup.StateChanged>.Init(factory.Check_UnityEngine_CullingGroup_StateChanged);
		LuaInterface.TypeTraits<UnityEngine.Display.DisplaysUpdatedDelegate>.Init(factory.Check_UnityEngine_Display_DisplaysUpdatedDelegate);
		LuaInterface.TypeTraits<UnityEngine.SortingLayer.LayerCallback>.Init(factory.Check_UnityEngine_SortingLayer_LayerCallback);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene);
		LuaInterface.TypeTraits<UnityEngine.AudioSettings.AudioConfigurationChangeHandler>.Init(factory.Check_UnityEngine_AudioSettings_AudioConfigurationChangeHandler);
		LuaInterface.TypeTraits<UnityEngine.Font.FontTextureRebuildCallback>.Init(factory.Check_UnityEngine_Font_FontTextureRebuildCallback);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Font>>.Init(factory.Check_System_Action_UnityEngine_Font);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData);
		// The seventeen EventFunction checks differ only in the handler interface. Each must be
		// written against its own closed EventFunction<T>, since one interface's check does not
		// cover another's.
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler);
		LuaInterface.TypeTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler>>.Init(factory.Check_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<int>>.Init(factory.Check_UnityEngine_Events_UnityAction_int);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<bool>>.Init(factory.Check_UnityEngine_Events_UnityAction_bool);
		LuaInterface.TypeTraits<System.Reflection.MemberFilter>.Init(factory.Check_System_Reflection_MemberFilter);
		LuaInterface.TypeTraits<System.Reflection.TypeFilter>.Init(factory.Check_System_Reflection_TypeFilter);
		LuaInterface.TypeTraits<System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly>>.Init(factory.Check_System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly);
		LuaInterface.TypeTraits<System.Func<System.Reflection.Assembly, string, bool, System.Type>>.Init(factory.Check_System_Func_System_Reflection_Assembly_string_bool_System_Type);
		LuaInterface.TypeTraits<UnityEngine.UI.InputField.OnValidateInput>.Init(factory.Check_UnityEngine_UI_InputField_OnValidateInput);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<string>>.Init(factory.Check_UnityEngine_Events_UnityAction_string);
		LuaInterface.TypeTraits<System.Func<UnityEngine.UI.ILayoutElement, float>>.Init(factory.Check_System_Func_UnityEngine_UI_ILayoutElement_float);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<float>>.Init(factory.Check_UnityEngine_Events_UnityAction_float);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.Vector2>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_Vector2);
		LuaInterface.TypeTraits<System.Predicate<string>>.Init(factory.Check_System_Predicate_string);
		LuaInterface.TypeTraits<System.Comparison<string>>.Init(factory.Check_System_Comparison_string);
		LuaInterface.TypeTraits<System.Predicate<object>>.Init(factory.Check_System_Predicate_object);
		// Check_System_Action_object belongs to Action<System.Object>. It is unrelated to
		// Check_System_Action_UnityEngine_Object near the end, because the keyword object and
		// UnityEngine.Object flatten to different names.
		LuaInterface.TypeTraits<System.Action<object>>.Init(factory.Check_System_Action_object);
		LuaInterface.TypeTraits<System.Comparison<object>>.Init(factory.Check_System_Comparison_object);
		LuaInterface.TypeTraits<System.Predicate<UnityEngine.UILineInfo>>.Init(factory.Check_System_Predicate_UnityEngine_UILineInfo);
		LuaInterface.TypeTraits<System.Action<UnityEngine.UILineInfo>>.Init(factory.Check_System_Action_UnityEngine_UILineInfo);
		LuaInterface.TypeTraits<System.Comparison<UnityEngine.UILineInfo>>.Init(factory.Check_System_Comparison_UnityEngine_UILineInfo);
		LuaInterface.TypeTraits<System.Predicate<UnityEngine.UICharInfo>>.Init(factory.Check_System_Predicate_UnityEngine_UICharInfo);
		LuaInterface.TypeTraits<System.Action<UnityEngine.UICharInfo>>.Init(factory.Check_System_Action_UnityEngine_UICharInfo);
		LuaInterface.TypeTraits<System.Comparison<UnityEngine.UICharInfo>>.Init(factory.Check_System_Comparison_UnityEngine_UICharInfo);
		LuaInterface.TypeTraits<System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry>>.Init(factory.Check_System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry);
		LuaInterface.TypeTraits<System.Action<UnityEngine.EventSystems.EventTrigger.Entry>>.Init(factory.Check_System_Action_UnityEngine_EventSystems_EventTrigger_Entry);
		LuaInterface.TypeTraits<System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry>>.Init(factory.Check_System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry);
		LuaInterface.TypeTraits<System.Predicate<UnityEngine.Camera>>.Init(factory.Check_System_Predicate_UnityEngine_Camera);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Camera>>.Init(factory.Check_System_Action_UnityEngine_Camera);
		LuaInterface.TypeTraits<System.Comparison<UnityEngine.Camera>>.Init(factory.Check_System_Comparison_UnityEngine_Camera);
		LuaInterface.TypeTraits<System.Action<uint>>.Init(factory.Check_System_Action_uint);
		LuaInterface.TypeTraits<System.Action<double>>.Init(factory.Check_System_Action_double);
		LuaInterface.TypeTraits<System.Action<float>>.Init(factory.Check_System_Action_float);
		LuaInterface.TypeTraits<System.Action<long>>.Init(factory.Check_System_Action_long);
		LuaInterface.TypeTraits<System.Action<ulong>>.Init(factory.Check_System_Action_ulong);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Quaternion>>.Init(factory.Check_System_Action_UnityEngine_Quaternion);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Vector2>>.Init(factory.Check_System_Action_UnityEngine_Vector2);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Vector3>>.Init(factory.Check_System_Action_UnityEngine_Vector3);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Vector4>>.Init(factory.Check_System_Action_UnityEngine_Vector4);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Color>>.Init(factory.Check_System_Action_UnityEngine_Color);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Rect>>.Init(factory.Check_System_Action_UnityEngine_Rect);
		LuaInterface.TypeTraits<System.Action<UnityEngine.RectOffset>>.Init(factory.Check_System_Action_UnityEngine_RectOffset);
		// Project-type checks, such as the one for Action<EraserImageCS>, follow the same naming
		// and placement as the framework ones, so a search for the flattened suffix finds all
		// three members for the type.
		LuaInterface.TypeTraits<System.Action<EraserImageCS>>.Init(factory.Check_System_Action_EraserImageCS);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.UI.Image>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_UI_Image);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.UI.RawImage>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<Spine.TrackEntry>>.Init(factory.Check_UnityEngine_Events_UnityAction_Spine_TrackEntry);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<Spine.TrackEntry, Spine.Event>>.Init(factory.Check_UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event);
		LuaInterface.TypeTraits<Spine.SpineAnimationState.TrackEntryDelegate>.Init(factory.Check_Spine_SpineAnimationState_TrackEntryDelegate);
		LuaInterface.TypeTraits<Spine.SpineAnimationState.TrackEntryEventDelegate>.Init(factory.Check_Spine_SpineAnimationState_TrackEntryEventDelegate);
		LuaInterface.TypeTraits<System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>>.Init(factory.Check_System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader);
		LuaInterface.TypeTraits<Spine.Unity.ISkeletonAnimationDelegate>.Init(factory.Check_Spine_Unity_ISkeletonAnimationDelegate);
		LuaInterface.TypeTraits<Spine.Unity.UpdateBonesDelegate>.Init(factory.Check_Spine_Unity_UpdateBonesDelegate);
		LuaInterface.TypeTraits<Spine.Unity.SkeletonRenderer.InstructionDelegate>.Init(factory.Check_Spine_Unity_SkeletonRenderer_InstructionDelegate);
		LuaInterface.TypeTraits<Spine.Unity.MeshGeneratorDelegate>.Init(factory.Check_Spine_Unity_MeshGeneratorDelegate);
		LuaInterface.TypeTraits<Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate>.Init(factory.Check_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate);
		LuaInterface.TypeTraits<System.Func<string, bool>>.Init(factory.Check_System_Func_string_bool);
		LuaInterface.TypeTraits<Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle>.Init(factory.Check_Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle);
		LuaInterface.TypeTraits<Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple>.Init(factory.Check_Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple);
		LuaInterface.TypeTraits<Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate>.Init(factory.Check_Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate);
		LuaInterface.TypeTraits<Spine.Unity.SkeletonGraphic.InstructionDelegate>.Init(factory.Check_Spine_Unity_SkeletonGraphic_InstructionDelegate);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Material>>.Init(factory.Check_System_Action_UnityEngine_Material);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData);
		LuaInterface.TypeTraits<UnityEngine.Events.UnityAction<UnityEngine.GameObject>>.Init(factory.Check_UnityEngine_Events_UnityAction_UnityEngine_GameObject);
		LuaInterface.TypeTraits<System.Action<int, string, string>>.Init(factory.Check_System_Action_int_string_string);
		LuaInterface.TypeTraits<System.Action<int, string, string, bool>>.Init(factory.Check_System_Action_int_string_string_bool);
		// LPoolDataAction's check uses the bare type name after Check_, as its creator did in the
		// two blocks above.
		LuaInterface.TypeTraits<LPoolDataAction>.Init(factory.Check_LPoolDataAction);
		LuaInterface.TypeTraits<System.Action<UnityEngine.GameObject>>.Init(factory.Check_System_Action_UnityEngine_GameObject);
		LuaInterface.TypeTraits<System.Action<LoopListViewItem, object>>.Init(factory.Check_System_Action_LoopListViewItem_object);
		LuaInterface.TypeTraits<System.Action<UnityEngine.UI.VertexHelper>>.Init(factory.Check_System_Action_UnityEngine_UI_VertexHelper);
		LuaInterface.TypeTraits<AndroidNotchAgent.UpdateNotchCallBack>.Init(factory.Check_AndroidNotchAgent_UpdateNotchCallBack);
		LuaInterface.TypeTraits<System.Action<string, string>>.Init(factory.Check_System_Action_string_string);
		LuaInterface.TypeTraits<System.Action<long, long>>.Init(factory.Check_System_Action_long_long);
		LuaInterface.TypeTraits<System.Action<float, float>>.Init(factory.Check_System_Action_float_float);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Color, object>>.Init(factory.Check_System_Action_UnityEngine_Color_object);
		LuaInterface.TypeTraits<System.Action<LTEvent>>.Init(factory.Check_System_Action_LTEvent);
		LuaInterface.TypeTraits<LTDescr.EaseTypeDelegate>.Init(factory.Check_LTDescr_EaseTypeDelegate);
		LuaInterface.TypeTraits<LTDescr.ActionMethodDelegate>.Init(factory.Check_LTDescr_ActionMethodDelegate);
		LuaInterface.TypeTraits<System.Action<float, object>>.Init(factory.Check_System_Action_float_object);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Vector3, object>>.Init(factory.Check_System_Action_UnityEngine_Vector3_object);
		LuaInterface.TypeTraits<Mopsicus.Plugins.MobileInput.ShowDelegate>.Init(factory.Check_Mopsicus_Plugins_MobileInput_ShowDelegate);
		LuaInterface.TypeTraits<System.Action<gcloud_voice.VoiceAction>>.Init(factory.Check_System_Action_gcloud_voice_VoiceAction);
		LuaInterface.TypeTraits<System.Action<Game.Logic.LoadTask>>.Init(factory.Check_System_Action_Game_Logic_LoadTask);
		LuaInterface.TypeTraits<System.Action<Game.Logic.WebRequestInfo, string>>.Init(factory.Check_System_Action_Game_Logic_WebRequestInfo_string);
		LuaInterface.TypeTraits<System.Action<Game.Logic.VersionAsset, string>>.Init(factory.Check_System_Action_Game_Logic_VersionAsset_string);
		LuaInterface.TypeTraits<System.Action<UnityEngine.Object>>.Init(factory.Check_System_Action_UnityEngine_Object);
		// Last TypeTraits line, ending on Action<UnityEngine.Object, string> like the other
		// blocks. It is the 167th Init here as well.
		LuaInterface.TypeTraits<System.Action<UnityEngine.Object, string>>.Init(factory.Check_System_Action_UnityEngine_Object_string);
		// Fourth pass, where the lines assign instead of calling. Push is a settable static member
		// of each closed StackTraits<T>, and a plain = replaces whatever was stored. Running
		// Register again leaves one pusher per type, whereas += on a delegate-typed field would
		// build a chain that runs every earlier pusher too.
		LuaInterface.StackTraits<System.Action>.Push = factory.Push_System_Action;
		// Push members use the Push_ prefix and the same flattened suffix, so for UnityAction the
		// assignment reads Push_UnityEngine_Events_UnityAction. The StackTraits instantiation on
		// the left and the suffix on the right must name the same delegate type.
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction>.Push = factory.Push_UnityEngine_Events_UnityAction;
		LuaInterface.StackTraits<System.Predicate<int>>.Push = factory.Push_System_Predicate_int;
		LuaInterface.StackTraits<System.Action<int>>.Push = factory.Push_System_Action_int;
		LuaInterface.StackTraits<System.Comparison<int>>.Push = factory.Push_System_Comparison_int;
		LuaInterface.StackTraits<System.Func<int, int>>.Push = factory.Push_System_Func_int_int;
		LuaInterface.StackTraits<System.Func<LoopListView, int, LoopListViewItem>>.Push = factory.Push_System_Func_LoopListView_int_LoopListViewItem;
		LuaInterface.StackTraits<System.Action<LoopListView, LoopListViewItem>>.Push = factory.Push_System_Action_LoopListView_LoopListViewItem;
		LuaInterface.StackTraits<System.Action<UnityEngine.EventSystems.PointerEventData>>.Push = factory.Push_System_Action_UnityEngine_EventSystems_PointerEventData;
		LuaInterface.StackTraits<DG.Tweening.TweenCallback>.Push = factory.Push_DG_Tweening_TweenCallback;
		// Each DOTween getter and setter gets its own pusher, and StackTraits<DOGetter<float>> and
		// StackTraits<DOSetter<float>> are separate statics, so the two assignments do not
		// interfere.
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<float>>.Push = factory.Push_DG_Tweening_Core_DOGetter_float;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<float>>.Push = factory.Push_DG_Tweening_Core_DOSetter_float;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<double>>.Push = factory.Push_DG_Tweening_Core_DOGetter_double;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<double>>.Push = factory.Push_DG_Tweening_Core_DOSetter_double;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<int>>.Push = factory.Push_DG_Tweening_Core_DOGetter_int;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<int>>.Push = factory.Push_DG_Tweening_Core_DOSetter_int;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<uint>>.Push = factory.Push_DG_Tweening_Core_DOGetter_uint;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<uint>>.Push = factory.Push_DG_Tweening_Core_DOSetter_uint;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<long>>.Push = factory.Push_DG_Tweening_Core_DOGetter_long;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<long>>.Push = factory.Push_DG_Tweening_Core_DOSetter_long;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<ulong>>.Push = factory.Push_DG_Tweening_Core_DOGetter_ulong;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<ulong>>.Push = factory.Push_DG_Tweening_Core_DOSetter_ulong;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<string>>.Push = factory.Push_DG_Tweening_Core_DOGetter_string;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<string>>.Push = factory.Push_DG_Tweening_Core_DOSetter_string;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector2>>.Push = factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector2;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector2>>.Push = factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector2;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector3>>.Push = factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector3;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector3>>.Push = factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector3;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Vector4>>.Push = factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Vector4;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Vector4>>.Push = factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Vector4;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Quaternion>>.Push = factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Quaternion;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Quaternion>>.Push = factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Quaternion;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Color>>.Push = factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Color;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Color>>.Push = factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Color;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.Rect>>.Push = factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_Rect;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.Rect>>.Push = factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_Rect;
		LuaInterface.StackTraits<DG.Tweening.Core.DOGetter<UnityEngine.RectOffset>>.Push = factory.Push_DG_Tweening_Core_DOGetter_UnityEngine_RectOffset;
		LuaInterface.StackTraits<DG.Tweening.Core.DOSetter<UnityEngine.RectOffset>>.Push = factory.Push_DG_Tweening_Core_DOSetter_UnityEngine_RectOffset;
		LuaInterface.StackTraits<DG.Tweening.TweenCallback<int>>.Push = factory.Push_DG_Tweening_TweenCallback_int;
		LuaInterface.StackTraits<UnityEngine.Camera.CameraCallback>.Push = factory.Push_UnityEngine_Camera_CameraCallback;
		LuaInterface.StackTraits<UnityEngine.RectTransform.ReapplyDrivenProperties>.Push = factory.Push_UnityEngine_RectTransform_ReapplyDrivenProperties;
		LuaInterface.StackTraits<System.Func<string, UnityEngine.Object>>.Push = factory.Push_System_Func_string_UnityEngine_Object;
		LuaInterface.StackTraits<System.Func<string, string>>.Push = factory.Push_System_Func_string_string;
		LuaInterface.StackTraits<UnityEngine.Canvas.WillRenderCanvases>.Push = factory.Push_UnityEngine_Canvas_WillRenderCanvases;
		LuaInterface.StackTraits<UnityEngine.Application.AdvertisingIdentifierCallback>.Push = factory.Push_UnityEngine_Application_AdvertisingIdentifierCallback;
		LuaInterface.StackTraits<UnityEngine.Application.LowMemoryCallback>.Push = factory.Push_UnityEngine_Application_LowMemoryCallback;
		LuaInterface.StackTraits<UnityEngine.Application.LogCallback>.Push = factory.Push_UnityEngine_Application_LogCallback;
		LuaInterface.StackTraits<System.Action<bool>>.Push = factory.Push_System_Action_bool;
		LuaInterface.StackTraits<System.Action<string>>.Push = factory.Push_System_Action_string;
		LuaInterface.StackTraits<System.Func<bool>>.Push = factory.Push_System_Func_bool;
		LuaInterface.StackTraits<UnityEngine.AudioClip.PCMReaderCallback>.Push = factory.Push_UnityEngine_AudioClip_PCMReaderCallback;
		LuaInterface.StackTraits<UnityEngine.AudioClip.PCMSetPositionCallback>.Push = factory.Push_UnityEngine_AudioClip_PCMSetPositionCallback;
		LuaInterface.StackTraits<System.Action<UnityEngine.AsyncOperation>>.Push = factory.Push_System_Action_UnityEngine_AsyncOperation;
		LuaInterface.StackTraits<System.Action<int, int>>.Push = factory.Push_System_Action_int_int;
		LuaInterface.StackTraits<System.Action<int, string>>.Push = factory.Push_System_Action_int_string;
		LuaInterface.StackTraits<UnityEngine.CullingGroup.StateChanged>.Push = factory.Push_UnityEngine_CullingGroup_StateChanged;
		LuaInterface.StackTraits<UnityEngine.Display.DisplaysUpdatedDelegate>.Push = factory.Push_UnityEngine_Display_DisplaysUpdatedDelegate;
		LuaInterface.StackTraits<UnityEngine.SortingLayer.LayerCallback>.Push = factory.Push_UnityEngine_SortingLayer_LayerCallback;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.SpriteRenderer>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_SpriteRenderer;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_LoadSceneMode;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.Scene>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_SceneManagement_Scene_UnityEngine_SceneManagement_Scene;
		LuaInterface.StackTraits<UnityEngine.AudioSettings.AudioConfigurationChangeHandler>.Push = factory.Push_UnityEngine_AudioSettings_AudioConfigurationChangeHandler;
		LuaInterface.StackTraits<UnityEngine.Font.FontTextureRebuildCallback>.Push = factory.Push_UnityEngine_Font_FontTextureRebuildCallback;
		LuaInterface.StackTraits<System.Action<UnityEngine.Font>>.Push = factory.Push_System_Action_UnityEngine_Font;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.BaseEventData>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_EventSystems_BaseEventData;
		// The EventFunction pushers are assigned one per handler interface. Assigning to
		// StackTraits<EventFunction<IPointerEnterHandler>> has no effect on any other
		// EventFunction instantiation.
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerEnterHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerEnterHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerExitHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerExitHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerDownHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerDownHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerUpHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerUpHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IPointerClickHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IPointerClickHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IInitializePotentialDragHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IInitializePotentialDragHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IBeginDragHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IBeginDragHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDragHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDragHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IEndDragHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IEndDragHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDropHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDropHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IScrollHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IScrollHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IUpdateSelectedHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IUpdateSelectedHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISelectHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISelectHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IDeselectHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IDeselectHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.IMoveHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_IMoveHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ISubmitHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ISubmitHandler;
		LuaInterface.StackTraits<UnityEngine.EventSystems.ExecuteEvents.EventFunction<UnityEngine.EventSystems.ICancelHandler>>.Push = factory.Push_UnityEngine_EventSystems_ExecuteEvents_EventFunction_UnityEngine_EventSystems_ICancelHandler;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<int>>.Push = factory.Push_UnityEngine_Events_UnityAction_int;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<bool>>.Push = factory.Push_UnityEngine_Events_UnityAction_bool;
		LuaInterface.StackTraits<System.Reflection.MemberFilter>.Push = factory.Push_System_Reflection_MemberFilter;
		LuaInterface.StackTraits<System.Reflection.TypeFilter>.Push = factory.Push_System_Reflection_TypeFilter;
		LuaInterface.StackTraits<System.Func<System.Reflection.AssemblyName, System.Reflection.Assembly>>.Push = factory.Push_System_Func_System_Reflection_AssemblyName_System_Reflection_Assembly;
		LuaInterface.StackTraits<System.Func<System.Reflection.Assembly, string, bool, System.Type>>.Push = factory.Push_System_Func_System_Reflection_Assembly_string_bool_System_Type;
		LuaInterface.StackTraits<UnityEngine.UI.InputField.OnValidateInput>.Push = factory.Push_UnityEngine_UI_InputField_OnValidateInput;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<string>>.Push = factory.Push_UnityEngine_Events_UnityAction_string;
		LuaInterface.StackTraits<System.Func<UnityEngine.UI.ILayoutElement, float>>.Push = factory.Push_System_Func_UnityEngine_UI_ILayoutElement_float;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<float>>.Push = factory.Push_UnityEngine_Events_UnityAction_float;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.Vector2>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_Vector2;
		LuaInterface.StackTraits<System.Predicate<string>>.Push = factory.Push_System_Predicate_string;
		LuaInterface.StackTraits<System.Comparison<string>>.Push = factory.Push_System_Comparison_string;
		LuaInterface.StackTraits<System.Predicate<object>>.Push = factory.Push_System_Predicate_object;
		LuaInterface.StackTraits<System.Action<object>>.Push = factory.Push_System_Action_object;
		LuaInterface.StackTraits<System.Comparison<object>>.Push = factory.Push_System_Comparison_object;
		LuaInterface.StackTraits<System.Predicate<UnityEngine.UILineInfo>>.Push = factory.Push_System_Predicate_UnityEngine_UILineInfo;
		LuaInterface.StackTraits<System.Action<UnityEngine.UILineInfo>>.Push = factory.Push_System_Action_UnityEngine_UILineInfo;
		LuaInterface.StackTraits<System.Comparison<UnityEngine.UILineInfo>>.Push = factory.Push_System_Comparison_UnityEngine_UILineInfo;
		LuaInterface.StackTraits<System.Predicate<UnityEngine.UICharInfo>>.Push = factory.Push_System_Predicate_UnityEngine_UICharInfo;
		LuaInterface.StackTraits<System.Action<UnityEngine.UICharInfo>>.Push = factory.Push_System_Action_UnityEngine_UICharInfo;
		LuaInterface.StackTraits<System.Comparison<UnityEngine.UICharInfo>>.Push = factory.Push_System_Comparison_UnityEngine_UICharInfo;
		LuaInterface.StackTraits<System.Predicate<UnityEngine.EventSystems.EventTrigger.Entry>>.Push = factory.Push_System_Predicate_UnityEngine_EventSystems_EventTrigger_Entry;
		LuaInterface.StackTraits<System.Action<UnityEngine.EventSystems.EventTrigger.Entry>>.Push = factory.Push_System_Action_UnityEngine_EventSystems_EventTrigger_Entry;
		LuaInterface.StackTraits<System.Comparison<UnityEngine.EventSystems.EventTrigger.Entry>>.Push = factory.Push_System_Comparison_UnityEngine_EventSystems_EventTrigger_Entry;
		LuaInterface.StackTraits<System.Predicate<UnityEngine.Camera>>.Push = factory.Push_System_Predicate_UnityEngine_Camera;
		LuaInterface.StackTraits<System.Action<UnityEngine.Camera>>.Push = factory.Push_System_Action_UnityEngine_Camera;
		LuaInterface.StackTraits<System.Comparison<UnityEngine.Camera>>.Push = factory.Push_System_Comparison_UnityEngine_Camera;
		LuaInterface.StackTraits<System.Action<uint>>.Push = factory.Push_System_Action_uint;
		LuaInterface.StackTraits<System.Action<double>>.Push = factory.Push_System_Action_double;
		LuaInterface.StackTraits<System.Action<float>>.Push = factory.Push_System_Action_float;
		LuaInterface.StackTraits<System.Action<long>>.Push = factory.Push_System_Action_long;
		LuaInterface.StackTraits<System.Action<ulong>>.Push = factory.Push_System_Action_ulong;
		LuaInterface.StackTraits<System.Action<UnityEngine.Quaternion>>.Push = factory.Push_System_Action_UnityEngine_Quaternion;
		LuaInterface.StackTraits<System.Action<UnityEngine.Vector2>>.Push = factory.Push_System_Action_UnityEngine_Vector2;
		LuaInterface.StackTraits<System.Action<UnityEngine.Vector3>>.Push = factory.Push_System_Action_UnityEngine_Vector3;
		LuaInterface.StackTraits<System.Action<UnityEngine.Vector4>>.Push = factory.Push_System_Action_UnityEngine_Vector4;
		LuaInterface.StackTraits<System.Action<UnityEngine.Color>>.Push = factory.Push_System_Action_UnityEngine_Color;
		LuaInterface.StackTraits<System.Action<UnityEngine.Rect>>.Push = factory.Push_System_Action_UnityEngine_Rect;
		LuaInterface.StackTraits<System.Action<UnityEngine.RectOffset>>.Push = factory.Push_System_Action_UnityEngine_RectOffset;
		// The pusher for Action<EraserImageCS> is assigned in the same way as the framework types.
		// Each project type keeps its place in the same order across all four blocks.
		LuaInterface.StackTraits<System.Action<EraserImageCS>>.Push = factory.Push_System_Action_EraserImageCS;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.UI.Image>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_UI_Image;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.UI.RawImage>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_UI_RawImage;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<Spine.TrackEntry>>.Push = factory.Push_UnityEngine_Events_UnityAction_Spine_TrackEntry;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<Spine.TrackEntry, Spine.Event>>.Push = factory.Push_UnityEngine_Events_UnityAction_Spine_TrackEntry_Spine_Event;
		LuaInterface.StackTraits<Spine.SpineAnimationState.TrackEntryDelegate>.Push = factory.Push_Spine_SpineAnimationState_TrackEntryDelegate;
		LuaInterface.StackTraits<Spine.SpineAnimationState.TrackEntryEventDelegate>.Push = factory.Push_Spine_SpineAnimationState_TrackEntryEventDelegate;
		LuaInterface.StackTraits<System.Func<Spine.Unity.SpineAtlasAsset, Spine.TextureLoader>>.Push = factory.Push_System_Func_Spine_Unity_SpineAtlasAsset_Spine_TextureLoader;
		LuaInterface.StackTraits<Spine.Unity.ISkeletonAnimationDelegate>.Push = factory.Push_Spine_Unity_ISkeletonAnimationDelegate;
		LuaInterface.StackTraits<Spine.Unity.UpdateBonesDelegate>.Push = factory.Push_Spine_Unity_UpdateBonesDelegate;
		LuaInterface.StackTraits<Spine.Unity.SkeletonRenderer.InstructionDelegate>.Push = factory.Push_Spine_Unity_SkeletonRenderer_InstructionDelegate;
		LuaInterface.StackTraits<Spine.Unity.MeshGeneratorDelegate>.Push = factory.Push_Spine_Unity_MeshGeneratorDelegate;
		LuaInterface.StackTraits<Spine.Unity.SkeletonRenderer.SkeletonRendererDelegate>.Push = factory.Push_Spine_Unity_SkeletonRenderer_SkeletonRendererDelegate;
		LuaInterface.StackTraits<System.Func<string, bool>>.Push = factory.Push_System_Func_string_bool;
		LuaInterface.StackTraits<Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateSingle>.Push = factory.Push_Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateSingle;
		LuaInterface.StackTraits<Spine.Unity.SkeletonGraphic.MeshAssignmentDelegateMultiple>.Push = factory.Push_Spine_Unity_SkeletonGraphic_MeshAssignmentDelegateMultiple;
		LuaInterface.StackTraits<Spine.Unity.SkeletonGraphic.SkeletonRendererDelegate>.Push = factory.Push_Spine_Unity_SkeletonGraphic_SkeletonRendererDelegate;
		LuaInterface.StackTraits<Spine.Unity.SkeletonGraphic.InstructionDelegate>.Push = factory.Push_Spine_Unity_SkeletonGraphic_InstructionDelegate;
		LuaInterface.StackTraits<System.Action<UnityEngine.Material>>.Push = factory.Push_System_Action_UnityEngine_Material;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.EventSystems.PointerEventData>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_EventSystems_PointerEventData;
		LuaInterface.StackTraits<UnityEngine.Events.UnityAction<UnityEngine.GameObject>>.Push = factory.Push_UnityEngine_Events_UnityAction_UnityEngine_GameObject;
		LuaInterface.StackTraits<System.Action<int, string, string>>.Push = factory.Push_System_Action_int_string_string;
		LuaInterface.StackTraits<System.Action<int, string, string, bool>>.Push = factory.Push_System_Action_int_string_string_bool;
		// LPoolDataAction's pusher uses the bare type name on both sides of the assignment, like
		// its creator and check above.
		LuaInterface.StackTraits<LPoolDataAction>.Push = factory.Push_LPoolDataAction;
		LuaInterface.StackTraits<System.Action<UnityEngine.GameObject>>.Push = factory.Push_System_Action_UnityEngine_GameObject;
		LuaInterface.StackTraits<System.Action<LoopListViewItem, object>>.Push = factory.Push_System_Action_LoopListViewItem_object;
		LuaInterface.StackTraits<System.Action<UnityEngine.UI.VertexHelper>>.Push = factory.Push_System_Action_UnityEngine_UI_VertexHelper;
		LuaInterface.StackTraits<AndroidNotchAgent.UpdateNotchCallBack>.Push = factory.Push_AndroidNotchAgent_UpdateNotchCallBack;
		LuaInterface.StackTraits<System.Action<string, string>>.Push = factory.Push_System_Action_string_string;
		LuaInterface.StackTraits<System.Action<long, long>>.Push = factory.Push_System_Action_long_long;
		LuaInterface.StackTraits<System.Action<float, float>>.Push = factory.Push_System_Action_float_float;
		LuaInterface.StackTraits<System.Action<UnityEngine.Color, object>>.Push = factory.Push_System_Action_UnityEngine_Color_object;
		LuaInterface.StackTraits<System.Action<LTEvent>>.Push = factory.Push_System_Action_LTEvent;
		LuaInterface.StackTraits<LTDescr.EaseTypeDelegate>.Push = factory.Push_LTDescr_EaseTypeDelegate;
		LuaInterface.StackTraits<LTDescr.ActionMethodDelegate>.Push = factory.Push_LTDescr_ActionMethodDelegate;
		LuaInterface.StackTraits<System.Action<float, object>>.Push = factory.Push_System_Action_float_object;
		LuaInterface.StackTraits<System.Action<UnityEngine.Vector3, object>>.Push = factory.Push_System_Action_UnityEngine_Vector3_object;
		LuaInterface.StackTraits<Mopsicus.Plugins.MobileInput.ShowDelegate>.Push = factory.Push_Mopsicus_Plugins_MobileInput_ShowDelegate;
		LuaInterface.StackTraits<System.Action<gcloud_voice.VoiceAction>>.Push = factory.Push_System_Action_gcloud_voice_VoiceAction;
		LuaInterface.StackTraits<System.Action<Game.Logic.LoadTask>>.Push = factory.Push_System_Action_Game_Logic_LoadTask;
		LuaInterface.StackTraits<System.Action<Game.Logic.WebRequestInfo, string>>.Push = factory.Push_System_Action_Game_Logic_WebRequestInfo_string;
		LuaInterface.StackTraits<System.Action<Game.Logic.VersionAsset, string>>.Push = factory.Push_System_Action_Game_Logic_VersionAsset_string;
		LuaInterface.StackTraits<System.Action<UnityEngine.Object>>.Push = factory.Push_System_Action_UnityEngine_Object;
		// This is the last of the four parallel blocks, and it ends on the same type as the other
		// three. After this line, every listed type has a dict entry, a DelegateTraits creator, a
		// TypeTraits check and a StackTraits pusher.
		LuaInterface.StackTraits<System.Action<UnityEngine.Object, string>>.Push = factory.Push_System_Action_UnityEngine_Object_string;
	}
}
