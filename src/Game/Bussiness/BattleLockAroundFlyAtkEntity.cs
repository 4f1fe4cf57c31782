/*
 * Drives a flying attack that starts near its releaser, flies in a straight line toward a point
 * and damages what it passes. On reaching the play-area border it picks a new target, turns toward
 * it in fixed-angle steps, then locks on and flies at it. UpdateLogic runs each logic tick: it
 * applies the show and attack delays, then either turns (UpdateAroundMoveLogic) or moves, faces
 * and hits (Attack). OnAround and OnMoveComplete switch between the three modes through the shared
 * flags isAround, isWaitMoveAround and isLockTarget. UpdateMoveRender smooths the logic position
 * and heading on the render side. Removal is flagged in SetRemove, and the entity is taken out of
 * the proxy on the next UpdateLogic.
 */
using Game.Logic;
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

using Random = UnityEngine.Random;

namespace Game.Bussiness
{
    public class BattleLockAroundFlyAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Distance in logic units (rendered at 0.001 scale, so 1.6 scene units). It is the travel
        /// needed while waiting to turn, and the length of the reversed aim in OnAround.
        /// </summary>
        private int minMoveDistance = 1600;
        private ActionLockAroundFlyData currentEntityData;  //实体数据
        private BattleBaseEntity relEntity;                 //实体对象
        /// <summary>
        /// Records which entities were hit on the current leg so each is damaged once per leg.
        /// OnAround clears it, so a target can be hit again after every re-targeting.
        /// </summary>
        private Dictionary<int, bool> dicAttackEntityId;    //本次已攻击的实体id列表
        private int curRate;									//当前随机概率
        private VInt3 centerPos;                           //移动中的中心点
        private VInt3 aroundStartPos = VInt3.Pop(0, 0, 0);          //环绕开始时位置
        private VInt3 aroundForward = VInt3.Pop(0, 0, 0);           //环绕开始时方向
        private VInt3 targetForward = VInt3.Pop(0, 0, 0);           //目标方向
        /// <summary>
        /// Turning budget in degrees. Each turning tick subtracts the step size, and lock-on is
        /// forced when it reaches 0.
        /// </summary>
        private int aroundRotateMaxAngle;                   //最大可旋转角度
        private int aroundRotateAngle;                      //当前旋转角度
        private VInt3 flyTargetPos;                        //飞行目标位置点
        private int flyTargetEntityId;                      //飞行目标Id(0为空)
        private int aroundTargetEntityId;
        private bool isAround;                              //是否在环绕飞行中
        private bool isWaitMoveAround;                      //是否等待环绕飞行
        private bool isLockTarget;                          //是否锁定目标中
        private bool isSlowRotate;							//是否缓慢旋转
        private bool isFirstBorderPosX;						//仅用于第一次加载障碍
        private int aroundMaxPosX;							//环绕飞行最大边界Pos.x
        private int aroundMinPosX;							//环绕飞行最小边界Pos.x
        private int aroundMaxPosZ;							//环绕飞行最大边界Pos.z
        private int aroundMinPosZ;							//环绕飞行最小边界Pos.z
        private int penetrateNumDmgPermillage;              //穿透伤害衰减万分比
        private int delayShowTime;							//延迟显示攻击实体时间
        private int delayAttackTime;						//延迟攻击时间
        private bool isAtkDerive;							//是否是攻击衍生类型

        //特效相关：
        private int effectId;                               //飞行特效Id

        /// <summary>
        /// Computes the border box that triggers turning. Z is inset 3 grid heights at the top and
        /// 1.2 at the bottom (gridHeight 1000 gives -3000 and +1200). X is inset one grid height,
        /// except for the two listed skills, which use the exact scene edge until their first turn.
        /// </summary>
        public BattleLockAroundFlyAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            dicAttackEntityId = new Dictionary<int, bool>();
            currentEntityData = (ActionLockAroundFlyData) entityData;

