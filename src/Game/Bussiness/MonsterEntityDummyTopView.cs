/*
 * Provides a monster top view that draws nothing. Create hands back a pooled or new instance
 * without attaching, parenting or showing any game object, the show, hide, blood and desc members
 * are empty, and WillShowBlood always returns false. BindEntity still caches the entity and
 * derives offsets from config. As a result GetUIPos and GetFlyTextPos return positions computed by
 * MonsterEntityTopContainer, and RefreshEntityAndUIPos still forwards render positions to it.
 */
namespace Game.Bussiness
{
    using Game.BussinessData;
    using Game.Logic;
    using LitJson;
    using Spine;
    using Spine.Unity;
    using Unity.Mathematics;
    using UnityEngine;
    using UnityEngine.UI;

    public class MonsterEntityDummyTopView : BaseMonsterEntityTopView
    {
        private const string PoolKey = "monster_entity_dummy_top";

        //是否显示血量
        bool showBlood;
        //是否允许显示血量
        bool isEnableBlood = true;
        
        public float lastFlyTime = 0;
        //帧数相关
        int lastFrame = 0;
        float frameFlyCount = 0;

        bool isLastShow = false;

        /// <summary>
        /// Never assigned from the container, since OnCacheObject is empty, so
        /// RefreshEntityAndUIPos always passes 0 as the handle.
        /// </summary>
        int instanceId = 0;

        int renderHeightOffset;

        BattleBaseEntity entity;
        Transform entityTrans;
        EntityData entityData;

        Vector3 curPos;

        float maxScale = 1;

        int offsetShowX = 120;
        int offsetShowY = 180;
        
        public MonsterEntityDummyTopView():base()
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
        }

        protected override void OnCreate()
        {
          
        }

        /// <summary>
        /// Show and Hide are overridden with empty bodies, so the base versions never run for this
        /// view.
        /// </summary>
        public override void Show(object args = null)
        {
            
        }

        public override void Hide()
        {
           
        }

        protected override void OnHide()
        {
            
        }

        public override void BindEntity(BattleBaseEntity entity)
        {
            this.entity = entity;
            this.entityTrans = entity.transform;
            this.entityData = entity.entityData;

            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            this.config = npcEntity.GetConfigData();
            
            // As in the debug view, offsetY is half of hp_offset; hp_offset 60 gives 30, and the
            // fly text sits the first integer of battle constant 105 above it.
            float heightOffset = config.hp_offset * 0.5f;

            flyTextOffsetY = heightOffset + battleConfigProxy.Get_BattleData_data_const(105).GetArrayInt()[0];

            SetOffsetY(heightOffset);
        }

        public override void SetDescActive(bool flag)
        {     
        }
        public override void SetBloodState(bool flag)
        {
           
        }

        public override void LessMaxHpShow()
        {
            
        }

        public override bool WillShowBlood()
        {
            return false;
        }

        public override void RefreshEntityAndUIPos(VInt3 renderPos,int groupIndex)
        {
            // The cast throws if the entity is not a BattleNpcEntity, and with a plain int handle
            // there is no null guard as in the debug view.
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            MonsterEntityTopContainer.UpdateEntityAndUI(
                npcEntity,
                instanceId,
                npcEntity.GetConfigData().base_id,
                entity.curGrid,
                renderPos.x,
                renderPos.y,
                renderPos.z,
                this.offsetY,
                BattleDefine.isUIOverturn,
                groupIndex);
        }

        public override void RefreshPos()
        {
            
        }

        public override void ManualRefreshPos()
        {
        }

        public override Vector3 GetUIPos()
        {
            // Requires BindEntity to have run, since entity is read directly.
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            float outX, outY;
            MonsterEntityTopContainer.GetEntityUIPos(npcEntity, npcEntity.GetConfigData().base_id, entity.curGrid, BattleDefine.isUIOverturn, out outX, out outY);
            return new Vector2(outX, outY);
        }

        public override void ChangeShieldValue(float value)
        {
            shieldValue = shieldValue + value;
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
            // Example: a UI y of 200 and flyTextOffsetY 45 give a fly-text y of 245.
            Vector3 uiPos = GetUIPos();
            uiPos.y = uiPos.y + flyTextOffsetY;
            return uiPos;
        }
        public override void OnReset()
        {
            // Only offsets and shield state are reset; the blood and frame fields are left as they
            // are, and nothing in this class reads them for display.
            offsetY = 0;
            flyTextOffsetY = 0;
            shieldValue = 0f;
            isLastShow = false;
        }

        public override void ChangeLastingTimeRatio(float ratio) { }

        public static MonsterEntityDummyTopView Create(float offsetY,int groupIndex)
        {
            // Whichever pool is active is tried first, and a new instance is built only when the
            // pop returns null.
            MonsterEntityDummyTopView new_obj = null;
            if(FastViewPool.Used)
            {
                new_obj = (MonsterEntityDummyTopView)FastViewPool.Instance.Pop(PoolKey);
                if(new_obj == null)
                {
                    new_obj = new MonsterEntityDummyTopView();
                }
            }
            else
            {
                new_obj = (MonsterEntityDummyTopView)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);
                if (new_obj == null)
                {
                    new_obj = new MonsterEntityDummyTopView();
                }
            }

            return new_obj;
        }

        public override void SetLastingTimeActive(bool flag) { }
        public override void SetEnableBlood(bool flag) { }
    }
}
