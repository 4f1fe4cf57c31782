/*
 * Keeps reusable objects of type T in one FIFO queue per string key, and gives each key its own
 * holder GameObject under transform. Push creates the queue and holder on first use, runs the
 * subclass hooks OnPush and then OnMoveParent, and only after that enqueues the object. Pop
 * dequeues an object and runs OnPop. ClearPoolByKey and Clean drain queues through OnDelete. A
 * subclass decides through these four hooks what resetting, parenting, reuse and deletion mean.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Logic;
using Game.Bussiness;
using UnityEngine;

public abstract class BasePool<T> : BaseClass where T : class
{
    /// <summary>
    /// Debug name of a holder, built from the key and the queue length: key "Bullet" holding 3
    /// objects becomes "Bullet(3)".
    /// </summary>
    protected string objectName = "{0}({1})";

    /// <summary>
    /// One holder GameObject per key, created by CreateParentObject and never removed by the code
    /// shown.
    /// </summary>
    protected Dictionary<string, GameObject> parentObjectDict = new Dictionary<string, GameObject>();

    protected Dictionary<string, Queue<T>> poolDict = new Dictionary<string, Queue<T>>();
    /// <summary>
    /// Incremented whenever Push lands in a queue that was missing or empty; nothing shown
    /// decrements it.
    /// </summary>
    protected int count = 0;
    /// <summary>
    /// Parent of every per-key holder object that CreateParentObject makes.
    /// </summary>
    public Transform transform;

    public abstract void OnMoveParent(string poolKey, T poolObj, GameObject parentObj);

    //被放回池子，回调方法
    public abstract void OnPush(string poolKey, T poolObj, GameObject parentObj);
    /// <summary>
    /// Also called with a null poolObj when the key has a queue that is empty, so overrides must
    /// accept null.
    /// </summary>
    public abstract void OnPop(string poolKey, T poolObj);

    public abstract void OnDelete(string poolKey, T poolObj);

    public BasePool()
    {
    }

    public void Push(string poolKey, T poolObj)
    {
        CreatePool(poolKey);
        CreateParentObject(poolKey);

        // Has runs before the enqueue below, so it sees the queue as it was before this push.
        if (!Has(poolKey))
        {
            count++;
        }

        //被放回池中需要做回调
        var parentObj = parentObjectDict[poolKey];
        OnPush(poolKey, poolObj, parentObj);
        //把这个物体作为parentObj的子对象
        OnMoveParent(poolKey, poolObj, parentObj);


        //变成父对象的子物体后，必须要添加到 队列中    不然 CreatePool 创建后 Has方法 会根据队列是否有数据 非常容易造成 根节点 变成 对象池......
        var objQueue = poolDict[poolKey];
        objQueue.Enqueue(poolObj);

        if (DebugUtils.IS_DEBUG)
        {
            parentObj.name = string.Format(objectName, poolKey, objQueue.Count);
        }
    }

    public void CreatePool(string poolKey)
    {
        if (poolDict.ContainsKey(poolKey))
        {
            return;
        }

        poolDict[poolKey] = new Queue<T>();
    }

    public void CreateParentObject(string poolKey)
    {
        if (parentObjectDict.ContainsKey(poolKey))
        {
            return;
        }

        GameObject obj = new GameObject();
        if (DebugUtils.IS_DEBUG)
        {
            obj.name = poolKey;
        }

        obj.transform.SetParentNormalized(transform);
        parentObjectDict[poolKey] = obj;
    }

    public T Pop(string poolKey)
    {
        //取出队列
        if (!poolDict.TryGetValue(poolKey, out var objQueue))
        {
            //列队不存在，直接返回null
            return null;
        }

        // An empty queue yields null, but OnPop still runs below; a key with no queue at all
        // returned earlier without OnPop.
        var obj = objQueue.Count <= 0 ? null : objQueue.Dequeue();
        OnPop(poolKey, obj);
        return obj;
    }

    public bool Has(string poolKey)
    {
        if (!poolDict.TryGetValue(poolKey, out var objQueue))
        {
            return false;
        }

        return objQueue.Count > 0;
    }

    public int ExistCount(string poolKey)
    {
        if (!poolDict.TryGetValue(poolKey, out var objQueue))
        {
            return 0;
        }

        return objQueue.Count;
    }

    /// <summary>
    /// 清除池里的某个对象
    /// </summary>
    public void ClearPoolByKey(string poolKey)
    {
        if (!poolDict.TryGetValue(poolKey, out var objQueue))
        {
            return;
        }

        // Only the queue is drained; the queue and the holder object stay registered, so the key
        // can be pushed to again.
        while (objQueue.Count > 0)
        {
            var obj = objQueue.Dequeue();
            OnDelete(poolKey, obj);
        }
    }


    /// <summary>
    /// 清除池里所有的对象
    /// </summary>
    public void Clean()
    {
        foreach (var dic in poolDict)
        {
            // ClearPoolByKey changes only the queues and not poolDict itself, so this foreach
            // stays valid.
            ClearPoolByKey(dic.Key);
        }
    }
}
