/*
 * Loads a batch of assets through AssetManager, holds one reference on each asset that arrives,
 * and hands them out one at a time. LoadAll copies the caller's list into resList and resListDict,
 * skipping repeated paths, then LoadAssetByPriority requests each entry in list order with a load
 * callback chosen by its AssetType. Each load callback stores the asset on the matching entry,
 * adds a reference for a non-null asset and runs that entry's own callback. Once no entry is left
 * unloaded, it clears isLoading and fires the listeners added with AddListener. Pop is meant for
 * after that: it drops the held reference and returns the asset or, for a prefab, a new instance.
 * Deleting the loader mid-load only sets cancel, and the final load callback then deletes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Game.Logic;
using Game.Asset;

namespace Game.Bussiness
{
    /// <summary>
    /// One request in a batch; LoadAll copies each of these field by field, so changes made later
    /// to the caller's instance do not reach the loader.
    /// </summary>
    public class AssetBatchElement
    {
        public string path;

        /// <summary>
        /// Selects the load callback in LoadAssetByPriority; Prefab, Object and Asset are
        /// requested, and any other value is logged as an error and not requested.
        /// </summary>
        public AssetType type;

        /// <summary>
        /// Called with the element's path from the load callback, right after the asset is stored
        /// and before the batch completion check.
        /// </summary>
        public Action<string> callback;

        public int priority = 1;

        /// <summary>
        /// Set by a load callback and cleared by Pop; while it is non-null the loader holds one
        /// reference for the path, which __delete releases.
        /// </summary>
        public object asset;

        /// <summary>
        /// 回收配置 0 = 自己上层控制 1 = 不存在立刻删除 2 = 时间删除  3 = 立刻删除不存时候
        /// </summary>
        public int holdTime = 15;//加载回收类型

        /// <summary>
        /// Passed on to AssetManager; LoadAssetByPriority replaces zero or negative values with 1.
        /// </summary>
        public int loadType;//加载策略

        /// <summary>
        /// 标记是否已经加载完成了
        /// </summary>
        public bool isloaded;
    }

    /// <summary>
    /// Groups elements that share one priority; CompareTo orders groups by ascending priority, so a
    /// group with 1 sorts before one with 3.
    /// </summary>
    internal class AssetBatchPriorityElement : IComparable<AssetBatchPriorityElement>
    {
        public int priority;

        public List<AssetBatchElement> list;
        public int CompareTo(AssetBatchPriorityElement other)
        {
            return priority.CompareTo(other.priority);
        }
    }
    /// <summary>
    /// Each instance registers itself with TotalAssetLoaderManager in both constructors and
    /// unregisters in __delete.
    /// </summary>
    public class AssetBatchLoader : BaseClass
    {
        /// <summary>
        /// 资源表
        /// </summary>
        protected List<AssetBatchElement> resList;

        /// <summary>
        /// 共享缓存资源
        /// </summary>
        protected Dictionary<string, bool> resDict = new Dictionary<string, bool>();

        /// <summary>
        /// 单立资源缓存，更快的处理数据
        /// </summary>
        protected Dictionary<string, AssetBatchElement> resListDict = new Dictionary<string, AssetBatchElement>();


        /// <summary>
        /// Holds the listeners from AddListener; it fires when the batch completes or when LoadAll
        /// has nothing to load, and __delete deletes it and sets it to null.
        /// </summary>
        EventLib eventLib = new EventLib();

        /// <summary>
        /// 是否正在下载
        /// </summary>
        public bool isLoading = false;

        Action completedCallback;

        /// <summary>
        /// 是否提前销毁对象，面加载后会正式销毁
        /// </summary>
        bool cancel = false;
        int counter = 0;
        const bool isDebug = false;
        /// <summary>
        /// When true, a path repeated in LoadAll is logged as an error; otherwise the repeat is
        /// skipped without a message.
        /// </summary>
        bool isShowWraning;

        public AssetBatchLoader()
        {
            TotalAssetLoaderManager.RegisterAssetLoader(this);
        }

        public AssetBatchLoader(bool isShowWraning)
        {
            this.isShowWraning = isShowWraning;
            TotalAssetLoaderManager.RegisterAssetLoader(this);
        }

        /// <summary>
        /// While a load is running, only cancel is set and base.__delete is not reached; the last
        /// load callback sees cancel and calls DeleteMe, which runs this again with isLoading
        /// false. On that path one reference is released for each element whose asset was not taken
        /// by Pop.
        /// </summary>
        protected override void __delete()
        {
            TotalAssetLoaderManager.UnRegisterAssetLoader(this);
            if (eventLib != null)
            {
                eventLib.DeleteMe();
                eventLib = null;
            }
            if (isLoading)
            {
                cancel = true;
            }
            else
            {
                if (resList != null)
                {
                    foreach (AssetBatchElement p in resList)
                    {
                        if (p.asset != null)
                        {
                            AssetManager.DecreaseReferenceCount(p.path);
                        }
                    }
                }
                base.__delete();
            }
        }

        public void AddListener(Action callback)
        {
            eventLib.Add(callback);
        }

        public void RemoveListener(Action callback)
        {
            eventLib.Remove(callback);
        }

        /// <summary>
        /// Builds a fresh resList but keeps resListDict, so a path seen in an earlier LoadAll on
        /// the same loader counts as a repeat and is skipped. A null list leaves resList empty.
        /// </summary>
        private void CopyAssetBatchElement(List<AssetBatchElement> list)
        {
            resList = new List<AssetBatchElement>();
            if (list == null)
            {
                return;
            }
            foreach (AssetBatchElement batch in list)
            {
                AssetBatchElement repeatElement;
                // The first entry for a path wins; for input [a, b, a] the copy is [a, b].
                if (resListDict.TryGetValue(batch.path, out repeatElement))
                {
                    if (isShowWraning)
                    {
                        PrintUtils.LogError("注意,存在重复资源加载:" + batch.path);
                    }
                    continue;
                }
                AssetBatchElement element = new AssetBatchElement();
                element.path = batch.path;
                element.type = batch.type;
                element.callback = batch.callback;
                element.priority = batch.priority;
                element.asset = batch.asset;
                element.holdTime = batch.holdTime;
                element.loadType = batch.loadType;
                element.isloaded = batch.isloaded;
                resList.Add(element);
                resListDict.Add(element.path, element);
            }
        }

        /// <summary>
        /// With nothing to load (a null or empty list, or only repeats), the listeners fire right
        /// away inside this call; otherwise completion is reported by the load callback that marks
        /// the last element.
        /// </summary>
        public void LoadAll(List<AssetBatchElement> list)
        {
            CopyAssetBatchElement(list);
            //资源不存在
            if (resList.Count <= 0)
            {
                isLoading = false;
                eventLib.Fire();
            }
            else
            {
                LoadAssetByPriority();
            }
        }

        /// <summary>
        /// Each path goes into resDict before its request, so Contain is true while loading.
        /// holdTime 0 becomes 2 and loadType 0 or less becomes 1; an element with holdTime 0 and
        /// loadType 0 is requested with 2 and 1. Priority does not change the request order.
        /// </summary>
        private void LoadAssetByPriority()
        {
            isLoading = true;
            foreach (AssetBatchElement resData in resList)
            {
                resDict[resData.path] = true;
                int holdTime = 2;
                if (resData.holdTime != 0)
                {
                    holdTime = resData.holdTime;
                }

                int loadType = 1;
                if (resData.loadType > 0)
                {
                    loadType = resData.loadType;
                }

                if (resData.type == AssetType.Prefab)
                {
                    AssetManager.GetGameObjectFast(resData.path, holdTime, OnGameObjectLoaded, loadType);
                }
                else if (resData.type == AssetType.Object)
                {
                    AssetManager.GetGameObjectFast(resData.path, holdTime, OnObjectLoaded, loadType);
                }
                else if (resData.type == AssetType.Asset)
                {
                    AssetManager.GetGameObjectFast(resData.path, holdTime, OnAssetLoaded, loadType);
                }
                else
                {
                    PrintUtils.LogErrorFormat("非法资源类型[path:{0}][type:{1}]", resData.path, resData.type);
                }
            }
        }

        /// <summary>
        /// One pass over resList both finds the element for path and checks whether any other
        /// element is still unloaded; the batch counts as complete only when none is. A null asset
        /// is still marked loaded but gets no reference.
        /// </summary>
        void OnGameObjectLoaded(UnityEngine.Object obj, string path)
        {
            bool isLoaded = true;
            // resList is null only before the first LoadAll, so a callback arriving then is
            // ignored.
            if (resList == null)
            {
                return;
            }
            foreach (AssetBatchElement element in resList)
            {
                if (element.path == path)
                {
                    element.asset = obj;
                    element.isloaded = true;
                    if (element.asset != null)
                    {
                        AssetMgrProxy.Instance.IncreaseReferenceCount(path);
                    }
                    if (element.callback != null)
                    {
                        element.callback(element.path);
                    }
                }
                else
                {
                    if(element.isloaded == false)
                    {
                        isLoaded = false;
                    }
                }
            }
            if (isLoaded)
            {
                // A cancelled loader deletes itself here instead of firing listeners; that
                // DeleteMe runs __delete with isLoading already false, so the references just
                // added are released.
                if (cancel == true)
                {
                    isLoading = false;
                    this.DeleteMe();
                    return;
                }
                isLoading = false;
                eventLib.Fire();
            }
            if (isLoading == false && completedCallback != null)
            {
                completedCallback();
                completedCallback = null;
            }

        }

        /// <summary>
        /// Same steps as OnGameObjectLoaded; the two differ only in which AssetType requests them.
        /// </summary>
        void OnObjectLoaded(UnityEngine.Object obj, string path)
        {
            bool isLoaded = true;
            if (resList == null)
            {
                return;
            }
            foreach (AssetBatchElement element in resList)
            {
                if (element.path == path)
                {
                    element.asset = obj;
                    element.isloaded = true;
                    if (element.asset != null)
                    {
                        AssetMgrProxy.Instance.IncreaseReferenceCount(path);
                    }
                    if (element.callback != null)
                    {
                        element.callback(element.path);
                    }
                }
                else
                {
                    if (element.isloaded == false)
                    {
                        isLoaded = false;
                    }
                }
            }
            if (isLoaded)
            {
                if (cancel == true)
                {
                    isLoading = false;
                    this.DeleteMe();
                    return;
                }
                isLoading = false;
                eventLib.Fire();
            }
            if (isLoading == false && completedCallback != null)
            {
                completedCallback();
                completedCallback = null;
            }

        }

        /// <summary>
        /// The loaded object is stored as the asset, and one reference is added when it is not
        /// null, so Pop returns the object.
        /// </summary>
        void OnAssetLoaded(UnityEngine.Object obj, string path)
        {
            bool isLoaded = true;
            if (resList == null)
            {
                return;
            }
            foreach (AssetBatchElement element in resList)
            {
                if (element.path == path)
                {
                    element.asset = obj;
                    element.isloaded = true;
                    if (element.asset != null)
                    {
                        AssetMgrProxy.Instance.IncreaseReferenceCount(path);
                    }
                    if (element.callback != null)
                    {
                        element.callback(element.path);
                    }
                }
                else
                {
                    if (element.isloaded == false)
                    {
                        isLoaded = false;
                    }
                }
            }
            if (isLoaded)
            {
                if (cancel == true)
                {
                    isLoading = false;
                    this.DeleteMe();
                    return;
                }
                isLoading = false;
                eventLib.Fire();
            }
            if (isLoading == false && completedCallback != null)
            {
                completedCallback();
                completedCallback = null;
            }

        }


        /// <summary>
        /// A call during loading only logs and carries on. An unknown path gives null. The held
        /// reference is released first; a prefab is then instantiated under parent, given an
        /// auto-releaser for its path, and its stored asset cleared, so a second Pop of that path
        /// logs and returns an empty new GameObject. Other types return the stored object and clear
        /// it, so a second Pop returns null.
        /// </summary>
        public UnityEngine.Object Pop(string path, Transform parent = null, bool instantiateInWorldSpace = false)
        {
            if (isLoading == true)
            {
                PrintUtils.LogError("非法操作，资源正在加载中不可拿出数据");
            }
            AssetBatchElement element;
            if (!resListDict.TryGetValue(path, out element))
            {
                return null;
            }
            if (element.asset != null)
            {
                AssetManager.DecreaseReferenceCount(path);
            }
            object target = element.asset;
            if (element.type == AssetType.Prefab && target != null)
            {

                GameObject result;
                // The two-argument Instantiate behaves like passing false for world space.
                if (!instantiateInWorldSpace)
                {
                    result = (GameObject)GameObject.Instantiate((UnityEngine.Object)target, parent);
                }
                else
                {
                    result = (GameObject)GameObject.Instantiate((UnityEngine.Object)target, parent, instantiateInWorldSpace);
                }

                AssetManager.AddAssetAutoReleaser(result, element.path);
                element.asset = null;
                return result;
            }
            else if (element.type == AssetType.Prefab && target == null)
            {
                PrintUtils.LogError("非法操作，资源已被取出，或资源为空" + element.path);
                return new GameObject();
            }
            else
            {
                element.asset = null;
                return (UnityEngine.Object)target;
            }
        }

        /// <summary>
        /// True for every path that reached LoadAssetByPriority on this loader, whether it loaded
        /// or not, and it stays true after Pop; repeats skipped in LoadAll are not added.
        /// </summary>
        public bool Contain(string path)
        {
            return resDict.ContainsKey(path);
        }
    }
}
