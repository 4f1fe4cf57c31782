/*
 * Recycles model GameObjects per key in FIFO order. Push reparents each object under one of five
 * BattleDefine.emptyEffectNode parents in rotation and queues it without changing its active
 * state, and Pop returns the oldest queued object as it is. Clear destroys the queued objects, and
 * ClearAll does so for every key before dropping them.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class FastTposeModelPool
    {
        public static FastTposeModelPool Instance = new FastTposeModelPool();

        private Dictionary<string, Queue<GameObject>> dicPoolQueue = new Dictionary<string, Queue<GameObject>>();

        /// <summary>
        /// Rotation counter for GetParent; ClearAll leaves it unchanged, so rotation carries on
        /// where it stopped.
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
            // Pop neither reactivates nor reparents, so the caller receives the object still under
            // its pool parent.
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
            // Example: six pushes in a row use nodes 0, 1, 2, 3 and 4 and then node 0 again.
            int idx = counter % 5;
            //一个父节点背景下面的子节点如果设置过多也会影响显示效率。
            Transform parent = BattleDefine.emptyEffectNode[idx];
            counter++;
            return parent;
        }

        #endregion


    }
}