            isRemove = false;
            isStartHide = true;
            penetrateNum = 0;
            beginPos = null;
            isFirstBorderPosX = entityData.skillId == 40203 || entityData.skillId == 40205;
            int gridHeight = battleLevelProxy.gridInfo.gridHeight;
            if (isFirstBorderPosX)
            {
                aroundMaxPosX = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right);
                aroundMinPosX = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left);
            }
            else
            {
                aroundMaxPosX = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - gridHeight;
                aroundMinPosX = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + gridHeight;
            }
            aroundMaxPosZ = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up) - gridHeight * 3;
            aroundMinPosZ = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + IntMath.Divide(gridHeight * 12, 10);
            penetrateNumDmgPermillage = battleHeroEchoAttributeCtrl.GetSpecAttr(987675, entityData.groupIndex);
        }

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        /// <summary>
        /// Resolves the penetration count, the delays and the start point, then builds the object
        /// and starts the first straight flight toward entityData.targetPos.
        /// </summary>
        public override void Create()
        {
            GeometryEntitySkill skill = currentEntityData.skill;

            //穿透次数(加载配置可能为nil或者null)
            penetrateNum += GetInt("penetrateNum", 0);
            if (GetBool("isChangeByParam"))
            {
                int penetrateNumParam = skill.GetSkillParamsInt("penetrateNum", 0);
                if (penetrateNumParam != 0)
                {
                    penetrateNum += penetrateNumParam;
                }

                int penetrateNumMul = skill.GetSkillParamsInt("penetrateNumMultiple", 0);
                if (penetrateNumMul != 0)
                {
                    // The multiple parameter is scaled by 100 before being passed as the
                    // percentage, and is applied on top of the base plus parameter count.
                    penetrateNum += BattleHelper.CalPctValue(penetrateNum, penetrateNumMul * 100);
                }
            }
            // Kept as the starting count. Attack compares it with the remaining count to scale the
            // damage of later hits.
            penetrateMaxNum = penetrateNum;

            //显示时延时
            delayShowTime = GetInt("delayShowTime", 0);
            delayAttackTime = GetInt("delayAttackTime", 0);

            relEntity = battleEntityProxy.GetEntity(entityData.relId);
            // The start point comes from the entity data if given, otherwise from the releaser's
            // position. For the attack-derive type, the skill's own begin point replaces the
            // releaser position when present.
            beginPos = currentEntityData.beginPos != null ? currentEntityData.beginPos : relEntity.GetPos();
            flyTargetPos = entityData.targetPos;
            flyTargetEntityId = 0;

            string extra_param_Type = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型");
            isAtkDerive = extra_param_Type == "攻击衍生";
            if (isAtkDerive)
            {
                if (currentEntityData.beginPos != null)
                {
                    beginPos = currentEntityData.beginPos;
                }
                else
                {
                    VInt3 skillBeginPos = skill.GetBeginPos();
                    if (skillBeginPos != null)
                    {
                        beginPos = skillBeginPos;
                    }
                }
            }

            // The configured offset is applied only when no explicit start point was supplied. It
            // is rotated by the facing in transInfo, so it follows the releaser's orientation.
            if (currentEntityData.beginPos == null)
            {
                VInt3 forward = VInt3.Pop(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ);
                forward.Normalize();
                VInt3 offset = GetVInt3("flyOffsetPos");

                //受攻击者自身朝向影响
                var flyOffsetPos = VInt3.Pop(offset.x, 0, offset.z);
                beginPos = BattleUtils.GetEntityFowardBulletOffsetPos(relEntity, beginPos, flyOffsetPos, forward);
            }

            battleEventCtrl.OnAtkEntityCreate(this, entityData.relId, skill.skillId);
            CreateObject();
            InitPos(beginPos.x, beginPos.y, beginPos.z);
            InitRotate(beginPos, flyTargetPos);
            MoveToLockY(flyTargetPos, OnMoveComplete);

            ShowStartPosEffect();
        }

        /// <summary>
        /// Builds an empty bound object and optionally attaches the flight effect to
        /// tposeTransform. The whole object starts hidden until delayShowTime has passed.
        /// </summary>
        private void CreateObject()
        {
            GeometryEntitySkill skill = entityData.skill;

            //创建一个空物体
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);

            // Effect id precedence, lowest to highest: configured flyEffectId, the id mapped from
            // effectParam for the releaser, then the skill parameter flyEffectId. A zero at any
            // stage leaves the previous value.
            effectId = GetInt("flyEffectId", 0);
            if (GetBool("isChangeByParam"))
            {
                //根据参数ID修正特效ID
                List<int> values = skill.GetSkillParamsArrayInt("effectParam");
                if (values != null)
                {
                    int checkEffectId = BattleUtils.GetEffectIdByParam(battleEntityProxy.GetEntity(entityData.relId).entityData.baseId,
                        skill.skillId, values, effectId);
                    if (checkEffectId != 0)
                    {
                        effectId = checkEffectId;
                    }
                }

                int flyEffectId = skill.GetSkillParamsInt("flyEffectId", 0);
                if (flyEffectId != 0)
                {
                    effectId = flyEffectId;
                }
            }

            if (effectId != 0)
            {
                int layer = GetBool("flyIsTop") ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;

                string effectPath = UtilsPath.GetSkillEffect(effectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(GetBool("flyIsTop"));
                bulletEffect.SetEffectPath(effectPath, effectId);

                if (GetBool("isChangeByParam") && skill.ExistsSkillParams("effectScale"))
                {
                    // The scale parameter is an increment: 0.5 gives a uniform scale of 1.5.
                    float scaleParam = skill.GetSkillParamsFloat("effectScale") + 1;
                    bulletEffect.SetScale(scaleParam, scaleParam, scaleParam);
                }

                bulletEffect.SetLayer(layer);
                bulletEffect.BindParent(tposeTransform);
                bulletEffect.Play();
            }

            if (isStartHide)
            {
                tposeTransform.SetActive(false);
            }

            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("锁定环绕飞行攻击实体:[释放ID:{0}][id:{1}]", entityData.relId, entityData.id);
            }
        }

        /// <summary>
        /// Per-tick logic. Each delay consumes whole ticks and may overshoot below zero. With delta
        /// 66 and delayShowTime 100, the object stays hidden for two ticks (100, 34, -32).
        /// </summary>
        public override void UpdateLogic(int delta)
        {
            //清理
            if (IsCancel())
            {
                return;
            }

            //显示延时
            if (delayShowTime > 0)
            {
                delayShowTime -= delta;
                return;
            }

            if (isStartHide)
            {
                tposeTransform.SetActive(true);
                isStartHide = false;
            }

            //攻击延时
            if (delayAttackTime > 0)
            {
                delayAttackTime -= delta;
                return;
            }

            // Captured before moving, so both border checks below use this tick's starting
            // position.
            VInt3 curPos = GetPos();
            if (isAround && !isWaitMoveAround && !isLockTarget)
            {
                //环绕逻辑模块
                UpdateAroundMoveLogic(delta);
            }
            else
            {
                //移动逻辑模块
                UpdateMoveLogic(delta);

                // Skipping the update when there is no movement keeps the last facing instead of
                // normalizing a zero vector.
                if (frameTargetPos.x != curPos.x || frameTargetPos.y != curPos.y || frameTargetPos.z != curPos.z)
                {
                    SetForwardNormalize(frameTargetPos.x - curPos.x, frameTargetPos.y - curPos.y, frameTargetPos.z - curPos.z);
                }

                entityData.transInfo.dirX = forward.x;
                entityData.transInfo.dirZ = forward.z;

                RenderRotateToPos(frameTargetPos);

                //攻击逻辑
                Attack(delta);
            }

            // Only straight flight triggers a turn at the border; a locked-on flight keeps going
            // until OnMoveComplete.
            if (!isAround && !isLockTarget && CheckPosAround(curPos))
            {
                //触碰边界时触发
                OnAround();
            }

            if (isWaitMoveAround)
            {
                if (CheckPosAround(curPos))
                {
                    isWaitMoveAround = false;
                    OnAround();
                    return;
                }

                //移动距离环绕逻辑模块
                if (IntMath.Sqrt((long)Math.Pow(curPos.x - aroundStartPos.x, 2) + (long)Math.Pow(curPos.z - aroundStartPos.z, 2)) >= minMoveDistance)
                {
                    isWaitMoveAround = false;
                    OnAround();
                }
            }
        }

        /// <summary>
        /// Returns true once the entity is flagged for removal or its releaser was not found. In
        /// that case it also removes itself from the proxy, so callers must stop processing this
        /// tick.
        /// </summary>
        private bool IsCancel()
        {
            if (!isRemove && relEntity != null)
            {
                return false;
            }

            battleEntityProxy.RemoveAtkEntity(this);
            return true;
        }
        /// <summary>
        /// Scratch vectors shared by every instance. Their values only matter inside a single
        /// UpdateAroundMoveLogic call.
        /// </summary>
        private static VInt2 curForward = VInt2.Pop(0, 0);
        private static VInt2 nextForward = VInt2.Pop(0, 0);
        private static VInt2 targetForward2 = VInt2.Pop(0, 0);
        /// <summary>
        /// Performs one turning step. aroundForward is rotated by aroundRotateAngle degrees, and if
        /// the target direction falls inside that step the heading snaps to it and lock-on starts.
        /// The new heading is then turned into a render rotation goal (targetRotate) and a
        /// rotateSpeed that covers it.
        /// </summary>
        private void UpdateAroundMoveLogic(int delta)
        {
            //-准备计算当前帧最终移动的位置-
            VInt3 curPos = GetPos();

            int tempRotateAngle = aroundRotateAngle;
            aroundRotateMaxAngle -= Mathf.Abs(tempRotateAngle);
            curForward.Set(aroundForward.x, aroundForward.z);
            IntMath.VecRotationMatrix(curForward, tempRotateAngle, nextForward);
            targetForward2.Set(targetForward.x, targetForward.z);
            targetForward2.Normalize();
            if (BattleUtils.CheckVectorBetween(targetForward2, curForward, nextForward))
            {
                nextForward.Set(targetForward2.x, targetForward2.y);
                aroundRotateMaxAngle = 0;
                isAround = false;
                isLockTarget = true;
                MoveToLockY(flyTargetPos, OnMoveComplete);
            }


            VInt3 newForward = VInt3.Pop(nextForward.x, 0, nextForward.y);
            aroundForward.Set(newForward.x, 0, newForward.z);

            VFactor angle = VInt3.AngleInt(VInt3.forward, newForward);
            // A positive cross product means the heading lies on the other side of forward, so the
            // angle is taken as 2π minus it to give a single-direction angle over the full circle.
            if (VInt3.forward.x * newForward.z - newForward.x * VInt3.forward.z > 0)
            {
                VFactor.Sub(VFactor.twoPi, angle, angle);
            }

            //计算出来的弧度为负数(InitRotate以及MoveToTargetPos的角度已检查为负数)
            VInt3.RotateYVFactor(VInt3.forward, angle, newForward);
            newForward.Normalize();

            //弧度转角度
            VFactor.MulNumber(angle, VFactor.rad2Deg, angle);
            // The degree value in the factor is divided by 1000 to get whole degrees.
            int forwardAngle = IntMath.Divide(angle.roundInt, 1000);
            lastRotate = this.forwardAngle;

            // Unwraps the previous angle so the difference follows the turn direction. Turning +60
            // from 330 to 30 sets lastRotate to -30, so targetRotate is 60 rather than -300.
            if (tempRotateAngle > 0 && forwardAngle < lastRotate)
            {
                lastRotate -= 360;
            }
            else if (tempRotateAngle < 0 && forwardAngle > lastRotate)
            {
                lastRotate += 360;
            }

            targetRotate = forwardAngle - lastRotate;

            if (targetRotate > 360)
            {
                targetRotate -= 360;
            }
            else if (targetRotate < -360)
            {
                targetRotate += 360;
            }

            this.forwardAngle = forwardAngle;
            // Sets the speed so the step is covered over one 66-unit tick, matching the position
            // lerp. A 60-degree step gives 909.
            entityData.rotateSpeed = IntMath.Divide((int)(Mathf.Abs(targetRotate) * 1000), 66);
            entityData.transInfo.dirX = newForward.x;
            entityData.transInfo.dirZ = newForward.z;

            if (aroundRotateMaxAngle <= 0)
            {
                aroundRotateMaxAngle = 0;
                isAround = false;
                isLockTarget = true;
                MoveToLockY(flyTargetPos, OnMoveComplete);
            }
        }

        /// <summary>
        /// Interpolates the render position from lastPos to frameTargetPos by moveStep/66 (snapping
        /// when frameLerp ≥ 1 or immediate). Logic units are scaled by 0.001 for the transform. It
        /// then turns lastRotate toward the pending targetRotate.
        /// </summary>
        public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
        {
            if (!canMove)
            {
                return;
            }

            moveStep += intDelta;
            float lerp = frameLerp >= 1 ? 1 : (moveStep * 1f / 66f);

            if (renderPos != frameTargetPos || immediate)
            {
                if (immediate)
                {
                    lerp = 1;
                }

                VInt3.LerpNumber(lastPos, frameTargetPos, lerp, renderPos);

                CustomUnityUtils.SetLocalPosition(transform, renderPos.x * 0.001f, renderPos.y * 0.001f, renderPos.z * 0.001f);
            }

            if (targetRotate == 0)
            {
                tempRotateSpeed = null;
                return;
            }

            // tempRotateSpeed, when set, overrides the entity's rotateSpeed. It is cleared once no
            // rotation is pending.
            float ratioSpeed = ((tempRotateSpeed == null ? entityData.rotateSpeed.Value : tempRotateSpeed.Value) * delta);

            // The final partial step is clamped to what remains, so the heading never overshoots.
            if (ratioSpeed >= Mathf.Abs(targetRotate))
            {
                ratioSpeed = targetRotate;
                targetRotate = 0;
            }
            else
            {
                if (targetRotate < 0)
                {
                    ratioSpeed = -1 * ratioSpeed;
                }
                targetRotate -= ratioSpeed;
            }
            lastRotate += ratioSpeed;
            if (tposeTransform != null)
            {
                CustomUnityUtils.SetLocalEulerAngles(tposeTransform, 0, lastRotate, 0);
            }
        }

        /// <summary>
        /// Repeated calls with the same flag do nothing. Removal hides the object and fires the end
        /// event, but leaves proxy removal to IsCancel on the next UpdateLogic.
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
                SetActive(false);
                battleEventCtrl.OnAtkEntityEnd(this, entityData.relId, entityData.skill.skillId, GetPos(), false, false);
            }
        }

        /// <summary>
        /// Finds up to atkNum targets in the damage range around the current position and facing.
        /// It hits each one not yet hit on this leg, spending one penetration per hit.
        /// </summary>
        private void Attack(int delta)
        {
            GeometryEntitySkill skill = entityData.skill;
            Game.BussinessData.RangeInfo dmgRange = skill.GetDmgRange();
            int atkNum = skill.GetAtkNum();

            VInt3 curPos = GetPos();
            SkillRelTransInfo transInfo = new SkillRelTransInfo();
            transInfo.posX = curPos.x;
            transInfo.posY = curPos.y;
            transInfo.posZ = curPos.z;
            transInfo.dirX = forward.x;
            transInfo.dirZ = forward.z;

            BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.keep;
            List<int> find = GeometrySkillSelector.SkillFindEntity(this, dmgRange, skill, transInfo, null,
                atkNum, priorityType);

            BattleHitParam battleHitParam = new BattleHitParam
            {
                skillId = skill.skillId,
                skillLev = skill.skillLev,
                groupIndex = entityData.groupIndex
            };
            battleHitParam.SetEntity(this);
            foreach (int entityId in find)
            {
                bool isAttack;
                if (!dicAttackEntityId.TryGetValue(entityId, out isAttack) || !isAttack)
                {
                    // The first hit uses ratio 0. Each later hit adds the per-mille value once per
                    // earlier hit: with a value of 100 and two earlier hits, the ratio is 1000 +
                    // 200 = 1200.
                    if (penetrateNumDmgPermillage != 0 && penetrateNum != penetrateMaxNum)
                    {
                        battleHitParam.finalDmgRatio = 1000 + penetrateNumDmgPermillage * (penetrateMaxNum - penetrateNum);
                    }
                    else
                    {
                        battleHitParam.finalDmgRatio = 0;
                    }

                    battleHitResultCtrl.HitResult(entityData.relId, entityId, BattleDefine.HitType.skill, battleHitParam, entityData.id);
                    PlayHitEffect(entityData.relId, entityId);
                    dicAttackEntityId[entityId] = true;
                    penetrateNum--;

                    // The entity is removed when the count drops below zero, so it lands
                    // penetrateNum + 1 hits in total (count 2 gives 3 hits). The break skips the
                    // remaining targets this tick.
                    if (penetrateNum < 0)
                    {
                        SetRemove(true);
                        break;
                    }
                }
            }

            FindListIntPool.Release(find);
        }

        /// <summary>
        /// Re-targets at the border. It searches the whole field, preferring elites and bosses, and
        /// skips the previous target when the group has more than one monster. It then starts
        /// turning toward the chosen entity, or removes this entity when nothing alive is found.
        /// </summary>
        private void OnAround()
        {
            VInt3 curPos = GetPos();

            GeometryEntitySkill skill = entityData.skill;
            FindData findData = FindDataPool.Get();
            findData.rangeParam = new Game.BussinessData.RangeInfo();
            findData.rangeParam.type = Game.BussinessData.RangeDefine.RangeType.full;
            findData.baseConfig = skill.GetBaseConfig();
            findData.levConfig = skill.GetConfig();
            findData.SetEntity(this);
            findData.skill = skill;
            findData.targetNum = 0;
            findData.priorityType = -1;

            findData.transInfo = new SkillRelTransInfo();
            findData.transInfo.posX = curPos.x;
            findData.transInfo.posY = curPos.y;
            findData.transInfo.posZ = curPos.z;
            findData.transInfo.dirX = forward.x;
            findData.transInfo.dirZ = forward.z;

            if (battleEntityProxy.GetMonsterCountByGroupIndex(entityData.groupIndex) > 1)
            {
                findData.excludeEntityId = aroundTargetEntityId;
            }
            
            findData.priorityEliteAndBoss = true;  //优先锁定精英/boss

            List<int> find = FindListIntPool.Get();
            GeometrySkillSelector.SkillFirstFindEntity(findData, find);
            int entityId = 0;
            int maxLen = 0;
            // The scan keeps the farthest living entity seen so far. It stops at the first one
            // 3200 or more away, so that one is chosen only if it is the farthest reached.
            int validRadius = 32 * 100;
            foreach (int i in find)
            {
                BattleBaseEntity entity = battleEntityProxy.GetEntity(i);
                if (entity == null || entity.IsState(BattleDefine.EntityState.die))
                {
                    continue;
                }

                var temp = entity.GetPos();
                long dx = temp.x - curPos.x;
                long dz = temp.z - curPos.z;
                int len = IntMath.Sqrt(dx * dx + dz * dz);
                if (maxLen == 0 || len > maxLen)
                {
                    entityId = entity.entityData.id;
                    maxLen = len;
                }
                if (len >= validRadius)
                    break;
            }
            FindListIntPool.Release(find);

            if (entityId == 0)
            {
                SetRemove(true);
                return;
            }

            //-开始-环绕-
            isAround = true;
            isWaitMoveAround = false;
            isLockTarget = false;
            dicAttackEntityId.Clear();
            // Freezes the frame target at the current position so no movement happens before
            // turning starts.
            SetFrameTargetPos(curPos.x, curPos.y, curPos.z);

            //-先缓慢环绕和朝向目标-
            var targetPos = battleEntityProxy.GetEntity(entityId).GetPos();
            flyTargetPos = targetPos;
            flyTargetEntityId = entityId;
            aroundTargetEntityId = entityId;
            MoveToLockY(flyTargetPos, OnMoveComplete);

            //初始化参数
            aroundStartPos.Set(curPos.x, curPos.y, curPos.z);
            aroundForward.Set(forward.x, 0, forward.z);
            targetForward.Set(targetPos.x - curPos.x, 0, targetPos.z - curPos.z);
            aroundForward.Normalize();
            targetForward.Normalize();

            //修正方向为0的时候方向不正确
            if (aroundForward.x == 0 && aroundForward.z == 0)
            {
                // Normalized directions have length 1000, so (0, 0, -1000) is a unit vector
                // pointing toward -z.
                aroundForward.Set(0, 0, -1000);
            }

            if (targetForward.x == 0 && targetForward.z == 0)
            {
                targetForward.Set(0, 0, -1000);
            }

            //若方向为相同，则朝该方向进行移动，否则会卡死导致异常
            if (targetForward.x == aroundForward.x && targetForward.z == aroundForward.z)
            {
                targetForward.Set(-targetForward.x, 0, -targetForward.z);
                var targetPos2 = targetForward.NormalizeTo(minMoveDistance);
                flyTargetPos = VInt3.Pop(curPos.x + targetPos2.x, curPos.y + targetPos2.y, curPos.z + targetPos2.z);
                flyTargetEntityId = 0;
                MoveToLockY(flyTargetPos, OnMoveComplete);
            }

            aroundRotateMaxAngle = 360; //可再旋转360度后才执行追踪目标状态，若跟目标方向偏差太多，需重新添加一个环绕飞行状态
            aroundRotateAngle = 60;
            VFactor angle = VInt3.AngleInt(aroundForward, targetForward);
            // Produces a signed angle in (-180, 180] so the entity takes the shorter turn. A raw
            // 300 degrees becomes -60, which flips the step to -60 (or -40 when slowed by two
            // thirds).
            if (aroundForward.x * targetForward.z - targetForward.x * aroundForward.z > 0)
            {
                VFactor.Sub(VFactor.twoPi, angle, angle);
            }

            VFactor.MulNumber(angle, VFactor.rad2Deg, angle);
            int forwardAngle = IntMath.Divide(angle.roundInt, 1000);
            if (forwardAngle > 180)
            {
                forwardAngle -= 360;
            }

            if (forwardAngle < 0)
            {
                aroundRotateAngle = -aroundRotateAngle;
            }

            if (isSlowRotate)
            {
                aroundRotateAngle = IntMath.Divide(aroundRotateAngle * 2, 3);
            }

            // After the first turn, the exact-edge X bounds used by the two special skills are
            // replaced by the inset ones.
            if (isFirstBorderPosX)
            {
                isFirstBorderPosX = false;
                int gridHeight = battleLevelProxy.gridInfo.gridHeight;
                aroundMaxPosX = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - gridHeight;
                aroundMinPosX = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + gridHeight;
            }
        }

        /// <summary>
        /// Ignored while turning. Otherwise it clears all mode flags and the pending render turn.
        /// Outside the full border box (both Z bounds, whatever the heading) it re-targets. Inside,
        /// it keeps flying straight 10000 units along the current facing.
        /// </summary>
        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            if (isAround && !isWaitMoveAround && !isLockTarget)
            {
                return;
            }

            isAround = false;
            isWaitMoveAround = false;
            isLockTarget = false;
            targetRotate = 0;

            VInt3 curPos = GetPos();
            if (curPos.x > aroundMaxPosX || curPos.x < aroundMinPosX || curPos.z > aroundMaxPosZ || curPos.z < aroundMinPosZ)
            {
                OnAround();
                return;
            }

            VInt3 tempPos = VInt3.Pop(forward.x, forward.y, forward.z).NormalizeTo(10000);
            flyTargetPos = VInt3.Pop(curPos.x + tempPos.x, curPos.y + tempPos.y, curPos.z + tempPos.z);
            flyTargetEntityId = 0;
            MoveToLockY(flyTargetPos, OnMoveComplete);
        }

        /// <summary>
        /// Unlike the other parameter overrides in this class, the skill's hitEffectId parameter
        /// here replaces the configured one without checking isChangeByParam.
        /// </summary>
        public void PlayHitEffect(int atkEntityId, int entityId)
        {
            int hitEffectId = GetInt("hitEffectId", 0);
            int hitEffectIdParam = entityData.skill.GetSkillParamsInt("hitEffectId", 0);
            if (hitEffectIdParam != 0)
            {
                hitEffectId = hitEffectIdParam;
            }
            battleEffectCtrl.PlayHitEffect(atkEntityId, entityId, hitEffectId, GetInt("hitBoneType", 0), GetBool("hitIsBreakBone"), GetInt("hitEffectLastTime", 0), GetInt("hitAudioId", 0));
        }

        /// <summary>
        /// X beyond either side always counts. Z counts only on the border the entity is heading
        /// toward, so one that has just turned back from the top edge is not triggered again there.
        /// </summary>
        public bool CheckPosAround(VInt3 pos)
        {
            if (pos.x > aroundMaxPosX || pos.x < aroundMinPosX)
            {
                return true;
            }

            if (forward.z > 0 && pos.z > aroundMaxPosZ)
            {
                return true;
            }
            else if (forward.z < 0 && pos.z < aroundMinPosZ)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Plays a one-off effect at the current position, facing the current heading (or +z when
        /// the heading is zero). Its lifetime is converted from milliseconds to seconds, and it is
        /// handed to EffectManager as a hosted effect rather than kept by this entity.
        /// </summary>
        public void ShowStartPosEffect()
        {
            int effectId = GetInt("startPosEffectId", 0);
            if (effectId == 0)
            {
                return;
            }

            int groupIndex = entityData.groupIndex;
            var effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);

            if (GetBool("isChangeByParam"))
            {
                int effectIdParam = entityData.skill.GetSkillParamsInt("startPosEffectId", 0);
                if (effectIdParam != 0)
                {
                    effectId = effectIdParam;
                }
            }

            var pos = GetPos();
            string effectPath = UtilsPath.GetSkillEffect(effectId);
            var skillEff = new SimpleEffect(groupIndex);
            skillEff.SetEffectPath(effectPath, effectId);
            skillEff.SetTime(GetInt("startPosEffectLastTime", 0) * 0.001f, 0);
            skillEff.SetPos(pos.x * 0.001f, pos.y * 0.001f, pos.z * 0.001f);

            forwardVector3.Set(forward.x, forward.y, forward.z);
            if (forwardVector3.x == 0 && forwardVector3.y == 0 && forwardVector3.z == 0)
            {
                forwardVector3.Set(0, 0, 1000);
            }
            var temp = UnityEngine.Quaternion.LookRotation(forwardVector3).eulerAngles;
            skillEff.SetRotate(null, temp.y, null);
            skillEff.BindParent(effectNode);
            skillEff.Play();
            EffectManager.Instance.AddHostingEffect(skillEff);
        }
        private static UnityEngine.Vector3 forwardVector3 = new UnityEngine.Vector3(0, 0, 0);
        public override void OnBattleOver()
        {

        }

    }

}
