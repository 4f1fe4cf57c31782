/*
 * Pools effect GameObjects in two numbered groups, each a map from pool key to a FIFO queue of
 * PoolItem records stamped with the frame and second of their push. Push parks an object under one
 * of five rotating parent nodes and enqueues it. Pop hands back the oldest item only once a later
 * frame has begun. Update, fed elapsed milliseconds, sweeps every 30 seconds and destroys items
 * idle for more than 45 seconds. Destroying an item always first removes it from the EffectManager
 * cache under the same key and instance ID.
 */
using Game.Logic;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class FastGroupEffectPool
    {
        public static FastGroupEffectPool Instance = new FastGroupEffectPool();

        /// <summary>
        /// Round-robin counter for GetParent; ClearAll resets it to 0 so rotation restarts at node
        /// 0.
        /// </summary>
        private int counter = 0;
        /// <summary>
        /// Milliseconds accumulated since the last sweep in Update.
        /// </summary>
        private int checkTimeDelta = 0;

        public const int maxGroup = 2;
        /// <summary>
        /// Index 0 holds group 1 and index 1 holds group 2; callers pass the 1-based group number.
        /// </summary>
        private List<Dictionary<string, Queue<PoolItem>>> aryPoolQueue = new List<Dictionary<string, Queue<PoolItem>>>();

        /// <summary>
        /// Sweep interval in milliseconds, i.e. 30 seconds.
        /// </summary>
        private int maxCheckTime = 30000;

        #region 构造方法

        private FastGroupEffectPool()
        {
            // One dictionary per group, so groupIndex 1 to maxGroup is valid; any other value
            // throws from the list indexer in GetQueue.
            for (int i = 1; i <= maxGroup; i++)
            {
                aryPoolQueue.Add(new Dictionary<string, Queue<PoolItem>>());
            }
        }

        #endregion

        #region 定时清理

        /// <summary>
        /// 定时清理过期的特效
        /// </summary>
        /// <param name="delta">毫秒</param>
        public void Update(int delta)
        {
            checkTimeDelta += delta;
            // Example: with 16 ms frames the sweep runs about once every 1875 calls; any time
            // beyond 30000 is dropped by the reset below.
            if (checkTimeDelta < maxCheckTime) { return; }
            checkTimeDelta = 0;
            long nowSec = Utils.GetTimeInSecond();
            int clearCnt = 0;
            int allCnt = 0;
            for (int i = 0; i < aryPoolQueue.Count; i++)
            {
                int groupIndex = i + 1;
                Dictionary<string, Queue<PoolItem>> dicPoolQueue = aryPoolQueue[i];
                foreach (KeyValuePair<string, Queue<PoolItem>> it in dicPoolQueue)
                {
                    string poolKey = it.Key;
                    Queue<PoolItem> queue = it.Value;
                    allCnt += queue.Count;
                    PoolItem buffItem = null;
                    // Items are enqueued in push order, so timestamps rise from head to tail and
                    // stopping at the first younger item leaves only newer ones behind. Example:
                    // an item pushed at second 100 is removed by a sweep at second 146 but kept at
                    // 145.
                    while (queue.TryPeek(out buffItem) && (nowSec - buffItem.timestamp > 45))
                    {
                        // The key already exists, so GetQueue returns this same queue without
                        // adding to the dictionary being enumerated.
                        PoolItem poolItem = GetQueue(groupIndex, poolKey).Dequeue();
                        poolItem.poolFrameCount = 0;
                        
                        int id = poolItem.gameObject.GetInstanceID();
                        EffectManager.Instance.RemoveCache(poolKey, id);
                        Object.Destroy(poolItem.gameObject);
                        poolItem.gameObject = null;

                        clearCnt++;
                    }
                }
            }
        }

        #endregion

        #region 当前帧缓冲队列

        public Queue<PoolItem> GetQueue(int groupIndex, string poolKey)
        {
            // A key seen for the first time gets an empty queue, so the result is never null and
            // the entry stays until ClearAll.
            Dictionary<string, Queue<PoolItem>> dicPoolQueue = aryPoolQueue[groupIndex - 1];
            Queue<PoolItem> frameCacheQueue = null;
            if (!dicPoolQueue.TryGetValue(poolKey, out frameCacheQueue))
            {
                frameCacheQueue = new Queue<PoolItem>();
                dicPoolQueue[poolKey] = frameCacheQueue;
            }
            return frameCacheQueue;
        }

        #endregion

        #region 基础操作

        public GameObject Pop(int groupIndex, string poolKey)
        {
            var queue = GetQueue(groupIndex, poolKey);
            // Only the head is checked: Push stamps the current frame, so an object pushed in
            // frame 100 can first be popped in frame 101, and until then Pop returns null rather
            // than looking past it.
            PoolItem poolItem = queue.Count > 0 ? queue.Peek() : null;
            if (poolItem != null && poolItem.poolFrameCount < Time.frameCount)  //true只说明了这个对象已经到了回收队列中
            {
                poolItem = queue.Dequeue();
                poolItem.poolFrameCount = 0;

                return poolItem.gameObject;
            }
            return null;
        }

        public void Push(int groupIndex, string poolKey, GameObject gameObject)
        {
            // If PushSimpleObject returns false the object is not queued and stays outside the
            // pool.
            if (LogicUtils.PushSimpleObject(gameObject, GetParent()) == false) { return; }

            var poolItem = new PoolItem();
            poolItem.timestamp = Utils.GetTimeInSecond();
            poolItem.gameObject = gameObject;
            poolItem.poolFrameCount = Time.frameCount;

            var queue = GetQueue(groupIndex, poolKey);
            queue.Enqueue(poolItem);
        }

        public void Clear(int groupIndex, string poolKey)
        {
            var queue = GetQueue(groupIndex, poolKey);
            // The cache entry is removed by key and instance ID while the GameObject still exists,
            // because its ID is read from it.
            while (queue.TryDequeue(out PoolItem poolItem))
            {
                int id = poolItem.gameObject.GetInstanceID();
                EffectManager.Instance.RemoveCache(poolKey, id);

                //这里销毁GameObject不需要执行Unload(false)。
                Object.Destroy(poolItem.gameObject);
                poolItem.gameObject = null;
            }
            queue.Clear();
        }

        public void ClearAll()
        {
            for (int k = 0; k < aryPoolQueue.Count; k++)
            {
                int groupIndex = k + 1;
                Dictionary<string, Queue<PoolItem>> dicPoolQueue = aryPoolQueue[k];

                // Clear only touches keys already present, so the dictionary is not changed during
                // this loop.
                foreach (var kv in dicPoolQueue)
                {
                    Clear(groupIndex, kv.Key);
                }
            }

            // Rebuilding the group dictionaries drops every key and returns the pool to its
            // constructed state.
            aryPoolQueue.Clear();
            for (int i = 1; i <= maxGroup; i++)
            {
                aryPoolQueue.Add(new Dictionary<string, Queue<PoolItem>>());
            }

            checkTimeDelta = 0;
            counter = 0;
        }

        #endregion

        #region 辅助方法

        private Transform GetParent()
        {
            // Example: counter 7 gives node index 2; BattleDefine.emptyEffectNode must hold at
            // least five entries for indices 0 to 4.
            int idx = counter % 5;
            //一个父节点背景下面的子节点如果设置过多也会影响显示效率。
            Transform parent = BattleDefine.emptyEffectNode[idx];
            counter++;
            return parent;
        }

        #endregion

    }
}
