/*
 * Publishes the static helpers of CustomUnityUtils to Lua as a library of the same name. Register
 * binds each Lua name to one wrapper below, plus the read-write integer Version. Each wrapper
 * checks how many arguments Lua passed, converts them in order from stack index 1 upward into C#
 * values, calls the helper, pushes any result or out values, and returns how many it pushed. Where
 * several overloads share one wrapper, the overload is picked by argument count alone. A count
 * with no overload, and any exception, become Lua errors.
 */
using System;
using LuaInterface;

public class CustomUnityUtilsWrap
{
	public static void Register(LuaState L)
	{
		// BeginStaticLibs opens a plain table of functions rather than a class. Entries are called
		// as CustomUnityUtils.Name(...) with no object argument in front.
		L.BeginStaticLibs("CustomUnityUtils");
		L.RegFunction("Initialize", Initialize);
		L.RegFunction("SetTweenCompleted", SetTweenCompleted);
		L.RegFunction("FindGameObject", FindGameObject);
		L.RegFunction("FindNodeGameObject", FindNodeGameObject);
		L.RegFunction("IsNull", IsNull);
		L.RegFunction("IsUnityObject", IsUnityObject);
		L.RegFunction("IsUnityGameObject", IsUnityGameObject);
		L.RegFunction("IsTransform", IsTransform);
		L.RegFunction("ChangeLayers", ChangeLayers);
		L.RegFunction("ChangeEffectLayers", ChangeEffectLayers);
		L.RegFunction("PlayAnimator", PlayAnimator);
		L.RegFunction("CrossFadeInFixedTime", CrossFadeInFixedTime);
		L.RegFunction("SetParentNormalized", SetParentNormalized);
		L.RegFunction("SetParentNormalizedStays", SetParentNormalizedStays);
		L.RegFunction("SetParentNormalizedLayer", SetParentNormalizedLayer);
		L.RegFunction("SetParentNormalizedPosition", SetParentNormalizedPosition);
		L.RegFunction("SetParentNormalizedAnchoredPosition", SetParentNormalizedAnchoredPosition);
		L.RegFunction("SetParentNormalizedScale", SetParentNormalizedScale);
		L.RegFunction("SetParentNormalizedLayerAndScale", SetParentNormalizedLayerAndScale);
		L.RegFunction("SetParentNormalizedPositionAndScale", SetParentNormalizedPositionAndScale);
		L.RegFunction("SetRotation", SetRotation);
		L.RegFunction("SetForward", SetForward);
		L.RegFunction("SetPosition", SetPosition);
		L.RegFunction("SetLocalPosition", SetLocalPosition);
		L.RegFunction("SetLocalPositionX", SetLocalPositionX);
		L.RegFunction("SetLocalPositionY", SetLocalPositionY);
		L.RegFunction("SetLocalPositionZ", SetLocalPositionZ);
		L.RegFunction("SetPositionById", SetPositionById);
		L.RegFunction("SetLocalPositionById", SetLocalPositionById);
		L.RegFunction("SetLocalScale", SetLocalScale);
		L.RegFunction("SetLocalScaleFlipX", SetLocalScaleFlipX);
		L.RegFunction("SetLocalScaleFlipY", SetLocalScaleFlipY);
		L.RegFunction("SetLocalScaleSingle", SetLocalScaleSingle);
		L.RegFunction("GetLocalScaleX", GetLocalScaleX);
		L.RegFunction("GetLocalScaleY", GetLocalScaleY);
		L.RegFunction("GetLocalScaleZ", GetLocalScaleZ);
		L.RegFunction("SetLocalPositionSingle", SetLocalPositionSingle);
		L.RegFunction("SetLocalEulerAnglesSingle", SetLocalEulerAnglesSingle);
		L.RegFunction("SetEulerAngles", SetEulerAngles);
		L.RegFunction("SetLocalEulerAngles", SetLocalEulerAngles);
		L.RegFunction("SetAnchoredPosition", SetAnchoredPosition);
		L.RegFunction("SetAnchoredPositionX", SetAnchoredPositionX);
		L.RegFunction("SetAnchoredPositionY", SetAnchoredPositionY);
		L.RegFunction("SetPivot", SetPivot);
		L.RegFunction("SetSizeDelta", SetSizeDelta);
		L.RegFunction("SetSizeDeltaWidth", SetSizeDeltaWidth);
		L.RegFunction("SetSizeDeltaHeight", SetSizeDeltaHeight);
		L.RegFunction("SetAnchorMin", SetAnchorMin);
		L.RegFunction("SetAnchorMax", SetAnchorMax);
		L.RegFunction("SetAnchorMinAndMax", SetAnchorMinAndMax);
		L.RegFunction("SetSpriteRendererColor", SetSpriteRendererColor);
		L.RegFunction("SetImageColor", SetImageColor);
		L.RegFunction("SetTextColor", SetTextColor);
		L.RegFunction("SetTextMeshColor", SetTextMeshColor);
		L.RegFunction("SetOutlineColor", SetOutlineColor);
		L.RegFunction("SetObjLocalPosition", SetObjLocalPosition);
		L.RegFunction("SetObjLocalScale", SetObjLocalScale);
		L.RegFunction("SetObjLocalScaleFlipX", SetObjLocalScaleFlipX);
		L.RegFunction("SetObjLocalScaleFlipY", SetObjLocalScaleFlipY);
		L.RegFunction("SetObjLocalEulerAngles", SetObjLocalEulerAngles);
		L.RegFunction("SynTransformPosition", SynTransformPosition);
		L.RegFunction("setQuaternion", setQuaternion);
		L.RegFunction("PointerDownHandler", PointerDownHandler);
		L.RegFunction("PointerUpHandler", PointerUpHandler);
		L.RegFunction("PointerClickHandler", PointerClickHandler);
		L.RegFunction("PointerIntializePotentialDragHandler", PointerIntializePotentialDragHandler);
		L.RegFunction("PointerBeginDragHandler", PointerBeginDragHandler);
		L.RegFunction("PointerDragHandler", PointerDragHandler);
		L.RegFunction("PointerEndDragHandler", PointerEndDragHandler);
		L.RegFunction("GetAssetAutoReleaserComponent", GetAssetAutoReleaserComponent);
		L.RegFunction("GetAssetAutoReleaserTransform", GetAssetAutoReleaserTransform);
		L.RegFunction("GetIconAutoReleaserComponent", GetIconAutoReleaserComponent);
		L.RegFunction("GetIconAutoReleaserTransform", GetIconAutoReleaserTransform);
		L.RegFunction("AddAssetAutoReleaser", AddAssetAutoReleaser);
		L.RegFunction("AddIconAutoReleaser", AddIconAutoReleaser);
		L.RegFunction("GetLineRendererTransform", GetLineRendererTransform);
		L.RegFunction("GetLineRendererGameObject", GetLineRendererGameObject);
		L.RegFunction("GetSharedMesh", GetSharedMesh);
		L.RegFunction("GetTextComponent", GetTextComponent);
		L.RegFunction("GetSliderComponent", GetSliderComponent);
		L.RegFunction("GetRawImageComponent", GetRawImageComponent);
		L.RegFunction("GetRectTransformComponent", GetRectTransformComponent);
		L.RegFunction("GetButtonComponent", GetButtonComponent);
		L.RegFunction("GetCustomButtonComponent", GetCustomButtonComponent);
		L.RegFunction("GetTextMeshComponent", GetTextMeshComponent);
		L.RegFunction("GetDummyImageComponent", GetDummyImageComponent);
		L.RegFunction("GetImageComponent", GetImageComponent);
		L.RegFunction("GetGameObjectImageComponent", GetGameObjectImageComponent);
		L.RegFunction("GetTransitionButtonComponent", GetTransitionButtonComponent);
		L.RegFunction("GetSpriteRendererComponent", GetSpriteRendererComponent);
		L.RegFunction("GetAnimatorComponent", GetAnimatorComponent);
		L.RegFunction("GetCanvasGroupComponent", GetCanvasGroupComponent);
		L.RegFunction("GetCanvasComponent", GetCanvasComponent);
		L.RegFunction("GetMeshRendererComponent", GetMeshRendererComponent);
		L.RegFunction("GetNodeSliderComponent", GetNodeSliderComponent);
		L.RegFunction("GetNodeRawImageComponent", GetNodeRawImageComponent);
		L.RegFunction("GetNodeCanvasComponent", GetNodeCanvasComponent);
		L.RegFunction("GetNodeCanvasGroupComponent", GetNodeCanvasGroupComponent);
		L.RegFunction("GetNodeAnimatorComponent", GetNodeAnimatorComponent);
		L.RegFunction("GetNodeCircleImageComponent", GetNodeCircleImageComponent);
		L.RegFunction("GetNodeButtonComponent", GetNodeButtonComponent);
		L.RegFunction("GetNodeScrollRectComponent", GetNodeScrollRectComponent);
		L.RegFunction("GetNodeImageComponent", GetNodeImageComponent);
		L.RegFunction("GetNodeTextComponent", GetNodeTextComponent);
		L.RegFunction("GetNodeOutlineExComponent", GetNodeOutlineExComponent);
		L.RegFunction("GetNodeInputFieldComponent", GetNodeInputFieldComponent);
		L.RegFunction("GetNodeToggleComponent", GetNodeToggleComponent);
		L.RegFunction("GetToggleComponent", GetToggleComponent);
		L.RegFunction("GetParticleSystemComponentsInChildren", GetParticleSystemComponentsInChildren);
		L.RegFunction("RestartParticleEffect", RestartParticleEffect);
		L.RegFunction("SetParticleSystemUseUnscaledTime", SetParticleSystemUseUnscaledTime);
		L.RegFunction("GetSpriteRendererComponentsInChildren", GetSpriteRendererComponentsInChildren);
		L.RegFunction("GetRendererComponentsInChildren", GetRendererComponentsInChildren);
		L.RegFunction("FindAnimationComponent", FindAnimationComponent);
		L.RegFunction("SetAnimationEnabled", SetAnimationEnabled);
		L.RegFunction("FindTextComponent", FindTextComponent);
		L.RegFunction("FindSpriteRendererComponent", FindSpriteRendererComponent);
		L.RegFunction("FindTextMeshComponent", FindTextMeshComponent);
		L.RegFunction("SetTextMesh", SetTextMesh);
		L.RegFunction("SetGameObjectTextMeshFont", SetGameObjectTextMeshFont);
		L.RegFunction("SetSpriteRendererSprite", SetSpriteRendererSprite);
		L.RegFunction("PlayGameObjectAnimator", PlayGameObjectAnimator);
		L.RegFunction("PlayTransformAnimator", PlayTransformAnimator);
		L.RegFunction("SetTextAlpha", SetTextAlpha);
		L.RegFunction("SetTextMeshAlpha", SetTextMeshAlpha);
		L.RegFunction("SetImageAlpha", SetImageAlpha);
		L.RegFunction("CreateSkeletonGraphic", CreateSkeletonGraphic);
		L.RegFunction("CreateSkeletonGraphicWithHighLight", CreateSkeletonGraphicWithHighLight);
		L.RegFunction("CreateSingleAnimSkeletonGraphic", CreateSingleAnimSkeletonGraphic);
		L.RegFunction("CreateSingleAnimSkeletonGraphicWithHighLight", CreateSingleAnimSkeletonGraphicWithHighLight);
		L.RegFunction("SetSpineSetting", SetSpineSetting);
		L.RegFunction("AddSkeletonGraphic", AddSkeletonGraphic);
		L.RegFunction("AddEventTrigger", AddEventTrigger);
		L.RegFunction("GetEventTriggerGameObject", GetEventTriggerGameObject);
		L.RegFunction("GetEventTriggerTransform", GetEventTriggerTransform);
		L.RegFunction("GetUnitEffectInfo", GetUnitEffectInfo);
		L.RegFunction("AddAudioSource", AddAudioSource);
		L.RegFunction("AddRectTransformComponent", AddRectTransformComponent);
		L.RegFunction("AddTextComponent", AddTextComponent);
		L.RegFunction("AddTextMeshComponent", AddTextMeshComponent);
		L.RegFunction("AddImageComponent", AddImageComponent);
		L.RegFunction("AddDummyImageComponent", AddDummyImageComponent);
		L.RegFunction("AddButtonComponent", AddButtonComponent);
		L.RegFunction("AddCanvasComponent", AddCanvasComponent);
		L.RegFunction("AddCanvasGroupComponent", AddCanvasGroupComponent);
		L.RegFunction("AddAnimatorComponent", AddAnimatorComponent);
		L.RegFunction("AddOutlineExComponent", AddOutlineExComponent);
		L.RegFunction("AddUIShiny", AddUIShiny);
		L.RegFunction("SetEffectMasking", SetEffectMasking);
		L.RegFunction("GetMillisecond", GetMillisecond);
		L.RegFunction("WatchStart", WatchStart);
		L.RegFunction("WatchStop", WatchStop);
		L.RegFunction("RaycastAll", RaycastAll);
		L.RegFunction("IsPointerOverGameObjectV1", IsPointerOverGameObjectV1);
		L.RegFunction("IsMatch", IsMatch);
		L.RegFunction("ObjectToTextAsset", ObjectToTextAsset);
		L.RegFunction("GetMd5", GetMd5);
		L.RegFunction("SetAliasing", SetAliasing);
		L.RegFunction("ChangeBloom", ChangeBloom);
		L.RegFunction("Instantiate", Instantiate);
		L.RegFunction("PopGameObject", PopGameObject);
		L.RegFunction("CloneGameObject", CloneGameObject);
		L.RegFunction("CloneGameObjectByParent", CloneGameObjectByParent);
		L.RegFunction("CloneSpine", CloneSpine);
		L.RegFunction("ResetCloneSpine", ResetCloneSpine);
		L.RegFunction("SetSpineEquip", SetSpineEquip);
		L.RegFunction("SetBattleSpineEquip", SetBattleSpineEquip);
		L.RegFunction("CleanMaterialTexture", CleanMaterialTexture);
		L.RegFunction("Destroy", Destroy);
		L.RegFunction("DestroyImmediate", DestroyImmediate);
		L.RegFunction("LoadAssetBundleFromFile", LoadAssetBundleFromFile);
		L.RegFunction("OverlapCollider", OverlapCollider);
		L.RegFunction("SetScaleMode", SetScaleMode);
		L.RegFunction("SetFlipMode", SetFlipMode);
		L.RegFunction("CleanTrailRenderer", CleanTrailRenderer);
		L.RegFunction("CleanObjectTrailRenderer", CleanObjectTrailRenderer);
		L.RegFunction("WorldToUIPoint", WorldToUIPoint);
		L.RegFunction("SetBattleCamera", SetBattleCamera);
		L.RegFunction("WorldToUIPointSingle", WorldToUIPointSingle);
		L.RegFunction("ColliderRaycast", ColliderRaycast);
		L.RegFunction("GetTotalMemory", GetTotalMemory);
		L.RegFunction("InitQualitySettings", InitQualitySettings);
		L.RegFunction("GetAndroidExtHeight", GetAndroidExtHeight);
		L.RegFunction("GetKeyBoardHeight", GetKeyBoardHeight);
		L.RegFunction("InitRoadCell", InitRoadCell);
		L.RegFunction("CombineRoadMeshes", CombineRoadMeshes);
		L.RegFunction("InitPreviewCell", InitPreviewCell);
		L.RegFunction("LoadVerticesAnimation", LoadVerticesAnimation);
		L.RegFunction("CombinetPreviewMeshes", CombinetPreviewMeshes);
		L.RegFunction("UpdateMaterialsFloat", UpdateMaterialsFloat);
		L.RegFunction("UpdateMaterialsColor", UpdateMaterialsColor);
		L.RegFunction("UpdateMaterialsVector", UpdateMaterialsVector);
		L.RegFunction("SetSharedMaterials", SetSharedMaterials);
		L.RegFunction("GetSpineAnimationNames", GetSpineAnimationNames);
		L.RegFunction("CheckChildrenAllHidden", CheckChildrenAllHidden);
		L.RegFunction("Test", Test);
		L.RegFunction("SetSlotShow", SetSlotShow);
		L.RegFunction("SetSlotShowSingle", SetSlotShowSingle);
		L.RegFunction("TestLuaToCS", TestLuaToCS);
		// Version is the only field in the library; it is read and written through get_Version and
		// set_Version at the end.
		L.RegVar("Version", get_Version, set_Version);
		// This closes the table opened by BeginStaticLibs, so every registration above must stay
		// between the two calls.
		L.EndStaticLibs();
	}

