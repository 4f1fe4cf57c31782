/*
 * Behaviour-tree action that spawns fixed-time flying attack entities, one per cached target up to
 * the skill's target count, and succeeds in the same update. The targetMode parameter, read in
 * OnStart, decides where each flight ends: on a live target unit, at the position in the input's
 * transform info, or at a set distance ahead of the caster. The flyMode parameter and the
 * loopDecorator cache flag refine that choice, and GetTargetPos computes the position-based
 * endpoints.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// 飞行固定时间攻击
    /// </summary>
    public class ActionFixedTimeFlyAttack : BNodeAction
    {
        private TargetMode targetMode;
        protected override void OnStart()
        {
            base.OnStart();
            // The integer parameter maps onto the enum order below: 0 is lock_unit, 1 is lock_pos
            // and 2 is distance.
            this.targetMode = (TargetMode)this.GetInt("targetMode");
        }

        protected override BNodeState OnUpdate(int delta)
        {
            this.Attack();
            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            // GetTargetPos reads lock_pos coordinates from transInfo, so without it the attack is
            // abandoned with an error log.
            if (targetMode == TargetMode.lock_pos && input.transInfo == null)
            {
                PrintUtils.LogError("飞行固定时间目标位置攻击，目标模式为(锁定目标)，但是并不存在transInfo");
                return;
            }

            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            List<int> targets = this.GetCacheData<List<int>>("targets");
            int groupIndex = entity.entityData.groupIndex;
            if (targets == null || targets.Count == 0)
            {
                return;
            }
            
            // Read once before the loop; it only affects modes other than lock_unit.
            bool loopDecorator = GetCacheDataBool("loopDecorator");

            int targetNum = input.skill.GetTargetNum();
            for (int i = 0; i < targets.Count; i++)
            {
                int targetId = targets[i];
                if(targetNum > 0 && i >=targetNum)
                {
                    break;
                }
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetId);
                // Only lock_unit needs the target entity to exist; the other modes spawn even for
                // a missing target because they aim at a position.
                if (this.targetMode != TargetMode.lock_unit || (this.targetMode == TargetMode.lock_unit && targetEntity != null))
                {
                    FixedTimeFlyAtkEntityData atkEntityData = new FixedTimeFlyAtkEntityData();
                    atkEntityData.centerGrid = input.centerGrid;
                    atkEntityData.entityType = BattleDefine.EntityType.btree;
                    atkEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    atkEntityData.group = entity.entityData.group;
                    atkEntityData.groupIndex = groupIndex;
                    atkEntityData.relId = input.relEntityId;
                    atkEntityData.skill = input.skill;
                    atkEntityData.skillId = input.skill.skillId;
                    atkEntityData.skillLev = input.skill.skillLev;
                    atkEntityData.transInfo = input.transInfo;
                    atkEntityData.rotateSpeed = 300;
                    atkEntityData.attr = EntityData.CreateAtkEntityAttr();
                    int flyMode = this.GetInt("flyMode");

                    if (this.targetMode == TargetMode.lock_unit)
                    {
                        // flyMode 0 stores only the target id; any other value also stores a copy
                        // of the target's current position.
                        if (flyMode == 0)
                        {
                            atkEntityData.targetId = targetId;
                        }
                        else
                        {
                            VInt3 targetOriPos = targetEntity.GetPos();
                            // 通过VInt3池这里要需要拷贝一份,不可以直接用引用
                            VInt3 targetPos = VInt3.Pop(targetOriPos.x, targetOriPos.y, targetOriPos.z);
                            atkEntityData.targetPos = targetPos;
                            atkEntityData.targetId = targetId;
                        }
                    }else
                    {
                        // Under a loop decorator with a live target, the flight aims at that
                        // target's position and the caster turns towards it; otherwise the
                        // position comes from GetTargetPos.
                        if(loopDecorator && targetEntity != null)
                        {
                            VInt3 targetOriPos = targetEntity.GetPos();
                            // 通过VInt3池这里要需要拷贝一份,不可以直接用引用
                            VInt3 targetPos = VInt3.Pop(targetOriPos.x, targetOriPos.y, targetOriPos.z);
                            atkEntityData.targetPos = targetPos;
                            entity.RotateToPos(targetPos, false);
                        }else
                        {
                            atkEntityData.targetPos = GetTargetPos(input.relEntityId, input.centerGrid, input.transInfo);;    
                        }
                    }
                    BattleFixedTimeFlyAtkEntity battleAtkEntity = new BattleFixedTimeFlyAtkEntity(atkEntityData);
                    battleAtkEntity.nodeParam = this.param;
                    battleAtkEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
                    battleAtkEntity.InitAttr("add_move_speed", 0);
                    battleAtkEntity.Create();
                    battleEntityProxy.AddAtkEntity(atkEntityData.id, battleAtkEntity);
                }
            }
        }

        private VInt3 GetTargetPos(int relEntityId, int targetGrid, SkillRelTransInfo transInfo)
        {
            // Starts at the origin, which stays the result for any mode other than lock_pos or
            // distance.
            VInt3 atkPos = VInt3.Pop(0, 0, 0);
            if (this.targetMode == TargetMode.lock_pos)
            {
                atkPos.Set(transInfo.posX, transInfo.posY, transInfo.posZ);
            }else
                if (this.targetMode == TargetMode.distance)
                {
                    BattleBaseEntity relEntity = battleEntityProxy.GetEntity(relEntityId);
                    VInt3 forwordTemp = VInt3.PopByVInt3(relEntity.GetForward());
                    // The point lies along the caster's forward direction, offset by the
                    // configured distance passed to NormalizeTo.
                    atkPos = relEntity.GetPos() + forwordTemp.NormalizeTo(this.GetInt("distance"));
                }
            return atkPos;
        }

        /// <summary>
        /// Values are cast from the targetMode integer parameter, so their order must match the
        /// configuration.
        /// </summary>
        enum TargetMode
        {
            /// <summary>
            /// 目标单位
            /// </summary>
            lock_unit,

            /// <summary>
            /// 目标位置
            /// </summary>
            lock_pos,
            /// <summary>
            /// 向前固定距离
            /// </summary>
            distance
        }
    }
}
