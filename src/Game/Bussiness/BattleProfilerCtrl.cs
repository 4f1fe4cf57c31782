/*
 * Turns off costly rendering on the battle entity camera for profiling. It clears the colour and
 * depth texture options, post-processing, MSAA, HDR, occlusion culling and the scene lightmaps,
 * then applies scale mode and flip mode. ResetData clears notPlayHitEffect, and OnInitialize runs
 * the empty OnLuaReload.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
namespace Game.Bussiness
{

    public class BattleProfilerCtrl : Controller
    {
        public bool notPlayHitEffect = false;

        public BattleProfilerCtrl(Facade facade) : base(facade)
        {

        }

        public override void ResetData()
        {
            notPlayHitEffect = false;
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public void SetProfiler()
        {
            var cameraData = BattleDefine.entityCamera.GetUniversalAdditionalCameraData();
            cameraData.requiresColorOption = CameraOverrideOption.Off;
            cameraData.requiresDepthOption = CameraOverrideOption.Off;
            CustomUnityUtils.SetAliasing(null, 0);
            cameraData.renderPostProcessing = false;
            BattleDefine.entityCamera.allowMSAA = false;
            BattleDefine.entityCamera.allowHDR = false;
            // The scale comes from GetFinalScale, which returns 1f, so editing that method changes
            // the value handed to SetScaleMode.
            CustomUnityUtils.SetScaleMode(true, GetFinalScale());
            Facade.GetCtrl<SettingCtrl>().IsHighFPS();
            BattleDefine.entityCamera.useOcclusionCulling = false;
            // 关闭烘培贴图
            LightmapSettings.lightmaps = null;
            CustomUnityUtils.SetFlipMode(BattleDefine.isUIOverturn);
        }

        public float GetFinalScale()
        {
            return 1f;
        }



        public void SetLight()
        {
        }

        public bool IsShadow()
        {
            return true;
        }

        public override void OnLuaReload()
        {
        }
    }
}
