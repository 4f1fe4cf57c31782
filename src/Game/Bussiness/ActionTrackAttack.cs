/*
 * Builds tracking projectiles for one behaviour-tree action. Each update, Attack reads the tree
 * input and works out the bullet count. For certain skill ids it also precomputes per-bullet angle
 * offsets or target positions. It then creates one BattleTrackAtkEntity per bullet and registers
 * it with battleEntityProxy. SetTargetInfo fills each bullet's target position and direction,
 * either straight from the input's transInfo or from a point thrown from the attacker a configured
 * distance along a rotated direction. Per-bullet data passes between the two methods through
 * 1-based indices into intervelList and 0-based indices into targetPosList, and some values are
 * shared with other nodes through AddCacheData.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    public class ActionTrackAttack : BNodeAction
    {
        /// <summary>
        /// Set in OnAwake by casting the integer node parameter targetMode directly, so these
        /// values must match that parameter's integers.
        /// </summary>
        private enum TargetMode
        {
            lockTarget = 0,
            distance = 1,
            time = 2,
            /// <summary>
            /// SetTargetInfo's targeting branches test only for lockTarget, distance and time; none
            /// checks for venom.
            /// </summary>
            venom = 3,
        }
        /// <summary>
        /// Scratch vectors shared by every instance of the class; SetTargetInfo sets them before
        /// reading them on each call.
        /// </summary>
        private static VInt2 tempDir = new VInt2(0, 0);
        private static VInt3 trackAttackForward = new VInt3(0, 0, 0);
        private string trackEffectPath;
        /// <summary>
        /// Holds the last entity created by Attack, so with several bullets only the final one is
        /// kept; cleared in __delete.
        /// </summary>
        private BattleTrackAtkEntity atkEntity;

        private bool isAttacking = false;

        private string hitEffectPath;

        private TargetMode targetMode;

        protected override void __delete()
        {
            atkEntity = null;
            base.__delete();
        }

        public override void OnAwake()
        {
            // A missing parameter defaults to lockTarget; otherwise the stored integer is cast to
            // the enum with no range check.
            if (!ExistsParam("targetMode"))
                this.targetMode = TargetMode.lockTarget;
            else
                this.targetMode = (TargetMode)GetInt("targetMode");

            // The effect id is resolved to a path once, when the node wakes.
            trackEffectPath = UtilsPath.GetSkillEffect(GetInt("track_effectId"));
        }

        /// <summary>
        /// Always reports success, whether or not Attack created any entity.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            if (isAttacking == false)
            {
                Attack();
            }
            // Attack sets the flag to true only when it completes, and it is cleared here before
            // returning, so each OnUpdate call finds it false on entry.
            isAttacking = false;
            return BNodeState.success;
        }

        private void Attack()
        {
            /**
             * 初始化数据
             */
            BTreeInput input = GetInput();
            // Lock-target mode aims every bullet at transInfo, so without one nothing is created.
            if (targetMode == TargetMode.lockTarget && input.transInfo == null)
            {
                PrintUtils.LogError("轨迹攻击目标模式为(锁定目标)，但是并不存在transInfo");
                return;
            }
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int entityGroupIndex = entity.entityData.groupIndex;
            // A bullet count of zero from the skill still fires one bullet.
            int bulletNum = input.skill.GetBulletNum();
            if (bulletNum == 0)
                bulletNum = 1;


            // 1-based per-bullet rotation offsets, filled only for skills 40102, 40103 and 40107.
            // The creation loop reads entry i for bullet i and passes null when the list is
            // shorter.
            OneBasedList<int> intervelList = new OneBasedList<int>();
            // 0-based target positions, filled only for skill 40104; bullet i reads entry i - 1.
            List<VInt3> targetPosList = new List<VInt3>();

            int skillId = skill.skillId;
            if (skillId == 12806 || skillId == 12813)
            {
                // Read as [rampart threshold, extra bullets]. When the last attacked entity's
                // rampartLength is at or below the first value, the second is added, e.g. [500, 2]
                // turns three bullets into five.
                List<int> probList = skill.GetSkillParamsArrayInt("probPosionTargetParam");

                if (probList != null)
                {
                    int lastAtkEntityId = input.skill.GetLastAtkEntityId();
                    BattleBaseEntity lastAtkEntity = battleEntityProxy.GetEntity(lastAtkEntityId);
                    if (lastAtkEntity != null && lastAtkEntity.rampartLength <= probList[0])
                    {
                        bulletNum += probList[1];
                    }

                    // The final count is shared with other nodes under posionTarget.
                    this.AddCacheData("posionTarget", bulletNum);
                }

                // A fresh map each attack, so SetTargetInfo can record every bullet's direction
                // under its 1-based index.
                AddCacheData("posionDirList", new Dictionary<int, TinyPos>());
            }
            else if (skillId == 40102 || skillId == 40103 || skillId == 40107)
            {
                // Aims at the first live entity found in the skill's attack range, searched from
                // the skill's begin position when it has one.
                RangeInfo rangeInfo = skill.GetAtkRange();
                VInt3 atkPos = entity.GetPos();
                VInt3 tmpPos = skill.GetBeginPos();
                if (tmpPos != null)
                {
                    atkPos = tmpPos;
                }
                SkillRelTransInfo t = new SkillRelTransInfo();
                t.posX = atkPos.x;
                t.posY = atkPos.y;
                t.posZ = atkPos.z;
                t.dirX = input.transInfo.dirX;
                t.dirZ = input.transInfo.dirZ;

                List<int> entityIdList = GeometrySkillSelector.SkillFindEntity(entity, rangeInfo, skill, t);
                VInt3 targetPos = null;
                foreach (var tmpEntityId in entityIdList)
                {
                    var tmpEntity = battleEntityProxy.GetEntity(tmpEntityId);
                    if (tmpEntity != null)
                    {
                        targetPos = tmpEntity.GetPos();
                        break;
                    }
                }
                // The id list comes from FindListIntPool and is handed back once the first target
                // has been read.
                FindListIntPool.Release(entityIdList);
                if (targetPos == null)
                {
                    // With no target, picks a point on a circle of radius 1000 ahead in +z.
                    // randomX lies between 1 and 500 (90 * 1000 / 180) with a random sign, and
                    // randomZ = sqrt(1,000,000 - randomX²). For example, randomX = -300 gives
                    // randomZ of about 954, which keeps the aim within 30 degrees of +z.
                    int angle = 90;
                    int factor = angle * 1000 / 180;
                    int randomX = BattleHelper.Random(1, factor);
                    randomX = BattleHelper.ProbHalf() ? randomX : -randomX;
                    var minValue = 1000000 - randomX * randomX;
                    int randomZ = IntMath.Sqrt(minValue);
                    targetPos = new VInt3(atkPos.x + randomX, atkPos.y, atkPos.z + randomZ);
                }
                VInt3 dir = new VInt3(targetPos.x - atkPos.x, 0, targetPos.z - atkPos.z);
                // Overwrites the input's transInfo in place with the chosen target and direction.
                // The direction is also stored as the skill's begin direction, which SetTargetInfo
                // reads later.
                input.transInfo.posX = targetPos.x;
                input.transInfo.posY = targetPos.y;
                input.transInfo.posZ = targetPos.z;
                input.transInfo.dirX = dir.x;
                input.transInfo.dirZ = dir.z;
                skill.SetBeginDir(dir);
                int min = 25;
                int max = 35;
                // Each offset is the previous one plus a random step of 25 to 35, because Count
                // equals i - 1 when entry i is built. For example, steps 30, 28, 33, 27 give 30,
                // 58, 91, 118.
                for (int i = 1; i <= bulletNum; i++)
                {
                    int randomAngle = BattleHelper.Random(min, max);
                    int lastIndex = i - 1;
                    int angle = randomAngle + (intervelList.Count >= lastIndex && lastIndex > 0 ? intervelList[lastIndex] : 0);
                    intervelList.Add(angle);
                }

                // Picks the middle bullet, rounding down when the attacker is at x <= 0 and up
                // otherwise, then shifts every offset so that bullet flies straight at the target.
                // With four bullets and the offsets above, x <= 0 picks index 2 (-28, 0, 33, 60);
                // x > 0 picks index 3 (-61, -33, 0, 27).
                int targetIndex = atkPos.x <= 0 ? IntMath.DivideFloor(bulletNum + 1, 2) : IntMath.DivideCeil(bulletNum + 1, 2);
                int targetInterval = intervelList[targetIndex];
                for (int i = 1; i <= intervelList.Count; i++)
                {
                    intervelList[i] = intervelList[i] - targetInterval;
                }
            }
            else if (skillId == 40104)
            {
                // Bullet count comes from the skill's target number, and existing projectiles
                // become the targets.
                bulletNum = input.skill.GetTargetNum();
                List<BattleBaseAtkEntity> entityList = new List<BattleBaseAtkEntity>();
                int sceneBorderRightPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right);
                int sceneBorderLeftPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left);
                int sceneBorderUpPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
                int splitId = input.param.splitId;
                HashSet<int> enableSkillIdSet = new HashSet<int>
                {
                    40101,
                    40102,
                    40103,
                    40107,
                };
                // Keeps this attacker's projectiles from the same split whose skill is in
                // enableSkillIdSet and that lie strictly between the left and right scene borders
                // and below the upper one.
                foreach (BattleBaseAtkEntity tmp in battleEntityProxy.GetBTreeListByGroupIndex(entityGroupIndex))
                {
                    if (tmp.entityData.relId == input.relEntityId && tmp.entityData.splitId == splitId)
                    {
                        if (enableSkillIdSet.Contains(tmp.entityData.skillId))
                        {
                            VInt3 pos = tmp.GetPos();
                            if (pos.x > sceneBorderLeftPos && pos.x < sceneBorderRightPos
                                    && pos.z < sceneBorderUpPos)
                            {
                                entityList.Add(tmp);
                            }
                        }
                    }
                }
                // Candidates are ordered by entity id through AlgoUtils.SortLessThan before the
                // first bulletNum are taken.
                entityList.Sort((a, b) => EntityIdSorter(a, b));
                List<int> targetIds = new List<int>();
                for (int i = 0; i < bulletNum; i++)
                {
                    // Each picked projectile has its ring motion stopped and its return reset, and
                    // contributes its position and id; the ids are cached under targets.
                    var entity1 = entityList.Count > i ? entityList[i] : null;
                    if (entity1 != null)
                    {
                        (entity1 as BattleTrackAtkEntity).OnUniverseRingStop(false);
                        (entity1 as BattleTrackAtkEntity).SetUniverseRingReturn(0);
                        targetPosList.Add(entity1.GetPos());
                        targetIds.Add(entity1.entityData.id);
                    }
                }
                AddCacheData("targets", targetIds);
                // The bullet count shrinks to the number of projectiles found, so no bullet is
                // fired when none qualifies.
                bulletNum = targetPosList.Count;
            }

            /**
            并行创建跟踪攻击实体
            */
            for (int i = 1; i <= bulletNum; i++)
            {
                // Bullets are numbered from 1 so that i matches intervelList and SetTargetInfo's
                // index.
                var entityData = new TrackAtkEntityData();
                entityData.attr = EntityData.CreateAtkEntityAttr();
                entityData.targetGrid = input.targetGrid;
                entityData.entityType = BattleDefine.EntityType.btree;
                // Ids are drawn from the proxy per group index.
                entityData.id = battleEntityProxy.GetEntityUniqueId(entityGroupIndex);

                //给attr富默认值
                entityData.group = entity.entityData.group;
                entityData.groupIndex = entityGroupIndex;

                if (!string.IsNullOrEmpty("hitEffectPath")) entityData.hitEffectPath = hitEffectPath;

                entityData.relId = input.relEntityId;
                entityData.skill = input.skill;
                entityData.skillId = input.skill.skillId;
                entityData.skillLev = input.skill.skillLev;
                entityData.isEnergyAtk = input.isEnergyAtk;
                // A null angle makes SetTargetInfo fall back to its fixed per-skill spread.
                int? angle = (intervelList.Count >= i) ? intervelList[i] : (int?)null;

                SetTargetInfo(i, input.relEntityId, input.targetGrid, input.transInfo, entityData, bulletNum, skill, angle, targetPosList);


                var entity2 = new BattleTrackAtkEntity(entityData);   //多个箭矢一个节点
                entity2.nodeParam = param;
                entity2.inputParams = input.param;
                // Base speed comes from the node parameter moveSpeed; the additive speed starts at
                // zero.
                entity2.InitAttr("base_move_speed", GetInt("moveSpeed"));
                entity2.InitAttr("add_move_speed", 0);
                entity2.Create();
                battleEntityProxy.AddAtkEntity(entityData.id, entity2);
                atkEntity = entity2;
                // For skill 33100 the cached damage-append list is copied onto the bullet, and
                // then the cache entry is set to null, so the list is consumed by the first bullet
                // that reads it.
                if (entityData.skillId == 33100)
                {
                    List<int> aryDmgAppend = this.GetCacheData<List<int>>("aryFinalDmgAppend");
                    entity2.aryFinalDmgAppend = CloneUtils.Copytab(aryDmgAppend);
                    this.AddCacheData("aryFinalDmgAppend", null);
                }
            }
            isAttacking = true;
        }

        /// <summary>
        /// Comparison for List.Sort, built from AlgoUtils.SortLessThan on entity ids.
        /// </summary>
        private int EntityIdSorter(BattleBaseAtkEntity a, BattleBaseAtkEntity b)
        {
            return AlgoUtils.SortLessThan(a.entityData.id, b.entityData.id);
        }

        /// <summary>
        /// Fills targetPos and transInfo for bullet index (1-based) out of num bullets. In
        /// lockTarget mode the bullet shares the caller's transInfo object and aims at its x/z. In
        /// distance or time mode the method builds a fresh transInfo from the attacker position, a
        /// direction and a distance.
        /// </summary>
        private void SetTargetInfo(int index, int relEntityId, int targetGrid, SkillRelTransInfo transInfo,
            TrackAtkEntityData entityData, int num, GeometryEntitySkill skill, int? angle,
            List<VInt3> targetPosList)
        {
            // Bullets beyond the end of targetPosList get null and keep the thrown point.
            var targetPos = targetPosList.Count >= index ? targetPosList[index - 1] : null;
            entityData.transInfo = transInfo;
            VInt3 pos = VInt3.Pop(0, 0, 0);
            if (targetMode == TargetMode.lockTarget)
            {
                pos.Set(transInfo.posX, 0, transInfo.posZ);
            }
            else if (targetMode == TargetMode.distance || ConfigUtils.GetParamInt(param, "targetMode", 0) == (int)TargetMode.time)
            {
                // The throw starts at the attacker's position, unless the skill carries a begin
                // position.
                VInt3 atkPos = battleEntityProxy.GetEntity(relEntityId).GetPos();
                VInt3 tmpPos = skill.GetBeginPos();
                if (tmpPos != null)
                {
                    atkPos = tmpPos;
                }
                // The direction comes from the skill's begin direction if set, otherwise it points
                // toward the target grid's position. A zero result falls back to the input
                // transInfo direction. tempDir.y holds the z component.
                VInt3 tmpDir = skill.GetBeginDir();
                if (tmpDir != null)
                {
                    tempDir.Set(tmpDir.x, tmpDir.z);
                }
                else
                {
                    TinyPos targetGPos = battleLevelProxy.GetGridPos(targetGrid);
                    var targetGridPosX = targetGPos.x;
                    var targetGridPosZ = targetGPos.z;
                    tempDir.Set(targetGridPosX - atkPos.x, targetGridPosZ - atkPos.z);
                }

                if (tempDir.x == 0 && tempDir.y == 0)
                {
                    tempDir.Set(transInfo.dirX, transInfo.dirZ);
                }

                // For skill 40101 the origin is raised 1800 in z, and the input's transInfo z is
                // clamped to at least one grid height above the lower scene border. The direction
                // is then re-aimed at that point. The clamp writes into the shared input
                // transInfo.
                if (skill.skillId == 40101)
                {
                    //如果是星界之轮，发射角度朝上
                    atkPos = VInt3.Pop(atkPos.x, atkPos.y, atkPos.z + 1800);
                    int downBorderPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down);
                    if (transInfo.posZ < downBorderPos + battleLevelProxy.gridInfo.gridHeight)
                    {
                        transInfo.posZ = downBorderPos + battleLevelProxy.gridInfo.gridHeight;
                    }
                    tempDir.Set(transInfo.posX - atkPos.x, transInfo.posZ - atkPos.z);
                }

                // Rotation order: a precomputed offset first; otherwise fixed tables for
                // 12806/12813 by bullet count; otherwise ±15 for two bullets or 0/+30/-30 for
                // three. Other counts fly unrotated.
                if (angle != null)
                {
                    IntMath.VecRotationMatrix(tempDir, angle.Value, tempDir);
                }
                else if (skill.skillId == 12806 || skill.skillId == 12813)
                {
                    // Bullet 1 is never rotated by these tables, and counts above five all fly
                    // straight.
                    if (num == 2)
                    {
                        if (index == 2)
                        {
                            IntMath.VecRotationMatrix(tempDir, 75, tempDir);
                        }
                    }
                    else if (num == 3)
                    {
                        if (index == 2)
                        {
                            IntMath.VecRotationMatrix(tempDir, 50, tempDir);
                        }
                        else if (index == 3)
                        {
                            IntMath.VecRotationMatrix(tempDir, -80, tempDir);
                        }
                    }
                    else if (num == 4)
                    {
                        if (index == 2)
                        {
                            IntMath.VecRotationMatrix(tempDir, 45, tempDir);
                        }
                        else if (index == 3)
                        {
                            IntMath.VecRotationMatrix(tempDir, -60, tempDir);
                        }
                        else if (index == 4)
                        {
                            IntMath.VecRotationMatrix(tempDir, 70, tempDir);
                        }
                    }
                    else if (num == 5)
                    {
                        // Five bullets fan out in steps of 55: 0, 55, 110, 165, 220.
                        int baseAngle = 55;
                        if (index == 2)
                        {
                            IntMath.VecRotationMatrix(tempDir, baseAngle, tempDir);
                        }
                        else if (index == 3)
                        {
                            IntMath.VecRotationMatrix(tempDir, baseAngle * 2, tempDir);
                        }
                        else if (index == 4)
                        {
                            IntMath.VecRotationMatrix(tempDir, baseAngle * 3, tempDir);
                        }
                        else if (index == 5)
                        {
                            IntMath.VecRotationMatrix(tempDir, baseAngle * 4, tempDir);
                        }
                    }
                }
                else if (num == 2)
                {
                    int baseAngle = 15;
                    if (index == 1)
                    {
                        IntMath.VecRotationMatrix(tempDir, baseAngle, tempDir);
                    }
                    else if (index == 2)
                    {
                        IntMath.VecRotationMatrix(tempDir, -baseAngle, tempDir);
                    }
                }
                else if (num == 3)
                {
                    int baseAngle = 30;
                    if (index == 2)
                    {
                        IntMath.VecRotationMatrix(tempDir, baseAngle, tempDir);
                    }
                    else if (index == 3)
                    {
                        IntMath.VecRotationMatrix(tempDir, -baseAngle, tempDir);
                    }
                }

                trackAttackForward.Set(tempDir.x, 0, tempDir.y);
                // Throw length is the node parameter distance plus the skill parameter distance.
                // Time mode replaces it with 1,000,000, placing the point far along the direction.
                int distance = GetInt("distance");
                int varDistance = GetInput().skill.GetSkillParamsInt("distance");
                distance += varDistance;
                if (ConfigUtils.GetParamInt(param, "targetMode", 0) == (int)TargetMode.time)
                {
                    //毒液需要根据目标来计算位置
                    distance = 1000000;
                }
                trackAttackForward.NormalizeTo(distance);
                pos.Set(atkPos.x + trackAttackForward.x, atkPos.y, atkPos.z + trackAttackForward.z);
                // A precomputed target position overrides the thrown point, and the direction
                // becomes the unnormalized vector to it.
                if (targetPos != null)
                {
                    pos = targetPos;
                    trackAttackForward.Set(pos.x - atkPos.x, 0, pos.z - atkPos.z);
                }
                // Each bullet gets its own transInfo, so bullets in these modes do not share
                // direction data.
                entityData.transInfo = new SkillRelTransInfo();
                entityData.transInfo.posX = pos.x;
                entityData.transInfo.posY = pos.y;
                entityData.transInfo.posZ = pos.z;
                entityData.transInfo.dirX = trackAttackForward.x;
                entityData.transInfo.dirZ = trackAttackForward.z;
                // When a map is cached under posionDirList, as Attack does for 12806 and 12813,
                // the bullet's final direction is recorded under its index.
                Dictionary<int, TinyPos> posionDirList = this.GetCacheData<Dictionary<int, TinyPos>>("posionDirList");
                if (posionDirList != null)
                {
                    posionDirList[index] = new TinyPos(trackAttackForward.x, trackAttackForward.z);
                }
            }
            // In lockTarget mode pos has y = 0; the throw modes use the origin's y.
            entityData.targetPos = pos;
        }
    }

}
