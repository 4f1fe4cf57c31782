/*
 * Fires persistent flying attack entities, one for each cached target up to the skill's target
 * number, and can keep the node running until they finish. OnStart snapshots target positions when
 * a delay is configured, takes the next queued aryTargetPos override and resets the per-run state.
 * OnUpdate counts down the delay and then calls Attack once. When isWaitAtkEntityFinish is set, it
 * then polls the spawned entities. OnFinish, which __delete also calls, marks spawned entities for
 * removal and clears the list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class ActionPersistentFlyAttack : BNodeAction
    {
        /// <summary>
        /// Decides how each entity's destination is picked: lock_unit follows a unit's id and
        /// position, lock_target flies to a fixed point.
        /// </summary>
        enum TargetMode
        {
            lock_unit=0,
            lock_target=1,
        }

        /// <summary>
        /// Set once Attack has run so that later updates do not spawn again; OnStart clears it.
        /// </summary>
        private bool isAttack = false;
        private bool isWaitAtkEntityFinish;//是否等待攻击体结束
        /// <summary>
        /// Remaining delay, in the same units as OnUpdate's delta. It stays null unless OnStart
        /// sets it in lock_target mode, and null means no delay.
        /// </summary>
        private int? delayAttackTime;
        private TargetMode targetMode;
        /// <summary>
        /// Position override taken from the skill's aryTargetPos queue. When set, it replaces the
        /// target position of every entity spawned in this run.
        /// </summary>
        private VInt3 targetPos;

        /// <summary>
        /// Entities spawned in the current run. They are polled for completion and marked for
        /// removal on finish.
        /// </summary>
        private List<BattlePersistentFlyAtkEntity> atkEntitys = new List<BattlePersistentFlyAtkEntity>();

        protected override void __delete()
        {
            OnFinish();
            atkEntitys.Clear();
            base.__delete();
        }

        public override void OnAwake()
        {
            isWaitAtkEntityFinish = GetBool("isWaitAtkEntityFinish");
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (targetMode == TargetMode.lock_target)
            {
                // With a delay in lock_target mode, target positions are snapshotted now into the
                // cache as targetPosList. This lets Attack aim at where targets stood even if they
                // are gone once the delay ends.
                delayAttackTime = GetInt("delayAttackTime");
                if (delayAttackTime > 0)
                {
                    var input = GetInput();
                    List<int> targets = GetCacheData<List<int>>("targets");
                    int targetNum = input.skill.GetTargetNum();
                    if (targets == null) return;
                    List<VInt3> poss = new List<VInt3>();
                    for (int i = 0; i < targets.Count; i++)
                    {
                        int entityId = targets[i];
                        // A targetNum of 0 or less means no cap; otherwise only the first
                        // targetNum targets are used, the same cap Attack applies.
                        if (targetNum > 0 && i >= targetNum) break;
                        BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityId);
                        if (targetEntity != null)
                        {
                            VInt3 targetEntityPos = targetEntity.GetPos();
                            VInt3 p = VInt3.Pop(targetEntityPos.x, targetEntityPos.y, targetEntityPos.z);
                            poss.Add(p);
                        }
                    }
                    if (poss.Count > 0) this.AddCacheData("targetPosList", poss);
                }
            }

            targetPos = null;
            // Each run removes the first aryTargetPos entry from the skill's list, so successive
            // runs take successive positions. A missing or empty list leaves targetPos null.
            var siegeParamPos = GetInput().skill.GetSkillParamsListInt3("aryTargetPos");
            if (siegeParamPos != null && siegeParamPos.Count > 0)
            {
                targetPos = siegeParamPos[0];
                siegeParamPos.RemoveAt(0);
            }

            isAttack = false;
            atkEntitys.Clear();
        }

        /// <summary>
        /// With a delay of 300 and a delta of 100, the first three updates return running and the
        /// fourth attacks. Without waiting, the fourth update also returns success.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            bool result=true;
            if (delayAttackTime != null && delayAttackTime > 0)
            {
                delayAttackTime -= delta;
                result=false;
            }
            else if(!isAttack)
            {
                Attack();
                isAttack = true;
            }
            if (isWaitAtkEntityFinish)
            {
                // If waiting is required but no entity was spawned, the node keeps running only until the attack has been made.
                if (atkEntitys.Count == 0)
                {
                    if (!isAttack) result = false;
                }
                else
                {
                    // Once entities exist, the node stays running while any of them reports that
                    // it has not finished.
                    foreach (var entity in atkEntitys)
                    {
                        if (!entity.IsFinish()) result = false;
                    }
                }
            }

            if (!result) return BNodeState.running;
            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            var skill = input.skill;

            // lock_target needs the input transform. Without it nothing is spawned, and because
            // isAttack is still set, the node can succeed right away.
            if (targetMode == TargetMode.lock_target && input.transInfo == null)
            {
                PrintUtils.LogError("飞行到目标位置攻击，目标模式为(锁定目标)，但是并不存在transInfo");
                return;
            }

            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
           

            int groupIndex = entity.entityData.groupIndex;

            List<int> targets = GetCacheData<List<int>>("targets");

            int targetNum = skill.GetTargetNum();
            if (targets == null) return;

            // Snapshot positions share indexes with targets, so index i reads the same target's
            // stored position.
            var targetPosList = GetCacheData<List<VInt3>>("targetPosList");

            for (int i = 0; i < targets.Count; i++)
            {
                int entityId = targets[i];
                if (targetNum > 0 && i >= targetNum) break;
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityId);

                VInt3 targetEntityPos = null;
                // An entity is spawned when the target still exists or, in lock_target mode, when
                // a snapshot position exists for that index.
                if (targetMode == TargetMode.lock_target && targetPosList != null) targetEntityPos = targetPosList[i];
                if (targetEntity != null || targetEntityPos != null)
                {
                    int skillId = skill.skillId;
                    PersistentFlyAtkEntityData entityData = new PersistentFlyAtkEntityData();
                    entityData.centerGrid = input.centerGrid;
                    entityData.entityType = BattleDefine.EntityType.btree;
                    entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    entityData.group = entity.entityData.group;
                    entityData.groupIndex = groupIndex;
                    entityData.relId = input.relEntityId;
                    entityData.skill = skill;
                    entityData.skillId = skillId;
                    entityData.skillLev = skill.skillLev;
                    entityData.transInfo = input.transInfo;
                    entityData.lifePercent = input.param.lifePercent;
                    entityData.defenseId = input.param.defenseId;
                    entityData.attr = EntityData.CreateAtkEntityAttr();

                    if (targetMode == TargetMode.lock_unit)
                    {
                        var pos = targetEntity.GetPos();
                        entityData.targetPos = VInt3.Pop(pos.x, pos.y, pos.z);
                        entityData.targetId = entityId;
                    }
                    else
                    {
                        // In lock_target mode the live position wins, then the snapshot, then the
                        // input transform position from GetTargetPos.
                        if (targetEntity != null)
                        {
                            VInt3 tmp = targetEntity.GetPos();
                            entityData.targetPos = VInt3.Pop(tmp.x, tmp.y, tmp.z);
                        }
                        else if (targetEntityPos != null)
                        {
                            entityData.targetPos = targetEntityPos;
                        }
                        else
                        {
                            entityData.targetPos = GetTargetPos(input.relEntityId, input.centerGrid, input.transInfo);
                        }
                    }
                    // The aryTargetPos override from OnStart is applied last and beats every other
                    // choice.
                    if (this.targetPos != null)
                    {
                        entityData.targetPos = this.targetPos;
                    }
                    BattlePersistentFlyAtkEntity atkEntity = new BattlePersistentFlyAtkEntity(entityData);
                    atkEntity.nodeParam = param;
                    int moveSpeed = GetInt("moveSpeed");
                    // Speed comes only from the node's moveSpeed, with the added speed set to 0.
                    atkEntity.InitAttr("base_move_speed", moveSpeed);
                    atkEntity.InitAttr("add_move_speed", 0);
                    atkEntity.Create();
                    battleEntityProxy.AddAtkEntity(entityData.id, atkEntity);
                    // The move-init event fires once per spawned entity, carrying that target's
                    // id.
                    battleEventCtrl.OnAtkMoveInit(input.relEntityId, skillId, entityId);
                    atkEntitys.Add(atkEntity);
                }
            }
        }

        /// <summary>
        /// Returns the input transform position in lock_target mode and the origin otherwise.
        /// relEntityId and targetGrid are not read.
        /// </summary>
        private VInt3 GetTargetPos(int relEntityId, int targetGrid, SkillRelTransInfo transInfo)
        {
            VInt3 targetPos = VInt3.Pop(0, 0, 0);
            if (this.targetMode == TargetMode.lock_target)
                targetPos.Set(transInfo.posX, transInfo.posY, transInfo.posZ);

            return targetPos;
        }

        public override void OnFinish()
        {
            foreach (BattlePersistentFlyAtkEntity atkEntity in atkEntitys)
            {
                if (atkEntity != null) atkEntity.SetRemove(true);
            }
            atkEntitys.Clear();
        }
    }
}
