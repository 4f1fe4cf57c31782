/*
 * Queues effect instantiation requests and fulfils every queued one on the next Update call. Each
 * AddInstantBy method wraps its arguments in an EffectInstance under a fresh id. Update gets the
 * object from an asset loader (and caches it per path), from a pooled object, or by cloning the
 * first cached object, then hands it, or null, to the request's callback. Remove cancels a request
 * before Update reaches it. The class also hosts EffectHostable instances until they report
 * completion, and ResetData clears caches, queue, hosted effects, id and EffectDefine's counters.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class EffectManager
    {
        // id
        private int id;

        // 缓存特效对象
        private Dictionary<string, FifoMap<int, GameObject>> cacheObjects = new Dictionary<string, FifoMap<int, GameObject>>();

        // 等待特效队列
        private FifoMap<int, EffectInstance> waitInstants = new FifoMap<int, EffectInstance>();

        // 最大实例化数目
        private int maxInstant = KvData.WebIos ? 10 : 10;

        // 托管效果
        private Dictionary<int, EffectHostable> hostingEffects = new Dictionary<int, EffectHostable>();

        /// <summary>
        /// Single shared instance; SceneEffect goes through it for queuing and the debug tally.
        /// </summary>
        public static EffectManager Instance = new EffectManager();
        
        /// <summary>
        /// Debug tally of live SceneEffects per config id, kept by SceneEffect's Play and __delete.
        /// </summary>
        public Dictionary<int, int> dicEffect = new Dictionary<int, int>();
        
        /// <summary>
        /// 特效是否存在
        /// </summary>
        public bool ExistEffect(string effectPath)
        {
            FifoMap<int, GameObject> dict = null;
            // A path whose FIFO map has been emptied by RemoveCache counts as absent.
            if (cacheObjects.TryGetValue(effectPath, out dict) && dict.Count > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 得到缓存对象（第一个）
        /// </summary>
        public GameObject GetCahceObject(string effectPath)
        {
            FifoMap<int, GameObject> dict = null;
            if (cacheObjects.TryGetValue(effectPath, out dict) && dict.Count > 0)
            {
                // The head is the oldest object cached under the path, since AddCache pushes to
                // the back.
                return dict.HeadValue();
            }

            return null;
        }

        /// <summary>
        /// 添加缓存
        /// </summary>
        public void AddCache(string effectPath, GameObject obj)
        {
            FifoMap<int, GameObject> dict = null;
            if (!cacheObjects.TryGetValue(effectPath, out dict))
            {
                dict = new FifoMap<int, GameObject>();
                cacheObjects[effectPath] = dict;
            }

            // Objects are keyed by Unity instance id, which RemoveCache must be given to drop the
            // same entry.
            int cacheKey = obj.GetInstanceID();
            dict.PushBack(cacheKey, obj);
        }

        /// <summary>
        /// 移除缓存
        /// </summary>
        public void RemoveCache(string effectPath, int objectId)
        {
            FifoMap<int, GameObject> dict = null;
            if (cacheObjects.TryGetValue(effectPath, out dict))
            {
                dict.Remove(objectId);
            }
        }

        public int WaitInstantsCount()
        {
            return waitInstants.Count; 
        }
        
        /// <summary>
        /// 添加等待加载的效果
        /// </summary>
        public int AddInstantByPool(GameObject obj, string path, Transform parent, Action<GameObject> cb)
        {
            // The returned id is the handle later passed to Remove to cancel this request.
            id++;
            if (id > Int32.MaxValue)
            {
                id = 0;
            }
            var data = new EffectInstance();
            data.obj = obj;
            data.path = path;
            data.parent = parent;
            data.instantType = EffectDefine.InstantType.Pool;
            data.cb = cb;
            // Pushed to the back, so Update serves requests in the order they were queued.
            waitInstants.PushBack(id, data);
            return id;
        }
        
        /// <summary>
        /// 添加等待加载的效果
        /// </summary>
        public int AddInstantByLoader(AssetBatchLoader loader, string path, Transform parent, Action<GameObject> cb, int assetId)
        {
            id++;
            if (id > Int32.MaxValue)
            {
                id = 0;
            }
            var data = new EffectInstance();
            data.loader = loader;
            data.path = path;
            data.parent = parent;
            data.instantType = EffectDefine.InstantType.Loader;
            data.cb = cb;
            data.assetId = assetId;
            waitInstants.PushBack(id, data);
            return id;
        }

        /// <summary>
        /// 添加等待加载的效果
        /// </summary>
        public int AddInstantByObject(GameObject obj, string path, Transform parent, Action<GameObject> cb)
        {
            id++;
            if (id > Int32.MaxValue)
            {
                id = 0;
            }
            var data = new EffectInstance();
            data.obj = obj;
            data.path = path;
            data.parent = parent;
            data.instantType = EffectDefine.InstantType.Object;
            data.cb = cb;
            waitInstants.PushBack(id, data);
            return id;
        }


        /// <summary>
        /// 移除对应的id
        /// </summary>
        public void Remove(int id)
        {
            // An unknown or already processed id is ignored; SceneEffect calls this when it is
            // deleted while its request is still pending, so its callback never reaches a deleted
            // effect.
            if (waitInstants.Contains(id))
            {
                waitInstants.Remove(id);
                return;
            }
        }

        /// <summary>
        /// Drains the whole queue in one call, oldest first; each visited request's callback runs
        /// once, with null when the parent is gone or no object could be produced.
        /// </summary>
        public void Update()
        {
            if (waitInstants.Count <= 0)
            {
                return;
            }

            var index = 0;
            var node = waitInstants.First();
            while (node != null)
            {
                var data = node.Value;
                index++;
                var value = data.Value;
                // A destroyed parent Transform also compares equal to null under Unity's equality,
                // so requests whose host was removed end here.
                if (value.parent == null)
                {
                    PrintUtils.LogColorFormat("effect[{0}] parent is nil, skip instantiate", value.path);
                    value.cb.Invoke(null);
                }
                else
                {
                    GameObject obj = null;
    
                    if (value.instantType == EffectDefine.InstantType.Loader)
                    {
                        // The loaded object is also cached under its path so later Object requests
                        // can clone it.
                        obj = value.loader.Pop(value.path, value.parent) as GameObject;
                        if (obj)
                        {
                            AddCache(value.path, obj);
                        }
                    }
                    else if (value.instantType == EffectDefine.InstantType.Pool)
                    {
                        obj = value.obj;
                    }
                    else if (value.instantType == EffectDefine.InstantType.Object)
                    {
                        // With nothing cached for the path, obj stays null and the callback
                        // receives null.
                        GameObject _obj = GetCahceObject(value.path);
                        if (_obj != null)
                        {
                            obj = AssetMgrProxy.Instance.CloneGameObjectByParent(_obj, value.parent);
                        }
                    }
    
                    if (!obj)
                    {
                        PrintUtils.LogFormat("effect[{0}] is nil data.instantType:{1}", value.path, value.instantType);
                    }

                    value.cb.Invoke(obj);
                }
    
                // The next node is saved before the current key is removed, so the walk goes on
                // past the removed entry.
                node = node.Next;
                waitInstants.Remove(data.Key);
            }
        }

        /// <summary>
        /// Hosted effects are copied to an array first, so the dictionary is not enumerated while
        /// each one is deleted.
        /// </summary>
        public void ResetData()
        {
            // 重置缓存对象
            foreach (var item in cacheObjects)
            {
                item.Value.Clear();
            }

            cacheObjects.Clear();

            // 清空等待队列
            waitInstants.Clear();

            // 清空正在托管的特效
            EffectHostable[] effects = new EffectHostable[hostingEffects.Values.Count];
            hostingEffects.Values.CopyTo(effects, 0);
            foreach (var effect in effects)
            {
                effect.DeleteMe();
            }

            effects = null;

            hostingEffects.Clear();

            // 还原最大实例化数
            maxInstant = 1;

            // 初始化id
            id = 0;
            
            // 特效数量统计清理
            EffectDefine.ClearEffectNumInfo();
            EffectDefine.ClearEntityHitEffectNumInfo();
        }

        /// <summary>
        /// Registers HostingEffectComplete as the effect's completion callback and stores the
        /// effect by id, replacing any entry with the same id.
        /// </summary>
        public void AddHostingEffect(EffectHostable effect)
        {
            effect.SetComplete(HostingEffectComplete);
            hostingEffects[effect.id] = effect;
        }

        /// <summary>
        /// An id no longer hosted, for example after ResetData, is ignored; otherwise the effect is
        /// deleted and dropped.
        /// </summary>
        private void HostingEffectComplete(int id, int assetId)
        {
            EffectHostable effect;
            if (!hostingEffects.TryGetValue(id, out effect))
            {
                return;
            }

            effect.DeleteMe();
            hostingEffects.Remove(id);
        }

        /// <summary>
        /// Sum over dicEffect; two live effects of id 5 and one of id 7 give 3.
        /// </summary>
        public int GetTotalEffectCount()
        {
            int total = 0;
            foreach (var item in dicEffect)
            {
                total += item.Value;
            }

            return total;
        }
    }
}
