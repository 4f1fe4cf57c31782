/*
 * Spawns fly-attack entities for a skill. It either fires one shot straight along +Z, or fires one
 * shot per cached target, aimed at that target. Attack reads the caster, the skill's extra_param
 * map and the cached "targets" list, then picks a mode. For each shot it builds the start position
 * from the caster position plus a configured offset. It then asks BattleUtils for the end point of
 * the line flight and registers a BattleLockAroundFlyAtkEntity with battleEntityProxy. All of this
 * happens inside one OnUpdate, which always returns success.
 */
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class ActionLockAroundFlyAttack : BNodeAction
    {
        /// <summary>
        /// These scratch vectors are static, so every instance of this node shares them and
        /// overwrites them on each Attack call. They only carry values between steps of a single
        /// call.
        /// </summary>
        private static VInt3 offsetPos = new VInt3(0, 0, 0);
        
        private static VInt3 lineAttackForward = new VInt3(0, 0, 0);
        private static VInt3 lineAttackVerticalForward = new VInt3(0, 0, 0);

        /// <summary>
        /// All shots are created in this single tick, so the node never reports running.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            Attack();

            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = entity.entityData.groupIndex;
            Dictionary<string, DynamicValueInfo> extraParam = skill.GetBaseConfig().extra_param;
            // Forward mode is taken when the extra_param key "朝向" equals "向上". It is also forced
            // below when there is no usable target.
            var isForward = ConfigUtils.GetParamString(extraParam, "朝向") == "向上";
            List<int> aryTargets = GetCacheData<List<int>>("targets");
            // With no cached targets there is nothing to aim at, so the shot goes forward. The
            // same happens when the first id is non-zero but that entity no longer exists. Only
            // the first entry is checked here.
            if (aryTargets == null || aryTargets.Count == 0)
            {
                isForward = true;
            }
            else if (aryTargets[0] != 0 && battleEntityProxy.GetEntity(aryTargets[0]) == null)
            {
                isForward = true;
            }

            if (isForward)
            {
                ActionLockAroundFlyData flyData = new ActionLockAroundFlyData();
                flyData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                flyData.targetGrid = input.targetGrid;
                flyData.entityType = BattleDefine.EntityType.btree;
                flyData.group = entity.entityData.group;
                flyData.groupIndex = groupIndex;
                flyData.relId = input.relEntityId;
                flyData.skill = skill;
                flyData.skillId = skill.skillId;
                flyData.skillLev = skill.skillLev;
                flyData.transInfo = input.transInfo;
                flyData.rotateSpeed = 100;
                flyData.attr = new EntityAttrDataInfo();
                // This writes +Z into the shared input.transInfo itself, so anything else reading
                // this input afterwards also sees the forward direction.
                input.transInfo.dirX = 0;
                input.transInfo.dirZ = 1000;
                lineAttackForward.Set(input.transInfo.dirX, 0, input.transInfo.dirZ);
                lineAttackForward.Normalize();
                VInt3 pos = entity.GetPos();
                // The node's flyOffsetPos supplies x and z, and y starts at zero. The extra_param
                // keys then adjust it. For example, flyOffsetPos x=200 plus "位置偏移X"=50 gives
                // x=250.
                VInt3 posOffset = GetVInt3("flyOffsetPos");
                offsetPos.Set(posOffset.x, 0, posOffset.z);
                int? specParam;
                specParam = extraParam.ContainsKey("位置偏移X") ? ConfigUtils.GetParamInt(extraParam, "位置偏移X") : null;
                if (specParam != null)
                {
                    offsetPos.Set(offsetPos.x + (int)specParam, offsetPos.y, offsetPos.z);
                }
                // Each random key adds a magnitude from BattleHelper.Random(1, n). ProbHalf then
                // gives it a random sign, so the result is either +r or -r. In this branch the
                // second random key moves y, not z.
                specParam = extraParam.ContainsKey("随机位置偏移X") ? ConfigUtils.GetParamInt(extraParam, "随机位置偏移X") : null;
                if (specParam != null)
                {
                    int random = BattleHelper.Random(1, (int)specParam);
                    offsetPos.Set(offsetPos.x + (BattleHelper.ProbHalf() ? random : -random), offsetPos.y, offsetPos.z);
                }
                specParam = extraParam.ContainsKey("随机位置偏移Y") ? ConfigUtils.GetParamInt(extraParam, "随机位置偏移Y") : null;
                if (specParam != null)
                {
                    int random = BattleHelper.Random(1, (int)specParam);
                    offsetPos.Set(offsetPos.x, offsetPos.y + (BattleHelper.ProbHalf() ? random : -random), offsetPos.z);
                }

                // The offset is applied relative to the caster and the +Z direction by
                // BattleUtils.GetEntityFowardBulletOffsetPos.
                pos = BattleUtils.GetEntityFowardBulletOffsetPos(entity, pos, offsetPos, lineAttackForward);
                VInt3 targetPos = new VInt3();
                VInt3 targetRange = new VInt3();
                // GetLineFlyTargetPos fills targetPos and targetRange through ref. Their x and z
                // become the fly data's end position and its dirX and dirZ.
                BattleUtils.GetLineFlyTargetPos(pos, lineAttackForward, true, null, ref targetPos, ref targetRange, false);
                flyData.transInfo = new SkillRelTransInfo();
                flyData.transInfo.posX = targetPos.x;
                flyData.transInfo.posY = targetPos.y;
                flyData.transInfo.posZ = targetPos.z;
                flyData.transInfo.dirX = targetRange.x;
                flyData.transInfo.dirZ = targetRange.z;
                // beginPos holds the offset start position, while targetPos holds the computed end
                // of the line.
                flyData.beginPos = pos;
                flyData.targetPos = targetPos;
                BattleLockAroundFlyAtkEntity flyEntity = new BattleLockAroundFlyAtkEntity(flyData);
                flyEntity.nodeParam = param;
                var moveSpeed = GetInt("moveSpeed");
                // The base speed comes from the node's moveSpeed. If the skill has a bulletSpeed
                // parameter, the amount CalPctValue derives from it is added on top.
                specParam = skill.ExistsSkillParams("bulletSpeed") ? skill.GetSkillParamsInt("bulletSpeed") : null;
                if (specParam != null)
                {
                    moveSpeed += BattleHelper.CalPctValue(moveSpeed, (int)specParam);
                } 
                flyEntity.InitAttr("base_move_speed", moveSpeed);
                flyEntity.InitAttr("add_move_speed", 0);
                flyEntity.Create();
                // The entity is created first and then registered under the unique id taken from
                // the caster's group index.
                battleEntityProxy.AddAtkEntity(flyData.id, flyEntity);
            }
            else
            {
                // A positive GetTargetNum caps the number of shots, and zero or below means no
                // cap.
                int atkNum = skill.GetTargetNum();
                for (int i = 1; i <= aryTargets.Count; ++i)
                {
                    var targetId = aryTargets[i - 1];
                    // The index counts list entries, not spawned shots, so missing targets still
                    // use up the cap. With atkNum=2 and targets [5, missing, 7], target 5 fires,
                    // the missing one is skipped, and the loop breaks before 7.
                    if (atkNum > 0 && i > atkNum)
                    {
                        break;
                    }
                    BattleBaseEntity target = battleEntityProxy.GetEntity(targetId);
                    if (target == null)
                    {
                        continue;
                    }
                    ActionLockAroundFlyData flyData = new ActionLockAroundFlyData();
                    flyData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    flyData.targetId = targetId;
                    flyData.targetGrid = input.targetGrid;
                    flyData.entityType = BattleDefine.EntityType.btree;
                    flyData.group = entity.entityData.group;
                    flyData.groupIndex = groupIndex;
                    flyData.relId = input.relEntityId;
                    flyData.skill = skill;
                    flyData.skillId = skill.skillId;
                    flyData.skillLev = skill.skillLev;
                    flyData.transInfo = input.transInfo;
                    flyData.rotateSpeed = 100;
                    flyData.attr = new EntityAttrDataInfo();
                    VInt3 targetPos = target.GetPos();
                    VInt3 pos = entity.GetPos();
                    // In the "类型" = "攻击衍生" mode, the start is the skill's begin position when it
                    // has one. The direction then points from that start to the target. Otherwise
                    // the direction comes from input.transInfo.
                    var isAtkDerive = ConfigUtils.GetParamString(extraParam, "类型") == "攻击衍生";
                    if (isAtkDerive)
                    {
                        if (skill.GetBeginPos() != null)
                        {
                            pos = skill.GetBeginPos();
                        }
                        lineAttackForward.Set(targetPos.x - pos.x, 0, targetPos.z - pos.z);
                    }
                    else
                    {
                        lineAttackForward.Set(input.transInfo.dirX, 0, input.transInfo.dirZ);
                    }
                    lineAttackForward.Normalize();
                    var targetPosOffset = GetVInt3("flyOffsetPos");
                    offsetPos.Set(targetPosOffset.x, 0, targetPosOffset.z);
                    int? specParam;
                    specParam = extraParam.ContainsKey("位置偏移X") ? ConfigUtils.GetParamInt(extraParam, "位置偏移X") : null;
                    if (specParam != null)
                    {
                        offsetPos.Set(offsetPos.x + (int)specParam, offsetPos.y, offsetPos.z);
                    }
                    specParam = extraParam.ContainsKey("随机位置偏移X") ? ConfigUtils.GetParamInt(extraParam, "随机位置偏移X") : null;
                    if (specParam != null)
                    {
                        int random = BattleHelper.Random(1, (int)specParam);
                        offsetPos.Set(offsetPos.x + (BattleHelper.ProbHalf() ? random : -random), offsetPos.y, offsetPos.z);
                    }
                    // Unlike the forward branch, this second random key moves z.
                    specParam = extraParam.ContainsKey("随机位置偏移Z") ? ConfigUtils.GetParamInt(extraParam, "随机位置偏移Z") : null;
                    if (specParam != null)
                    {
                        int random = BattleHelper.Random(1, (int)specParam);
                        offsetPos.Set(offsetPos.x, offsetPos.y, offsetPos.z + (BattleHelper.ProbHalf() ? random : -random));
                    }

                    // The offset is applied here by hand. Offset x goes sideways along a
                    // perpendicular, and offset z goes along the forward direction.
                    if (isAtkDerive)
                    {
                        // 位移计算
                        if ((
                                lineAttackForward.x <= 0 && lineAttackForward.z <= 0
                            ) || (
                                lineAttackForward.x > 0 && lineAttackForward.z > 0
                            ))
                        {
                            // The perpendicular is chosen so its x keeps the sign of the forward
                            // x. Forward (1,0,1) gives (1,0,-1), and forward (-1,0,1) gives
                            // (-1,0,-1).
                            lineAttackVerticalForward.Set(lineAttackForward.z, lineAttackForward.y, -lineAttackForward.x);
                        }
                        else
                        {
                            lineAttackVerticalForward.Set(-lineAttackForward.z, lineAttackForward.y, lineAttackForward.x);
                        }
                        // NormalizeTo rescales each vector to the given length. The start
                        // therefore moves offsetPos.x sideways and offsetPos.z forward.
                        lineAttackVerticalForward.NormalizeTo(offsetPos.x);
                        lineAttackForward.NormalizeTo(offsetPos.z);
                        pos = pos + lineAttackVerticalForward + lineAttackForward;
                    }
                    else
                    {
                        pos = BattleUtils.GetEntityFowardBulletOffsetPos(entity, pos, offsetPos, lineAttackForward);
                    }
                    // The direction is recomputed from the shifted start to the target, so the
                    // offset does not make the shot miss its target.
                    lineAttackForward.Set(targetPos.x - pos.x, 0, targetPos.z - pos.z);
                    // Outside derive mode, the direction is mirrored when the target lies mostly
                    // behind in z and closer than one grid height. For example, (100,0,-300) with
                    // a gridHeight of 1000 has length about 316, so it becomes (-100,0,300).
                    if (!isAtkDerive && lineAttackForward.z < 0
                        && Mathf.Abs(lineAttackForward.x) < Mathf.Abs(lineAttackForward.z)
                        && IntMath.Sqrt(lineAttackForward.x * lineAttackForward.x + lineAttackForward.z * lineAttackForward.z) < battleLevelProxy.gridInfo.gridHeight
                        )
                    {
                        lineAttackForward.Set(-lineAttackForward.x, 0, -lineAttackForward.z);
                    }
                    VInt3 newTargetPos = new VInt3();
                    VInt3 newTargetRange = new VInt3();
                    BattleUtils.GetLineFlyTargetPos(pos, lineAttackForward, true, null, ref newTargetPos, ref newTargetRange,
                        false);
                    flyData.transInfo = new SkillRelTransInfo();
                    flyData.transInfo.posX = newTargetPos.x;
                    flyData.transInfo.posY = newTargetPos.y;
                    flyData.transInfo.posZ = newTargetPos.z;
                    flyData.transInfo.dirX = newTargetRange.x;
                    flyData.transInfo.dirZ = newTargetRange.z;
                    flyData.beginPos = pos;
                    flyData.targetPos = newTargetPos;
                    BattleLockAroundFlyAtkEntity flyEntity = new BattleLockAroundFlyAtkEntity(flyData);
                    flyEntity.nodeParam = param;
                    var moveSpeed = GetInt("moveSpeed");
                    specParam = skill.ExistsSkillParams("bulletSpeed") ? skill.GetSkillParamsInt("bulletSpeed") : null;
                    if (specParam != null)
                    {
                        moveSpeed += BattleHelper.CalPctValue(moveSpeed, (int)specParam);
                    } 
                    flyEntity.InitAttr("base_move_speed", moveSpeed);
                    flyEntity.InitAttr("add_move_speed", 0);
                    flyEntity.Create();
                    battleEntityProxy.AddAtkEntity(flyData.id, flyEntity);
                }
            }
        }
    }
}
