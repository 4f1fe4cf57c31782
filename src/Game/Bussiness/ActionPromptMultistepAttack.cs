/*
 * Spawns one prompt multistep attack entity as the node starts. For skills whose extra_param "类型"
 * equals "攻击跟随", it keeps the node running while the follow entity taken from the skill stays
 * valid. CreateEntity builds the entity's transform from the skill's begin position and direction,
 * or from CloneUtils.Copytab of the input transform. It then adds the node's offsetBeginPos,
 * passes the cached targets as fixTargets, and queues the entity for the next frame.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ActionPromptMultistepAttack : BNodeAction
    {
        private bool isFollowAtkEntity;
        /// <summary>
        /// Kept so that OnReset can reset the entity this node spawned.
        /// </summary>
        private BattlePromptMultistepAtkEntity atkEntity;
        private BattleBaseAtkEntity followEntity;

        protected override void __delete()
        {
            OnReset();
            atkEntity = null;
            followEntity = null;
            base.__delete();
        }

        public override void OnAwake()
        {
            
        }

        protected override void OnStart()
        {
            var skill = GetInput().skill;
            isFollowAtkEntity = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param,"类型") == "攻击跟随";
            if (isFollowAtkEntity)
            {
                // Read once per start. A null result lets the node succeed on its first update.
                followEntity = skill.GetFollowEntity();
            }


            // The entity is created in OnStart, so it already exists before the first update.
            CreateEntity();
        }

        public override void OnReset()
        {
            isFollowAtkEntity = false;
            // Clears the follow flag and resets the spawned entity if there is one.
            if (atkEntity != null) atkEntity.OnReset();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            if (isFollowAtkEntity )
            {
                // followEntity is read once at start; the node stays running until that entity has
                // been deleted (its __delete clears isValid).
                if(followEntity != null && followEntity.isValid) return BNodeState.running;
            }

            return BNodeState.success;
        }

        private void CreateEntity()
        {
            BTreeInput input = GetInput();
            var skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = entity.entityData.groupIndex;
            SkillRelTransInfo planTransInfo = null;
            int centerGrid = input.centerGrid;
            var beginPos = skill.GetBeginPos();
            if (beginPos != null)
            {
                planTransInfo = new SkillRelTransInfo();
                VInt3 begin = beginPos;
                planTransInfo.posX = begin.x;
                planTransInfo.posY = begin.y;
                planTransInfo.posZ = begin.z;

                // The direction keeps the new transform's defaults unless the skill supplies a
                // begin direction.
                VInt3 beginDir = skill.GetBeginDir();
                if (beginDir != null)
                {
                    VInt3 dir = beginDir;
                    planTransInfo.dirX = dir.x;
                    planTransInfo.dirZ = dir.z;
                }

                centerGrid = battleLevelProxy.PosToGrid(begin.x, begin.z);
            }
            else
            {
                // Without a begin position, the center grid stays the input's and the transform
                // comes from CloneUtils.Copytab of the input transform.
                planTransInfo = CloneUtils.Copytab(input.transInfo);
            }

            // The offset is added after the center grid has been computed, so the grid reflects
            // the position before the offset.
            VInt3 offsetBeginPos = GetVInt3("offsetBeginPos");
            if (offsetBeginPos != null)
            {
                planTransInfo.posX += offsetBeginPos.x;
                planTransInfo.posY += offsetBeginPos.y;
                planTransInfo.posZ += offsetBeginPos.z;
            }

            PromptMultistepAtkEntityData entityData = new PromptMultistepAtkEntityData();
            entityData.centerGrid = centerGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = entity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = skill;
            entityData.skillId = skill.skillId;
            entityData.skillLev = skill.skillLev;
            entityData.transInfo = planTransInfo;
            entityData.attr = EntityData.CreateAtkEntityAttr();
            // Missing cached targets become an empty list, so fixTargets is never null.
            entityData.fixTargets = this.GetCacheData<List<int>>("targets") ?? new List<int>();
            BattlePromptMultistepAtkEntity spellBookAtkEntity = new BattlePromptMultistepAtkEntity(entityData);
            spellBookAtkEntity.nodeParam = param;
            spellBookAtkEntity.inputParams = input.param;

            spellBookAtkEntity.Create();

            // Registered through AddAtkEntityNextFrame rather than AddAtkEntity.
            battleEntityProxy.AddAtkEntityNextFrame(entityData.id, spellBookAtkEntity);
            this.atkEntity = spellBookAtkEntity;
        }
    }
}
