/*
 * Sets up, positions and masks the battle's orthographic cameras. GetScreenOrthographicSize
 * derives a camera size from Define.SCREEN_WIDTH and SCREEN_HEIGHT, and GetEntityCameraZ,
 * GetPvpMapTop and the cached no-wide-screen ratios all build on that size. The entity and
 * mini-map cameras held in BattleDefine are mostly handled as a pair: InitStack and
 * SetAllOrthographicSize configure both, InitEntityCameraTrans and CheckCameraZ place both, and
 * SwitchCameraMask picks layers for both along with the UI camera. The battle enter and exit
 * effects are restarted by toggling their GameObjects off and on.
 */
using UnityEngine;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class CameraUtils
    {
        // 打底镜头偏移
        static bool isSetOffset;
        static float cameraOffset;

        /// <summary>
        /// Filled once by the static constructor from GameContext; GetUICamera and the mask methods
        /// read this field, so reassigning it redirects all of them.
        /// </summary>
        public static Camera UICamera;
        public static float ScaleL = 0f;

        /// <summary>
        /// A negative value means not yet computed; GetNoWideScreenRadio fills it on first call and
        /// returns the cached value afterwards, so later screen size changes are not picked up.
        /// </summary>
        public static float NoWideScreenRadio = -1f;                   //关卡通用放缩比率 世界开始坐标 / 世界结束坐标
        public static float NoWideScreenCooperateRadio = -1f;          //合作关卡放缩比率 世界开始坐标 / 世界结束坐标

        /// <summary>
        /// Runs once, before the first use of any CameraUtils member, so UICamera holds whatever
        /// GameContext's UICamera is at that moment.
        /// </summary>
        static CameraUtils()
        {
            UICamera = GameContext.GetInstance().UICamera;
        }

        /// <summary>
        /// Both battle cameras get the same orthographic clip planes so they cover the same depth
        /// range; both must already exist in BattleDefine.
        /// </summary>
        public static void InitStack(float near, float far)
        {
            BattleDefine.entityCamera.orthographic = true;
            BattleDefine.entityCamera.nearClipPlane = near;
            BattleDefine.entityCamera.farClipPlane = far;
            
            BattleDefine.miniMapCamera.orthographic = true;
            BattleDefine.miniMapCamera.nearClipPlane = near;
            BattleDefine.miniMapCamera.farClipPlane = far;
        }

        /// <summary>
        /// Keeps the mini-map camera's view size equal to the entity camera's.
        /// </summary>
        public static void SetAllOrthographicSize(float value)
        {
            BattleDefine.entityCamera.orthographicSize = value;
            BattleDefine.miniMapCamera.orthographicSize = value;
        }

        /// <summary>
        /// Scales a base size of 11.5 by how much narrower the screen's width/height ratio is than
        /// 720/1280; screens at that ratio or wider keep 11.5 because of the Mathf.Max clamp.
        /// Example: a wide-screen 720x1600 gives ratio 0.45, a = 0.5625 / 0.45 = 1.25, size 14.375.
        /// </summary>
        public static float GetScreenOrthographicSize()
        {
            float tempBack = 720f;
            float tempF = 1280;
            float screenWidth = Define.SCREEN_WIDTH;
            // Outside wide-screen mode, and not in hero skill preview, the width is rescaled by
            // SCREEN_HEIGHT/1600; for 720x1280 that gives 576, ratio 0.45, and again size 14.375.
            if (!BaseUtils.IsWideScreen() && !BattleDefine.isHeroSkillPreview)
            {
                screenWidth = Define.SCREEN_WIDTH * (Define.SCREEN_HEIGHT / 1600f);
            }

            float a = tempBack / tempF / (screenWidth / Define.SCREEN_HEIGHT);
            return Mathf.Max(11.5f, a * 11.5f);
        }

        //关卡通用放缩比率 世界开始坐标 / 世界结束坐标
        public static float GetNoWideScreenRadio(bool isCooperate = false)
        {
            // Both branches apply the non-wide-screen width rescale whatever IsWideScreen returns,
            // and store the result in the matching static field so it is computed only once.
            // Example at 720x1280: size 14.375, so the normal ratio is 14.375 / 14.375 = 1 and the
            // cooperate ratio is 17.735 / (14.375 + 3.36) = 1.
            if (isCooperate)
            {
                if (NoWideScreenCooperateRadio < 0)
                {
                    float tempBack = 720f / 1280;
                    float screenWidth = Define.SCREEN_WIDTH * (Define.SCREEN_HEIGHT / 1600f);
                    float a = tempBack / (screenWidth / Define.SCREEN_HEIGHT);
                    float orthographicCameraSize = Mathf.Max(11.5f, a * 11.5f);
                    NoWideScreenCooperateRadio = 17.735f / (orthographicCameraSize + 8 - 4.64f);
                }
                return NoWideScreenCooperateRadio;
            }
            else
            {
                if (NoWideScreenRadio < 0)
                {
                    float tempBack = 720f / 1280;
                    float screenWidth = Define.SCREEN_WIDTH * (Define.SCREEN_HEIGHT / 1600f);
                    float a = tempBack / (screenWidth / Define.SCREEN_HEIGHT);
                    float orthographicCameraSize = Mathf.Max(11.5f, a * 11.5f);
                    NoWideScreenRadio = 14.375f / orthographicCameraSize;
                }
                return NoWideScreenRadio;
            }
        }

        /// <summary>
        /// Subtracts the current orthographic size from 67.965 and adds 1.08 when
        /// KvData.supportNotch is set; for size 11.5 that is 56.465, or 57.545 with notch support.
        /// </summary>
        public static float GetPvpMapTop()
        {
            float notchCorrection = KvData.supportNotch ? 1.08f : 0f;
            return 67.965f - GetScreenOrthographicSize() + notchCorrection;
        }

        /// <summary>
        /// The main camera renders no layers (mask 0) and has HDR, MSAA and occlusion culling off;
        /// Euler (90,0,0) points it straight down the -Y axis from (0, 23.5, 33.1), the same pose
        /// InitEntityCameraTrans gives the battle cameras.
        /// </summary>
        public static void InitMainCameraTrans()
        {
            var camera = GameContext.GetInstance().MainCamera;
            camera.useOcclusionCulling = false;
            camera.cullingMask = 0;
            camera.allowHDR = false;
            camera.allowMSAA = false;

            GameContext.GetInstance().MainCamera.transform.SetLocalEulerAngles(90f, 0f, 0f);
            GameContext.GetInstance().MainCamera.transform.SetLocalPosition(0f, 23.5f, 33.1f);
        }

        public static void InitEntityCameraTrans()
        {
            // Unity's implicit bool test also treats destroyed cameras as missing; when the entity
            // camera is absent the mini-map camera is left unpositioned too.
            if (!BattleDefine.entityCamera) return;
            BattleDefine.entityCamera.transform.SetLocalEulerAngles(90f, 0f, 0f);
            BattleDefine.entityCamera.transform.SetLocalPosition(0f, 23.5f, 33.1f);

            if (!BattleDefine.miniMapCamera) return;
            BattleDefine.miniMapCamera.transform.SetLocalEulerAngles(90f, 0f, 0f);
            BattleDefine.miniMapCamera.transform.SetLocalPosition(0f, 23.5f, 33.1f);
        }

        /// <summary>
        /// Sets the entity camera's Z from GetEntityCameraZ for the current layout: mirrored maps
        /// reflect it about 73.3 and turn the view 180 degrees, cooperate battles pull it back by
        /// 7.3. Example with Z 35.8: mirror gives 37.5, cooperate gives 28.5, otherwise 35.8. Needs
        /// both BattleDefine cameras and, when not mirrored, a BattleProxy reachable through
        /// Facade.
        /// </summary>
        public static void CheckCameraZ(bool isMirror)
        {
            if (isMirror)
            {
                // 对镜图逻辑中设置的相机z轴
                float num = GetEntityCameraZ();
                num = 73.3f - num;
                BattleDefine.entityCamera.transform.SetLocalPosition(0f, 23.5f, num);
                BattleDefine.entityCamera.transform.SetLocalEulerAngles(90f, 180f, 0f);
            }
            else if (Facade.GetProxy<BattleProxy>().battleType == BattleDefine.BattleType.cooperate)
            {
                BattleDefine.entityCamera.transform.SetLocalPosition(0f, 23.5f, GetEntityCameraZ() - 7.3f);
                BattleDefine.entityCamera.transform.SetLocalEulerAngles(90f, 0f, 0f);
            }
            else
            {
                BattleDefine.entityCamera.transform.SetLocalPosition(0f, 23.5f, GetEntityCameraZ());
                BattleDefine.entityCamera.transform.SetLocalEulerAngles(90f, 0f, 0f);
            }

            // The mini-map camera always takes the unmirrored, unshifted Z, and its rotation is
            // not touched here.
            BattleDefine.miniMapCamera.transform.SetLocalPosition(0f, 23.5f, GetEntityCameraZ());
        }

        /// <summary>
        /// Places the fly-text root at worldY, corrected for how its lossy Y scale has drifted from
        /// the first scale recorded. Example: recorded 1.0, current 1.2, worldY 10 gives shift 10 ×
        /// 0.2 × 0.5 = 1 and y = 9.
        /// </summary>
        public static void SetFlyTextOffsetY(float worldY)
        {
            var scale = BattleDefine.FlyTextMgrTransform.lossyScale;
            var camera_store_info = GameContext.GetInstance().MainCamera.transform.GetComponent<CameraStoreInfo>();
            // f2 == 0 marks the baseline as unset, so the first call records the current scale and
            // leaves y equal to worldY; the main camera must carry a CameraStoreInfo component.
            if (camera_store_info.f2 == 0)
            {
                camera_store_info.f2 = scale.y;
            }

            var temp = worldY * (scale.y - camera_store_info.f2) * 0.5f;
            var num = worldY - temp;

            Vector3 tempPos = BattleDefine.FlyTextMgrTransform.position;
            tempPos.y = num;

            BattleDefine.FlyTextMgrTransform.position = tempPos;
        }
     
        //获取 EntityCamera Z值
        public static float GetEntityCameraZ()
        {
            // Adds a base that differs between wide and non-wide screens to the orthographic size;
            // a non-wide size of 14.375 gives Z 35.8, a wide size of 11.5 gives 33.1018.
            if (!BaseUtils.IsWideScreen())
            {
                return 21.425f + GetScreenOrthographicSize();
            }
            else
            {
                return 21.6018f + GetScreenOrthographicSize();
            }
        }
        
        //清理相机遮罩
        public static void ClearCameraMask(bool isClearColor = false)
        {
            // A zero mask makes the entity camera render no layers until DefCameraMask or
            // SwitchCameraMask sets one again.
            BattleDefine.entityCamera.cullingMask = 0;
            // With isClearColor the camera also stops clearing and keeps whatever its target
            // already holds; DefCameraMask and SwitchCameraMask restore SolidColor.
            if (isClearColor)
            {
                BattleDefine.entityCamera.clearFlags = CameraClearFlags.Nothing; //不清理背景
            }
        }

        //默认相机遮罩
        public static void DefCameraMask()
        {
            // Each KvData.Layer index becomes one bit; << binds tighter than |, so the terms
            // combine into a single mask. The entity camera gets custom layers 1 to 8 and the UI
            // camera only the ui layer.
            BattleDefine.entityCamera.cullingMask =
                    1 << KvData.Layer.customLayer1 |
                    1 << KvData.Layer.customLayer6 |
                    1 << KvData.Layer.customLayer2 |
                    1 << KvData.Layer.customLayer3 |
                    1 << KvData.Layer.customLayer4 |
                    1 << KvData.Layer.customLayer5 |
                    1 << KvData.Layer.customLayer7 | //传送门遮罩
                    1 << KvData.Layer.customLayer8;
            BattleDefine.entityCamera.clearFlags = CameraClearFlags.SolidColor;//恢复纯色背景
            TopEffectRenderFeature.Instance.SetAlphaEffect(false);
            UICamera.cullingMask = 1 << KvData.Layer.ui;
        }

        //对战遮罩
        public static void SwitchCameraMask(int groupIndex)
        {
            // In versus mode the entity camera draws custom layers 1 to 12, while the mini-map
            // camera's layers depend on groupIndex.
            BattleDefine.entityCamera.cullingMask =
                1 << KvData.Layer.customLayer1 |
                1 << KvData.Layer.customLayer6 |
                1 << KvData.Layer.customLayer2 |
                1 << KvData.Layer.customLayer3 |
                1 << KvData.Layer.customLayer4 |
                1 << KvData.Layer.customLayer5 |
                1 << KvData.Layer.customLayer7 | //传送门遮罩
                1 << KvData.Layer.customLayer8 |
                1 << KvData.Layer.customLayer9 |
                1 << KvData.Layer.customLayer10 |
                1 << KvData.Layer.customLayer11 |
                1 << KvData.Layer.customLayer12;

            // Group 1 sees layer 1 plus 10 to 12, group 2 sees layers 1 to 8; any other groupIndex
            // leaves the mini-map camera's previous mask in place.
            if (groupIndex == 1)
            {
                BattleDefine.miniMapCamera.cullingMask = 1 << KvData.Layer.customLayer1 | 
                                                         1 << KvData.Layer.customLayer10 |
                                                         1 << KvData.Layer.customLayer11 |
                                                         1 << KvData.Layer.customLayer12;
            }
            else if (groupIndex == 2)
            {
                BattleDefine.miniMapCamera.cullingMask = 1 << KvData.Layer.customLayer1 |
                                                         1 << KvData.Layer.customLayer6 |
                                                         1 << KvData.Layer.customLayer2 |
                                                         1 << KvData.Layer.customLayer3 |
                                                         1 << KvData.Layer.customLayer4 |
                                                         1 << KvData.Layer.customLayer5 |
                                                         1 << KvData.Layer.customLayer7 | //传送门遮罩
                                                         1 << KvData.Layer.customLayer8;
            }
            BattleDefine.entityCamera.clearFlags = CameraClearFlags.SolidColor;//恢复纯色背景
            TopEffectRenderFeature.Instance.SetAlphaEffect(false);
            UICamera.cullingMask = 1 << KvData.Layer.ui;
        }
        
        public static void AlphaEffectCameraMask()
        {
        }

        public static Camera GetUICamera()
        {
            return UICamera;
        }

        /// <summary>
        /// Flags for a Canvas's additionalShaderChannels, so UI vertices pass extra UV sets,
        /// normals and tangents to shaders.
        /// </summary>
        public static AdditionalCanvasShaderChannels GetAdditionalChannels()
        {
            return
                AdditionalCanvasShaderChannels.TexCoord1 |
                AdditionalCanvasShaderChannels.TexCoord2 |
                AdditionalCanvasShaderChannels.TexCoord3 |
                AdditionalCanvasShaderChannels.Normal |
                AdditionalCanvasShaderChannels.Tangent;
        }

        /// <summary>
        /// Leaves only one of the two scene effects active: the enter effect is restarted and the
        /// exit effect hidden; ShowEffectSceneOut does the reverse.
        /// </summary>
        public static void ShowEffectSceneIn()
        {     
            if (BattleDefine.battleInEffect != null)
            {
                BattleDefine.battleInEffect.SetActive(false); // 让特效能从头开始播放
                BattleDefine.battleInEffect.SetActive(true);
            }
            // Missing effects are skipped, so either method works when only one effect is loaded.
            if (BattleDefine.battleOutEffect != null)
            {
                BattleDefine.battleOutEffect.SetActive(false);
            }
        }

        public static void ShowEffectSceneOut()
        {       
            if (BattleDefine.battleOutEffect != null)
            {
                BattleDefine.battleOutEffect.SetActive(false);
                BattleDefine.battleOutEffect.SetActive(true);
            }
            if (BattleDefine.battleInEffect != null)
            {
                BattleDefine.battleInEffect.SetActive(false);
            }
        }
    }
}
