/*
 * Drops a series of flying projectiles for a bombing skill, paced by the behaviour-tree update
 * loop. OnStart takes the first cached target. Skill 40303 fires one projectile at it and ends
 * there. Other skills record the target's position as the bombing origin, compute the number of
 * drops, and either prepare random x slots (skills 60001 and 60002) or pick an initial target set
 * around the origin. Each OnUpdate accumulates elapsed time, and after a flyLv-scaled interval
 * fires flyLv projectiles at live targets or one at a randomised clamped point. The node succeeds
 * when the drops run out, no origin was set or no target remains.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 飞行轰炸攻击（随机地点或随机单位）
    /// </summary>
    public class ActionFlyBombingAttack : BNodeAction
    {
        private GeometryEntitySkill skill;

        // 飞行模式
        private FlyMode arcFlyMode;

        /// <summary>
        /// Has no None member, unlike ActionFlyAttack's enum, so values start at 0. The int value
        /// is written as randFlyMode.
        /// </summary>
        private enum FlyMode
        {
            StraightLine, // 直线飞行
            Arc, // 弧形飞行（左/右/顶部/底部魔）
            LeftArc, // 左弧形飞行
            RightArc, // 右弧形飞行
            Parabola, // 抛物线飞行
            TopArc, // 顶部弧形飞行
            BottomArc, // 底部弧形飞行
        }

        private enum TargetMode
        {
            lock_target, // 锁定目标
            lock_unit, // 锁定单位
        }

        /// <summary>
        /// Current target ids, rebuilt on every non-random drop from the survivors plus fresh
        /// range-search results.
        /// </summary>
        private List<int> targetEntitys = new List<int>();
        /// <summary>
        /// Scratch list refilled on each drop.
        /// </summary>
        private List<int> temp = new List<int>();
        /// <summary>
        /// Null means no bombing, and OnUpdate then succeeds immediately. When pooling is on, the
        /// position is returned to the pool in __delete.
        /// </summary>
        private VInt3 beginBombing; // 开始轰炸位置
        private SkillRelTransInfo selectTransInfo;
        /// <summary>
        /// Drops still to fire, reduced by flyLv per wave, so it can pass below zero. Example: 5
        /// with flyLv 2 goes 3, 1, -1, giving three waves and six projectiles.
        /// </summary>
        private int flyCount;
        /// <summary>
        /// Target count drawn once per start between atkNumMin and atkNumMax, both shifted by
        /// cryLinkNum.
        /// </summary>
        private int dmgNum;
        /// <summary>
        /// Time accumulated toward the next wave.
        /// </summary>
        private int flyIntervalCount;
        private bool isRandPosAtk;
        private List<int> randIndexes;
        // The five x slots of a random-position drop.
        private static readonly int[] randSlots = { -6, -3, 0, 3, 6 };
        #region override

        protected override void __delete()
        {
            if (BattleDefine.isUseVIntPool && beginBombing != null)
            {
                VInt3.Push(beginBombing);
                beginBombing = null;
            }
            // Null-conditional clears guard against lists already released.
            targetEntitys?.Clear();
            temp?.Clear();
            base.__delete();
        }

        protected override void OnStart()
        {
            BTreeInput input = GetInput();
            skill = input.skill;
            relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            arcFlyMode = FlyMode.RightArc;

            // A missing cache entry is treated as an empty list, so the node does nothing and
            // OnUpdate succeeds.
            List<int> targets = GetCacheData<List<int>>("targets") ?? new List<int>();
            if (targets.Count <= 0)
            {
                return;
            }

            var entityId = targets[0];
            BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityId);

            // For 40303 only a single projectile is fired, and only if the target is alive.
            // beginBombing stays unset so that OnUpdate ends the node.
            if (skill.skillId == 40303)
            {
                if (targetEntity != null && !targetEntity.IsState(BattleDefine.EntityState.die))
                {
                    Attack(targetEntity);
                }
                return;
            }

            if (targetEntity != null)
            {
                var pos = targetEntity.GetPos();
                beginBombing = VInt3.Pop(pos.x, pos.y, pos.z);
            }

            if (beginBombing == null)
            {
                return;
            }

            isRandPosAtk = skill.skillId == 60001 || skill.skillId == 60002;
            flyIntervalCount = 0;
            int num = GetInt("flyNum");
            int loopNum = skill.GetSkillParamsInt("loopNum"); // 大轰炸跟小轰炸都并入这个参数
            // Example: flyNum 4 and loopNum 2 give 6 drops. A loopNum of zero or less adds
            // nothing.
            flyCount = num + (loopNum <= 0 ? 0 : loopNum);

            if (isRandPosAtk)
            {
                // Five x slots. Each pick removes its slot, so no column is hit twice until all five are used.
                randIndexes = new List<int>(randSlots);
            }
            else
            {
                var dmgRange = skill.GetDmgRange();
                selectTransInfo = new SkillRelTransInfo();
                // 计算出大招实际的爆炸点
                selectTransInfo.posX = beginBombing.x;
                selectTransInfo.posY = beginBombing.y;
                selectTransInfo.posZ = beginBombing.z;

                int atkNumMin = GetInt("atkNumMin");
                int atkNumMax = GetInt("atkNumMax");
                int cryLinkNum = skill.GetSkillParamsInt("cryLinkNum"); // 转换水晶花费
                // cryLinkNum shifts both bounds by the same amount, so the spread of the range
                // stays the same.
                if (cryLinkNum != 0)
                {
                    atkNumMin += cryLinkNum;
                    atkNumMax += cryLinkNum;
                }

                dmgNum = BattleHelper.Random(atkNumMin, atkNumMax);
                GeometrySkillSelector.SkillFindEntity(relEntity, dmgRange, skill, selectTransInfo, targetEntitys, dmgNum);
            }
        }

        protected override BNodeState OnUpdate(int delta)
        {
            if (beginBombing == null)
            {
                return BNodeState.success;
            }

            if (flyCount <= 0)
            {
                return BNodeState.success;
            }

            flyIntervalCount += delta;

            int flyLv = 1; // 飞弹层数
            int skillParamsFlyLv = skill.GetSkillParamsInt("flyLv");
            if (skillParamsFlyLv != 0)
            {
                flyLv = skillParamsFlyLv;
            }
            // The interval scales with flyLv so that larger waves keep the same average rate. For
            // example, flyInterval 500 with flyLv 2 fires two projectiles every 1000.
            int skillFlyInterval = GetInt("flyInterval") * flyLv; // 飞行频次 
            if (flyIntervalCount < skillFlyInterval)
            {
                return BNodeState.running;
            }

            // Subtracting instead of zeroing carries leftover time forward. For example, an
            // interval of 1000 and an accumulated 1030 leave 30 toward the next wave.
            flyIntervalCount -= skillFlyInterval;
            flyCount -= flyLv;

            if (isRandPosAtk)
            {
                // 随机跳动x:[-6,-3,0,3,6] *800, 随机跳动y: [1:3] * 800, 随机偏移高度z: [8:9] * 115
                if (randIndexes.Count == 0)
                {
                    // Refilled once all five slots are used, starting a new round of distinct
                    // columns.
                    randIndexes.AddRange(randSlots);
                }
                int randIndex = BattleHelper.Random(0, randIndexes.Count - 1);
                int randOffsetX = randIndexes[randIndex];
                // Example: origin x 10000 with slot -3 gives 7600 before clamping.
                int posX = beginBombing.x + 800 * randOffsetX;
                int randOffsetY = BattleHelper.Random(1, 3);
                int posZ = beginBombing.z + 800 * randOffsetY;
                randIndexes.RemoveAt(randIndex);
                int sceneRight = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - 2000;
                int sceneLeft = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + 2000;
                int sceneUp = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
                int sceneDown = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + 1600;
                // x is clamped to 2000 inside the left and right borders, and z to between 1600
                // above the bottom border and the top border.
                if (posX < sceneLeft)
                {
                    posX = sceneLeft;
                }
                else if (posX > sceneRight)
                {
                    posX = sceneRight;
                }
                if (posZ < sceneDown)
                {
                    posZ = sceneDown;
                }
                else if (posZ > sceneUp)
                {
                    posZ = sceneUp;
                }

                // randPosY is passed as fixTargetScale and targetScale as fixTargetEffectScale to
                // RandPosAttack.
                int randPosY = 115 * BattleHelper.Random(8, 9);
                int targetScale = 90 * BattleHelper.Random(4, 7);
                int targetEffectScale = skill.GetSkillParamsInt("targetEffectScale"); // 调整预警特效大小
                if (targetEffectScale != 0)
                {
                    targetScale += targetEffectScale;
                }
                
                RandPosAttack(posX, beginBombing.y, posZ, randPosY, targetScale);
            }
            else
            {
                // Keeps only targets that still exist and are not dead.
                temp.Clear();
                foreach (int entityId in targetEntitys)
                {
                    BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
                    if (entity != null && !entity.IsState(BattleDefine.EntityState.die))
                    {
                        temp.Add(entityId);
                    }
                }
                // Tops the set up to dmgNum with a range search around the same origin, passing
                // targetEntitys as the last argument. The returned list goes back to
                // FindListIntPool afterwards.
                if (temp.Count < dmgNum)
                {
                    var dmgRange = skill.GetDmgRange();
                    var otherList = GeometrySkillSelector.SkillFindEntity(relEntity, dmgRange, skill, selectTransInfo,
                        null, dmgNum - temp.Count, BattleDefine.TargetPriorityType.none,
                        BattleDefine.TargetType.none, 0, targetEntitys);
                    foreach (var id in otherList)
                    {
                        temp.Add(id);
                    }

                    FindListIntPool.Release(otherList);
                }

                if (temp.Count <= 0)
                {
                    return BNodeState.success;
                }

                // Saving the refreshed set lets the next wave start from it.
                targetEntitys.Clear();
                foreach (var temp1 in temp)
                {
                    targetEntitys.Add(temp1);
                }

                // Each of the flyLv projectiles picks its target independently from temp, so one
                // target can receive several projectiles in a wave.
                for (int i = 1; i <= flyLv; i++)
                {
                    int index = BattleHelper.Random(1, temp.Count);
                    BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(temp[index - 1]);
                    Attack(targetEntity);
                }
                
            }
            return BNodeState.running;
        }

        /// <summary>
        /// Creates one projectile aimed at a fixed point with no target id. Its speed comes
        /// straight from the node's moveSpeed parameter.
        /// </summary>
        private void RandPosAttack(int posX, int posY, int posZ, int fixTargetScale, int fixTargetEffectScale)
        {
            BTreeInput input = GetInput();
            int groupIndex = relEntity.entityData.groupIndex;
            var entityData = new FlyAtkEntityData();
            entityData.centerGrid = input.centerGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = relEntity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = skill;
            entityData.skillId = skill.skillId;
            entityData.skillLev = skill.skillLev;
            entityData.transInfo = input.transInfo;
            entityData.attr = EntityData.CreateAtkEntityAttr();
            entityData.targetPos = new VInt3(posX, posY, posZ);
            entityData.fixTargetScale = fixTargetScale;
            entityData.fixTargetEffectScale = fixTargetEffectScale;

            BattleFlyAtkEntity atkEntity = new BattleFlyAtkEntity(entityData);
            atkEntity.nodeParam = param;
            // 飞行速度由配表决定
            int moveSpeed = ConfigUtils.GetParamInt(param, "moveSpeed");
            atkEntity.InitAttr("base_move_speed", moveSpeed);
            atkEntity.InitAttr("add_move_speed", 0);
            atkEntity.Create();
            battleEntityProxy.AddAtkEntity(entityData.id, atkEntity);
        }

        /// <summary>
        /// Aims at the target's current position and records its id. The arc flips left and right
        /// on each call, and bulletFixSpeed adds a flat amount to moveSpeed.
        /// </summary>
        private void Attack(BattleBaseEntity targetEntity)
        {
            BTreeInput input = GetInput();
            int groupIndex = relEntity.entityData.groupIndex;
            var entityData = new FlyAtkEntityData();
            entityData.centerGrid = input.centerGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = relEntity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = skill;
            entityData.skillId = skill.skillId;
            entityData.skillLev = skill.skillLev;
            entityData.transInfo = input.transInfo;
            entityData.attr = EntityData.CreateAtkEntityAttr();
            entityData.targetPos = targetEntity.GetPos();
            entityData.targetId = targetEntity.entityData.id;

            arcFlyMode = arcFlyMode == FlyMode.LeftArc ? FlyMode.RightArc : FlyMode.LeftArc;
            // For 40303 the flip is overridden with RightArc whenever BattleHelper.Random(1, 2)
            // returns 1.
            if (skill.skillId == 40303 && BattleHelper.Random(1, 2) == 1)
            {
                arcFlyMode = FlyMode.RightArc;
            }
            BattleFlyAtkEntity atkEntity = new BattleFlyAtkEntity(entityData);
            atkEntity.nodeParam = param;
            ConfigUtils.SetParamInt(atkEntity.nodeParam, "randFlyMode", (int)arcFlyMode);

            int moveSpeed = GetInt("moveSpeed");
            int bulletFixSpeed = skill.GetSkillParamsInt("bulletFixSpeed");
            if (bulletFixSpeed != 0)
            {
                moveSpeed += bulletFixSpeed;
            }
            atkEntity.InitAttr("base_move_speed", moveSpeed);
            atkEntity.InitAttr("add_move_speed", 0);
            atkEntity.Create();
            battleEntityProxy.AddAtkEntity(entityData.id, atkEntity);
        }
        #endregion
    }
}
