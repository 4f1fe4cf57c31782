/*
 * Wraps a pooled UI item that plays a gold fly animation in battle. Create reuses a pooled
 * instance or clones the template, and Push returns the item to the pool under the same key.
 * Hiding destroys any stored animation, so a reused item starts without one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class BattleGoldItem : BaseView
    {
        /// <summary>
        /// Shared by Create and Push, so items pushed back are the ones popped later.
        /// </summary>
        public const string poolKey = "battle_gold_item";

        private CSLeanBase ani;

        public BattleGoldItem()
        {
        }
        
        protected override void OnSetViewType()
        {
            SetViewType(UIDefine.ViewType.Item);
            this.SetModuleName("Battle");
        }

        protected override void OnCacheObject()
        {
        }

        protected override void OnBindListener()
        {
        }

        protected override void OnCreate()
        {
        }

        protected override void OnShow(object arg)
        {
        }

        protected override void OnHide()
        {
            Clear();
        }

        public void Clear()
        {
            if (ani != null)
            {
                ani.Destroy();
                ani = null;
            }
        }

        public void Push()
        {
            PoolManager.Instance.Push(PoolDefine.PoolType.base_view, poolKey, this);
        }

        /// <summary>
        /// A null animation is ignored and leaves any earlier one in place. A non-null one is
        /// stored so Clear can destroy it later.
        /// </summary>
        public void ShowFlyEffect(CSLeanBase ani)
        {
            if (ani != null)
            {
                this.ani = ani;
                this.ani.Play();
            }
        }

        public static BattleGoldItem Create(GameObject itemTemplate, Transform parent)
        {
            // A new item is built from a fresh copy of the template only when the pool returns
            // nothing.
            var baseItem = (BattleGoldItem) PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, poolKey);
            if (baseItem == null)
            {
                baseItem = new BattleGoldItem();
                baseItem.SetObject(GameObject.Instantiate(itemTemplate), true);
            }
            
            // Each returned item starts inactive and is reparented without keeping its world
            // position, so the caller decides when to show it.
            baseItem.gameObject.SetSmartActive(false);
            baseItem.transform.SetParent(parent, false);

            return baseItem;
        }
    }
}
