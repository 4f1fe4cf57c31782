/*
 * Implements a stationary area entity that, at a fixed interval, finds targets around its start
 * point, hits each one and draws a linking effect toward it. Create positions it at
 * LaserBallAtkEntityData.beginPos and sets its lifetime. UpdateLogic accumulates time, calls
 * Attack when the interval elapses, and flags removal when the lifetime runs out or, if
 * configured, when the releasing entity is gone. Removal takes effect on the following tick, when
 * UpdateLogic hands the entity back to the proxy.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleLaserBallAtkEntity : BattleBaseAtkEntity
    {
        #region Variable

        /// <summary>
        /// Typed view of entityData. The cast in the constructor throws InvalidCastException if the
        /// data is of another type.
        /// </summary>
        private LaserBallAtkEntityData currentEntityData;
        private int lastingTimeMax;
        private int attackInterval;
        private int effectId;
        private BattleBaseEntity relEntity;
        private bool isWaitAtkEntityFinish;

        #endregion

        #region System

        public BattleLaserBallAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = (LaserBallAtkEntityData)entityData;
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

        #endregion

        #region Interface

        /// <summary>
        /// lastingTimeMax starts from the lastTime config and, when isChangeByParam is on, is
        /// extended by a nonzero lastingTime param.
        /// </summary>
        public override void Create()
        {
            this.CreateObject();
            VInt3 pos = currentEntityData.beginPos;
            InitPos(pos.x, pos.y, pos.z);

            lastingTimeMax = GetInt("lastTime");
            attackInterval = 0;
            lastingTime = 0;
            if (GetBool("isChangeByParam"))
            {
                // This local shadows the lastingTime field; only lastingTimeMax is changed.
                int lastingTime = entityData.skill.GetSkillParamsInt("lastingTime");
                if (lastingTime != 0)
                {
                    lastingTimeMax += lastingTime;
                }
            }

            relEntity = BattleBaseAtkEntity.battleEntityProxy.GetEntity(entityData.relId);

            this.isWaitAtkEntityFinish = this.GetBool("isWaitAtkEntityFinish");
        }

        private void CreateObject()
        {
            BattleUtils.GetEmptyBound(entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);

            if (Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("激光球攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }
        }

        /// <summary>
        /// Holds the most recent distance-scaling callback; each PlayEffect call replaces it.
        /// </summary>
        private Action<object> cb;

        /// <summary>
        /// Builds a UnitEffect running from this entity to one target. Each hit in Attack calls it,
        /// so every attack spawns one effect per target hit.
        /// </summary>
        void PlayEffect(BattleBaseEntity targetEntity)
        {
            this.effectId = GetInt("effectId");
            if (GetBool("isChangeByParam"))
            {
                int cryLinkEffectId = entityData.skill.GetSkillParamsInt("cryLinkEffectId"); // 决斗场大招效果
                if (cryLinkEffectId != 0)
                {
                    this.effectId = cryLinkEffectId;
                }
            }
            int layer = this.GetBool("isTop") ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            string resPath = UtilsPath.GetSkillEffect(this.effectId);
            int groupIndex = entityData.groupIndex;

            var unitEffect = new UnitEffect(groupIndex);
            unitEffect.BindStaticEntity(this);
            unitEffect.BindStaticTargetEntity(targetEntity);
            unitEffect.SetIsTop(this.GetBool("isTop"));
            unitEffect.SetIsBottom(GetBool("isBottom"));
            unitEffect.SetEffectPath(resPath, effectId);
            VInt3 offsetPos = GetVInt3("offsetPos");
            float posX = offsetPos.x * 0.001f;
            float posY = offsetPos.y * 0.001f;
            float posZ = offsetPos.z * 0.001f;

            // Hero step offsets, taken from BattleHeroEntity.dicStepEffectPosData, replace the
            // configured offset. Otherwise the OneMove and TwoMove steps enlarge it by 1.2; for
            // example, 1000 thousandths becomes 1.2 units.
            if (GetBool("isHeroStepOffset"))
            {
                Vector3 targetOffset = BattleHeroEntity.dicStepEffectPosData[currentEntityData.relStep];
                posX = targetOffset.x;
                posY = targetOffset.y;
                posZ = targetOffset.z;
            }
            else
            {
                int step = currentEntityData.relStep;
                if (step == (int)HeroStepDefine.Step.OneMove || step == (int)HeroStepDefine.Step.TwoMove)
                {
                    posX *= 1.2f;
                    posY *= 1.2f;
                    posZ *= 1.2f;
                }
            }

            // A flipped battle always mirrors z. A PVP-flipped entity mirrors z only when boneType
            // is 4.
            if (battleProxy.IsFlipBattle())
            {
                posZ = -posZ;
            }
            else if (battleProxy.IsPvpFlipEntity(groupIndex) && GetInt("boneType") == 4)
            {
                posZ = -posZ;
            }

            unitEffect.SetPos(posX, posY, posZ);

            if (GetBool("isRotate"))
            {
                // Points the effect's yaw from beginPos toward the target's current position. A
                // zero direction falls back to +z because a look rotation needs a nonzero vector.
                Action<object> rotateCb = (obj) =>
                {
                    Vector3 forward = new Vector3(0, 0, 1);
                    if (unitEffect.staticTargetEntity != null && unitEffect.staticTargetEntity.isValid && this.isValid)
                    {
                        VInt3 curPos = currentEntityData.beginPos;
                        var targetPos = unitEffect.staticTargetEntity.GetPos();
                        forward.x = (targetPos.x - curPos.x);
                        forward.z = (targetPos.z - curPos.z);
                        if (forward.x == 0 && forward.z == 0)
                        {
                            forward = new Vector3(0, 0, 1);
                        }
                        Vector3 r = Quaternion.LookRotation(forward).eulerAngles;
                        unitEffect.SetRotate(null, r.y, null);
                    }
                };
                // Applied once immediately, then handed to the effect's timer while both entities
                // are valid.
                rotateCb.Invoke(null);
                if (unitEffect.staticTargetEntity != null && unitEffect.staticTargetEntity.isValid && this.isValid)
                {
                    unitEffect.AddTimer(0, 0, rotateCb);
                }
            }
            unitEffect.SetBone(GetInt("boneType"), GetBool("isBreakBone"));
            var waitTime = 0;
            var effectTime = GetInt("effectLastTime");
            
            unitEffect.SetTime(effectTime * 0.001f, waitTime * 0.001f);
            unitEffect.SetLayer(layer, false);
            unitEffect.BindEntity(this, false);

            float scaleZ = 1;
            var importantStr = ConfigUtils.GetParamString(entityData.skill.GetBaseConfig().extra_param, "特效缩放Z");
            // The 特效缩放Z param switches on distance scaling: z scale is the XZ distance divided by
            // the 特效长度 param. For example, a distance of 6000 with a divisor of 2000 gives a scale
            // of 3.
            if(importantStr == "距离")
            {
                cb = (obj) =>
                {
                    if (unitEffect.staticTargetEntity != null && unitEffect.staticTargetEntity.isValid && this.isValid)
                    {
                        VInt3 curPos = currentEntityData.beginPos;
                        var targetPos = unitEffect.staticTargetEntity.GetPos();

                        var beishu = ConfigUtils.GetParamInt(entityData.skill.GetBaseConfig().extra_param, "特效长度", 0);

                        var length = (float)Math.Sqrt((targetPos.x - curPos.x) * (targetPos.x - curPos.x) + (targetPos.z - curPos.z) * (targetPos.z - curPos.z)) / beishu * 1;
                        scaleZ = length;
                        unitEffect.SetScale(null, null, scaleZ);
                    }
                };
                cb.Invoke(null);
                if (unitEffect.staticTargetEntity != null && unitEffect.staticTargetEntity.isValid && this.isValid)
                {
                    unitEffect.AddTimer(0, 0, cb);
                }
            }

            base.AddEffect(unitEffect);
            unitEffect.Play();
        }

        /// <summary>
        /// A tick first honors a pending removal, then accumulates time, attacks, and checks the
        /// end conditions.
        /// </summary>
        public override void UpdateLogic(int delta)
        {
            if (isRemove)
            {
                battleEntityProxy.RemoveAtkEntity(this, true);
                return;
            }
            this.lastingTime += delta;
            this.attackInterval += delta;
            int attackInterval = GetInt("attackInterval");
            if (this.attackInterval >= attackInterval)
            {
                Attack();
                // Subtracting the interval, rather than resetting the counter, keeps the
                // remainder. With an interval of 500 and ticks of 66, the 8th tick reaches 528,
                // attacks, and carries 28 forward. At most one attack happens per tick.
                this.attackInterval -= attackInterval;
            }

            // When isWaitAtkEntityFinish is set, the entity ends as soon as the releasing entity
            // can no longer be found.
            if (this.isWaitAtkEntityFinish && battleEntityProxy.GetEntity(this.entityData.relId) == null)
            {
                SetRemove(true);
            }

            if (this.lastingTime >= lastingTimeMax)
            {
                SetRemove(true);
            }
        }

        /// <summary>
        /// Only sets the flag, without deactivating the object. Calls to SetRemove(true) in this
        /// class bind to this overload, and UpdateLogic removes the entity on its next tick.
        /// </summary>
        public void SetRemove(bool flag)
        {
            this.isRemove = flag;
        }

        /// <summary>
        /// 攻击
        /// </summary>
        private void Attack()
        {
            RangeInfo range = entityData.skill.GetDmgRange();
            int targetNum = entityData.skill.GetAtkNum();
            var skillInfo = entityData.skill.GetConfig();
            var baseSkillInfo = entityData.skill.GetBaseConfig();
            FindEntityParam findParams = FindEntityParamPool.Get();
            findParams.targetType = (BattleDefine.TargetType)skillInfo.target_type;
            findParams.targetNum = targetNum;
            findParams.targetPriorityType = (BattleDefine.TargetPriorityType)skillInfo.priority_type;
            findParams.secondTargetPriorityType = (BattleDefine.TargetPriorityType)skillInfo.second_priority_type;
            findParams.SetEntity(this);
            findParams.group = entityData.group;
            findParams.skillId = entityData.skillId;
            findParams.skillLev = entityData.skillLev;
            findParams.targetFilter = skillInfo.target_filter;
            findParams.atkType = (BattleDefine.AtkType)baseSkillInfo.atk_type;
            findParams.isBallistic = baseSkillInfo.is_ballistic;
            findParams.attrDmgType = baseSkillInfo.dmg_type;
            findParams.specSign = skillInfo.spec_sign;
            findParams.transInfo = new SkillRelTransInfo();
            findParams.transInfo.posX = currentEntityData.beginPos.x;
            findParams.transInfo.posY = currentEntityData.beginPos.y;
            findParams.transInfo.posZ = currentEntityData.beginPos.z;
            findParams.centerGrid = battleLevelProxy.PosToGrid(findParams.transInfo.posX, findParams.transInfo.posZ);

            var operateType = FindEntityDefine.OperateType.atk;

            List<int> targetList = GeometryFindEntity.GetEntityByRange(findParams, range, operateType);
            // The search parameters are returned to the pool right after use; the result list is
            // used afterward.
            FindEntityParamPool.Release(findParams);
            // 寻找目标
            if (targetList.Count == 0)
            {
                return;
            }
            int hitEffectId = GetInt("hit_effectId");
            // A nonzero hitEffectId skill param replaces the configured hit effect regardless of
            // isChangeByParam.
            int modHitEffectId = entityData.skill.GetSkillParamsInt("hitEffectId");
            if(modHitEffectId != 0)
            {
                hitEffectId = modHitEffectId;
            }
            BattleHitParam bat = new BattleHitParam
            {
                skillId = entityData.skillId,
                skillLev = entityData.skillLev,
                groupIndex = this.entityData.groupIndex,
                
            };
            bat.SetEntity(this);
            foreach (int targetId in targetList)
            {
                var target = battleEntityProxy.GetEntity(targetId);
                if (target != null)
                {
                    this.PlayEffect(target);
                    battleHitResultCtrl.HitResult(entityData.relId, targetId, BattleDefine.HitType.skill, bat, 0);
                    battleEffectCtrl.PlayHitEffect(entityData.relId, targetId,
                        hitEffectId, GetInt("hit_boneType"), GetBool("hit_isBreakBone"),
                        GetInt("hit_effectLastTime"), GetInt("hitAudioId"));
                }
            }
        }

        #endregion
    }
}
