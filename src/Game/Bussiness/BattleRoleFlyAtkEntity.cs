/*
 * Runs a projectile fired from the releasing entity toward a target entity or point. Create places
 * it at the releaser and picks the path. flyMode 1 and 2/3 follow a quadratic Bezier curve,
 * advanced by UpdateArcMoveLogic, whose control point is raised above the midpoint or pushed to
 * one side. Other modes move straight via MoveToLockY and UpdateMoveLogic. OnMoveComplete hides
 * the projectile, fires configured events and the landing effect, and starts attack waves unless
 * the shot has missed. Attack picks targets at the landing point at times listed in attackInterval
 * and applies hits once hit_preTime has passed. IsCancel, checked first each tick, latches a miss
 * when the releaser or target is gone and removes the entity once it is flagged or has landed
 * after a miss.
 */
using System.Collections.Generic;
using Game.Bussiness;

namespace Game.Bussiness
{
    public class BattleRoleFlyAtkEntity : BattleBaseAtkEntity
    {
        private enum FlyType
        {
            parabola = 1, //抛物线
        }
        //水花实体相关
        private int timeCount;

        /// <summary>
        /// Milliseconds accumulated across Attack calls and compared with hit_preTime; it is never
        /// reset.
        /// </summary>
        private int hitTime; //技能击中时间
        /// <summary>
        /// Time, counted from the start of attacking, at which the next wave may pick targets. It
        /// is set from attackInterval by SetAttackTime.
        /// </summary>
        private int attackTime;
        private int intervalIndex; //水花的时间下标
        private int targetGrid;
        private bool isMoved;
        private bool isAttacking;
        private int overRealTime;
        /// <summary>
        /// Bezier control point for arc modes; it is returned to the VInt3 pool on delete.
        /// </summary>
        private VInt3 centerPos;
        private VInt3 flyTargetPos;
        /// <summary>
        /// Arc progress in thousandths, from 0 at beginPos to 1000 at flyTargetPos.
        /// </summary>
        private int curRate;
        /// <summary>
        /// Latched true by IsCancel and never cleared. It stops attacks after landing and leads to
        /// removal.
        /// </summary>
        private bool isMiss;

        private int poolEffectId;
        private List<int> attackInterval;
        private int flyMode;
        private List<int> aryTarget;

        //技能配置中的实体数据
        private RoleFlyAtkEntityData currentEntityData = null;

        public BattleRoleFlyAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = entityData as RoleFlyAtkEntityData;
        }

        protected override void __delete()
        {
            // When pooling is on, centerPos is pushed back and nulled so it cannot be pushed
            // twice.
            if (BattleDefine.isUseVIntPool && centerPos != null)
            {
                VInt3.Push(centerPos);
                centerPos = null;
            }

            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            // Drops the config reference once cleanup is complete.
            currentEntityData = null;
        }

