/*
 * Spawns tracking line attack entities for the current skill once per node run. If
 * isWaitAtkEntityFinish is set, it then reports running until every spawned entity is removed.
 * Attack can precompute an angle list for "攻击衍生" skills, then fills each bullet's entity data
 * through SetCustomTargetInfo for skill 40604 or SetTargetInfo otherwise. SetTargetInfo branches
 * on targetMode between a computed line and an absolute target. After spawning, the entity whose
 * direction has the smallest absolute x is flagged as isFirstFindEntity. The static tempDir and
 * lineAttackForward vectors are scratch space shared across instances.
 */
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 直线追踪攻击
    /// </summary>
    public class ActionLineTrackAttack : BNodeAction
    {
        //目标模式
        private enum TargetMode
        {
            targetDirLine, //以初始自机朝向目标角度发射,可形成扇状攻击
            targetPos,     //绝对朝向
        }

        /// <summary>
        /// Set after the first Attack so later updates only poll the entities; OnStart resets it
        /// together with atkEntitys.
        /// </summary>
        private bool isAttack;
        private List<BattleBaseAtkEntity> atkEntitys = new List<BattleBaseAtkEntity>();
        private bool isWaitAtkEntityFinish;

        /************参数配置************/
        private ActionLineTrackAttack.TargetMode targetMode;

        /// <summary>
        /// Preferred start point for "攻击衍生" skills; when null, skill.GetBeginPos() and then the
        /// releaser position are used.
        /// </summary>
        private VInt3 beginPos;

        private int moveSpeed;

        /************参数配置************/
        private static VInt2 tempDir = new VInt2(0, 0);
        private static VInt3 lineAttackForward = new VInt3(0, 0, 0);

        #region 初始化相关

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnAwake()
        {
            isWaitAtkEntityFinish = GetBool("isWaitAtkEntityFinish");
            // The integer parameter maps by declaration order: 0 is targetDirLine and 1 is
            // targetPos.
            targetMode = (TargetMode)GetInt("targetMode");

            moveSpeed = GetInt("moveSpeed");
        }

        #endregion

        protected override void OnStart()
        {
            this.isAttack = false;
            this.atkEntitys.Clear();
            base.OnStart();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            if (!isAttack)
            {
                Attack();
                isAttack = true;
            }

            // When not waiting, allRemove stays true and the node succeeds on the same update that
            // spawned the attack.
            bool allRemove = true;
            if (isWaitAtkEntityFinish)
            {
                for (int i = 0; i < atkEntitys.Count; i++)
                {
                    var item = atkEntitys[i];
                    if (!item.isRemove)
                    {
                        allRemove = false;
                    }
                }
            }

            if (!allRemove)
            {
                return BNodeState.running;
            }

            return BNodeState.success;
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            int skillId = skill.skillId;

            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = relEntity.entityData.groupIndex;


            // A bullet count of 0 is raised to 1, so at least one entity is always spawned.
            int bulletNum = skill.GetBulletNum();
            if (bulletNum == 0)
            {
                bulletNum = 1;
            }
            List<int> angles = new List<int>();//角度序列,攻击衍生
            if (ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击衍生")
            {
                if (skillId == 40602)
                {
                    if (bulletNum > 5)
                    {
                        // Skill 40602 uses fixed angle sequences: nine values 20 apart above five
                        // bullets, otherwise five values 30 apart.
                        angles = new List<int> { 100, 120, 140, 160, 180, 200, 220, 240, 260 };
                    }
                    else
                    {
                        angles = new List<int> { 120, 150, 180, 210, 240 };
                    }
                }
                else
                {
                    // For other derived skills, each angle is a random draw plus 30, bounded by
                    // what remains of 360. Example with 2 bullets: the first draw is between 1 and
                    // 298, say 100, giving 130 and leaving 230. The second draw is then between 1
                    // and 199.
                    int offsetAngle = 30;
                    int maxAngle = 360;
                    int angle2 = maxAngle;  //角度上限

                    for (int i = 1; i <= bulletNum; i++)
                    {
                        //求出中间角度
                        int leftAngle = BattleHelper.Random(1, angle2 - (bulletNum - i + 1) * (offsetAngle + 1));

                        int offset = 0;
                        if (angles.Count >= i)
                        {
                            offset = angles[i - 1];
                        }
                        int angle = leftAngle + offsetAngle + offset;
                        angles.Add(angle);
                        angle2 = maxAngle - angle;//最右边剩余的角度
                    }
                }
            }

            // For skill 13001, each entity records the total count and its own 1-based index.
            bool isTornado = skillId == 13001;//沙漠风暴攻击

            for (int i = 1; i <= bulletNum; i++)
            {
                LineTrackAtkEntityData entityData = new LineTrackAtkEntityData();
                entityData.attr = EntityData.CreateAtkEntityAttr();
                entityData.targetGrid = input.targetGrid;
                entityData.entityType = BattleDefine.EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                entityData.group = relEntity.entityData.group;
                entityData.groupIndex = groupIndex;
                entityData.relId = input.relEntityId;

                entityData.skill = skill;
                entityData.skillId = skillId;
                entityData.skillLev = skill.skillLev;

                entityData.beginPos = this.beginPos;
                entityData.isEnergyAtk = input.isEnergyAtk;
                entityData.relFrame = input.param.relFrame;

                if (isTornado)
                {
                    entityData.tornadoCount = bulletNum;
                    entityData.tornadoIndex = i;
                }

                if (skillId == 40604)
                {
                    SetCustomTargetInfo(i, input.relEntityId, input.transInfo, entityData, bulletNum);
                }
                else
                {
                    int? angle = null;
                    if (angles.Count >= i)
                    {
                        angle = angles[i - 1];
                    }
                    SetTargetInfo(i, input.relEntityId, input.transInfo, entityData, bulletNum, angle);
                }

                var entity = new BattleLineTrackAtkEntity(entityData);
                entity.nodeParam = param;
                entity.skillTreeAction = this;
                // isLoopEnd is read from this node's cache data and passed to every entity.
                entity.isLoopEnd = this.GetCacheDataBool("isLoopEnd");

                entity.InitAttr("base_move_speed", moveSpeed);
                entity.InitAttr("add_move_speed", 0);

                entity.Create();

                // Entities join the proxy on the next frame but are tracked here immediately for
                // the wait check and the first-find pass.
                battleEntityProxy.AddAtkEntityNextFrame(entityData.id, entity);
                atkEntitys.Add(entity);
            }

            //------------------------ 以下为放空攻击算法 ----------------------

            //找到数组里x最短的元素作为第一个攻击方向,其它方向偏移
            int? firstIndex = null, shortX = null;
            // Because the comparison is strict, ties keep the earliest entity in spawn order.
            for (int i = 0; i < atkEntitys.Count; i++)
            {
                BattleBaseAtkEntity item = atkEntitys[i];
                if (item.entityData == null)
                {
                    PrintUtils.LogErrorFormat("entity null:{0}, hashCode:{1}", item.entityId, GetHashCode());
                }
                int curX = Math.Abs(item.entityData.transInfo.dirX);
                if (shortX == null || curX < shortX)
                {
                    shortX = curX;
                    firstIndex = i;
                }
            }

            if (firstIndex != null)
            {
                atkEntitys[firstIndex.Value].entityData.isFirstFindEntity = true;
            }
            //------------------------ 以上为放空攻击算法 ----------------------
        }

        private void SetTargetInfo(int index, int relEntityId,
            SkillRelTransInfo transInfo, LineTrackAtkEntityData entityData, int num, int? angle)
        {
            // Computes start, direction and target for one bullet. The start follows the same
            // fallback order as the beginPos field, and the base direction is the skill's begin
            // direction for derived skills or transInfo's direction otherwise.
            GeometryEntitySkill skill = GetInput().skill;
            int skillId = skill.skillId;
            VInt3 targetPos = VInt3.Pop(transInfo.posX, transInfo.posY, transInfo.posZ);

            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(relEntityId);

            VInt3 beginPos = null;
            VInt3 beginDir = null;

            string type = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型");
            bool isLineFlyDerive = type == "攻击衍生";
            if (isLineFlyDerive)
            {
                if (this.beginPos != null)
                {
                    beginPos = this.beginPos;
                }
                else
                {
                    beginPos = skill.GetBeginPos();
                }
                beginDir = skill.GetBeginDir();
            }
            if (beginPos == null)
            {
                beginPos = relEntity.GetPos();
            }

            if (beginDir != null)
            {
                tempDir.Set(beginDir.x, beginDir.z);
            }
            else
            {
                tempDir.Set(transInfo.dirX, transInfo.dirZ);
            }

            // Each call consumes the head of the shared forwardAngles list, rotating a +z unit
            // vector by it. Successive bullets therefore take successive angles, and the release
            // parameter is cleared once the list empties.
            var forwardAngles = (List<int>)skill.GetSkillTreeReleaseParams("forwardAngles");
            if (forwardAngles != null)
            {
                tempDir.Set(0, 1000);
                IntMath.VecRotationMatrix(tempDir, forwardAngles[0], tempDir);
                forwardAngles.RemoveAt(0);
                if (forwardAngles.Count == 0)
                {
                    skill.SetSkillTreeReleaseParams("forwardAngles", null);
                }
            }

            if (targetMode == TargetMode.targetDirLine)
            {
                // Precomputed angles rotate non-derived skills and skill 40602.
                if (angle != null && !isLineFlyDerive)
                {
                    IntMath.VecRotationMatrix(tempDir, angle.Value, tempDir);
                }
                else if (skillId == 40602)
                {
                    if (angle != null)
                    {
                        IntMath.VecRotationMatrix(tempDir, angle.Value, tempDir);
                    }
                }
                else if (skillId == 50301)
                {
                    // Skill 50301 moves the start to a grid cell that depends on whether the
                    // battle is cooperative and aims along +z.
                    int gridIndex = 0;
                    if (battleProxy.IsCooperate())
                    {
                        gridIndex = 259;
                    }
                    else
                    {
                        gridIndex = 125;
                    }
                    TinyPos tempPos = battleLevelProxy.GetGridPos(gridIndex);
                    beginPos = VInt3.Pop(tempPos.x, beginPos.y, tempPos.z);
                    tempDir.Set(0, 1000);
                }
                else if (num > 1)
                {
                    int offsetAngle = 15;
                    if (relEntity.IsRoleStrategy() || relEntity.entityData.baseId == 20016)
                    {
                        offsetAngle = 30;
                    }

                    if (skillId == 12701)
                    {
                        //黑曜石奇迹匕首
                        offsetAngle = 40;
                    }

                    // With 2 bullets heading toward -x the middle is 1, so bullet 2 turns by
                    // +offsetAngle; heading toward +x the middle is 2, so bullet 1 turns by
                    // -offsetAngle.
                    int middleIndex = tempDir.x <= 0 ? IntMath.DivideFloor(num + 1, 2) : IntMath.DivideCeil(num + 1, 2);
                    if (index != middleIndex)
                    {
                        angle = (index - middleIndex) * offsetAngle;
                        IntMath.VecRotationMatrix(tempDir, angle.Value, tempDir);
                    }
                }
                lineAttackForward.Set(tempDir.x, 0, tempDir.y);

                // Without a distance parameter, distance is null, and adding the skill's distance
                // to null keeps it null under nullable arithmetic.
                int? distance = ExistsParam("distance") ? (int?)GetInt("distance") : null;

                if (GetBool("isChangeByParam"))
                {
                    int newDistance = skill.GetSkillParamsInt("distance");
                    if (newDistance != 0)
                    {
                        distance = distance + newDistance;
                    }
                }

                bool isShortest = true;
                bool isActive = false;
                // These three skills pass isShortest false and isActive true to the target search.
                if (skillId == 12700 || skill.skillId == 12709 || skill.skillId == 12703)
                {
                    isShortest = false;
                    isActive = true;
                }

                var tempTargetGrid = VInt3.Pop();
                var tempTargetPos = VInt3.Pop();
                BattleUtils.GetLineFlyTargetPos(beginPos, lineAttackForward, isShortest, distance, ref tempTargetGrid, ref tempTargetPos, isActive);

                entityData.transInfo = new SkillRelTransInfo();
                entityData.transInfo.posX = tempTargetGrid.x;
                entityData.transInfo.posY = tempTargetGrid.y;
                entityData.transInfo.posZ = tempTargetGrid.z;
                entityData.transInfo.dirX = tempTargetPos.x;
                entityData.transInfo.dirZ = tempTargetPos.z;

                entityData.beginPos = beginPos;
                entityData.targetPos = tempTargetGrid;
            }
            else if (targetMode == TargetMode.targetPos)
            {
                // For skill 50202, a non-zero cached target id at this bullet's position whose
                // entity exists makes the bullet aim at that entity's current position and return
                // early.
                var targets = GetCacheData<List<int>>("targets");
                if (skillId == 50202 && targets != null && targets.Count >= index && targets[index - 1] != 0)
                {
                    int targetId = targets[index - 1];
                    BattleBaseEntity entity = battleEntityProxy.GetEntity(targetId);
                    if (entity != null)
                    {
                        VInt3 curPos = entity.GetPos();
                        targetPos.Set(curPos.x, curPos.y, curPos.z);
                        tempDir.Set(curPos.x - beginPos.x, curPos.z - beginPos.z);

                        entityData.transInfo = new SkillRelTransInfo();
                        entityData.transInfo.posX = targetPos.x;
                        entityData.transInfo.posY = targetPos.y;
                        entityData.transInfo.posZ = targetPos.z;
                        entityData.transInfo.dirX = tempDir.x;
                        entityData.transInfo.dirZ = tempDir.y;

                        entityData.beginPos = beginPos;
                        entityData.targetPos = targetPos;
                        entityData.targetId = targetId;
                        return;
                    }
                }

                // Otherwise the absolute target from transInfo is used, keeping the base
                // direction, and the first cached target id is attached.
                targetPos.Set(transInfo.targetPos.x, transInfo.targetPos.y, transInfo.targetPos.z);
                entityData.transInfo = new SkillRelTransInfo();
                entityData.transInfo.posX = targetPos.x;
                entityData.transInfo.posY = targetPos.y;
                entityData.transInfo.posZ = targetPos.z;
                entityData.transInfo.dirX = tempDir.x;
                entityData.transInfo.dirZ = tempDir.y;

                entityData.beginPos = beginPos;
                entityData.targetPos = targetPos;
                if (targets != null && targets.Count > 0)
                {
                    entityData.targetId = targets[0];
                }
            }
        }

        //郁金香定制化的
        private void SetCustomTargetInfo(int index, int relEntityId,
          SkillRelTransInfo transInfo, LineTrackAtkEntityData entityData, int num)
        {
            // Lays out the 40604 sweep. Each bullet starts three grid heights outside the left or
            // right border and travels horizontally to the mirrored x at the same z. The start z
            // is clamped at or above borderY.
            int skillId = GetInput().skill.skillId;
            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(relEntityId);
            if (skillId == 40604)
            {
                int girdHeight = battleLevelProxy.gridInfo.gridHeight;
                int halfGridHeight = IntMath.Divide(battleLevelProxy.gridInfo.gridHeight, 2);
                int borderY = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + girdHeight + halfGridHeight; //preY是向下半个格子,2个格子后才开始攻击

                var targets = GetCacheData<List<int>>("targets");
                VInt3 targetPos = null;
                BattleBaseEntity targetEntity = (targets != null && targets.Count > 0 && targets[0] != 0) ? battleEntityProxy.GetEntity(targets[0]) : null;
                if (targetEntity != null)
                {
                    VInt3 tempPos = targetEntity.GetPos();
                    targetPos = new VInt3(tempPos.x, 0, tempPos.z);
                }
                else
                {
                    targetPos = new VInt3(relEntity.GetPos().x, 0, borderY);
                }

                if (targetPos.z < borderY)
                {
                    targetPos.z = borderY;
                }
                // A target at x ≤ 0 starts outside the left border moving +x; otherwise it starts
                // outside the right border moving -x.
                if (targetPos.x <= 0)
                {
                    targetPos.x = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) - girdHeight * 3;
                    tempDir.Set(1000, 0);
                }
                else
                {
                    targetPos.x = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) + girdHeight * 3;
                    tempDir.Set(-1000, 0);
                }

                // Later bullets rise two grid heights per step, with the step restarting after
                // index 3. Index 2 rises 2 grid heights, index 4 stays at the base, and index 5
                // rises 2 again. Even indices switch to the opposite side.
                if (index > 1)
                {
                    int move = index > 3 ? index - 3 : index;
                    targetPos.z = targetPos.z + girdHeight * (move - 1) * 2;

                    if (index % 2 == 0)
                    {
                        targetPos.x = -targetPos.x;
                        tempDir.x = -tempDir.x;
                    }
                }

                // In PvP the row is capped one grid height below the upper border.
                if (battleProxy.IsPvp())
                {
                    int up = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up) - girdHeight;
                    if (targetPos.z > up)
                    {
                        targetPos.z = up;
                    }
                }

                VInt3 tempTargetPos = new VInt3(-targetPos.x, targetPos.y, targetPos.z);

                if (tempDir.x > 0)
                {
                    entityData.effectRotateZ = 180;
                }

                // Bullets launch 3000 apart after an initial 1000: bullet 3 waits 7000.
                entityData.delayStartTime = 1000 + (index - 1) * 3000;

                entityData.transInfo = new SkillRelTransInfo();
                entityData.transInfo.posX = tempTargetPos.x;
                entityData.transInfo.posY = tempTargetPos.y;
                entityData.transInfo.posZ = tempTargetPos.z;
                entityData.transInfo.dirX = tempDir.x;
                entityData.transInfo.dirZ = tempDir.y;

                entityData.beginPos = targetPos;
                entityData.targetPos = tempTargetPos;
            }
        }
    }
}
