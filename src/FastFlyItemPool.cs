/*
 * Pools BaseView instances per key in FIFO queues. Push hides and resets a view and stamps it with
 * the current frame. Pop returns the head view or null. Clear and ClearAll destroy the views
 * through BaseView.Destroy.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Bussiness;

public class FastFlyItemPool
{
    public static FastFlyItemPool Instance = new FastFlyItemPool();

    private Dictionary<string, Queue<BaseView>> dicPoolQueue = new Dictionary<string, Queue<BaseView>>();

    public FastFlyItemPool()
    {
    }

    public Queue<BaseView> GetQueue(string poolKey)
    {
        Queue<BaseView> pool;
        if (!dicPoolQueue.TryGetValue(poolKey, out pool))
        {
            pool = new Queue<BaseView>();
            dicPoolQueue[poolKey] = pool;
        }

        return pool;
    }

    public BaseView Pop(string poolKey)
    {
        var queue = GetQueue(poolKey);
        BaseView item = queue.Count > 0 ? queue.Peek() : null;
        // The test amounts to poolFrameCount <= Time.frameCount, so, unlike the other fast pools,
        // a view pushed in this frame can be popped again in the same frame.
        if (item != null && item.poolFrameCount < Time.frameCount + 1)
        {
            item = queue.Dequeue();
            item.poolFrameCount = 0;
            return item;
        }

        return null;
    }

    public void Push(string poolKey, BaseView view)
    {
        view.Hide();
        view.OnReset();

        // The frame stamp is stored on the view itself, since this pool has no wrapper item.
        view.poolFrameCount = Time.frameCount;

        var queue = GetQueue(poolKey);
        queue.Enqueue(view);
    }

    public void Clear(string poolKey)
    {
        var queue = GetQueue(poolKey);
        BaseView item;
        while (queue.TryDequeue(out item))
        {
            item.Destroy();
        }

        queue.Clear();
    }

    public void ClearAll()
    {
        foreach (var data in dicPoolQueue)
        {
            Clear(data.Key);
        }
        // Keys are dropped only after every queue has been drained and its views destroyed.
        dicPoolQueue.Clear();
    }
}
