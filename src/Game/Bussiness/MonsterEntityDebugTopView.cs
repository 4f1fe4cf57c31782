/*
 * Drives a monster's overhead marker for the debug display. Create takes an instance from
 * FastViewPool or PoolManager, and only when DebugUtils.IS_DEBUG is set does it build the debug
 * prefab, parent the instance and show it. BindEntity then caches the entity, its config and the
 * bar and fly-text offsets. Screen placement goes through MonsterEntityTopContainer under the
 * handle stored in instanceId, and RefreshPos does it only while showBlood and isEnableBlood
 * allow. With BattleDefine.showEntityTop set, the desc label shows the entity's hp. OnReset puts
 * the flags back to their constructor values so the pooled instance can be bound again.
 */
namespace Game.Bussiness
{
    using Game.BussinessData;
    using Game.Logic;
    using LitJson;
    using Spine;
    using Spine.Unity;
    using System;
    using Unity.Mathematics;
    using UnityEngine;
    using UnityEngine.UI;

    public class MonsterEntityDebugTopView : BaseMonsterEntityTopView
    {
        private const string PoolKey = "monster_entity_debug_top";

        //是否显示血量
        bool showBlood;
        //是否允许显示血量
        bool isEnableBlood = true;

        //帧数相关
        int lastFrame = 0;
        float frameFlyCount = 0;

        bool isLastShow = false;

        /// <summary>
        /// Null until OnCacheObject stores the container handle; both position updates skip
        /// MonsterEntityTopContainer while it is null.
        /// </summary>
        int? instanceId;

        int renderHeightOffset;

        BattleBaseEntity entity;
        Transform entityTrans;
        EntityData entityData;

        Vector3 curPos;

        Transform descNode;
        Text descText;

        float maxScale = 1;

        int offsetShowX = 120;
        int offsetShowY = 180;

        public MonsterEntityDebugTopView()
        {
            this.poolKey = PoolKey;
            offsetY = 0;

            showBlood = true;
            isEnableBlood = true;

            lastFrame = 0;
            frameFlyCount = 0;

            shieldValue = 0;
            isLastShow = false;
        }

        protected override void __delete()
        {
            entity = null;
            entityTrans = null;
            entityData = null;

            base.__delete();
        }
        protected override void OnCacheObject()
        {
            descNode = Find("desc");
            descText = CustomUnityUtils.FindTextComponent(this.transform, "desc");

            // The returned handle identifies this object in the later UpdateEntityAndUI and
            // UpdateEntityUI calls.
            instanceId = MonsterEntityTopContainer.AttachObject(this.gameObject);
        }

        protected override void OnCreate()
        {
            SetDescActive(false);

        }

        protected override void OnHide()
        {
        }

        public override void BindEntity(BattleBaseEntity entity)
        {
            this.entity = entity;
            this.entityTrans = entity.transform;
            this.entityData = entity.entityData;

            // The cast throws InvalidCastException if the bound entity is not a BattleNpcEntity.
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            this.config = npcEntity.GetConfigData();

            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                this.gameObject.name = entity.entityData.id.ToString();
            }

            renderHeightOffset = this.config.render_height_offset;

            RefreshHp();
            // showBlood is true after construction and after OnReset, so this call normally
            // returns at the equality check and does not trigger RefreshPos.
            SetBloodState(true);

            if (BattleDefine.showEntityTop)
            {
                SetDescActive(true);
            }

            //血条和飘字Y偏移量修正
            float heightOffset = config.hp_offset * 0.5f;

            // offsetY takes half of hp_offset, and the fly text sits the first integer of battle
            // constant 105 above that; hp_offset 80 gives offsetY 40.
            flyTextOffsetY = heightOffset + battleConfigProxy.Get_BattleData_data_const(105).GetArrayInt()[0];
            SetOffsetY(heightOffset);
        }
        public override void SetDescActive(bool flag)
        {
            descNode.SetSmartActive(flag);
        }
        /// <summary>
        /// Once blood is both disabled and hidden, no call can show it again until
        /// SetEnableBlood(true) or OnReset. Passing the current value is a no-op. Hiding only
        /// clears the flag, while showing also repositions through RefreshPos.
        /// </summary>
        public override void SetBloodState(bool flag)
        {
            if (!isEnableBlood && !showBlood)
            {
                return;
            }

            if (showBlood == flag)
            {
                return;
            }

            this.showBlood = flag;
            if (flag)
            {
                RefreshPos();
            }
        }
        public override void SetEnableBlood(bool flag)
        {
            this.isEnableBlood = flag;
        }

        //血量低于最大血量才会显示血条
        public override void LessMaxHpShow()
        {
            //已经确定需要显示的就不需要再次判断了
            if (isLastShow)
            {
                return;
            }

            // The bar is requested only when total hp is below total max hp, e.g. 500 of 1000; at
            // full hp it is requested hidden. After ChangeShieldValue sets isLastShow, the check
            // above stops all re-evaluation.
            long max_hp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            bool flag = entity.GetTotalAttr(BattleDefine.Attr.hp) < max_hp;

            //debug状态下，强行显示
            if (BattleDefine.showEntityTop)
            {
                flag = true;
            }

            SetBloodState(flag);
        }

