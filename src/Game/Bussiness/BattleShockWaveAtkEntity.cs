/*
 * Runs a shock wave that moves in a straight line from beginPos to targetPos, strikes the entities
 * at its position in one tick, and leaves a trail of flight effects. Create starts the base mover
 * toward the target with OnMoveComplete as its callback. Each tick then handles delayed removal,
 * cancellation, the attack and the move, in that order. After the first grid the wave enters, each
 * new grid spawns another effect, kept in bulletEffects so deletion frees them all. The wave is
 * marked for removal 400 ms after its strike lands, or 400 ms after it reaches the target.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleShockWaveAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Guards against striking the same id twice.
        /// </summary>
        private HashSet<int> dicAttackEntityId = new HashSet<int>();
        /// <summary>
        /// Milliseconds elapsed since the strike landed; the entity is marked for removal at 400.
        /// </summary>
        private int timeCount = 0;
        /// <summary>
        /// Cleared by the first tick that finds any target, because isAttackFinish is set in
        /// Create. That stops further attacks and trail effects.
        /// </summary>
        private bool canAttack = true;
        /// <summary>
        /// Stays null until the first grid entry and is used to skip that entry, so no trail effect
        /// spawns where the wave starts.
        /// </summary>
        private int? passNewGridNum = null;
        private BattleBaseEntity relEntity;
        private int poolEffectId;
        bool isFlip = false;
        bool isAttackFinish = false;
        List<BulletEffect> bulletEffects = new List<BulletEffect>();
        int showOffset = 0;
        /// <summary>
        /// Countdown in milliseconds started on arrival. While it is positive, UpdateLogic does
        /// nothing else.
        /// </summary>
        int? delayRemoveTime = null;
        private ShockWaveAtkEntityData currentEntityData;

        public BattleShockWaveAtkEntity(SkillEntityData entityData)
            : base(entityData)
        {
            currentEntityData = (ShockWaveAtkEntityData)entityData;
        }

        protected override void __delete()
        {
            // Each spawned trail effect is deleted here, because the bulletEffect field holds only
            // the latest one.
            for (int i = 0; i < bulletEffects.Count; i++)
            {
                bulletEffects[i].DeleteMe();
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
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);

            relEntity = battleEntityProxy.GetEntity(entityData.relId);

            beginPos = currentEntityData.beginPos;
            endPos = currentEntityData.targetPos;

            // Starts at beginPos but at the releaser's height, facing the target. The move to
            // endPos keeps y locked and calls OnMoveComplete on arrival.
            InitPos(beginPos.x, relEntity.posY, beginPos.z);
            InitRotate(beginPos, endPos);
            isUpdateRenderRotate = true;
            MoveToLockY(endPos, OnMoveComplete);
            isFlip = true;
            isAttackFinish = true;

            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("冲击波攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }
        }

        protected override void OnEnterNewGrid()
        {
            // The first call sets the counter to 1 and uses it at once, so the first grid is
            // skipped. For example, entering grids A, B and C spawns effects at B and C, provided
            // the wave can still attack.
            if (passNewGridNum == null)
            {
                passNewGridNum = 1;
            }
            if (passNewGridNum > 0)
            {
                passNewGridNum -= 1;
                return;
            }

            if (canAttack)
            {
                PlayEffect();
            }
        }

        void PlayEffect()
        {
            #region 飞行特效
            //飞行特效
            poolEffectId = GetInt("fly_effectId");
            //战斗参数「IsChangeByParam」
            bool isChangeByParam = GetBool("isChangeByParam");
            if (isChangeByParam)
            {
                List<int> lsEffectParams = entityData.skill.GetSkillParamsArrayInt("effectParam");
                if (lsEffectParams != null)
                {
                    // The effect can be replaced by one chosen from the effectParam list using the
                    // releaser's baseId and the skill id; 0 keeps the configured effect.
                    int newEffect = BattleUtils.GetEffectIdByParam(relEntity.entityData.baseId, entityData.skill.skillId, lsEffectParams, poolEffectId);
                    if (newEffect != 0)
                    {
                        poolEffectId = newEffect;
                    }
                }
            }
            if (poolEffectId != 0)
            {
                bool isTop = GetBool("fly_isTop");
                int flyBoneType = (isTop) ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string path = UtilsPath.GetSkillEffect(poolEffectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetEffectPath(path, poolEffectId);
                bulletEffect.SetLayer(flyBoneType,false);
                bulletEffect.BindParent(MultiPlayer.Instance.GetEffectNode(entityData.groupIndex));

                // The effect is parented to the effect node and placed once at the wave's current
                // position, converted from thousandths, so it stays behind as the wave moves on.
                var pos = GetPos();
                int z = pos.z;
                if (showOffset != 0)
                {
                    z += showOffset;
                }
                bulletEffect.SetPos(pos.x * 0.001f, pos.y * 0.001f, z * 0.001f);
                if (isFlip)
                {
                    UnityEngine.Vector3 eulerAngle = GetForwardEulerAngles();
                    bulletEffect.SetRotate(eulerAngle.x, eulerAngle.y, eulerAngle.z);
                    bulletEffect.Play();
                }


                bulletEffects.Add(bulletEffect);
            }
            #endregion
            #region 飞行特效音效
            int flyEffectAudioId = GetInt("fly_effectAudioId");
            if (flyEffectAudioId != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, flyEffectAudioId))
            {
                CSSoundManager.Instance.PlaySkill(flyEffectAudioId);
            }
            #endregion         
        }


        #region 逻辑

        public override void UpdateLogic(int delta)
        {
            if (delayRemoveTime != null)
            {
                // For example, delta 33 from 400 leaves 4 after 12 ticks and drops below zero on
                // the 13th. That sets isRemove, so IsCancel unregisters the entity in the same
                // tick.
                delayRemoveTime -= delta;
                if (delayRemoveTime <= 0)
                {
                    isRemove = true;
                    delayRemoveTime = null;
                }
                else
                {
                    return;
                }
            }

            if (IsCancel())
            {
                return;
            }
            // Post-strike timer: 400 ms after canAttack goes false the entity is marked for
            // removal, even if it has not reached the target.
            if (isAttackFinish)
            {
                if (!canAttack)
                {
                    timeCount += delta;
                    if (timeCount >= 400)
                    {
                        isRemove = true;
                    }
                }
            }

            if (canAttack)
            {
                Attack(delta);
            }

            // Moving after the attack means the search uses the position from the start of this
            // tick.
            UpdateMoveLogic(delta);
        }

        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            ShowTargetPosEffect();
            // Arrival shows the end effect and starts the 400 ms delayed removal instead of
            // removing at once.
            delayRemoveTime = 400;
        }

        /// <summary>
        /// Finds up to the skill's attack number of entities around the current position using the
        /// keep priority. If none are found, the pooled list is released and the wave tries again
        /// next tick. Once any are found, canAttack goes false, making this the wave's only strike.
        /// </summary>
        private void Attack(int delta)
        {
            var range = entityData.skill.GetDmgRange();
            //命中限制
            int atkNum = entityData.skill.GetAtkNum();
            VInt3 pos = GetPos();

            SkillRelTransInfo transInfo = new SkillRelTransInfo()
            {
                posX = pos.x,
                posY = pos.y,
                posZ = pos.z,
                dirX = entityData.transInfo.dirX,
                dirZ = entityData.transInfo.dirZ
            };
            BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.keep;
            List<int> findEntitys = GeometrySkillSelector.SkillFindEntity(relEntity, range, entityData.skill, transInfo,
                targetNum: atkNum,
                targetPriorityType: priorityType);
            if (findEntitys.Count <= 0)
            {
                FindListIntPool.Release(findEntitys);
                return;
            }

            if (isAttackFinish)
            {
                canAttack = false;
            }

            var hitParam = new BattleHitParam
            {
                skillId = entityData.skillId,
                skillLev = entityData.skillLev,
                groupIndex = entityData.groupIndex,
            };

            foreach (var findEntityId in findEntitys)
            {
                if (!dicAttackEntityId.Contains(findEntityId))
                {
                    //命中
                    battleHitResultCtrl.HitResult(entityData.relId, findEntityId, BattleDefine.HitType.skill, hitParam, 0);
                    battleEffectCtrl.PlayHitEffect(entityData.relId, findEntityId, GetInt("hit_effectId"), GetInt("hit_boneType"), GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime"), GetInt("hitAudioId"));
                    dicAttackEntityId.Add(findEntityId);
                }
            }
            FindListIntPool.Release(findEntitys);
            int flyEffectAudioId = GetInt("fly_effectAudioId");
            if (flyEffectAudioId != 0 && battlePvpProxy.IsPlaySound(entityData.groupIndex, flyEffectAudioId))
            {
                CSSoundManager.Instance.PlaySkill(flyEffectAudioId);
            }
        }

        /// <summary>
        /// Unregisters the entity when it is marked for removal or when the releaser could not be
        /// found.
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
        /// Places the end effect at the frame target position with no offset, flip or scale, and
        /// plays no sound.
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

            VInt3 targetPos = GetFrameTargetPos();
            bool isTop = GetBool("targetPos_isTop");
            int boneType = (isTop) ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            string path = UtilsPath.GetSkillEffect(effectId);

            SimpleEffect effect = new SimpleEffect(groupIndex);
            effect.SetIsTop(isTop);
            effect.SetEffectPath(path, effectId);
            effect.SetLayer(boneType, false);

            float lastTime = GetInt("targetPos_lastTime") * 0.001f;
            float delayTime = GetInt("targetPos_waitTime") * 0.001f;
            effect.SetTime(lastTime, delayTime);
            effect.SetPos((targetPos.x) * 0.001f, (targetPos.y) * 0.001f, (targetPos.z) * 0.001f);
            effect.BindParent(parent);

            effect.Play();
            EffectManager.Instance.AddHostingEffect(effect);
        }

        #endregion
    }
}
