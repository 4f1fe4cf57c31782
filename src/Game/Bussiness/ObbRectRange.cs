/*
 * Shows a rotated rectangular range marker. The rectangle prefab and the texture named by
 * rangeInfo.tex load together. OnAssetLoaded then attaches the prefab at the local origin with
 * unit scale, textures its material instance, takes a texture reference and sets its layer.
 * OnRangeInfo sizes this transform from width and height. OnTransform places it and turns it to
 * face dir, which sets it apart from the axis-aligned rectangle.
 */
using Game.Asset;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness{
    public class ObbRectRange : RangeBase
    {
		private const string obbRectPrefab = "GeometryRange/obb_rect.prefab";

        private string texPath;

        public ObbRectRange()
        {
            type = RangeDefine.RangeType.obb;
        }

        protected override void __delete()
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
            batchList.Add(new AssetBatchElement { path = obbRectPrefab, type = AssetType.Prefab });
            batchList.Add(new AssetBatchElement { path = texPath, type = AssetType.Object });
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(OnAssetLoaded);
            assetLoader.LoadAll(batchList);
        }

        protected void OnAssetLoaded()
        {
            rangeObj = assetLoader.Pop(obbRectPrefab) as GameObject;
            // With false the prefab keeps its own local values, which the next two lines reset to
            // the origin and unit scale.
            rangeObj.SetParent( this.transform, false);
            rangeObj.SetObjLocalPosition(0, 0, 0);
            rangeObj.SetObjLocalScale(1, 1, 1);

            rangeMat = rangeObj.GetComponentInChildren<Renderer>().material;
            AssetAutoReleaser releaser = rangeObj.GetAssetAutoReleaserComponent();
            rangeMat.mainTexture = assetLoader.Pop(texPath) as Texture;
            releaser.Add(texPath);
            AssetMgrProxy.Instance.IncreaseReferenceCount(texPath);
            int rangeLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, Facade.GetProxy<BattlePvpProxy>().groupIndex);
            BaseUtils.ChangeLayers(rangeObj, rangeLayer);
            DeleteAssetLoader();
            RangeLoaded();
        }

        protected override void OnRangeInfo()
        {
            // Width goes on x and height on z, both in thousandths: width 4000 and height 1500
            // give 4 by 1.5.
            this.transform.SetLocalScale(rangeInfo.width * 0.001f, 1, rangeInfo.height * 0.001f);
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
            // This runs on every call, so the rectangle's length follows dir even when offset is
            // zero.
            this.transform.forward = dir;

        }

        protected override string OnGetTag(global::Game.BussinessData.CompositeRangeInfo rangeInfo)
        {
            return string.Format("obb_rect_{0}", rangeInfo.tex);
        }

    }
}
