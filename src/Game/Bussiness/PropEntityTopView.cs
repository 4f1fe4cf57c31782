/*
 * Draws a health and shield bar and a countdown fill above a prop entity, and keeps them at the
 * entity's projected UI position. Create takes an instance from FastViewPool or PoolManager,
 * instantiating the prefab when needed, and parents it under the group's entity-top node.
 * BindEntity then attaches the entity and sizes the bars. RefreshHp scales the hp and shield
 * images by their share of max hp. The position methods project the entity through the entity
 * camera, and GetFlyTextPos stacks bursts of floating text downward. OnReset restores the defaults
 * so a pooled instance can be reused.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Game.Logic;

namespace Game.Bussiness
{
    public class PropEntityTopView : BaseEntityTopView
    {
        const string PoolKey = "prop_entity_top";
        /// <summary>
        /// Whether the hp node is shown; RefreshPos and RefreshHp do nothing while this is false.
        /// </summary>
        bool showBlood;
        bool isEnableBlood;  // for lua.
        /// <summary>
        /// Time.time at the most recent BindEntity.
        /// </summary>
        public float lastFlyTime;
        /// <summary>
        /// Frame that started the current run of fly texts; see GetFlyTextPos.
        /// </summary>
        private int lastFrame;
        /// <summary>
        /// Number of texts placed in the current run, from 1 to 5.
        /// </summary>
        private float frameFlyCount;
        /// <summary>
        /// Set by ChangeShieldValue; while true, LessMaxHpShow returns at once. Only OnReset clears
        /// it.
        /// </summary>
        private bool isLastShow;
        BattleBaseEntity entity;
        Transform entityTrans;
        Vector3 curPos;

        Transform hpNode;
        Transform transNormalHp;
        Transform transNormalShield;

        Transform lastingTimeNode;
        Image imgLastingTime;

        /// <summary>
        /// Full-width x scale for the bars; bar widths are fractions of it.
        /// </summary>
        float maxScale = 1f;

        public PropEntityTopView() : base()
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
            this.entity = entity;
            lastFlyTime = Time.time;
            entityTrans = entity.transform;
            // Debug builds name the object after the entity id.
            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = entity.entityData.id.ToString();
            }
            // entity must already be set, because RefreshHp reads its attributes.
            RefreshHp();
        }

        public override void SetDescActive(bool flag)
        {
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
            if (!showBlood || !isEnableBlood)
            {
                return;
            }

            float maxHp = entity.GetAttr(BattleDefine.Attr.max_hp);
            float curVal = entity.GetAttr(BattleDefine.Attr.hp);
            // A max hp of 0 is replaced by a tiny value so the division below cannot divide by
            // zero; any positive hp then clamps to a full bar.
            if (maxHp == 0f)
            {
                maxHp = 0.00001f;
            }

            // Example: hp 60 of 100 with shield 30 gives barNum 0.6 and shieldNum 0.3, which fits
            // in the 0.4 left, so hp scales to 0.6 and shield, which spans hp plus shield, to 0.9.
            // With shield 50 the shield exceeds the room, so hp shows 0.5 and shield fills to 1.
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
            // The fill shows what remains: ratio 0.25 gives 0.75.
            imgLastingTime.fillAmount = (1 - ratio);
        }

        public override void SetOffsetY(float offsetY)
        {
            this.offsetY = offsetY;
        }

        public override Vector3 GetFlyTextPos()
        {
            Vector3 tempPos = GetUIPos();
            // Texts within 30 frames of a run's start each shift 16 units further down. The first
            // call of a run resets it with no shift, and the next calls shift 16, 32, 48 and 64.
            // After five texts, or once 30 frames pass, the next call starts a new run.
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

        public static PropEntityTopView Create(float offsetY, int groupIndex)
        {
            UnityEngine.Transform parent = MultiPlayer.Instance.GetEntityTopParent(groupIndex);
            PropEntityTopView view = null;
            // On the fast-pool path only a newly made view gets a prefab; the PoolManager path
            // also instantiates one for a popped view whose gameObject is missing.
            if (FastViewPool.Used)
            {
                view = (PropEntityTopView)FastViewPool.Instance.Pop(PoolKey);
                if (view == null)
                {
                    view = new PropEntityTopView();
                    view.SetObject(UnityEngine.Object.Instantiate(BattleDefine.propEntityTopObject), true);
                }
            }
            else
            {
                view = (PropEntityTopView)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);
                if (view == null)
                {
                    view = new PropEntityTopView();
                }

                if (!view.gameObject)
                {
                    view.SetObject(UnityEngine.Object.Instantiate(BattleDefine.propEntityTopObject), true);
                }
            }

            // Parent, offset and Show are applied to reused and new views alike, so a pooled view
            // moves to this group's node.
            view.SetParent(parent);
            view.SetOffsetY(offsetY);
            view.Show();
            return view;
        }

        public override void SetBloodState(bool flag)
        {
        }

        public override void SetEnableBlood(bool flag)
        {
        }

        public override void SetFlyTextOffsetY(float offsetY)
        {
        }
    }

}
