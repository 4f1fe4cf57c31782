/*
 * Spreads object creation over FixedUpdate ticks. InstantController.Create builds an
 * InstantAction, stores it under an increasing id and returns that id. The controller's Update,
 * registered with CSUpdater, updates every action each tick and removes those that report
 * completion. An action creates beforeTotal objects at once, then one every intervalFrame ticks
 * until createMax exist. Each object goes to the callback with its 1-based count and a completion
 * flag, and comes from createFun, the type's static Create, a pool or a template clone.
 */
using UnityEngine;
using Game.Logic;
using System.Collections.Generic;
using System;
//瞬时控制器

namespace Game.Bussiness
{
    //=====================InstantAction类================
    public class InstantAction : BaseClass
    {
        /// <summary>
        /// Target count; once index reaches it the action is complete.
        /// </summary>
        private int createMax;
        /// <summary>
        /// Objects created so far, incremented before the callback, so the first object is reported
        /// as 1.
        /// </summary>
        private int index;
        private GameObject template;
        /// <summary>
        /// Objects created at once inside Init, before any tick.
        /// </summary>
        private int beforeTotal;
        private int createTotal;
        /// <summary>
        /// Ticks between creations; 0 is treated as 1.
        /// </summary>
        public int intervalFrame;
        /// <summary>
        /// Tick counter, reset to 1 after each creation; Update creates once it reaches
        /// intervalFrame.
        /// </summary>
        private int intervalTotal;
        /// <summary>
        /// A non-null type selects Class mode; null selects Object mode.
        /// </summary>
        private Type type;
        private InstantActionType instantType;
        private Action<object, int, bool, object> callback;
        private object otherSetting;
        private Func<object> createFun;
        private PoolDefine.PoolType poolType;
        private string poolKey;
        private bool isComplete;
        /// <summary>
        /// Set before each creation and cleared after it, so it stays true when creation or the
        /// callback throws.
        /// </summary>
        private bool error;
        /// <summary>
        /// Stack captured at Init only when DebugUtils.SAVE_DEBUG_STACK is on, and printed if an
        /// error is found.
        /// </summary>
        private System.Diagnostics.StackTrace debug;
        protected override void __delete()
        {
            this.template = null;
            base.__delete();
        }

        private void Init(int max, Type type, GameObject template, Action<object, int, bool, object> cb, int beforeTotal, int interval, PoolDefine.PoolType poolType, string poolKey, object otherSetting, Func<object> createFun)
        {
            this.index = 0;
            this.createMax = max;
            this.createTotal = 0;
            this.beforeTotal = beforeTotal;
            this.intervalFrame = interval == 0 ? 1 : interval;
            // Starting the counter at intervalFrame makes the first Update create at once.
            this.intervalTotal = this.intervalFrame;
            this.type = type;
            this.template = template;
            this.instantType = (this.type != null ? InstantActionType.Class : InstantActionType.Object);
            this.callback = cb;
            this.poolType = poolType;
            this.poolKey = poolKey;
            this.otherSetting = otherSetting;
            this.isComplete = false;
            this.error = false;
            if (DebugUtils.SAVE_DEBUG_STACK)
            {
                this.debug = DebugUtils.GetStackTrace();
            }
            this.createFun = createFun;
            // Runs inside Init, so the callback can fire before the controller has assigned an id.
            this.BeforeCreate();
        }

        private void BeforeCreate()
        {
            // If beforeTotal reaches createMax the action completes here and further calls return
            // early; createMax 2 with beforeTotal 5 still makes only 2 objects.
            if (this.beforeTotal == 0)
            {
                return;
            }
            for (int i = 1; i <= this.beforeTotal; i++)
            {
                this.CreateInstant();
            }
        }
        /// <summary>
        /// Returns true when the controller should drop the action: after a failed creation, or
        /// once complete.
        /// </summary>
        public bool Update()
        {
            if (this.error)
            {
                PrintUtils.LogError("实例化器报错,堆栈信息\n" + ((debug == null ? "" : debug.ToString())));
                return true;
            }
            // With intervalFrame 3, the counter goes 1 to 2 and 2 to 3 on two ticks, and the third
            // tick creates, so one object appears every 3 ticks.
            if (this.intervalTotal < this.intervalFrame)
            {
                this.intervalTotal++;
                return false;
            }
            this.CreateInstant();
            return this.isComplete;
        }

