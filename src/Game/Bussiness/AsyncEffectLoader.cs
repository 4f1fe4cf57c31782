/*
 * Loads one effect prefab asynchronously through an AssetBatchLoader and places it under a new
 * wrapper GameObject. AsyncEffectLoaderSetting carries the options, and the constructor copies
 * them once. Load creates the wrapper and starts the batch. When the batch finishes, BuildEffect
 * attaches the wrapper to the requested parent, nests the effect inside it, applies visibility,
 * layer and sorting order, and then calls the callback. __delete destroys both objects and the
 * loader, and after that a late completion does nothing.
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
    /// Option bag read once by the AsyncEffectLoader constructor; changing it later does not affect
    /// a loader that already exists. active defaults to true here.
    /// </summary>
    public class AsyncEffectLoaderSetting
    {
        public bool active = true;
        public int effectId;
        public string path;
        public Action<GameObject> callback;
        public Transform parent = null;
        public int? sorterOrder = null;
        public bool isUI = false;           //是否是ui特效
        public bool isParent = false;           //是否继承parent坐标
        public int? layer = null;           //图层
    }

    /// <summary>
    /// 异步特效加载
    /// </summary>
    public class AsyncEffectLoader : BaseClass
    {
        //特效id
        public int effectId;
        //回调
        private Action<GameObject> callback;
        //父节点
        private Transform parent;
        //显示顺序
        private int? sorterOrder;
        //是否继承parent坐标
        private bool isParent = false;
        //是否激活
        private bool active = false;
        //是否是UI
        private bool isUI = false;
        //路径
        private string path;
        //图层
        private int? layer = null;

        //特效对象
        public GameObject effectObject;
        //特效变换组件
        public Transform effectTransform;
        /// <summary>
        /// Wrapper created by Load. The loaded effect is nested under it, and it is the object
        /// placed under parent and destroyed together with the loader.
        /// </summary>
        public GameObject rootObject;
        public Transform rootTransform;
        //资源加载器
        private AssetBatchLoader assetLoader;
        //加载中标志位
        public bool isLoading = false;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="setting"></param>
        public AsyncEffectLoader(AsyncEffectLoaderSetting setting)
        {
            effectId = setting.effectId;
            callback = setting.callback;
            parent = setting.parent;
            sorterOrder = setting.sorterOrder;
            isUI = setting.isUI;
            path = setting.path;
            isParent = setting.isParent;
            active = setting.active;
            layer = setting.layer;
        }

        /// <summary>
        /// Clearing assetLoader here is what makes a BuildEffect call arriving after deletion
        /// return at its first check.
        /// </summary>
        protected override void __delete()
        {
            if (effectObject != null)
            {
                Object.Destroy(effectObject);
                effectObject = null;
            }
            if (rootObject != null)
            {
                Object.Destroy(rootObject);
                rootObject = null;
            }
            if (assetLoader != null)
            {
                assetLoader.DeleteMe();
                assetLoader = null;
            }
            base.__delete();
        }

        /// <summary>
        /// 外部调用接口 开始加载资源
        /// </summary>
        /// <returns></returns>
        public void Load()
        {
            // For UI effects the root gets a RectTransform stretched to fill its parent: anchors 0
            // to 1, centred pivot, zero offsets.
            rootObject = new GameObject();
            if (isUI)
            {
                RectTransform rect = rootObject.AddComponent<RectTransform>();
                rect.anchorMin = Vector2.zero;
                rect.anchorMax = Vector2.one;
                rect.pivot = new Vector2(0.5f, 0.5f);
                rect.anchoredPosition = Vector2.zero;
                rect.offsetMin = Vector2.zero;
                rect.offsetMax = Vector2.zero;
            }
            rootTransform = rootObject.transform;
            rootObject.name = string.Format("Effect_{0}", effectId);

            // Stays true until BuildEffect finishes.
            isLoading = true;
            List<AssetBatchElement> resList = new List<AssetBatchElement>()
            {
                new AssetBatchElement() { path = path, type = AssetType.Prefab },
            };
            Action listenter = () => { BuildEffect(); };
            assetLoader = new AssetBatchLoader();
            // The batch loader calls BuildEffect once the single prefab entry has loaded.
            assetLoader.AddListener(listenter);
            assetLoader.LoadAll(resList);
        }

        private void BuildEffect()
        {
            if (assetLoader == null)
                return;
            // The root is reset before it is reparented. With isParent false, SetParent keeps
            // these local values, so the root sits at the parent's origin. With true it keeps the
            // current world pose instead, which is the world origin for this unparented new
            // object, and recomputes the local values to match.
            rootTransform.localPosition = Vector3.zero;
            rootTransform.localScale = Vector3.one;
            rootTransform.localEulerAngles = Vector3.zero;

            if (parent != null)                             //如果父节点为空则不设置
            {
                rootTransform.SetParent(parent, isParent);
            }
            effectObject = assetLoader.Pop(path) as GameObject;
            effectObject.name = string.Format("Effect_{0}", effectId);
            effectTransform = effectObject.transform;
            // Parented with worldPositionStays false and then reset, so the effect sits exactly on
            // the root.
            effectTransform.SetParent(rootTransform, false);
            effectTransform.localPosition = Vector3.zero;
            effectTransform.localScale = Vector3.one;
            effectTransform.localEulerAngles = Vector3.zero;
            // Applies the visibility last requested, including a SetActive call made while loading
            // was still in progress.
            effectObject.SetSmartActive(active);
            if (layer != null)
            {
                BaseUtils.ChangeLayers(effectObject, (int)layer);
            }
            if (sorterOrder != null)
            {
                UIUtils.SetEffectSortingOrder(effectObject, (int)sorterOrder);
            }
            // Cleared before the callback runs, so the callback sees a finished loader.
            isLoading = false;
            if (callback != null)
            {
                callback(effectObject);
            }
        }

        /// <summary>
        /// 设置特效是否可见
        /// </summary>
        /// <param name="flag"></param>
        public void SetActive(bool flag)
        {
            // Before the effect exists only the flag is stored, and BuildEffect applies it later.
            if (effectObject == null)
            {
                active = flag;
                return;
            }
            effectObject.SetSmartActive(flag);
            active = flag;
        }
    }
}
