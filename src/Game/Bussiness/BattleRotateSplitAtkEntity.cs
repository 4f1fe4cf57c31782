/*
 * Drives a projectile that flies from the releaser, or from a given start point, toward a target
 * position. It either uses the base straight-line mover or follows a quadratic Bezier curve whose
 * control point depends on flyMode. Create builds the flight effect, the start position and the
 * control point. Each logic tick, UpdateLogic checks cancellation, advances the flight until
 * isMoved is set, then runs Attack against entities near the current frame position. Curve
 * progress is kept in curRate as thousandths; reaching 1000 calls OnMoveComplete, which hides the
 * object, shows the end-point effect and marks the entity for removal. Attack uses up penetrateNum
 * per newly hit target and can end the entity early.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleRotateSplitAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Ids already hit, so a target that stays in range over several ticks takes only one hit
        /// per flight.
        /// </summary>
        private HashSet<int> attackEntitys = new HashSet<int>();
        private bool isMoved = false;
        /// <summary>
        /// Bezier control point for flyModes 1 to 6. It comes from VInt3.Pop, so __delete pushes it
        /// back when pooling is on.
        /// </summary>
        private VInt3 centerPos;
        private VInt3 flyTargetPos;
        /// <summary>
        /// Progress along the curve in thousandths (0 to 1000). Modes 1 and 4 start at 0, and modes
        /// 2, 3, 5 and 6 start at 100.
        /// </summary>
        private int curRate; //曲线速率
        /// <summary>
        /// Latches true once relEntity is seen as null; combined with isMoved it makes IsCancel
        /// cancel the entity.
        /// </summary>
        private bool isMiss;
        private BattleBaseEntity relEntity;
        private int flyMode; //飞行模式
        private int arcHeightFactor; //弧度高度
        private int allLen;
        /// <summary>
        /// Per-tick curRate step for flyMode 4, chosen from allLen in Create. It does not depend on
        /// delta, so the lob takes a set number of ticks.
        /// </summary>
        private int addRate;
        private int poolEffectId;
        private RotateSplitAtkEntityData currentEntityData;

        public BattleRotateSplitAtkEntity(SkillEntityData entityData)
            : base(entityData)
        {
            currentEntityData = (RotateSplitAtkEntityData)entityData;
        }

        protected override void __delete()
        {
            if (BattleDefine.isUseVIntPool && centerPos != null)
            {
                VInt3.Push(centerPos);
                // Cleared after the push so a second delete cannot return the same vector to the
                // pool twice.
                centerPos = null;
            }
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        public override void Create()
        {
            penetrateNum = GetInt("penetrateNum");
            //战斗参数「IsChangeByParam」
            bool isChangeByParam = GetBool("isChangeByParam");
            // Skill params can add to the configured pierce count, and 0 leaves it unchanged. For
            // example, 2 configured plus 1 from params allows 3 hits before removal.
            if (isChangeByParam)
            {
                int newPentrateNum = entityData.skill.GetSkillParamsInt("penetrateNum");
                if (newPentrateNum != 0)
                {
                    penetrateNum += newPentrateNum;
                }
            }
            CreateObject();

            relEntity = battleEntityProxy.GetEntity(entityData.relId);
            flyMode = GetInt("flyMode");
            arcHeightFactor = GetInt("arcHeightFactor");

            // The start point is the releaser's position unless the entity data carries its own
            // beginPos. Only x and z of fly_offsetPos are added here, and the height comes from
            // the releaser's posY.
            VInt3 yPos;
            VInt3 lateralPos;
            yPos = relEntity.GetPos();
            if (currentEntityData.beginPos != null)
            {
                yPos = currentEntityData.beginPos;
            }
            lateralPos = currentEntityData.targetPos;
            VInt3 offsetPos = GetVInt3("fly_offsetPos");
            VInt3 d4 = VInt3.Pop(offsetPos.x, 0, offsetPos.z);
            yPos += d4;
            InitPos(yPos.x, relEntity.posY, yPos.z);
            //热浪回旋矫正朝向
            InitRotate(yPos, lateralPos);

            // Mode 1, vertical arc: the local offset (0, 2×arcHeightFactor, length/2) is
            // transformed by the flight direction from beginPos. For example, arcHeightFactor 1500
            // over a 6000-long flight gives (0, 3000, 3000), a control point halfway along and
            // raised.
            if (flyMode == 1)
            {
                beginPos = yPos;
                flyTargetPos = lateralPos;
                VInt3 fl = flyTargetPos - beginPos;
                int length = fl.magnitude;
                fl.Normalize();
                int heightFactor = arcHeightFactor;
                VInt3 f4 = VInt3.Pop(0, heightFactor * 2, IntMath.Divide(length, 2));
                centerPos = IntMath.Transform(f4, fl, beginPos);
            }
            //飞行模式2到6垂直左右飞
            else if (flyMode == 2 || flyMode == 3 || flyMode == 5 || flyMode == 6)
            {
                beginPos = yPos;
                flyTargetPos = lateralPos;
                VInt3 fl = flyTargetPos - beginPos;
                int length = fl.magnitude;
                fl.Normalize();
                int heightFactor = arcHeightFactor;
                // f4 is the midpoint of the straight path: half the length along the normalized
                // direction from beginPos.
                VInt3 f4 = IntMath.Transform(VInt3.Pop(0, 0, IntMath.Divide(length, 2)), fl, beginPos);
                //左右垂直轴
                VInt3 sid = VInt3.Cross(fl, VInt3.up);
                if (flyMode == 3)
                {
                    sid = -sid;
                }
                else if (flyMode == 5)
                {
                    sid.z = Math.Abs(sid.z);
                }
                else if (flyMode == 6)
                {
                    sid.z = -Math.Abs(sid.z);
                }
                // The control point is pushed sideways from the midpoint by a random distance
                // between arcHeightFactor and twice it, so each projectile bends by a different
                // amount.
                VInt3 middle = VInt3.Pop(0, 0, BattleHelper.Random(heightFactor, heightFactor * 2));
                centerPos = IntMath.Transform(middle, sid, f4);
                // These modes start 10% of the way along the curve.
                curRate = 100;
            }
            else if (flyMode == 4)
            {
                beginPos = yPos;
                flyTargetPos = lateralPos;
                VInt3 fl = flyTargetPos - beginPos;
                int length = fl.magnitude;
                fl.Normalize();

                VInt3 targetPos = lateralPos;
                //根据目标位置对飞行核心位置做一个矫正
                if (fl.x < 0)
                {
                    centerPos = VInt3.Pop(targetPos.x + 2000, targetPos.y, targetPos.z + 6000);
                }
                else
                {
                    centerPos = VInt3.Pop(targetPos.x - 2000, targetPos.y, targetPos.z + 6000);
                }

                // Shorter throws step faster per tick. Up to 2000 gives 80 (13 ticks to reach
                // 1000), 2001 to 4000 gives 70, 4001 to 6000 gives 60, and anything longer gives
                // 40 (25 ticks).
                allLen = length;
                addRate = 40;
                if (allLen <= 2000)
                {
                    addRate = 80;
                }
                else if (allLen > 2000 && allLen <= 4000)
                {
                    addRate = 70;
                }
                else if (allLen > 4000 && allLen <= 6000)
                {
                    addRate = 60;
                }
            }
            else
            {
                // Any other flyMode, such as 0, uses the base straight mover with OnMoveComplete
                // as its callback. Without a target position, no move is started.
                if (lateralPos != null)
                {
                    MoveToLockY(lateralPos, OnMoveComplete);
                }
            }
        }

        private void CreateObject()
        {
            //飞行特效
            poolEffectId = GetInt("fly_effectId");
            //战斗参数「IsChangeByParam」
            bool isChangeByParam = GetBool("isChangeByParam");
            if (isChangeByParam)
            {
                int newEffect = entityData.skill.GetSkillParamsInt("flyEffectId");
                if (newEffect != 0)
                {
                    poolEffectId = newEffect;
                }
            }
            gameObject = null;
            bool isCreate = false;
            if (gameObject == null)
            {
                BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
                isCreate = true;
            }
            if (isCreate && poolEffectId != 0)
            {
                bool isTop = GetBool("fly_isTop");
                int flyBoneType = (isTop) ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string path = UtilsPath.GetSkillEffect(poolEffectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetEffectPath(path, poolEffectId);
                bulletEffect.SetLayer(flyBoneType, false);

                // get effect scale
                bool isChangeByParamInScale = GetBool("isChangeByParam");
                // effectScale is added to 1, so 0.5 gives a uniform scale of 1.5, while 0 leaves
                // the effect unscaled.
                if (isChangeByParamInScale)
                {
                    float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
                    if (effectScale != 0)
                    {
                        float paramScale = effectScale + 1;
                        bulletEffect.SetScale(paramScale, paramScale, paramScale);
                    }
                }

                VInt3 offsetPos = GetVInt3("fly_offsetPos");
                // Only the y of fly_offsetPos is applied to the effect, converted from thousandths
                // to Unity units; x and z go into the entity position in Create.
                bulletEffect.SetPos(0.000f, offsetPos.y * 0.001f, 0.000f);
                bulletEffect.BindParent(tposeTransform);
                bool fly_isDirectionFlip = GetBool("fly_isDirectionFlip");
                // Mirrors the effect on x when needed. If the releaser faces +x, it flips for
                // group 1; otherwise it flips for groups other than 1, and only outside the new
                // PvP mode.
                if (fly_isDirectionFlip)
                {
                    int groupIndex = battlePvpProxy.groupIndex;
                    VInt3 releaseForward = battleEntityProxy.GetEntity(entityData.relId).GetForward();
                    bool isFlip = false;
                    if (releaseForward.x > 0)
                    {
                        isFlip = (groupIndex == 1);
                    }
                    else
                    {
                        isFlip = (!(BattleDefine.isNewPvp) && (groupIndex != 1));
                    }
                    if (isFlip)
                    {
                        int val = 1;
                        bulletEffect.SetScale(-val, val, val);
                    }
                }

                bulletEffect.Play();
            }

            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("旋转分裂攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }
        }

        /// <summary>
        /// Spawns the end-point effect at the frame target position plus targetPos_offsetPos and
        /// hands it to EffectManager as a hosted effect. An effect id of 0 after the param override
        /// returns early, which skips the sound too.
        /// </summary>
        private void ShowTargetPosEffect()
        {
            //终点特效
            int effectId = GetInt("targetPos_effectId");
            //战斗参数「IsChangeByParam」
            bool isChangeByParam = GetBool("isChangeByParam");
            if (isChangeByParam)
            {
                int newEffect = entityData.skill.GetSkillParamsInt("targetPosEffectId");
                if (newEffect != 0)
                {
                    effectId = newEffect;
                }
            }
            if (effectId == 0)
                return;

            int groupIndex = entityData.groupIndex;
            Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
            int soundId = GetInt("targetPos_audioId");
            VInt3 targetPos = GetFrameTargetPos();
            bool isTop = GetBool("targetPos_isTop");
            int boneType = (isTop) ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            string path = UtilsPath.GetSkillEffect(effectId);
            SimpleEffect effect = new SimpleEffect(groupIndex);
            effect.SetEffectPath(path, effectId);
            effect.SetLayer(boneType, false);

            // Durations are configured in milliseconds and passed in seconds, so 1500 becomes 1.5.
            float lastTime = GetInt("targetPos_lastTime") * 0.001f;
            float delayTime = GetInt("targetPos_waitTime") * 0.001f;
            effect.SetTime(lastTime, delayTime);

            VInt3 offsetPos = GetVInt3("targetPos_offsetPos");
            bool isFlip = battleProxy.IsFlipBattle();
            // In a flipped battle the z offset is mirrored. Positions are in thousandths, so x
            // 2500 with offset 500 lands at 3.0.
            int dz = (isFlip) ? -offsetPos.z : offsetPos.z;
            effect.SetPos((targetPos.x + offsetPos.x) * 0.001f, (targetPos.y + offsetPos.y) * 0.001f, (targetPos.z + dz) * 0.001f);

            if (isChangeByParam)
            {
                float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
                if (effectScale != 0)
                {
                    float paramScale = effectScale + 1;
                    effect.SetScale(paramScale, paramScale, paramScale);
                }
                int gotoNewAudioId = entityData.skill.GetSkillParamsInt("targetPosSoundId");
                if (gotoNewAudioId != 0)
                {
                    soundId = gotoNewAudioId;
                }
            }

            effect.BindParent(parent);
            effect.Play();
            EffectManager.Instance.AddHostingEffect(effect);

            if (soundId != 0 && battlePvpProxy.IsPlaySound(groupIndex, soundId))
            {
                CSSoundManager.Instance.PlaySkill(soundId);
            }
        }

        #region 逻辑

        /// <summary>
        /// Cancellation is checked first, so a removed entity neither moves nor attacks. Attack
        /// still runs in the tick the flight completes, at the final position.
        /// </summary>
        public override void UpdateLogic(int delta)
        {
            if (IsCancel())
            {
                return;
            }

            if (!isMoved)
            {
                // Mode 0 uses the base straight mover, mode 4 the lob, and every other mode the
                // vertical or sideways Bezier arc.
                switch (flyMode)
                {
                    case 0:
                        UpdateMoveLogic(delta);
                        break;
                    case 4:
                        UpdateParabolaLogic(delta);
                        break;
                    default:
                        UpdateArcMoveLogic(delta);
                        break;
                }
            }
            Attack(delta);
        }

        private void UpdateArcMoveLogic(int delta)
        {
            // Progress grows with move_speed and delta. For example, speed 600 and delta 50 add 30
            // thousandths per tick, so a curve starting at 100 needs 30 ticks.
            int va = IntMath.Divide((int)GetTotalAttr(BattleDefine.Attr.move_speed) * delta, 1000);
            curRate += va;
            if (curRate > 1000)
            {
                curRate = 1000;
            }
            int x, y, z;
            BattleUtils.GetBezierCurveNextPos(curRate, beginPos, centerPos, flyTargetPos, out x, out y, out z);
            frameTargetPos.Set(x, y, z);
            // The render rotation is aimed at the new point as well, so the visual faces along the
            // curve.
            isUpdateRenderRotate = true;
            renderTargetRotatePos.Set(x, y, z);

            if (curRate >= 1000)
            {
                OnMoveComplete(null);
            }
        }


        //抛物线
        private void UpdateParabolaLogic(int delta)
        {
            //控制速率

            curRate += addRate;
            if (curRate > 1000)
            {
                curRate = 1000;
            }
            int x, y, z;
            BattleUtils.GetBezierCurveNextPos(curRate, beginPos, centerPos, flyTargetPos, out x, out y, out z);

            //缩放
            float dt = curRate / 1000f;
            // Scale follows -1.2·dt² + 1.2·dt + 1: it is 1 at the start, 1.3 at dt 0.5, and back
            // to 1 at the end.
            if (dt > 1)
            {
                dt = 1;
            }
            float startScale = 1;
            float endScale = 1.3f;
            float zoomSpeed = (startScale - endScale) / 0.25f;
            float zoomStep = endScale + 0.25f * zoomSpeed;
            float scale = zoomSpeed * dt * dt - zoomSpeed * dt + zoomStep;
            CustomUnityUtils.SetLocalScaleSingle(transform, scale);
            frameTargetPos.Set(x, y, z);

            if (curRate >= 1000)
            {
                OnMoveComplete(null);
            }
        }

        /// <summary>
        /// Setting isMoved stops further flight updates. The object is hidden and the end effect
        /// shown before removal is requested.
        /// </summary>
        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            isMoved = true;
            SetActive(false);
            ShowTargetPosEffect();
            SetRemove(true);
        }

        /// <summary>
        /// Each tick, searches around the current frame position, along the original cast
        /// direction, for up to the skill's attack number of entities, nearest first. Every id not
        /// hit before takes a skill hit and hit effect and uses one pierce. At zero, the end effect
        /// shows, the entity is removed and any remaining targets are skipped.
        /// </summary>
        private void Attack(int delta)
        {
            int atkNum = entityData.skill.GetAtkNum();
            var range = entityData.skill.GetDmgRange();
            VInt3 frameTargetPos = GetFrameTargetPos();

            SkillRelTransInfo transInfo = new SkillRelTransInfo()
            {
                posX = frameTargetPos.x,
                posY = frameTargetPos.y,
                posZ = frameTargetPos.z,
                dirX = entityData.transInfo.dirX,
                dirZ = entityData.transInfo.dirZ
            };
            BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.target_lately_dis;
            List<int> findEntitys = GeometrySkillSelector.SkillFindEntity(relEntity, range, entityData.skill, transInfo,
                targetNum: atkNum,
                targetPriorityType: priorityType);

            if (findEntitys.Count > 0)
            {
                var hitParam = new BattleHitParam
                {
                    skillId = entityData.skillId,
                    skillLev = entityData.skillLev,
                    groupIndex = entityData.groupIndex,
                };

                foreach (var findEntityId in findEntitys)
                {
                    if (!attackEntitys.Contains(findEntityId))
                    {
                        attackEntitys.Add(findEntityId);

                        //命中
                        battleHitResultCtrl.HitResult(entityData.relId, findEntityId, BattleDefine.HitType.skill, hitParam, entityData.id);
                        battleEffectCtrl.PlayHitEffect(entityData.relId, findEntityId, GetInt("hit_effectId"), GetInt("hit_boneType"), GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime"), GetInt("hitAudioId"));
                        penetrateNum -= 1;
                        if (penetrateNum <= 0)
                        {
                            ShowTargetPosEffect();
                            SetRemove(true);
                            break;
                        }
                    }
                }
            }
            // The pooled list is released on every path, including after the break.
            FindListIntPool.Release(findEntitys);
        }

        /// <summary>
        /// Returns true and unregisters the entity once it is marked for removal, or once the
        /// releaser is missing and the flight has finished. While still flying, a missing releaser
        /// alone does not cancel.
        /// </summary>
        private bool IsCancel()
        {
            bool isCancel = false;
            if (!isMiss && relEntity == null)
            {
                isMiss = true;
            }
            if (!isRemove && isMiss && isMoved)
            {
                isCancel = true;
            }

            if (isRemove || isCancel)
            {
                battleEntityProxy.RemoveAtkEntity(this);
                return true;
            }

            return false;
        }

        public override void SetRemove(bool flag, bool force = false)
        {
            // Acts only when the flag changes, so OnMoveComplete and Attack can both request
            // removal and OnAtkEntityEnd still fires once.
            if (isRemove == flag)
                return;

            isRemove = flag;
            if (isRemove)
            {
                SetActive(false);
                battleEventCtrl.OnAtkEntityEnd(this, entityData.relId, entityData.skill.skillId, GetPos(), false, false);
            }
        }

        #endregion
    }
}
