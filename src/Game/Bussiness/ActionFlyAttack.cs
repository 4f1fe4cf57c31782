/*
 * Launches flying attack projectiles from a behaviour-tree action node at a skill's targets, and
 * reports success once they are launched, or optionally once they have all finished. OnAwake reads
 * the fly and target modes from node parameters. OnStart can snapshot target positions into the
 * tree cache, and it takes one preset position from the skill's aryTargetPos list. OnUpdate counts
 * down an optional delay and then calls Attack once per start. Attack builds one
 * BattleFlyAtkEntity per target, registers it with the entity proxy and keeps it in atkEntitys,
 * which OnFinish marks for removal. The arc direction is stored on the releasing entity and
 * flipped for each projectile, so it alternates across projectiles and across casts.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 飞行攻击
    /// </summary>
    public class ActionFlyAttack : BNodeAction
    {
        // 飞行模式
        private bool isAttack;
        /// <summary>
        /// Attack only checks whether this is Arc or not. Arc keeps the releaser's arc state
        /// alternating, and any other value resets that state to -1.
        /// </summary>
        private FlyMode flyMode;
        private FlyMode arcFlyMode;
        /// <summary>
        /// When true, OnUpdate keeps the node running until every projectile in atkEntitys reports
        /// IsFinish.
        /// </summary>
        private bool isWaitAtkEntityFinish;
        /// <summary>
        /// Null until OnStart reads it in lock_target mode. OnUpdate subtracts each frame's delta
        /// and fires once the value is no longer positive. For example, 300 with deltas of 100 goes
        /// 200, 100, 0, and the attack fires on the fourth update.
        /// </summary>
        private int? delayAttackTime;
        private TargetMode targetMode; // 目标模式（锁定单位，锁定目标）
        /// <summary>
        /// Preset landing point taken from the skill's aryTargetPos in OnStart. When set, Attack
        /// gives it to every projectile in place of the computed position.
        /// </summary>
        private VInt3 targetPos;

        /// <summary>
        /// Projectiles launched by the current run. The list is cleared on start, on finish and on
        /// delete.
        /// </summary>
        private List<BattleFlyAtkEntity> atkEntitys = new List<BattleFlyAtkEntity>();

        /// <summary>
        /// The underlying ints are stored in the releaser's arcFlyMode and written into the
        /// projectile's arcFlyMode parameter, where -1 (None) means no alternation. Reordering
        /// members therefore changes behaviour.
        /// </summary>
        public enum FlyMode
        {
            None = -1, // 无飞行
            StraightLine, // 直线飞行
            Arc, // 弧形飞行（左/右/顶部/底部魔）
            LeftArc, // 左弧形飞行
            RightArc, // 右弧形飞行
            Parabola, // 抛物线飞行
            TopArc, // 顶部弧形飞行
            BottomArc, // 底部弧形飞行
            RandArc, // 随机弧形飞行（左/右/顶部/底部魔）
        }

        /// <summary>
        /// Cast directly from the int node parameter targetMode, so member order must match the
        /// configured values.
        /// </summary>
        private enum TargetMode
        {
            lock_unit, // 锁定单位
            lock_target, // 锁定目标（被击者）
            distance, // 固定距离
            venom_lock_unit,
        }

        #region override 

        /// <summary>
        /// Removes outstanding projectiles through OnFinish before the base teardown runs.
        /// </summary>
        protected override void __delete()
        {
            OnFinish();
            atkEntitys.Clear();
            base.__delete();
        }

        /// <summary>
        /// Reads configuration that stays fixed when the node is started again. Only OnStart resets
        /// per-run state.
        /// </summary>
        public override void OnAwake()
        {
            flyMode = (FlyMode)GetInt("flyMode");
            targetMode = (TargetMode)GetInt("targetMode");
            if (flyMode == FlyMode.Arc)
            {
                arcFlyMode = FlyMode.RightArc;
            }
            isWaitAtkEntityFinish = GetBool("isWaitAtkEntityFinish");
        }

        

        protected override void OnStart()
        {
            base.OnStart();
            if (targetMode == TargetMode.lock_target)
            {
                delayAttackTime = GetInt("delayAttackTime");
                // Position snapshots are taken only for a delayed lock_target attack. If a target
                // entity is gone when the delay ends, Attack can still aim at where it stood.
                if (delayAttackTime > 0)
                {
                    var input = GetInput();
                    var targets = GetCacheData<List<int>>("targets");
                    int targetNum = input.skill.GetTargetNum();
                    if (targets == null)
                    {
                        return;
                    }

                    var targetPosList = new List<VInt3>();
                    for (int i = 0; i < targets.Count; i++)
                    {
                        int entityId = targets[i];
                        // Stops at the skill's target cap, and a cap of zero or less means no cap.
                        // This is the same rule the loop in Attack uses, so the indexes of both
                        // lists line up.
                        if (targetNum > 0 && i >= targetNum)
                        {
                            break;
                        }

                        BattleBaseEntity temp = battleEntityProxy.GetEntity(entityId);
                        if (temp != null)
                        {
                            var pos = temp.GetPos();
                            var targetPos = VInt3.Pop(pos.x, pos.y, pos.z);
                            targetPosList.Add(targetPos);
                        }
                        else
                        {
                            // A null placeholder keeps each snapshot at the same index as its
                            // target id.
                            targetPosList.Add(null);
                        }
                    }

                    // Cached only when the list has at least one entry. Attack reads this list by
                    // the same index as the targets list.
                    if (targetPosList.Count > 0)
                    {
                        AddCacheData("targetPosList", targetPosList);
                    }
                }
            }

            // Cleared on each start so that a preset position from an earlier run is not reused.
            targetPos = null;
            var aryTargetPos = GetInput().skill.GetSkillParamsListInt3("aryTargetPos");
            if (aryTargetPos != null && aryTargetPos.Count > 0)
            {
                targetPos = aryTargetPos[0];
                aryTargetPos.RemoveAt(0);
            }

            // Resetting isAttack lets OnUpdate run Attack again in this run.
            isAttack = false;
            atkEntitys.Clear();
        }

        /// <summary>
        /// Returns success once the delay has elapsed and Attack has run, unless waiting on
        /// projectiles keeps the node running.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            bool finish = true;

            // With no delay (null, zero or negative), Attack runs on the first update.
            if (delayAttackTime.HasValue && delayAttackTime > 0)
            {
                delayAttackTime -= delta;
                finish = false;
            }
            else
            {
                if (!isAttack)
                {
                    Attack();
                    isAttack = true;
                }
            }

            // 等待发射的攻击实体执行完成 攻击实体都执行完目标模式为(锁定目标)的飞行攻击行为才结束
            if (isWaitAtkEntityFinish)
            {
                // An empty list counts as unfinished until Attack has run; after that, waiting
                // ends once all launched projectiles report IsFinish.
                if (atkEntitys.Count == 0 && !isAttack)
                {
                    finish = false;
                }
                else
                {
                    // Any unfinished projectile keeps the node running. If Attack launched none,
                    // the loop has nothing to check and the node succeeds.
                    foreach (var atkEntity in atkEntitys)
                    {
                        if (!atkEntity.IsFinish())
                        {
                            finish = false;
                        }
                    }          
                }     
            }
   
            return finish ? BNodeState.success : BNodeState.running;
        }

        /// <summary>
        /// Resolves the target list, then builds, registers and records one projectile per usable
        /// target up to the cap. If no projectile is created, the skill release is broken off with
        /// RelBreak.
        /// </summary>
        private void Attack()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            // In lock_target mode GetTargetPos falls back to transInfo's position, so without
            // transInfo no projectile is launched.
            if (targetMode == TargetMode.lock_target && input.transInfo == null)
            {
                PrintUtils.LogError("飞行到目标位置攻击，目标模式为(锁定目标)，但是并不存在transInfo");
                return;
            }

            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = relEntity.entityData.groupIndex;

            // An Arc node seeds the releaser's arc state with RightArc only when it is unset (-1),
            // so a later Arc cast continues alternating from where the last one stopped. Any other
            // fly mode clears the state.
            if (flyMode == FlyMode.Arc)
            {
                if (relEntity.arcFlyMode == -1)
                {
                    relEntity.arcFlyMode = (int)FlyMode.RightArc;
                }
            }
            else
            {
                relEntity.arcFlyMode = -1;
            }

            List<int> targets = GetCacheData<List<int>>("targets");
            int targetNum = skill.GetTargetNum();
            // For skill 60011, the cached targets are replaced by FixTargets. It keeps still-valid
            // previous targets and fills the rest by range search.
            if (skill.skillId == 60011)
            {
                targets = FixTargets(relEntity, skill, targetNum);
            }

            if (targets == null)
            {
                return;
            }

            // 技能独立判断（DESTROY 破产以太）
            if (skill.skillId == 40503)
            {
                // For skill 40503, if the first target no longer exists, a buff is created on the
                // releaser with setNeedIntervalTime 1000 and no projectile is launched.
                int targetId = targets[0];
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetId);
                if (targetEntity == null)
                {
                    int buffId = 4050051;
                    int setNeedIntervalTime = 1000;
                    Dictionary<string, object> extendParam2 = new Dictionary<string, object>()
                    {
                        ["setNeedIntervalTime"] = setNeedIntervalTime,
                    };

                    BuffBase.Create(buffId, relEntity, extendParam2);
                    return;
                }
            }
            
            List<VInt3> targetPosList = GetCacheData<List<VInt3>>("targetPosList");
            int delayAttackInterval = GetInt("delayAttackInterval");
            bool isAtkSuccess = false;
            for (int i = 0; i < targets.Count; i++)
            {
                int entityId = targets[i];
                if (targetNum > 0 && i >= targetNum)
                {
                    break;
                }

                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityId);

                // The snapshot from OnStart stands in when the live entity is gone. Outside
                // distance mode, a target with neither is skipped.
                VInt3 cachedPos = null;
                if (targetMode == TargetMode.lock_target && targetPosList != null)
                {
                    // Indexed by i, which relies on the OnStart snapshot having been built from
                    // the same targets list with the same cap.
                    cachedPos = targetPosList[i];
                }

                if (targetEntity == null && cachedPos == null && targetMode != TargetMode.distance)
                {
                    continue;
                }

                int skillId = skill.skillId;
                var entityData = new FlyAtkEntityData();
                entityData.centerGrid = input.centerGrid;
                entityData.entityType = BattleDefine.EntityType.btree;
                // Each projectile gets a fresh unique id for the releaser's group index. That id
                // keys it in the entity proxy and becomes the followId of its follow effect.
                entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                entityData.group = relEntity.entityData.group;
                entityData.groupIndex = groupIndex;
                entityData.relId = input.relEntityId;
                entityData.skill = skill;
                entityData.skillId = skillId;
                entityData.skillLev = skill.skillLev;
                entityData.transInfo = input.transInfo;
                entityData.input = input;
                // Staggers the launches: with delayAttackInterval 200, targets 0, 1 and 2 get
                // delays of 0, 200 and 400.
                entityData.delayAttackInterval = delayAttackInterval > 0 ? delayAttackInterval * i : 0;
                entityData.attr = EntityData.CreateAtkEntityAttr();
                entityData.isEnergyAtk = input.isEnergyAtk;
                entityData.tree = tree;

                // lock_unit aims at the target's live position and records its id. Skills 34901,
                // 35303 and 35306 use GetHeroPos instead of GetPos.
                if (targetMode == TargetMode.lock_unit)
                {
                    var pos = targetEntity.GetPos();
                    switch (skillId)
                    {
                        case 34901:
                        case 35303:
                        case 35306:
                            pos = targetEntity.GetHeroPos();
                            break;
                    }

                    entityData.targetPos = VInt3.Pop(pos.x, pos.y, pos.z);
                    entityData.targetId = entityId;
                }
                else if (targetMode == TargetMode.venom_lock_unit)
                {
                    // Like lock_unit, but builds the position with new instead of VInt3.Pop and
                    // has no per-skill hero position.
                    var pos = targetEntity.GetPos();
                    entityData.targetPos = new VInt3(pos.x, pos.y, pos.z);
                    entityData.targetId = entityId;
                }

                else
                {
                    // Covers lock_target and distance. The order of choice is the live target
                    // position (not in distance mode), then the OnStart snapshot, then
                    // GetTargetPos.
                    if (targetEntity != null && targetMode != TargetMode.distance)
                    {
                        var pos = targetEntity.GetPos();
                        var targetPos = VInt3.Pop(pos.x, pos.y, pos.z);
                        entityData.targetPos = targetPos;

                        // 目标2偏移位置
                        if (ExistsParam("targetPos2_offsetPos"))
                        {
                            var forward = relEntity.GetForward();
                            var offsetPos = GetVInt3("targetPos2_offsetPos");
                            // 如果方向是朝右
                            if (ExistsParam("fly_isOffsetPosNotForward") && forward.x > 0)
                            {
                                entityData.targetPos = new VInt3(pos.x - offsetPos.x, pos.y, pos.z - offsetPos.z);
                            }
                            else
                            {
                                entityData.targetPos = new VInt3(pos.x + offsetPos.x, pos.y, pos.z + offsetPos.z);
                            }
                        }
                    }
                    else if (cachedPos != null)
                    {
                        entityData.targetPos = cachedPos;
                    }
                    else
                    {
                        entityData.targetPos = GetTargetPos(input.relEntityId, input.centerGrid, input.transInfo);
                    }

                    // 石墩垂直飞行攻击随机纠正偏移
                    if (entityData.skillId == 34800)
                    {
                        int gridHeight = battleLevelProxy.gridInfo.gridHeight;
                        int gridWidth = battleLevelProxy.gridInfo.gridWidth;
                        int wallThickX2 = IntMath.Divide(gridWidth, 2);
                        SkillRelTransInfo relTransInfo = input.transInfo;

                        int skillReleasePosX = relTransInfo.targetPos.x;
                        int skillReleasePosZ = relTransInfo.targetPos.z;
                        int wallThickX3 = IntMath.Divide(gridHeight * 3, 2);
                        VInt3 atkEntityTargetPos = entityData.targetPos;
                        VInt3 skillReleaseTargetPos = CloneUtils.Copytab(relTransInfo.targetPos);
                        // Inside a band of 1.5 grid heights above the bottom border, z drops by a
                        // quarter grid height. Elsewhere it drops by a full grid height. Example:
                        // gridHeight 400 gives a 600 band and a shift of 100 or 400.
                        if (atkEntityTargetPos.z < battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + wallThickX3)
                        {
                            // 石墩起始飞行位置向上修正
                            atkEntityTargetPos.z -= IntMath.Divide(gridHeight, 4);
                            // 技能打击点位置向上修正
                            skillReleaseTargetPos.z -= IntMath.Divide(gridHeight, 4);
                            // The x shift runs against dirX: +gridWidth when dirX <= 0, -gridWidth
                            // otherwise. It is applied only if the moved release point stays more
                            // than half a grid width inside that side's border.
                            if (relTransInfo.dirX <= 0)
                            {
                                if (skillReleaseTargetPos.x + gridWidth < battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - wallThickX2)
                                {
                                    // 石墩起始飞行X像右修正
                                    atkEntityTargetPos.x += gridWidth;
                                    // 技能打击点修正
                                    skillReleaseTargetPos.x += gridWidth;
                                }
                            }
                            else
                            {
                                if (skillReleaseTargetPos.x - gridWidth > battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + wallThickX2)
                                {
                                    // 石墩向左修正
                                    atkEntityTargetPos.x -= gridWidth;
                                    // 技能打击点修正
                                    skillReleaseTargetPos.x -= gridWidth;
                                }
                            }
                        }
                        else
                        {
                            atkEntityTargetPos.z -= gridHeight;
                            skillReleaseTargetPos.z -= gridHeight;
                            if (relTransInfo.dirX <= 0)
                            {
                                if (skillReleaseTargetPos.x + gridWidth < battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - wallThickX2)
                                {
                                    // 石墩起始飞行X像右修正
                                    atkEntityTargetPos.x += gridWidth;
                                    // 技能打击点修正
                                    skillReleaseTargetPos.x += gridWidth;
                                }
                            }
                            else
                            {
                                if (skillReleaseTargetPos.x - gridWidth > battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + wallThickX2)
                                {
                                    // 石墩向左修正
                                    atkEntityTargetPos.x -= gridWidth;
                                    // 技能打击点修正
                                    skillReleaseTargetPos.x -= gridWidth;
                                }
                            }
                        }

                        // Direction from the moved release point back to the original one, with y
                        // zeroed so only the ground plane counts.
                        VInt3 diff = new VInt3(skillReleasePosX - skillReleaseTargetPos.x, 0, skillReleasePosZ - skillReleaseTargetPos.z);
                        diff.Normalize();
                        relTransInfo.dirX = diff.x;
                        relTransInfo.dirZ = diff.z;
                    }
                }
                

                // 目标位置
                if (targetPos != null)
                {
                    // Applied last, so it also overrides the live, snapshot, offset and 34800
                    // positions for every projectile.
                    entityData.targetPos = targetPos;
                }

                // 弧形飞行模式交替变化
                if ((relEntity.arcFlyMode != -1) && (relEntity.arcFlyMode != (int)FlyMode.StraightLine))
                {
                    // Flips between LeftArc and RightArc for each projectile. Any value other than
                    // LeftArc becomes LeftArc, so a RightArc seed makes the first projectile a
                    // left arc.
                    relEntity.arcFlyMode = relEntity.arcFlyMode == (int)FlyMode.LeftArc ? (int)FlyMode.RightArc : (int)FlyMode.LeftArc;
                }

                BattleFlyAtkEntity atkEntity = new BattleFlyAtkEntity(entityData);
                atkEntity.nodeParam = param;
                // Writes the just-flipped arc mode under arcFlyMode in the projectile's node
                // parameters.
                ConfigUtils.SetParamInt(atkEntity.nodeParam, "arcFlyMode", relEntity.arcFlyMode);

                int wayOfSpeed = GetInt("moveSpeed");
                int bulletSpeed = skill.GetSkillParamsInt("bulletSpeed");
                if (bulletSpeed != 0)
                {
                    // A nonzero skill bulletSpeed adds CalPctValue(moveSpeed, bulletSpeed) on top
                    // of the node's moveSpeed.
                    wayOfSpeed += BattleHelper.CalPctValue(wayOfSpeed, bulletSpeed);
                }
                atkEntity.InitAttr("base_move_speed", wayOfSpeed);
                atkEntity.InitAttr("add_move_speed", 0);
                atkEntity.Create();
                // Registered in the entity proxy under the id assigned above, separately from the
                // local atkEntitys list.
                battleEntityProxy.AddAtkEntity(entityData.id, atkEntity);

                battleEventCtrl.OnAtkMoveInit(input.relEntityId, skillId, entityId);

                atkEntitys.Add(atkEntity);
                int follow_effectId = GetInt("follow_effectId");
                if (follow_effectId != 0) // 有跟随特效的需要生成飞行跟随特效实体
                {
                    CreateFollowEffect(entityData, atkEntity.addRate);
                }
                isAtkSuccess = true;
            }

            // Reached with isAtkSuccess false when every target in range of the cap was skipped,
            // or the list was empty.
            if (!isAtkSuccess)
            {
                skill.RelBreak();
            } 
        }

        /// <summary>
        /// lock_target uses transInfo's position. distance places the point distance units ahead of
        /// the releaser along its forward vector. Any other mode returns the origin.
        /// </summary>
        private VInt3 GetTargetPos(int relEntityId, int targetGrid, SkillRelTransInfo transInfo)
        {
            VInt3 targetPos = VInt3.Pop(0, 0, 0);
            if (targetMode == TargetMode.lock_target)
            {
                targetPos.Set(transInfo.posX, transInfo.posY, transInfo.posZ);
            }
            else if (targetMode == TargetMode.distance)
            {
                BattleBaseEntity relEntity = battleEntityProxy.GetEntity(relEntityId);
                var forward = VInt3.PopByVInt3(relEntity.GetForward());
                var distance = GetInt("distance");
                targetPos = relEntity.GetPos() + forward.NormalizeTo(distance);
            }
            return targetPos;
        }

        /// <summary>
        /// 创建跟随特效（依附于飞行弹道的）
        /// </summary>
        private void CreateFollowEffect(FlyAtkEntityData entityData, int addRate)
        {
            int groupIndex = entityData.groupIndex;
            var data = new FlyAtkEffectEntityData();
            data.centerGrid = entityData.centerGrid;
            data.entityType = entityData.entityType;
            data.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            data.group = entityData.group;
            data.groupIndex = groupIndex;
            data.relId = entityData.relId;
            data.skill = entityData.skill;
            data.skillId = entityData.skillId;
            data.skillLev = entityData.skillLev;
            data.transInfo = entityData.transInfo;
            // The effect takes its own attr through Copytab instead of holding the projectile's
            // attr object.
            data.attr = CloneUtils.Copytab(entityData.attr);
            data.targetPos = entityData.targetPos;
            data.targetId = entityData.targetId;
            // followId holds the projectile's id, tying this effect to that projectile.
            data.followId = entityData.id;
            data.addRate = addRate;

            var entity = new BattleFlyAtkEffectEntity(data);
            entity.nodeParam = param;
            entity.Create();
            battleEntityProxy.AddAtkEntity(data.id, entity);
        }

        /// <summary>
        /// Marks each launched projectile for removal and skips null entries. __delete also calls
        /// this, which clears the list before the Clear that follows there.
        /// </summary>
        public override void OnFinish()
        {
            // 删除各个攻击实体
            foreach (var entity in atkEntitys)
            {
                entity?.SetRemove(true);
            }
            atkEntitys.Clear();
        }

        #endregion override

        /// <summary>
        /// Keeps the releaser's previous lightTowerTargets that still exist, can be attacked and
        /// lie within damage range of the releaser's position. It then range-searches for the
        /// remaining count, excluding those kept, and stores the result back on the releaser.
        /// Example: targetNum 3 with two survivors searches for one more. A cap of zero or less, or
        /// survivors that already fill it, skips the search.
        /// </summary>
        private List<int> FixTargets(BattleBaseEntity relEntity, GeometryEntitySkill skill, int targetNum)
        {
            var dmgRange = skill.GetDmgRange();
            var skillLevInfo = skill.GetConfig();
            var skillInfo = skill.GetBaseConfig();
            var pos = relEntity.GetPos();
            List<int> rtnedTargets = new List<int>();

            FindEntityParam findParam = new FindEntityParam();
            findParam.transInfo = new SkillRelTransInfo();
            findParam.transInfo.posX = pos.x;
            findParam.transInfo.posY = pos.y;
            findParam.transInfo.posZ = pos.z;


            var lightTowerTargets = relEntity.entityData.lightTowerTargets;
            if (lightTowerTargets != null)
            {
                foreach (int entityId in lightTowerTargets)
                {
                    BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityId);
                    bool isRemove = false;
                    if (targetEntity == null)
                    {
                        isRemove = true;
                    }
                    else if (!targetEntity.CanBeAttack())
                    {
                        isRemove = true;
                    }
                    else
                    {
                        isRemove = !GeometryFindEntity.IsInRange(targetEntity.GetPos(), dmgRange, findParam.transInfo);
                    }

                    if (!isRemove)
                    {
                        rtnedTargets.Add(entityId);
                    }
                }
            }

            // Turns the cap into the number still missing after the kept survivors.
            targetNum -= rtnedTargets.Count;
            if (targetNum > 0)
            {
                findParam.targetType = (BattleDefine.TargetType)skillLevInfo.target_type;
                findParam.targetNum = targetNum;
                findParam.targetPriorityType = (BattleDefine.TargetPriorityType)skillLevInfo.priority_type;
                findParam.secondTargetPriorityType = (BattleDefine.TargetPriorityType)skillLevInfo.second_priority_type;

                findParam.SetEntity(relEntity);
                findParam.group = relEntity.entityData.group;
                findParam.skillId = skill.skillId;
                findParam.skillLev = skill.skillLev;
                findParam.targetFilter = skillLevInfo.target_filter;
                findParam.atkType = (BattleDefine.AtkType)skillInfo.atk_type;
                findParam.isBallistic = skillInfo.is_ballistic;
                findParam.attrDmgType = skillInfo.dmg_type;
                findParam.specSign = skillLevInfo.spec_sign;
                findParam.centerGrid = battleLevelProxy.PosToGrid(findParam.transInfo.posX, findParam.transInfo.posZ);
                findParam.excludeEntityIds = rtnedTargets;

                var targets = GeometryFindEntity.GetEntityByRange(findParam, dmgRange, FindEntityDefine.OperateType.atk);

                foreach (int entityId in targets)
                {
                    rtnedTargets.Add(entityId);
                }
            }

            // Stored so the next FixTargets call starts from this list.
            relEntity.entityData.lightTowerTargets = rtnedTargets;
            return rtnedTargets;
        }
    }
}