        public override void Create()
        {
            // 创建模型
            CreateObject();

            // 设置位置
            BattleBaseEntity releaseEntity = battleEntityProxy.GetEntity(this.entityData.relId);
            VInt3 startPos = releaseEntity.GetPos();
            VInt3 targetPos = currentEntityData.targetPos;

            //如果目标id不为空 但是目标为空了 说明怪消失了 这个时候就取消
            if (this.entityData.targetId != 0 && battleEntityProxy.GetEntity(this.entityData.targetId) == null)
            {
                isRemove = true;
                return;
            }

            InitPos(startPos.x, releaseEntity.posY, startPos.z);

            InitRotate(startPos, targetPos);

            // 添加飞行特效
            PlayFlyEffect();

            //获取飞行类型 1是抛物线 2是向左偏移的圆 3是向右偏移的圆
            flyMode = GetInt("flyMode");

            //飞行方式初始化 
            attackInterval = GetIntArray("attackInterval");

            //抛物线飞行
            if (flyMode == (int)FlyType.parabola)
            {
                // 抛物线飞行，计算过渡点
                this.beginPos = startPos;
                this.flyTargetPos = currentEntityData.targetPos;

                VInt3 dir = flyTargetPos - beginPos;
                int distance = dir.magnitude;
                dir.Normalize();

                var constInfo = battleConfigProxy.Get_SkillData_data_const(8);
                // Arc height is distance × 1000 divided by the first element of SkillData const 8
                // minus arcHeightFactor. For example, if that divisor is 12000, a 6000-unit flight
                // gives height 500 and a control point raised 1000 above the midpoint.
                int height = IntMath.Divide(distance * 1000, constInfo.GetArrayInt()[0] - GetInt("arcHeightFactor", 0));
                // In local space z runs along the flight direction, so (0, 2h, d/2) sits above the
                // halfway point; Transform maps it into world space from beginPos.
                VInt3 localCenter = VInt3.Pop(0, height * 2, IntMath.Divide(distance, 2));
                centerPos = IntMath.Transform(localCenter, dir, beginPos);
            }
            //圆弧飞行
            else if (flyMode == 2 || flyMode == 3)
            {
                this.beginPos = startPos;
                this.flyTargetPos = currentEntityData.targetPos;

                VInt3 dir = flyTargetPos - beginPos;
                int distance = dir.magnitude;
                dir.Normalize();

                var constInfo = battleConfigProxy.Get_SkillData_data_const(8);
                int height = IntMath.Divide(distance * 1000, constInfo.GetArrayInt()[0] - GetInt("arcHeightFactor", 0));
                VInt3 midPos = IntMath.Transform(VInt3.Pop(0, 0, IntMath.Divide(distance, 2)), dir, beginPos);

                // 偏移方向
                VInt3 sideDir = VInt3.Cross(dir, VInt3.up);
                if (flyMode == 3)
                {
                    sideDir = -sideDir;
                }

                VInt3 sideOffset = VInt3.Pop(0, 0, height * 2);
                centerPos = IntMath.Transform(sideOffset, sideDir, midPos);
            }
            else if (this.entityData.targetId != 0)
            {
                // Non-arc flight toward a target entity goes straight to the stored targetPos at a
                // fixed height, with the render rotation aimed at that point.
                MoveToLockY(targetPos, OnMoveComplete);
                isUpdateRenderRotate = true;
                renderTargetRotatePos.Set(targetPos.x, targetPos.y, targetPos.z);
            }
            else if (currentEntityData.targetPos != null)
            {
                MoveToLockY(currentEntityData.targetPos, OnMoveComplete);
            }
        }

        //创建模型
        private void CreateObject()
        {
            // gameObject is cleared on the next line, so a fresh empty bound is always taken. The
            // bullet effect is created only when fly_effectId is nonzero and is parented to
            // tposeTransform so it travels with the projectile.
            poolEffectId = GetInt("fly_effectId", 0);
            gameObject = null;

            bool isNewObject = false;
            if (gameObject == null)
            {
                BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
                isNewObject = true;
            }

            // 子弹特效
            if (isNewObject && poolEffectId != 0)
            {
                bool isTop = GetBool("fly_isTop");
                int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string abPath = UtilsPath.GetSkillEffect(poolEffectId);

                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetEffectPath(abPath, poolEffectId);
                bulletEffect.SetLayer(layer);
                bulletEffect.BindParent(tposeTransform);
                bulletEffect.Play();
            }

            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("飞行攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }
        }

        // 设置下一次攻击时间
        private void SetAttackTime()
        {
            // intervalIndex counts from 1 after the first call, so attackTime reads the previous
            // slot; once the index passes Count, attackTime stays where it was.
            if (attackInterval.Count <= 0)
            {
                return;
            }

            intervalIndex++;
            if (intervalIndex > attackInterval.Count)
            {
                return;
            }

            attackTime = attackInterval[intervalIndex - 1];
        }

        // 飞行特效
        private void PlayFlyEffect()
        {
            // No effect is spawned here; the method only sets up scaling in flight. That is
            // skipped when there is no fly effect, or when the target is within 1000 units
            // horizontally, since y is levelled before measuring.
            if (GetInt("fly_effectId", 0) == 0)
            {
                return;
            }

            if (entityData.targetId != 0)
            {
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
                if (targetEntity != null)
                {
                    VInt3 targetPos = VInt3.PopByVInt3(targetEntity.GetPos());
                    VInt3 selfPos = VInt3.PopByVInt3(GetPos());
                    selfPos.y = targetPos.y;

                    // 距离太近不处理
                    if ((selfPos - targetPos).magnitude <= 1000)
                    {
                        return;
                    }
                }
            }

            // 飞行中缩放
            int scale = GetInt("targetScale", 0);
            if (scale != 0)
            {
                // Scales are in thousandths: the projectile starts at 1000 (1x) and changes toward
                // targetScale at scaleSpeed.
                curScale = 1000;
                targetScale = scale;
                scaleSpeed = GetInt("scaleSpeed", 0);
                changeScale = true;
            }
        }

        // 目标点特效
        private void ShowTargetPosEffect()
        {
            int targetPosEffectId = GetInt("targetPos_effectId", 0);
            if (targetPosEffectId == 0)
            {
                return;
            }

            int groupIndex = entityData.groupIndex;
            UnityEngine.Transform effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);
            // The landing effect is placed at the projectile's last frame position plus an offset,
            // converted from thousandths. It is parented to the group's effect node and handed to
            // EffectManager to host, so it does not depend on this entity's lifetime.
            VInt3 framePos = GetFrameTargetPos();

            bool isTop = GetBool("targetPos_isTop");
            int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            string abPath = UtilsPath.GetSkillEffect(targetPosEffectId);

            SimpleEffect simpleEffect = new SimpleEffect(groupIndex);
            simpleEffect.SetIsTop(isTop);
            simpleEffect.SetEffectPath(abPath, targetPosEffectId);
            simpleEffect.SetLayer(layer);
            simpleEffect.SetTime(GetInt("targetPos_lastTime", 0) * 0.001f, GetInt("targetPos_waitTime", 0) * 0.001f);

            VInt3 offsetPos = GetVInt3("targetPos_offsetPos");
            simpleEffect.SetPos(framePos.x * 0.001f + offsetPos.x * 0.001f, framePos.y * 0.001f + offsetPos.y * 0.001f, framePos.z * 0.001f + offsetPos.z * 0.001f);
            simpleEffect.BindParent(effectNode);
            simpleEffect.Play();

            EffectManager.Instance.AddHostingEffect(simpleEffect);
        }

