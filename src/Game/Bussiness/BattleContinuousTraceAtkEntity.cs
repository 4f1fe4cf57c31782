/*
 * Runs a stationary skill object at the caster, aimed at one target, that hits that target
 * repeatedly on a timer while a caster-bound visual effect plays. Create checks the caster and
 * target, sets up the timing and starts the effect. UpdateLogic then calls Attack every tick until
 * IsCancel reports the entity flagged, or the caster or target no longer able to act or be hit,
 * and removes it then. __delete tells the linked skill-tree action that the attack is finished and
 * destroys the effect.
 */
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    // 持续追踪技能实体
    public class BattleContinuousTraceAtkEntity : BattleBaseAtkEntity
    {
        private int timeCount = 0; //计算流逝的时间
        private int hitTime = 0; //计算流逝的时间
        private int attackTime = 0; //攻击间隔时间
        private bool isMiss = false; // 是否无效
        private UnitEffect unitEffect;
        private Transform relBone;
        private Transform targetBone;

        public BattleContinuousTraceAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = entityData as ContinuousTraceEntityData;
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        protected override void __delete()
        {
            if (this.skillTreeAction != null)
            {
                this.skillTreeAction.SetAttackCompleted();
            }

            if (unitEffect != null)
            {
                unitEffect.DeleteMe();
                unitEffect = null;
            }

            base.__delete();
        }

        private ContinuousTraceEntityData currentEntityData;
        private BattleBaseEntity targetEntity;
        private BattleHeroEntity relEntity;

        // 符文数据
        private int maxAttackNum;
        private RangeInfo atkRange;
        private int currentAttackNum;
        public ActionContinuousTraceAttack skillTreeAction;

         public override void Create()
        {
            // The explicit cast throws if the caster entity is not a BattleHeroEntity; a missing
            // caster only flags removal.
            relEntity = (BattleHeroEntity) BattleBaseAtkEntity.battleEntityProxy.GetEntity(currentEntityData.relId);
            if (relEntity == null)
            {
                isRemove = true;
                return;
            }

            attackTime = this.GetInt("attack_interval");
            // Starting the counter at the interval makes the first hit land on the first tick,
            // unless the extra time below lengthens attackTime.
            timeCount = this.GetInt("attack_interval");
            // For baseId 20004, each special attribute with way 0 adds its value to the interval.
            // Example: interval 500 plus one value 100 gives 600, so the first hit comes after 100
            // of delta.
            if (relEntity.GetEntityData().baseId == 20004)
            {
                foreach (var data in relEntity.GetEntityData().specialAttr)
                {
                    if (data.way == 0)
                    {
                        attackTime += IntMath.DivideFloor(data.value, 1);
                    }
                }
            }
            if (currentEntityData.targetId != 0)
            {
                targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
                if (targetEntity == null)
                {
                    isRemove = true;
                    return;
                }

                if (targetEntity.IsRoleStrategy())
                {
                    // Against a strategy role, the hit limit drops to 40% rounded up. Example: 5
                    // becomes 2, and 6 becomes 3.
                    maxAttackNum = IntMath.DivideCeil(maxAttackNum * 40, 100);
                }
            }
            else
            {
                isRemove = true;
                return;
            }

            this.atkRange = entityData.skill.GetAtkRange();

            CreateObject();

            var posA = relEntity.GetPos();
            var posB = currentEntityData.targetPos;

            this.InitPos(posA.x, relEntity.posY, posA.z);
            // The entity faces the stored target position once and never moves.
            this.InitRotate(posA, posB);
            PlayUnitEffect();
        }

        public void CreateObject()
        {
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);

            if (Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = $"持续追踪攻击实体.[释放ID.{entityData.relId}][id.{entityData.id}]";
            }
        }

        public override void UpdateLogic(int delta)
        {
            if (IsCancel())
            {
                battleEntityProxy.RemoveAtkEntity(this);
                return;
            }

            Attack(delta);
        }

        private void Attack(int delta)
        {
            timeCount += delta;
            hitTime += delta;

            if (timeCount < attackTime)
            {
                return;
            }

            // The counter resets to 0 and the overshoot is discarded. Example: with attackTime 500
            // and delta 66, a hit fires at 528 and the next one needs another eight ticks.
            timeCount = 0;

            var hitParam = new BattleHitParam()
            {
                skillId = entityData.skillId,
                skillLev = entityData.skillLev,
                groupIndex = entityData.groupIndex,
            };

            battleHitResultCtrl.HitResult(entityData.relId, entityData.targetId, BattleDefine.HitType.skill, hitParam);
            battleEffectCtrl.PlayHitEffect(entityData.relId, entityData.targetId, GetInt("hit_effectId", 0),
                GetInt("hit_boneType", 0), GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime"), GetInt("hitAudioId", 0));

            currentAttackNum += 1;

            if (this.currentAttackNum >= maxAttackNum)
            {
                // The flag is acted on by IsCancel in the next UpdateLogic.
                isRemove = true;
            }
        }

        // 是否取消
        private bool IsCancel()
        {
            if (isRemove)
            {
                return true;
            }

            // The caster must still be able to attack, and the target must still be attackable, on
            // every tick.
            if (relEntity == null || !relEntity.CanTakeAttack())
            {
                return true;
            }

            if (targetEntity == null || !targetEntity.CanBeAttack())
            {
                return true;
            }

            return false;
        }

        private void PlayUnitEffect()
        {
            var isTop = GetBool("unitEffect_isTop");
            var effectId = GetInt("unitEffect_id");
            var detal = GetVInt3("unitEffect_offsetPos");
            var layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            var effectPath = UtilsPath.GetSkillEffect(effectId);
            unitEffect = new UnitEffect(relEntity.GetEntityData().groupIndex);
            unitEffect.SetIsTop(isTop);
            unitEffect.SetEffectPath(effectPath, effectId);
            unitEffect.SetPos(detal.x * 0.001f, detal.y * 0.001f, detal.z * 0.001f);
            unitEffect.SetBone(this.GetInt("unitEffect_boneType", 0), GetBool("unitEffect_isBreakBone"));
            // The lifetime is fixed at 999 seconds, so the effect lasts until __delete destroys
            // it; the delay is converted from milliseconds.
            unitEffect.SetTime(999,GetInt("unitEffect_delayShowTime") * 0.001f);
            unitEffect.SetLayer(layer);
            // The effect follows the caster's bone, and its offset in thousandths is converted to
            // scene units.
            unitEffect.BindEntity(relEntity, false);
            unitEffect.Play();
        }
    }
}