        public override bool WillShowBlood()
        {
            // False before BindEntity, since entityTrans is only set there.
            if (this.entityTrans == null)
            {
                return false;
            }

            if (showBlood == false || !isEnableBlood)
            {
                return false;
            }

            return true;
        }

        public override void RefreshEntityAndUIPos(VInt3 renderPos, int groupIndex)
        {
            if (instanceId != null)
            {

                BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
                MonsterEntityTopContainer.UpdateEntityAndUI(
                    npcEntity,
                    instanceId.Value,
                    npcEntity.GetConfigData().base_id,
                    entity.curGrid,
                    renderPos.x,
                    renderPos.y,
                    renderPos.z,
                    this.offsetY,
                    BattleDefine.isUIOverturn,
                    groupIndex);
            }
        }

        public override void RefreshPos()
        {
            if (!WillShowBlood())
            {
                return;
            }

            ManualRefreshPos();
        }

        public override void ManualRefreshPos()
        {
            // Unlike RefreshPos, this skips the WillShowBlood check and updates whenever a handle
            // exists.
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            if (instanceId != null)
            {
                MonsterEntityTopContainer.UpdateEntityUI(
                    npcEntity,
                    instanceId.Value,
                    npcEntity.GetConfigData().base_id,
                    entity.curGrid,
                    this.offsetY,
                    BattleDefine.isUIOverturn);
            }
        }

        public override Vector3 GetUIPos()
        {
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            float outX, outY;
            MonsterEntityTopContainer.GetEntityUIPos(npcEntity, npcEntity.GetConfigData().base_id, entity.curGrid, BattleDefine.isUIOverturn, out outX, out outY);
            // The Vector2 widens to a Vector3 with z set to 0.
            return new Vector2(outX, outY);
        }

        public override void RefreshHp()
        {
            if (BattleDefine.showEntityTop)
            {
                // Reads hp through GetAttr, whereas LessMaxHpShow compares GetTotalAttr values.
                long hp = entity.GetAttr(BattleDefine.Attr.hp);
                descText.text = hp.ToString();
            }
        }
        public override void ChangeShieldValue(float value)
        {
            shieldValue = shieldValue + value;
            // A negative value lowers the stored shield; either way the blood state is frozen for
            // LessMaxHpShow.
            isLastShow = true;
        }
        public override void SetOffsetY(float offsetY)
        {
            this.offsetY = offsetY;
        }

        public override void SetFlyTextOffsetY(float offsetY)
        {
            this.flyTextOffsetY = offsetY;
        }

        public override Vector3 GetFlyTextPos()
        {
            Vector3 uiPos = GetUIPos();
            uiPos.y = uiPos.y + flyTextOffsetY;
            return uiPos;
        }
        public override void OnReset()
        {
            // Entity references and instanceId are kept here; __delete is what clears the entity
            // references.
            offsetY = 0;
            flyTextOffsetY = 0;
            shieldValue = 0f;

            isLastShow = false;

            this.showBlood = true;
            this.isEnableBlood = true;

            lastFrame = 0;
            frameFlyCount = 0;

            SetDescActive(false);
        }

        /// <summary>
        /// Outside debug builds no prefab is instantiated, and the instance is neither parented nor
        /// shown. In debug builds the PoolManager path re-instantiates the prefab whenever the
        /// pooled GameObject compares equal to null, which Unity also reports for destroyed
        /// objects.
        /// </summary>
        public static MonsterEntityDebugTopView Create(float offsetY, int groupIndex)
        {
            var entity_top_parent = MultiPlayer.Instance.GetEntityTopParent(groupIndex);
            MonsterEntityDebugTopView new_obj = null;
            if (FastViewPool.Used)
            {
                new_obj = (MonsterEntityDebugTopView)FastViewPool.Instance.Pop(PoolKey);
                if (new_obj == null)
                {
                    new_obj = new MonsterEntityDebugTopView();
                    if (DebugUtils.IS_DEBUG)
                    {
                        new_obj.SetObject(UnityEngine.Object.Instantiate(BattleDefine.monsterEntityDebugTopObject), true);
                    }
                }
            }
            else
            {
                new_obj = (MonsterEntityDebugTopView)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);

                if (new_obj == null)
                {
                    new_obj = new MonsterEntityDebugTopView();
                }

                //! 池对象上的GameObject被destroy了，必须重新创建
                if (DebugUtils.IS_DEBUG && new_obj.gameObject == null)
                {
                    new_obj.SetObject(UnityEngine.Object.Instantiate(BattleDefine.monsterEntityDebugTopObject), true);
                }
            }

            if (DebugUtils.IS_DEBUG)
            {
                new_obj.SetParent(entity_top_parent);
                new_obj.Show();
            }

            return new_obj;
        }

        public override void ChangeLastingTimeRatio(float ratio) { }

        public override void SetLastingTimeActive(bool flag) { }
    }
}