        public override void UpdateLogic(int delta)
        {
            // A true result means the entity was just removed, so nothing else may run this tick.
            if (IsCancel())
            {
                return;
            }

            // 跟随目标
            if (!isMoved && entityData.targetId != 0)
            {
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
                if (targetEntity != null)
                {
                    VInt3 targetPos = targetEntity.GetPos();
                    int x = targetPos.x;
                    int y = targetPos.y;
                    int z = targetPos.z;
                    MoveToXZ(x, z, OnMoveComplete);
                    isUpdateRenderRotate = true;
                    renderTargetRotatePos.Set(x, y, z);
                }
            }

            if (!isMoved && flyMode == 0)
            {
                UpdateMoveLogic(delta);
                return;
            }

            if (!isMoved)
            {
                if (flyMode == 1 || flyMode == 2 || flyMode == 3)
                {
                    UpdateArcMoveLogic(delta);
                    return;
                }
            }

            if (isAttacking)
            {
                Attack(delta);
            }
        }

        // 弧线移动
        private void UpdateArcMoveLogic(int delta)
        {
            // Progress per tick is move_speed × delta / 1000, independent of path length. Speed
            // 2000 with 33 ms ticks adds 66 per tick, so any arc lands after about 16 ticks.
            int step = IntMath.Divide((int)GetTotalAttr(BattleDefine.Attr.move_speed, 0) * delta, 1000);
            curRate += step;
            if (curRate > 1000)
            {
                curRate = 1000;
            }

            int x, y, z;
            // The position is only written to frameTargetPos. When curRate reaches 1000 the same
            // tick calls OnMoveComplete.
            BattleUtils.GetBezierCurveNextPos(curRate, beginPos, centerPos, flyTargetPos, out x, out y, out z);
            frameTargetPos.Set(x, y, z);

            if (curRate >= 1000)
            {
                OnMoveComplete(null);
            }
        }

        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            isMoved = true;
            // The projectile is hidden on landing; any further work is events, effects and hits at
            // the landing point.
            SetActive(false);

            // 触发事件
            List<int> eventIdList = GetIntArray("eventIdList");
            if (eventIdList != null)
            {
                foreach (int eventId in eventIdList)
                {
                    EventBase.Create(eventId, new Dictionary<string, object>
                    {
                        { "grid", targetGrid }
                    });
                }
            }

            ShowTargetPosEffect();

            // A nonzero targetGrid ends the entity right after the events, with no hits.
            if (targetGrid != 0)
            {
                isRemove = true;
                isAttacking = false;
                return;
            }

            if (isMiss)
            {
                return;
            }

