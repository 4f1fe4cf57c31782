/*
 * Creates venom arm attack entities for one behaviour-tree action. Each update runs Attack. Skills
 * 40502, 40510 and 40511 go to AttackSpike, which throws arms of random length at a random angle
 * off the skill's begin direction. Other skills pick targets from the list cached under targets,
 * and SetTargetInfo turns each target into an arm whose length, end point, effect id and scale
 * factors depend on the skill and the venomArmParam level. Every arm is a BattleVenomArmAtkEntity
 * with zero move speed registered with battleEntityProxy. Its final direction is recorded in a
 * cached posionDirList map when one exists.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;


namespace Game.Bussiness
{
    /**
     * 特效树 - Action - 跟踪攻击
     */
    public class ActionVenomArmAttack : BNodeAction
    {
        /// <summary>
        /// Per-mille width scales for skill 40504; one is picked at random per arm.
        /// </summary>
        private static readonly int[] venomScale = new int[] { 1120, 1200, 1280 };

        /// <summary>
        /// Scratch vectors shared by every instance; each method sets them before reading.
        /// </summary>
        private static VInt2 tempDir = new VInt2(0, 0);
        private static VInt3 trackAttackForward = new VInt3(0, 0, 0);

        protected override void __delete()
        {
            base.__delete();
        }

        protected override void OnLuaReload()
        {
            base.OnLuaReload();

        }

        protected override void OnStart()
        {

        }

        public override void OnAwake()
        {
        }

        public override void OnReset()
        {

        }

        /// <summary>
        /// Runs a full attack on every update and always reports success.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            Attack();
            return BNodeState.success;
        }

        /// <summary>
        /// Spike variant: each bullet gets a random length, optionally scaled by
        /// param.fixRangeSize, and an end point at that length from the origin, along the rotated
        /// begin direction.
        /// </summary>
        private void AttackSpike()
        {
            /**
            * 初始化数据
            */
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            var entityGroupIndex = entity.entityData.groupIndex;
            VInt3 atkPos = entity.GetPos();
            // The origin is the skill's begin position when set, otherwise the attacker's
            // position.
            VInt3 tmpPos = skill.GetBeginPos();
            if (tmpPos != null)
            {
                atkPos = tmpPos;
            }
            int bulletNum = input.skill.GetBulletNum();
            if (bulletNum == 0)
                bulletNum = 1;

            // The first element, when present, is a level; level 3 switches to the longer
            // 2288–3120 length range.
            List<int> venomArmParam = skill.GetSkillParamsArrayInt("venomArmParam");

            /**
            * 并行创建跟踪攻击实体
            */
            SkillRelTransParam param = input.param;
            // The local param is input.param and hides the node's field, which is why the entity
            // setup uses this.param for the node's own parameters.
            for (int i = 1; i <= bulletNum; i++)
            {
                var entityData = new VenomArmEntityData();
                entityData.attr = EntityData.CreateEntityAttr();
                entityData.targetGrid = input.targetGrid;
                entityData.entityType = BattleDefine.EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(entityGroupIndex);
                //给attr富默认值
                entityData.group = entity.entityData.group;
                entityData.groupIndex = entityGroupIndex;
                entityData.relId = input.relEntityId;
                entityData.skill = input.skill;
                entityData.skillId = input.skill.skillId;
                entityData.skillLev = input.skill.skillLev;
                entityData.isEnergyAtk = input.isEnergyAtk;
                entityData.venomCrit = param.venomCrit;

                var maxLength = 3200;
                int base_length = BattleHelper.Random(1760, 2400);
                if ((venomArmParam != null ? venomArmParam[0] : 0) == 3)
                {
                    base_length = BattleHelper.Random(2288, 3120);
                }

                // fixRangeSize is per-mille, and add is the extra length in per-mille. For 40510
                // at 1840 or more, add is half the excess over 1000 plus 200: 2000 gives 700,
                // turning length 2000 into 3400. Below 1840 it is 30% of the excess plus 100.
                // Other skills use the full excess, so 1200 gives +20%.
                if (param.fixRangeSize != 0)
                {
                    int addPercent = 100;
                    int add = 0;
                    if (skill.skillId == 40510 && param.fixRangeSize >= 1840)
                    {
                        addPercent = 50;
                        add = IntMath.Divide((param.fixRangeSize - 1000) * addPercent, 100);
                        add += 200;
                    }
                    else if (skill.skillId == 40510)
                    {
                        addPercent = 30;
                        add = IntMath.Divide((param.fixRangeSize - 1000) * addPercent, 100);
                        add += 100;
                    }
                    else
                    {
                        add = IntMath.Divide((param.fixRangeSize - 1000) * addPercent, 100);
                    }
                    base_length += IntMath.Divide(base_length * add, 1000);
                }

                // Offset from the 3200 reference length; it is negative unless scaling pushes the
                // length past 3200.
                var length = base_length - maxLength;
                VInt3 pos = VInt3.Pop(0, 0, 0);
                // Without a begin direction, pos stays at the origin and trackAttackForward keeps
                // whatever it last held.
                VInt3 tmpDir = skill.GetBeginDir();
                if (tmpDir != null)
                {
                    tempDir.Set(tmpDir.x, tmpDir.z);

                    // Rotates by a random 35 to 60. A non-zero even atkEntityTriggerNum mirrors
                    // the rotation, e.g. trigger number 2 gives -35 to -60.
                    var dirType = BattleHelper.Random(35, 60);
                    var triggerNum = skill.GetSkillParamsInt("atkEntityTriggerNum");
                    if (triggerNum != 0 && triggerNum % 2 == 0)
                    {
                        dirType = -dirType;
                    }
                    entityData.atkEntityTriggerNum = triggerNum;

                    IntMath.VecRotationMatrix(tempDir, dirType, tempDir);
                    trackAttackForward.Set(tempDir.x, 0, tempDir.y);
                    trackAttackForward.NormalizeTo(base_length);
                    pos.Set(atkPos.x + trackAttackForward.x, atkPos.y, atkPos.z + trackAttackForward.z);
                }

                // Per-mille deviation from 3200. Length 2400 gives -800, so percent is -250 and
                // width 750. Length 3400 gives percent of about 62 and width about 1062.
                var percent = IntMath.Divide(length * 1000, maxLength);
                var width = percent + 1000;

                entityData.fixRangeSize = width;
                entityData.curLength = base_length;
                entityData.changeEffectLenFactor = percent;
                entityData.changeEffectWideFactor = width;
                //创建毒液光点
                entityData.beginPos = CloneUtils.Copytab(atkPos);
                entityData.targetPos = pos;
                entityData.transInfo = new SkillRelTransInfo();
                entityData.transInfo.posX = pos.x;
                entityData.transInfo.posY = pos.y;
                entityData.transInfo.posZ = pos.z;
                entityData.transInfo.dirX = trackAttackForward.x;
                entityData.transInfo.dirZ = trackAttackForward.z;

                var entity2 = new BattleVenomArmAtkEntity(entityData);   //多个箭矢一个节点
                entity2.nodeParam = this.param;
                entity2.inputParams = input.param;
                // Arms do not travel: both speed attributes are zero.
                entity2.InitAttr("base_move_speed", 0);
                entity2.InitAttr("add_move_speed", 0);
                entity2.Create();
                battleEntityProxy.AddAtkEntity(entityData.id, entity2);
            }
        }

        private void Attack()
        {
            /**
            * 初始化数据
            */
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            var skillId = skill.skillId;
            // Spike skills skip target selection entirely.
            if (skillId == 40502 || skillId == 40510 || skillId == 40511)
            {
                AttackSpike();
                return;
            }
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            var entityGroupIndex = entity.entityData.groupIndex;
            int bulletNum = input.skill.GetBulletNum();
            if (bulletNum == 0)
                bulletNum = 1;

            List<int> angleList = new List<int>();
            List<VInt3> targetPosList = new List<VInt3>();
            // These skills need a non-empty list cached under targets; without one no arm is
            // created.
            if (skillId == 40501 || skillId == 40504 || skillId == 40508)
            {
                /** 
                无差别攻击
                扇形攻击需要排除上一次攻击过的目标
                优先攻击八方目标
                */
                List<int> targets = this.GetCacheData<List<int>>("targets");
                if (targets == null || targets.Count == 0)
                    return;
                var lastEntityId = input.skill.GetLastAtkEntityId();
                // With more than one candidate, the first entry equal to the last attacked entity
                // is removed from the cached list itself, so the removal stays in the cache.
                if (targets.Count > 1)
                {
                    for (int i = 0; i < targets.Count; i++)
                    {
                        int entityId = targets[i];
                        if (lastEntityId != 0 && entityId == lastEntityId)
                        {
                            targets.RemoveAt(i);
                            break;
                        }
                    }
                }
                // With enough candidates, the list is shuffled and the first bulletNum are taken,
                // each distinct. With too few, bulletNum random draws allow repeats, e.g. two
                // targets and four bullets can hit one target three times.
                if (targets.Count >= bulletNum)
                {
                    BattleHelper.Shuffle<int>(targets);
                    for (int i = 0; i < bulletNum; i++)
                    {
                        var targetEntityId = targets[i];
                        var targetEntity = battleEntityProxy.GetEntity(targetEntityId);
                        targetPosList.Add(targetEntity.GetPos());
                        // An arm aimed at the last attacked entity, which happens only when it was
                        // not removed above, gets a random rotation from 30 to 360 in steps of 30.
                        // -1 tells SetTargetInfo not to rotate.
                        if (lastEntityId != 0 && targetEntityId == lastEntityId)
                        {
                            angleList.Add(30 * BattleHelper.Random(1, 12));
                        }
                        else
                        {
                            angleList.Add(-1);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < bulletNum; i++)
                    {
                        var targetEntityId = targets[BattleHelper.Random(0, targets.Count - 1)];
                        var targetEntity = battleEntityProxy.GetEntity(targetEntityId);
                        targetPosList.Add(targetEntity.GetPos());
                        if (lastEntityId != 0 && targetEntityId == lastEntityId)
                        {
                            angleList.Add(30 * BattleHelper.Random(1, 12));
                        }
                        else
                        {
                            angleList.Add(-1);
                        }
                    }
                }

                // A fresh direction map for each attack, filled by SetTargetInfo under 1-based arm
                // indices.
                AddCacheData("posionDirList", new Dictionary<int, TinyPos>());
            }
            /**
            * 初始化数据
            */
            List<int> venomArmParam = skill.GetSkillParamsArrayInt("venomArmParam");

            /**
            * 并行创建跟踪攻击实体
            */
            for (int i = 1; i <= bulletNum; i++)
            {
                var entityData = new VenomArmEntityData();
                entityData.attr = EntityData.CreateEntityAttr();
                entityData.targetGrid = input.targetGrid;
                entityData.entityType = BattleDefine.EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(entityGroupIndex);

                //给attr富默认值
                entityData.group = entity.entityData.group;
                entityData.groupIndex = entityGroupIndex;

                entityData.relId = input.relEntityId;
                entityData.skill = input.skill;
                entityData.skillId = input.skill.skillId;
                entityData.skillLev = input.skill.skillLev;
                entityData.isEnergyAtk = input.isEnergyAtk;
                entityData.venomCrit = input.param.venomCrit;

                // Arm i reads angleList and targetPosList at i - 1, so both must hold at least
                // bulletNum entries; only the target-selection branch above fills them.
                SetTargetInfo(i, input.relEntityId, entityData, skill, angleList[i - 1], targetPosList, venomArmParam);

                var entity2 = new BattleVenomArmAtkEntity(entityData);   //多个箭矢一个节点
                entity2.nodeParam = param;
                entity2.inputParams = input.param;
                entity2.InitAttr("base_move_speed", 0);
                entity2.InitAttr("add_move_speed", 0);
                entity2.Create();
                battleEntityProxy.AddAtkEntity(entityData.id, entity2);
            }
        }

        /// <summary>
        /// Builds one arm from the origin toward its target: direction and length, extension by
        /// level, effect variant, width factor and display delay.
        /// </summary>
        private void SetTargetInfo(int index, int relEntityId, VenomArmEntityData entityData,
            GeometryEntitySkill skill, int angle, List<VInt3> targetPosList, List<int> venomArmParam)
        {
            VInt3 pos = VInt3.Pop(0, 0, 0);
            var targetPos = targetPosList[index - 1];
            VInt3 atkPos = battleEntityProxy.GetEntity(relEntityId).GetPos();
            VInt3 tmpPos = skill.GetBeginPos();
            if (tmpPos != null)
            {
                atkPos = tmpPos;
            }
            pos.Set(targetPos.x, targetPos.y, targetPos.z);
            trackAttackForward.Set(pos.x - atkPos.x, 0, pos.z - atkPos.z);

            // Level is venomArmParam[0], or 0 without the list.
            int level = venomArmParam != null ? venomArmParam[0] : 0;

            int addLength = 0;
            int curLength = trackAttackForward.magnitude;
            int extendLength = 0;
            int baseWidth = 0;

            int animId = 0;
            int baseLength = 0;
            int changeEffect = 0;
            int fixRangeSize = 0;
            // Skill 40504 ignores each arm's own target. Every arm starts from the direction to
            // the first target and is rotated (index - 1) * 45, so eight arms cover 0, 45, ...,
            // 315. Each has a random length of 14400 to 17600 and no extension.
            if (skill.skillId == 40504)  /**专门为椿の轮廻而特调的*/
            {
                curLength = BattleHelper.Random(14400, 17600);
                pos.Set(targetPosList[0].x, targetPosList[0].y, targetPosList[0].z);
                tempDir.Set(pos.x - atkPos.x, pos.z - atkPos.z);
                // A zero direction falls back to +z before rotating.
                if (tempDir.x == 0 && tempDir.y == 0)
                {
                    tempDir.y = 1;
                }
                IntMath.VecRotationMatrix(tempDir, (index - 1) * 45, tempDir);
                trackAttackForward.Set(tempDir.x, 0, tempDir.y);
                trackAttackForward.NormalizeTo(curLength);
                pos.Set(atkPos.x + trackAttackForward.x, atkPos.y, atkPos.z + trackAttackForward.z);
                addLength = curLength + extendLength;
                baseLength = 16800;
                changeEffect = addLength - baseLength;
            }
            else
            {
                // Minimum length is 5600 for 40508 and 8000 otherwise; a nearer target is pushed
                // out to that length along the same direction.
                if (skill.skillId == 40508)
                {
                    baseWidth = 5600;
                }
                else
                {
                    baseWidth = 8000;
                }
                if (trackAttackForward.x == 0 && trackAttackForward.z == 0)
                {
                    trackAttackForward.z = 1;
                }
                // The rotated vector keeps its original length, so pos lands at the target's
                // distance, turned by angle.
                if (angle != -1)
                {
                    tempDir.Set(trackAttackForward.x, trackAttackForward.z);
                    IntMath.VecRotationMatrix(tempDir, angle, tempDir);
                    trackAttackForward.Set(tempDir.x, 0, tempDir.y);
                    pos.Set(atkPos.x + trackAttackForward.x, atkPos.y, atkPos.z + trackAttackForward.z);
                }
                if (curLength < baseWidth)
                {
                    curLength = baseWidth;
                    trackAttackForward.NormalizeTo(curLength);
                    pos.Set(atkPos.x + trackAttackForward.x, atkPos.y, atkPos.z + trackAttackForward.z);
                }
                if (level == 1)
                {
                    extendLength = 3200;
                }
                else if (level == 2)
                {
                    extendLength = 2400;
                }
                else
                {
                    extendLength = 1600;
                }
                addLength = curLength + extendLength;
                // The total length picks the effect and its reference length: up to 8000 uses
                // 301764 with 6400, 14400 or more uses 301768 with 16800, anything between uses
                // 301765 with 11200. For example, length 8000 at level 0 gives 9600, the middle
                // effect and changeEffect -1600.
                if (addLength <= 8000)
                {
                    animId = 301764;
                    baseLength = 6400;
                }
                else if (addLength >= 14400)
                {
                    animId = 301768;
                    baseLength = 16800;
                }
                else
                {
                    animId = 301765;
                    baseLength = 11200;
                }
                changeEffect = addLength - baseLength;
            }
            
           
            // For 40504, indices 2, 4 and 6 use 1840 and the rest use a random venomScale entry;
            // other skills use 900 to 1100.
            if (skill.skillId == 40504)
            {
                if (index % 2 == 0 && index < 8)
                {
                    fixRangeSize = 1840;
                }else
                {
                    fixRangeSize = venomScale[BattleHelper.Random(0, 2)];
                }
            }
            else
            {
                fixRangeSize = BattleHelper.Random(900, 1100);
            }

            // venomArmWidePerMil is added directly to the width per-mille.
            int lenMul100 = skill.GetSkillParamsInt("venomArmWidePerMil");
            if (lenMul100 != 0)
            {
                fixRangeSize += lenMul100;
            }
            entityData.fixRangeSize = fixRangeSize;
            entityData.curLength = addLength;
            // Pushes the end point a further extendLength along the direction. tmp is the sign,
            // and all extensions set above are positive. This leaves trackAttackForward at the
            // extension's length, which becomes the transInfo direction.
            if (extendLength != 0)
            {
                int tmp = extendLength > 0 ? 1 : -1;
                trackAttackForward.NormalizeTo(extendLength * tmp);
                pos.Set(pos.x + trackAttackForward.x * tmp, pos.y, pos.z + trackAttackForward.z * tmp);
            }
            // Per-mille deviation from the reference length, e.g. -1600 over 11200 gives about
            // -143.
            var percent = IntMath.Divide(changeEffect * 1000, baseLength);
            // Arms of 40501 and 40508 appear in turn, 130 apart, so the third arm is delayed 260.
            if (skill.skillId == 40501 || skill.skillId == 40508)
            {
                entityData.delayShowTime = (index - 1) * 130;
            }

            //创建毒液光点
            entityData.fixRangeSize = fixRangeSize;
            entityData.curLength = addLength;
            entityData.changeEffectLenFactor = percent;
            entityData.changeEffectWideFactor = fixRangeSize;
            entityData.fixEffectId = animId;
            entityData.beginPos = CloneUtils.Copytab(atkPos);
            entityData.targetPos = pos;
            entityData.transInfo = new SkillRelTransInfo();
            entityData.transInfo.posX = pos.x;
            entityData.transInfo.posY = pos.y;
            entityData.transInfo.posZ = pos.z;
            entityData.transInfo.dirX = trackAttackForward.x;
            entityData.transInfo.dirZ = trackAttackForward.z;
            // Records the arm's direction under its index when a map is cached.
            Dictionary<int, TinyPos> posionDirList = this.GetCacheData<Dictionary<int, TinyPos>>("posionDirList");
            if (posionDirList != null)
            {
                posionDirList[index] = new TinyPos(trackAttackForward.x, trackAttackForward.z);
            }
        }
    }
}
