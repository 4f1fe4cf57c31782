/*
 * Runs a projectile that flies from its caster, with an offset, to one target, shows an arrival
 * effect and deals one hit with a freshly rolled critical chance. On a critical hit, it relaunches
 * from the caster's current position toward the target, as long as the hit count stays under the
 * configured cycleMax and the target is alive. Otherwise it stops moving and hides. UpdateLogic
 * drives the flight until movement ends, and IsCancel decides when to remove the entity from the
 * proxy. It removes the entity when removal was requested, or when the caster or target became
 * invalid after movement finished.
 */
using UnityEngine;

namespace Game.Bussiness
{
    // 条件循环攻击实体
    public class BattleCondCycleAtkEntity : BattleBaseAtkEntity
    {
        public BattleCondCycleAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            // This explicit cast throws if entityData is not a CondCycleAtkEntityData.
            currentEntityData = (CondCycleAtkEntityData) entityData;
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

        private CondCycleAtkEntityData currentEntityData;
        private bool isMoved = false; // 是否已结束移动
        private bool isMiss = false; // 是否无效
        private int cycleNum = 0; // 发射次数
        private int poolEffectId;
        private BattleBaseEntity targetEntity;
        private BattleHeroEntity relEntity; // 主角实体

        public override void Create()
        {
            // CreateObject runs before relEntity is set; its direction-flip check fetches the
            // caster from the proxy itself.
            CreateObject();
            relEntity = battleEntityProxy.GetEntity(entityData.relId) as BattleHeroEntity;
            targetEntity = battleEntityProxy.GetEntity(entityData.targetId);

            // Both the caster and the target must exist here, because InitBeginPos calls GetPos on
            // them directly.
            InitBeginPos();
        }

        private void InitBeginPos()
        {
            var posA = relEntity.GetPos();
            var posB = targetEntity.GetPos();

            // 设置偏移量
            var detal = GetVInt3("fly_offsetPos");
            // Only the x and z of the configured offset are applied; the height comes from the
            // caster's posY.
            var v3 = VInt3.Pop(detal.x, 0, detal.z);
            posA += v3;
            InitPos(posA.x, relEntity.posY, posA.z);
            InitRotate(posA, posB); // 初始化位置,转向

            // 移动到指定位置
            MoveToLockY(posB, OnMoveComplete);

            // 更新转向
            isUpdateRenderRotate = true;
            // The render facing is aimed at the target position taken at launch and is refreshed
            // on each relaunch.
            renderTargetRotatePos.Set(posB.x, posB.y, posB.z);
        }

