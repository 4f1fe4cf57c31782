/*
 * Runs a fire-pillar skill object that sweeps back and forth across the battlefield along the lane
 * of the row holding the most monsters, attacking on a fixed timer while it moves. Create plans
 * the number of sweeps and the first lane, then starts the first move. Each completed move calls
 * OnMoveComplete, which recomputes the lane, reverses direction and starts the next sweep until
 * the planned count is reached. UpdateLogic advances the move and fires Attack whenever the
 * elapsed-time accumulator passes the current interval. The chosen grid is cached in the skill
 * params under "BigFireGrid", so a non-attacking instance of the same skill can follow the lane of
 * the attacking one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Bussiness
{
    // 大火柱技能实体
    public class BattleBigFirePillarAtkEntity : BattleBaseAtkEntity
    {
        public BattleBigFirePillarAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            // The cast yields null when entityData is not a BigFirePillarAtkEntityData; Attack
            // later reads isCrit from this field.
            currentEntityData = entityData as BigFirePillarAtkEntityData;
        }

        private BigFirePillarAtkEntityData currentEntityData;
        /// <summary>
        /// Looked up once in Create; IsCancel only tests it for null and does not re-check
        /// liveness.
        /// </summary>
        private BattleBaseEntity relEntity; // 当前释放这个兵种的兵种实体
        
        /// <summary>
        /// Counts every Attack tick, including ticks that find no targets, and is passed to
        /// OnAtkAllBefore.
        /// </summary>
        private int fireBoomCount = 0; // 大火柱波次
        private bool isNotAttack = false; // 是否不攻击
        private int attackInterval = 0; // 每次攻击间隔
        private int attackCount = 0; //攻击次数
        /// <summary>
        /// Interval used only for the final sweep; see the wave split in Create.
        /// </summary>
        private int lastAtkInterval = 0; // 最后一波攻击间距
        private int stepMax = 0; // 总步数
        private bool isLeft = true; // 往左走
        private int curStep = 1; // 当前走到的步数
        private int detalX = 0; // 偏移攻击源
        private int extraDetalX = 0; // 往回走时额外附加的距离
        private int audioId = 0;

        protected override void __delete()
        {
            // The fly effect exists only when flyEffectId was nonzero, so it may be null here.
            if (bulletEffect != null)
            {
                bulletEffect.DeleteMe();
                bulletEffect = null;
            }

            base.__delete();
        }

        public override void Create()
        {
            this.relEntity = battleEntityProxy.GetEntity(entityData.relId);
            this.fireBoomCount = 0;
            this.isNotAttack = GetBool("isNotAttack");
            // Fixed interval in the same time unit as the delta given to UpdateLogic.
            this.attackInterval = 133;
            this.attackCount = 0;
            var realBoomCount = entityData.skill.GetSkillParamsInt("realBoomCount", 15);

            // Each sweep covers up to 15 booms, so the sweep count is the ceiling of realBoomCount
            // / 15. Example: 40 gives 2 full sweeps with remainder 10, so 3 sweeps and, because 10
            // is within 1..10, the last sweep uses interval 199. Example: 27 gives 2 sweeps with
            // remainder 12, and the last sweep keeps 133.
            int waveCount = IntMath.DivideFloor(realBoomCount, 15);
            int realRemainder = realBoomCount - waveCount * 15;
            if (realRemainder > 0)
            {
                waveCount += 1;
            }

            if (realRemainder > 0 && realRemainder <= 10)
            {
                lastAtkInterval = 199;
            }
            else
            {
                lastAtkInterval = attackInterval;
            }

            // The move started at the end of Create counts as step 1.
            stepMax = waveCount; // 总步数
            curStep = 1; // 当前走到的步数

            int? gridIndex = null;
            if (isNotAttack)
            {
                // 如果是不攻击，则继承第一段的格子
                var lastGrid = entityData.skill.GetSkillParamsInt("BigFireGrid", 0);
                // A cached grid of 0 means no lane has been recorded, so the entity removes itself
                // below.
                if (lastGrid != 0)
                {
                    gridIndex = lastGrid;
                }
            }
            else
            {
                // 获得英雄所在的行数和列数
                var rowMonsterCountList = battleLevelProxy.GetRowMonsterCountList(entityData.groupIndex);
                if (rowMonsterCountList.Count > 0)
                {
                    // The row with the highest monster count comes first; OrderByDescending is
                    // stable, so on ties the row listed first by the level proxy wins.
                    rowMonsterCountList = rowMonsterCountList.OrderByDescending(a => a.count).ToList();
                    var idx = 1;
                    int col = 1;
                    int row = rowMonsterCountList[idx - 1].row;

                    // 如果当前兵种数量最多的兵种行大于策略兵, 则取策略兵行数
                    if (battleProxy.IsCooperate())
                    {
                        // The lane is clamped to row 19 in cooperative battles and to row 13
                        // otherwise.
                        if (row >= 19)
                        {
                            row = 19;
                        }
                    }
                    else
                    {
                        if (row >= 13)
                        {
                            row = 13;
                        }
                    }

                    gridIndex = battleLevelProxy.ColRowToGrid(col, row);

                    // 缓存
                    entityData.skill.SetSkillParamsInt("BigFireGrid", gridIndex.Value);
                }
            }

            // With no monsters and no cached grid there is no lane. SetRemove only sets the flag,
            // so the next UpdateLogic removes the entity through IsCancel.
            if (gridIndex == null)
            {
                SetRemove(true);
                return;
            }

            CreateObject();

            //  初始化参数
            isLeft = true;
            detalX = GetInt("detalX", 0);
            extraDetalX = GetInt("extraDetalX", 0);
            audioId = GetInt("audioId", 0);

            if (audioId != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, audioId))
            {
                CSSoundManager.Instance.PlaySkill(audioId);
            }

            // Only the z of the grid position is used, so the row picks the lane depth while x
            // always starts from the left scene border.
            var targetNormalPos = battleLevelProxy.GetGridPos(gridIndex.Value);
            var posY = BattleDefine.offsetY;
            var fromPosX = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left);
            // The first sweep runs from the border to border + detalX at a fixed height.
            targetPos.Set(fromPosX + detalX, posY, targetNormalPos.z);
            InitPos(fromPosX, posY, targetNormalPos.z);
            MoveToLockY(targetPos, OnMoveComplete);
        }

        protected void CreateObject()
        {
            gameObject = null;
            var isCreateObject = false;
            if (gameObject == null)
            {
                BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
                isCreateObject = true;
            }

            var flyEffectId = GetInt("flyEffectId", 0);

            if (isCreateObject && flyEffectId != 0)
            {
                var layer = KvData.Layer.customLayer3;
                var effectPath = UtilsPath.GetSkillEffect(flyEffectId);
                var isTop = GetBool("isTop");
                var isBottom = GetBool("isBottom");
                tposeTransform.SetRotation(0, 0, 0);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetEffectPath(effectPath, flyEffectId);
                bulletEffect.SetLayer(layer);
                bulletEffect.BindParent(tposeTransform);
                bulletEffect.Play();
            }

            if (Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = $"大火柱攻击实体:[释放ID:{entityData.relId}][id:{entityData.id}]";
            }
        }

        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            // After the last planned sweep completes, the entity is removed instead of starting
            // another move.
            if (curStep >= stepMax)
            {
                SetRemove(true);
                return;
            }

            curStep += 1;

            // The switch happens as the final sweep begins. Example with stepMax 3: after the
            // first sweep curStep becomes 2; after the second it becomes 3 and the interval
            // changes; after the third, 3 >= 3 ends the skill.
            if (curStep == stepMax)
            {
                attackInterval = lastAtkInterval;
            }

            var pos = GetPos();

            int? gridIndex = null;
            if (isNotAttack)
            {
                var lastGrid = entityData.skill.GetSkillParamsInt("BigFireGrid", 0);
                if (lastGrid != 0)
                {
                    gridIndex = lastGrid;
                }
            }
            else
            {
                // 获得英雄所在的行数和列数
                var rowMonsterCountList = battleLevelProxy.GetRowMonsterCountList(entityData.groupIndex);
                if (rowMonsterCountList.Count > 0)
                {
                    rowMonsterCountList = rowMonsterCountList.OrderByDescending(a => a.count).ToList();

                    // Col only changes which grid position is looked up; only its z is used
                    // further down.
                    var col = 1; // 第一步长在英雄格子上
                    if (isLeft)
                    {
                        col = battleLevelProxy.GetMaxCol();
                    }

                    var idx = 1;
                    int row = rowMonsterCountList[idx - 1].row;

                    // 如果当前兵种数量最多的兵种行大于策略兵, 则取策略兵行数
                    if (battleProxy.IsCooperate())
                    {
                        if (row >= 19)
                        {
                            row = 19;
                        }
                    }
                    else
                    {
                        if (row >= 13)
                        {
                            row = 13;
                        }
                    }

                    gridIndex = battleLevelProxy.ColRowToGrid(col, row);

                    // 缓存
                    entityData.skill.SetSkillParamsInt("BigFireGrid", gridIndex.Value);
                }
            }

            // The cached lane is dropped as well, so a follower instance that reads it later finds
            // nothing.
            if (gridIndex == null)
            {
                SetRemove(true);
                entityData.skill.skillParams.Remove("BigFireGrid");
                return;
            }

            var targetNormalPos = battleLevelProxy.GetGridPos(gridIndex.Value);

            if (isLeft)
            {
                isLeft = false;

                // Each reversal starts extraDetalX back from where the sweep ended and runs detalX
                // in the new direction. Example: pos.x 5000, extraDetalX 200, detalX 10000 gives a
                // start at 4800 and a target at -5200.
                var posX = pos.x - extraDetalX;
                targetPos.Set(posX - detalX, pos.y, targetNormalPos.z);
                // bulletEffect is created only when flyEffectId is nonzero, so it is scaled here
                // only when it exists.
                bulletEffect?.SetScale(-1, 1, 1);
                InitPos(posX, pos.y, targetNormalPos.z);
                MoveToLockY(targetPos, OnMoveComplete);
            }
            else
            {
                isLeft = true;

                // The mirror case of the branch above; the effect's x scale is reset to 1 so it
                // faces the new direction.
                var posX = pos.x + extraDetalX;
                targetPos.Set(posX + detalX, pos.y, targetNormalPos.z);
                InitPos(posX, pos.y, targetNormalPos.z);
                MoveToLockY(targetPos, OnMoveComplete);
                bulletEffect?.SetScale(1, 1, 1);
            }

            // The skill sound replays at the start of every sweep, as it does in Create.
            if (audioId != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, audioId))
            {
                CSSoundManager.Instance.PlaySkill(audioId);
            }
        }

        public override void UpdateLogic(int delta)
        {
            if (IsCancel())
            {
                // Removal is done here, not in SetRemove, so a flagged entity is cleared on its
                // next logic tick.
                battleEntityProxy.RemoveAtkEntity(this);
                return;
            }

            UpdateMoveLogic(delta);
            // Followers move with the attacking instance but never deal damage.
            if (this.isNotAttack == false)
            {
                attackCount += delta;
                if (this.attackCount >= this.attackInterval)
                {
                    // Subtracting keeps the overshoot. Example: with interval 133 and delta 66,
                    // the third tick reaches 198, attacks once and keeps 65. At most one attack
                    // fires per tick, however large the delta.
                    attackCount -= attackInterval;
                    Attack();
                }
            }
        }

        public override void SetRemove(bool flag, bool force = false)
        {
            // Both arguments are ignored; any call marks the entity for removal.
            isRemove = true;
        }

        private bool IsCancel()
        {
            if (isRemove)
            {
                return true;
            }

            // 如果是我方释放者死亡, 则取消.
            if (relEntity == null)
            {
                return true;
            }
            return false;
        }

        private void Attack()
        {
            var skill = entityData.skill;
            // 生成技能释放位置
            var pos = GetPos();
            var skillInfo = new SkillRelTransInfo();
            skillInfo.posX = pos.x;
            skillInfo.posY = pos.y;
            skillInfo.posZ = pos.z;
            // 随机攻击目标
            var atkCount = skill.GetAtkNum();

            var targetPriority = BattleDefine.TargetPriorityType.keep;

            var damageRange = entityData.skill.GetDmgRange();

            // Targets are picked around the pillar's current position using the skill's damage
            // range, up to the skill's attack count.
            var targetEntityList = GeometrySkillSelector.SkillFindEntity(this, damageRange, skill, skillInfo,
                targetNum: atkCount, targetPriorityType: targetPriority);

            #region 攻速增幅

            var atkSpeedPercent = 0;
            var maxStep = 0;
            BattleBaseEntity speedEntity = null;
            var heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(entityData.groupIndex, heroList);
            foreach (var hero in heroList)
            {
                // Among heroes with baseId 40007, the one with the strictly highest step is
                // chosen. Since maxStep starts at 0, a hero with step 0 never qualifies, and on
                // equal steps the first one found is kept.
                if (maxStep < hero.entityData.step && hero.entityData.baseId == 40007)
                {
                    speedEntity = hero;
                    maxStep = hero.entityData.step;
                }
            }

            // 没有对应英雄时取释放者
            if (speedEntity == null)
            {
                speedEntity = relEntity;
            }

            if (speedEntity != null)
            {
                long totalSpeed = speedEntity.GetTotalAttr(BattleDefine.Attr.atk_speed, 0, 40700);
                long baseSpeed = speedEntity.GetBaseAttr(BattleDefine.Attr.atk_speed);
                // The bonus is the percentage of attack speed above base. Example: total 1500 and
                // base 1000 give (500 * 100) / 1000 = 50.
                atkSpeedPercent = (int)IntMath.Divide((totalSpeed - baseSpeed) * 100L, baseSpeed);
            }

            #endregion

            #region 攻速增加火柱概率

            var fox = 0;
            var spdAddList = entityData.skill.GetSkillParamsArrayInt("atkSpeedToFireProbArg");
            // The list is read as [p1, cap, base]. When the speed bonus is not positive or the
            // list is shorter than 3, fox stays 0 and the base value is not added.
            if (spdAddList != null && spdAddList.Count >= 3 && atkSpeedPercent > 0)
            {
                fox = spdAddList[2];
                int p1 = spdAddList[0];
                int p2 = spdAddList[1];
                fox += Math.Min(BattleHelper.CalPctValue(atkSpeedPercent, p1), p2);
            }

            #endregion

            fireBoomCount += 1;
            // 攻击所有角色的前置事件
            battleEventCtrl.OnAtkAllBefore(entityData.relId, skill.skillId, targetEntityList.Count, skillInfo, fox,
                fireBoomCount);

            // 没有目标, 不继续攻击
            if (targetEntityList.Count == 0)
            {
                // Both pooled lists are returned on this early exit as well as at the end.
                FindListIntPool.Release(targetEntityList);
                FindHeroEntityPool.Release(heroList);
                return;
            }
            
            var dmgAddList = entityData.skill.GetSkillParamsArrayInt("atkSpeedToDmg");
            var dmgFoxPct = 0; // 伤害增幅
            // The damage bonus is the speed-scaled value capped at the list's second entry, and
            // stays 0 when the speed bonus is not positive.
            if (dmgAddList != null && dmgAddList.Count >= 2 && atkSpeedPercent > 0)
            {
                int d1 = dmgAddList[0];
                int d2 = dmgAddList[1];

                dmgFoxPct = Math.Min(BattleHelper.CalPctValue(atkSpeedPercent, d1), d2);
            }
            var hitParam = new BattleHitParam()
            {
                skillId = skill.skillId,
                skillLev = entityData.skillLev,
                isCrit = currentEntityData.isCrit,
                groupIndex = entityData.groupIndex,
                skillExtraDmgPer = dmgFoxPct,
                isTopAttack = true
            };
            hitParam.SetEntity(this);
            foreach (var targetEntityId in targetEntityList)
            {
                // 攻击一个实体
                battleHitResultCtrl.HitResult(entityData.relId, targetEntityId, BattleDefine.HitType.skill, hitParam, entityData.id);
                battleEffectCtrl.PlayHitEffect(entityData.relId, targetEntityId, GetInt("hitEffectId", 0),
                    GetInt("hitBoneType", 0), GetBool("hitIsBreakBone"), GetInt("hitEffectLastTime", 0), GetInt("hitAudioId", 0));
            }

            FindListIntPool.Release(targetEntityList);
            FindHeroEntityPool.Release(heroList);
        }
    }
}
