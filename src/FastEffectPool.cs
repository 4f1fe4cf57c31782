/*
 * Keeps pooled effect GameObjects in one FIFO queue per key, with each entry stamped with its push
 * time and push frame. Push hands the object to LogicUtils.PushSimpleObject under one of five
 * shared nodes in turn. Pop reuses the oldest entry, but only from a later frame. Once enough
 * delta has built up, Update destroys entries that have waited too long, dropping each one's
 * EffectManager cache entry first. Clear and ClearAll do the same destruction with no age check.
 */
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using Game.Bussiness;

public class FastEffectPool
{
    /// <summary>
    /// Single shared instance; the private constructor stops other instances from being made.
    /// </summary>
    public static FastEffectPool Instance = new FastEffectPool();

    private Dictionary<string, Queue<PoolItem>> dicPoolQueue = new Dictionary<string, Queue<PoolItem>>();

    /// <summary>
    /// Round-robin cursor for GetParent, reset by ClearAll.
    /// </summary>
    private int counter;

    private FastEffectPool()
    {
    }

    private int maxCheckTime = 30000;
    private int checkTimeDelta = 0;

    /// <summary>
    /// 每帧运行，检测特效
    /// </summary>
    public void Update(int delta)
    {
        checkTimeDelta += delta;
        // The expiry sweep runs only once accumulated delta reaches maxCheckTime; with a delta of
        // 16 per call, that is once every 1875 calls.
        if (checkTimeDelta < maxCheckTime)
        {
            return;
        }

        checkTimeDelta = 0;

        long timestamp = Utils.GetTimeInSecond();
        int checkCount = 0;
        int destroyCount = 0;

        foreach (var data in dicPoolQueue)
        {
            string key = data.Key;
            Queue<PoolItem> queue = data.Value;

            checkCount += queue.Count;

            PoolItem item = null;
            // Entries are enqueued in push order, so timestamps rise from head to tail, and the
            // sweep can stop at the first entry that is young enough.
            while (queue.TryPeek(out item))
            {
                long deltaTime = timestamp - item.timestamp;
                // An entry expires when its age exceeds 45, in the units returned by
                // Utils.GetTimeInSecond.
                if (deltaTime > 45)
                {
                    PoolItem poolItem = GetQueue(key).Dequeue();
                    poolItem.poolFrameCount = 0;
                    int id = poolItem.gameObject.GetInstanceID();
                    // The cache entry is removed by key and instance id before the object is
                    // destroyed.
                    EffectManager.Instance.RemoveCache(key, id);
                    Object.Destroy(poolItem.gameObject);
                    poolItem.gameObject = null;
                    destroyCount++;
                }
                else
                {
                    break;
                }
            }
        }
    }


    public Queue<PoolItem> GetQueue(string poolKey)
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
        // An entry pushed in the current frame is not handed out until a later frame; every entry
        // behind it is newer, so null is returned.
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
        LogicUtils.PushSimpleObject(gameObject, GetParent());

        var item = new PoolItem();
        item.timestamp = Utils.GetTimeInSecond();
        item.gameObject = gameObject;
        // Recorded so that Pop can refuse reuse within this same frame.
        item.poolFrameCount = Time.frameCount;

        var queue = GetQueue(poolKey);
        queue.Enqueue(item);
    }

    public void Clear(string poolKey)
    {
        var queue = GetQueue(poolKey);
        PoolItem item;
        while (queue.TryDequeue(out item))
        {
            int id = item.gameObject.GetInstanceID();
            EffectManager.Instance.RemoveCache(poolKey, id);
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

        checkTimeDelta = 0;
        counter = 0;
    }

    private Transform GetParent()
    {
        // Cycles through five nodes: counter values 0 to 5 give indexes 0, 1, 2, 3, 4, 0.
        var index = counter % 5;
        var parent = BattleDefine.emptyEffectNode[index];
        counter++;
        return parent;
    }
}
