/*
 * Holds Mesh objects in per-key FIFO queues, handing back the oldest on Pop and null when a key
 * has none. Clear both destroys each mesh and lowers the AssetMgrProxy reference count for its
 * key, once per mesh, so a key with three queued meshes loses three references. ClearAll repeats
 * this for every key and then forgets them.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class FastTposeMeshPool
    {
        public static FastTposeMeshPool Instance = new FastTposeMeshPool();

        private Dictionary<string, Queue<Mesh>> dicPoolQueue = new Dictionary<string, Queue<Mesh>>();

        #region 基础操作

        public Queue<Mesh> GetQueue(string poolKey)
        {
            Queue<Mesh> queue = null;
            if (!dicPoolQueue.TryGetValue(poolKey, out queue))
            {
                queue = new Queue<Mesh>();
                dicPoolQueue[poolKey] = queue;
            }
            return queue;
        }

        public Mesh Pop(string poolKey)
        {
            var queue = GetQueue(poolKey);
            var tempObj = queue.Count > 0 ? queue.Peek() : null;
            if(tempObj != null)
            {
                return queue.Dequeue();
            }
            return null;
        }

        public void Push(string poolKey, Mesh poolItem)
        {
            var queue = GetQueue(poolKey);
            queue.Enqueue(poolItem);
        }

        public void Clear(string poolKey)
        {
            var queue = GetQueue(poolKey);
            // Only meshes still queued are destroyed and counted down here; meshes already taken
            // out by Pop are left to the caller.
            while (queue.TryDequeue(out Mesh poolItem))
            {
                Object.Destroy(poolItem);

                AssetMgrProxy.Instance.DecreaseReferenceCount(poolKey);
            }
            queue.Clear();
        }

        public void ClearAll()
        {
            foreach (KeyValuePair<string, Queue<Mesh>> it in dicPoolQueue)
            {
                Clear(it.Key);
            }
            dicPoolQueue.Clear();
        }

        #endregion


    }
}
