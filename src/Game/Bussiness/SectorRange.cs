/*
 * Shows a sector-shaped range marker in one of two modes set by rangeInfo.texMode, which picks
 * both the prefab and how the marker is scaled and placed. OnCreate loads the chosen prefab with
 * the texture as a batch. OnAssetLoaded attaches it, textures its material instance, takes a
 * texture reference, puts it on a fixed layer and applies SetAngle. SetAngle also runs from
 * OnRangeInfo and skips work until the material exists, so the angle is right whichever runs
 * first. The marker faces dir on every OnTransform.
 */
using Game.Asset;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness{
    public class SectorRange : RangeBase
    {
		private const string sectorPrefab = "GeometryRange/sector.prefab";

        private const string sectorCustomPrefab = "GeometryRange/sector_custom.prefab";

        private string texPath;

        private string prefabPath;

        public SectorRange()
        {
            type = RangeDefine.RangeType.sector;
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
            // Only texMode 1 picks the custom prefab, and every other value loads the standard
            // one. The other methods, though, treat any nonzero mode like 1.
            prefabPath = rangeInfo.texMode == 1 ? sectorCustomPrefab : sectorPrefab;

            var batchList = new System.Collections.Generic.List<AssetBatchElement>();
            batchList.Add(new AssetBatchElement { path = prefabPath, type = AssetType.Prefab });
            batchList.Add(new AssetBatchElement { path = texPath, type = AssetType.Object });
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(OnAssetLoaded);
            assetLoader.LoadAll(batchList);
        }

        protected void OnAssetLoaded()
        {
            rangeObj = assetLoader.Pop(prefabPath) as GameObject;
            rangeObj.SetParent(this.transform, false);
            rangeObj.SetObjLocalPosition(0, 0, 0);
            rangeObj.SetObjLocalScale(1, 1, 1);
            rangeMat = rangeObj.GetComponentInChildren<Renderer>().material;
            AssetAutoReleaser releaser = rangeObj.GetAssetAutoReleaserComponent();
            rangeMat.mainTexture = assetLoader.Pop(texPath) as Texture;
            releaser.Add(texPath);
            AssetMgrProxy.Instance.IncreaseReferenceCount(texPath);
            // Unlike the other shapes, the layer here is the fixed customLayer7, not one
            // translated through the PvP group index.
            BaseUtils.ChangeLayers(rangeObj, KvData.Layer.customLayer7);
            SetAngle();
            DeleteAssetLoader();
            RangeLoaded();
        }

        protected override void OnRangeInfo()
        {
            // Mode 0 scales to the diameter, so radius 3000 gives 6; other modes scale to the
            // radius, giving 3.
            if (rangeInfo.texMode == 0)
            {
                float scale = rangeInfo.radius * 0.001f * 2f;
                this.transform.SetLocalScale(scale, 1f, scale);
            }
            else
            {
                float scale = rangeInfo.radius * 0.001f;
                this.transform.SetLocalScale(scale, 1f, scale);
            }
            SetAngle();
        }

        protected void SetAngle()
        {
            if (rangeMat == null || rangeInfo == null)
                return;
            // Mode 0 uses rangeInfo.angle; other modes always pass 360.
            if(rangeInfo.texMode == 0)
            {
                rangeMat.SetFloat("_Angle", rangeInfo.angle);
            }
            else
            {
                rangeMat.SetFloat("_Angle", 360);
            }
        }

        protected override void OnTransform()
        {
            if(rangeInfo.texMode == 0)
            {
                Vector3 direction = new Vector3(dir.x, 0, dir.z);
                direction *= rangeInfo.offset * 0.001f;
                var x = pos.x + direction.x;
                var y = pos.y;
                var z = pos.z + direction.z;
                this.transform.SetLocalPosition(x, y, z);
            }
            else
            {
                Vector3 direction = new Vector3(dir.x, 0, dir.z);
                // Other modes shift by half the radius plus the offset, both in thousandths:
                // radius 4000 and offset 1000 push the marker 3 along dir.
                direction *= rangeInfo.radius * 0.5f * 0.001f + rangeInfo.offset * 0.001f;
                var x = pos.x + direction.x;
                var y = pos.y;
                var z = pos.z + direction.z;
                this.transform.SetLocalPosition(x, y, z);
            }
            this.transform.forward = dir;
        }

        protected override string OnGetTag(global::Game.BussinessData.CompositeRangeInfo rangeInfo)
        {
            // texMode is part of the tag because it decides which prefab is loaded.
            return string.Format("sector_{0}_{1}", rangeInfo.tex, rangeInfo.texMode);
        }
    }
}
