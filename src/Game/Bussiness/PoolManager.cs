/*
 * Defines pool identifiers and the PoolItem record, and routes pool calls by PoolType to two
 * pools: a ViewPool for BaseView objects and a ClassPool for Poolable objects. Building the
 * singleton creates a root GameObject named Pool, kept across scene loads and placed at x -10000,
 * with one child transform per pool. The Push overloads assert that the type matches the object
 * kind, while Pop, Has and CleanByType return null, return false or do nothing for any type other
 * than base_view and clazz.
 */
using System;
using UnityEngine;
using LuaInterface;
using Game.Logic;


namespace Game.Bussiness

{
    public class PoolDefine
    {
        [System.Serializable]
        public enum PoolType
        {
            none,
            base_view,
            clazz,
            spine,
        }

        public class poolKey
        {
            public const string empty_object = "empty_object";    //空节点对象
            public const string unit_bound = "unit_bound";    //13*8
            public const string empty_bound = "empty_bound";    //59*38
        }
    }

    /// <summary>
    /// Record used by FastGroupEffectPool: poolFrameCount is the frame of the push and timestamp
    /// its time in seconds from Utils.GetTimeInSecond.
    /// </summary>
    public class PoolItem
    {
        public GameObject gameObject;
        public int poolFrameCount;
        public long timestamp;
    }

    public class PoolManager
    {
        /// <summary>
        /// Creating the instance runs the field initializers below, so the first use of Instance
        /// also creates the Pool GameObject and its children.
        /// </summary>
        public static PoolManager Instance = new PoolManager();

        GameObject poolParent = new GameObject("Pool");
        ViewPool baseViewPool = new ViewPool();
        ClassPool baseClassPool = new ClassPool();

        #region 构造方法

        private PoolManager()
        {
            // The root sits far from the origin, survives scene loads and is switched inactive
            // through SetSmartActive before the pool children are attached.
            poolParent.transform.SetLocalPosition(-10000, 0, 0);
            UnityEngine.Object.DontDestroyOnLoad(poolParent);
            ToLuaShortcut.SetSmartActive(poolParent.gameObject, false);

            // The names base_view and base_class only name the child GameObjects; routing uses
            // PoolType.
            CreatePool("base_view", baseViewPool);
            CreatePool("base_class", baseClassPool);

        }

        /// <summary>
        /// Gives a pool its own child GameObject under the root, named after poolType at local
        /// origin, and hands that transform to the pool; any BasePool of a class type can be
        /// registered this way.
        /// </summary>
        public void CreatePool<T>(string poolType, BasePool<T> pool) where T : class
        {
            GameObject go = new GameObject(poolType);
            go.transform.SetParent(poolParent.transform);
            go.transform.SetLocalPosition(0, 0, 0);
            pool.transform = go.transform;
        }

        #endregion

        public void Push(PoolDefine.PoolType poolType, string poolKey, BaseView poolObj)
        {
            AssertExUtils.IsTrue(poolType == PoolDefine.PoolType.base_view, "本方法只能传入PoolType.base_view");
            baseViewPool.Push(poolKey, poolObj);
        }

        public void Push(PoolDefine.PoolType poolType, string poolKey, Poolable poolObj)
        {
            AssertExUtils.IsTrue(poolType == PoolDefine.PoolType.clazz, "本方法只能传入PoolType.clazz");
            baseClassPool.Push(poolKey, poolObj);
        }

        /// <summary>
        /// Returns System.Object, so callers cast the result to BaseView or Poolable to match the
        /// type they asked for.
        /// </summary>
        public System.Object Pop(PoolDefine.PoolType poolType, string poolkey)
        {
            if (poolType == PoolDefine.PoolType.base_view)
            {
                return baseViewPool.Pop(poolkey);
            }
            else if (poolType == PoolDefine.PoolType.clazz)
            {
                return baseClassPool.Pop(poolkey);
            }
            return null;
        }

        public bool Has(PoolDefine.PoolType poolType, string poolkey)
        {
            if (poolType == PoolDefine.PoolType.base_view)
            {
                return baseViewPool.Has(poolkey);
            }
            else if (poolType == PoolDefine.PoolType.clazz)
            {
                return baseClassPool.Has(poolkey);
            }
            return false;
        }

        public void CleanByType(PoolDefine.PoolType poolType)
        {
            if (poolType == PoolDefine.PoolType.base_view)
            {
                baseViewPool.Clean();
            }
            else if (poolType == PoolDefine.PoolType.clazz)
            {
                baseClassPool.Clean();
            }
        }

        /// <summary>
        /// Cleans both pools regardless of type.
        /// </summary>
        public void Clean()
        {
            baseViewPool.Clean();
            baseClassPool.Clean();
        }
    }
}
