/*
 * Pooled UI item for a battle fly effect that shows either a special image or an item icon and
 * plays one tween at a time. Create reuses an instance popped from the pool under poolKey or
 * clones the template, then parents and shows it; Push hands it back to the pool, and hiding
 * destroys any running tween.
 */
using DG.Tweening;
using Game.Bussiness;
using Game.BussinessData;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class BattleFlyItem : BaseView
    {
        /// <summary>
        /// Pool key used by both Create and Push.
        /// </summary>
        public const string poolKey = "battle_fly_item";

        private CSLeanBase anim;
        private Image imgSp;
        private Image imgItem;
        public BattleFlyItem() {}

        protected override void OnSetViewType()
        {
            this.SetViewType(UIDefine.ViewType.Item);
            this.SetModuleName("Battle");
        }

        protected override void __delete()
        {
            base.__delete();
        }

        protected override void OnCacheObject()
        {
            imgSp = transform.GetNodeImageComponent("img_sp");
            imgItem = transform.GetNodeImageComponent("img_item");
        }

        protected override void OnShow(object args = null)
        {
            
        }

        protected override void OnHide()
        {
            this.Clear();
        }

        private void Clear()
        {
            if (anim != null)
            {
                anim.Destroy();
                anim = null;
            }
        }

        /// <summary>
        /// Type 1 shows img_sp and type 2 shows img_item, any other value hides both; the item icon
        /// is set whenever a config is given, even if that image is hidden.
        /// </summary>
        public void UpdateData(int type,ItemDataInfo itemConfig)
        {
            imgSp.SetSmartActive(type == 1);
            imgItem.SetSmartActive(type == 2);
            if(itemConfig != null) SetSprite(imgItem, UtilsPath.GetItemPath(itemConfig.icon), nativeSize:false);
        }

        /// <summary>
        /// Replaces any running tween: the old one is destroyed before the new one plays, and
        /// OnHide destroys whichever is current.
        /// </summary>
        public void ShowFlyEffect(CSLeanBase anim)
        {
            if (this.anim != null)
            {
                this.anim.Destroy();
                this.anim = null;
            }
            this.anim = anim;
            this.anim.Play();
        }

        public void Push()
        {
            PoolManager.Instance.Push(PoolDefine.PoolType.base_view, poolKey, this);
        }

        /// <summary>
        /// Tries the pool first and instantiates the template only when nothing is popped;
        /// SetParent with false keeps the item's local position, rotation and scale under the new
        /// parent.
        /// </summary>
        public static BattleFlyItem Create(GameObject itemTemplate,Transform parent)
        {
            BattleFlyItem battleFlyItem = (BattleFlyItem)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, poolKey);
            if (battleFlyItem == null)
            {
                battleFlyItem = new BattleFlyItem();
                battleFlyItem.SetObject(GameObject.Instantiate(itemTemplate), true);
            }
            battleFlyItem.transform.SetParent(parent,false);
            battleFlyItem.Show();
            return battleFlyItem;
        }
    }
}
