/*
 * Recycles vertex model GameObjects per key in FIFO order. Push moves each object under one of
 * five BattleDefine.emptyEffectNode parents in turn and queues it with its active state unchanged,
 * and Pop returns the oldest one or null. Clear destroys every queued object for a key, and
 * ClearAll does this for all keys before dropping them.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;
using Game.Logic;

namespace Game.Bussiness
{
    public class FastVertModelPool
    {
        public static FastVertModelPool Instance = new FastVertModelPool();

        private Dictionary<string, Queue<GameObject>> dicPoolQueue = new Dictionary<string, Queue<GameObject>>();

        /// <summary>
        /// Rotation counter for GetParent; ClearAll does not reset it, so rotation continues across
        /// clears.
        /// </summary>
        private int counter = 0;

        #region 基础操作

        public Queue<GameObject> GetQueue(string poolKey)
        {
            Queue<GameObject> queue = null;
            if (!dicPoolQueue.TryGetValue(poolKey, out queue))
            {
                queue = new Queue<GameObject>();
                dicPoolQueue[poolKey] = queue;
            }
            return queue;
        }

        public GameObject Pop(string poolKey)
        {
            var queue = GetQueue(poolKey);
            // The returned object is neither reparented nor activated; it arrives still under its
            // pool parent node.
            var poolItem = queue.Count > 0 ? queue.Peek() : null;
            if(poolItem != null)
            {
                return queue.Dequeue();
            }
            return null;
        }

        public void Push(string poolKey, GameObject gameObject)
        {
            gameObject.transform.SetParentNormalized(GetParent());
            var queue = GetQueue(poolKey);
            queue.Enqueue(gameObject);
        }

        public void Clear(string poolKey)
        {
            var queue = GetQueue(poolKey);
            while (queue.TryDequeue(out GameObject poolItem))
            {
                Object.Destroy(poolItem);
            }
            queue.Clear();
        }

        public void ClearAll()
        {
            foreach (KeyValuePair<string, Queue<GameObject>> it in dicPoolQueue)
            {
                Clear(it.Key);
            }
            dicPoolQueue.Clear();
        }

        private Transform GetParent()
        {
            // Example: counter 12 gives node index 2; the node array must hold at least five
            // entries for indices 0 to 4.
            int idx = counter % 5;
            //一个父节点背景下面的子节点如果设置过多也会影响显示效率。
            Transform parent = BattleDefine.emptyEffectNode[idx];
            counter++;
            return parent;
        }

        #endregion


    }
}
