/*
 * Builds a UI effect view from a BaseEffectViewElement. The constructor copies the element's
 * fields, names the view after the effect id and points it at that id's prefab. When the base view
 * caches the loaded object, OnCacheObject names it and applies the stored visibility and sort
 * order. OnShow runs the callback, lets AutoHide arm a hide timer, and for a non-negative time
 * arms a timer that deletes the view. __delete cancels both timers.
 */
using System;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;


namespace Game.Bussiness
{
    //创建特效的结构体
    public class BaseEffectViewElement
    {
        /// <summary>
        /// Used to build both the view name and the prefab path.
        /// </summary>
        public int effectId;
        /// <summary>
        /// Any value of 0 or more arms the deletion timer in OnShow; negative values arm none.
        /// </summary>
        public float time;//如果time为-1代表手动删除，如果为0时代表直接销毁，如果为10代表10秒自动删除。
        public Action<BaseEffectView> callback;
        /// <summary>
        /// AutoHide tests for exactly -1, so any other value, negative ones included, arms a hide
        /// timer.
        /// </summary>
        public float hideTime;//-1永久显示，0马上隐藏，dely 延迟delay隐藏。

        /// <summary>
        /// With the defaults there is no callback and hideTime -1 keeps the effect shown.
        /// </summary>
        public BaseEffectViewElement(int effectId, float time, Action<BaseEffectView> callback = null, float hideTime = -1)
        {
            this.effectId = effectId;
            this.time = time;
            this.callback = callback;
            this.hideTime = hideTime;
        }
    }

    public class BaseEffectView : BaseView
    {
        private GameObject myGameObject;
        /// <summary>
        /// Applied to the object in OnCacheObject and replaced by UpdateOrderLayer.
        /// </summary>
        private int orderlayer = 20;
        private AssetBatchLoader assetLoader = null;
        /// <summary>
        /// Visibility requested before the object exists; OnCacheObject applies it once the object
        /// is cached.
        /// </summary>
        private bool show;
        private int effectId;
        private float time;
        private Action<BaseEffectView> callback;
        private float hideTime;
        /// <summary>
        /// True from the moment a hide timer is armed until it fires; false when hideTime is -1.
        /// </summary>
        private bool isUsing;
        private string goName;
        private string effectPath;
        private Transform myTransform;

        /// <summary>
        /// For effectId 1001 the view is named "effect_1001" and loads "Effect/UI/1001.prefab".
        /// </summary>
        public BaseEffectView(BaseEffectViewElement data)
        {
            this.show = true;
            this.effectId = data.effectId;
            this.time = data.time;
            this.callback = data.callback;
            this.hideTime = data.hideTime;
            this.isUsing = false;
            if (this.hideTime >= 0)
            {
                this.isUsing = true;
            }
            this.name = string.Format("effect_{0}", data.effectId);

            this.effectPath = string.Format("Effect/UI/{0}.prefab", data.effectId);
            SetAsset(this.effectPath, AssetType.Prefab);
        }

        /// <summary>
        /// Handle of the deletion timer armed in OnShow; null when none is pending.
        /// </summary>
        private TimerAction timeId = null;
        /// <summary>
        /// Handle of the hide timer armed in AutoHide.
        /// </summary>
        private TimerAction hideTimeId = null;
        /// <summary>
        /// Both pending timers are removed from TimerManager and their handles cleared before base
        /// teardown.
        /// </summary>
        protected override void __delete()
        {
            if (null != this.hideTimeId)
            {
                TimerManager.Instance.RemoveTimer(this.hideTimeId);
                this.hideTimeId = null;
            }
            if (null != this.timeId)
            {
                TimerManager.Instance.RemoveTimer(this.timeId);
                this.timeId = null;
            }
            base.__delete();
        }

        protected override void OnSetViewType()
        {
            base.SetViewType(UIDefine.ViewType.Control);
        }

        protected override void OnCacheObject()
        {
            base.gameObject.name = goName;
            this.myGameObject = gameObject;
            this.myTransform = gameObject.transform;
            // Only a false flag is applied here; a true flag leaves the object's active state as
            // loaded.
            if (!this.show)
            {
                base.gameObject.SetActive(this.show);
            }
            BaseUtils.SetOrder(gameObject, this.orderlayer);

            // Releases the batch loader if one is held, once the object is cached.
            if (this.assetLoader != null)
            {
                this.assetLoader.DeleteMe();
                this.assetLoader = null;
            }
        }

        /// <summary>
        /// The order is fixed: callback first, then the hide timer, then the deletion timer.
        /// Showing again replaces both timers instead of adding more.
        /// </summary>
        protected override void OnShow(object args = null)
        {
            if (this.callback != null)
            {
                this.callback(this);
            }
            this.AutoHide();
            if (this.time >= 0)
            {
                // Removing the earlier timer makes a repeated OnShow restart the countdown rather
                // than stack a second deletion.
                if (null != this.timeId)
                {
                    TimerManager.Instance.RemoveTimer(this.timeId);
                    this.timeId = null;
                }
                this.timeId = TimerManager.Instance.AddTimer(1, this.time, (timerArgs) =>
                    {
                        DeleteMe();
                    }, 0);
            }
        }

        public void IsShow(bool show)
        {
            // The flag is stored before the null check, so a call made before the object loads
            // still takes effect in OnCacheObject.
            this.show = show;
            if (BaseUtils.IsNull(gameObject))
            {
                Debug.Log("在BaseEffectView的gameObject已经被删除，不应该调用BaseEffectView:SetActive");
                return;
            }
            base.gameObject.SetActive(show);
        }

        private void AutoHide()
        {
            // -1 means permanent display, so no timer is armed and isUsing is cleared.
            if (this.hideTime == -1)
            {
                this.isUsing = false;
                return;
            }
            this.isUsing = true;
            // A pending hide timer is replaced, so only the latest hideTime counts.
            if (null != this.hideTimeId)
            {
                TimerManager.Instance.RemoveTimer(this.hideTimeId);
                this.hideTimeId = null;
            }
            this.hideTimeId = TimerManager.Instance.AddTimer(1, this.hideTime, (args) =>
            {
                this.isUsing = false;
                base.gameObject.SetActive(false);
            }, 0);
        }

        private void UpdateOrderLayer(int orderlayer)
        {
            // Stored first so OnCacheObject applies it if the object is not there yet.
            this.orderlayer = orderlayer;
            if (BaseUtils.IsNull(gameObject))
            {
                Debug.Log("在BaseEffectView的gameObject已经被删除，不应该调用BaseEffectView:SetActive");
                return;
            }
            BaseUtils.SetOrder(gameObject, orderlayer);
        }

        public Transform GetTransform()
        {
            // Null until OnCacheObject has run.
            return this.myTransform;
        }

        public GameObject GetGameObject()
        {
            return this.gameObject;
        }
    }
}
