/*
 * Shows a disc-shaped range marker. OnCreate batch-loads the circle prefab with the texture chosen
 * by rangeInfo.tex. OnAssetLoaded attaches the prefab, gives its material instance the texture,
 * takes a reference on it, sets its layer and calls ShowStyle before RangeLoaded. OnRangeInfo
 * scales the disc and OnTransform places and turns it, both on this transform only; __delete
 * undoes the load.
 */
using Game.Asset;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness{
    public class CircleRange : RangeBase
    {
        private const string circlePrefab = "GeometryRange/circle.prefab";
        private string texPath;

        public CircleRange()
        {
            type = RangeDefine.RangeType.circle;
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
            batchList.Add(new AssetBatchElement { path = circlePrefab, type = AssetType.Prefab });
            batchList.Add(new AssetBatchElement { path = texPath, type = AssetType.Object });
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(OnAssetLoaded);
            assetLoader.LoadAll(batchList);
        }

        protected void OnAssetLoaded()
        {
            rangeObj = assetLoader.Pop(circlePrefab) as GameObject;
            rangeObj.transform.SetParentNormalized(this.transform);
            rangeMat = rangeObj.GetComponentInChildren<Renderer>().material;
            AssetAutoReleaser releaser = rangeObj.GetAssetAutoReleaserComponent();
            rangeMat.mainTexture = assetLoader.Pop(texPath) as Texture;
            releaser.Add(texPath);
            AssetMgrProxy.Instance.IncreaseReferenceCount(texPath);
            // The layer is customLayer3 translated with the PvP group index, not a fixed layer.
            int rangeLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, Facade.GetProxy<BattlePvpProxy>().groupIndex);
            BaseUtils.ChangeLayers(rangeObj, rangeLayer);
            DeleteAssetLoader();
            ShowStyle();
            RangeLoaded();
        }

        protected override void OnTransform()
        {
            // Offset is in thousandths along the flat part of dir: offset 1000 with dir (0,0,1)
            // adds 1 to z, and the height stays pos.y.
            if(rangeInfo.offset != 0)
            {
                Vector3 direction = new Vector3(dir.x, 0, dir.z);
                direction *= rangeInfo.offset * 0.001f;
                this.transform.SetLocalPosition(pos.x + direction.x, pos.y, pos.z + direction.z);
            }
            else
            {
                this.transform.SetLocalPosition(pos.x, pos.y, pos.z);
            }
            // A dir of 1 faces the disc along dir; otherwise the local rotation is reset to zero.
            if(rangeInfo.dir == 1)
            {
                this.transform.forward = dir;
            }
            else
            {
                this.transform.SetLocalEulerAngles(0, 0, 0);
            }
        }

        protected override void OnRangeInfo()
        {
            // The radius in thousandths is doubled to a diameter: radius 2500 gives a scale of 5
            // on x and z.
            float scale = rangeInfo.radius * 0.001f * 2f;
            this.transform.SetLocalScale(scale,1f,scale);
        }

        protected override string OnGetTag(global::Game.BussinessData.CompositeRangeInfo rangeInfo)
        {
            return string.Format("circle_{0}", rangeInfo.tex);
        }

    }
}
