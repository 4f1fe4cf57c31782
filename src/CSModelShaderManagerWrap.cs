/*
 * Exposes CSModelShaderManager to Lua through ToLua. Register declares the type on a LuaState and
 * binds three kinds of entry: one ClearUp method, a __tostring hook, and forty-nine field names,
 * each tied to a static getter and setter callback. A Lua read or write of such a field calls the
 * matching callback with the stack handle. Per-object callbacks take the receiver from stack slot
 * 1 and, for writes, the new value from slot 2, touch the manager's member directly and return how
 * many values they pushed. Nothing is cached, so every read sees the member's current contents.
 */
using System;
using LuaInterface;

/// <summary>
/// Holds no state of its own: every member is static, either the registration entry point or a
/// callback the Lua runtime invokes, so the class works purely as a table of functions.
/// </summary>
public class CSModelShaderManagerWrap
{
	/// <summary>
	/// Call this with a LuaState before any script touches CSModelShaderManager. The calls are
	/// bracketed: BeginClass opens the type's entry, each RegFunction and RegVar adds one name to
	/// it, and EndClass closes it. A new binding belongs between the last RegVar and EndClass, with
	/// its callbacks defined below.
	/// </summary>
	public static void Register(LuaState L)
	{
		// The first argument is the C# type Lua will see; the second names System.Object as the
		// base type this registration extends.
		L.BeginClass(typeof(CSModelShaderManager), typeof(System.Object));
		// ClearUp is the only method bound; every other name here is a field pair.
		L.RegFunction("ClearUp", ClearUp);
		// __tostring is a Lua metamethod name, so tostring(obj) or print(obj) on a wrapped manager
		// runs ToLua.op_ToString rather than a callback in this class.
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Instance uses the same RegVar call as the per-object fields, but its callbacks read and
		// write the static member and never look at slot 1, so Lua reaches it as
		// CSModelShaderManager.Instance.
		L.RegVar("Instance", get_Instance, set_Instance);
		// Each RegVar from here on pairs a field name with a getter that returns one value and a
		// setter that returns none. For example, mgr.unitAlpahaShader lands in
		// get_unitAlpahaShader with mgr in slot 1, and mgr.unitAlpahaShader = s lands in
		// set_unitAlpahaShader with s in slot 2. The Lua name is the string exactly as spelled
		// here.
		L.RegVar("unitAlpahaShader", get_unitAlpahaShader, set_unitAlpahaShader);
		L.RegVar("unlitTextureShader", get_unlitTextureShader, set_unlitTextureShader);
		L.RegVar("role_shader", get_role_shader, set_role_shader);
		L.RegVar("unlitAlphe", get_unlitAlphe, set_unlitAlphe);
		L.RegVar("glowAlphaBlended", get_glowAlphaBlended, set_glowAlphaBlended);
		L.RegVar("ui_particle_clip", get_ui_particle_clip, set_ui_particle_clip);
		// shadow_default_vector is the single Vector4 member; it moves by value, unlike the
		// reference-typed members around it.
		L.RegVar("shadow_default_vector", get_shadow_default_vector, set_shadow_default_vector);
		// mat_block and uiMaskCommonMats are the two members whose setters validate with the
		// generic CheckObject and an explicit type instead of a type-specific Check helper.
		L.RegVar("mat_block", get_mat_block, set_mat_block);
		L.RegVar("SpineGraphicShader", get_SpineGraphicShader, set_SpineGraphicShader);
		L.RegVar("SpineSkeletonGraphicSilhouette", get_SpineSkeletonGraphicSilhouette, set_SpineSkeletonGraphicSilhouette);
		L.RegVar("lightMapStandradShader", get_lightMapStandradShader, set_lightMapStandradShader);
		L.RegVar("lightMapPlantShader", get_lightMapPlantShader, set_lightMapPlantShader);
		L.RegVar("lightMapMixShader", get_lightMapMixShader, set_lightMapMixShader);
		L.RegVar("wlNpcBaseShader", get_wlNpcBaseShader, set_wlNpcBaseShader);
		L.RegVar("wlNpcAlphaShader", get_wlNpcAlphaShader, set_wlNpcAlphaShader);
		L.RegVar("wlUnlitTransparentShader", get_wlUnlitTransparentShader, set_wlUnlitTransparentShader);
		L.RegVar("modelBaseShader", get_modelBaseShader, set_modelBaseShader);
		L.RegVar("modelBaseSimpleShader", get_modelBaseSimpleShader, set_modelBaseSimpleShader);
		L.RegVar("progressBarShader", get_progressBarShader, set_progressBarShader);
		L.RegVar("spineAdditiveAnimation", get_spineAdditiveAnimation, set_spineAdditiveAnimation);
		L.RegVar("spineBlendedAnimation", get_spineBlendedAnimation, set_spineBlendedAnimation);
		L.RegVar("x3waterShader", get_x3waterShader, set_x3waterShader);
		// texStone and commonDissolvoTex are the Texture-typed members; their setters validate
		// with CheckTexture and their getters use Push.
		L.RegVar("texStone", get_texStone, set_texStone);
		L.RegVar("colorTextureShader", get_colorTextureShader, set_colorTextureShader);
		L.RegVar("uiDissolveShader", get_uiDissolveShader, set_uiDissolveShader);
		// Material-typed members such as uiDissolveMat use CheckMaterial in their setters and the
		// plain Push overload in their getters, while Shader members use CheckShader and
		// PushSealed.
		L.RegVar("uiDissolveMat", get_uiDissolveMat, set_uiDissolveMat);
		L.RegVar("spineShader", get_spineShader, set_spineShader);
		L.RegVar("spriteShader", get_spriteShader, set_spriteShader);
		L.RegVar("spineVertShader", get_spineVertShader, set_spineVertShader);
		L.RegVar("spineMaskShader", get_spineMaskShader, set_spineMaskShader);
		L.RegVar("spineVertDissShader", get_spineVertDissShader, set_spineVertDissShader);
		L.RegVar("spineVertFogShader", get_spineVertFogShader, set_spineVertFogShader);
		L.RegVar("spineVertTransparentShader", get_spineVertTransparentShader, set_spineVertTransparentShader);
		L.RegVar("blitAlphaEffectShader", get_blitAlphaEffectShader, set_blitAlphaEffectShader);
		L.RegVar("spineOutLineShader", get_spineOutLineShader, set_spineOutLineShader);
		L.RegVar("shadowMat", get_shadowMat, set_shadowMat);
		L.RegVar("spriteCommonMat", get_spriteCommonMat, set_spriteCommonMat);
		L.RegVar("spriteCommonMatHit", get_spriteCommonMatHit, set_spriteCommonMatHit);
		L.RegVar("sceneSpriteCommonMat", get_sceneSpriteCommonMat, set_sceneSpriteCommonMat);
		L.RegVar("uiSpriteCommonMat", get_uiSpriteCommonMat, set_uiSpriteCommonMat);
		L.RegVar("commonDissolvoTex", get_commonDissolvoTex, set_commonDissolvoTex);
		L.RegVar("uiDefShader", get_uiDefShader, set_uiDefShader);
		L.RegVar("uiMaskShader", get_uiMaskShader, set_uiMaskShader);
		L.RegVar("SpineGraphicSceneShader", get_SpineGraphicSceneShader, set_SpineGraphicSceneShader);
		L.RegVar("uiSpineGraphicMatAdditive", get_uiSpineGraphicMatAdditive, set_uiSpineGraphicMatAdditive);
		L.RegVar("SpineSkeletonPMAAdditive", get_SpineSkeletonPMAAdditive, set_SpineSkeletonPMAAdditive);
		L.RegVar("uiSpineGraphicMat", get_uiSpineGraphicMat, set_uiSpineGraphicMat);
		// uiMaskCommonMats carries a whole Dictionary<int, Material>; Lua reads and replaces the
		// dictionary as one object through this pair.
		L.RegVar("uiMaskCommonMats", get_uiMaskCommonMats, set_uiMaskCommonMats);
		// Ends the block opened by BeginClass; it must stay after the last registration.
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the native Lua runtime call this static method through a LuaCSFunction
	/// delegate, and every callback in this class carries it. ClearUp forwards a Lua method call to
	/// the manager's own ClearUp. It is the only per-object callback that validates its receiver
	/// before use.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearUp(IntPtr L)
	{
		try
		{
			// Requires exactly one Lua argument, the manager itself, as a colon call mgr:ClearUp()
			// supplies. Extra arguments, or a dot call with no receiver, fail here before anything
			// is cleared.
			ToLua.CheckArgsCount(L, 1);
			// Unlike the field getters, which fetch slot 1 with ToObject and let a wrong receiver
			// surface later as a cast or null exception, CheckObject verifies that slot 1 holds a
			// CSModelShaderManager up front.
			CSModelShaderManager obj = (CSModelShaderManager)ToLua.CheckObject<CSModelShaderManager>(L, 1);
			obj.ClearUp();
			// ClearUp pushes nothing, so the Lua call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			// Turns any C# exception into a Lua error. This overload gets no receiver and no
			// nil-index text, because the receiver was already checked.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reads the static Instance without inspecting any stack slot, so there is no receiver that
	/// could be nil and the catch uses the shorter overload.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Instance(IntPtr L)
	{
		try
		{
			// Instance is fetched on each call, so an assignment through set_Instance or from C#
			// is seen by the next read.
			ToLua.PushObject(L, CSModelShaderManager.Instance);
			// Exactly one value was pushed, so one result is reported to Lua.
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Shared shape of every per-object getter that follows: fetch slot 1 without type checking,
	/// cast it, read the member, push it and report one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unitAlpahaShader(IntPtr L)
	{
		// o is declared outside the try so the catch can still hand the raw slot-1 object to the
		// error handler after a failure inside the block.
		object o = null;

		try
		{
			// ToObject does no type validation; a Lua nil in slot 1 yields null here, and the
			// fault only shows on the member access below.
			o = ToLua.ToObject(L, 1);
			// If slot 1 wraps some other C# type, this cast throws InvalidCastException, caught
			// below with o non-null; a null o casts without error.
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// With obj null, this access throws NullReferenceException, which is how reading
			// unitAlpahaShader through a nil manager ends up in the catch.
			UnityEngine.Shader ret = obj.unitAlpahaShader;
			// PushSealed is given the declared Shader type; all shader getters use it, while
			// Material, Texture and Vector4 values go through Push.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// The receiver and a field-specific message go to the handler together, and its return
			// becomes the callback's result; the text must name the same field as the RegVar
			// entry.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitAlpahaShader on a nil value");
		}
	}

	/// <summary>
	/// Same read path as get_unitAlpahaShader; only the member read and the message text differ.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unlitTextureShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.unlitTextureShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			// If the field is renamed, this text, the RegVar string and the member access must
			// change together, or errors will name a field Lua cannot see.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unlitTextureShader on a nil value");
		}
	}

	/// <summary>
	/// Example: local s = mgr.role_shader calls this with mgr in slot 1, pushes the Shader
	/// currently held by role_shader and returns 1, so s receives it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_role_shader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.role_shader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index role_shader on a nil value");
		}
	}

	/// <summary>
	/// The Lua field name is unlitAlphe exactly as registered; scripts must use that spelling to
	/// reach this getter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_unlitAlphe(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.unlitAlphe;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unlitAlphe on a nil value");
		}
	}

	/// <summary>
	/// Reads glowAlphaBlended at call time, so a value assigned from C# after registration is what
	/// Lua receives.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_glowAlphaBlended(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.glowAlphaBlended;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index glowAlphaBlended on a nil value");
		}
	}

	/// <summary>
	/// A call with anything other than a CSModelShaderManager in slot 1 fails at the cast, not at
	/// the member read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ui_particle_clip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.ui_particle_clip;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ui_particle_clip on a nil value");
		}
	}

	/// <summary>
	/// The only getter whose value is a struct; see the copy rule at the local assignment.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_shadow_default_vector(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// Assigning a Vector4 field to a local copies it, so the pushed value is built from a
			// snapshot. Changing its components in Lua leaves shadow_default_vector untouched
			// until the result is assigned back through set_shadow_default_vector.
			UnityEngine.Vector4 ret = obj.shadow_default_vector;
			// Vector4 goes through the plain Push overload, not PushSealed.
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadow_default_vector on a nil value");
		}
	}

	/// <summary>
	/// MaterialPropertyBlock is a class, so ret is the same reference the field holds, not a
	/// snapshot as in the Vector4 getter.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_mat_block(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// If mat_block is null, that null is passed to PushSealed as is; this getter does not
			// guard it.
			UnityEngine.MaterialPropertyBlock ret = obj.mat_block;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mat_block on a nil value");
		}
	}

	/// <summary>
	/// Same pattern as the other Shader getters; the returned shader is the one SpineGraphicShader
	/// references at the moment of the call.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SpineGraphicShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.SpineGraphicShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpineGraphicShader on a nil value");
		}
	}

	/// <summary>
	/// Reads SpineSkeletonGraphicSilhouette; a nil receiver is reported with that field named in
	/// the message.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SpineSkeletonGraphicSilhouette(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.SpineSkeletonGraphicSilhouette;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpineSkeletonGraphicSilhouette on a nil value");
		}
	}

	/// <summary>
	/// The Lua name keeps the spelling lightMapStandradShader used by both the RegVar entry and the
	/// member.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lightMapStandradShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.lightMapStandradShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapStandradShader on a nil value");
		}
	}

	/// <summary>
	/// lightMapPlantShader is read straight from the member with no fallback, so whatever C# last
	/// stored is what Lua sees.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lightMapPlantShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.lightMapPlantShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapPlantShader on a nil value");
		}
	}

	/// <summary>
	/// lightMapMixShader follows the same path; a failing cast and a nil receiver both end in the
	/// one catch.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_lightMapMixShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.lightMapMixShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapMixShader on a nil value");
		}
	}

	/// <summary>
	/// Reads wlNpcBaseShader; this getter and the next one differ only in the member they read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_wlNpcBaseShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.wlNpcBaseShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wlNpcBaseShader on a nil value");
		}
	}

	/// <summary>
	/// Reads wlNpcAlphaShader under the same rules as its neighbour.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_wlNpcAlphaShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.wlNpcAlphaShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wlNpcAlphaShader on a nil value");
		}
	}

	/// <summary>
	/// wlUnlitTransparentShader is pushed with PushSealed like every other Shader member.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_wlUnlitTransparentShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.wlUnlitTransparentShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wlUnlitTransparentShader on a nil value");
		}
	}

	/// <summary>
	/// Reads modelBaseShader; the getter never writes to the manager, so calling it repeatedly has
	/// no side effects on it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_modelBaseShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.modelBaseShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelBaseShader on a nil value");
		}
	}

	/// <summary>
	/// modelBaseSimpleShader uses the same receiver-then-member order; the receiver is resolved
	/// before the field is touched.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_modelBaseSimpleShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.modelBaseSimpleShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelBaseSimpleShader on a nil value");
		}
	}

	/// <summary>
	/// progressBarShader: one result pushed, one reported.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_progressBarShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.progressBarShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index progressBarShader on a nil value");
		}
	}

	/// <summary>
	/// spineAdditiveAnimation is Shader-typed despite the name, as the local's declared type shows.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineAdditiveAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineAdditiveAnimation;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineAdditiveAnimation on a nil value");
		}
	}

	/// <summary>
	/// spineBlendedAnimation is Shader-typed as well and follows the same pattern.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineBlendedAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineBlendedAnimation;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineBlendedAnimation on a nil value");
		}
	}

	/// <summary>
	/// x3waterShader is read and pushed unchanged.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_x3waterShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.x3waterShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index x3waterShader on a nil value");
		}
	}

	/// <summary>
	/// The first Texture getter; its value goes through Push rather than PushSealed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_texStone(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// The local is typed as Texture, so Push receives it as a Texture reference whatever
			// concrete texture the field holds.
			UnityEngine.Texture ret = obj.texStone;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index texStone on a nil value");
		}
	}

	/// <summary>
	/// colorTextureShader is a Shader member, so it uses PushSealed like the other shaders, not the
	/// Texture path of the getter above.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_colorTextureShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.colorTextureShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colorTextureShader on a nil value");
		}
	}

	/// <summary>
	/// uiDissolveShader pairs by name with uiDissolveMat below; the two are separate members and
	/// reading one never touches the other.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiDissolveShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.uiDissolveShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiDissolveShader on a nil value");
		}
	}

	/// <summary>
	/// The first Material getter; Material values go through Push.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiDissolveMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// ret refers to the material object the manager holds, so any change Lua makes through
			// that handle acts on that same object.
			UnityEngine.Material ret = obj.uiDissolveMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiDissolveMat on a nil value");
		}
	}

	/// <summary>
	/// spineShader: same Shader path, one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineShader on a nil value");
		}
	}

	/// <summary>
	/// spriteShader: same Shader path; a wrong receiver type fails at the cast.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spriteShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spriteShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteShader on a nil value");
		}
	}

	/// <summary>
	/// spineVertShader begins a run of Shader getters that differ only in the member they read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineVertShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineVertShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineVertShader on a nil value");
		}
	}

	/// <summary>
	/// spineMaskShader: same pattern; the message names spineMaskShader.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineMaskShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineMaskShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineMaskShader on a nil value");
		}
	}

	/// <summary>
	/// spineVertDissShader: same pattern.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineVertDissShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineVertDissShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineVertDissShader on a nil value");
		}
	}

	/// <summary>
	/// spineVertFogShader: same pattern.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineVertFogShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineVertFogShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineVertFogShader on a nil value");
		}
	}

	/// <summary>
	/// spineVertTransparentShader: same pattern, read at call time.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineVertTransparentShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineVertTransparentShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineVertTransparentShader on a nil value");
		}
	}

	/// <summary>
	/// blitAlphaEffectShader: same pattern; no validation of the stored shader itself.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_blitAlphaEffectShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.blitAlphaEffectShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blitAlphaEffectShader on a nil value");
		}
	}

	/// <summary>
	/// spineOutLineShader closes the run of Shader getters that began with spineVertShader.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spineOutLineShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.spineOutLineShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineOutLineShader on a nil value");
		}
	}

	/// <summary>
	/// shadowMat starts the group of Material getters, all using Push.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_shadowMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// Reading shadowMat does not create or copy a material; the field's current reference
			// is what goes to Lua.
			UnityEngine.Material ret = obj.shadowMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowMat on a nil value");
		}
	}

	/// <summary>
	/// spriteCommonMat is read like shadowMat.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spriteCommonMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material ret = obj.spriteCommonMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteCommonMat on a nil value");
		}
	}

	/// <summary>
	/// spriteCommonMatHit is a member of its own, with no link to spriteCommonMat in this code.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_spriteCommonMatHit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material ret = obj.spriteCommonMatHit;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteCommonMatHit on a nil value");
		}
	}

	/// <summary>
	/// sceneSpriteCommonMat: Material path, one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sceneSpriteCommonMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material ret = obj.sceneSpriteCommonMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sceneSpriteCommonMat on a nil value");
		}
	}

	/// <summary>
	/// uiSpriteCommonMat: Material path, one result.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiSpriteCommonMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material ret = obj.uiSpriteCommonMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiSpriteCommonMat on a nil value");
		}
	}

	/// <summary>
	/// The second Texture getter; commonDissolvoTex is pushed through Push like texStone.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_commonDissolvoTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Texture ret = obj.commonDissolvoTex;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index commonDissolvoTex on a nil value");
		}
	}

	/// <summary>
	/// uiDefShader returns to the Shader path with PushSealed.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiDefShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.uiDefShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiDefShader on a nil value");
		}
	}

	/// <summary>
	/// uiMaskShader is a single Shader member, apart from the uiMaskCommonMats dictionary read
	/// further down.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiMaskShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.uiMaskShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiMaskShader on a nil value");
		}
	}

	/// <summary>
	/// SpineGraphicSceneShader is its own member, not derived from SpineGraphicShader in this code.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SpineGraphicSceneShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.SpineGraphicSceneShader;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpineGraphicSceneShader on a nil value");
		}
	}

	/// <summary>
	/// uiSpineGraphicMatAdditive is Material-typed and pushed with Push.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiSpineGraphicMatAdditive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material ret = obj.uiSpineGraphicMatAdditive;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiSpineGraphicMatAdditive on a nil value");
		}
	}

	/// <summary>
	/// SpineSkeletonPMAAdditive is Shader-typed, so it uses PushSealed even though it sits between
	/// two Material getters.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SpineSkeletonPMAAdditive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader ret = obj.SpineSkeletonPMAAdditive;
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpineSkeletonPMAAdditive on a nil value");
		}
	}

	/// <summary>
	/// uiSpineGraphicMat: Material path, read at call time.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiSpineGraphicMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material ret = obj.uiSpineGraphicMat;
			ToLua.Push(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiSpineGraphicMat on a nil value");
		}
	}

	/// <summary>
	/// The last getter; it hands Lua the manager's dictionary object itself.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_uiMaskCommonMats(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// Dictionary is a class, so ret is the very dictionary the manager holds; entries Lua
			// adds or removes through it change the manager's contents.
			System.Collections.Generic.Dictionary<int,UnityEngine.Material> ret = obj.uiMaskCommonMats;
			// The whole dictionary goes through PushSealed as one object; its entries are not
			// converted into a Lua table here.
			ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiMaskCommonMats on a nil value");
		}
	}

	/// <summary>
	/// Setter for the static Instance. Slot 1, which holds whatever was indexed, is ignored; the
	/// new manager comes from slot 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Instance(IntPtr L)
	{
		try
		{
			// CheckObject verifies slot 2 holds a CSModelShaderManager, so a value of the wrong
			// type is rejected before Instance changes.
			CSModelShaderManager arg0 = (CSModelShaderManager)ToLua.CheckObject<CSModelShaderManager>(L, 2);
			// Replaces the static for all later reads, from Lua through get_Instance and from C#
			// alike.
			CSModelShaderManager.Instance = arg0;
			// Setters push nothing and report zero results.
			return 0;
		}
		catch (Exception e)
		{
			// No receiver is involved, so the short overload is used, as in get_Instance.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Shared shape of every per-object setter that follows: resolve the receiver from slot 1,
	/// validate the value in slot 2, then assign it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unitAlpahaShader(IntPtr L)
	{
		object o = null;

		try
		{
			// As in the getters, ToObject does no type check; a nil receiver leaves o null.
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// CheckShader runs before the assignment, so with both a nil receiver and a non-shader
			// value, the value check fails first and its error is the one raised.
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			// Only this line dereferences obj; with a nil receiver and a valid shader, the
			// NullReferenceException thrown here reaches the catch.
			obj.unitAlpahaShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// Setters reuse the getters' "attempt to index" message, so a failed write on a nil
			// receiver reads like a failed read.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unitAlpahaShader on a nil value");
		}
	}

	/// <summary>
	/// Example: mgr.unlitTextureShader = s calls this with mgr in slot 1 and s in slot 2, stores s
	/// and returns 0.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unlitTextureShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.unlitTextureShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unlitTextureShader on a nil value");
		}
	}

	/// <summary>
	/// role_shader: same write path; the old shader reference is simply overwritten.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_role_shader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.role_shader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index role_shader on a nil value");
		}
	}

	/// <summary>
	/// unlitAlphe: the write uses the same spelling as the read.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_unlitAlphe(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.unlitAlphe = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index unlitAlphe on a nil value");
		}
	}

	/// <summary>
	/// glowAlphaBlended: the new value is visible to the next get_glowAlphaBlended call.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_glowAlphaBlended(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.glowAlphaBlended = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index glowAlphaBlended on a nil value");
		}
	}

	/// <summary>
	/// ui_particle_clip: value validated with CheckShader before the store.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ui_particle_clip(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.ui_particle_clip = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index ui_particle_clip on a nil value");
		}
	}

	/// <summary>
	/// The only setter that converts its value with a To function instead of a Check function.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_shadow_default_vector(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// ToVector4 builds a new Vector4 from the Lua value in slot 2, and the assignment
			// below stores that struct into the field.
			UnityEngine.Vector4 arg0 = ToLua.ToVector4(L, 2);
			// Struct assignment copies arg0 into the field, so later edits to the Lua value do not
			// reach the manager without another assignment.
			obj.shadow_default_vector = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadow_default_vector on a nil value");
		}
	}

	/// <summary>
	/// Validates slot 2 with the generic CheckObject against MaterialPropertyBlock.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_mat_block(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// CheckObject returns object, hence the explicit cast; the type check has already
			// happened inside it.
			UnityEngine.MaterialPropertyBlock arg0 = (UnityEngine.MaterialPropertyBlock)ToLua.CheckObject(L, 2, typeof(UnityEngine.MaterialPropertyBlock));
			// Stores the reference itself, so the manager and Lua share one MaterialPropertyBlock
			// afterwards.
			obj.mat_block = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index mat_block on a nil value");
		}
	}

	/// <summary>
	/// SpineGraphicShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_SpineGraphicShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.SpineGraphicShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpineGraphicShader on a nil value");
		}
	}

	/// <summary>
	/// SpineSkeletonGraphicSilhouette: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_SpineSkeletonGraphicSilhouette(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.SpineSkeletonGraphicSilhouette = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpineSkeletonGraphicSilhouette on a nil value");
		}
	}

	/// <summary>
	/// lightMapStandradShader: the setter uses the same spelling as the getter and the RegVar
	/// entry.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lightMapStandradShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.lightMapStandradShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapStandradShader on a nil value");
		}
	}

	/// <summary>
	/// lightMapPlantShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lightMapPlantShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.lightMapPlantShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapPlantShader on a nil value");
		}
	}

	/// <summary>
	/// lightMapMixShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_lightMapMixShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.lightMapMixShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index lightMapMixShader on a nil value");
		}
	}

	/// <summary>
	/// wlNpcBaseShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_wlNpcBaseShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.wlNpcBaseShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wlNpcBaseShader on a nil value");
		}
	}

	/// <summary>
	/// wlNpcAlphaShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_wlNpcAlphaShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.wlNpcAlphaShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wlNpcAlphaShader on a nil value");
		}
	}

	/// <summary>
	/// wlUnlitTransparentShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_wlUnlitTransparentShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.wlUnlitTransparentShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index wlUnlitTransparentShader on a nil value");
		}
	}

	/// <summary>
	/// modelBaseShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_modelBaseShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.modelBaseShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelBaseShader on a nil value");
		}
	}

	/// <summary>
	/// modelBaseSimpleShader: standard shader write; no coupling to modelBaseShader.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_modelBaseSimpleShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.modelBaseSimpleShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index modelBaseSimpleShader on a nil value");
		}
	}

	/// <summary>
	/// progressBarShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_progressBarShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.progressBarShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index progressBarShader on a nil value");
		}
	}

	/// <summary>
	/// spineAdditiveAnimation takes a Shader, matching its getter's type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineAdditiveAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineAdditiveAnimation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineAdditiveAnimation on a nil value");
		}
	}

	/// <summary>
	/// spineBlendedAnimation takes a Shader, matching its getter's type.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineBlendedAnimation(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineBlendedAnimation = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineBlendedAnimation on a nil value");
		}
	}

	/// <summary>
	/// x3waterShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_x3waterShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.x3waterShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index x3waterShader on a nil value");
		}
	}

	/// <summary>
	/// Texture setter; CheckTexture validates slot 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_texStone(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// A value that is not a Texture fails here, before the receiver is dereferenced.
			UnityEngine.Texture arg0 = ToLua.CheckTexture(L, 2);
			obj.texStone = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index texStone on a nil value");
		}
	}

	/// <summary>
	/// colorTextureShader expects a Shader, not a Texture, despite sitting next to texStone.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_colorTextureShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.colorTextureShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index colorTextureShader on a nil value");
		}
	}

	/// <summary>
	/// uiDissolveShader: standard shader write; uiDissolveMat is unaffected.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiDissolveShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.uiDissolveShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiDissolveShader on a nil value");
		}
	}

	/// <summary>
	/// Material setter; CheckMaterial validates slot 2.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiDissolveMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			// Stores the reference, so Lua and the manager then point at the same Material object.
			obj.uiDissolveMat = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiDissolveMat on a nil value");
		}
	}

	/// <summary>
	/// spineShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineShader on a nil value");
		}
	}

	/// <summary>
	/// spriteShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spriteShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spriteShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteShader on a nil value");
		}
	}

	/// <summary>
	/// spineVertShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineVertShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineVertShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineVertShader on a nil value");
		}
	}

	/// <summary>
	/// spineMaskShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineMaskShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineMaskShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineMaskShader on a nil value");
		}
	}

	/// <summary>
	/// spineVertDissShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineVertDissShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineVertDissShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineVertDissShader on a nil value");
		}
	}

	/// <summary>
	/// spineVertFogShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineVertFogShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineVertFogShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineVertFogShader on a nil value");
		}
	}

	/// <summary>
	/// spineVertTransparentShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineVertTransparentShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineVertTransparentShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineVertTransparentShader on a nil value");
		}
	}

	/// <summary>
	/// blitAlphaEffectShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_blitAlphaEffectShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.blitAlphaEffectShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index blitAlphaEffectShader on a nil value");
		}
	}

	/// <summary>
	/// spineOutLineShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spineOutLineShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.spineOutLineShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spineOutLineShader on a nil value");
		}
	}

	/// <summary>
	/// shadowMat: Material write through CheckMaterial.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_shadowMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.shadowMat = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index shadowMat on a nil value");
		}
	}

	/// <summary>
	/// spriteCommonMat: Material write; spriteCommonMatHit is a separate member and keeps its
	/// value.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spriteCommonMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.spriteCommonMat = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteCommonMat on a nil value");
		}
	}

	/// <summary>
	/// spriteCommonMatHit: Material write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_spriteCommonMatHit(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.spriteCommonMatHit = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index spriteCommonMatHit on a nil value");
		}
	}

	/// <summary>
	/// sceneSpriteCommonMat: Material write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_sceneSpriteCommonMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.sceneSpriteCommonMat = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index sceneSpriteCommonMat on a nil value");
		}
	}

	/// <summary>
	/// uiSpriteCommonMat: Material write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiSpriteCommonMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.uiSpriteCommonMat = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiSpriteCommonMat on a nil value");
		}
	}

	/// <summary>
	/// The second Texture setter, validated with CheckTexture like texStone.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_commonDissolvoTex(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Texture arg0 = ToLua.CheckTexture(L, 2);
			obj.commonDissolvoTex = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index commonDissolvoTex on a nil value");
		}
	}

	/// <summary>
	/// uiDefShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiDefShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.uiDefShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiDefShader on a nil value");
		}
	}

	/// <summary>
	/// uiMaskShader: standard shader write; the uiMaskCommonMats dictionary is not touched.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiMaskShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.uiMaskShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiMaskShader on a nil value");
		}
	}

	/// <summary>
	/// SpineGraphicSceneShader: standard shader write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_SpineGraphicSceneShader(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.SpineGraphicSceneShader = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpineGraphicSceneShader on a nil value");
		}
	}

	/// <summary>
	/// uiSpineGraphicMatAdditive: Material write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiSpineGraphicMatAdditive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.uiSpineGraphicMatAdditive = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiSpineGraphicMatAdditive on a nil value");
		}
	}

	/// <summary>
	/// SpineSkeletonPMAAdditive takes a Shader, unlike the Material setters on either side of it.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_SpineSkeletonPMAAdditive(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Shader arg0 = ToLua.CheckShader(L, 2);
			obj.SpineSkeletonPMAAdditive = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index SpineSkeletonPMAAdditive on a nil value");
		}
	}

	/// <summary>
	/// uiSpineGraphicMat: Material write.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiSpineGraphicMat(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			UnityEngine.Material arg0 = ToLua.CheckMaterial(L, 2);
			obj.uiSpineGraphicMat = arg0;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiSpineGraphicMat on a nil value");
		}
	}

	/// <summary>
	/// Replaces the manager's whole dictionary with the one supplied from Lua.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_uiMaskCommonMats(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			CSModelShaderManager obj = (CSModelShaderManager)o;
			// Validated with the generic CheckObject against the exact Dictionary<int, Material>
			// type and then cast.
			System.Collections.Generic.Dictionary<int,UnityEngine.Material> arg0 = (System.Collections.Generic.Dictionary<int,UnityEngine.Material>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<int,UnityEngine.Material>));
			// Assigns the reference rather than merging entries, so the previous dictionary is no
			// longer reachable through uiMaskCommonMats, while Lua and the manager now share the
			// new one.
			obj.uiMaskCommonMats = arg0;
			return 0;
		}
		catch (Exception e)
		{
			// The last callback; its message names uiMaskCommonMats, matching the final RegVar
			// entry.
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index uiMaskCommonMats on a nil value");
		}
	}
}