        private void CreateObject()
        {
            poolEffectId = GetInt("fly_effectId", 0);
            bool isChangeByParam = GetBool("isChangeByParam");
            if (isChangeByParam)
            {
                // Skill params can override the configured fly effect; a value of 0 keeps the
                // configured one.
                var effectId = currentEntityData.skill.GetSkillParamsInt("flyEffectId", 0);
                if (effectId != 0)
                {
                    poolEffectId = effectId;
                }
            }
            gameObject = null;
            var isCreateObject = false;
            if (gameObject == null)
            {
                BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
                isCreateObject = true;
            }

            if (isCreateObject && poolEffectId != 0)
            {
                var isTop = GetBool("fly_isTop");
                var layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                var effectPath = UtilsPath.GetSkillEffect(poolEffectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetEffectPath(effectPath, poolEffectId);
                bulletEffect.SetLayer(layer);

                // 技能特效特殊属性设置
                if (GetBool("isChangeByParam"))
                {
                    var fSize = currentEntityData.skill.GetSkillParamsFloat("effectScale");
                    if (fSize != 0)
                    {
                        // effectScale is stored as an extra fraction, so 0.5 gives a uniform scale
                        // of 1.5, and 0 leaves the scale alone.
                        var fEffectScale = fSize + 1.0f;
                        bulletEffect.SetScale(fEffectScale, fEffectScale, fEffectScale);
                    }
                }

                bulletEffect.BindParent(tposeTransform);

                // 方向是否发生翻转
                if (GetBool("fly_isDirectionFlip"))
                {
                    var group = BattleBaseAtkEntity.battlePvpProxy.groupIndex;
                    var dir = BattleBaseAtkEntity.battleEntityProxy.GetEntity(entityData.relId).GetForward();
                    var fp = false;
                    // The flip happens when the caster faces +x and the proxy's group is 1, or
                    // when it faces non-positive x, the battle is not new PVP and the group is not
                    // 1. When it applies, this (-1, 1, 1) scale replaces any effectScale scale set
                    // above.
                    if (dir.x > 0)
                    {
                        fp = group == 1;
                    }
                    else
                    {
                        fp = !BattleDefine.isNewPvp && group != 1;
                    }

                    if (fp)
                    {
                        var fp2 = 1;
                        bulletEffect.SetScale(-fp2, fp2, fp2);
                    }
                }

                bulletEffect.Play();
            }

            if (Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = $"循环攻击实体.[释放ID.{entityData.relId}][id.{entityData.id}]";
            }
        }

        // 显示飞行目标点特效
        private void ShowTargetPosEffect()
        {
            var targetPosEffectId = GetInt("targetPos_effectId");
            if (targetPosEffectId == 0)
            {
                return;
            }

            var groupIndex = entityData.groupIndex;
            var effectParent = MultiPlayer.Instance.GetEffectNode(groupIndex);

            var effectId = targetPosEffectId;
            var soundId = GetInt("targetPos_audioId", 0);
            bool isChangeByParam = GetBool("isChangeByParam");
            if (isChangeByParam)
            {
                var effectId2 = currentEntityData.skill.GetSkillParamsInt("targetPosEffectId", 0);
                if (effectId2 != 0)
                {
                    effectId = effectId2;
                }
            }

            // The arrival effect is placed at the frame target position plus the configured
            // offset.
            var framePos = GetFrameTargetPos();

            var isTop = GetBool("targetPos_isTop");
            var layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            var effectPath = UtilsPath.GetSkillEffect(effectId);
            var effect = new SimpleEffect(groupIndex);
            effect.SetEffectPath(effectPath, effectId);
            effect.SetLayer(layer);
            // 时间
            effect.SetTime(GetInt("targetPos_lastTime", 0) * 0.001f, GetInt("targetPos_waitTime", 0) * 0.001f);

            var offsetPos = GetVInt3("targetPos_offsetPos");
            // The z offset is mirrored in flipped battles; positions are in thousandths and scaled
            // by 0.001 to scene units.
            var offsetZ = battleProxy.IsFlipBattle() ? -offsetPos.z : offsetPos.z;
            effect.SetPos((framePos.x + offsetPos.x) * 0.001f, (framePos.y + offsetPos.y) * 0.001f,
                (framePos.z + offsetZ) * 0.001f);

            if (isChangeByParam)
            {
                var fSize = currentEntityData.skill.GetSkillParamsFloat("effectScale");
                if (fSize != 0)
                {
                    var fEffectScale = fSize + 1.0f;
                    effect.SetScale(fEffectScale, fEffectScale, fEffectScale);
                }

                var soundId2 = currentEntityData.skill.GetSkillParamsInt("targetPosSoundId", 0);
                if (soundId2 != 0)
                {
                    soundId = soundId2;
                }
            }

            effect.BindParent(effectParent);
            effect.Play();
            // The effect is handed to EffectManager hosting and is not kept by this entity, so
            // __delete does not clean it up.
            EffectManager.Instance.AddHostingEffect(effect);

            if (soundId != 0 && battlePvpProxy.IsPlaySound(groupIndex, soundId))
            {
                CSSoundManager.Instance.PlaySkill(soundId);
            }
        }

        public override void UpdateLogic(int delta)
        {
            if (IsCancel())
            {
                // IsCancel already performs the removal, so this only skips the tick.
                return;
            }

            if (isMoved == false)
            {
                UpdateMoveLogic(delta);
            }
        }

        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            // 显示飞行目标点特效
            ShowTargetPosEffect();

            // 暴击
            var skillCrit = currentEntityData.skill.GetConfig().append_crit;
            // 当前角色暴击值
            var casterCrit = (int) relEntity.GetTotalAttr(BattleDefine.Attr.crit);
            // 目标抵抗暴击值
            var targertCritResist = (int) targetEntity.GetTotalAttr(BattleDefine.Attr.crit_resist);
            // 速灵石暴击
            var crit = relEntity.GetSkillSpendCrit(entityData.skillId);
            // Caster crit minus target resist, plus the skill's extra crit and the spend-stone
            // crit, is passed as one value. Example: 300 - 100 + 50 + 0 = 250.
            var isCrit = BattleHelper.ProbPerMilValue(casterCrit - targertCritResist + skillCrit + crit);

            // 伤害
            var hitParam = new BattleHitParam()
            {
                skillId = entityData.skillId,
                skillLev = entityData.skillLev,
                factor = currentEntityData.heroFactor,
                groupIndex = entityData.groupIndex,
                isCrit = isCrit
            };

            // 击中目标
            battleHitResultCtrl.HitResult(entityData.relId, entityData.targetId, BattleDefine.HitType.skill, hitParam,
                entityData.id);
            battleEffectCtrl.PlayHitEffect(entityData.relId, entityData.targetId, GetInt("hit_effectId", 0),
                GetInt("hit_boneType", 0), GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime", 0), GetInt("hitAudioId", 0));
            battleEventCtrl.OnAtkMoveComplete(this, entityData.relId, entityData.skillId, currentEntityData.targetPos);

            cycleNum += 1;

            // Only a critical hit continues the cycle. Example: with cycleMax 3, hits one and two
            // can each relaunch on a crit, but after the third hit 3 < 3 fails, so there are at
            // most three hits. A cycleMax of 0 allows only the first.
            if (isCrit && cycleNum < GetInt("cycleMax") && !targetEntity.IsState(BattleDefine.EntityState.die))
            {
                InitBeginPos();
                return;
            }

            isMoved = true;
            // The entity is hidden but stays registered until IsCancel sees the miss state or a
            // removal request.
            SetActive(false);
        }

        // 是否取消
        private bool IsCancel()
        {
            var result = false;
            // 不确定目标点的攻击, 需要判定目标是否已经无效
            if (isMiss == false)
            {
                if (relEntity == null)
                {
                    isMiss = true;
                }

                if (!isMiss)
                {
                    // A targetId of 0 skips the target checks entirely.
                    if (entityData.targetId != 0)
                    {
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
            }

            // 仅在无效和移动播放完成后, 结束技能
            if (!isRemove && isMiss && isMoved)
            {
                result = true;
            }

            // A miss during flight does not stop the entity; the flight finishes and the hit runs
            // first, and removal waits until isMoved is set.
            if (!isRemove && !result)
            {
                return false;
            }

            battleEntityProxy.RemoveAtkEntity(this);
            return true;
        }

        public override void SetRemove(bool flag, bool force = false)
        {
            // Repeated calls with the same flag do nothing; setting it hides the entity
            // immediately, and IsCancel removes it on the next tick.
            if (isRemove == flag)
            {
                return;
            }

            isRemove = flag;
            if (flag == true)
            {
                SetActive(false);
            }
        }
    }
}
