/*
 * Recycles BaseView objects per key with a frame delay. Push hides and resets a view and stamps it
 * with the next frame number. Pop returns the head view only once the current frame is past that
 * stamp. Clear destroys queued views through BaseView.Destroy, and ClearAll does so for every key
 * before dropping them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class FastViewPoolItem
    {
        public BaseView view;
        public int poolFrameCount;
    }

    public class FastViewPool
    {
        public static FastViewPool Instance = new FastViewPool();
        public static bool Used = true;

        private Dictionary<string, Queue<BaseView>> dicPoolQueue = new Dictionary<string, Queue<BaseView>>();

        #region 基础操作

        public Queue<BaseView> GetQueue(string poolKey)
        {
            Queue<BaseView> queue = null;
            if (!dicPoolQueue.TryGetValue(poolKey, out queue))
            {
                queue = new Queue<BaseView>();
                dicPoolQueue[poolKey] = queue;
            }
            return queue;
        }

        public BaseView Pop(string poolKey)
        {
            var queue = GetQueue(poolKey);
            // Example: a view pushed in frame 100 is stamped 101, so Pop returns null in frames
            // 100 and 101 and first hands it back in frame 102; only the head is checked, so later
            // views wait behind it.
            BaseView poolItem = queue.Count > 0 ? queue.Peek() : null;
            if (poolItem != null && poolItem.poolFrameCount < Time.frameCount)  //true只说明了这个对象已经到了回收队列中
            {
                poolItem = queue.Dequeue();
                poolItem.poolFrameCount = 0;

                return poolItem;
            }
            return null;
        }

        public void Push(string poolKey, BaseView view)
        {
            view.Hide();
            view.OnReset();
            // The stamp is one frame later than in FastGroupEffectPool, which only waits until the
            // next frame.
            view.poolFrameCount = Time.frameCount + 1;
            var queue = GetQueue(poolKey);
            queue.Enqueue(view);
        }

        public void Clear(string poolKey)
        {
            var queue = GetQueue(poolKey);
            while (queue.TryDequeue(out BaseView poolObj))
            {
                // Views are destroyed as they leave the queue, so an exception part way leaves
                // only the remaining views queued.
                poolObj.Destroy();
            }
            queue.Clear();
        }

        public void ClearAll()
        {
            foreach (KeyValuePair<string, Queue<BaseView>> it in dicPoolQueue)
            {
                Clear(it.Key);
            }
            dicPoolQueue.Clear();
        }

        #endregion


    }
}
