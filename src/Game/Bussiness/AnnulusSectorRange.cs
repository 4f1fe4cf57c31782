/*
 * Shows a ring-sector range marker, drawn in one of two modes picked by rangeInfo.texMode. The
 * prefab and texture load as a batch, and OnAssetLoaded attaches the prefab, textures its material
 * instance and takes a texture reference. SetAngle writes the angle, ring width and offset into
 * the material. It is called from both OnRangeInfo and OnAssetLoaded, since either may run first
 * and it does nothing until the material exists. Mode 0 uses rangeInfo.angle around the position;
 * any other mode sets the angle to 360, halves the scale and shifts the marker forward by half the
 * radius.
 */
using Game.Asset;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness{
    public class AnnulusSectorRange : RangeBase
    {
        
        private const string annulusSectorPrefab = "GeometryRange/annulus_sector.prefab";

        private string texPath;

        public AnnulusSectorRange()
        {
            type = RangeDefine.RangeType.annulus_sector;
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
            batchList.Add(new AssetBatchElement { path = annulusSectorPrefab, type = AssetType.Prefab });
            batchList.Add(new AssetBatchElement { path = texPath, type = AssetType.Object });
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(OnAssetLoaded);
            assetLoader.LoadAll(batchList);
        }

        protected void OnAssetLoaded()
        {
            rangeObj = assetLoader.Pop(annulusSectorPrefab) as GameObject;
            rangeObj.transform.SetParent(this.transform, false);
            rangeObj.transform.SetLocalPosition(0, 0, 0);
            rangeObj.transform.SetLocalScale(1, 1, 1);
            rangeMat = rangeObj.GetComponentInChildren<Renderer>().material;
            AssetAutoReleaser releaser = rangeObj.GetAssetAutoReleaserComponent();
            rangeMat.mainTexture = assetLoader.Pop(texPath) as Texture;
            releaser.Add(texPath);
            AssetMgrProxy.Instance.IncreaseReferenceCount(texPath);
            int rangeLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, Facade.GetProxy<BattlePvpProxy>().groupIndex);
            BaseUtils.ChangeLayers(rangeObj, rangeLayer);
            SetAngle();
            DeleteAssetLoader();
            RangeLoaded();
        }

        protected override void OnRangeInfo()
        {
            // Mode 0 scales to the diameter, so radius 2000 gives 4; other modes scale to the
            // radius alone, giving 2.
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
            // In mode 0 the width is inRadius over radius as a float, e.g. 500 over 2000 gives
            // 0.25; the other branch doubles that to 0.5.
            if (rangeInfo.texMode == 0)
            {
                rangeMat.SetFloat("_Angle", rangeInfo.angle);
                rangeMat.SetFloat("_Width", 1f * rangeInfo.inRadius / rangeInfo.radius);//注意rangeInfo.inRadius/ rangeInfo.radius 结果先*1f
                rangeMat.SetFloat("_Offset", 0);
            }
            else
            {
                rangeMat.SetFloat("_Angle", 360);//默认角度
                rangeMat.SetFloat("_Width", 1f * rangeInfo.inRadius / rangeInfo.radius * 2f);//半径一半在内环，因此增大一倍
                rangeMat.SetFloat("_Offset", 0.5f);//偏移0.5,即圆心处于范围圆环中心
            }
           
        }

        protected override void OnTransform()
        {
            // Mode 0 always applies offset, and a zero offset leaves pos unchanged. Other modes
            // ignore rangeInfo.offset and push the marker forward by half the radius, e.g. radius
            // 2000 moves it 1 along dir.
            if (rangeInfo.texMode == 0)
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
                direction *= rangeInfo.radius * 0.5f * 0.001f;
                var x = pos.x + direction.x;
                var y = pos.y;
                var z = pos.z + direction.z;
                this.transform.SetLocalPosition(x, y, z);
            }
            
            // Unlike the ring and the circle, this shape faces dir on every call, whatever
            // rangeInfo.dir holds.
            this.transform.forward = dir;
        }

        protected override string OnGetTag(global::Game.BussinessData.CompositeRangeInfo rangeInfo)
        {
            return string.Format("annulus_sector_{0}", texPath);
        }
    }
}
