/*
 * Draws the health and shield bar and countdown fill above a strategy entity and positions them
 * from the entity's projected UI point. BindEntity requires a BattleStrategyEntity. RefreshHp
 * updates the bars only for barrier strategies. Showing and hiding go through SetBloodState, which
 * for non-barrier strategies can only hide the bar. Create takes an instance from FastViewPool or
 * PoolManager, instantiating the prefab when needed, and OnReset restores the defaults so a pooled
 * instance can be reused. GetFlyTextPos stacks bursts of floating text downward.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;

namespace Game.Bussiness
{
    public class StrategyEntityTopView : BaseEntityTopView
    {
        const string PoolKey = "strategy_entity_top";

        /// <summary>
        /// Whether the hp node is shown; RefreshPos and RefreshHp do nothing while this is false.
        /// </summary>
        bool showBlood;
        bool isEnableBlood;  // for lua. 地形不依赖这个死血
        /// <summary>
        /// Frame that started the current run of fly texts, paired with frameFlyCount.
        /// </summary>
        int lastFrame;    // for fly text

        Vector3 curPos;
        /// <summary>
        /// Set by ChangeShieldValue; while true, LessMaxHpShow returns at once. Only OnReset clears
        /// it.
        /// </summary>
        private bool isLastShow;
        private float frameFlyCount;

        BattleBaseEntity entity;
        Transform entityTrans;

        Transform hpNode;
        Transform transNormalHp;
        Transform transNormalShield;

        Transform lastingTimeNode;
        Image imgLastingTime;

        /// <summary>
        /// Full-width x scale for the bars; bar widths are fractions of it.
        /// </summary>
        float maxScale = 1f;

        public StrategyEntityTopView() : base()
        {
            poolKey = PoolKey;
            offsetY = 0f;
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0f;
            shieldValue = 0f;
            isLastShow = false;
        }

        protected override void __delete()
        {
            entity = null;
            entityTrans = null;
            base.__delete();
        }

        protected override void OnCacheObject()
        {
            hpNode = Find("hp_node");
            transNormalHp = Find("hp_node/normal_hp_node/img_hp");
            transNormalShield = Find("hp_node/normal_hp_node/img_shield");

            lastingTimeNode = Find("lasting_time_node");
            imgLastingTime = CustomUnityUtils.GetNodeImageComponent(this.transform, "lasting_time_node/img_lasting_time");
            maxScale = 1f;
        }

        public override void OnReset()
        {
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0f;
            shieldValue = 0f;
            isLastShow = false;

            hpNode.SetSmartActive(false);
            lastingTimeNode.SetSmartActive(false);

            // The hp bar starts full and the shield bar starts empty.
            CustomUnityUtils.SetLocalScale(transNormalHp, maxScale, maxScale, 1f);
            CustomUnityUtils.SetLocalScale(transNormalShield, 0f, maxScale, 1f);
        }

        public override void BindEntity(BattleBaseEntity entity)
        {
            // This cast throws InvalidCastException unless the entity is a BattleStrategyEntity;
            // SetBloodState and RefreshHp cast it again.
            this.entity = (BattleStrategyEntity)entity;
            entityTrans = entity.transform;
            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = entity.entityData.id.ToString();
            }
            // entity must already be set, because RefreshHp reads its attributes.
            RefreshHp();
        }

        public override void SetDescActive(bool flag)
        {
        }

        /// <summary>
        /// Projected UI position without the offset; GetFlyTextPos uses it.
        /// </summary>
        public Vector3 GetPos()
        {
            return GetUIPos();
        }

        public override void SetBloodState(bool flag)
        {
            // For non-barrier strategies any request to show returns here, so through this method
            // they can be hidden but never shown.
            if (!((BattleStrategyEntity)entity).isBarrierStrategy)
            {
                //这里在隐藏血条原本逻辑上再增加一层，只限于拦路石类型的地形
                if (flag)
                {
                    //统一状态为false，避免ShowView打开界面时触发这里
                    return;
                }
            }

            if (!isEnableBlood && !showBlood)
            {
                return;
            }

            // Only a change of state touches the node; showing calls RefreshPos because positions
            // are not updated while hidden.
            if (showBlood == flag)
            {
                return;
            }

            this.hpNode.SetSmartActive(flag);
            this.showBlood = flag;

            if (flag)
            {
                RefreshPos();
            }
        }

        public override void LessMaxHpShow()
        {
            if (isLastShow)
            {
                return;
            }

            long maxHp = entity.GetAttr(BattleDefine.Attr.max_hp);
            long hp = entity.GetAttr(BattleDefine.Attr.hp);
            // The bar counts as needed when hp is below max or is zero, and
            // BattleDefine.showEntityTop forces it on.
            bool flag = hp < maxHp || hp == 0;
            if (BattleDefine.showEntityTop)
            {
                flag = true;
            }
            SetBloodState(flag);
        }

        public override void RefreshPos()
        {
            if (!entityTrans)
            {
                return;
            }

            if (!showBlood || !isEnableBlood)
            {
                return;
            }

            ManualRefreshPos();
        }

        public override void ManualRefreshPos()
        {
            if (!entityTrans)
            {
                return;
            }

            curPos = GetUIPos();
            // offsetY moves the bar vertically from the entity's projected point.
            curPos += new Vector3(0, offsetY, 0);
            CustomUnityUtils.SetLocalPosition(transform, curPos.x, curPos.y, 0f);
        }

        public override Vector3 GetUIPos()
        {
            Vector3 vpPos = entityTrans.position;
            return BaseUtils.WorldToUIPoint(BattleDefine.entityCamera, vpPos);
        }

        public override void RefreshHp()
        {
            // Non-barrier strategies keep the bar scales that OnReset set, and from here they
            // never reach LessMaxHpShow.
            if (!((BattleStrategyEntity)entity).isBarrierStrategy)
            {
                return;
            }
            if (!showBlood || !isEnableBlood)
            {
                return;
            }

            float maxHp = entity.GetAttr(BattleDefine.Attr.max_hp);
            float curVal = entity.GetAttr(BattleDefine.Attr.hp);
            // A max hp of 0 is replaced by a tiny value so the division below cannot divide by
            // zero.
            if (maxHp == 0f)
            {
                maxHp = 0.00001f;
            }

            // Example: hp 70 of 80 with shield 30 gives barNum 0.875 and shieldNum 0.375, which
            // exceeds the 0.125 left, so hp scales to 0.625 and shield fills to 1. With shield 5
            // it fits, so hp is 0.875 and shield, spanning both, is 0.9375.
            float barNum = Mathf.Clamp((1f * curVal) / (1f * maxHp), 0f, 1f);
            float shieldNum = Mathf.Clamp(1f * shieldValue / maxHp, 0f, 1f);
            float normalRate = 0f;
            float shieldRate = 0f;
            if (shieldNum > 1 - barNum)
            {
                //in this case, the normal blood will lost all.
                normalRate = 1 - shieldNum;
                shieldRate = 1;
            }
            else
            {
                normalRate = barNum;
                shieldRate = barNum + shieldNum;
            }

            CustomUnityUtils.SetLocalScale(transNormalHp, normalRate * maxScale, maxScale, 1f);
            CustomUnityUtils.SetLocalScale(transNormalShield, shieldRate * maxScale, maxScale, 1f);
            LessMaxHpShow();
        }

        public override void ChangeShieldValue(float value)
        {
            // The shield accumulates across calls and a negative value reduces it; OnReset sets it
            // back to 0.
            shieldValue += value;
            isLastShow = true;
        }

        public override void SetLastingTimeActive(bool flag)
        {
            lastingTimeNode.SetSmartActive(flag);
            if (flag)
            {
                ManualRefreshPos();
            }
        }

        public override void ChangeLastingTimeRatio(float ratio)
        {
            // The fill shows what remains: ratio 0.6 gives 0.4.
            imgLastingTime.fillAmount = (1 - ratio);
        }

        public override void SetOffsetY(float offsetY)
        {
            this.offsetY = offsetY;
        }

        public override Vector3 GetFlyTextPos()
        {
            Vector3 tempPos = GetPos();
            // Texts within 30 frames of a run's start each shift 16 units further down, up to five
            // per run, with shifts of 0, 16, 32, 48 and 64. A sixth text, or one after 30 frames,
            // starts a new run with no shift.
            if ((Time.frameCount - lastFrame) <= 30 && frameFlyCount < 5)
            {
                frameFlyCount = frameFlyCount + 1;
                float diffY = (frameFlyCount - 1) * 16;
                tempPos.y -= diffY;
            }
            else
            {
                lastFrame = Time.frameCount;
                frameFlyCount = 1;
            }

            return tempPos;

        }

        public static StrategyEntityTopView Create(float offsetY, int groupIndex)
        {
            UnityEngine.Transform parent = MultiPlayer.Instance.GetEntityTopParent(groupIndex);
            StrategyEntityTopView view = null;
            // On the fast-pool path only a newly made view gets a prefab; the PoolManager path
            // also instantiates one for a popped view whose gameObject is missing.
            if (FastViewPool.Used)
            {
                view = (StrategyEntityTopView)FastViewPool.Instance.Pop(PoolKey);
                if (view == null)
                {
                    view = new StrategyEntityTopView();
                    view.SetObject(UnityEngine.Object.Instantiate(BattleDefine.strategyEntityTopObject), true);
                }
            }
            else
            {
                view = (StrategyEntityTopView)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);
                if (view == null)
                {
                    view = new StrategyEntityTopView();
                }

                if (!view.gameObject)
                {
                    view.SetObject(UnityEngine.Object.Instantiate(BattleDefine.strategyEntityTopObject), true);
                }
            }

            view.SetParent(parent);
            view.SetOffsetY(offsetY);
            view.Show();
            return view;
        }

        public override void SetEnableBlood(bool flag)
        {
        }

        public override void SetFlyTextOffsetY(float offsetY)
        {
        }
    }
}
