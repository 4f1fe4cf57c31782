/*
 * Keeps RuntimeAnimatorController objects in per-key FIFO queues for reuse. Push enqueues without
 * checks and Pop returns the oldest entry or null. Clear does not destroy controllers; it lowers
 * the AssetMgrProxy reference count for the key once per item it drops, and ClearAll does this for
 * every key before forgetting them all.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class FastTposeAnimPool
    {
        public static FastTposeAnimPool Instance = new FastTposeAnimPool();

        private Dictionary<string, Queue<RuntimeAnimatorController>> dicPoolQueue = new Dictionary<string, Queue<RuntimeAnimatorController>>();

        #region 基础操作

        public Queue<RuntimeAnimatorController> GetQueue(string poolKey)
        {
            Queue<RuntimeAnimatorController> queue = null;
            // A missing key gets an empty queue, so Pop and Clear on a new key simply find
            // nothing.
            if (!dicPoolQueue.TryGetValue(poolKey, out queue))
            {
                queue = new Queue<RuntimeAnimatorController>();
                dicPoolQueue[poolKey] = queue;
            }
            return queue;
        }

        public RuntimeAnimatorController Pop(string poolKey)
        {
            var queue = GetQueue(poolKey);
            var tempObj = queue.Count > 0 ? queue.Peek() : null;
            // A null at the head is left in place and reported the same as an empty queue.
            if (tempObj != null)
            {
                return queue.Dequeue();
            }
            return null;
        }

        public void Push(string poolKey, RuntimeAnimatorController poolItem)
        {
            var queue = GetQueue(poolKey);
            queue.Enqueue(poolItem);
        }

        public void Clear(string poolKey)
        {
            var queue = GetQueue(poolKey);
            // Example: three controllers queued under one key lower that key's count three times.
            while (queue.TryDequeue(out RuntimeAnimatorController poolItem))
            {
                AssetMgrProxy.Instance.DecreaseReferenceCount(poolKey);
            }
            queue.Clear();
        }

        public void ClearAll()
        {
            foreach (KeyValuePair<string, Queue<RuntimeAnimatorController>> it in dicPoolQueue)
            {
                Clear(it.Key);
            }
            dicPoolQueue.Clear();
        }

        #endregion


    }
}
