/*
 * Shows an axis-aligned rectangular range marker. OnCreate batch-loads the rectangle prefab
 * together with the texture named by rangeInfo.tex. OnAssetLoaded then attaches the prefab,
 * textures its material instance, takes a texture reference and sets the layer before calling
 * RangeLoaded. OnRangeInfo sizes this transform and OnTransform places it, and neither touches the
 * child, so they work before or after the load; __delete releases what the load took.
 */
using Game.Asset;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness{
    public class AabbRectRange : RangeBase
    {
		private const string aabbRectPrefab = "GeometryRange/aabb_rect.prefab";
        
        private string texPath;

        public AabbRectRange()
        {
            type = RangeDefine.RangeType.aabb;
        }

        protected override void __delete()
        {
            if (rangeObj != null)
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
            batchList.Add(new AssetBatchElement { path = aabbRectPrefab, type = AssetType.Prefab });
            batchList.Add(new AssetBatchElement { path = texPath, type = AssetType.Object });
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(OnAssetLoaded);
            assetLoader.LoadAll(batchList);
        }

        private void OnAssetLoaded()
        {
            rangeObj = assetLoader.Pop(aabbRectPrefab) as GameObject;
            // With false the prefab keeps its own local values, which the next two lines reset so
            // it sits exactly on this transform.
            rangeObj.transform.SetParent(this.transform, false);
            rangeObj.transform.SetLocalPosition(0, 0, 0);
            rangeObj.transform.SetLocalScale(1, 1, 1);
            // Reading Renderer.material gives this marker its own material copy, so the texture
            // set below does not reach other objects that share the prefab's material.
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
            // Sizes are in thousandths on x and z: width 3000 and height 1000 give a 3 by 1 scale.
            // Nothing in this class turns this transform, so the rectangle stays on the parent's
            // axes.
            this.transform.SetLocalScale(rangeInfo.width * 0.001f, 1, rangeInfo.height * 0.001f);
        }

        protected override void OnTransform()
        {
            // A nonzero offset moves the marker along the flat part of dir: offset 2000 with dir
            // (1,0,0) adds 2 to x, and pos.y is kept.
            if (rangeInfo.offset != 0)
            {
                Vector3 direction = new Vector3(dir.x,0,dir.z);
                direction *= rangeInfo.offset * 0.001f;
                this.transform.SetLocalPosition(pos.x + direction.x, pos.y, pos.z + direction.z);
            }
            else
            {
                this.transform.SetLocalPosition(pos.x, pos.y, pos.z);
            }
        }

        protected override string OnGetTag(global::Game.BussinessData.CompositeRangeInfo rangeInfo)
        {
            return string.Format("aabb_rect_{0}", rangeInfo.tex);
        }
    }

}
