/*
 * Drives a shock wave skill entity that moves one grid cell per attack interval, from the start
 * grid toward the target grid. Create sets the position, the timers and a preloaded effect. On
 * each interval, UpdateLogic plays the fly effect at the current cell, arms a delayed hit there
 * and steps to the next cell. Attack resolves that hit once the delay runs out. Targets already
 * struck are remembered, so each one is hit at most once per pass. When the wave passes the target
 * grid it either turns back down toward the start grid once, or flags itself for removal, which
 * IsCancel carries out on the next update.
 */
#region using

using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;
using static Game.Bussiness.KvData;

#endregion

namespace Game.Bussiness
{
    public class BattleShockWaveTimeAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Time gathered toward the next step; whatever exceeds attackInterval carries over to the
        /// following step.
        /// </summary>
        private int timeCount = 0;
        /// <summary>
        /// Releasing entity, looked up in Create; once it is null, IsCancel ends this wave.
        /// </summary>
        private BattleBaseEntity relEntity;
        private int poolEffectId;

        private ShockWaveAtkEntityData currentEntityData;

        // 移动方向
        private BattleDefine.Dir attackDir;

        // 当前位于第几个格子
        private int curFlyGrid;

        private int attackInterval;

        private List<BulletEffect> bulletEffects = new List<BulletEffect>();

        /// <summary>
        /// Position of the cell whose hit is pending, in the same integer units as grid positions.
        /// </summary>
        private int attackX;
        private int attackY;
        private int attackZ;

        private int delayTime;
        /// <summary>
        /// Countdown to the pending hit; null means no hit is armed.
        /// </summary>
        private int? attackDelayTime;

        /// <summary>
        /// Ids of targets already hit during the current pass; cleared when the wave turns back so
        /// they can be struck again.
        /// </summary>
        private HashSet<int> dicAttackEntityId = new HashSet<int>();

