/*
 * Holds Material instances in per-key FIFO queues. Pop returns the oldest queued material or null
 * when the key has none, and Push enqueues without checks. Clear destroys each queued material
 * with Object.Destroy and, unlike the mesh and texture pools, changes no AssetMgrProxy reference
 * count; ClearAll clears every key and then drops them all.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class FastTposeMaterialPool
    {
        public static FastTposeMaterialPool Instance = new FastTposeMaterialPool();

        private Dictionary<string, Queue<Material>> dicPoolQueue = new Dictionary<string, Queue<Material>>();

        #region 基础操作

        public Queue<Material> GetQueue(string poolKey)
        {
            Queue<Material> queue = null;
            // A key seen for the first time gets an empty queue that stays in the dictionary until
            // ClearAll.
            if (!dicPoolQueue.TryGetValue(poolKey, out queue))
            {
                queue = new Queue<Material>();
                dicPoolQueue[poolKey] = queue;
            }
            return queue;
        }

        public Material Pop(string poolKey)
        {
            var queue = GetQueue(poolKey);
            var tempObj = queue.Count > 0 ? queue.Peek() : null;
            if(tempObj != null)
            {
                return queue.Dequeue();
            }
            return null;
        }

        public void Push(string poolKey, Material poolItem)
        {
            var queue = GetQueue(poolKey);
            queue.Enqueue(poolItem);
        }

        public void Clear(string poolKey)
        {
            var queue = GetQueue(poolKey);
            while (queue.TryDequeue(out Material poolItem))
            {
                Object.Destroy(poolItem);
            }
            queue.Clear();
        }

        public void ClearAll()
        {
            foreach (KeyValuePair<string, Queue<Material>> it in dicPoolQueue)
            {
                Clear(it.Key);
            }
            dicPoolQueue.Clear();
        }

        #endregion


    }
}
