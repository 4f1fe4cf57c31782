/*
 * Launches one flying attack entity for each cached target, up to the skill's target number, in a
 * single update, and then succeeds. Each entity's destination depends on the targetMode that
 * OnStart reads from the node params: the target unit, the input transform position, or a point a
 * set distance ahead of the caster. If the loop spawns nothing, the skill's RelBreak is called.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class ActionRoleFlyAttack : BNodeAction
    {
        /// <summary>
        /// The values match the integer targetMode node param, which OnStart casts directly.
        /// </summary>
        enum TargetMode
        {
            lock_unit=0,
            lock_target=1,
            distance=2,
        }

        private TargetMode targetMode;

        public override void OnAwake()
        {

        }

        protected override void OnStart()
        {
            targetMode = (TargetMode)GetInt("targetMode");
        }

        protected override void __delete()
        {
            OnReset();
            base.__delete();
        }

        public override void OnReset()
        {

        }


        protected override BNodeState OnUpdate(int delta)
        {
            Attack();
            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();

            // lock_target aims at the input transform, so without one nothing is spawned and
            // RelBreak is not called.
            if (targetMode == TargetMode.lock_target && input.transInfo == null)
            {
                PrintUtils.LogError("飞行到目标位置攻击，目标模式为(锁定目标)，但是并不存在transInfo");
                return;
            }

            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);

            int groupIndex = entity.entityData.groupIndex;

            var skill = input.skill;
            List<int> targets = GetCacheData<List<int>>("targets");
            // Missing cached targets also return early without calling RelBreak.
            if (targets == null) return;

            // A cached loopDecorator flag makes the non-unit modes aim at each live target's
            // position instead of the mode's own point.
            var loopDecorator = GetCacheDataBool("loopDecorator");
            bool needRelBreak = false;
            int targetNum = skill.GetTargetNum();

            for (int i = 0; i < targets.Count; i++)
            {
                int entityId = targets[i];
                // A targetNum of 0 or less means no cap.
                if (targetNum > 0 && i >= targetNum) break;
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityId);
                if (targetEntity != null)
                {
                    FlyAtkEntityData entityData = new FlyAtkEntityData();
                    entityData.centerGrid = input.centerGrid;
                    entityData.entityType = BattleDefine.EntityType.btree;
                    entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    entityData.group = entity.entityData.group;
                    entityData.groupIndex = groupIndex;
                    entityData.relId = input.relEntityId;
                    entityData.skill = skill;
                    entityData.skillId = skill.skillId;
                    entityData.skillLev = skill.skillLev;
                    entityData.transInfo = input.transInfo;
                    entityData.attr = EntityData.CreateAtkEntityAttr();
                    // lock_unit records the target id as well as its current position.
                    if (targetMode == TargetMode.lock_unit)
                    {
                        var pos = targetEntity.GetPos();
                        entityData.targetPos = VInt3.Pop(pos.x, pos.y, pos.z);
                        entityData.targetId = entityId;
                    }
                    else if (loopDecorator && targetEntity != null)
                    {
                        VInt3 tmp = targetEntity.GetPos();
                        entityData.targetPos = VInt3.Pop(tmp.x, tmp.y, tmp.z);
                    }
                    else
                    {
                        entityData.targetPos = GetTargetPos(input.relEntityId, input.centerGrid, input.transInfo);
                    }
                    BattleFlyAtkEntity atkEntity = new BattleFlyAtkEntity(entityData);
                    atkEntity.nodeParam = param;
                    // The entity also receives the skill's params, which the persistent fly action
                    // does not pass.
                    atkEntity.skillParams = skill.skillParams;
                    int moveSpeed = GetInt("moveSpeed");
                    atkEntity.InitAttr("base_move_speed", moveSpeed);
                    atkEntity.InitAttr("add_move_speed", 0);
                    atkEntity.Create();

                    battleEntityProxy.AddAtkEntity(entityData.id, atkEntity);

                    needRelBreak = true;
                }
            }
            // RelBreak runs only when no target resolved to a live entity, so no flying entity was
            // created.
            if (!needRelBreak) skill.RelBreak();
        }

        /// <summary>
        /// In distance mode with distance 500, the caster's forward vector scaled to length 500 is
        /// added to its position. lock_unit leaves the origin, but that mode never calls this
        /// method.
        /// </summary>
        private VInt3 GetTargetPos(int relEntityId, int targetGrid, SkillRelTransInfo transInfo)
        {
            VInt3 targetPos = VInt3.Pop(0, 0, 0);
            if (this.targetMode == TargetMode.lock_target)
                targetPos.Set(transInfo.posX, transInfo.posY, transInfo.posZ);
            else if (this.targetMode == TargetMode.distance)
            {
                BattleBaseEntity entity = battleEntityProxy.GetEntity(relEntityId);
                VInt3 forward = VInt3.PopByVInt3(entity.GetForward());
                targetPos = entity.GetPos() + forward.NormalizeTo(GetInt("distance"));
            }
            return targetPos;
        }
    }
}