        private void CreateInstant()
        {
            if (this.isComplete)
            {
                return;
            }
            // If anything below throws, the flag remains set and the next Update logs the stack
            // and ends the action.
            this.error = true;
            this.intervalTotal = 1;
            object obj = null;
            if (this.instantType == InstantActionType.Class)
            {
                // In Class mode createFun wins over the type's static Create, which receives the
                // template; pool and clone are never tried, so a null result is passed on as null.
                if (this.createFun != null)
                {
                    obj = this.createFun();
                }
                else
                {
                    obj = ClassUtils.InvokeStaticMethod(this.type, "Create", this.template);
                }
            }
            // Pooled objects are tried only when a pool type other than none and a key are both
            // given; on a pool miss the template is cloned.
            if (this.instantType == InstantActionType.Object && this.poolType != PoolDefine.PoolType.none && this.poolKey != null)
            {
                obj = PoolManager.Instance.Pop(this.poolType, this.poolKey);
            }
            // Object mode falls back to cloning the template when no pool applies or the pool gave
            // nothing.
            if (this.instantType == InstantActionType.Object && obj == null)
            {
                obj = AssetMgrProxy.Instance.CloneGameObject(this.template, false);
            }
            this.index++;
            if (this.index >= this.createMax)
            {
                this.isComplete = true;
            }
            if (this.callback != null)
            {
                this.callback(obj, this.index, this.isComplete, this.otherSetting);
            }
            this.error = false;
        }

        private void StopCreate()
        {
            this.isComplete = true;
        }

        public static InstantAction Create(int max, Type type, GameObject template, Action<object, int, bool, object> cb, int beforeTotal, int interval, PoolDefine.PoolType poolType, string poolKey, object otherSetting, Func<object> createFun)
        {
            InstantAction instance = new InstantAction();
            instance.Init(max, type, template, cb, beforeTotal, interval, poolType, poolKey, otherSetting, createFun);
            return instance;
        }
    }

    /// <summary>
    /// Singleton owning every running InstantAction, keyed by the id handed out in Create.
    /// </summary>
    public class InstantController
    {
        //============实现logic
        private int id;
        /// <summary>
        /// Built at type initialisation; the private constructor hooks Update into FixedUpdate.
        /// </summary>
        public static InstantController Instance = new InstantController();

        private Dictionary<int, InstantAction> instantDict = new Dictionary<int, InstantAction>();
        private InstantController()
        {
            CSUpdater.Instance.AddUpdate(CSUpdateType.FixedUpdate, this.Update);
        }

        /// <summary>
        /// The first id is 1, so callers can hold 0 as having no action.
        /// </summary>
        public int Create(int max, Type type, GameObject template, Action<object, int, bool, object> cb, int beforeTotal, int interval, PoolDefine.PoolType poolType, string poolKey, object otherSetting, Func<object> createFun)
        {
            InstantAction instant = InstantAction.Create(max, type, template, cb, beforeTotal, interval, poolType, poolKey, otherSetting, createFun);
            this.id = this.id + 1;
            this.instantDict[this.id] = instant;
            return this.id;
        }

        // internal
        public void Update(float time)
        {
            try
            {
                // Finished ids are collected and removed after the loop, since removing from a
                // Dictionary during foreach throws InvalidOperationException.
                List<int> finishedIds = null;
                foreach (KeyValuePair<int, InstantAction> instant in this.instantDict)
                {
                    if (instant.Value.Update())
                    {
                        if (finishedIds == null)
                        {
                            finishedIds = new List<int>();
                        }
                        finishedIds.Add(instant.Key);
                    }
                }
                if (finishedIds != null)
                {
                    foreach (int finishedId in finishedIds)
                    {
                        Remove(finishedId);
                    }
                }
            }
            catch (Exception ex)
            {
                PrintUtils.LogError("InstantController Update报错[" + ex.Message + "]");
                Debug.LogException(ex);
            }
        }

        public void Remove(int id)
        {
            InstantAction instant;
            // Unknown or already removed ids are ignored.
            if (!this.instantDict.TryGetValue(id, out instant))
            {
                return;
            }
            instant.DeleteMe();
            this.instantDict.Remove(id);
        }
    }
}
