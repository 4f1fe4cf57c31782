/*
 * Spawns a volley of straight-flying attack entities for the current skill, one per bullet, and
 * reports success in the same tick. Attack fills each bullet's entity data from the behavior-tree
 * input. It then picks one placement routine, FixGreenHair, FixBeginPos or SetTargetInfo, to set
 * the start point, target grid and travel direction. An optional per-loop side direction can then
 * translate the whole path along x. The static tempDir, lineAttackForward and beginForward vectors
 * are scratch space shared by every instance, so each routine sets them before reading them.
 */
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 直线飞行攻击
    /// </summary>
    public class ActionLineFlyAttack : BNodeAction
    {
        /// <summary>
        /// Holds the entity created last by Attack, so after a volley it refers to the final
        /// bullet; __delete clears it.
        /// </summary>
        private BattleLineFlyAtkEntity atkEntity;
        private int moveSpeed;
        private VInt3 flyOffsetPos;
        private static VInt2 tempDir = new VInt2(0, 0);
        private static VInt3 lineAttackForward = new VInt3(0, 0, 0);
        private static VInt3 beginForward = new VInt3(0, 0, 0);

        /// <summary>
        /// When non-null, SetTargetInfo uses this as the start point for "攻击衍生" skills ahead of
        /// skill.GetBeginPos(); the other placement routines do not read it.
        /// </summary>
        public VInt3 beginPos;

        #region 初始化相关

        protected override void __delete()
        {
            atkEntity = null;
            base.__delete();
        }

        public override void OnAwake()
        {
            base.OnAwake();

            // moveSpeed becomes each spawned entity's base_move_speed attribute. The x and z of
            // flyOffsetPos shift the start point in FixGreenHair and, for non-derived skills, in
            // SetTargetInfo.
            moveSpeed = GetInt("moveSpeed");
            flyOffsetPos = GetVInt3("flyOffsetPos");
        }

        public override void OnReset()
        {
        }

        #endregion
        /// <summary>
        /// Every call runs Attack, so each update spawns a complete new volley, and the node never
        /// reports running.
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
            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = relEntity.entityData.groupIndex;

            bool isGreenHair = skill.skillId == 50503 || skill.skillId == 50504; //绿毛球横竖飞两条路线
            int bulletNum = skill.GetBulletNum();
            // Angle step between neighbouring bullets in SetTargetInfo's fan: 10 by default, 30
            // when the releaser is a role strategy.
            int offsetAngle = 10;
            SkillRelTransInfo transInfo = input.transInfo;
            // A begin position reported by the skill overwrites transInfo's position. FixGreenHair
            // and SetTargetInfo later read that position as the point to aim at.
            VInt3 beginPos = skill.GetBeginPos();
            if (beginPos != null)
            {
                VInt3 v3 = beginPos;
                transInfo.posX = v3.x;
                transInfo.posY = v3.y;
                transInfo.posZ = v3.z;
            }
            if (relEntity.IsRoleStrategy())
            {
                offsetAngle = 30;
            }

            var atkRange = skill.GetAtkRange();
            // Indices run from 1, and the placement routines rely on this for odd/even and
            // middle-bullet checks; a bulletNum of 0 spawns nothing.
            for (int i = 1; i <= bulletNum; i++)
            {
                var entityData = new LineFlyAtkEntityData();
                entityData.attr = EntityData.CreateAtkEntityAttr();
                entityData.targetGrid = input.targetGrid;
                entityData.entityType = BattleDefine.EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                entityData.group = relEntity.entityData.group;
                entityData.groupIndex = groupIndex;
                entityData.relId = input.relEntityId;

                entityData.skill = skill;
                entityData.skillId = skill.skillId;
                entityData.skillLev = skill.skillLev;

                // Green-hair skills take precedence over the "修正初始位置" extra parameter; everything
                // else uses the fan layout.
                if (isGreenHair)
                {
                    entityData.isGreenHair = true;
                    FixGreenHair(i, relEntity, atkRange.angle, transInfo, entityData, bulletNum);
                }
                else if (ConfigUtils.ExistsParam(skill.GetBaseConfig().extra_param, "修正初始位置"))
                {
                    FixBeginPos(i, input.relEntityId, transInfo, entityData, bulletNum);
                }
                else
                {
                    SetTargetInfo(i, input.relEntityId, transInfo, entityData, bulletNum, offsetAngle);
                }

                // When the skill is inside a loop decorator, a side direction is looked up in
                // dirParams (by bullet count, then loop number plus one) or, failing that, popped
                // from dirFifoParams. Popping consumes one entry per bullet, so later bullets and
                // loops see the next values; 0 means no shift.
                int loopNum = skill.GetLoopDecoratorExcuteNum();
                if (loopNum >= 0)
                {
                    var dirParams = (Dictionary<int, Dictionary<int, int>>)skill.GetSkillTreeReleaseParams("dirParams");
                    var dirFifoParams = (Game.Logic.PrimitiveFifoMap<int, int>)skill.GetSkillTreeReleaseParams("dirFifoParams");
                    int dir = 0;
                    if (dirParams != null && dirParams.ContainsKey(bulletNum))
                    {
                        dir = dirParams[bulletNum].TryGetValue(loopNum + 1, out int value) ? value : 0;
                    }
                    else if (dirFifoParams != null)
                    {
                        dir = dirFifoParams.Count > 0 ? dirFifoParams.PopHead().Value : 0;
                    }
                    // The shift magnitude is drawn between 150 and 200 for dirParams or between
                    // 100 and 150 for the FIFO; dir 1 makes it negative. For example, dir 1 with a
                    // draw of 170 moves start, target and transInfo position by -170 on x. The
                    // direction is left unchanged, so the path is translated sideways rather than
                    // re-aimed.
                    if (dir != 0)
                    {
                        int offsetX = 0;
                        if (dirParams != null)
                        {
                            offsetX = BattleHelper.Random(150, 200);
                        }
                        else if (dirFifoParams != null)
                        {
                            offsetX = BattleHelper.Random(100, 150);
                        }
                        if (dir == 1)
                        {
                            offsetX = -offsetX;
                        }
                        entityData.beginPos = CloneUtils.Copytab(entityData.beginPos);
                        entityData.beginPos.x += offsetX;
                        entityData.targetPos.x += offsetX;//无法达到目标问题
                        entityData.transInfo.posX += offsetX;
                    }
                }

                // The entity links back to this node and its parameters, and its speed attributes
                // are initialised before Create is called.
                BattleLineFlyAtkEntity entity = new BattleLineFlyAtkEntity(entityData);
                entity.nodeParam = param;
                entity.skillTreeAction = this;

                entity.InitAttr("base_move_speed", moveSpeed);
                entity.InitAttr("add_move_speed", 0);

                entity.Create();

                // The entity is registered with the proxy under the unique id drawn for this group
                // above.
                battleEntityProxy.AddAtkEntity(entityData.id, entity);
                atkEntity = entity;
            }
        }

        //调整起始位置
        private void FixBeginPos(int index, int relEntityId,
            SkillRelTransInfo transInfo, LineFlyAtkEntityData entityData, int bulletNum)
        {
            // Places the bullet at the releaser and aims it along the skill's begin direction
            // ("攻击衍生" only) or along transInfo's direction, flattened to the xz plane. With
            // several bullets, or skill 34707, each start is pushed back along that line and the
            // heading is nudged.
            GeometryEntitySkill skill = GetInput().skill;

            VInt3.Pop(transInfo.posX, transInfo.posY, transInfo.posZ);

            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(relEntityId);
            VInt3 beginPos = relEntity.GetPos();

            VInt3 beginDir = null;
            string type = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型");
            if (type == "攻击衍生")
            {
                beginDir = skill.GetBeginDir();
            }
            if (beginDir != null)
            {
                VInt3 v1 = beginDir;
                lineAttackForward.Set(v1.x, 0, v1.z);
            }
            else
            {
                lineAttackForward.Set(transInfo.dirX, 0, transInfo.dirZ);
            }

            tempDir.Set(lineAttackForward.x, lineAttackForward.z);

            bool isChangeStartAndFoward = skill.skillId == 34707; //盖亚攻击(n条线段,隔一秒向前拍摄一次)

            // The pull-back distance is a draw between 700 and 1000, or a fixed 500 for 34707,
            // multiplied by the index, plus 300 for the first bullet. For example, with a draw of
            // 800, bullet 1 moves back 1100 and bullet 2 moves back 1600.
            if (bulletNum > 1 || isChangeStartAndFoward)
            {
                int offsetX = BattleHelper.Random(700, 1000);
                VInt3 newBeginPos = CloneUtils.Copytab(beginPos);
                int sign = 1;
                // Odd indices get sign +1 and even indices -1; skill 34707 inverts this.
                if (index % 2 == 0)
                {
                    sign = -sign;
                }
                if (isChangeStartAndFoward)
                {
                    offsetX = 500;
                    sign = -sign;
                }
                offsetX = offsetX * index;
                if (index == 1)
                {
                    offsetX = offsetX + 300;
                }
                beginForward.Set(lineAttackForward.x, 0, lineAttackForward.z);
                beginForward.NormalizeTo(offsetX);
                newBeginPos.x = newBeginPos.x - beginForward.x;
                newBeginPos.z = newBeginPos.z - beginForward.z;
                beginPos = newBeginPos;

                // A value between 120 and 160 times ±1, integer-divided by 100, always gives 1 or
                // -1, so each bullet's heading is turned by one unit in the sign's direction.
                int angle = BattleHelper.Random(120, 160) * sign / 100;
                IntMath.VecRotationMatrix(tempDir, angle, tempDir);
                lineAttackForward.Set(tempDir.x, 0, tempDir.y);
                // Only four delays are listed, so an index above 4 reuses the last delay.
                int[] startHideTimes = new int[] { 100, 150, 170, 200 };
                //控制特效发射的锯齿启动
                entityData.startHideTime = startHideTimes[Math.Min(index, startHideTimes.Length) - 1];
            }

            // The end of the line is found from the adjusted start and forward, with no distance
            // limit; the results land in the two popped vectors.
            var tempTargetGrid = VInt3.Pop();
            var tempTargetPos = VInt3.Pop();
            BattleUtils.GetLineFlyTargetPos(beginPos, lineAttackForward, false, null, ref tempTargetGrid, ref tempTargetPos, false);

            entityData.transInfo = new SkillRelTransInfo();
            entityData.transInfo.posX = tempTargetGrid.x;
            entityData.transInfo.posY = tempTargetGrid.y;
            entityData.transInfo.posZ = tempTargetGrid.z;
            entityData.transInfo.dirX = lineAttackForward.x;
            entityData.transInfo.dirZ = lineAttackForward.z;

            entityData.beginPos = beginPos;
            entityData.targetPos = tempTargetGrid;

            // With several bullets, the stored direction is replaced by the second output of
            // GetLineFlyTargetPos instead of the forward vector.
            if (bulletNum > 1)
            {
                entityData.transInfo.dirX = tempTargetPos.x;
                entityData.transInfo.dirZ = tempTargetPos.z;
            }
        }

        private void SetTargetInfo(int index, int relEntityId,
            SkillRelTransInfo transInfo, LineFlyAtkEntityData entityData, int bulletNum, int offsetAngle)
        {
            // Builds one bullet of a fan. The start point comes from this.beginPos, then
            // skill.GetBeginPos() (both only for "攻击衍生"), then the releaser's position. The
            // heading comes from transInfo and is rotated per bullet around a middle index.
            GeometryEntitySkill skill = GetInput().skill;
            VInt3 targetPos = VInt3.Pop(transInfo.posX, transInfo.posY, transInfo.posZ);

            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(relEntityId);

            VInt3 beginPos = null;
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
            }
            if (beginPos == null)
            {
                beginPos = relEntity.GetPos();
            }

            lineAttackForward.Set(transInfo.dirX, 0, transInfo.dirZ);
            // Non-derived skills shift the start by flyOffsetPos relative to the facing, then
            // re-aim from that shifted start to transInfo's position so the middle bullet heads
            // straight at it.
            if (!isLineFlyDerive)
            {
                VInt3 tempFowOffset = VInt3.Pop(flyOffsetPos.x, 0, flyOffsetPos.z);
                beginPos = BattleUtils.GetEntityFowardBulletOffsetPos(relEntity, beginPos, tempFowOffset, lineAttackForward);
                lineAttackForward.Set(targetPos.x - beginPos.x, 0, targetPos.z - beginPos.z);
            }

            tempDir.Set(lineAttackForward.x, lineAttackForward.z);

            // The middle index is (bulletNum + 1) / 2, rounded up when heading toward +x and down
            // otherwise. Example: 4 bullets heading +x gives middle 3; with offsetAngle 10, bullet
            // 1 turns by -20 and bullet 4 by +10. With 3 bullets the middle is 2 either way.
            if (bulletNum > 1)
            {
                int middleIndex = tempDir.x > 0 ? IntMath.DivideCeil(bulletNum + 1, 2) : IntMath.DivideFloor(bulletNum + 1, 2);
                if (index != middleIndex)
                {
                    int angle = (index - middleIndex) * offsetAngle;
                    IntMath.VecRotationMatrix(tempDir, angle, tempDir);
                    lineAttackForward.Set(tempDir.x, 0, tempDir.y);
                }
            }

            var tempTargetGrid = VInt3.Pop();
            var tempTargetPos = VInt3.Pop();
            BattleUtils.GetLineFlyTargetPos(beginPos, lineAttackForward, false, null, ref tempTargetGrid, ref tempTargetPos, false);

            entityData.transInfo = new SkillRelTransInfo();
            entityData.transInfo.posX = tempTargetGrid.x;
            entityData.transInfo.posY = tempTargetGrid.y;
            entityData.transInfo.posZ = tempTargetGrid.z;
            entityData.transInfo.dirX = tempTargetPos.x;
            entityData.transInfo.dirZ = tempTargetPos.z;

            entityData.beginPos = beginPos;
            entityData.targetPos = tempTargetGrid;
        }

        //绿毛球单词发射,横向竖向有两条线路
        private void FixGreenHair(int index, BattleBaseEntity relEntity, int angleCfg, SkillRelTransInfo transInfo, LineFlyAtkEntityData entityData, int bulletNum)
        {
            // The start is the releaser position plus flyOffsetPos on x and z, and the initial
            // heading points toward transInfo's position.
            VInt3 relEntityPos = relEntity.GetPos();
            VInt3 beginPos = VInt3.Pop(relEntityPos.x + flyOffsetPos.x, relEntityPos.y, relEntityPos.z + flyOffsetPos.z);

            tempDir.Set(transInfo.posX - beginPos.x, transInfo.posZ - beginPos.z);
            int angle = 0;
            // A random offset spanning angleCfg is applied. It is centred when heading toward +z;
            // otherwise it is skewed to one side depending on x. With angleCfg 50 the ranges are
            // -25..25, -10..40 for x ≤ 0, and -40..10 for x > 0.
            if (tempDir.y > 0)
            {
                angle = BattleHelper.Random(0, angleCfg) - IntMath.Divide(angleCfg, 2);
            }
            else
            {
                if (tempDir.x <= 0)
                {
                    angle = BattleHelper.Random(0, angleCfg) - IntMath.Divide(angleCfg, 5);
                }
                else
                {
                    angle = BattleHelper.Random(0, angleCfg) - IntMath.Divide(angleCfg * 4, 5);
                }
            }
            IntMath.VecRotationMatrix(tempDir, angle, tempDir);
            lineAttackForward.Set(tempDir.x, 0, tempDir.y);

            // The flight is capped at a random reach between 3000 and 6000, with the shortest-path
            // flag set.
            int reachDistance = BattleHelper.Random(3000, 6000);
            var tempTargetGrid = VInt3.Pop();
            var tempTargetPos = VInt3.Pop();
            BattleUtils.GetLineFlyTargetPos(beginPos, lineAttackForward, true, reachDistance, ref tempTargetGrid, ref tempTargetPos, false);

            entityData.transInfo = new SkillRelTransInfo();
            entityData.transInfo.posX = tempTargetGrid.x;
            entityData.transInfo.posY = tempTargetGrid.y;
            entityData.transInfo.posZ = tempTargetGrid.z;
            entityData.transInfo.dirX = tempTargetPos.x;
            entityData.transInfo.dirZ = tempTargetPos.z;

            entityData.beginPos = beginPos;
            entityData.targetPos = tempTargetGrid;

            // Successive bullets get stop times 66 apart: bullet 3 gets 198.
            entityData.startStopTime = 66 * index;

        }
    }
}
