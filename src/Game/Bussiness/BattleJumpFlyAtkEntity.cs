/*
 * Drives a bouncing projectile that flies along a curved path from its caster to a target, hits
 * it, then hops on to further targets. Create places the entity, reads the config and skill-param
 * overrides, and calls InitFlyPos to lay out the curve's three control points. Each logic tick
 * UpdateArcMoveLogic advances curRate along that curve and steers the heading. When curRate
 * reaches 1000, OnMoveComplete shows the landing effect, deals the hit, picks the next target and
 * resets the curve. The entity is removed once jumpCount exceeds jumpMax or no further target is
 * found; IsCancel then takes it out of the entity proxy on the next tick.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleJumpFlyAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Set when a leg of the flight ends; while it is true UpdateLogic neither steers toward
        /// the target nor advances the curve.
        /// </summary>
        private bool                                    isMoved;
        /// <summary>
        /// Middle control point of the flight curve, set by InitFlyPos or by the random offsets in
        /// OnMoveComplete.
        /// </summary>
        private VInt3                                   centerPos;
        private VInt3                                   flyTargetPos;
        /// <summary>
        /// Progress along the current leg, from 0 to 1000; UpdateArcMoveLogic treats reaching 1000
        /// as arrival.
        /// </summary>
        private long                                    curRate;
        /// <summary>
        /// Offsets added to beginPos.x to place centerPos when a bounce returns to the same target;
        /// OnMoveComplete picks one entry at random.
        /// </summary>
        private static readonly int[]                   offsetListX = 
        {
            -2000,
            -1500,
              0,
              1500,
              2000,
        };
        /// <summary>
        /// Offsets added to beginPos.z to place centerPos when a bounce returns to the same target.
        /// </summary>
        private static readonly int[]                   offsetListZ = 
        {
              2500,
              2300,
              3000,
        };
        /// <summary>
        /// Static, so every instance shares it; UpdateArcMoveLogic sets all of its parts before
        /// each use.
        /// </summary>
        private static VInt3                            targetForward    = new VInt3(0, 0, 0);
        /// <summary>
        /// Amount added to curRate each logic tick. At 80, a leg takes 13 ticks: 12 × 80 = 960, and
        /// the 13th tick clamps 1040 to 1000.
        /// </summary>
        private int                                     addRate          = 80;
        /// <summary>
        /// Chooses which side of the flight line the curve bulges toward in InitFlyPos; modes 3, 5
        /// and 6 change the side.
        /// </summary>
        private int                                     flyMode;
        /// <summary>
        /// Highest jumpCount that may still bounce on. With jumpMax 3, landings happen at jumpCount
        /// 1, 2, 3 and 4, and the fourth removes the entity.
        /// </summary>
        private int                                     jumpMax;
        /// <summary>
        /// Counts legs, starting at 1; it also selects the moveSpeedList entry (jumpCount - 1).
        /// </summary>
        private int                                     jumpCount        = 1;
        private bool                                    isArcMove        = true;
        private int                                     hitAudioId;
        private int                                     poolEffectId;
        private float?                                  effectStartLifetime;
        private Vector3                                 tposeScale;
        private BattleBaseEntity                        relEntity;


        public BattleJumpFlyAtkEntity(SkillEntityData entityData) : base(entityData)
        {
        }

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        /// <summary>
        /// Releases the tpose, returns the root object to the "empty_object" pool and resets the
        /// root's transform before the base teardown runs.
        /// </summary>
        protected override void __delete()
        {
            if (null != tpose)
            {
                TposeManager.Instance.CancelTpose(tpose);
                tpose.DeleteMe();
                tpose = null;
            }
            if (null != this.tposeRoot)
            {
                // The root goes back to the bound pool, so the transform reset below still runs on
                // the pooled object to leave it neutral for reuse.
                BattleUtils.PushBound("empty_object", tposeRoot);
                tposeRoot = null;
            }
            if (null != this.tposeRootTransform)
            {
                CustomUnityUtils.SetLocalScale(tposeRootTransform, 1.0f, 1.0f, 1.0f);
                CustomUnityUtils.SetLocalPosition(tposeRootTransform, 0, 0, 0);
            }
            base.__delete();
        }

        /// <summary>
        /// Creates the visuals first, then positions the entity and sets up the first leg.
        /// InitFlyPos runs last because it needs the start position and flyMode read here.
        /// </summary>
        public override void Create()
        {
            battleEventCtrl.OnAtkEntityCreate(this, entityData.relId, entityData.skill.skillId);
            relEntity = battleEntityProxy.GetEntity(entityData.relId);
            CreateObject();

            // Starts at the caster's position unless the skill supplies an explicit begin
            // position; the fly_offsetPos x/z are added after that choice.
            VInt3 resetPos = relEntity.GetPos();
            VInt3 reqResetPos = entityData.skill.GetBeginPos();
            if (reqResetPos != null)
            {
                resetPos = reqResetPos;
            }
            VInt3 targetPos = entityData.targetPos;
            VInt3 offsetPos = new VInt3(GetVInt3("fly_offsetPos").x, 0, GetVInt3("fly_offsetPos").z);
            resetPos += offsetPos;
            // Height comes from relEntity.posY, not from resetPos.y.
            InitPos(resetPos.x, relEntity.posY, resetPos.z);
            InitRotate(resetPos, targetPos);
            if (null != tposeRootTransform)
            {
                // Tilts the root 90° on x and counter-rotates it by the tpose heading; PVP-flipped
                // groups get an extra 180°.
                float angle = -tposeTransform.localEulerAngles.y;
                if (battleProxy.IsPvpFlipEntity(entityData.groupIndex))
                {
                    angle += 180f;
                }
                CustomUnityUtils.SetLocalEulerAngles(tposeRootTransform, 90f, angle, 0f);
            }
            int moveSpeed;
            List<int> moveSpeedList;

            this.flyMode = GetInt("flyMode");
            this.isArcMove = true;
            this.jumpMax = GetInt("jumpCount");
            this.jumpCount = 1;
            this.hitAudioId = GetInt("hitAudioId");
            // When isChangeByParam is on, nonzero skill params adjust the config: jumpNum adds
            // extra bounces and hitSoundId replaces the hit audio.
            if (GetBool("isChangeByParam"))
            {
                int jumpNum = entityData.skill.GetSkillParamsInt("jumpNum");
                if (jumpNum != 0)
                {
                    jumpMax += jumpNum;
                }
                int hitSoundId = entityData.skill.GetSkillParamsInt("hitSoundId");
                if (hitSoundId != 0)
                {
                    hitAudioId = hitSoundId;
                }
            }

            moveSpeed = GetInt("moveSpeed");
            moveSpeedList = GetIntArray("moveSpeedList");
            // A list entry is used only if the list covers this leg. For jumpCount 1 that is
            // moveSpeedList[0]; otherwise the scalar moveSpeed applies.
            if (null != moveSpeedList && moveSpeedList.Count >= this.jumpCount)
            {
                moveSpeed = moveSpeedList[this.jumpCount - 1];
            }
            
            InitAttr("base_move_speed", moveSpeed);
            InitAttr("add_move_speed", 0);

            InitFlyPos(resetPos, targetPos);
            this.addRate = 80;
        }

        /// <summary>
        /// Resolves the projectile effect id, builds an empty bound object from the pool and
        /// attaches a BulletEffect to it. Scale-over-time fields are also set here.
        /// </summary>
        public void CreateObject()
        {
            this.poolEffectId = GetInt("fly_effectId");
            // The override order matters: flyEffectId replaces the config id, oneFlyEffectId
            // replaces that and is cleared so only this projectile uses it, and effectParam can
            // map the result to another id.
            if (GetBool("isChangeByParam"))
            {
                int flyEffectId = entityData.skill.GetSkillParamsInt("flyEffectId");
                if (flyEffectId != 0)
                {
                    poolEffectId = flyEffectId;
                }

                int oneFlyEffectId = entityData.skill.GetSkillParamsInt("oneFlyEffectId");
                if (oneFlyEffectId != 0)
                {
                    poolEffectId = oneFlyEffectId;
                    entityData.skill.SetSkillParamsObject("oneFlyEffectId", null);
                }

                List<int> effectParam = entityData.skill.GetSkillParamsArrayInt("effectParam");
                if (null != effectParam)
                {
                    int skillId = entityData.skillId;
                    int id = BattleUtils.GetEffectIdByParam(relEntity.entityData.baseId, skillId, effectParam, poolEffectId);
                    if (id != 0)
                    {
                        poolEffectId = id;
                    }
                }
            }

            // gameObject is cleared just before the check, so a fresh bound is always fetched and
            // isCreateGameObject is always true here.
            this.gameObject = null;
            bool isCreateGameObject = false;
            if (null == gameObject)
            {
                BattleUtils.GetEmptyBound(entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);
                isCreateGameObject = true;
            }

            if (isCreateGameObject && (0 != this.poolEffectId))
            {
                //创建bullet特效
                int layer = GetBool("fly_isTop") ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string path = UtilsPath.GetSkillEffect(this.poolEffectId);
                this.bulletEffect = new BulletEffect(entityData.groupIndex);
                this.bulletEffect.SetIsTop(GetBool("fly_isTop"));
                bulletEffect.SetEffectPath(path, poolEffectId);
                bulletEffect.SetLayer(layer, false);

                if (GetBool("isChangeByParam"))
                {
                    float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
                    if (0 != effectScale)
                    {
                        // The param is a relative increase: an effectScale of 0.5 gives a uniform
                        // scale of 1.5.
                        float scale = effectScale + 1;
                        this.bulletEffect.SetScale(scale, scale, scale);
                    }
                }

                bulletEffect.BindParent(tposeTransform);
                if (GetBool("fly_isDirectionFlip"))
                {
                    int battleGroupIndex = battlePvpProxy.groupIndex;

                    VInt3 heroForward = relEntity.GetForward();

                    // Mirrors the effect on x. When the caster faces +x it is reversed only for
                    // PVP group 1; otherwise it is reversed for groups other than 1 unless
                    // BattleDefine.isNewPvp is set.
                    bool isReverse = false;
                    if (heroForward.x > 0)
                    {
                        isReverse = battleGroupIndex == 1;
                    }
                    else
                    {
                        isReverse = !BattleDefine.isNewPvp && battleGroupIndex != 1;
                    }

                    if (isReverse)
                    {
                        float curScale = 1.0f;
                        this.bulletEffect.SetScale(-curScale, curScale, curScale);
                    }
                }

                if (this.effectStartLifetime != null)
                {
                    this.bulletEffect.SetStartLifetime((float)this.effectStartLifetime, null);
                }
                bulletEffect.Play();
            }

            int targetScale = GetInt("targetScale");
            if (targetScale != 0)
            {
                // curScale uses 1000 as the starting value for the scale-change fields;
                // targetScale and scaleSpeed come from config.
                this.curScale = 1000;
                this.targetScale = targetScale;
                this.scaleSpeed = GetInt("scaleSpeed");
                this.changeScale = true;
            }

            if (Logic.DebugUtils.IS_DEBUG)
            {
                this.gameObject.name = string.Format("弹跳飞行攻击实体:[释放ID:{0}][id:{1}]", entityData.relId, entityData.id);
            }
        }

        /// <summary>
        /// Callback for tpose loading. It reparents the loaded tpose under the root, using the
        /// layer translated for this group and tposeScale. The result flag is not checked.
        /// </summary>
        public void OnTposeLoaded(bool result)
        {
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
            if (null != this.tpose && (null != tposeRootTransform))
            {
                CustomUnityUtils.SetParentNormalizedLayerAndScale(this.tpose.transform, this.tposeRootTransform, layer, tposeScale.x, tposeScale.y, tposeScale.z);
            }
        }

        /// <summary>
        /// Plays the landing sound and spawns a one-shot effect at the current frame target. Skill
        /// params can override both ids when isChangeByParam is on.
        /// </summary>
        public void ShowTargetPosEffect()
        {
            int groupIndex = entityData.groupIndex;

            int targetPos_effectId = GetInt("targetPos_effectId");
            int targetPos_audioId = GetInt("targetPos_audioId");
            if (GetBool("isChangeByParam"))
            {
                int targetPosEffectId = entityData.skill.GetSkillParamsInt("targetPosEffectId");
                if (targetPosEffectId != 0)
                {
                    targetPos_effectId = targetPosEffectId;
                }

                int targetPosSoundId = entityData.skill.GetSkillParamsInt("targetPosSoundId");
                if (targetPosSoundId != 0)
                {
                    targetPos_audioId = targetPosSoundId;
                }
            }

            if (0 != targetPos_audioId 
                && battlePvpProxy.IsPlaySound(groupIndex, targetPos_audioId))
            {
                CSSoundManager.Instance.PlaySkill(targetPos_audioId, false, GetBool("isNotBreakTargetPosAudio"), false);
            }

            // The sound has already played, so a zero effect id still leaves the audio in place.
            if (0 == targetPos_effectId)
            {
                return;
            }

            var node = MultiPlayer.Instance.GetEffectNode(groupIndex);
            VInt3 targetPos = GetFrameTargetPos();
            int layer = GetBool("targetPos_isTop") ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            string resPath = UtilsPath.GetSkillEffect(targetPos_effectId);
            SimpleEffect simpleEffect = new SimpleEffect(groupIndex);
            simpleEffect.SetEffectPath(resPath, targetPos_effectId);
            simpleEffect.SetLayer(layer, false);
            // Config times are in milliseconds and are converted to seconds; positions below are
            // converted from thousandths to units the same way.
            simpleEffect.SetTime(GetInt("targetPos_lastTime") * 0.001f, GetInt("targetPos_waitTime") * 0.001f);

            VInt3 offsetPos = GetVInt3("targetPos_offsetPos");

            // On a flipped battle only the z offset is mirrored; x and y offsets apply as
            // configured.
            int offZ = battleProxy.IsFlipBattle() ? -offsetPos.z : offsetPos.z;
            simpleEffect.SetPos((targetPos.x + offsetPos.x) * 0.001f, (targetPos.y + offsetPos.y) * 0.001f, (targetPos.z + offZ) * 0.001f);
            simpleEffect.BindParent(node);
            simpleEffect.Play();

            EffectManager.Instance.AddHostingEffect(simpleEffect);
        }

        /// <summary>
        /// Each tick it first handles removal, then steers toward a live target, then advances the
        /// curve while the leg is unfinished.
        /// </summary>
        public override void UpdateLogic(int delta)
        {
            if (this.IsCancel())
            {
                return;
            }

            // Heroes are tracked by GetHeroPos rather than GetPos. OnMoveComplete is passed as the
            // completion callback, so either the movement system or the curve can finish a leg.
            if ((!this.isMoved) && (0 != entityData.targetId))
            {
                BattleBaseEntity unit = battleEntityProxy.GetEntity(entityData.targetId);
                if (unit != null)
                {
                    VInt3 targetPos = unit.GetPos();
                    if (unit.IsHero())
                    {
                        targetPos = unit.GetHeroPos();
                    }

                    int posX = targetPos.x;
                    int posY = targetPos.y;
                    int posZ = targetPos.z;
                    MoveToXZ(posX, posZ, OnMoveComplete);
                    if (!this.isArcMove)
                    {
                        this.isUpdateRenderRotate = true;
                        this.renderTargetRotatePos.Set(posX, posY, posZ);
                    }
                }
            }

            // Rechecked here because the steering above may already have completed the leg and set
            // isMoved.
            if (!isMoved)
            {
                this.UpdateArcMoveLogic(delta);
            }
        }

        /// <summary>
        /// 反弹移动逻辑
        /// </summary>
        public void UpdateArcMoveLogic(int delta)
        {
            // Advances progress and clamps it so the curve is never sampled past its end.
            this.curRate += this.addRate;
            if (this.curRate > 1000)
            {
                this.curRate = 1000;
            }

            int nextX, nextY, nextZ;
            // Gets the point at progress curRate (0–1000) on the curve through beginPos, centerPos
            // and flyTargetPos, and stores it as this tick's frame target.
            BattleUtils.GetBezierCurveNextPos((int)this.curRate, beginPos, centerPos, flyTargetPos, out nextX, out nextY, out nextZ);
            this.frameTargetPos.Set(nextX, nextY, nextZ);

            VInt3 curPos = this.GetPos();
            targetForward.Set((this.frameTargetPos.x - curPos.x), 0, (this.frameTargetPos.z - curPos.z));
            targetForward.Normalize();
            VFactor angle = VInt3.AngleInt(VInt3.forward, targetForward);
            // The sign of the 2D cross product tells which side the heading lies on; replacing
            // angle with 2π − angle turns the unsigned angle into a full-turn angle.
            if (VInt3.forward.x * targetForward.z - targetForward.x * VInt3.forward.z > 0)
            {
                VFactor.Sub(VFactor.twoPi, angle, angle);
            }

            VInt3.RotateYVFactor(VInt3.forward, angle, forward);
            forward.Normalize();

            // The radian factor is converted to degrees, and roundInt divided by 1000 gives the
            // whole value f used in the wrap below.
            VFactor.MulNumber(angle, VFactor.rad2Deg, angle);
            int f = IntMath.Divide(angle.roundInt, 1000);
            this.lastRotate = this.forwardAngle;
            // Wraps the change in heading into the range −180..180, so a change from 350 to 10
            // becomes +20 instead of −340.
            this.targetRotate = f - this.lastRotate;
            if (this.targetRotate > 180)
            {
                this.targetRotate -= 360;
            }
            else if (this.targetRotate < -180)
            {
                this.targetRotate += 360;
            }
            this.forwardAngle = f;

            float angleValue = Mathf.Abs(this.targetRotate) * 1000;
            // Turn speed is |change| × 1000 / 66; for example, a 20° change gives 20000 / 66 =
            // 303.
            entityData.rotateSpeed = (int)IntMath.Divide((long)angleValue, 66L);
            if (curRate >= 1000)
            {
                this.OnMoveComplete(this);
            }
        }

        /// <summary>
        /// While on the arc, the visible yaw is set from lastRotate, the heading before the current
        /// tick's update.
        /// </summary>
        public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
        {
            base.UpdateMoveRender(delta, frameLerp, intDelta, immediate);
            if (this.isArcMove && null != this.tposeTransform)
            {
                CustomUnityUtils.SetLocalEulerAngles(this.tposeTransform, 0f, this.lastRotate, 0f);
            }
        }
        /// <summary>
        /// 计算飞行轨道的中心点
        /// targetPos 飞行目的地
        /// </summary>
        public void InitFlyPos(VInt3 resetPos, VInt3 targetPos)
        {
            // Sets up a leg: begin and end points, plus a center point pushed sideways to make a
            // curve.
            this.beginPos = resetPos;
            this.flyTargetPos = targetPos;

            VInt3 forward = this.flyTargetPos - this.beginPos;
            int distanceMagnitude = forward.magnitude;
            forward.Normalize();

            // The sideways bulge is between one-fifth and two-fifths of the leg length. For a
            // 10000 leg, minArcPos is 2000 and the random push is drawn from 2000..4000.
            int minArcPos = IntMath.Divide(distanceMagnitude, 5);

            // 计算弹射轨道圆心位置
            int arcCenterRatio = GetInt("arcCenterPosRatio", 500);
            // A configured 0 falls back to 500, placing the center halfway along the line: 10000 ×
            // 500 / 1000 = 5000.
            if (arcCenterRatio == 0)
            {
                arcCenterRatio = 500;
            }
            VInt3 offsetPos = new VInt3(0, 0, IntMath.Divide(distanceMagnitude * arcCenterRatio, 1000));
            VInt3 heightPos = IntMath.Transform(offsetPos, forward, beginPos);

            //获取发射点和目标点的叉积， 在XZ平面进行偏移
            VInt3 cross = VInt3.Cross(forward, VInt3.up);
            if (this.flyMode == 3)
            {
                cross = -cross;
            }
            else if (this.flyMode == 5)
            {
                cross.z = Math.Abs(cross.z);
            }
            else if (this.flyMode == 6)
            {
                cross.z = -Math.Abs(cross.z);
            }

            // Forces the x part of the sideways direction to share the sign of the caster's facing
            // on x, applied after the flyMode changes.
            if (relEntity.GetForward().x > 0)
            {
                if (cross.x < 0)
                {
                    cross.x = -cross.x;
                }
            }
            else if (cross.x > 0)
            {
                cross.x = -cross.x;
            }

            int x = BattleHelper.Random(minArcPos, minArcPos * 2);
            VInt3 tmpPos = new VInt3(0, 0, x);
            centerPos = IntMath.Transform(tmpPos, cross, heightPos);
            // The center keeps the start height, so the bulge stays horizontal.
            centerPos.y = beginPos.y;
        }

        /// <summary>
        /// Ends a leg: shows the landing effect, hits the current target and raises the event, then
        /// either removes the entity or sets up the next hop from the landing point.
        /// </summary>
        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            this.isMoved = true;

            this.ShowTargetPosEffect();
            this.Attack();
            battleEventCtrl.OnAtkMoveComplete(this, entityData.relId, entityData.skillId, entityData.targetPos, entityData.targetId, false, entityData.isEnergyAtk);

            // Checked before the increment. With jumpMax 0, the entity is removed after the first
            // landing.
            if (jumpCount > jumpMax)
            {
                SetRemove(true);
                return;
            }

            this.jumpCount++;

            this.curRate = 0;

            GeometryEntitySkill skill = entityData.skill;
            RangeInfo range = skill.GetDmgRange();
            int atkNum = skill.GetAtkNum();
            VInt3 targetPos = GetFrameTargetPos();

            SkillRelTransInfo transInfo = new SkillRelTransInfo();
            transInfo.posX = targetPos.x;
            transInfo.posY = targetPos.y;
            transInfo.posZ = targetPos.z;
            transInfo.dirX = entityData.transInfo.dirX;
            transInfo.dirZ = entityData.transInfo.dirZ;

            // The target just hit is passed as excluded to the search, which is centered on the
            // landing point.
            List<int> exceptEntityIds = new List<int>() { entityData.targetId };
            List<int> targetList = GeometrySkillSelector.SkillFindEntity(relEntity, range, skill, transInfo, null, atkNum, BattleDefine.TargetPriorityType.none, BattleDefine.TargetType.none, 0, exceptEntityIds);
            // Without a new target the entity is removed; the pooled list is released on both exit
            // paths.
            if (targetList.Count == 0)
            {
                SetRemove(true);
                FindListIntPool.Release(targetList);
                return;
            }

            this.isMoved = false;

            int moveSpeed = GetInt("moveSpeed");
            List<int> moveSpeedList = GetIntArray("moveSpeedList");
            if (null != moveSpeedList && moveSpeedList.Count >= this.jumpCount)
            {
                moveSpeed = moveSpeedList[this.jumpCount - 1];
            }
           
            InitAttr("base_move_speed", moveSpeed);

            // The next leg starts where this one ended.
            beginPos.x = targetPos.x;
            beginPos.y = targetPos.y;
            beginPos.z = targetPos.z;
            int offsetPosX = GetVInt3("fly_offsetPos").x;
            int offsetPosZ = GetVInt3("fly_offsetPos").z;
            int targetId = targetList[0];
            // When the search still yields the current target, the projectile bounces in place:
            // the end point stays at the landing point and the center is offset by one random
            // entry from each offset table.
            if (targetId == entityData.targetId)
            {
                //随机一个偏移移动 里面相对于targetPos进行偏移的
                int randIndexX = BattleHelper.Random(1, 5);
                int randIndexZ = BattleHelper.Random(1, 3);

                this.flyTargetPos.x = targetPos.x;
                this.flyTargetPos.y = targetPos.y;
                this.flyTargetPos.z = targetPos.z;
                this.centerPos.x = beginPos.x + offsetListX[randIndexX - 1];
                this.centerPos.z = beginPos.z + offsetListZ[randIndexZ - 1];
            }
            else
            {
                entityData.targetId = targetId;
                BattleBaseEntity tmpTarget = battleEntityProxy.GetEntity(targetId);
                if (tmpTarget != null)
                {
                    VInt3 curPos = tmpTarget.GetPos();
                    // Outside cooperate mode, the next leg aims at the target's hero position.
                    if (!battleProxy.IsCooperate())
                    {
                        curPos = tmpTarget.GetHeroPos();
                    }
                    this.InitFlyPos(beginPos, curPos);
                }
            }

            FindListIntPool.Release(targetList);
        }

        /// <summary>
        /// 攻击
        /// </summary>
        public void Attack()
        {
            int targetId = entityData.targetId;
            var target = battleEntityProxy.GetEntity(targetId);
            if (null != target)
            {
                BattleHitParam bat = new BattleHitParam
                {
                    skillId = entityData.skillId,
                    skillLev = entityData.skillLev,
                    factor = 0,
                    groupIndex = entityData.groupIndex,
                };
                battleHitResultCtrl.HitResult(entityData.relId, targetId, BattleDefine.HitType.skill, bat, entityData.id);
                this.PlayHitEffect(entityData.relId, targetId);
            }
        }

        /// <summary>
        /// Returns true when removal has been requested. As a side effect it also removes this
        /// entity from the proxy.
        /// </summary>
        public bool IsCancel()
        {
            if (!isRemove)
            {
                return false;
            }
            battleEntityProxy.RemoveAtkEntity(this, true);
            return true;
        }

        /// <summary>
        /// Does nothing if the flag is unchanged. Setting it to true also deactivates the object.
        /// force is not used.
        /// </summary>
        public override void SetRemove(bool flag, bool force = false)
        {
            if (isRemove == flag)
            {
                return;
            }
            isRemove = flag;
            if (flag)
            {
                this.SetActive(false);
            }
        }

        public void PlayHitEffect(int atkEntityId, int targetId)
        {
            // Effect, bone and timing come from config; audio uses hitAudioId, which a skill param
            // may have overridden.
            battleEffectCtrl.PlayHitEffect(atkEntityId, targetId,
                GetInt("hit_effectId"), GetInt("hit_boneType"), GetBool("hit_isBreakBone"),
                GetInt("hit_effectLastTime"), this.hitAudioId);
        }

        public override void OnBattleOver()
        {
        }
    }
}
