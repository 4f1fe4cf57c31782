/*
 * Does the same per-key FIFO pooling of GameObjects as the effect pool, but without timestamps,
 * timed expiry or cache removal. Push enqueues an object only when LogicUtils.PushObject accepts
 * it, parenting it under one of five shared nodes in turn. Pop hands out the head entry only in a
 * frame later than its push.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Bussiness;

public class FastEmptyPool
{
    public static FastEmptyPool Instance = new FastEmptyPool();

    private Dictionary<string, Queue<PoolItem>> dicPoolQueue = new Dictionary<string, Queue<PoolItem>>();

    private int counter;

    public FastEmptyPool()
    {
    }

    private Queue<PoolItem> GetQueue(string poolKey)
    {
        Queue<PoolItem> pool;
        if (!dicPoolQueue.TryGetValue(poolKey, out pool))
        {
            pool = new Queue<PoolItem>();
            dicPoolQueue[poolKey] = pool;
        }

        return pool;
    }

    public GameObject Pop(string poolKey)
    {
        var queue = GetQueue(poolKey);
        PoolItem item = queue.Count > 0 ? queue.Peek() : null;
        // An entry pushed in this frame stays queued, and null is returned until a later frame.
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
        // When PushObject returns false, the object is not pooled at all, although GetParent has
        // already advanced the round-robin counter.
        if (LogicUtils.PushObject(gameObject, GetParent()))
        {
            var item = new PoolItem();
            item.gameObject = gameObject;
            item.poolFrameCount = Time.frameCount;

            var queue = GetQueue(poolKey);
            queue.Enqueue(item);
        }
    }

    public void Clear(string poolKey)
    {
        var queue = GetQueue(poolKey);
        PoolItem item;
        // Each dequeued object is destroyed; the empty queue stays registered under its key.
        while (queue.Count > 0 && queue.TryDequeue(out item))
        {
            Object.Destroy(item.gameObject);
        }

        queue.Clear();
    }

    public void ClearAll()
    {
        foreach (var data in dicPoolQueue)
        {
            Clear(data.Key);
        }

        dicPoolQueue.Clear();

        counter = 0;
    }

    private Transform GetParent()
    {
        // Same five-node rotation as the effect pool: counter 7 picks index 2.
        var index = counter % 5;
        var parent = BattleDefine.emptyEffectNode[index];
        counter++;
        return parent;
    }
}