            // SetAttackTime loads the first interval entry and Attack(0) runs at once, so a first
            // entry of 0 hits on the landing tick.
            isAttacking = true;
            SetAttackTime();
            Attack(0);
        }

        private void Attack(int delta)
        {
            timeCount += delta;
            hitTime += delta;

            // A new wave picks targets only when none are pending and the accumulated time has
            // reached attackTime. SetAttackTime advances before the search, so a wave that finds
            // no targets is still used up.
            if (aryTarget == null)
            {
                if (timeCount < attackTime)
                {
                    return;
                }

                SetAttackTime();

                int atkNum = entityData.skill.GetAtkNum();
                // Only a dmgNum of -1 keeps the skill's attack count; any other value, including
                // the default 0, replaces it.
                int dmgNum = GetInt("dmgNum", 0);
                if (dmgNum != -1)
                {
                    atkNum = dmgNum;
                }

                var dmgRange = entityData.skill.GetDmgRange();
                VInt3 framePos = GetFrameTargetPos();

                SkillRelTransInfo transInfo = new SkillRelTransInfo();
                transInfo.posX = framePos.x;
                transInfo.posY = framePos.y;
                transInfo.posZ = framePos.z;
                transInfo.dirX = entityData.transInfo.dirX;
                transInfo.dirZ = entityData.transInfo.dirZ;

                List<int> targets = new List<int>();
                // Targets are searched around the projectile's frame position, using the releasing
                // skill's direction and damage range.
                GeometrySkillSelector.SkillFindEntity(this, dmgRange, entityData.skill, transInfo, targets, atkNum, BattleDefine.TargetPriorityType.keep, BattleDefine.TargetType.none, 0, null, false);
                if (targets.Count <= 0)
                {
                    return;
                }

                aryTarget = targets;
            }

            int hitPreTime = GetInt("hit_preTime", 0);
            // Found targets stay pending until hitTime reaches hit_preTime. For example, with
            // attackInterval [0, 500], the landing tick hits once and moves the index to 2. At 500
            // ms the index passes 2, so the second wave hits and also sets isRemove.
            if (aryTarget != null && hitTime >= hitPreTime)
            {
            	// Removal is flagged before the hits are applied, so the last wave still lands;
            	// IsCancel removes the entity on the next tick.
            	if (intervalIndex > attackInterval.Count || attackInterval.Count == 0)
            	{
            	    isRemove = true;
            	    isAttacking = false;
            	}

            	BattleHitParam hitParam = new BattleHitParam {
            	    skillId = this.entityData.skillId,
            	    skillLev = this.entityData.skillLev,
            	    factor = this.currentEntityData.heroFactor,
            	    groupIndex = this.entityData.groupIndex,
            	};

            	foreach (int target in aryTarget)
            	{
            	    battleHitResultCtrl.HitResult(this.entityData.relId, target, BattleDefine.HitType.skill, hitParam, 0);
            	    // 播放受击特效
            	    battleEffectCtrl.PlayHitEffect(this.entityData.relId, target,
            	        GetInt("hit_effectId"),
            	        GetInt("hit_boneType"),
            	        GetBool("hit_isBreakBone"),
            	        GetInt("hit_effectLastTime"),
            	        GetInt("hitAudioId")
            	    );
            	}
            	// Clearing the pending targets lets the next wave search again once timeCount
            	// reaches the new attackTime.
            	aryTarget = null;
            }
        }

        // 是否取消
        private bool IsCancel()
        {
            bool isCancel = false;

            // A miss is recorded once, when the releaser is gone or the target entity is gone or
            // dead; later checks are skipped.
            if (!isMiss)
            {
                if (battleEntityProxy.GetEntity(entityData.relId) == null)
                {
                    isMiss = true;
                }

                if (!isMiss && entityData.targetId != 0)
                {
                    BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
                    if (targetEntity == null)
                    {
                        isMiss = true;
                    }
                    else if (targetEntity.IsState(BattleDefine.EntityState.die))
                    {
                        isMiss = true;
                    }
                }
            }

            // A miss cancels only after landing, so a projectile whose target dies mid-flight
            // keeps flying to its point and then stops without hitting.
            if (!isRemove && isMiss && isMoved)
            {
                isCancel = true;
            }

            if (!isRemove && !isCancel)
            {
                return false;
            }

            // Reached when isRemove is already set or a landed miss is found; the entity removes
            // itself from the proxy here.
            battleEntityProxy.RemoveAtkEntity(this, true);
            return true;
        }
    }
}
