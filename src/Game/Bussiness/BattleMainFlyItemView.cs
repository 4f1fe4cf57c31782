/*
 * Moves coin and SP items from the battle onto the UI layer and tweens each toward a position
 * supplied by MainUICtrl, destroying the item when its tween ends. PlayFlySp is bound as an event
 * handler. It reparents an item under the ground floor node, starts a move-then-callback sequence,
 * and records that sequence in dicCoinAnims keyed by its expected finish time in milliseconds.
 * Refresh, driven each frame with a delta, looks only at the head entry and destroys that sequence
 * once the clock is more than 5 ms past its key. OnHide deactivates every child of the fly node
 * except the ground floor.
 */
using Game.BussinessData;
using Game.Logic;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class BattleMainFlyItemView : BaseViewExtend
    {
        private RectTransform flyItemNode;
        private RectTransform groundFloor;
        private GameObject flyItemTemplate;
        /// <summary>
        /// Sequences that are running or waiting for cleanup, keyed by expected finish time in
        /// milliseconds; PlayFlySp adds entries and each Refresh call removes at most one.
        /// </summary>
        private FifoMap<long, global::CSLeanBase> dicCoinAnims = new FifoMap<long, CSLeanBase>();

        public BattleMainFlyItemView(BaseView baseView) : base(baseView)
        {
        }

        //获取节点
        public override void OnCacheObject()
        {
            this.flyItemNode = this.FindRectTransform("fly_item_node");
            this.groundFloor = (RectTransform)this.flyItemNode.Find("ground_floor");
            this.flyItemTemplate = CustomUnityUtils.FindNodeGameObject(this.flyItemNode, "fly_item");
        }

        //绑定事件
        public override void OnBindListener()
        {
        }

        //绑定事件
        public override void OnBindEvent()
        {
            this.BindEvent(new Action<BattleMiniCoinItem, int>(PlayFlySp));
        }

        public override void OnCreate()
        {
        }

        public override void OnShow(object args)
        {
        }

        public override void OnHide()
        {
            // Walks the children from last to first and skips the ground floor by name, so the
            // node that holds the flying items stays active.
            for (var i = this.flyItemNode.childCount; i >= 1; i--)
            {
                var child = this.flyItemNode.GetChild(i - 1);
                if (child.name != this.groundFloor.gameObject.name)
                {
                    child.SetSmartActive(false);
                }
            }
        }

        #region 刷新金币和SP飞入的动画
        public void Refresh(int delta)
        {
            if (dicCoinAnims.Count > 0)
            {
                var item = dicCoinAnims.Head();
                // The key is the planned finish time, so elapsed is how far past that finish the
                // clock is; it is negative while the tween still runs.
                var elapsed = Utils.GetTimeInMillisecond() - item.Key;

                if (elapsed > 5)
                {
                    item.Value.Destroy();
                    dicCoinAnims.Remove(item.Key);
                }
            }
        }
        #endregion

        #region 飞入金币和SP的动画
        /// <summary>
        /// Treats the MainUICtrl position as a world point and returns it in groundFloor's local
        /// space through InverseTransformPoint.
        /// </summary>
        private Vector3 GetCoinDestinationPos()
        {
            var pos = Facade.GetCtrl<MainUICtrl>().GetMopUpNodePos();
            return this.groundFloor.InverseTransformPoint(pos);
        }

        private void PlayFlySp(BattleMiniCoinItem coinItem, int index)
        {
            if (coinItem == null || coinItem.obj == null)
            {
                return;
            }

            // Items come from the battle scene, so they are moved onto the UI layer and under
            // groundFloor before the tween starts.
            BaseUtils.ChangeLayers(coinItem.obj, KvData.Layer.ui);
            coinItem.obj.SetParent(this.groundFloor, false);

            // Runs after the move finishes: releases the sprite and destroys both objects, nulling
            // each field so a later run skips them.
            UnityAction onComplete = () =>
            {
                if (coinItem.image != null)
                {
                    this.RemoveSprite(coinItem.image);
                }
                if (coinItem.gameObject != null)
                {
                    UnityEngine.Object.Destroy(coinItem.gameObject);
                    coinItem.gameObject = null;
                }
                if (coinItem.obj != null)
                {
                    UnityEngine.Object.Destroy(coinItem.obj);
                    coinItem.obj = null;
                }
            };

            // The target is 280 units left of the destination, and 100 units lower when
            // Define.IS_ICEWORLD is set.
            var pos = this.GetCoinDestinationPos();
            pos.x -= 280;
            if (Define.IS_ICEWORLD)
            {
                pos.y -= 100;
            }
            var t1 = new global::CSMoveAnchorTween((RectTransform)coinItem.obj.transform, pos, 0.3f);
            // Staggers items by 50 ms each: index 3 waits 0.15 s and, with the 0.3 s move,
            // finishes about 450 ms later, which becomes its dictionary key.
            t1.SetDelay(0.05f * index);
            t1.SetEase(LeanTweenType.easeOutQuad);

            var t2 = new global::CSCallBackTween(onComplete);

            var seq = new global::CSSequenceTween(new global::CSLeanBase[] { t1, t2 });
            seq.Play();

            // Keyed by expected millisecond finish time; two coins finishing in the same
            // millisecond share a key.
            dicCoinAnims.PushBack(Utils.GetTimeInMillisecond() + (long)((0.05f * index + 0.3f) * 1000), seq);
        }
        #endregion

        private enum ItemType
        {
            sp = 1,

            reward = 2,
        }
    }

    public class BattleMiniCoinItem
    {
        public float x;
        public float y;
        public float z;
        public int grid;
        public GameObject obj;
        public Image image;
        public GameObject gameObject;
    }
}
