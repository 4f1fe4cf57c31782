/*
 * Keeps a process-wide pool of inactive GameObjects grouped by string key. Each key is backed by a
 * first-in-first-out queue that GetQueue creates on first use. Push deactivates an object and
 * queues it, stamped with the current frame. Pop hands back the oldest object only once a later
 * frame has begun. Clear destroys one key's objects, and ClearAll does so for every key before
 * dropping all queues.
 */
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class MapEffectPoolItem
    {
        public bool isUse;
        public GameObject obj;
    }
    
    public class MapEffectManager
    {
        public static MapEffectManager Instance = new MapEffectManager();

        private MapEffectManager()
        {
        }

        private Dictionary<string, Queue<PoolItem>> dicPoolQueue = new Dictionary<string, Queue<PoolItem>>();

        public Queue<PoolItem> GetQueue(string poolKey)
        {
            Queue<PoolItem> queue;
            if (dicPoolQueue.TryGetValue(poolKey, out queue) == false)
            {
                queue = new Queue<PoolItem>();
                dicPoolQueue[poolKey] = queue;
            }
            return queue;
        }

        public GameObject Pop(string poolKey)
        {
            var queue = GetQueue(poolKey);
            // Only the oldest entry is checked. If it was pushed this frame, null is returned even
            // when more entries wait, since later ones are at least as new. Example: an object
            // pushed on frame 10 gives null from Pop on frame 10 and the object on frame 11.
            PoolItem item = queue.Count > 0 ? queue.Peek() : null;
            if (item != null && item.poolFrameCount < Time.frameCount)
            {
                item = queue.Dequeue();
                item.poolFrameCount = 0;
                return item.gameObject;
            }
            return null;
        }

        public void Push(string poolKey, GameObject gameObject)
        {
            gameObject.SetActive(false);

            PoolItem item = new PoolItem();
            item.timestamp = Utils.GetTimeInSecond();
            item.gameObject = gameObject;
            item.poolFrameCount = Time.frameCount;

            var queue = GetQueue(poolKey);
            queue.Enqueue(item);
        }

        public void Clear(string poolKey)
        {
            var queue = GetQueue(poolKey);
            PoolItem item = null;
            while (queue.TryPeek(out item))
            {
                item = queue.Dequeue();
                if (item == null)
                    break;
                
                Object.Destroy(item.gameObject);
            }

            queue.Clear();
        }

        public void ClearAll()
        {
            foreach (var pair in dicPoolQueue)
            {
                // Clear looks up a key that already exists, so GetQueue adds nothing to the
                // dictionary being enumerated here.
                Clear(pair.Key);
            }
            dicPoolQueue.Clear();
        }
    }
}
