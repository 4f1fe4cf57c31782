/*
 * Runs an instant, multi-stage area attack that stays at a ground point, follows an entity, or
 * locks onto fixed targets, and hits whatever the skill's damage range selects on a schedule.
 * Create reads the attack mode (listed step times, a fixed interval, or an interval in which each
 * entity is hit once), applies skill parameter overrides and builds an empty bound object. Each
 * UpdateLogic tick checks the skill and caster, shows the target-point effect after its delay,
 * handles following, calls Attack, and then applies the lifetime limits. Attack grows
 * attackWaitTime, gates on the mode, selects targets, thins them by adsorption and reports hits;
 * SetRemove fires the end event and removes the entity from the proxy.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 瞬发多段攻击实体
    /// </summary>
    public class BattlePromptMultistepAtkEntity : BattleBaseAtkEntity
    {
        // 攻击等待时间
        private int attackWaitTime = 0;

        // 目标点表现持续时间
        private int showTime = 0;

        // 目标点表现延迟时间
        private int targetDelayTime = 0;

        // 表现目标点
        private bool isShowTarget = false;
        //是否退出跟随实体
        private bool isEndFollowAtkEntity = false;
        /// <summary>
        /// Countdown length in ms used by OnReset. Create sets it to 0 when the followed entity
        /// starts hidden, so OnReset then leaves following untouched, because UpdateLogic's
        /// countdown block only runs while the timer is nonzero.
        /// </summary>
        private int endFollowTime = 100;
        /// <summary>
        /// While this is nonzero, UpdateLogic clears followEntity each tick and counts the timer
        /// down to 0.
        /// </summary>
        private int endFollowAtkEntityTime = 0;

        /// <summary>
        /// 攻击模式
        /// </summary>
        private enum attackMode
        {
            /// <summary>
            /// 攻击类型:依次
            /// 按参数表中"攻击时间"的各个时间点依次攻击,直到全部时间点攻击完毕
            /// </summary>
            step = 0,

            /// <summary>
            /// 攻击类型:间隔
            /// 每隔攻击间隔时间攻击一次,直到持续时间结束
            /// </summary>
            interval = 1,

            /// <summary>
            /// 攻击类型:独立判断(每个实体独立)
            /// 与间隔相同,区别是同一实体只会被攻击一次
            /// </summary>
            single = 2,
        }

        //是否依次攻击
        private bool isStep;
        //是否间隔攻击
        private bool isInterval;
        //是否单次攻击
        private bool isSingle;

        //依次攻击索引
        private int stepIndex;
        //依次攻击次数
        private int stepNum;

        //攻击间隔时间
        private int attackInterval;
        //依次攻击时间点
        private List<int> atkStep;

        //是否随目标移动
        private bool isFollowAtkEntity;
        //是否移动
        private bool isConstant;
        // 固定在目标上
        private bool fixTarget;
        // 吸附千分比
        private int adsorbProb;
        // 吸附上限
        private int adsorbCountMax;
        // 攻击上限
        private int atkNumMax;
        // 最终持续时间
        private int maxLastingTime;

        /// <summary>
        /// Caster fetched in Create; it is the origin of the target search and has all its effects
        /// hidden when the attack cap is reached.
        /// </summary>
        private BattleBaseEntity relEntity;

        //当前数据
        private PromptMultistepAtkEntityData currentEntityData;

        // 攻击过的实体Id
        private HashSet<int> dicAttackEntityId = new HashSet<int>();
        
        public SkillRelTransParam inputParams;

        /// <param name="entityData">实体数据</param>
        public BattlePromptMultistepAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            // This is an explicit cast, so entity data of another type throws InvalidCastException
            // here.
            currentEntityData = (PromptMultistepAtkEntityData)entityData;
        }

        protected override void __delete()
        {
            if (GetInt("targetPos_showTime") > 0)
            {
                CustomUnityUtils.SetLocalScaleSingle(tposeTransform, 1);
            }
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        /// <summary>
        /// Starts the follow-exit countdown, during which UpdateLogic keeps followEntity cleared.
        /// </summary>
        public void OnReset() {
            isEndFollowAtkEntity = true;
            endFollowAtkEntityTime = endFollowTime;
        }

        public override void Create()
        {
            //攻击模式
            attackMode attackMode = (attackMode)GetInt(BattleDefine.SKILL_PARAM_KEY.attackMode);

            //是否依次攻击
            isStep = attackMode == attackMode.step;
            //是否间隔攻击
            isInterval = attackMode == attackMode.interval;
            //是否单次攻击
            isSingle = attackMode == attackMode.single;

            // In step mode atkStep holds hit times in ms since creation, taken in order, and
            // stepNum fixes how many there are.
            if (isStep)
            {
                //攻击时间
                atkStep = GetIntArray(BattleDefine.SKILL_PARAM_KEY.atkStep);
                stepIndex = 0;
                stepNum = atkStep.Count;
            }
            else if (isInterval)
            {
                //攻击间隔时间
                attackInterval = GetInt(BattleDefine.SKILL_PARAM_KEY.attackInterval);
                //总攻击时间
                lastingTime = GetInt(BattleDefine.SKILL_PARAM_KEY.lastingTime);
                //第一次攻击不要马上进行攻击
                attackWaitTime = attackInterval;
            }
            else if (isSingle)
            {
                //攻击间隔时间
                attackInterval = GetInt(BattleDefine.SKILL_PARAM_KEY.attackInterval);
                //总攻击时间
                lastingTime = GetInt(BattleDefine.SKILL_PARAM_KEY.lastingTime);

                //允许马上攻击
                attackWaitTime = 0;
                // Single mode starts the counter at 0, so Attack waits a full attackInterval
                // before the first hit. Interval mode starts it at one interval, so its first
                // Attack call already meets the threshold.
                dicAttackEntityId.Clear();
            }


            var skill = entityData.skill;

            //是否参数化改变
            if (GetBool("isChangeByParam"))
            {
                //改变攻击次数
                var atkNum = skill.GetSkillParamsInt("atkNum", 0);
                // atkNum re-spreads the step times evenly over the old last time, with atkNum
                // extra steps; for example, [0,300,600] with atkNum 1 becomes 0, 150, 300, 450.
                // Only step mode has an atkStep list.
                if (atkNum != 0)
                {
                    if (atkStep != null)
                    {
                        var atkNum1 = atkStep.Count;
                        atkNum1 += atkNum;
                        var interval = IntMath.Divide(atkStep[atkStep.Count - 1], atkNum1);
                        atkStep.Clear();
                        for (int i = 1; i <= atkNum1; i++)
                        {
                            atkStep.Add((i - 1) * interval);
                        }
                    }
                }
                //改变实体存活时间
                var entityLife = skill.GetSkillParamsInt(BattleDefine.SKILL_PARAM_KEY.lastingTime);
                // The lifetime bonus is added only when a nonzero base lastingTime exists; for
                // example, 3000 plus 500 gives 3500.
                if (lastingTime != 0)
                {
                    if (entityLife != 0)
                    {
                        lastingTime += entityLife;
                    }
                }
                //改变攻击间隔时间
                if (attackInterval != 0)
                {
                    // The interval change is also additive; for example, 500 with 100 gives 600.
                    var attackIntervalTime = skill.GetSkillParamsInt(BattleDefine.SKILL_PARAM_KEY.attackIntervalTime);
                    if (attackIntervalTime != 0)
                    {
                        attackInterval += attackIntervalTime;
                    }
                }
            }

            relEntity = battleEntityProxy.GetEntity(entityData.relId);

            var initX = entityData.transInfo.posX;
            var initY = entityData.transInfo.posY;
            var initZ = entityData.transInfo.posZ;
            // beginPos stores the creation point, and both following and range stretching measure
            // from it.
            beginPos = VInt3.Pop(initX, initY, initZ);
            // A 类型 value of 攻击跟随 makes the attack follow an entity, while 攻击目标固定 makes it use
            // fixTargets.
            isFollowAtkEntity = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击跟随";

            // 跟随范围
            isFollowAtkRange = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "攻击范围") == "攻击跟随";

            fixTarget = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击目标固定";
            
            // Adsorption keeps each candidate with a per-mille roll, up to a pick limit, and
            // applies only when both values are nonzero. 攻击上限 caps the total hits across ticks,
            // and 0 means no cap.
            adsorbProb = ConfigUtils.GetParamInt(skill.GetBaseConfig().extra_param, "吸附千分比概率", 0);
            adsorbCountMax = ConfigUtils.GetParamInt(skill.GetBaseConfig().extra_param, "吸附上限", 0);
            atkNumMax = ConfigUtils.GetParamInt(skill.GetBaseConfig().extra_param, "攻击上限", 0);

            // 跟随实体
            if (isFollowAtkEntity)
            {
                // The follow target comes from the skill; when there is none, the entity stays at
                // its creation point.
                followEntity = entityData.skill.GetFollowEntity();
                if (followEntity != null)
                {
                    SetFollowEntity(followEntity);
                    if (followEntity.isStartHide)
                    {
                        endFollowTime = 0;
                    }
                }
            }

            //是否固定
            isConstant = false;

            isInterval = attackMode == attackMode.interval;

            // The object must exist before InitPos places it.
            CreateObject();

            InitPos(initX, initY, initZ);

            //铁拳制裁
            if (skill.skillId == 35705)
            {
                // For this skill, facing comes from transInfo's direction, measured from the
                // origin.
                InitRotate(VInt3.Pop(0, 0, 0), VInt3.Pop(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ));
            }

            showTime = GetInt(BattleDefine.SKILL_PARAM_KEY.targetPos_showTime, 0);
            targetDelayTime = GetInt(BattleDefine.SKILL_PARAM_KEY.targetPos_delayTime, 0);

            //计算当前攻击实体持续时间
            if (isStep)
            {
                var lt = atkStep[atkStep.Count - 1];
                // Step mode lasts until the later of the last step time and the end of the target
                // effect. For example, steps ending at 600, with targetPos_lastTime 400 and delay
                // 300, give 700, which UpdateLogic compares against the elapsed attackWaitTime.
                maxLastingTime = Math.Max(lt, GetInt(BattleDefine.SKILL_PARAM_KEY.targetPos_lastTime, 0) + targetDelayTime);
            }
        }

        private void CreateObject()
        {
            // 为了功能需要新增一个父因为释放活动不会跟随角色，更多是跟着地面，所以只能靠父级处理位置
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);

            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("瞬发多段攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }

        }

        private void ShowTargetPosEffect() {
            int effectId = GetInt(BattleDefine.SKILL_PARAM_KEY.targetPos_effectId, 0);

            // The override applies only when a configured effect exists, so a skill's
            // targetPosEffectId alone cannot add an effect.
            if (GetBool("isChangeByParam") && effectId != 0)
            {
                var tempEffectId = entityData.skill.GetSkillParamsInt("targetPosEffectId", 0);
                if (tempEffectId != 0)
                {
                    effectId = tempEffectId;
                }
            }

            if (effectId == 0)
            {
                return;
            }
            int groupIndex = entityData.groupIndex;
            bool isTop = GetBool(BattleDefine.SKILL_PARAM_KEY.isTop, false);
            int hostingLayer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;


            string effectPath = UtilsPath.GetSkillEffect(effectId);
            Transform effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);

            VInt3 posFrame = GetFrameTargetPos();

            SimpleEffect effect = new SimpleEffect(groupIndex);
            effect.SetIsTop(isTop);
            effect.SetIsBottom(GetBool(BattleDefine.SKILL_PARAM_KEY.isBottom, false));
            effect.SetEffectPath(effectPath, effectId);
            effect.SetLayer(hostingLayer);
            // Lifetime is converted from ms to seconds, with no wait before playing.
            effect.SetTime(GetInt("targetPos_lastTime") * 0.001f, 0);
            VInt3 vInt3 = GetVInt3(BattleDefine.SKILL_PARAM_KEY.targetPos_offsetPos);
            // Offsets are in thousandths and, unlike the flying entity's version, z is not negated
            // in flipped battles.
            effect.SetPos((posFrame.x + vInt3.x) * 0.001f, (posFrame.y + vInt3.y) * 0.001f, (posFrame.z + vInt3.z) * 0.001f);


            if (GetBool("isChangeByParam"))
            {
                float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
                if (effectScale != 0)
                {
                    float a = effectScale + 1;
                    effect.SetScale(a, a, a);
                }
            }

            if (GetBool("isRotate"))
            {
                int dirX = entityData.transInfo.dirX;
                int dirZ = entityData.transInfo.dirZ;
                // A zero direction is skipped, since LookRotation needs a nonzero vector;
                // otherwise only the yaw is applied to the effect.
                if (dirX != 0 || dirZ != 0)
                {
                    var euleAngl = Quaternion.LookRotation(new Vector3(dirX, 0, dirZ));
                    effect.SetRotate(null, euleAngl.eulerAngles.y, null);
                }
            }
            effect.BindParent(effectNode);
            effect.Play();
            if (showTime > 0)
            {
                // The scale-in animation length comes from targetPos_showTime, so 300 gives 0.3 s.
                effect.PlayScaleShowAnim(showTime * 0.001f);
            }
            // 设置托管,延迟到指定时间后销毁
            EffectManager.Instance.AddHostingEffect(effect);
        }

        public override void UpdateLogic(int delta)
        {
            //如果已被删除，直接返回
            if (isRemove)
            {
                return;
            }
            //如果技能和相关实体已被删除，直接返回
            if (entityData.skill == null || battleEntityProxy.GetEntity(entityData.relId) == null)
            {
                SetRemove(true);
                return;
            }
            // The delay counts down every tick, and the effect shows on the first tick it goes
            // below zero; a delay of 0 therefore shows on the first tick with a positive delta.
            targetDelayTime -= delta;
            if (!isShowTarget && targetDelayTime < 0)
            {
                ShowTargetPosEffect();
                isShowTarget = true;
            }
            //跟随实体
            if (followEntity != null)
            {
                UpdateRangeByFollowEntity(beginPos);
            }

            // followEntity stays cleared for the whole countdown, not just its first tick.
            if (endFollowAtkEntityTime != 0) {
                followEntity = null;
                endFollowAtkEntityTime -= delta;
                if (endFollowAtkEntityTime <= 0) {
                    endFollowAtkEntityTime = 0;
                }
            }

            //进行攻击
            Attack(delta);

            //多段脉冲或独立判断需要计算持续时间
            if (isInterval || isSingle)
            {
                // Attack runs before this check, so the tick that uses up lastingTime still
                // attacks; for example, 1000 with 100 ms ticks ends on the tenth tick, after its
                // hit.
                lastingTime -= delta;
                if (lastingTime <= 0)
                {
                    SetRemove(true);
                    return;
                }
            }

            if (maxLastingTime != 0)
            {
                // attackWaitTime only grows in step mode, so here it is elapsed time;
                // maxLastingTime is 0 in the other modes, which skips this check.
                if (attackWaitTime >= maxLastingTime)
                {
                    SetRemove(true);
                }
            }
        }

        private void Attack(int delta)
        {
            // Fixed-target mode snaps the position each tick to the first living entry of
            // fixTargets; when none is alive it flags removal.
            if (fixTarget)
            {
                bool isHaveTarget = false;
                foreach (int targetId in currentEntityData.fixTargets)
                {
                    BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetId);
                    if (targetEntity != null && !targetEntity.IsState(BattleDefine.EntityState.die))
                    {
                        isHaveTarget = true;
                        VInt3 targetPos = targetEntity.GetPos();
                        InitPos(targetPos.x, targetPos.y, targetPos.z);
                        break;
                    }
                }
                if (!isHaveTarget)
                {
                    SetRemove(true);
                }
            }

            // The counter grows before the mode checks, so a hit lands on the tick where the
            // accumulated time reaches the threshold.
            attackWaitTime += delta;

            if (isStep)
            {
                // Once every step time is used there are no more hits, and removal waits for
                // maxLastingTime.
                if (stepIndex >= stepNum)
                {
                    return;
                }
                var nextStep = atkStep[stepIndex];
                if (attackWaitTime < nextStep)
                {
                    return;
                }
                // Step mode never subtracts, so atkStep values are absolute times; for example,
                // [0,300] hits on the first tick and again once 300 ms have passed.
                stepIndex++;
            }
            else if (isInterval)
            {
                if (attackWaitTime < attackInterval)
                {
                    return;
                }
                // Subtracting the interval keeps any overshoot; for example, interval 300 reaching
                // 350 leaves 50 toward the next hit.
                attackWaitTime -= attackInterval;
            }
            else if (isSingle)
            {
                if (attackWaitTime < attackInterval)
                {
                    return;
                }
                attackWaitTime -= attackInterval;
            }

            var transInfo = entityData.transInfo;
            var skill = entityData.skill;

            //根据攻击类型获取能攻击的对象,过滤数据保持至skill,击中对象须判断
            // 攻击范围
            var dmgRange = skill.GetDmgRange();

            //查找目标
            List<int> list = null;
            //通过指定目标查找
            if (fixTarget)
            {
                // Fixed mode hits the whole fixTargets list without a range search.
                list = currentEntityData.fixTargets;
            }
            //通过参数查找
            else
            {
                //如果根据角色位置找目标
                if (isFollowAtkRange)
                {
                    // For box ranges the range is rebuilt with its height set to twice the
                    // distance from beginPos to the current transInfo position; offsets of 300 and
                    // 400 give 500 and a height of 1000. Only type, width and height are carried
                    // over.
                    if (dmgRange.type == Game.BussinessData.RangeDefine.RangeType.aabb || dmgRange.type == Game.BussinessData.RangeDefine.RangeType.obb)
                    {
                        int xx = entityData.transInfo.posX - beginPos.x;
                        int zz = entityData.transInfo.posZ - beginPos.z;
                        dmgRange = new Game.BussinessData.RangeInfo
                        {
                            type = dmgRange.type,
                            width = dmgRange.width,
                            height = IntMath.Sqrt(xx * xx + zz * zz) * 2
                        };
                    }
                }

                // The search is capped by the skill's attack count, uses the keep priority, and
                // fills list in place.
                int atkNum = entityData.skill.GetAtkNum();
                int priorityType = (int)BattleDefine.TargetPriorityType.keep;
                list = new List<int>();
                GeometrySkillSelector.SkillFindEntity(relEntity, dmgRange, skill, transInfo, list, atkNum, (BattleDefine.TargetPriorityType)priorityType);
            }


            int skillId = skill.skillId;
            
            BattleHitParam battleHitParam = new BattleHitParam
            {
                skillId = skillId,
                skillLev = skill.skillLev,
                mainTransInfo = transInfo,
                groupIndex = entityData.groupIndex,
            };

            if (list == null || list.Count == 0)
            {
                return;
            }
            //攻击总回调
            battleEventCtrl.OnAtkAllBefore(entityData.relId, skillId, list.Count);

            // newList is the same list unless adsorption applies, and OnAtkAllBefore above
            // received the count before thinning.
            var newList = list;
            //吸附判断
            if(adsorbProb != 0 && adsorbCountMax != 0)
            {
                newList = new List<int>();
                int count = 0;
                foreach (int entityId in list)
                {
                    // Each candidate rolls independently with ProbPerMilValue against adsorbProb,
                    // and the loop stops once adsorbCountMax have been kept.
                    if (BattleHelper.ProbPerMilValue(adsorbProb))
                    {
                        newList.Add(entityId);
                        count++;
                        if (count >= adsorbCountMax)
                            break;
                    }
                }
            }
            
            foreach (int entityId in newList)
            {
                bool canAttack = true;
                // Single mode hits each entity at most once over the whole lifetime, tracked in
                // dicAttackEntityId.
                if (isSingle)
                {//独立判断同一实体不受脉冲CD限制
                    if (!dicAttackEntityId.Contains(entityId))
                    {
                        dicAttackEntityId.Add(entityId);
                    }
                    else
                    {
                        canAttack = false;
                    }
                }
                if (canAttack)
                {
                    battleHitResultCtrl.HitResult(entityData.relId, entityId, BattleDefine.HitType.skill, battleHitParam);
                    //发送攻击触发特效
                    int effectId = GetInt(BattleDefine.SKILL_PARAM_KEY.effectId);
                    int effectLastTime = GetInt(BattleDefine.SKILL_PARAM_KEY.effectLastTime);
                    var entity = battleEntityProxy.GetEntity(entityId);
                    if(effectId == 301414 && FindEntityUtils.IsBoss(entity) )
                    {
                        effectId = 75510;
                        effectLastTime = 800;
                    }

                    // The skill's hitEffectId override comes after the boss swap above, so it wins
                    // over that swap.
                    if (GetBool("isChangeByParam"))
                    {
                        var hitEffectId = skill.GetSkillParamsInt("hitEffectId", 0);
                        if (hitEffectId != 0)
                        {
                            effectId = hitEffectId;
                        }
                    }

                    battleEffectCtrl.PlayHitEffect(entityData.relId, entityId, effectId, GetInt(BattleDefine.SKILL_PARAM_KEY.boneType), GetBool(BattleDefine.SKILL_PARAM_KEY.isBreakBone, false), effectLastTime, GetInt(BattleDefine.SKILL_PARAM_KEY.hitAudioId, 0));

                    // The cap counts hits across all ticks. Reaching 0 removes the entity, hides
                    // the caster's effects and skips the remaining targets of this pass.
                    if (atkNumMax != 0)
                    {
                        atkNumMax--;
                        if (atkNumMax <= 0)
                        {
                            SetRemove(true);
                            relEntity.HideAllEffect();
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removal here fires OnAtkEntityEnd with the current position and drops the entity from
        /// battleEntityProxy at once; repeated calls with the same flag do nothing.
        /// </summary>
        public override void SetRemove(bool flag, bool force = false)
        {
            if (isRemove == flag)
            {
                return;
            }
            isRemove = flag;
            if (isRemove)
            {
                //触发实体销毁事件-监听需要移除所有关联了该实体的脉冲状态事件
                battleEventCtrl.OnAtkEntityEnd(this, entityData.relId, entityData.skillId, GetPos());
                //从实体管理器中移除
                battleEntityProxy.RemoveAtkEntity(this, true);
            }
        }
    }
}
