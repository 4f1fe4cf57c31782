/*
 * Recycles cloned GameObjects per key in FIFO order. Push hides each clone through
 * ToLuaShortcut.SetSmartActive and moves it under BattleDefine.mapEffectNode1 before queuing it.
 * Pop returns the oldest clone after SetActive(true), so the two calls form a hide and show pair.
 * Clear destroys the queued clones, first removing any Spine RenderExistingMesh component at once,
 * and ClearAll does this for every key before dropping them.
 */
using LuaInterface;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class FastTposeClonePool
    {
        public static FastTposeClonePool Instance = new FastTposeClonePool();

        private Dictionary<string, Queue<GameObject>> dicPoolQueue = new Dictionary<string, Queue<GameObject>>();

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
            var poolItem = queue.Count > 0 ? queue.Peek() : null;
            if(poolItem != null)
            {
                poolItem = queue.Dequeue();
                poolItem.SetActive(true);
                return poolItem;
            }
            return null;
        }

        public void Push(string poolKey, GameObject poolObj)
        {
            ToLuaShortcut.SetSmartActive(poolObj, false);
            // All clones share this single parent node, unlike the model pools that rotate over
            // five.
            poolObj.transform.SetParentNormalized(GetParent());
            var queue = GetQueue(poolKey);
            queue.Enqueue(poolObj);
        }

        public void Clear(string poolKey)
        {
            var queue = GetQueue(poolKey);
            while (queue.TryDequeue(out GameObject poolItem))
            {
                var ren500 = poolItem.GetComponent<Spine.RenderExistingMesh>();
                if( ren500 != null)
                {
                    // DestroyImmediate with allowDestroyingAssets true removes the component at
                    // once, while Object.Destroy on the clone itself is deferred until the end of
                    // the frame.
                    Object.DestroyImmediate(ren500, true);
                }

                Object.Destroy(poolItem);
            }
            queue.Clear();
        }

        public void ClearAll()
        {
            foreach (KeyValuePair<string, Queue<GameObject>> it in dicPoolQueue)
            {
                // Clear does not add keys, so the dictionary is not modified while it is
                // enumerated.
                Clear(it.Key);
            }
            dicPoolQueue.Clear();
        }

        private Transform GetParent()
        {
            return BattleDefine.mapEffectNode1;
        }

        #endregion


    }
}