        public BattleShockWaveTimeAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = (ShockWaveAtkEntityData) entityData;
        }

        /// <summary>
        /// Deletes every effect this entity created, the preloaded one included, before the base
        /// cleanup runs.
        /// </summary>
        protected override void __delete()
        {
            foreach (var item in bulletEffects)
            {
                item.DeleteMe();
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
            BattleUtils.GetEmptyBound(entityData.groupIndex, out this.gameObject, out this.transform,
                out this.tposeTransform);
            relEntity = battleEntityProxy.GetEntity(entityData.relId);

            beginPos = currentEntityData.beginPos;
            endPos = currentEntityData.targetPos;

            // Height comes from the releasing entity, while hits later use beginPos.y.
            InitPos(beginPos.x, relEntity.posY, beginPos.z);
            InitRotate(beginPos, endPos);
            isUpdateRenderRotate = true;

            curFlyGrid = currentEntityData.startGrid;
            attackDelayTime = null;
            attackInterval = currentEntityData.attackInterval;
            this.timeCount = 0;
            delayTime = currentEntityData.attackDelayTime;
            attackDir = BattleDefine.Dir.up;
            isReturn = currentEntityData.isReturn;

            PreloadPlayEffect();

            this.poolEffectId = GetInt("fly_effectId");

            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = $"冲击波攻击实体.[释放ID.{entityData.relId}][id.{entityData.id}]";
            }
        }

        /// <summary>
        /// Builds the fly effect and starts loading it ahead of time, so the first step can play it
        /// without creating one; an effect id of 0 means no effect.
        /// </summary>
        private void PreloadPlayEffect()
        {
            this.poolEffectId = GetInt("fly_effectId");

            if (this.poolEffectId != 0)
            {
                bool isTop = GetBool("fly_isTop");
                int layer = isTop ? Layer.customLayer5 : Layer.customLayer3;

                var effectPath = UtilsPath.GetSkillEffect(this.poolEffectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetEffectPath(effectPath, this.poolEffectId);
                bulletEffect.SetLayer(layer, false);
                bulletEffect.BindParent(MultiPlayer.Instance.GetEffectNode(entityData.groupIndex));
                bulletEffect.LoadEffect();
                bulletEffects.Add(bulletEffect);
            }
        }

        private void PlayEffect(int x, int y, int z)
        {
            this.poolEffectId = GetInt("fly_effectId");
            if (this.poolEffectId != 0)
            {
                // 特效
                if (bulletEffect != null)
                {
                    // Integer coordinates are scaled by 0.001, so an x of 1500 becomes 1.5 in
                    // effect space.
                    bulletEffect.SetPos(x * 1.0f * 0.001f, y * 1.0f * 0.001f, z * 1.0f * 0.001f);
                    bulletEffect.Play();
                    bulletEffect = null;
                }
                else
                {
                    bool isTop = GetBool("fly_isTop");
                    int layer = isTop ? Layer.customLayer5 : Layer.customLayer3;

                    var effectPath = UtilsPath.GetSkillEffect(this.poolEffectId);
                    bulletEffect = new BulletEffect(entityData.groupIndex);
                    bulletEffect.SetIsTop(isTop);
                    bulletEffect.SetEffectPath(effectPath, this.poolEffectId);
                    bulletEffect.SetLayer(layer, false);
                    bulletEffect.BindParent(MultiPlayer.Instance.GetEffectNode(entityData.groupIndex));
                    bulletEffect.SetPos(x * 1.0f * 0.001f, y * 1.0f * 0.001f, z * 1.0f * 0.001f);
                    bulletEffect.Play();
                    // Added to the list so that __delete removes it.
                    bulletEffects.Add(bulletEffect);
                }
            }

            int auidoId = GetInt("fly_effectAudioId");
            if (auidoId != 0)
            {
                // Sound plays only when the proxy allows it for this group and audio id.
                if (battlePvpProxy.IsPlaySound(entityData.groupIndex, auidoId))
                {
                    CSSoundManager.Instance.PlaySkill(auidoId);
                }
            }
        }


        /// <summary>
        /// Turns the wave around: the start grid becomes the end, direction becomes down, the
        /// current cell steps once from where it overran, and the hit history is cleared.
        /// </summary>
        private void ResetReturnData()
        {
            if (battleProxy.IsCooperate())
            {
                currentEntityData.targetGrid = currentEntityData.startGrid;
            }
            else
            {
                currentEntityData.targetGrid = currentEntityData.startGrid; 
            }


            attackDir = BattleDefine.Dir.down;
            curFlyGrid = battleLevelProxy.GetGridByDir(curFlyGrid, attackDir);
            dicAttackEntityId.Clear();
        }

        public override void UpdateLogic(int delta)
        {
            if (IsCancel()) return;

            this.timeCount += delta;
            // Only one step happens per call, even for a large delta; with interval 200 and delta
            // 150, the step fires on the second call and 100 carries over.
            if (this.timeCount >= attackInterval)
            {
                this.timeCount -= attackInterval;

                var tinypos = battleLevelProxy.GetGridPos(curFlyGrid);
                var posX = tinypos.x;
                var posZ = tinypos.z;
                attackX = posX;
                attackY = beginPos.y;
                attackZ = posZ;
                // Arming replaces any hit still pending, so that hit's position and countdown are
                // overwritten.
                attackDelayTime = delayTime;
                PlayEffect(attackX, attackY, attackZ);
                curFlyGrid = battleLevelProxy.GetGridByDir(curFlyGrid, attackDir);
            }

            // The end test below runs only while a hit is armed or has just fired this call, so
            // removal waits for the last hit. A grid of 0 counts as the end. Going up overruns
            // when the index drops below targetGrid; going down, when it rises above it.
            if (attackDelayTime != null)
            {
                // The countdown starts in the same call that armed it; with delay 100 and delta 50
                // the hit lands on the next call.
                attackDelayTime -= delta;
                if (this.attackDelayTime <= 0)
                {
                    attackDelayTime = null;
                    Attack(attackX, attackY, attackZ);
                }

                // 冲击波超出目标格子时返回或移除实体
                if (curFlyGrid == 0 || (curFlyGrid < currentEntityData.targetGrid && attackDir == BattleDefine.Dir.up)
                    || (curFlyGrid > currentEntityData.targetGrid && attackDir == BattleDefine.Dir.down))
                {
                    // isReturn is cleared here, so only the first overrun turns back.
                    if (this.isReturn)
                    {
                        ResetReturnData();
                        this.isReturn = false;
                        this.poolEffectId = GetInt("returnFlyEffectId");
                    }
                    else if (attackDelayTime == null)
                    {
                        // Only flags the entity; IsCancel does the removal and fires the end event
                        // on the next update.
                        this.isRemove = true;
                    }
                    else
                    {
                        // The last cell's hit is still pending: no further step is taken past the end.
                        attackInterval = int.MaxValue;
                    }
                }
            }
        }

        /// <summary>
        /// Finds targets with the skill's damage range and attack count around the given point,
        /// facing the original release direction, then applies a hit and hit effect to each target
        /// not yet struck this pass.
        /// </summary>
        private void Attack(int x, int y, int z)
        {
            RangeInfo range = entityData.skill.GetDmgRange();
            int num = entityData.skill.GetAtkNum();

            SkillRelTransInfo transInfo = new SkillRelTransInfo();
            transInfo.posX = x;
            transInfo.posY = y;
            transInfo.posZ = z;
            transInfo.dirX = entityData.transInfo.dirX;
            transInfo.dirZ = entityData.transInfo.dirZ;

            BattleDefine.TargetPriorityType targetType = BattleDefine.TargetPriorityType.keep;


            var targets = GeometrySkillSelector.SkillFindEntity(relEntity, range, entityData.skill, transInfo, null,
                num, targetType);

            // An empty result still hands the pooled list back before returning.
            if (targets.Count <= 0)
            {
                FindListIntPool.Release(targets);
                return;
            }

            BattleHitParam hitParam = new BattleHitParam()
            {
                skillId = this.entityData.skillId,
                skillLev = entityData.skillLev,
                groupIndex = entityData.groupIndex,
                defenseId = currentEntityData.defenseId
            };
            foreach (var targetId in targets)
            {
                // Skips targets hit earlier in this pass, so overlapping ranges on neighbouring
                // cells do not strike them twice.
                if (!dicAttackEntityId.Contains(targetId))
                {
                    battleHitResultCtrl.HitResult(entityData.relId, targetId, BattleDefine.HitType.skill, hitParam);
                    battleEffectCtrl.PlayHitEffect(entityData.relId, targetId, GetInt("hit_effectId"),
                        GetInt("hit_boneType"), GetBool("hit_isBreakBone"),
                        GetInt("hit_effectLastTime"), GetInt("hitAudioId"));
                    dicAttackEntityId.Add(targetId);
                }
            }

            // The pooled list is released on this path as well as on the empty one.
            FindListIntPool.Release(targets);


            int auidoId = GetInt("fly_effectAudioId");
            if (auidoId != 0)
            {
                if (battlePvpProxy.IsPlaySound(entityData.groupIndex, auidoId))
                {
                    CSSoundManager.Instance.PlaySkill(auidoId);
                }
            }
        }

        /// <summary>
        /// Returns false while the wave is live. Once it is flagged for removal or has lost its
        /// releasing entity, it raises the end event, unregisters itself and returns true, which
        /// stops UpdateLogic.
        /// </summary>
        private bool IsCancel()
        {
            if (!isRemove && relEntity != null)
            {
                return false;
            }

            battleEventCtrl.OnAtkEntityEnd(this, entityData.relId, currentEntityData.shockSkillId, GetPos());
            battleEntityProxy.RemoveAtkEntity(this, true);

            return true;
        }
    }
}
