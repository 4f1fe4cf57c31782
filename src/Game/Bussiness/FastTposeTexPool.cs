/*
 * Holds Texture references in per-key FIFO queues; Pop returns the oldest or null, and Push
 * enqueues. Clear never destroys the textures: it only lowers the AssetMgrProxy reference count
 * for the key once per dropped texture. ClearAll applies Clear to every key and then removes all
 * keys.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class FastTposeTexPool
    {
        public static FastTposeTexPool Instance = new FastTposeTexPool();

        private Dictionary<string, Queue<Texture>> dicPoolQueue = new Dictionary<string, Queue<Texture>>();

        #region 基础操作

        public Queue<Texture> GetQueue(string poolKey)
        {
            Queue<Texture> queue = null;
            if (!dicPoolQueue.TryGetValue(poolKey, out queue))
            {
                queue = new Queue<Texture>();
                dicPoolQueue[poolKey] = queue;
            }
            return queue;
        }

        public Texture Pop(string poolKey)
        {
            var queue = GetQueue(poolKey);
            var tempObj = queue.Count > 0 ? queue.Peek() : null;
            if(tempObj != null)
            {
                return queue.Dequeue();
            }
            return null;
        }

        public void Push(string poolKey, Texture poolItem)
        {
            var queue = GetQueue(poolKey);
            queue.Enqueue(poolItem);
        }

        public void Clear(string poolKey)
        {
            var queue = GetQueue(poolKey);
            // Example: two queued textures under one key lower that key's count twice and leave
            // the Texture objects themselves untouched.
            while (queue.TryDequeue(out Texture poolItem))
            {
                AssetMgrProxy.Instance.DecreaseReferenceCount(poolKey);
            }
            queue.Clear();
        }

        public void ClearAll()
        {
            foreach (KeyValuePair<string, Queue<Texture>> it in dicPoolQueue)
            {
                Clear(it.Key);
            }
            dicPoolQueue.Clear();
        }

        #endregion


    }
}
