/// <summary>
/// Exposes four static helpers of AnimationPlayableUtilities to Lua as a table of plain functions
/// rather than a class. Each function needs three arguments, reads an Animator from slot 1 and a
/// clip, input count or controller from slot 2, and calls the matching Unity helper. That helper
/// fills an out PlayableGraph, and the function returns two results: the created playable, then the
/// graph. Exceptions are caught and passed to toluaL_exception.
/// </summary>
public class UnityEngine_Playables_AnimationPlayableUtilitiesWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginStaticLibs and EndStaticLibs bracket a static library named
		// AnimationPlayableUtilities, so only functions are registered, with no constructor,
		// metamethods or fields.
		L.BeginStaticLibs("AnimationPlayableUtilities");
		L.RegFunction("PlayClip", PlayClip);
		L.RegFunction("PlayMixer", PlayMixer);
		L.RegFunction("PlayLayerMixer", PlayLayerMixer);
		L.RegFunction("PlayAnimatorController", PlayAnimatorController);
		L.EndStaticLibs();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayClip(System.IntPtr L)
	{
		try
		{
			// Three arguments are required even though only slots 1 and 2 are read; the third slot
			// is never touched, and the out graph comes back as a second result instead.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Animator arg0 = LuaInterface.ToLua.CheckAnimator(L, 1);
			UnityEngine.AnimationClip arg1 = (UnityEngine.AnimationClip)LuaInterface.ToLua.CheckObject(L, 2, typeof(UnityEngine.AnimationClip));
			UnityEngine.Playables.PlayableGraph arg2;
			// The out parameter receives the graph built by the helper; it is pushed after the
			// playable, so Lua gets them in that order.
			UnityEngine.Animations.AnimationClipPlayable o = UnityEngine.Playables.AnimationPlayableUtilities.PlayClip(arg0, arg1, out arg2);
			LuaInterface.ToLua.PushValue<UnityEngine.Animations.AnimationClipPlayable>(L, o);
			LuaInterface.ToLua.PushValue<UnityEngine.Playables.PlayableGraph>(L, arg2);
			// Two values were pushed, so 2 is returned and a Lua caller can write local playable,
			// graph = AnimationPlayableUtilities.PlayClip(animator, clip, nil).
			return 2;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayMixer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Animator arg0 = LuaInterface.ToLua.CheckAnimator(L, 1);
			// The input count is a Lua number cast to int, which truncates toward zero, so 2.9
			// becomes 2 and -1.5 becomes -1.
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Playables.PlayableGraph arg2;
			UnityEngine.Animations.AnimationMixerPlayable o = UnityEngine.Playables.AnimationPlayableUtilities.PlayMixer(arg0, arg1, out arg2);
			LuaInterface.ToLua.PushValue<UnityEngine.Animations.AnimationMixerPlayable>(L, o);
			LuaInterface.ToLua.PushValue<UnityEngine.Playables.PlayableGraph>(L, arg2);
			return 2;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayLayerMixer(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Animator arg0 = LuaInterface.ToLua.CheckAnimator(L, 1);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			UnityEngine.Playables.PlayableGraph arg2;
			UnityEngine.Animations.AnimationLayerMixerPlayable o = UnityEngine.Playables.AnimationPlayableUtilities.PlayLayerMixer(arg0, arg1, out arg2);
			LuaInterface.ToLua.PushValue<UnityEngine.Animations.AnimationLayerMixerPlayable>(L, o);
			LuaInterface.ToLua.PushValue<UnityEngine.Playables.PlayableGraph>(L, arg2);
			return 2;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	private static int PlayAnimatorController(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			UnityEngine.Animator arg0 = LuaInterface.ToLua.CheckAnimator(L, 1);
			// The generic CheckObject form checks slot 2 against RuntimeAnimatorController before
			// the cast.
			UnityEngine.RuntimeAnimatorController arg1 = (UnityEngine.RuntimeAnimatorController)LuaInterface.ToLua.CheckObject<UnityEngine.RuntimeAnimatorController>(L, 2);
			UnityEngine.Playables.PlayableGraph arg2;
			UnityEngine.Animations.AnimatorControllerPlayable o = UnityEngine.Playables.AnimationPlayableUtilities.PlayAnimatorController(arg0, arg1, out arg2);
			LuaInterface.ToLua.PushValue<UnityEngine.Animations.AnimatorControllerPlayable>(L, o);
			LuaInterface.ToLua.PushValue<UnityEngine.Playables.PlayableGraph>(L, arg2);
			return 2;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
