/*
 * Shows a ring-shaped range marker. A ring prefab and the texture from rangeInfo.tex are loaded as
 * one batch, and OnAssetLoaded attaches the prefab, textures its material instance and takes a
 * reference on the texture. The ring's thickness is a material value written by SetWidth.
 * OnRangeInfo and OnAssetLoaded both call SetWidth, so the value lands whichever of them runs
 * first. OnTransform places the ring and may turn it; __delete destroys it and gives the texture
 * reference back.
 */
using Game.Asset;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness{
    public class AnnulusRange : RangeBase
    {

		private const string annulusPrefab = "GeometryRange/annulus.prefab";

        private string texPath;

        public AnnulusRange()
        {
            type = RangeDefine.RangeType.annulus;
        }

        protected override void  __delete()
        {
            if (rangeObj)
            {
                Object.Destroy(rangeObj);
                rangeObj = null;
                // The texture reference was taken when the asset loaded, together with rangeObj.
                AssetMgrProxy.Instance.DecreaseReferenceCount(texPath);
            }
            base.__delete();
        }

        protected override void OnCreate()
        {
            texPath = string.Format("GeometryRange/Tex/{0}.png", rangeInfo.tex);

            var batchList = new System.Collections.Generic.List<AssetBatchElement>();
            batchList.Add(new AssetBatchElement { path = annulusPrefab, type = AssetType.Prefab });
            batchList.Add(new AssetBatchElement { path = texPath, type = AssetType.Object });
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(OnAssetLoaded);
            assetLoader.LoadAll(batchList);
        }

        protected void OnAssetLoaded()
        {
            rangeObj = assetLoader.Pop(annulusPrefab) as GameObject;
            rangeObj.transform.SetParentNormalized(this.transform);
            rangeMat = rangeObj.GetComponentInChildren<Renderer>().material;
            AssetAutoReleaser releaser = rangeObj.GetAssetAutoReleaserComponent();
            rangeMat.mainTexture = assetLoader.Pop(texPath) as Texture;
            releaser.Add(texPath);
            AssetMgrProxy.Instance.IncreaseReferenceCount(texPath);
            int rangeLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, Facade.GetProxy<BattlePvpProxy>().groupIndex);
            BaseUtils.ChangeLayers(rangeObj, rangeLayer);
            DeleteAssetLoader();
            SetWidth();
            RangeLoaded();
        }

        protected override void OnRangeInfo()
        {
            // Radius is in thousandths and the scale is the full diameter: radius 1500 gives 1.5 *
            // 2 = 3 on x and z.
            float scale = rangeInfo.radius * 0.001f * 2f;
            this.transform.SetLocalScale(scale, 1f, scale);
            SetWidth();
        }

        protected void SetWidth()
        {
            if (rangeMat == null || rangeInfo == null)
                return;
            // The value is the inner radius as a fraction of the outer one: inRadius 600 and
            // radius 1500 give 0.4.
            rangeMat.SetFloat("_Width", 1f * rangeInfo.inRadius / rangeInfo.radius);//注意rangeInfo.inRadius/ rangeInfo.radius 结果先*1f
        }

        protected override void OnTransform()
        {
            if (rangeInfo.offset != 0)
            {
                Vector3 direction = new Vector3(dir.x, 0, dir.z);
                direction *= rangeInfo.offset * 0.001f;
                this.transform.SetLocalPosition(pos.x + direction.x, pos.y, pos.z + direction.z);
            }
            else
            {
                this.transform.SetLocalPosition(pos.x, pos.y, pos.z);
            }
            // A dir of 1 turns the ring to face dir; any other value resets the local rotation to
            // zero, so a turn from an earlier call does not linger.
            if (rangeInfo.dir == 1)
            {
                this.transform.forward = dir;
            }
            else
            {
                transform.SetLocalEulerAngles(0, 0, 0);
            }
        }

        protected override string OnGetTag(global::Game.BussinessData.CompositeRangeInfo rangeInfo)
        {
            return string.Format("annulus_{0}", rangeInfo.tex);
        }
    }
}
