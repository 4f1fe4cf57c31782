using LuaInterface;

/// <summary>
/// Registers every wrap class in the build into Lua, each under the modules of its namespace, so that
/// scripts reach them as UnityEngine.GameObject, Game.Logic.GameContext and so on.
/// </summary>
public static class LuaBinder
{
	public static void Bind(LuaState L)
	{
		L.BeginModule(null);
			CSBattleDefineWrap.Register(L);
			GcloudVoiceComponentWrap.Register(L);
			TWrap.Register(L);
			VerticesAllAnimationAssetWrap.Register(L);
			VerticesAnimationAssetWrap.Register(L);
			L.BeginModule("DG");
				L.BeginModule("Tweening");
					DG_Tweening_AxisConstraintWrap.Register(L);
					L.BeginModule("Core");
						DG_Tweening_Core_DOTweenComponentWrap.Register(L);
					L.EndModule();
				L.EndModule();
			L.EndModule();
			L.BeginModule("Spine");
				Spine_SkeletonWrap.Register(L);
			L.EndModule();
			L.BeginModule("UnityEngine");
				UnityEngine_AnisotropicFilteringWrap.Register(L);
				UnityEngine_HideFlagsWrap.Register(L);
				UnityEngine_ParticleSystemRenderSpaceWrap.Register(L);
				UnityEngine_ParticleSystemScalingModeWrap.Register(L);
				UnityEngine_ParticleSystemShapeMultiModeValueWrap.Register(L);
				UnityEngine_ParticleSystemShapeTypeWrap.Register(L);
				UnityEngine_ParticleSystemSimulationSpaceWrap.Register(L);
				UnityEngine_ParticleSystemSortModeWrap.Register(L);
				UnityEngine_SleepTimeoutWrap.Register(L);
				UnityEngine_SpaceWrap.Register(L);
				L.BeginModule("EventSystems");
					UnityEngine_EventSystems_EventTriggerTypeWrap.Register(L);
					L.BeginModule("PointerEventData");
						UnityEngine_EventSystems_PointerEventData_FramePressStateWrap.Register(L);
						UnityEngine_EventSystems_PointerEventData_InputButtonWrap.Register(L);
					L.EndModule();
				L.EndModule();
			L.EndModule();
			L.BeginModule("gcloud_voice");
				gcloud_voice_GCloudVoideManagerWrap.Register(L);
			L.EndModule();
		L.EndModule();
	}
}