	/// <summary>
	/// Takes no arguments. CheckArgsCount raises a Lua error if any are passed, and nothing is
	/// returned to Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Initialize(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CustomUnityUtils.Initialize();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Forwards five values in this order: an LTDescr, an int, a boolean, a float, and a
	/// System.Action built from the Lua function at index 5.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTweenCompleted(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			LTDescr arg0 = (LTDescr)ToLua.CheckObject<LTDescr>(L, 1);
			// The cast truncates toward zero: 2.9 becomes 2 and -2.9 becomes -2.
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			// CheckDelegate wraps the Lua function as an Action, so the C# side can invoke it.
			System.Action arg4 = (System.Action)ToLua.CheckDelegate<System.Action>(L, 5);
			CustomUnityUtils.SetTweenCompleted(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Looks up a GameObject by the one string argument and pushes whatever the helper returns as a
	/// single result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			UnityEngine.GameObject o = CustomUnityUtils.FindGameObject(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a Transform and then a name string, and pushes the GameObject the helper returns.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindNodeGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.GameObject o = CustomUnityUtils.FindNodeGameObject(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The argument is checked as a UnityEngine.Object before the call, so a non-Unity value fails
	/// in CheckObject and never reaches IsNull.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsNull(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
			bool o = CustomUnityUtils.IsNull(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// ToVarObject accepts any Lua value in its C# form and makes no type check, so the helper
	/// itself decides what counts.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsUnityObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			object arg0 = ToLua.ToVarObject(L, 1);
			bool o = CustomUnityUtils.IsUnityObject(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Like IsUnityObject, this takes any Lua value unchecked and pushes the helper's boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsUnityGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			object arg0 = ToLua.ToVarObject(L, 1);
			bool o = CustomUnityUtils.IsUnityGameObject(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes any Lua value through ToVarObject and pushes the helper's boolean as one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsTransform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			object arg0 = ToLua.ToVarObject(L, 1);
			bool o = CustomUnityUtils.IsTransform(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a GameObject and an int; a fractional layer number such as 5.7 is truncated to 5.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeLayers(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.ChangeLayers(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two overloads share this name and are told apart only by argument count. Five arguments end
	/// in two booleans; six end in three floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeEffectLayers(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// For example, ChangeEffectLayers(1, go, 5, true, false) takes this branch. Passing
			// numbers in places 4 and 5 with five arguments fails in luaL_checkboolean.
			if (count == 5)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				UnityEngine.GameObject arg1 = ToLua.CheckGameObject(L, 2);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
				bool arg4 = LuaDLL.luaL_checkboolean(L, 5);
				CustomUnityUtils.ChangeEffectLayers(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else if (count == 6)
			{
				int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
				UnityEngine.GameObject arg1 = ToLua.CheckGameObject(L, 2);
				int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				float arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
				CustomUnityUtils.ChangeEffectLayers(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else
			{
				// Any other count, such as four or seven, raises this Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.ChangeEffectLayers");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a GameObject, an Animator and a string in that order. Nothing is pushed back.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlayAnimator(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Animator arg1 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			CustomUnityUtils.PlayAnimator(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same order as PlayAnimator, plus a fourth number narrowed to float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CrossFadeInFixedTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Animator arg1 = (UnityEngine.Animator)ToLua.CheckObject<UnityEngine.Animator>(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.CrossFadeInFixedTime(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both arguments must be Transforms and are passed on in the same order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParentNormalized(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			CustomUnityUtils.SetParentNormalized(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two Transforms and a boolean, which must be a real Lua boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParentNormalizedStays(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			CustomUnityUtils.SetParentNormalizedStays(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes two Transforms and a number that is truncated to int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParentNormalizedLayer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			CustomUnityUtils.SetParentNormalizedLayer(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Four overloads, chosen by count: two Transforms followed by zero to three floats. Counts 2
	/// to 5 are accepted.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParentNormalizedPosition(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 2)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				CustomUnityUtils.SetParentNormalizedPosition(arg0, arg1);
				return 0;
			}
			else if (count == 3)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				// With three arguments only one float follows the Transforms. With four or five
				// arguments the extra numbers fill the next float parameters in order.
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				CustomUnityUtils.SetParentNormalizedPosition(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				CustomUnityUtils.SetParentNormalizedPosition(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				CustomUnityUtils.SetParentNormalizedPosition(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				// Counts below 2 or above 5 have no overload and end here.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.SetParentNormalizedPosition");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Requires exactly two Transforms and two numbers, all forwarded in order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParentNormalizedAnchoredPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetParentNormalizedAnchoredPosition(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two overloads: two Transforms with either two or three floats, so only counts 4 and 5 are
	/// accepted.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParentNormalizedScale(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				CustomUnityUtils.SetParentNormalizedScale(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				CustomUnityUtils.SetParentNormalizedScale(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.SetParentNormalizedScale");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Six arguments. The third is truncated to int and the last three stay floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParentNormalizedLayerAndScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 6);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			int arg2 = (int)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			float arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
			CustomUnityUtils.SetParentNormalizedLayerAndScale(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Eight arguments: two Transforms followed by six floats, forwarded in stack order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParentNormalizedPositionAndScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 8);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			float arg5 = (float)LuaDLL.luaL_checknumber(L, 6);
			float arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
			float arg7 = (float)LuaDLL.luaL_checknumber(L, 8);
			CustomUnityUtils.SetParentNormalizedPositionAndScale(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two overloads by count: a Transform with three floats, or with four floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetRotation(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 4)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				CustomUnityUtils.SetRotation(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5)
			{
				UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
				float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
				float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
				float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
				float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
				CustomUnityUtils.SetRotation(arg0, arg1, arg2, arg3, arg4);
				return 0;
			}
			else
			{
				// Any count other than 4 or 5 raises this error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.SetRotation");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform followed by three floats; no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetForward(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetForward(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and three floats, passed on in stack order with nothing returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetPosition(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same argument shape as SetPosition, forwarded to the local variant.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetLocalPosition(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalPositionX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetLocalPositionX(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and one float, forwarded as they stand.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalPositionY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetLocalPositionY(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and one float; nothing is pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalPositionZ(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetLocalPositionZ(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The target is named by an int instead of a Transform: a Lua number such as 12.0 becomes 12,
	/// and 12.5 also becomes 12.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPositionById(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetPositionById(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as SetPositionById: an int identifier followed by three floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalPositionById(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetLocalPositionById(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and three floats, with no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetLocalScale(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only the Transform is read, and nothing is returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalScaleFlipX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			CustomUnityUtils.SetLocalScaleFlipX(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only the Transform is read, and nothing is returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalScaleFlipY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			CustomUnityUtils.SetLocalScaleFlipY(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalScaleSingle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetLocalScaleSingle(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the float result as a Lua number and returns 1.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLocalScaleX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float o = CustomUnityUtils.GetLocalScaleX(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One Transform in, one number out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLocalScaleY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float o = CustomUnityUtils.GetLocalScaleY(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One Transform in, one number out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLocalScaleZ(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float o = CustomUnityUtils.GetLocalScaleZ(arg0);
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and a single float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalPositionSingle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetLocalPositionSingle(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and a single float; no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalEulerAnglesSingle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetLocalEulerAnglesSingle(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and three floats, forwarded in order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetEulerAngles(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetEulerAngles(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same shape as SetEulerAngles, forwarded to the local variant.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetLocalEulerAngles(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetLocalEulerAngles(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckObject with typeof(RectTransform) refuses any other type at index 1, including a plain
	/// Transform, with a Lua error. Two floats follow.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnchoredPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			CustomUnityUtils.SetAnchoredPosition(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnchoredPositionX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetAnchoredPositionX(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnchoredPositionY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetAnchoredPositionY(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and two floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPivot(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			CustomUnityUtils.SetPivot(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and two floats, with nothing returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSizeDelta(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			CustomUnityUtils.SetSizeDelta(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSizeDeltaWidth(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetSizeDeltaWidth(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSizeDeltaHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetSizeDeltaHeight(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and two floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnchorMin(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			CustomUnityUtils.SetAnchorMin(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and two floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnchorMax(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			CustomUnityUtils.SetAnchorMax(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A RectTransform and four floats. Five arguments are required.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnchorMinAndMax(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			CustomUnityUtils.SetAnchorMinAndMax(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The colour arrives as four separate numbers after the renderer rather than as one Color
	/// value; each is narrowed to float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSpriteRendererColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.SpriteRenderer arg0 = (UnityEngine.SpriteRenderer)ToLua.CheckObject<UnityEngine.SpriteRenderer>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			CustomUnityUtils.SetSpriteRendererColor(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// An Image followed by four colour numbers, each narrowed to float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetImageColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			CustomUnityUtils.SetImageColor(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Text followed by four colour numbers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTextColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			CustomUnityUtils.SetTextColor(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A TextMesh followed by four colour numbers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTextMeshColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.TextMesh arg0 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			CustomUnityUtils.SetTextMeshColor(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The first argument must be an OutlineEx, followed by four colour numbers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetOutlineColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			OutlineEx arg0 = (OutlineEx)ToLua.CheckObject<OutlineEx>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			float arg4 = (float)LuaDLL.luaL_checknumber(L, 5);
			CustomUnityUtils.SetOutlineColor(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes the GameObject itself instead of its Transform, plus three floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetObjLocalPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetObjLocalPosition(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and three floats.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetObjLocalScale(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetObjLocalScale(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only the GameObject is read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetObjLocalScaleFlipX(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			CustomUnityUtils.SetObjLocalScaleFlipX(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Only the GameObject is read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetObjLocalScaleFlipY(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			CustomUnityUtils.SetObjLocalScaleFlipY(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and three floats, forwarded in order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetObjLocalEulerAngles(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SetObjLocalEulerAngles(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Both of the first two arguments must be RectTransforms. Two floats follow.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SynTransformPosition(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.RectTransform arg1 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 2, typeof(UnityEngine.RectTransform));
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.SynTransformPosition(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Four floats and no object; the values are forwarded in stack order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int setQuaternion(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			float arg0 = (float)LuaDLL.luaL_checknumber(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.setQuaternion(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and a PointerEventData, both required.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PointerDownHandler(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.EventSystems.PointerEventData arg1 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			CustomUnityUtils.PointerDownHandler(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and a PointerEventData, both required.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PointerUpHandler(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.EventSystems.PointerEventData arg1 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
			CustomUnityUtils.PointerUpHandler(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// With one argument the helper is called without event data. With two, the second must be a
	/// PointerEventData.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PointerClickHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				CustomUnityUtils.PointerClickHandler(arg0);
				return 0;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.EventSystems.PointerEventData arg1 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
				CustomUnityUtils.PointerClickHandler(arg0, arg1);
				return 0;
			}
			else
			{
				// Zero arguments, or three or more, raise this error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.PointerClickHandler");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same one-or-two argument dispatch as PointerClickHandler.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PointerIntializePotentialDragHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				CustomUnityUtils.PointerIntializePotentialDragHandler(arg0);
				return 0;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.EventSystems.PointerEventData arg1 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
				CustomUnityUtils.PointerIntializePotentialDragHandler(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.PointerIntializePotentialDragHandler");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One argument calls the overload without event data, and two arguments add a
	/// PointerEventData.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PointerBeginDragHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				CustomUnityUtils.PointerBeginDragHandler(arg0);
				return 0;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.EventSystems.PointerEventData arg1 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
				CustomUnityUtils.PointerBeginDragHandler(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.PointerBeginDragHandler");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One or two arguments, dispatched the same way as the other pointer wrappers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PointerDragHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				CustomUnityUtils.PointerDragHandler(arg0);
				return 0;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.EventSystems.PointerEventData arg1 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
				CustomUnityUtils.PointerDragHandler(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.PointerDragHandler");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// One or two arguments; any other count is an error.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PointerEndDragHandler(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				CustomUnityUtils.PointerEndDragHandler(arg0);
				return 0;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.EventSystems.PointerEventData arg1 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 2);
				CustomUnityUtils.PointerEndDragHandler(arg0, arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.PointerEndDragHandler");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a GameObject and pushes the AssetAutoReleaser the helper returns.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAssetAutoReleaserComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			Game.Asset.AssetAutoReleaser o = CustomUnityUtils.GetAssetAutoReleaserComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same as GetAssetAutoReleaserComponent, but starts from a Transform.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAssetAutoReleaserTransform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			Game.Asset.AssetAutoReleaser o = CustomUnityUtils.GetAssetAutoReleaserTransform(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, IconAutoReleaser out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetIconAutoReleaserComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			Game.Asset.IconAutoReleaser o = CustomUnityUtils.GetIconAutoReleaserComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, IconAutoReleaser out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetIconAutoReleaserTransform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			Game.Asset.IconAutoReleaser o = CustomUnityUtils.GetIconAutoReleaserTransform(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a GameObject and pushes the AssetAutoReleaser that is returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddAssetAutoReleaser(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			Game.Asset.AssetAutoReleaser o = CustomUnityUtils.AddAssetAutoReleaser(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a GameObject and pushes the IconAutoReleaser that is returned.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddIconAutoReleaser(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			Game.Asset.IconAutoReleaser o = CustomUnityUtils.AddIconAutoReleaser(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, LineRenderer out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLineRendererTransform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.LineRenderer o = CustomUnityUtils.GetLineRendererTransform(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, LineRenderer out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetLineRendererGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.LineRenderer o = CustomUnityUtils.GetLineRendererGameObject(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, Mesh out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSharedMesh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Mesh o = CustomUnityUtils.GetSharedMesh(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a Transform and pushes the Text the helper returns.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTextComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.UI.Text o = CustomUnityUtils.GetTextComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, Slider out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSliderComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.UI.Slider o = CustomUnityUtils.GetSliderComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, RawImage out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRawImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.UI.RawImage o = CustomUnityUtils.GetRawImageComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, RectTransform out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRectTransformComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.RectTransform o = CustomUnityUtils.GetRectTransformComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, Button out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetButtonComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.UI.Button o = CustomUnityUtils.GetButtonComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Returns the project's CustomButton type rather than the base Button.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCustomButtonComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			CustomButton o = CustomUnityUtils.GetCustomButtonComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, TextMesh out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTextMeshComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.TextMesh o = CustomUnityUtils.GetTextMeshComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, DummyImage out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDummyImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			DummyImage o = CustomUnityUtils.GetDummyImageComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, Image out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.UI.Image o = CustomUnityUtils.GetImageComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same result type as GetImageComponent, but takes a GameObject.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetGameObjectImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.UI.Image o = CustomUnityUtils.GetGameObjectImageComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, TransitionButton out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTransitionButtonComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			TransitionButton o = CustomUnityUtils.GetTransitionButtonComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, SpriteRenderer out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSpriteRendererComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.SpriteRenderer o = CustomUnityUtils.GetSpriteRendererComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, Animator out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAnimatorComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Animator o = CustomUnityUtils.GetAnimatorComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, CanvasGroup out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCanvasGroupComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.CanvasGroup o = CustomUnityUtils.GetCanvasGroupComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, Canvas out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetCanvasComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.Canvas o = CustomUnityUtils.GetCanvasComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, MeshRenderer out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMeshRendererComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.MeshRenderer o = CustomUnityUtils.GetMeshRendererComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The GetNode wrappers take a Transform and a string, in that order, and push one component.
	/// This one pushes a Slider.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeSliderComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.Slider o = CustomUnityUtils.GetNodeSliderComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, RawImage out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeRawImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.RawImage o = CustomUnityUtils.GetNodeRawImageComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, Canvas out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeCanvasComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.Canvas o = CustomUnityUtils.GetNodeCanvasComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, CanvasGroup out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeCanvasGroupComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.CanvasGroup o = CustomUnityUtils.GetNodeCanvasGroupComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, Animator out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeAnimatorComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.Animator o = CustomUnityUtils.GetNodeAnimatorComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, CircleImage out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeCircleImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			CircleImage o = CustomUnityUtils.GetNodeCircleImageComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, Button out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeButtonComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.Button o = CustomUnityUtils.GetNodeButtonComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, ScrollRect out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeScrollRectComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.ScrollRect o = CustomUnityUtils.GetNodeScrollRectComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, Image out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.Image o = CustomUnityUtils.GetNodeImageComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, Text out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeTextComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.Text o = CustomUnityUtils.GetNodeTextComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, OutlineEx out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeOutlineExComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			OutlineEx o = CustomUnityUtils.GetNodeOutlineExComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, InputField out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeInputFieldComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.InputField o = CustomUnityUtils.GetNodeInputFieldComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, Toggle out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetNodeToggleComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.Toggle o = CustomUnityUtils.GetNodeToggleComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same result as GetNodeToggleComponent but with only the Transform.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetToggleComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.UI.Toggle o = CustomUnityUtils.GetToggleComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The whole ParticleSystem array is pushed as one value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetParticleSystemComponentsInChildren(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.ParticleSystem[] o = CustomUnityUtils.GetParticleSystemComponentsInChildren(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and three floats; no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RestartParticleEffect(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			float arg3 = (float)LuaDLL.luaL_checknumber(L, 4);
			CustomUnityUtils.RestartParticleEffect(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and a boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetParticleSystemUseUnscaledTime(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			CustomUnityUtils.SetParticleSystemUseUnscaledTime(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The helper returns a single SpriteRenderer, and that one value is pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSpriteRendererComponentsInChildren(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.SpriteRenderer o = CustomUnityUtils.GetSpriteRendererComponentsInChildren(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The helper returns a single Renderer, which is pushed as one value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetRendererComponentsInChildren(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Renderer o = CustomUnityUtils.GetRendererComponentsInChildren(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, Animation out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindAnimationComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.Animation o = CustomUnityUtils.FindAnimationComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a Transform, a string and a boolean. Unlike most setters here, it pushes the Animation
	/// the helper returns.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAnimationEnabled(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			UnityEngine.Animation o = CustomUnityUtils.SetAnimationEnabled(arg0, arg1, arg2);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, Text out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindTextComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.UI.Text o = CustomUnityUtils.FindTextComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, SpriteRenderer out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindSpriteRendererComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.SpriteRenderer o = CustomUnityUtils.FindSpriteRendererComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform and string in, TextMesh out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int FindTextMeshComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.TextMesh o = CustomUnityUtils.FindTextMeshComponent(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform followed by two strings, passed on in order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTextMesh(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			CustomUnityUtils.SetTextMesh(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and a Font.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetGameObjectTextMeshFont(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Font arg1 = (UnityEngine.Font)ToLua.CheckObject<UnityEngine.Font>(L, 2);
			CustomUnityUtils.SetGameObjectTextMeshFont(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject, a string and a Sprite, in that order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSpriteRendererSprite(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.Sprite arg2 = (UnityEngine.Sprite)ToLua.CheckObject<UnityEngine.Sprite>(L, 3);
			CustomUnityUtils.SetSpriteRendererSprite(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and two strings.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlayGameObjectAnimator(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			CustomUnityUtils.PlayGameObjectAnimator(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and two strings; the counterpart of PlayGameObjectAnimator.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PlayTransformAnimator(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			string arg2 = ToLua.CheckString(L, 3);
			CustomUnityUtils.PlayTransformAnimator(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Text and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTextAlpha(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.Text arg0 = (UnityEngine.UI.Text)ToLua.CheckObject<UnityEngine.UI.Text>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetTextAlpha(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A TextMesh and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTextMeshAlpha(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.TextMesh arg0 = (UnityEngine.TextMesh)ToLua.CheckObject<UnityEngine.TextMesh>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetTextMeshAlpha(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// An Image and one float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetImageAlpha(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetImageAlpha(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Four inputs at indices 1 to 4 and four out values. The outs are pushed in declaration order,
	/// so Lua receives four results: GameObject, SkeletonGraphic, SkeletonDataAsset and
	/// SpineAtlasAsset.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateSkeletonGraphic(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			UnityEngine.TextAsset arg1 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
			UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			UnityEngine.Texture2D arg3 = (UnityEngine.Texture2D)ToLua.CheckObject<UnityEngine.Texture2D>(L, 4);
			UnityEngine.GameObject arg4;
			Spine.Unity.SkeletonGraphic arg5;
			Spine.Unity.SkeletonDataAsset arg6;
			Spine.Unity.SpineAtlasAsset arg7;
			// The out locals start unassigned; C# requires the helper to assign every one of them
			// before it returns.
			CustomUnityUtils.CreateSkeletonGraphic(arg0, arg1, arg2, arg3, out arg4, out arg5, out arg6, out arg7);
			ToLua.Push(L, arg4);
			ToLua.Push(L, arg5);
			ToLua.Push(L, arg6);
			ToLua.Push(L, arg7);
			// The returned count of 4 must match the number of pushes above it.
			return 4;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Seven inputs and five outs. The extra fifth result is a Material pushed after the four that
	/// CreateSkeletonGraphic also returns.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateSkeletonGraphicWithHighLight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 7);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			UnityEngine.TextAsset arg1 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
			UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			UnityEngine.Material arg3 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 4);
			UnityEngine.Shader arg4 = (UnityEngine.Shader)ToLua.CheckObject<UnityEngine.Shader>(L, 5);
			// The sixth argument is truncated to int before the call.
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			UnityEngine.Texture2D arg6 = (UnityEngine.Texture2D)ToLua.CheckObject<UnityEngine.Texture2D>(L, 7);
			UnityEngine.GameObject arg7;
			Spine.Unity.SkeletonGraphic arg8;
			Spine.Unity.SkeletonDataAsset arg9;
			Spine.Unity.SpineAtlasAsset arg10;
			UnityEngine.Material arg11;
			CustomUnityUtils.CreateSkeletonGraphicWithHighLight(arg0, arg1, arg2, arg3, arg4, arg5, arg6, out arg7, out arg8, out arg9, out arg10, out arg11);
			ToLua.Push(L, arg7);
			ToLua.Push(L, arg8);
			ToLua.Push(L, arg9);
			ToLua.Push(L, arg10);
			ToLua.Push(L, arg11);
			return 5;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CreateSkeletonGraphic's four inputs plus a fifth string argument, with the same four
	/// results.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateSingleAnimSkeletonGraphic(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			UnityEngine.TextAsset arg1 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
			UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			UnityEngine.Texture2D arg3 = (UnityEngine.Texture2D)ToLua.CheckObject<UnityEngine.Texture2D>(L, 4);
			string arg4 = ToLua.CheckString(L, 5);
			UnityEngine.GameObject arg5;
			Spine.Unity.SkeletonGraphic arg6;
			Spine.Unity.SkeletonDataAsset arg7;
			Spine.Unity.SpineAtlasAsset arg8;
			CustomUnityUtils.CreateSingleAnimSkeletonGraphic(arg0, arg1, arg2, arg3, arg4, out arg5, out arg6, out arg7, out arg8);
			ToLua.Push(L, arg5);
			ToLua.Push(L, arg6);
			ToLua.Push(L, arg7);
			ToLua.Push(L, arg8);
			return 4;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The largest of the creators: eight inputs, the last a string, and five results pushed in the
	/// order of the out parameters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CreateSingleAnimSkeletonGraphicWithHighLight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 8);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			UnityEngine.TextAsset arg1 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
			UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			UnityEngine.Material arg3 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 4);
			UnityEngine.Shader arg4 = (UnityEngine.Shader)ToLua.CheckObject<UnityEngine.Shader>(L, 5);
			int arg5 = (int)LuaDLL.luaL_checknumber(L, 6);
			UnityEngine.Texture2D arg6 = (UnityEngine.Texture2D)ToLua.CheckObject<UnityEngine.Texture2D>(L, 7);
			string arg7 = ToLua.CheckString(L, 8);
			UnityEngine.GameObject arg8;
			Spine.Unity.SkeletonGraphic arg9;
			Spine.Unity.SkeletonDataAsset arg10;
			Spine.Unity.SpineAtlasAsset arg11;
			UnityEngine.Material arg12;
			CustomUnityUtils.CreateSingleAnimSkeletonGraphicWithHighLight(arg0, arg1, arg2, arg3, arg4, arg5, arg6, arg7, out arg8, out arg9, out arg10, out arg11, out arg12);
			ToLua.Push(L, arg8);
			ToLua.Push(L, arg9);
			ToLua.Push(L, arg10);
			ToLua.Push(L, arg11);
			ToLua.Push(L, arg12);
			return 5;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A MeshGenerator, a boolean, a float and a boolean, in that order.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSpineSetting(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			Spine.Unity.MeshGenerator arg0 = (Spine.Unity.MeshGenerator)ToLua.CheckObject<Spine.Unity.MeshGenerator>(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
			CustomUnityUtils.SetSpineSetting(arg0, arg1, arg2, arg3);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, SkeletonGraphic out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddSkeletonGraphic(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			Spine.Unity.SkeletonGraphic o = CustomUnityUtils.AddSkeletonGraphic(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, EventTrigger out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddEventTrigger(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.EventSystems.EventTrigger o = CustomUnityUtils.AddEventTrigger(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, EventTrigger out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEventTriggerGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.EventSystems.EventTrigger o = CustomUnityUtils.GetEventTriggerGameObject(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, EventTrigger out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetEventTriggerTransform(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			UnityEngine.EventSystems.EventTrigger o = CustomUnityUtils.GetEventTriggerTransform(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, UnitEffectInfo out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetUnitEffectInfo(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnitEffectInfo o = CustomUnityUtils.GetUnitEffectInfo(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, AudioSource out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddAudioSource(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.AudioSource o = CustomUnityUtils.AddAudioSource(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, RectTransform out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddRectTransformComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.RectTransform o = CustomUnityUtils.AddRectTransformComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, Text out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddTextComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.UI.Text o = CustomUnityUtils.AddTextComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, TextMesh out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddTextMeshComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.TextMesh o = CustomUnityUtils.AddTextMeshComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, Image out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.UI.Image o = CustomUnityUtils.AddImageComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, DummyImage out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddDummyImageComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			DummyImage o = CustomUnityUtils.AddDummyImageComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, Button out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddButtonComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.UI.Button o = CustomUnityUtils.AddButtonComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, Canvas out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddCanvasComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Canvas o = CustomUnityUtils.AddCanvasComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, CanvasGroup out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddCanvasGroupComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.CanvasGroup o = CustomUnityUtils.AddCanvasGroupComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, Animator out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddAnimatorComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Animator o = CustomUnityUtils.AddAnimatorComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, OutlineEx out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddOutlineExComponent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			OutlineEx o = CustomUnityUtils.AddOutlineExComponent(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes an Image rather than a GameObject, and pushes the UIShiny the helper returns.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddUIShiny(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.UI.Image arg0 = (UnityEngine.UI.Image)ToLua.CheckObject<UnityEngine.UI.Image>(L, 1);
			Coffee.UIExtensions.UIShiny o = CustomUnityUtils.AddUIShiny(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and an int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetEffectMasking(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetEffectMasking(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments. The int result is pushed with lua_pushinteger, so Lua sees an integer instead
	/// of a float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMillisecond(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			int o = CustomUnityUtils.GetMillisecond();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments and no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WatchStart(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CustomUnityUtils.WatchStart();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The double result is pushed as a Lua number, with no narrowing.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WatchStop(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			double o = CustomUnityUtils.WatchStop();
			LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// PushObject hands the returned List to Lua as one object value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RaycastAll(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.EventSystems.PointerEventData arg0 = (UnityEngine.EventSystems.PointerEventData)ToLua.CheckObject<UnityEngine.EventSystems.PointerEventData>(L, 1);
			System.Collections.Generic.List<UnityEngine.EventSystems.RaycastResult> o = CustomUnityUtils.RaycastAll(arg0);
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The position is read with ToLua.ToVector2 rather than a Check call.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsPointerOverGameObjectV1(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Vector2 arg0 = ToLua.ToVector2(L, 1);
			bool o = CustomUnityUtils.IsPointerOverGameObjectV1(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two strings in, one boolean out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsMatch(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			string arg0 = ToLua.CheckString(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			bool o = CustomUnityUtils.IsMatch(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes any UnityEngine.Object and pushes the returned string.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ObjectToTextAsset(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
			string o = CustomUnityUtils.ObjectToTextAsset(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckByteBuffer reads the argument as a byte array; the string result is pushed back.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMd5(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			byte[] arg0 = ToLua.CheckByteBuffer(L, 1);
			string o = CustomUnityUtils.GetMd5(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and an int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetAliasing(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetAliasing(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Transform and a boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ChangeBloom(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			CustomUnityUtils.ChangeBloom(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Four overloads picked by count from 1 to 4: a GameObject, then optionally a parent
	/// Transform, then up to two booleans.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Instantiate(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.GameObject o = CustomUnityUtils.Instantiate(arg0);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 2)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				UnityEngine.GameObject o = CustomUnityUtils.Instantiate(arg0, arg1);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 3)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				// The first boolean is only accepted once a parent has been given at index 2, so
				// there is no form with a GameObject and a boolean alone.
				bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
				UnityEngine.GameObject o = CustomUnityUtils.Instantiate(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
				bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
				UnityEngine.GameObject o = CustomUnityUtils.Instantiate(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Zero arguments, or five or more, raise this error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.Instantiate");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two overloads. In the four-argument form a boolean is inserted at index 3, which moves the
	/// string from index 3 to index 4.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int PopGameObject(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 3)
			{
				UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				string arg2 = ToLua.CheckString(L, 3);
				UnityEngine.GameObject o = CustomUnityUtils.PopGameObject(arg0, arg1, arg2);
				ToLua.Push(L, o);
				return 1;
			}
			else if (count == 4)
			{
				UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
				UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
				bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
				string arg3 = ToLua.CheckString(L, 4);
				UnityEngine.GameObject o = CustomUnityUtils.PopGameObject(arg0, arg1, arg2, arg3);
				ToLua.Push(L, o);
				return 1;
			}
			else
			{
				// Counts other than 3 and 4 raise this error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.PopGameObject");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and a boolean; the new GameObject is pushed back.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloneGameObject(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			bool arg1 = LuaDLL.luaL_checkboolean(L, 2);
			UnityEngine.GameObject o = CustomUnityUtils.CloneGameObject(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject, a parent Transform and two booleans.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloneGameObjectByParent(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.Transform arg1 = ToLua.CheckTransform(L, 2);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 4);
			UnityEngine.GameObject o = CustomUnityUtils.CloneGameObjectByParent(arg0, arg1, arg2, arg3);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A string, a MeshRenderer, a Material and a Transform, in that order. The resulting
	/// GameObject is pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CloneSpine(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			string arg0 = ToLua.CheckString(L, 1);
			UnityEngine.MeshRenderer arg1 = (UnityEngine.MeshRenderer)ToLua.CheckObject<UnityEngine.MeshRenderer>(L, 2);
			UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			UnityEngine.Transform arg3 = ToLua.CheckTransform(L, 4);
			UnityEngine.GameObject o = CustomUnityUtils.CloneSpine(arg0, arg1, arg2, arg3);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CloneSpine's four arguments plus a GameObject at index 5. Nothing is pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ResetCloneSpine(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 5);
			string arg0 = ToLua.CheckString(L, 1);
			UnityEngine.MeshRenderer arg1 = (UnityEngine.MeshRenderer)ToLua.CheckObject<UnityEngine.MeshRenderer>(L, 2);
			UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			UnityEngine.Transform arg3 = ToLua.CheckTransform(L, 4);
			UnityEngine.GameObject arg4 = ToLua.CheckGameObject(L, 5);
			CustomUnityUtils.ResetCloneSpine(arg0, arg1, arg2, arg3, arg4);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Six arguments: a SkeletonGraphic, a TextAsset, a Material, a Texture2D and two strings.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSpineEquip(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 6);
			Spine.Unity.SkeletonGraphic arg0 = (Spine.Unity.SkeletonGraphic)ToLua.CheckObject<Spine.Unity.SkeletonGraphic>(L, 1);
			UnityEngine.TextAsset arg1 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
			UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			UnityEngine.Texture2D arg3 = (UnityEngine.Texture2D)ToLua.CheckObject<UnityEngine.Texture2D>(L, 4);
			string arg4 = ToLua.CheckString(L, 5);
			string arg5 = ToLua.CheckString(L, 6);
			CustomUnityUtils.SetSpineEquip(arg0, arg1, arg2, arg3, arg4, arg5);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Six or seven arguments. The optional seventh is a float, and the other six keep the same
	/// positions in both forms.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetBattleSpineEquip(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 6)
			{
				Spine.Unity.SkeletonAnimation arg0 = (Spine.Unity.SkeletonAnimation)ToLua.CheckObject<Spine.Unity.SkeletonAnimation>(L, 1);
				UnityEngine.TextAsset arg1 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
				UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
				// This takes a general Texture, where SetSpineEquip requires a Texture2D.
				UnityEngine.Texture arg3 = (UnityEngine.Texture)ToLua.CheckObject<UnityEngine.Texture>(L, 4);
				string arg4 = ToLua.CheckString(L, 5);
				string arg5 = ToLua.CheckString(L, 6);
				CustomUnityUtils.SetBattleSpineEquip(arg0, arg1, arg2, arg3, arg4, arg5);
				return 0;
			}
			else if (count == 7)
			{
				Spine.Unity.SkeletonAnimation arg0 = (Spine.Unity.SkeletonAnimation)ToLua.CheckObject<Spine.Unity.SkeletonAnimation>(L, 1);
				UnityEngine.TextAsset arg1 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 2);
				UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
				UnityEngine.Texture arg3 = (UnityEngine.Texture)ToLua.CheckObject<UnityEngine.Texture>(L, 4);
				string arg4 = ToLua.CheckString(L, 5);
				string arg5 = ToLua.CheckString(L, 6);
				float arg6 = (float)LuaDLL.luaL_checknumber(L, 7);
				CustomUnityUtils.SetBattleSpineEquip(arg0, arg1, arg2, arg3, arg4, arg5, arg6);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: CustomUnityUtils.SetBattleSpineEquip");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Material and a string.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CleanMaterialTexture(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Material arg0 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			CustomUnityUtils.CleanMaterialTexture(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes any UnityEngine.Object and forwards it to the helper.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Destroy(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
			CustomUnityUtils.Destroy(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Same argument check as Destroy, forwarded to the immediate variant.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DestroyImmediate(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Object arg0 = (UnityEngine.Object)ToLua.CheckObject<UnityEngine.Object>(L, 1);
			CustomUnityUtils.DestroyImmediate(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A path string in, AssetBundle out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadAssetBundleFromFile(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			string arg0 = ToLua.CheckString(L, 1);
			UnityEngine.AssetBundle o = CustomUnityUtils.LoadAssetBundleFromFile(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two Collider2D arguments in, one boolean out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int OverlapCollider(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Collider2D arg0 = (UnityEngine.Collider2D)ToLua.CheckObject<UnityEngine.Collider2D>(L, 1);
			UnityEngine.Collider2D arg1 = (UnityEngine.Collider2D)ToLua.CheckObject<UnityEngine.Collider2D>(L, 2);
			bool o = CustomUnityUtils.OverlapCollider(arg0, arg1);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A boolean and a float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetScaleMode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			float arg1 = (float)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.SetScaleMode(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A single boolean.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetFlipMode(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			CustomUnityUtils.SetFlipMode(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CleanTrailRenderer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			CustomUnityUtils.CleanTrailRenderer(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CleanObjectTrailRenderer(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			CustomUnityUtils.CleanObjectTrailRenderer(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Three results: the helper's boolean, then the two floats from the out parameters. The
	/// numbers are pushed whatever the boolean is.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WorldToUIPoint(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckObject<UnityEngine.Camera>(L, 1);
			UnityEngine.RectTransform arg1 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 2, typeof(UnityEngine.RectTransform));
			// The point is read with ToLua.ToVector3, not a Check call.
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 3);
			float arg3;
			float arg4;
			bool o = CustomUnityUtils.WorldToUIPoint(arg0, arg1, arg2, out arg3, out arg4);
			LuaDLL.lua_pushboolean(L, o);
			LuaDLL.lua_pushnumber(L, arg3);
			LuaDLL.lua_pushnumber(L, arg4);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Camera in, no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetBattleCamera(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckObject<UnityEngine.Camera>(L, 1);
			CustomUnityUtils.SetBattleCamera(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Like WorldToUIPoint without the Camera argument; it also pushes a boolean and two numbers.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int WorldToUIPointSingle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.RectTransform arg0 = (UnityEngine.RectTransform)ToLua.CheckObject(L, 1, typeof(UnityEngine.RectTransform));
			UnityEngine.Vector3 arg1 = ToLua.ToVector3(L, 2);
			float arg2;
			float arg3;
			bool o = CustomUnityUtils.WorldToUIPointSingle(arg0, arg1, out arg2, out arg3);
			LuaDLL.lua_pushboolean(L, o);
			LuaDLL.lua_pushnumber(L, arg2);
			LuaDLL.lua_pushnumber(L, arg3);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Camera, a Collider and a point in, and the same three results as WorldToUIPoint out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ColliderRaycast(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Camera arg0 = (UnityEngine.Camera)ToLua.CheckObject<UnityEngine.Camera>(L, 1);
			UnityEngine.Collider arg1 = (UnityEngine.Collider)ToLua.CheckObject<UnityEngine.Collider>(L, 2);
			UnityEngine.Vector3 arg2 = ToLua.ToVector3(L, 3);
			float arg3;
			float arg4;
			bool o = CustomUnityUtils.ColliderRaycast(arg0, arg1, arg2, out arg3, out arg4);
			LuaDLL.lua_pushboolean(L, o);
			LuaDLL.lua_pushnumber(L, arg3);
			LuaDLL.lua_pushnumber(L, arg4);
			return 3;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A boolean in, and the int result is pushed as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTotalMemory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			bool arg0 = LuaDLL.luaL_checkboolean(L, 1);
			int o = CustomUnityUtils.GetTotalMemory(arg0);
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Two numbers, each truncated to int.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InitQualitySettings(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.InitQualitySettings(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments; the int result is pushed as an integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAndroidExtHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			int o = CustomUnityUtils.GetAndroidExtHeight();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments; the int result is pushed as an integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetKeyBoardHeight(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			int o = CustomUnityUtils.GetKeyBoardHeight();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckObjectArray reads the second argument as a MeshFilter array.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InitRoadCell(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.MeshFilter[] arg1 = ToLua.CheckObjectArray<UnityEngine.MeshFilter>(L, 2);
			CustomUnityUtils.InitRoadCell(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Takes a Vector3 array, a jagged int array, a Material and an int, in that order. The
	/// resulting GameObject is pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CombineRoadMeshes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 4);
			UnityEngine.Vector3[] arg0 = ToLua.CheckStructArray<UnityEngine.Vector3>(L, 1);
			// Each element of the Lua array must itself convert to an int array.
			int[][] arg1 = ToLua.CheckObjectArray<int[]>(L, 2);
			UnityEngine.Material arg2 = (UnityEngine.Material)ToLua.CheckObject<UnityEngine.Material>(L, 3);
			int arg3 = (int)LuaDLL.luaL_checknumber(L, 4);
			UnityEngine.GameObject o = CustomUnityUtils.CombineRoadMeshes(arg0, arg1, arg2, arg3);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// GameObject in, no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int InitPreviewCell(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			CustomUnityUtils.InitPreviewCell(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// TextAsset in, VerticesAllAnimationAsset out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int LoadVerticesAnimation(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.TextAsset arg0 = (UnityEngine.TextAsset)ToLua.CheckObject<UnityEngine.TextAsset>(L, 1);
			VerticesAllAnimationAsset o = CustomUnityUtils.LoadVerticesAnimation(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Vector3 array and an int; the GameObject that is returned is pushed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CombinetPreviewMeshes(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.Vector3[] arg0 = ToLua.CheckStructArray<UnityEngine.Vector3>(L, 1);
			int arg1 = (int)LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.GameObject o = CustomUnityUtils.CombinetPreviewMeshes(arg0, arg1);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A Renderer, a property name string and a float.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateMaterialsFloat(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Renderer arg0 = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			float arg2 = (float)LuaDLL.luaL_checknumber(L, 3);
			CustomUnityUtils.UpdateMaterialsFloat(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The colour is read with ToLua.ToColor from index 3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateMaterialsColor(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Renderer arg0 = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.Color arg2 = ToLua.ToColor(L, 3);
			CustomUnityUtils.UpdateMaterialsColor(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The vector is read with ToLua.ToVector4 from index 3.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int UpdateMaterialsVector(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			UnityEngine.Renderer arg0 = (UnityEngine.Renderer)ToLua.CheckObject<UnityEngine.Renderer>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			UnityEngine.Vector4 arg2 = ToLua.ToVector4(L, 3);
			CustomUnityUtils.UpdateMaterialsVector(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// A GameObject and a MeshRenderer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSharedMaterials(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			UnityEngine.GameObject arg0 = ToLua.CheckGameObject(L, 1);
			UnityEngine.MeshRenderer arg1 = (UnityEngine.MeshRenderer)ToLua.CheckObject<UnityEngine.MeshRenderer>(L, 2);
			CustomUnityUtils.SetSharedMaterials(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// The string array result is pushed as one value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetSpineAnimationNames(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Spine.Unity.SkeletonAnimation arg0 = (Spine.Unity.SkeletonAnimation)ToLua.CheckObject<Spine.Unity.SkeletonAnimation>(L, 1);
			string[] o = CustomUnityUtils.GetSpineAnimationNames(arg0);
			ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Transform in, boolean out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int CheckChildrenAllHidden(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			UnityEngine.Transform arg0 = ToLua.CheckTransform(L, 1);
			bool o = CustomUnityUtils.CheckChildrenAllHidden(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// An int in, a string out.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Test(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 1);
			string o = CustomUnityUtils.Test(arg0);
			LuaDLL.lua_pushstring(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// CheckStringArray reads index 2 as a string array. A boolean follows it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSlotShow(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Spine.Skeleton arg0 = (Spine.Skeleton)ToLua.CheckObject<Spine.Skeleton>(L, 1);
			string[] arg1 = ToLua.CheckStringArray(L, 2);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			CustomUnityUtils.SetSlotShow(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Like SetSlotShow, but with one string in place of the array.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetSlotShowSingle(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 3);
			Spine.Skeleton arg0 = (Spine.Skeleton)ToLua.CheckObject<Spine.Skeleton>(L, 1);
			string arg1 = ToLua.CheckString(L, 2);
			bool arg2 = LuaDLL.luaL_checkboolean(L, 3);
			CustomUnityUtils.SetSlotShowSingle(arg0, arg1, arg2);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// No arguments and no result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int TestLuaToCS(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 0);
			CustomUnityUtils.TestLuaToCS();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the static int as a Lua integer.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Version(IntPtr L)
	{
		try
		{
			LuaDLL.lua_pushinteger(L, CustomUnityUtils.Version);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Version(IntPtr L)
	{
		try
		{
			// The new value is read from index 2, and index 1 is not read. A fractional number is
			// truncated, so 3.9 is stored as 3.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			CustomUnityUtils.Version = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
