/*
 * Loads a background prefab by name and hands it to UIUtils.AddBigbg under a given parent, then
 * reports the object through a callback. Loading starts inside the constructor, and the batch
 * loader is deleted as soon as its one asset has been handed off. __delete covers the case where
 * the object is deleted before loading finished.
 */
using Game.Logic;
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using Game.Asset;

namespace Game.Bussiness
{
    /// <summary>
    /// 背景加载
    /// </summary>
    public class BigBgLoader : BaseClass
    {
        //bg名字
        private string bgName;
        //bg路径
        private string path;
        //父节点
        private Transform parentTransform;
        //是否适配
        private bool isAdapter = false;
        //列表
        private List<AssetBatchElement> resList;
        //加载器
        private AssetBatchLoader assetLoader;
        //回调
        private Action<GameObject> onCompleteCallback;

        public BigBgLoader(Transform parent, string bgName, bool isAdapter, Action<GameObject> callback)
        {
            this.bgName = bgName;
            parentTransform = parent;
            this.isAdapter = isAdapter;
            onCompleteCallback = callback;
            // For example, bgName "Forest" gives "Textures/BigBgPref/Forest.prefab"; the element
            // carries holdTime 30.
            path = string.Format("Textures/BigBgPref/{0}.prefab", bgName);
            resList = new List<AssetBatchElement>() { new AssetBatchElement() { path = path, type = AssetType.Prefab, holdTime = 30 } };
            Load();
        }

        /// <summary>
        /// The loader is still set here only if SetImage has not run yet.
        /// </summary>
        protected override void __delete()
        {
            if (assetLoader != null)
            {
                assetLoader.DeleteMe();
                assetLoader = null;
            }
            base.__delete();
        }

        private void Load()
        {
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(SetImage);
            assetLoader.LoadAll(resList);
        }
    
        private void SetImage()
        { 
            // The popped object is renamed to bgName and attached with scale 1 and the adapter
            // flag.
            GameObject bigBgPrefabObject = assetLoader.Pop(path) as GameObject;
            bigBgPrefabObject.name = bgName;
            UIUtils.AddBigbg(parentTransform, bigBgPrefabObject, isAdapter, 1f, false);
            if (onCompleteCallback != null)
                onCompleteCallback(bigBgPrefabObject);
            // The loader is no longer needed once its single asset has been handed off.
            if (assetLoader != null)
            {
                assetLoader.DeleteMe();
                assetLoader = null;
            }
        }
    }

}
