/*
 * Preloads a map's lightmap textures in two chained batches. Load fetches the map prefab; when
 * that batch finishes, OnLightMapRecordLoaded takes the instance, reads its LightMapRecord and
 * hands it to LoadByLightMapRecord. That method collects every texture key the record uses that is
 * not yet in LightmapManager's lightmapImages, and starts a second batch for them with
 * progressCallback attached to each element. completeCallback runs when that texture batch reports
 * completion, and GetImageCount reports how many distinct textures were requested.
 */
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class MapPreLoader : BaseClass
    {
        private int mapId;
        private string path;
        /// <summary>
        /// One-element batch holding only the map prefab; it is built in the constructor and
        /// cleared in __delete.
        /// </summary>
        private List<AssetBatchElement> resList;
        private AssetBatchLoader assetLoader;
        private AssetBatchLoader assetTexLoader;
        private Action completeCallback;
        private Action<string> progressCallback; // 进度记录
        /// <summary>
        /// Built from imagePaths just before the texture batch starts, one Object-type element per
        /// missing key.
        /// </summary>
        private List<AssetBatchElement> imageLists = new List<AssetBatchElement>();
        /// <summary>
        /// A set, so a key used by several records or slots is requested once; two renderers both
        /// using key A add A a single time.
        /// </summary>
        private HashSet<string> imagePaths = new HashSet<string>();

        public MapPreLoader(int mapId, Action<string> progressCallback, Action completeCallback)
        {
            this.mapId = mapId;
            // Folder and file name both come from the map id, so map 12 gives
            // "Scenes/12/12.prefab".
            this.path = string.Format("Scenes/{0}/{1}.prefab", mapId, mapId);
            this.resList = new List<AssetBatchElement>()
            {
                new AssetBatchElement {path = this.path,type = AssetType.Prefab, holdTime = 60},
            };
            this.completeCallback = completeCallback;
            this.progressCallback = progressCallback;
        }

        /// <summary>
        /// Both loaders are deleted and nulled, so a batch still in flight cannot call back into
        /// this instance afterwards.
        /// </summary>
        protected override void __delete()
        {
            if (this.assetLoader != null) { this.assetLoader.DeleteMe(); this.assetLoader = null; }
            if (this.assetTexLoader != null) { this.assetTexLoader.DeleteMe(); this.assetTexLoader = null; }
            this.path = null;
            this.imageLists.Clear();
            this.imagePaths.Clear();
            this.resList.Clear();
            base.__delete();
        }

        /// <summary>
        /// Must be called once after construction; nothing loads until then, and assetLoader stays
        /// null before it.
        /// </summary>
        public void Load()
        {
            this.assetLoader = new AssetBatchLoader();
            this.assetLoader.AddListener(OnLightMapRecordLoaded);
            this.assetLoader.LoadAll(this.resList);
        }

        /// <summary>
        /// Stays 0 until the prefab batch has finished and LoadByLightMapRecord has run.
        /// </summary>
        public int GetImageCount()
        {
            return this.imagePaths.Count;
        }

        /// <summary>
        /// Unlike the prefab element, no holdTime is set, and the progress callback is attached to
        /// every texture element.
        /// </summary>
        private AssetBatchElement GetTexInfo(string texPath)
        {
            return new AssetBatchElement { path = texPath, type = AssetType.Object, callback = this.progressCallback };
        }

        /// <summary>
        /// Both collections are cleared first, so a repeated call does not carry over keys from an
        /// earlier record. Null or empty arrays and empty keys are skipped, and keys already
        /// present in lightmapImages are not requested again.
        /// </summary>
        private void LoadByLightMapRecord(LightMapRecord lightMapRecord)
        {
            LightingMapData[] mapData = lightMapRecord.mapData;
            AlphaRendererData[] alphaData = lightMapRecord.alphaData;
            LightingRendererData[] rendererData = lightMapRecord.rendererData;
            this.imagePaths.Clear();
            this.imageLists.Clear();
            if (mapData != null && mapData.Length > 0)
            {
                int length = mapData.Length;
                for (int i = 0; i < length; i++)
                {
                    var tmpData = mapData[i];
                    var farKey = tmpData.keyFar;
                    var nearKey = tmpData.keyNear;
                    if (!string.IsNullOrEmpty(farKey))
                    {
                        if (!LightmapManager.Instance.lightmapImages.ContainsKey(farKey))
                        {
                            this.imagePaths.Add(farKey);
                        }
                    }
                    if (!string.IsNullOrEmpty(nearKey))
                    {
                        if (!LightmapManager.Instance.lightmapImages.ContainsKey(nearKey))
                        {
                            this.imagePaths.Add(nearKey);
                        }
                    }
                }
            }
            if (alphaData != null && alphaData.Length > 0)
            {
                int length = alphaData.Length;
                for (int i = 0; i < length; i++)
                {
                    var tmpData = alphaData[i];
                    var farKey = tmpData.keyImage;
                    var nearKey = tmpData.keyImage1;
                    if (!string.IsNullOrEmpty(farKey))
                    {
                        if (!LightmapManager.Instance.lightmapImages.ContainsKey(farKey))
                        {
                            this.imagePaths.Add(farKey);
                        }
                    }
                    if (!string.IsNullOrEmpty(nearKey))
                    {
                        if (!LightmapManager.Instance.lightmapImages.ContainsKey(nearKey))
                        {
                            this.imagePaths.Add(nearKey);
                        }
                    }
                }
            }
            // Each renderer entry can add up to four keys, against two for lightmap and alpha
            // entries.
            if (rendererData != null && rendererData.Length > 0)
            {
                int length = rendererData.Length;
                for (int i = 0; i < length; i++)
                {
                    var tmpData = rendererData[i];
                    var farKey = tmpData.keyImage;
                    var nearKey = tmpData.keyImage1;
                    var key2 = tmpData.keyImage2;
                    var key3 = tmpData.keyImage3;
                    if (!string.IsNullOrEmpty(farKey))
                    {
                        if (!LightmapManager.Instance.lightmapImages.ContainsKey(farKey))
                        {
                            this.imagePaths.Add(farKey);
                        }
                    }
                    if (!string.IsNullOrEmpty(nearKey))
                    {
                        if (!LightmapManager.Instance.lightmapImages.ContainsKey(nearKey))
                        {
                            this.imagePaths.Add(nearKey);
                        }
                    }
                    if (!string.IsNullOrEmpty(key2))
                    {
                        if (!LightmapManager.Instance.lightmapImages.ContainsKey(key2))
                        {
                            this.imagePaths.Add(key2);
                        }
                    }
                    if (!string.IsNullOrEmpty(key3))
                    {
                        if (!LightmapManager.Instance.lightmapImages.ContainsKey(key3))
                        {
                            this.imagePaths.Add(key3);
                        }
                    }
                }
            }
            // Elements follow the set's enumeration order, not the order in which keys appear in
            // the record.
            foreach (var tmpPath in this.imagePaths)
            {
                this.imageLists.Add(GetTexInfo(tmpPath));
            }
            // The loader is stored so __delete can cancel the texture batch.
            this.assetTexLoader = new AssetBatchLoader();
            this.assetTexLoader.AddListener(OnTexLoaded);
            this.assetTexLoader.LoadAll(this.imageLists);
        }

        private void OnLightMapRecordLoaded()
        {
            // The prefab instance only carries the LightMapRecord. Its arrays are read before the
            // object is destroyed.
            var obj = this.assetLoader.Pop(this.path) as UnityEngine.GameObject;
            var lightMapRecord = obj.GetComponent<LightMapRecord>();
            this.LoadByLightMapRecord(lightMapRecord);
            UnityEngine.Object.Destroy(obj);
        }

        private void OnTexLoaded()
        {
            // Runs once, after the texture batch signals completion.
            if (this.completeCallback != null) this.completeCallback();
        }
    }
}
