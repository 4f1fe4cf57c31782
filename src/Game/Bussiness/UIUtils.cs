/*
 * Static helpers for uGUI layout: they anchor RectTransforms, fit backgrounds and panels to the
 * screen, grey and fade widgets, clip and order UI effects, build tweens and create effect and
 * Spine loaders. Backgrounds go from AddBigbg to SetBigbg. With the adapt setting on, SetBigbg
 * uses a fixed design height ratio. Otherwise it uses AdapterScreen and CalcAdapterScreenFactor,
 * which work from the live screen aspect. The static state is a cache of atlas directory paths,
 * used by SetSpriteSameAtlas, and the shared node UIDefine.calcPosNode, which GetLocalPos borrows
 * and then returns to its original parent.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using Game.Asset;
using static Game.Bussiness.UIDefine;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    /// <summary>
    /// All members are static, so the class is used as a namespace of helpers and holds no
    /// per-instance state.
    /// </summary>
    public class UIUtils
    {
        /// <summary>
        /// Child must carry a RectTransform. After this call it covers the whole parent rect with
        /// zero margins, whatever its prefab size was.
        /// </summary>
        public static void AddUIChild(GameObject parentObj, GameObject childObj)
        {
            Transform trans = childObj.transform;
            // Passing false keeps the local values rather than the world pose, so the resets below
            // are measured against the new parent.
            trans.SetParent(parentObj.transform, false);
            trans.localScale = Vector3.one;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            RectTransform rect = childObj.GetComponent<RectTransform>();
            rect.anchorMax = Vector2.one;
            rect.anchorMin = Vector2.zero;
            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.zero;
            rect.localPosition = Vector3.zero;
            childObj.SetActive(true);
            // A child carrying its own Canvas has pixel snapping turned off.
            Canvas canvasParent = childObj.GetComponent<Canvas>();
            if (canvasParent != null)
            {
                canvasParent.pixelPerfect = false;
            }
        }
        private static TimerAction hideAnimationTimer = null;

        /// <summary>
        /// 添加背景
        /// </summary>
        /// <param name="parentTransform"></param>
        /// <param name="childObj"></param>
        /// <param name="isAdapter">是否适配背景</param>
        /// <param name="scale">放缩基础系数</param>
        /// <param name="onlyHeight">是否只放高</param>
        public static void AddBigbg(Transform parentTransform, GameObject childObj, bool isAdapter, float scale = 1,bool onlyHeight = false)
        {
            // false keeps local values rather than world pose, so the scale SetBigbg applies next
            // is relative to the new parent.
            Transform trans = childObj.transform;
            trans.SetParent(parentTransform, false);
            SetBigbg(trans, isAdapter, scale,onlyHeight);
        }
        
        /// <summary>
        /// 设置背景
        /// </summary>
        /// <param name="childTransform"></param>
        /// <param name="isAdapter"></param>
        /// <param name="scale"></param>
        /// <param name="onlyHeight">是否只放高</param>
        public static void SetBigbg(Transform childTransform, bool isAdapter, float scale = 1,bool onlyHeight = false)
        {
            // The cast yields null for a plain Transform, and SetMiddleCenter would then throw, so
            // backgrounds must be UI objects.
            RectTransform rect = childTransform as RectTransform;
            // Centring first puts anchors and pivot in the middle of the parent, so the scale set
            // below grows the background evenly from the centre.
            SetMiddleCenter(rect);
            // With the adapt setting on, the scale comes from design constants instead of the live
            // screen aspect, and the method returns before AdapterScreen is reached.
            if (Facade.GetCtrl<SettingCtrl>().IsAdaptSettingOn())
            {
                //全面屏开启之后需要修改背景适配的缩放大小
                if (isAdapter)
                {
                    // Only adapting backgrounds get the ADAPTER_HEIGHT / HEIGHT ratio. A
                    // non-adapting one still receives the caller's scale here, unlike the
                    // setting-off branch, which resets it to one.
                    scale = scale * Define.ADAPTER_HEIGHT / Define.HEIGHT;
                }
                if (onlyHeight)
                {
                    // onlyHeight stretches just the vertical axis and leaves width and depth at 1.
                    childTransform.localScale = new Vector3(1,scale,1);
                }
                else
                {
                    childTransform.localScale = new Vector3(scale, scale, scale);
                }
                return;
            }
            // Setting off: adapting backgrounds are sized from the real screen aspect. Others are
            // reset to unit scale, and the scale argument is ignored.
            if (isAdapter)
            {
                UIUtils.AdapterScreen(childTransform,scale,onlyHeight);
            }
            else
            {
                childTransform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// 添加面板(全屏)
        /// </summary>
        /// <param name="parentTransform"></param>
        /// <param name="childTrans"></param>
        public static void AddPanel(Transform parentTransform, Transform childTrans)
        {
            // false keeps the panel's local values, so the resets below are against the new
            // parent.
            childTrans.SetParent(parentTransform, false);
            childTrans.localRotation = Quaternion.identity;
            childTrans.localScale = Vector3.one;
            childTrans.localPosition = Vector3.zero;
            RectTransform rect = childTrans.GetComponent<RectTransform>();
            // Anchors spanning the parent plus zero offsets make the panel's rect equal to the
            // parent's rect.
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.one;
            rect.offsetMin = Vector2.zero;
            rect.offsetMax = Vector2.zero;
        }
        
        /// <summary>
        /// 添加面板(非全屏)
        /// </summary>
        /// <param name="parentTransform"></param>
        /// <param name="childTrans"></param>
        public static void AddPanelEx(Transform parentTransform, Transform childTrans)
        {
            childTrans.SetParent(parentTransform, false);
            childTrans.localRotation = Quaternion.identity;
            childTrans.localScale = Vector3.one;
            childTrans.localPosition = Vector3.zero;
            RectTransform rect = childTrans.GetComponent<RectTransform>();
            // Unlike AddPanel, anchors and pivot collapse to the parent's centre and sizeDelta is
            // left alone, so the panel keeps its authored size, centred on the parent.
            rect.anchorMin = new Vector2(0.5f,0.5f );
            rect.anchorMax = new Vector2(0.5f,0.5f );
            rect.pivot = new Vector2(0.5f,0.5f);
        }

        /// <summary>
        /// 设置pivot
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void SetPivot(RectTransform rect, float x, float y)
        {
            // Changes the pivot without moving the rect. The pivot point moves by size times the
            // pivot change, so anchoredPosition shifts by the same amount. Example: size
            // (200,100), pivot (0.5,0.5) to (0,0), anchoredPosition (10,10) becomes (10-100,
            // 10-50) = (-90,-40). sizeDelta equals the rect size only when anchorMin equals
            // anchorMax, so anchors should be collapsed to a point first.
            Vector2 size = rect.sizeDelta;
            Vector2 vector2 = rect.pivot;
            rect.pivot = new Vector2(x, y);
            Vector2 anpos = rect.anchoredPosition;
            float posX = anpos.x + size.x * (x - vector2.x);
            float posY = anpos.y + size.y * (y - vector2.y);
            rect.anchoredPosition = new Vector2(posX, posY);
        }

        /// <summary>
        /// Anchor and pivot at the parent's centre with zero anchoredPosition: the rect sits
        /// centred on its parent at its current size.
        /// </summary>
        public static void SetMiddleCenter(RectTransform rect)
        {
            rect.anchorMin = new Vector2(0.5f, 0.5f);
            rect.anchorMax = new Vector2(0.5f, 0.5f);
            rect.pivot = new Vector2(0.5f, 0.5f);
            rect.anchoredPosition = Vector2.zero;
        }

        /// <summary>
        /// Centres horizontally only. Vertical anchors, pivot y and anchored y are kept.
        /// </summary>
        public static void SetCenter(RectTransform rect)
        {
            rect.anchorMin = new Vector2(0.5f, rect.anchorMin.y);
            rect.anchorMax = new Vector2(0.5f, rect.anchorMax.y);
            rect.pivot = new Vector2(0.5f, rect.pivot.y);
            rect.anchoredPosition = new Vector2(0, rect.anchoredPosition.y);
        }

        public static void SetUpperCenter(RectTransform rect)
        {
            // The pivot matches the anchor at the top-edge centre, so the rect's top edge lies on
            // the parent's top edge, centred horizontally. SetLowerCenter mirrors this at the
            // bottom edge.
            rect.anchorMin = new Vector2(0.5f, 1f);
            rect.anchorMax = new Vector2(0.5f, 1f);
            rect.pivot = new Vector2(0.5f, 1f);
            rect.anchoredPosition = Vector2.zero;
        }

        public static void SetLowerCenter(RectTransform rect)
        {
            rect.anchorMin = new Vector2(0.5f, 0f);
            rect.anchorMax = new Vector2(0.5f, 0f);
            rect.pivot = new Vector2(0.5f, 0f);
            rect.anchoredPosition = Vector2.zero;
        }

        public static void SetLeft(RectTransform rect)
        {
            // The anchor is at the middle of the left edge, but the pivot is the rect's top-left.
            // With zero anchoredPosition the rect's top-left corner sits at that midpoint, and the
            // rect extends right and down.
            rect.anchorMin = new Vector2(0f, 0.5f);
            rect.anchorMax = new Vector2(0f, 0.5f);
            rect.pivot = new Vector2(0, 1f);
            rect.anchoredPosition = Vector2.zero;
        }

        public static void SetRight(RectTransform rect)
        {
            // The anchor is the middle of the right edge, with the pivot at the rect's top-left.
            // The rect's top-left corner sits on that midpoint, so the rect extends right of the
            // parent and downward.
            rect.anchorMin = new Vector2(1f, 0.5f);
            rect.anchorMax = new Vector2(1f, 0.5f);
            rect.pivot = new Vector2(0f, 1);
            rect.anchoredPosition = Vector2.zero;
        }

        public static void SetUpperLeft(RectTransform rect)
        {
            // In each corner variant the anchor and pivot share one corner, so zero
            // anchoredPosition puts the rect flush in that corner of the parent.
            rect.anchorMin = new Vector2(0f, 1f);
            rect.anchorMax = new Vector2(0f, 1f);
            rect.pivot = new Vector2(0f, 1f);
            rect.anchoredPosition = Vector2.zero;
        }

        public static void SetUpperRigth(RectTransform rect)
        {
            rect.anchorMin = Vector2.one;
            rect.anchorMax = Vector2.one;
            rect.pivot = Vector2.one;
            rect.anchoredPosition = Vector2.zero;
        }

        public static void SetLowerLeft(RectTransform rect)
        {
            rect.anchorMin = Vector2.zero;
            rect.anchorMax = Vector2.zero;
            rect.pivot = Vector2.zero;
            rect.anchoredPosition = Vector2.zero;
        }

        public static void SetLowerRigth(RectTransform rect)
        {
            rect.anchorMin = new Vector2(1, 0);
            rect.anchorMax = new Vector2(1, 0);
            rect.pivot = new Vector2(1, 0);
            rect.anchoredPosition = Vector2.zero;
        }

        public static void SetPos(RectTransform rect, float x, float y)
        {
            rect.anchoredPosition = new Vector2(x, y);
        }

        public static void SetScale(RectTransform rect, float x, float y, float z = 1)
        {
            rect.transform.localScale = new Vector3(x, y, z);
        }

        public static void SetSizeDelta(RectTransform rect, float x, float y)
        {
            rect.sizeDelta = new Vector2(x, y);
        }

        public static void SetOffsetMin(RectTransform rect, float x, float y)
        {
            // offsetMin is the lower-left corner's offset from its anchors, and offsetMax the
            // upper-right's. With stretched anchors they act as margins.
            rect.offsetMin = new Vector2(x, y);
        }

        public static void SetOffsetMax(RectTransform rect, float x, float y)
        {
            rect.offsetMax = new Vector2(x, y);
        }

        public static void SetAlpha(Image img, float value)
        {
            // Returns early when BaseUtils.IsNull reports the image as null. Otherwise only alpha
            // changes, and rgb is copied from the current colour.
            if (BaseUtils.IsNull(img)) return;
            img.color = new Color(img.color.r, img.color.g, img.color.b, value);
        }

        /// <summary>
        /// 全屏方式缩放,假设铺满手机屏幕效果为1,依照这个效果放大缩放值为x
        /// </summary>
        /// <param name="scale"></param>
        /// <param name="onlyHeight">只自适应高度</param>
        public static void AdapterScreen(Transform transform, float scale, bool onlyHeight = false)
        {
            // The returned factor already includes scale, so scale multiplies the aspect-derived
            // value.
            var adapterFactor = CalcAdapterScreenFactor(scale);
            
            if (onlyHeight)
            {
                // Only the vertical axis follows the factor here. x and z stay 1.
                CustomUnityUtils.SetLocalScale(transform, 1, adapterFactor, 1);
            }
            else
            {
                CustomUnityUtils.SetLocalScale(transform, adapterFactor, adapterFactor, adapterFactor);
            }
        }

        /// <summary>
        /// 计算自适应座位ui尺寸背景参数
        /// </summary>
        /// <param name="scale"></param>
        /// <returns></returns>
        public static float CalcAdapterScreenFactor(float scale = 1f)
        {
            // Reference width-to-height ratio that the live screen ratio is compared against.
            float minWidth = 0.5625f;
            float factor = 1.0f;
            // Multiplying by 1.0f forces float division. Integer division would truncate 1080/1920
            // to 0.
            var currentRadio = Screen.width * 1.0f / Screen.height;
            // The larger ratio is divided by the smaller, so the factor is never below 1.
            // Examples: 1080x2400 gives ratio 0.45 and factor 0.5625/0.45 = 1.25. 1920x1080 gives
            // 1.778/0.5625 ≈ 3.16. A screen whose ratio equals 0.5625 gives exactly 1.
            if (minWidth > currentRadio)
            {
                factor = minWidth / currentRadio;
            }
            else
            {
                factor = currentRadio / minWidth;
            }
            
            return scale * factor;
        }
        
        /// <summary>
        /// 变灰
        /// </summary>
        /// <param name="parentTransform"></param>
        public static void GreyAll(Transform parentTransform)
        {
            // Without the includeInactive flag, GetComponentsInChildren returns the parent's own
            // components plus those of active descendants. Objects inactive at call time keep
            // their earlier grey state when shown later.
            Image[] images = parentTransform.GetComponentsInChildren<Image>();

            foreach (Image image in images)
            {
                image.grey = true;
            }
            // Text gets the same grey flag; other Graphic types under the parent are not touched.
            Text[] texts = parentTransform.GetComponentsInChildren<Text>();

            foreach (Text text in texts)
            {
                text.grey = true;
            }
        }
        
        /// <summary>
        /// 取消变灰
        /// </summary>
        /// <param name="parentTransform"></param>
        public static void NotGreyAll(Transform parentTransform)
        {
            // Exact inverse of GreyAll, with the same limit: inactive descendants are skipped.
            Image[] images = parentTransform.GetComponentsInChildren<Image>();

            foreach (Image image in images)
            {
                image.grey = false;
            }
            Text[] texts = parentTransform.GetComponentsInChildren<Text>();

            foreach (Text text in texts)
            {
                text.grey = false;
            }
        }

        /// <summary>
        /// 设置中心
        /// </summary>
        /// <param name="transform"></param>
        public static void MakeCenter(Transform transform)
        {
            // Unlike SetMiddleCenter, anchoredPosition and sizeDelta are kept, so moving anchors
            // and pivot this way can shift the rect on screen.
            RectTransform aniRectTransform = transform.GetComponent<RectTransform>();
            aniRectTransform.anchorMax = new Vector2(0.5f, 0.5f);
            aniRectTransform.anchorMin = new Vector2(0.5f, 0.5f);
            aniRectTransform.pivot = new Vector2(0.5f, 0.5f);
        }
        
        /// <summary>
        /// 同步目标ui框位置到世界（如特效，特效anchor一定是中心的才行）
        /// </summary>
        /// <param name="srcTransform">源transform</param>
        /// <param name="targetRectTransform">目标区域的</param>
        /// <param name="offsetPosition">计算目标区域的时候多加上一个偏移，基于targetRectTransform的偏移</param>
        public static void SyncPosition(Transform srcTransform, RectTransform targetRectTransform, Vector3 offsetPosition)
        {
            Vector3[] corners = new Vector3[] { Vector3.zero, Vector3.zero, Vector3.zero, Vector3.zero };
            corners = BaseUtils.GetWorldCorners(targetRectTransform);
            Vector2 centerVec = new Vector2(0.5f, 0.5f); // 统一使用center作为中心
            // The weights (1 - 0.5) and 0.5 take the midpoint between corners[1] and corners[3].
            // Another centerVec would pick another point on the line between those two corners.
            float posX = corners[1].x * (1 - centerVec.x) + corners[3].x * centerVec.x;
            float posY = corners[1].y * (1 - centerVec.y) + corners[3].y * centerVec.y;
            // World z is forced to 0 whatever depth the source had.
            srcTransform.position = new Vector3(posX, posY, 0);
            
            Vector3 offsetVec = new Vector3(offsetPosition.x, offsetPosition.y, 0);
            // The offset is applied in local space after world placement, so it is measured in the
            // parent's local units, and its z component is dropped.
            srcTransform.localPosition += offsetVec;
        }

        /// <summary>
        /// 设置某个widget特效遮罩
        /// </summary>
        /// <param name="parentTransform"></param>
        /// <param name="effectTransform"></param>
        public static void SetEffectMask(Transform parentTransform, Transform effectTransform)
        {
            // parentTransform must be a RectTransform. Corners 1 and 3 give the bounds handed to
            // the clip shader as _MinX/_MinY/_MaxX/_MaxY, in world units.
            Vector3[] worldCorners = BaseUtils.GetWorldCorners(parentTransform as RectTransform);
            float minX = worldCorners[1].x;
            float minY = worldCorners[1].y;
            float maxX = worldCorners[3].x;
            float maxY = worldCorners[3].y;
            
            //设置所有粒子特效的shader，UVRoll_add的特效不改
            var pRenders = effectTransform.GetComponentsInChildren<ParticleSystemRenderer>();
            foreach (var pRender in pRenders)
            {
                // Reading Renderer.material gives the renderer its own material instance. Shader
                // and clip values therefore change per renderer and do not alter shared material
                // assets.
                var useMat = pRender.GetComponent<Renderer>().material;
                // Particles using this one shader name are left unclipped.
                if (useMat.shader.name != "XianXia/UVRoll_add")
                {
                    //将所有shader修改成ui的shader
                    useMat.shader = CSModelShaderManager.Instance.ui_particle_clip;
                    
                    useMat.SetFloat("_MinX",minX);
                    useMat.SetFloat("_MinY",minY);
                    useMat.SetFloat("_MaxX",maxX);
                    useMat.SetFloat("_MaxY",maxY);
                }
            }

            //设置所有网格特效的shader
            var meshedRenders = effectTransform.GetComponentsInChildren<MeshRenderer>();
            // Mesh renderers get the clip shader unconditionally, with no shader-name exception.
            foreach (var meshedRender in meshedRenders)
            {
                var useMat = meshedRender.GetComponent<Renderer>().material;
                //将所有shader修改成ui的shader
                useMat.shader = CSModelShaderManager.Instance.ui_particle_clip;
                
                useMat.SetFloat("_MinX",minX);
                useMat.SetFloat("_MinY",minY);
                useMat.SetFloat("_MaxX",maxX);
                useMat.SetFloat("_MaxY",maxY);
            }
        }

        /// <summary>
        /// 设置特效的层级信息
        /// </summary>
        /// <param name="effectObj"></param>
        /// <param name="sortingOrder"></param>
        public static void SetEffectSortingOrder(GameObject effectObj, int sortingOrder = 1)
        {
            // true includes inactive renderers, so parts hidden now also receive the order. Every
            // renderer gets the same absolute value, which flattens any authored layering between
            // them.
            Renderer[] renders = effectObj.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer render in renders)
            {
                
                render.sortingOrder = sortingOrder;
            }
        }

        /// <summary>
        /// 增加特效的层级信息
        /// </summary>
        /// <param name="effectObj"></param>
        /// <param name="sortingOrder"></param>
        public static void AddEffectSortingOrder(GameObject effectObj, int sortingOrder = 1)
        {
            // Adds to each renderer's own order, which keeps their relative layering. Example:
            // orders 0 and 2 with sortingOrder 10 become 10 and 12. Calling twice gives 20 and 22.
            Renderer[] renders = effectObj.GetComponentsInChildren<Renderer>(true);
            for (int i = 0; i < renders.Length; i++)
            {
                var render = renders[i];
                render.sortingOrder = sortingOrder + render.sortingOrder;
            }
        }

        #region 带动画按钮相关
/// <summary>
        /// 设置带动画按钮状态
        /// </summary>
        /// <param name="buttonTransform"></param>
        /// <param name="interactFlag">false为暂时无法进入</param>
        /// <param name="transition">为true是单纯变灰,false则还有相应动画</param>
        public static void InteractButton(Transform buttonTransform, bool interactFlag, bool transition = false)
        {
            buttonTransform.GetComponent<Button>().interactable = interactFlag;
            // Only direct children are visited. The button's own Image and deeper descendants keep
            // their colour. Enabled sets alpha 1, disabled sets 0.5, and rgb is kept.
            for (int i = 0; i < buttonTransform.childCount; i++)
            {
                Image tmpImage = buttonTransform.GetChild(i).GetComponent<Image>();
                if (tmpImage)
                {
                    Color color = tmpImage.color;
                    if (interactFlag)
                    {
                        tmpImage.color = new Color(color.r, color.g, color.b, 1);
                    }
                    else
                    {
                        tmpImage.color = new Color(color.r, color.g, color.b, 0.5f);
                    }
                }
            }

            TransitionButton tmpTransBtn = buttonTransform.GetComponent<TransitionButton>();
            
            // When enabling, scaleSetting ends up equal to transition. When disabling, it is left
            // as it was.
            if (interactFlag && tmpTransBtn != null)
            {
                tmpTransBtn.scaleSetting = true;
            }
            
            if (interactFlag && tmpTransBtn != null)
            {
                if (transition)
                {
                    tmpTransBtn.scaleSetting = true;
                }
                else
                {
                    tmpTransBtn.scaleSetting = false;
                }
            }
        }
        #endregion
        
        /// <summary>
        /// 构造耳钟动画
        /// </summary>
        public static CSRepeatTween CreateClockPointerAnimation(Transform pointerTrans)
        {
            // Resetting the angle makes every run start from 0 degrees, so the absolute targets
            // below always produce the same swing.
            CustomUnityUtils.SetLocalEulerAngles(pointerTrans, 0, 0, 0);
            var rotationTween0 = new CSRotationZTween(pointerTrans, -90, 1);
            rotationTween0.SetEase(LeanTweenType.easeInCubic);
            var delayTween0 = new CSDelayTween(0.5f);
            var rotationTween1 = new CSRotationZTween(pointerTrans, 180, 1);
            rotationTween1.SetEase(LeanTweenType.easeInCubic);
            var delayTween1 = new CSDelayTween(0.5f);
            var rotationTween2 = new CSRotationZTween(pointerTrans, 90, 1);
            rotationTween2.SetEase(LeanTweenType.easeInCubic);
            var delayTween2 = new CSDelayTween(0.5f);
            var rotationTween3 = new CSRotationZTween(pointerTrans, 0, 1);
            rotationTween3.SetEase(LeanTweenType.easeInCubic);
            var delayTween3 = new CSDelayTween(0.5f);
            // One pass: four eased 1-second turns to z = -90, 180, 90 and 0, each followed by a
            // 0.5-second pause, 6 seconds in all. The pass is wrapped in CSRepeatTween with count
            // argument 1.
            var rotationTween = new CSSequenceTween(rotationTween0,
                delayTween0, rotationTween1, delayTween1, rotationTween2, delayTween2, rotationTween3, delayTween3);
            return new CSRepeatTween(rotationTween, 1);
        }
        
        #region 适配处理
        /// <summary>
        /// 适配异形屏幕
        /// </summary>
        /// <param name="rectTransform"></param>
        public static void AdapterAnomalousScreen(BaseView view, RectTransform transform)
        {
            //开启了不适配安全操作区
            if (Facade.GetCtrl<SettingCtrl>().IsAdaptSettingOn())
            {
                //顶部大小设为限制大小
                if (view.adaptMode == AdaptMode.limit)
                {
                    // Anchors collapse to the centre before SetPivot, so its sizeDelta-based shift
                    // matches the real size. The rect is then fixed to WIDTH by ADAPTER_HEIGHT
                    // design units.
                    CustomUnityUtils.SetAnchorMinAndMax(transform, 0.5F, 0.5F, 0.5F, 0.5F);
                    UIUtils.SetPivot(transform, 0.5f, 0.5f);
                    CustomUnityUtils.SetSizeDelta(transform, Define.WIDTH, Define.ADAPTER_HEIGHT);
                }
            }
            else    //未开启，安全操作区最大
            {
                if (view.adaptMode == AdaptMode.limit)
                {
                    // Limit views stretch their anchors over the whole parent. Views in other
                    // adapt modes are left untouched in both branches.
                    CustomUnityUtils.SetAnchorMinAndMax(transform, 0f, 0f, 1f, 1f);
                }
            }
        }
        
        /// <summary>
        /// 设置x轴镜头，使其保持之前y轴镜头不变的情况，改变x轴镜头
        /// </summary>
        /// <param name="transform"></param>
        public static void SetAnchoredPositionX(RectTransform transform, float targetX)
        {
            // GetComponent on a RectTransform returns that same component. Only x changes, and y
            // is read back from the current position.
            var y = transform.GetComponent<RectTransform>().anchoredPosition.y;
            CustomUnityUtils.SetAnchoredPosition(transform, targetX, y);
        }
        
        /// <summary>
        /// 设置y轴镜头，使其保持之前x轴镜头不变的情况，改变y轴镜头
        /// </summary>
        /// <param name="transform"></param>
        public static void SetAnchoredPositionY(RectTransform transform, float targetY)
        {
            // Mirror of SetAnchoredPositionX: x is read back and only y changes.
            var x = transform.GetComponent<RectTransform>().anchoredPosition.x;
            CustomUnityUtils.SetAnchoredPosition(transform, x, targetY);
        }

        /// <summary>
        /// 计算相对于目的地面板的位置
        /// </summary>
        /// <param name="toTrans"></param>
        /// <param name="fromTrans"></param>
        /// <returns></returns>
        public static Vector2 GetLocalPos(Transform toTrans,Transform fromTrans)
        {
            // Borrows the shared UIDefine.calcPosNode. It is parented to fromTrans and given zero
            // anchoredPosition so it sits on fromTrans's anchor point. Reparenting to toTrans with
            // the default worldPositionStays keeps that world point, so anchoredPosition now
            // expresses it in toTrans space. The result is read in terms of the node's own anchors
            // and pivot.
            var oriParent = UIDefine.calcPosNode.parent;
            UIDefine.calcPosNode.SetParent(fromTrans);
            CustomUnityUtils.SetAnchoredPosition(UIDefine.calcPosNode, 0, 0);
            UIDefine.calcPosNode.SetParent(toTrans);
            var result = UIDefine.calcPosNode.anchoredPosition;
            // Restores the node's original parent so later calls and its owner find it where it
            // was.
            UIDefine.calcPosNode.SetParent(oriParent);
            return result;
        }
        #endregion

        #region 合图
        /// <summary>
        /// Maps atlas key to directory path. Entries are only added on success and never removed.
        /// </summary>
        private static Dictionary<string, string> atlasPaths = new Dictionary<string, string>();

        /// <summary>
        /// 获取图集所在目录路径
        /// </summary>
        /// <param name="atlasKey"></param>
        /// <param name="spriteKey"></param>
        /// <returns></returns>
        private static string getPhysicalPath(string atlasKey, string spriteKey)
        {
            string cachedPath;
            // The first spriteKey seen for an atlas decides the cached path. Later calls with that
            // atlasKey return it whatever spriteKey they pass.
            if (atlasPaths.TryGetValue(atlasKey, out cachedPath))
            {
                return cachedPath;
            }

            // Substring(0, index + 6) keeps the text before the marker plus its first six
            // characters. For example "ui/a/folderSprite/x" becomes "ui/a/folder".
            int index = spriteKey.IndexOf("folderSprite");
            string physicalPath = null;
            if (index > -1)
            {
                physicalPath = spriteKey.Substring(0, index + 6);
            }
            else
            {
                // No marker: returns null without caching, so later calls search again.
                return null;
            }

            // TryGetValue above ruled out an existing key, so Add cannot hit a duplicate.
            atlasPaths.Add(atlasKey, physicalPath);
            return atlasPaths[atlasKey];
        }
        
        /// <summary>
        /// 设置图片
        /// </summary>
        /// <param name="image"></param>
        /// <param name="name"></param>
        /// <param name="nativeSize"></param>
        public static void SetSpriteSameAtlas(Image image, string name, bool nativeSize)
        {
            // The image's own per-name store is checked first. A miss loads from the atlas
            // directory and stores the result with SetMultipleSprite, so the next call with this
            // name takes this branch.
            var sprite = image.GetMultipleSprite(name);
            //多图片只能从可寻址资源里面读，其他方式读取需要强制打包
            if (sprite != null) 
            {
                image.sprite = sprite;
            }
            else
            {
                var materialKey = image.materialKey;
                
                // Without a material key there is no atlas to search. The image keeps its current
                // sprite, and nativeSize is skipped.
                if (string.IsNullOrEmpty(materialKey))
                {
                    return;
                }

                string physicalPath = getPhysicalPath(materialKey, image.spriteKey);

                if (materialKey == null)
                {
                    return;
                }

                // Loads the sub-asset called name from the atlas directory. The explicit cast
                // throws if the object found is not a Sprite.
                Sprite subSprite =
                    (Sprite)AssetManager.GetSubObjectByPhysicalPath(physicalPath, name);
                
                // Nothing found leaves the current sprite, caches nothing and skips native sizing.
                if (subSprite == null)
                {
                    return;
                }

                image.sprite = subSprite;
                //缓存
                image.SetMultipleSprite(name, subSprite);
            }

            //是否还原原图尺寸
            if (nativeSize)
            {
                // Only reached after a sprite has been assigned. Every early return skips the
                // resize.
                image.SetNativeSize();
            }
        }
        #endregion
        
        #region 特效加载
        /// <summary>
        /// 普通的创建UI特效的方式，不带有延迟加载等逻辑
        /// </summary>
        /// <param name="param"></param>
        public static UIEffectLoader CreateEffectLoader(CreateUIEffectLoaderParam param)
        {
            // The handler captures these locals rather than param, so later reassignments of param
            // fields are not seen by it.
            var sortingOrder = param.sortingOrder;
            var position = param.position;
            var eulerAngles = param.eulerAngles;
            var active = param.active;
            var maskType = param.maskType;
            var callback = param.callback;
            Action<GameObject> loadedHandle = (obj) =>
            {
                // Post-processing and the caller's callback run only for a non-null loaded object.
                // A failed load never calls back.
                if (BaseUtils.IsUnityNull(obj) == false)
                {
                    if (sortingOrder != 0)
                    {
                        // Added to the existing orders rather than replacing them. 0 leaves the
                        // authored orders unchanged.
                        AddEffectSortingOrder(obj, sortingOrder);
                    }

                    if (maskType != effectMaskingType.None)
                    {
                        // The mask enum is passed to CustomUnityUtils as its int value. None skips
                        // masking.
                        CustomUnityUtils.SetEffectMasking(obj, (int)maskType);
                    }
                    
                    callback?.Invoke(obj);
                }
            };
            // Parent, scale, position and rotation go to the loader itself. Sorting, masking and
            // the callback are applied by loadedHandle after loading.
            var loader = new UIEffectLoader(new UIEffectLoaderSetting
            {
                effectId = param.effectId,
                callback = loadedHandle,
                parent = param.parent,
                scale = param.scale,
                position = position,
                eulerAngles = eulerAngles,
            });
            
            //先激活，再加载
            loader.SetActive(active);
            loader.Load();

            return loader;
        }
        #endregion

        #region 富文本设置框明细
        /// <summary>
        /// 设置文本内容适配背景
        /// </summary>
        public static void SetTextAdaptBg(RectTransform bgRect,Vector2 bgSize, Text text, LuaDirection direction, Vector2 minVec)
        {
            // Resets the background to the base size, so repeated calls start from bgSize rather
            // than stacking earlier adjustments.
            CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x, bgSize.y);
            Action<float,float> SetTextAdaptBgInner = (w, h) =>
            {
                // In All mode, an axis whose minimum is 0 is ignored. Otherwise the background
                // changes by the difference between text size and minimum, up or down. Example:
                // bgSize (300,100), minVec (0,40): text 70 high gives height 130, text 20 high
                // gives 80.
                if (direction == LuaDirection.All)
                {
                    if (minVec.y != 0f && h > minVec.y)
                    {
                        float deltY = h - minVec.y;
                        CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x, bgSize.y + deltY);
                    }
                    else if (minVec.y != 0f && h < minVec.y)
                    {
                        float deltY = minVec.y - h;
                        CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x, bgSize.y - deltY);
                    }
                    
                    if (minVec.x != 0f && w > minVec.x)
                    {
                        //超出的宽度
                        float deltX = w - minVec.x;
                        CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x + deltX, bgSize.y);
                    }
                    else if (minVec.x != 0f && w < minVec.x)
                    {
                        float deltX = minVec.x - w;
                        CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x - deltX, bgSize.y);
                    }
                }
                
                // Bottom only grows the height, and only when the text is taller than the minimum.
                if (direction == LuaDirection.Bottom && h > minVec.y)
                {
                    //超出的高度
                    float delt = h - minVec.y;
                    CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x, bgSize.y + delt);
                }
                // Top acts only when the text is shorter than the minimum, and delt is then
                // negative, so the background shrinks: minimum 40 and text 30 give bgSize.y - 10.
                if (direction == LuaDirection.Top && h < minVec.y)
                {
                    //超出的高度
                    float delt = h - minVec.y;
                    CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x, bgSize.y + delt);
                }
                // Left only grows the width, and only when the text is wider than the minimum.
                if (direction == LuaDirection.Left && w > minVec.x)
                {
                    //超出的宽度
                    float delt = w - minVec.x;
                    CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x + delt, bgSize.y);
                }
            };
            
            var txtWidth = text.preferredWidth;
            var txtHeight = text.preferredHeight;
            //新设置文字webgl需要1帧
            if (txtWidth == 0f && txtHeight == 0f)
            {
                CustomUnityUtils.SetSizeDelta(bgRect, bgSize.x, bgSize.y);
                Action<object> tAction = (obj) =>
                {
                    // Sizes are re-read inside the callback. If they are still zero, the inner
                    // adjustment runs with zeros.
                    txtWidth = text.preferredWidth;
                    txtHeight = text.preferredHeight;
                    SetTextAdaptBgInner(txtWidth, txtHeight);
                };
                TimerManager.Instance.AddTimer(1, 0f, tAction);
            }
            else
            {
                SetTextAdaptBgInner(txtWidth, txtHeight);
            }
        }

        public static void AdaptNoWideScreenUI(RectTransform rect, bool isCooperate = false, float? defPosX = null, float? defPosY = null, float? defSizeX = null, float? defSizeY = null)
        {
            // Overrides replace the current position and size before scaling. pos.x is kept, while
            // pos.y and both sizes are multiplied by the ratio. Example: ratio 0.8, pos (10,100),
            // size (200,50) gives pos (10,80) and size (160,40). Without overrides, repeated calls
            // compound: a height of 100 becomes 80, then 64.
            float noWideScreenRadio = CameraUtils.GetNoWideScreenRadio(isCooperate);
            Vector2 pos = rect.anchoredPosition;
            Vector2 size = rect.sizeDelta;
            if (defPosX != null)
            {
                pos.x = (float)defPosX;
            }
            if (defPosY != null)
            {
                pos.y = (float)defPosY;
            }
            if (defSizeX != null)
            {
                size.x = (float)defSizeX;
            }
            if (defSizeY != null)
            {
                size.y = (float)defSizeY;
            }
            CustomUnityUtils.SetAnchoredPosition(rect, pos.x, pos.y * noWideScreenRadio);
            CustomUnityUtils.SetSizeDelta(rect, size.x * noWideScreenRadio, size.y * noWideScreenRadio);
        }
        #endregion

        #region UI震动
        /// <summary>
        /// Normalised keyframe times rising to 1. Each step lasts the difference of consecutive
        /// marks times time. With count 1 the total equals time, and each extra count adds
        /// ShakeTimeList[1] × time.
        /// </summary>
        private static float[] ShakeTimeList = {
            0.112586f,
            0.3120486f,
            0.4316337f,
            0.5524869f,
            0.6549395f,
            0.770987f,
            0.8838775f,
            1f,
        };

        /// <summary>
        /// Signed displacement per keyframe, alternating sides and decaying. It ends at 0, so the
        /// last tween returns to exactly (x, z).
        /// </summary>
        private static float[] ShakeOffsetList = {
            0.9976035f,
            -0.1720615f,
            0.07030682f,
            -0.03141804f,
            0.003909959f,
            -0.009817753f,
            0.001939224f,
            0f,
        };

        public static CSLeanBase ShakeAnimation(Transform trans, float x, float y, float z, float offset, float time, float perX, float perZ, int count)
        {
            List<CSLeanBaseTween> tweenList = new List<CSLeanBaseTween>();
            // offset drops by perOffset after every tween except the last: 2·count+5 drops against
            // a divisor of 2·count+6, so amplitude shrinks linearly and stays positive. Example:
            // offset 12, count 2 gives perOffset 1.2 and amplitudes 12, 10.8, 9.6, 8.4, then 7.2
            // down to 1.2.
            float perOffset = offset / (count * 2 + 6);
            for (int i = 0; i < count; ++i)
            {
                // Targets are absolute positions around (x, y, z), not offsets from the current
                // position. y never changes, and perX and perZ split the displacement between the
                // x and z axes.
                var posX = x + ShakeOffsetList[0] * offset * perX;
                var posZ = z + ShakeOffsetList[0] * offset * perZ;
                var t1 = new CSMoveLocalTween(trans, new Vector3(posX, y, posZ), ShakeTimeList[0] * time);
                t1.SetEase(LeanTweenType.easeInOutQuad);
                
                tweenList.Add(t1);
                offset -= perOffset;

                posX = x + ShakeOffsetList[1] * offset * perX;
                posZ = z + ShakeOffsetList[1] * offset * perZ;
                var t2 = new CSMoveLocalTween(trans, new Vector3(posX, y, posZ), (ShakeTimeList[1] - ShakeTimeList[0]) * time);
                t2.SetEase(LeanTweenType.easeInOutQuad);
                tweenList.Add(t2);
                offset -= perOffset;
            }
            
            // Tail keyframes 2 to 7 run once after the repeated pair, each lasting the gap between
            // consecutive time marks.
            var tw1 = new CSMoveLocalTween(trans, new Vector3(x + ShakeOffsetList[2] * offset * perX, y, z + ShakeOffsetList[2] * offset * perZ), (ShakeTimeList[2] - ShakeTimeList[1]) * time);
            tw1.SetEase(LeanTweenType.easeInOutQuad);
            tweenList.Add(tw1);
            offset -= perOffset;
            var tw2 = new CSMoveLocalTween(trans, new Vector3(x + ShakeOffsetList[3] * offset * perX, y, z + ShakeOffsetList[3] * offset * perZ), (ShakeTimeList[3] - ShakeTimeList[2]) * time);
            tw2.SetEase(LeanTweenType.easeInOutQuad);
            tweenList.Add(tw2);
            offset -= perOffset;
            var tw3 = new CSMoveLocalTween(trans, new Vector3(x + ShakeOffsetList[4] * offset * perX, y, z + ShakeOffsetList[4] * offset * perZ), (ShakeTimeList[4] - ShakeTimeList[3]) * time);
            tw3.SetEase(LeanTweenType.easeInOutQuad);
            tweenList.Add(tw3);
            offset -= perOffset;
            var tw4 = new CSMoveLocalTween(trans, new Vector3(x + ShakeOffsetList[5] * offset * perX, y, z + ShakeOffsetList[5] * offset * perZ), (ShakeTimeList[5] - ShakeTimeList[4]) * time);
            tw4.SetEase(LeanTweenType.easeInOutQuad);
            tweenList.Add(tw4);
            offset -= perOffset;
            var tw5 = new CSMoveLocalTween(trans, new Vector3(x + ShakeOffsetList[6] * offset * perX, y, z + ShakeOffsetList[6] * offset * perZ), (ShakeTimeList[6] - ShakeTimeList[5]) * time);
            tw5.SetEase(LeanTweenType.easeInOutQuad);
            tweenList.Add(tw5);
            offset -= perOffset;
            var tw6 = new CSMoveLocalTween(trans, new Vector3(x + ShakeOffsetList[7] * offset * perX, y, z + ShakeOffsetList[7] * offset * perZ), (ShakeTimeList[7] - ShakeTimeList[6]) * time);
            tw6.SetEase(LeanTweenType.easeInOutQuad);
            tweenList.Add(tw6);

            var tweenArray = tweenList.ToArray();
            return new CSSequenceTween(tweenArray);
        }
        
        #endregion

        public static SpineTposeGraphicLoader CreateSpineTposeLoader(CreateSpineTposeLoaderParam param)
        {
            int spineId = param.spineId;
            //读取数据配置
            Game.BussinessData.SpineData.SpineInfo spineInfo;
            // A missing config entry asserts and returns null, so callers must handle a null
            // loader.
            if (!Game.BussinessData.DT.SpineData.data_get_spine.TryGetValue(spineId, out spineInfo))
            {
                AssertExUtils.IsTrue(false, "spine配置不存在[spineId:{0}]", spineId);
                return null;
            }

            // A null param.scale falls back to 0.1. Example: config scale 2 gives 0.2, and isFlip
            // mirrors x to give (-0.2, 0.2, 1).
            var finalSpineScale = spineInfo.scale * (param.scale ?? 0.1f);
            var setting = new SpineTposeGraphicLoaderArgs
            {
                parent = param.parent,
                spineId = spineId,
                anchoredPos = param.anchoredPos,
                scale = new Vector3(param.isFlip ? -finalSpineScale : finalSpineScale, finalSpineScale, 1),
                name = $"Spine{spineId}",
                defaultActionName = string.IsNullOrEmpty(param.defaultActionName) ? "stand" : param.defaultActionName,
                isSingleAnim = true,
                isLoop = param.isLoop,
                callback = param.callback,
            };
            return new SpineTposeGraphicLoader(setting);
        }
    }
}
