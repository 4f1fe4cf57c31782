/*
 * Adjusts a skill's release transform for a behaviour-tree node, following one of four modes
 * chosen by the node's "mode" int. The first mode caches a copy of the current transform, collects
 * every attack candidate, and moves the transform one damage-circle radius toward the first
 * suitable target. In doing so it turns by no more than a random angle, which is kept in the
 * skill's release params over several calls. The second mode scatters the position around the
 * begin position by a neighbour index plus random jitter; the third stores the current position as
 * the skill's begin position; the fourth snaps the position to the caster. Edits go straight into
 * input.transInfo, and OnUpdate returns success in every mode.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ActionAnewSetTransInfo : BNodeAction
    {
        private enum Mode
        {
            continue_not_overlap,
            around_random,
            reset_begin_pos,
            entity_current_pos
        }
        
        /// <summary>
        /// 连续无重复并且超出范围
        /// </summary>
        private bool isContinueNotOverlap;
        
        /// <summary>
        /// 范围内随机
        /// </summary>
        private bool isAroundRandom;
        
        /// <summary>
        /// 重置技能起点
        /// </summary>
        private bool isResetBeginPos;
        
        /// <summary>
        /// 重置技能起点为实体当前位置
        /// </summary>
        private bool isEntityCurrentPos;

        public override void OnAwake()
        {
            base.OnAwake();
            // Exactly one flag is set for a mode value from 0 to 3; any other value leaves all
            // four false, and OnUpdate then changes nothing and just succeeds.
            var mode = (Mode)GetInt("mode");
            isContinueNotOverlap = mode == Mode.continue_not_overlap;
            isAroundRandom = mode == Mode.around_random;
            isResetBeginPos = mode == Mode.reset_begin_pos;
            isEntityCurrentPos = mode == Mode.entity_current_pos;
        }

        protected override void OnStart()
        {
        }

        /// <summary>
        /// Plain double conversion; for example PI / 2 becomes 90.
        /// </summary>
        public static double RadiansToDegrees(double radians)
        {
            return radians * (180 / System.Math.PI);
        }
        
        public static double DegreesToRadians(double degrees)
        {
            return degrees * (System.Math.PI / 180);
        }
        
        protected override BNodeState OnUpdate(int delta)
        {
            BTreeInput input = GetInput();
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            GeometryEntitySkill geoSkill = input.skill;
            Game.BussinessData.RangeInfo range = geoSkill.GetDmgRange();
            // SkillRelTransInfo is a class, so this is the object the input holds and every
            // assignment below rewrites the input's transform directly.
            SkillRelTransInfo transInfo = input.transInfo;
            if (isContinueNotOverlap)
            {
                // 连续无重复添加伤害位置信息缓存
                geoSkill.AddSkillTreeReleaseParamsTransInfo("transInfo", CloneUtils.Copytab(transInfo));
                // These stored positions are what the overlap test below compares each candidate
                // against.
                var caches = (List<SkillRelTransInfo>)geoSkill.GetSkillTreeReleaseParams("transInfo");
                
                // 离自己最远目标距离范围
                int distance = 0;
                // A full-range search with target count 0 and nearest-to-self priority collects
                // candidates around the current transform; the pooled param is released right
                // after.
                var param = FindEntityParamPool.Get();
                param.transInfo = transInfo;
                param.targetType = (BattleDefine.TargetType)geoSkill.GetConfig().target_type;
                param.targetNum = 0;
                param.SetEntity(entity);
                param.skillId = geoSkill.skillId;
                param.skillLev = geoSkill.skillLev;
                param.targetPriorityType = BattleDefine.TargetPriorityType.self_lately_dis;
                param.group = entity.entityData.group;
                param.atkType = (BattleDefine.AtkType)geoSkill.GetBaseConfig().atk_type;
                param.isBallistic = geoSkill.GetBaseConfig().is_ballistic;
                param.attrDmgType = geoSkill.GetBaseConfig().dmg_type;
                var targets = GeometryFindEntity.GetEntityByRange(param, new Game.BussinessData.RangeInfo(Game.BussinessData.RangeDefine.RangeType.full, null), FindEntityDefine.OperateType.atk);
                FindEntityParamPool.Release(param);

                if (range.type == Game.BussinessData.RangeDefine.RangeType.circle)
                {
                    int selfPosX = transInfo.posX;
                    int selfPosZ = transInfo.posZ;
                    int dirX = transInfo.dirX;
                    int dirZ = transInfo.dirZ;
                    // distance converts the damage circle radius using the grid width; it is both
                    // the step length for the new position and, minus 5, the smallest gap allowed
                    // to any cached position.
                    distance = IntMath.Divide(range.radius * battleLevelProxy.gridInfo.gridWidth, 1000);
                    bool changed = false;
                    // Candidates are tried in the order the search returned them; the first one
                    // with a positive Z offset that passes the overlap test ends the loop with
                    // changed set to false.
                    foreach (var targetId in targets)
                    {
                        BattleBaseEntity target = battleEntityProxy.GetEntity(targetId);
                        if (target != null)
                        {
                            var pos = target.GetPos();
                            int targetOffsetX = pos.x - selfPosX;
                            int targetOffsetZ = pos.z - selfPosZ;
                            if (targetOffsetZ > 0)
                            {
                                // 仅支持正北方向随机
                                changed = false;
                                var targetPos = GeometryFindEntity.GetPosByOffset(selfPosX, selfPosZ, targetOffsetX, targetOffsetZ, distance);
                                int targetPosX = targetPos.x;
                                int targetPosZ = targetPos.z;
                                
                                // 防重复生成偏移范围
                                foreach (var cache in caches)
                                {
                                    if (IntMath.Sqrt((long)System.Math.Pow(cache.posX - pos.x, 2) + (long)System.Math.Pow(cache.posZ - pos.z, 2)) < distance - 5)
                                    {
                                        changed = true;
                                        break;
                                    }
                                    
                                    if (IntMath.Sqrt((long)System.Math.Pow(cache.posX - targetPosX, 2) + (long)System.Math.Pow(cache.posZ - targetPosZ, 2)) < distance - 5)
                                    {
                                        changed = true;
                                        break;
                                    }
                                }
                                
                                // continue skips the reset at the end of the loop body, but
                                // changed is already true at this point.
                                if (changed)
                                {
                                    continue;
                                }
                                
                                VInt3.Pop(targetOffsetX, 0, targetOffsetZ);
                                
                                // targetAngle is the unsigned angle, from 0 to 180 degrees,
                                // between the main direction and the target offset; for dir (1000,
                                // 0) and offset (300, 400) the cosine is 0.6, about 53 degrees.
                                double targetAngle;
                                
                                {
                                    // 主方向
                                    int dirLength = IntMath.Sqrt(dirX * dirX + dirZ * dirZ);
                                    
                                    // 主方向到目标方向偏转值
                                    int targetLength = IntMath.Sqrt(targetOffsetX * targetOffsetX + targetOffsetZ * targetOffsetZ);
                                    // Gives the angle in degrees between the main direction and
                                    // the target offset. The cosine is divided in double
                                    // precision before it is passed to Acos.
                                    targetAngle = RadiansToDegrees(System.Math.Acos((targetOffsetX * dirX + targetOffsetZ * dirZ) / ((double)dirLength * targetLength)));
                                    
                                    int index = geoSkill.GetLoopDecoratorExcuteNum();
                                    int range1 = geoSkill.GetSkillTreeReleaseParamsInt("randomAngle");
                                    // randomAngle and randomSegment persist in the skill's release
                                    // params across calls; when the stored segment is 0, a new
                                    // angle is drawn by BattleHelper.Random(10, 50) and a new
                                    // count by BattleHelper.Random(1, 4).
                                    int section = geoSkill.GetSkillTreeReleaseParamsInt("randomSegment");
                                    if (section == 0)
                                    {
                                        // 为0时重新生成随机值
                                        range1 = BattleHelper.Random(10, 50);
                                        section = BattleHelper.Random(1, 4);
                                    }
                                    
                                    // The count is decremented and stored with the angle, so a
                                    // drawn 3 keeps the same angle for this call and the next two
                                    // (stored 2, then 1, then 0); the fourth call draws again.
                                    section--;
                    
                                    // 随机角度
                                    geoSkill.SetSkillTreeReleaseParams("randomAngle", range1);
                                    geoSkill.SetSkillTreeReleaseParams("randomSegment", section);

                                    var angle = range1;
                                    // Within the random angle, the transform points straight at
                                    // the target; beyond it, the current direction is turned by
                                    // exactly that angle toward the target's side instead.
                                    if (System.Math.Abs(targetAngle) > angle)
                                    {
                                        // 最大偏移角度弧度
                                        double angle1 = DegreesToRadians(angle);
                                        int angle2 = 0;
                                        // The sign of the 2D cross product picks the side; for dir
                                        // (1000, 0) and offset (0, 500) it is -500000, so the
                                        // angle is added and the direction turns toward +Z, where
                                        // the target is.
                                        if ((targetOffsetX * dirZ - targetOffsetZ * dirX) >= 0)
                                        {
                                            // Atan2 gives the current heading, and the result is
                                            // wrapped into 0 to 359; e.g. heading 10 minus angle
                                            // 30 gives -20, which is stored as 340.
                                            angle2 = (int)(RadiansToDegrees(System.Math.Atan2(dirZ, dirX) - angle1));
                                            if (angle2 < 0)
                                            {
                                                angle2 += 360;
                                            }
                                        }
                                        else
                                        {
                                            angle2 = (int)(RadiansToDegrees(System.Math.Atan2(dirZ, dirX) + angle1));
                                            if (angle2 >= 360)
                                            {
                                                angle2 -= 360;
                                            }
                                        }
                                        
                                        // The new direction is a unit vector scaled by 1000 and
                                        // truncated to int; a heading of 90 gives (0, 1000).
                                        var newDirX = (int)(System.Math.Cos(DegreesToRadians(angle2)) * 1000);
                                        var newDirZ = (int)(System.Math.Sin(DegreesToRadians(angle2)) * 1000);
                                        transInfo.dirX = newDirX;
                                        transInfo.dirZ = newDirZ;
                                        // The position moves one distance from the current origin
                                        // along the turned direction, not onto the line toward the
                                        // target.
                                        var targetPos1 = GeometryFindEntity.GetPosByOffset(selfPosX, selfPosZ, newDirX, newDirZ, distance);
                                        int targetPosX1 = targetPos1.x;
                                        int targetPosZ1 = targetPos1.z;
                                        transInfo.posX = targetPosX1;
                                        // Each position change in this mode lowers posY by 1 from
                                        // its current value.
                                        transInfo.posY -= 1;
                                        transInfo.posZ = targetPosZ1;
                                    }
                                    else
                                    {
                                        // Inside the angle, the position is the point one distance
                                        // toward the target, and the raw target offset becomes the
                                        // direction without being scaled to 1000.
                                        transInfo.posX = targetPosX;
                                        transInfo.posZ = targetPosZ;
                                        transInfo.posY = transInfo.posY - 1;
                                        transInfo.dirX = targetOffsetX;
                                        transInfo.dirZ = targetOffsetZ;
                                    }
                                    // break ends the candidate loop after the first accepted
                                    // target, leaving changed false so the fallback below is
                                    // skipped.
                                    break;
                                }
                            }

                            // Reached only for non-null candidates with a Z offset of 0 or less,
                            // since the positive-offset branch always ends in continue or break.
                            changed = true;
                        }
                    }
                    
                    // When no candidate was accepted but at least one non-null one was examined,
                    // the transform moves one distance along its unchanged direction; with no
                    // candidates, or only missing entities, changed stays false and nothing moves.
                    if (changed)
                    {
                        // 修改方向
                        var targetPos = GeometryFindEntity.GetPosByOffset(selfPosX, selfPosZ, transInfo.dirX, transInfo.dirZ, distance);
                        int targetPosX = targetPos.x;
                        int targetPosZ = targetPos.z;
                        transInfo.posX = targetPosX;
                        transInfo.posY = transInfo.posY - 1;
                        transInfo.posZ = targetPosZ;
                    }
                }
                else
                {
                    AssertExUtils.IsTrue(false, "还没实现");
                }
            }
            else if (isAroundRandom)
            {
                // 范围内随机
                
                // 技能随机起点
                var pos = geoSkill.GetBeginPos();
                // Falls back to the caster's position when the skill has no begin position.
                if (pos == null)
                {
                    pos = entity.GetPos();
                }
                VInt3 targetPos = pos;
                int randomRadius = GetInt("randomRadius");
                // The index list is read at loop count + 1. A null list is replaced by an empty
                // one, and an index the list doesn't hold reads as 0.
                var indexs = (List<int>)geoSkill.GetSkillTreeReleaseParams("indexParams");
                if (indexs == null)
                {
                    indexs = new List<int>();
                }
                int loopDecoratorExcuteNum = geoSkill.GetLoopDecoratorExcuteNum();
                // For example, loop count 2 with the list [0, 5, 3, 7] reads index 7.
                int index = loopDecoratorExcuteNum + 1 < indexs.Count ? indexs[loopDecoratorExcuteNum + 1] : 0;
                
                // Indexes 1 to 8 pick the eight neighbours of a 3x3 grid, read row by row from +Z
                // to -Z with the center left out: 1 is (-1, +1), 2 is (0, +1), 5 is (+1, 0), 8 is
                // (+1, -1); 0 or any other value keeps the offset at (0, 0).
                int offsetX = 0;
                int offsetZ = 0;
                if (index == 1)
                {
                    offsetX = -1;
                    offsetZ = 1;
                } 
                else if (index == 2)
                {
                    offsetX = 0;
                    offsetZ = 1;
                }
                else if (index == 3)
                {
                    offsetX = 1;
                    offsetZ = 1;
                }
                else if (index == 4)
                {
                    offsetX = -1;
                    offsetZ = 0;
                }
                else if (index == 5)
                {
                    offsetX = 1;
                    offsetZ = 0;
                }
                else if (index == 6)
                {
                    offsetX = -1;
                    offsetZ = -1;
                }
                else if (index == 7)
                {
                    offsetX = 0;
                    offsetZ = -1;
                }
                else if (index == 8)
                {
                    offsetX = 1;
                    offsetZ = -1;
                }
                
                // Each axis gets jitter whose size is drawn by BattleHelper.Random from 1 up to
                // IntMath.Divide(randomRadius, 5), and ProbHalf picks its sign; for randomRadius
                // 1000 that bound is 200.
                int range1 = BattleHelper.Random(1, IntMath.Divide(randomRadius, 5));
                int range2 = BattleHelper.Random(1, IntMath.Divide(randomRadius, 5));
                range1 = BattleHelper.ProbHalf() ? range1 : -range1;
                range2 = BattleHelper.ProbHalf() ? range2 : -range2;
                // The position is the base, plus one randomRadius step per offset unit, plus the
                // jitter; for base (0, 0), radius 1000 and index 3 it lands near (1000, 1000).
                transInfo.posX = targetPos.x + randomRadius * offsetX + range1;
                // posY is set to BattleDefine.offsetY plus the index, so it differs for each
                // neighbour slot.
                transInfo.posY = BattleDefine.offsetY + index;
                transInfo.posZ = targetPos.z + randomRadius * offsetZ + range2;

                geoSkill.isRandomBeginPos = true;
            }
            else if (isResetBeginPos)
            {
                // Stores a fresh VInt3 built from the current position as the skill's begin
                // position; transInfo itself is not changed.
                geoSkill.SetBeginPos(VInt3.Pop(transInfo.posX, transInfo.posY, transInfo.posZ));
            }
            else if (isEntityCurrentPos)
            {
                // Only the position comes from the caster; the direction fields keep their
                // previous values.
                var entityPos = entity.GetPos();
                transInfo.posX = entityPos.x;
                transInfo.posY = entityPos.y;
                transInfo.posZ = entityPos.z;
            }
            
            return BNodeState.success;
        }
    }
}
