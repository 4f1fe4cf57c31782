/*
 * Base class for range indicator shapes placed in the scene. Each instance owns a hidden root
 * GameObject, and the Create factory returns the subclass for a shape type, which fills the
 * OnCreate, OnRangeInfo, OnTransform and OnGetTag hooks. A caller sets the CompositeRangeInfo,
 * builds the shape with CreateRange, then positions it with SetTransform. Color settings are
 * stored and applied again by RangeLoaded once a material exists. A cloned style copy of rangeObj
 * is shown, hidden or destroyed under the root, and __delete releases the loader and every object
 * the instance owns.
 */
using System;
using DG.Tweening;
using Game;
using Game.BussinessData;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    public abstract class RangeBase : BaseClass
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so every instance gets its own
        /// root object; __delete destroys it.
        /// </summary>
        protected GameObject gameObject = new GameObject();
        protected Transform transform = null;
        protected RangeDefine.RangeType type = RangeDefine.RangeType.none;
        protected CSLeanBase styleAnim = null;
        protected GameObject styleObj = null;
        protected GameObject rangeObj = null;
        /// <summary>
        /// Mirrors the root's active state. It starts false because the constructor deactivates the
        /// root, so a first SetActive(false) does nothing.
        /// </summary>
        protected bool flag = false;
        /// <summary>
        /// Null until SetRangeInfo is called; ShowStyle and the material write in ResetColor do
        /// nothing while it is null.
        /// </summary>
        protected BussinessData.CompositeRangeInfo rangeInfo = null;
        /// <summary>
        /// Owned by this range; DeleteAssetLoader releases it and clears the field.
        /// </summary>
        protected AssetBatchLoader assetLoader = null;
        protected Vector3 pos;
        protected Vector3 dir;
        protected string color;
        protected float intensity;
        protected Material rangeMat;
        protected Vector3 originPos;
        public RangeBase()
        {
            // Caches the root transform for SetParent, OnTransform and ShowStyle, and keeps the
            // root hidden until SetActive(true).
            transform = gameObject.transform;
            gameObject.SetSmartActive(false);
        }

        /// <summary>
        /// Releases the loader first, then the style animation, the style clone and finally the
        /// root. Each field is nulled, so a second call finds nothing left to destroy.
        /// </summary>
        protected override void __delete()
        {
            DeleteAssetLoader();

            if (styleAnim != null)
            {
                styleAnim.Destroy();
                styleAnim = null;
            }
            if (styleObj != null)
            {
                GameObject.Destroy(styleObj);
                styleObj = null;
            }
            if (gameObject != null)
            {
                GameObject.Destroy(gameObject);
                gameObject = null;
            }
        }

        public void SetParent(Transform parent)
        {
            transform.SetParent(parent);
        }

        public void SetActive(bool flag)
        {
            // Returns early when the state is unchanged, so SetSmartActive runs only on a real
            // toggle.
            if (this.flag == flag)
            {
                return;
            }
            this.flag = flag;
            gameObject.SetSmartActive(flag);
        }

        public void SetRangeInfo(BussinessData.CompositeRangeInfo info)
        {
            // Stores the info before the subclass hook runs, so OnRangeInfo can read rangeInfo.
            rangeInfo = info;
            OnRangeInfo();
        }

        public void CreateRange()
        {
            OnCreate();
        }

        public void SetTransform(Vector3 pos, Vector3 dir)
        {
            this.pos = pos;
            this.dir = dir;
            OnTransform();
        }

        protected virtual void OnTransform()
        {
            // Places the root in its parent's local space. A zero direction is skipped, so the
            // rotation stays as it was; for example dir (1,0,0) turns the forward axis to +X.
            transform.SetLocalPosition(pos.x, pos.y, pos.z);
            if (dir.x != 0 || dir.y != 0 || dir.z != 0)
            {
                transform.forward = dir;
            }
        }

        protected virtual void OnCreate()
        {
        }

        protected virtual void OnRangeInfo()
        {
        }

        public void DeleteAssetLoader()
        {
            if (assetLoader == null)
            {
                return;
            }
            assetLoader.DeleteMe();
            assetLoader = null;
        }

        public void SetColor(string color, float intensity)
        {
            // Keeps color and intensity for RangeLoaded to apply again. The material is touched
            // only once rangeMat exists, and then 1 is written to its _Intensity float.
            this.color = color;
            this.intensity = intensity;
            if (rangeMat == null)
            {
                return;
            }
            rangeMat.SetFloat("_Intensity", 1);
        }

        public void RangeLoaded()
        {
            // Runs once the shape's assets are ready. A stored non-empty color goes through
            // SetColor again; otherwise the color state is cleared through ResetColor.
            if (!string.IsNullOrEmpty(color))
            {
                SetColor(color, intensity);
            }
            else
            {
                ResetColor();
            }
        }

        public void ResetColor()
        {
            // Clears the stored color and intensity even when there is no material or range info,
            // so a later RangeLoaded takes the reset branch.
            color = null;
            intensity = 0;
            if (rangeMat == null)
            {
                return;
            }
            if (rangeInfo == null)
            {
                return;
            }
            rangeMat.SetFloat("_Intensity", 1);
        }

        public string GetTag()
        {
            return OnGetTag(rangeInfo);
        }

        protected abstract string OnGetTag(BussinessData.CompositeRangeInfo rangeInfo);

        public bool CheckSame(BussinessData.CompositeRangeInfo rangeInfo)
        {
            // Compares shape types first and calls OnCheckSame only on a match; a null argument
            // throws when its type is read.
            if (type != rangeInfo.type)
            {
                return false;
            }
            return OnCheckSame(rangeInfo);
        }

        public void ShowStyle()
        {
            // Needs both rangeInfo and rangeObj. The clone is made on the first call and reused
            // after that, and its scale is reset to 1 on every call.
            if (rangeInfo == null)
            {
                return;
            }
            if (rangeObj == null)
            {
                return;
            }
            if (styleObj == null)
            {
                styleObj = AssetMgrProxy.Instance.CloneGameObject(rangeObj);
                styleObj.transform.SetParentNormalized(transform);
                // Sets the render queue on the first child renderer's shared material, so the
                // change reaches every renderer that shares that material.
                Renderer renderer = styleObj.GetComponentInChildren<Renderer>();
                renderer.sharedMaterial.renderQueue = (int) UnityEngine.Rendering.RenderQueue.Transparent;
            }
            else
            {
                styleObj.SetSmartActive(true);
            }
            styleObj.transform.SetLocalScale(1, 1, 1);
        }

        public void HideStyle()
        {
            // Destroys the animation but only deactivates styleObj, so a later ShowStyle turns the
            // same clone back on. Unity's object truth test also treats an already destroyed
            // object as absent.
            if (styleAnim != null)
            {
                styleAnim.Destroy();
                styleAnim = null;
            }
            if (styleObj)
            {
                styleObj.SetSmartActive(false);
            }
        }

        public void SetStyleInfo()
        {
        }

        public bool OnCheckSame(BussinessData.CompositeRangeInfo rangeInfo)
        {
            return false;
        }

        public void SetOriginPos(Vector3 pos)
        {
            this.originPos = pos;
        }

        public void Reset()
        {
            // Unlike HideStyle, this destroys the style clone, so the next ShowStyle clones
            // rangeObj again. It then clears the color state and calls OnReset.
            if (styleAnim != null)
            {
                styleAnim.Destroy();
                styleAnim = null;
            }
            if (styleObj)
            {
                GameObject.Destroy(styleObj);
                styleObj = null;
            }
            ResetColor();

            OnReset();
        }

        public void OnReset()
        {
        }

        /// <summary>
        /// Maps a shape type to a new subclass instance. fixed_grid reuses AabbRectRange, and any
        /// type not listed, including none, gives null, so callers must check the result.
        /// </summary>
        public static RangeBase Create(RangeDefine.RangeType rangeType)
        {
            RangeBase range = null;
            if (rangeType == RangeDefine.RangeType.circle)
            {
                range = new CircleRange();
            }
            else if (rangeType == RangeDefine.RangeType.sector)
            {
                range = new SectorRange();
            }
            else if (rangeType == RangeDefine.RangeType.aabb)
            {
                range = new AabbRectRange();
            }
            else if (rangeType == RangeDefine.RangeType.obb)
            {
                range = new ObbRectRange();
            }
            else if (rangeType == RangeDefine.RangeType.annulus)
            {
                range = new AnnulusRange();
            }
            else if (rangeType == RangeDefine.RangeType.annulus_sector)
            {
                range = new AnnulusSectorRange();
            }
            else if (rangeType == RangeDefine.RangeType.polygon)
            {
                range = new PolygonRange();
            }
            else if (rangeType == RangeDefine.RangeType.fixed_grid)
            {
                range = new AabbRectRange();
            }
            return range;
        }

        public static string ParseTag(BussinessData.CompositeRangeInfo rangeInfo)
        {
            RangeDefine.RangeType rangeType = rangeInfo.type;
            if (rangeType == RangeDefine.RangeType.circle)
            {
                return string.Format("circle_{0}", rangeInfo.tex);
            }
            else if (rangeType == RangeDefine.RangeType.sector)
            {
                return string.Format("sector_{0}_{1}", rangeInfo.tex, rangeInfo.texMode);
            }
            else if (rangeType == RangeDefine.RangeType.aabb)
            {
                return string.Format("aabb_rect_{0}", rangeInfo.tex);
            }
            else if (rangeType == RangeDefine.RangeType.obb)
            {
                return string.Format("obb_rect_{0}", rangeInfo.tex);
            }
            else if (rangeType == RangeDefine.RangeType.annulus)
            {
                return string.Format("annulus_{0}", rangeInfo.tex);
            }
            else if (rangeType == RangeDefine.RangeType.annulus_sector)
            {
                var tex = string.Format("GeometryRange/Tex/{0}.png", rangeInfo.tex);
                return string.Format("annulus_sector_{0}", tex);
            }
            else if (rangeType == RangeDefine.RangeType.polygon)
            {
                return string.Format("polygon_{0}_{1}", rangeInfo.tex, rangeInfo.pos);
            }
            else if (rangeType == RangeDefine.RangeType.fixed_grid)
            {
                return string.Format("aabb_rect_{0}", rangeInfo.tex);
            }
            // An unknown type logs its numeric value and returns an empty string.
            PrintUtils.LogError("不存在rangeType:" + (int)rangeType);
            return "";
        }
    }
}
