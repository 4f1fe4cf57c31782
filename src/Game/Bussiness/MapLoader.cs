/*
 * Loads a map in two stages. Load fetches the map prefab, and OnLightMapRecordLoaded reads its
 * LightMapRecord to collect alpha key textures that LightmapManager does not yet hold. A second
 * batch loads those textures, and OnTexLoaded wraps each one in a LightmapImageEntity and
 * registers it in the shared lightmapImages dictionary. Only then is the callback given the map id
 * and the prefab object. __delete removes both batch loaders.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using Object = UnityEngine.Object;
using Game.Asset;

namespace Game.Bussiness
{
    /// <summary>
    /// 地图加载器
    /// </summary>
    public class MapLoader : BaseClass
    {
        //地图id
        private int mapId;
        //地图路径
        private string path;
        //地图资源列表
        private List<AssetBatchElement> resList;
        //加载器
        private AssetBatchLoader assetLoader;
        /// <summary>
        /// Second-stage loader for lightmap textures, created only after the prefab has loaded.
        /// </summary>
        private AssetBatchLoader assetTexLoader;
        //地图对象
        private GameObject mapObj;
        //回调函数
        private Action<int, GameObject> callback;

        /// <summary>
        /// Texture paths requested in the second stage; OnTexLoaded walks this same list.
        /// </summary>
        private List<AssetBatchElement> imageLists = new List<AssetBatchElement>();

        public MapLoader(int mapId, Action<int, GameObject> callback)
        {
            this.mapId = mapId;
            // For example, mapId 1001 gives "Scenes/1001/1001.prefab". The constructor does not
            // start loading; Load must be called.
            path = string.Format("Scenes/{0}/{1}.prefab", mapId, mapId);
            resList = new List<AssetBatchElement>() { new AssetBatchElement() { path = path, type = AssetType.Prefab } };
            this.callback = callback;
        }

        protected override void __delete()
        {
            if (assetLoader != null)
            {
                assetLoader.DeleteMe();
                assetLoader = null;
            }
            if (assetTexLoader != null)
            {
                assetTexLoader.DeleteMe();
                assetTexLoader = null;
            }
            path = null;
            imageLists.Clear();
            base.__delete();
        }

        public void Load()
        {
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(OnLightMapRecordLoaded);
            assetLoader.LoadAll(resList);
        }

        private AssetBatchElement GetTexInfo(string texPath)
        {
            return new AssetBatchElement() { path = texPath, type = AssetType.Object };
        }

        public void LoadByLightMapRecord(LightMapRecord lightMapRecord)
        {
            AlphaRendererData[] alphas = lightMapRecord.alphaData;

            imageLists.Clear();

            if (alphas != null && alphas.Length > 0)
            {
                for (int i = 0; i < alphas.Length; i++)
                {
                    string key = alphas[i].keyImage;

                    // Skips empty keys and paths already registered in the shared LightmapManager
                    // dictionary. A key repeated within one record is added each time.
                    if (!string.IsNullOrEmpty(key) && !LightmapManager.Instance.lightmapImages.ContainsKey(key))
                    {
                        imageLists.Add(GetTexInfo(key));
                    }
                }
            }

            // The texture batch is started even when imageLists is empty.
            assetTexLoader = new AssetBatchLoader();
            assetTexLoader.AddListener(OnTexLoaded);
            assetTexLoader.LoadAll(imageLists);
        }

        private void OnLightMapRecordLoaded()
        {
            mapObj = assetLoader.Pop(path) as GameObject;
            // The LightMapRecord component is read from the prefab's root object.
            LightMapRecord record = mapObj.GetComponent<LightMapRecord>();
            LoadByLightMapRecord(record);
        }

        private void OnTexLoaded()
        {

            foreach (AssetBatchElement element in imageLists)
            {
                // Checked again because the dictionary may have changed since the list was built:
                // the second copy of a repeated key is skipped, since its first copy was just
                // registered.
                if (!LightmapManager.Instance.lightmapImages.ContainsKey(element.path) )
                {
                    LightmapImageEntity entity = new LightmapImageEntity();
                    Object obj = assetTexLoader.Pop(element.path);
                    entity.LoadSync(element.path, obj);
                    LightmapManager.Instance.lightmapImages[element.path] = entity;
                }
            }

            if (callback != null)
            {
                // The callback gets the id given to the constructor and the prefab object popped
                // in the first stage.
                callback(this.mapId, mapObj);
            }
        }
    }
}
