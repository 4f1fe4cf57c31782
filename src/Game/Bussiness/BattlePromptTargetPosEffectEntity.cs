/*
 * Shows a skill effect at a target position for a configured time, then removes its attack entity.
 * Create works out the lifetime and whether the effect follows an attacking entity, then
 * PlayEffect builds and hosts the effect. UpdateLogic counts logic time toward removal. In follow
 * mode, UpdateMoveRender moves the effect onto the followed entity and shrinks it to zero near the
 * end, while OnEffectLoaded turns on the child animation that UpdateLogic or the follow countdown
 * later turns off.
 */
using System.Collections.Generic;
using UnityEngine;
using ConfigUtils = Game.Bussiness.ConfigUtils;
using UtilsPath = Game.Bussiness.UtilsPath;

namespace Game.Bussiness
{
    // 主要用于在特定的技能目标位置显示一个特效的，当消耗总时间完成后特效就结束
    public class BattlePromptTargetPosEffectEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Logic time since Create, summed from UpdateLogic deltas and compared with lastingTime.
        /// </summary>
        private int timeCount;
        /// <summary>
        /// Render time spent in the closing shrink phase; it starts growing only once less than
        /// hideAnimTime is left.
        /// </summary>
        private int hideTimeCount;
        /// <summary>
        /// Length of the closing shrink window, in the same units as lastingTime.
        /// </summary>
        private int hideAnimTime = 666;
        /// <summary>
        /// Countdown set from endFollowTime by OnReset; while it is nonzero, each render update
        /// clears followEntity and counts down, and reaching zero disables the animation.
        /// </summary>
        private int endFollowAtkEntityTime;// 结束跟随攻击物体的时间
        private int endFollowTime = 100;

        private bool isFollowAtkEntity; // 是否跟随攻击实体
        /// <summary>
        /// Render time spent following; it caps the shrink duration so a short follow also fades
        /// quickly.
        /// </summary>
        private int followLogicTime;    // 逻辑帧跟随时间
        private EffectBase effect;
        private Animation animation = null;
        private float scale;    // 特效的缩放，表现用
        private int effectId;   // 可变的特效
        private bool isFollowEntityAnimation;

        public BattlePromptTargetPosEffectEntity(SkillEntityData entityData):
            base(entityData)
        {

        }

        /// <summary>
        /// endFollowTime is copied here and not in Create, so the zero that Create sets for an
        /// already-hidden follow entity only takes effect if OnReset runs after Create.
        /// </summary>
        public void OnReset()
        {
            endFollowAtkEntityTime = endFollowTime;
        }
        
        public override void Create()
        {
            // The lifetime starts from the entity config's effectLength, default 0, and may be
            // lengthened below.
            lastingTime = GetInt("effectLength", 0);
            timeCount = 0;
            hideTimeCount = 0;
            // Follow mode is chosen only when the skill's extra parameter "类型" equals "攻击跟随".
            this.isFollowAtkEntity = (ConfigUtils.GetParamString(entityData.skill.GetBaseConfig().extra_param, "类型") == "攻击跟随"); // 类型.跟随攻击实体
            if( isFollowAtkEntity )
            {
                followEntity = entityData.skill.GetFollowEntity();
                followLogicTime = 0;
                if (followEntity != null && followEntity.isStartHide)
                {
                    endFollowTime = 0;
                }
            }

            // 从技能配置中读取出持续时间等参数
            if (this.GetBool("isChangeByParam"))
            {
                int paramLastingTime = entityData.skill.GetSkillParamsInt("lastingTime", 0);
                if( paramLastingTime != 0 )
                {
                    // A nonzero skill parameter is added to, not substituted for, the configured
                    // length; for example 2000 plus 500 gives 2500.
                    lastingTime += paramLastingTime;
                }
            }

            // Runs after lastingTime is final because PlayEffect passes it to the effect as its
            // display time.
            PlayEffect();
        }

        public override void UpdateLogic(int delta)
        {
            // Removal is requested once the accumulated time reaches lastingTime, but the rest of
            // this update still runs.
            timeCount += delta;
            if( timeCount >= lastingTime )
            {
                battleEntityProxy.RemoveAtkEntity(this, true);
            }

            // If the followed entity is gone after the animation was started, the animation is
            // disabled once and the flag cleared so this does not repeat.
            if( isFollowEntityAnimation && isFollowAtkEntity)
            {
                if( followEntity == null)
                {
                    if(animation != null )
                    {
                        animation.enabled = false;
                    }
                    isFollowEntityAnimation = false;
                }
            }
        }

        public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
        {
            if( isFollowAtkEntity ) // 跟随攻击实体
            {
                if (followEntity != null )
                {
                    followLogicTime += intDelta;
                    VInt3 followPos = followEntity.GetPos();
                    // Positions are in thousandths, so 12000 on x becomes 12.0 in world units; y
                    // is passed as null and left unchanged.
                    if (effect != null) effect.SetPos(followPos.x * 0.001f, null, followPos.z * 0.001f);
                }

                if( endFollowAtkEntityTime != 0 )
                {
                    followEntity = null;
                    endFollowAtkEntityTime -= intDelta;
                    if( endFollowAtkEntityTime <= 0 )
                    {
                        endFollowAtkEntityTime = 0;
                        if (animation != null)
                        {
                            animation.enabled = false;
                        }
                    }
                }

                if ( (lastingTime - timeCount) < hideAnimTime ) // 还剩余一段时间（比如是剩余1秒时）就激活这个逻辑
                {
                    hideTimeCount += intDelta;
                    int calHideTotalTime = Mathf.Min( hideAnimTime, followLogicTime ); // 跟随时间和配置时间的最小值为依据
                    // Example: if followLogicTime is 400 and hideTimeCount is 200, the total is
                    // min(666, 400) = 400, so progress is 0.5 and scale is 0.5; later frames clamp
                    // it at 0.
                    float progress = 1f * hideTimeCount / calHideTotalTime;  // 算得比例
                    scale = Mathf.Max( 1f - progress, 0f );
                    if (effect != null) effect.SetScale(null, null, scale); // 比例越来越小，最低到0
                }
            }
        }

        // 用于此特效类对应的可见物体绑定特效表现
        private void PlayEffect()
        {
            // The related entity supplies the base id used to pick a parameter-driven effect id.
            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(entityData.relId);
            Transform effectNode = MultiPlayer.Instance.GetEffectNode(entityData.groupIndex);
            // Effect id precedence: the config effectId, then a nonzero result from
            // GetEffectIdByParam, then a nonzero targetPosEffectId, which overrides both.
            effectId = GetInt("effectId", 0);
            if (this.GetBool("isChangeByParam"))
            {
                List<int> temp = entityData.skill.GetSkillParamsArrayInt("effectParam");
                if (temp != null)
                {
                    var effect = BattleUtils.GetEffectIdByParam(relEntity.entityData.baseId, entityData.skill.skillId, temp , effectId);
                    if (effect != 0)
                    {
                        effectId = effect;
                    }
                }

                int targetPosEffectId = entityData.skill.GetSkillParamsInt("targetPosEffectId", 0);
                if (targetPosEffectId != 0)
                {
                    effectId = targetPosEffectId;
                }
            }
            // With no effect id nothing is created, so the effect field stays null and the render
            // code's null checks skip it.
            if ( effectId == 0)
            {
                return;
            }
            int delayShowTime = GetInt("delayShowTime", 0);
            // The isTop flag both sets the effect's top flag and selects customLayer5 instead of
            // customLayer3.
            int effectLayer = this.GetBool("isTop") ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            string effectName = UtilsPath.GetSkillEffect(effectId);

            SimpleEffect simpleEffect = new SimpleEffect(entityData.groupIndex);
            simpleEffect.SetIsTop(this.GetBool("isTop"));
            simpleEffect.SetIsBottom(this.GetBool("isBottom"));
            simpleEffect.SetEffectPath(effectName, effectId);
            if (this.GetBool("isRotate"))
            {
                int dirX = entityData.transInfo.dirX;
                int dirZ = entityData.transInfo.dirZ;
                // A followed entity's facing replaces this entity's own direction, so the effect
                // turns with what it follows.
                if (isFollowAtkEntity && followEntity != null)
                {
                    dirX = followEntity.GetEntityData().transInfo.dirX;
                    dirZ = followEntity.GetEntityData().transInfo.dirZ;
                }
                // A zero direction is skipped because LookRotation cannot build a rotation from a
                // zero vector; only the yaw is applied.
                if (dirX != 0 || dirZ != 0)
                {
                    Vector3 eulerAngles = Quaternion.LookRotation(new Vector3(dirX, 0, dirZ)).eulerAngles;
                    simpleEffect.SetRotate(null, eulerAngles.y, null);
                }
            }

            // 特效放置位置
            float posX = entityData.transInfo.posX * 0.001f;
            float posY = entityData.transInfo.posY * 0.001f;
            float posZ = entityData.transInfo.posZ * 0.001f;

            VInt3 effectOffsetPos = GetVInt3("offsetPos");
            // The offset is in thousandths, as transInfo is.
            simpleEffect.SetPos(posX + effectOffsetPos.x * 0.001f, posY + effectOffsetPos.y * 0.001f, posZ + effectOffsetPos.z * 0.001f);

            // lastingTime and delayShowTime are converted from thousandths to seconds, so 2500
            // becomes 2.5.
            simpleEffect.SetTime(lastingTime * 0.001f, delayShowTime * 0.001f);
            simpleEffect.SetLayer(effectLayer, false);

            // 获取预设的缩放参数
            float scale = 1f;
            int changeScale = GetInt("changeScale", 0);
            if (changeScale != 0)
            {
                // changeScale is in thousandths; 1500 gives 1.5.
                scale = changeScale * 0.001f;
            }
            if (this.GetBool("isChangeByParam"))
            {
                float changpScale = entityData.skill.GetSkillParamsFloat("effectScale");
                if (changpScale != 0f)
                {
                    // The skill's effectScale is a relative increase: with no preset scale, 0.2
                    // gives 1.2; with a preset 1.5, it gives 1.5 × 1.2 = 1.8.
                    if (scale == 1)
                    {
                        scale = changpScale + 1;
                    }
                    else
                    {
                        scale *= changpScale + 1;
                    }
                }
            }

            if ( scale != 1f )
            {
                simpleEffect.SetScale(scale, scale, scale);
            }

            // Only in follow mode is the effect kept in the field, so UpdateMoveRender can move
            // and shrink it; otherwise EffectManager alone holds it.
            if( isFollowAtkEntity ) // 跟随攻击实体时进行特效加载完成后处理
            {
                simpleEffect.SetEffectLoadCallback(OnEffectLoaded);
                effect = simpleEffect;
            }

            simpleEffect.BindParent(effectNode);
            simpleEffect.Play();
            EffectManager.Instance.AddHostingEffect(simpleEffect);
        }

        /// <summary>
        /// Called after the effect asset loads; it enables the Animation on the child named
        /// "texiao". Either branch sets isFollowEntityAnimation so UpdateLogic can disable the
        /// animation once the followed entity is gone.
        /// </summary>
        private void OnEffectLoaded(GameObject obj)
        {
            // 给影响范围的特效播放动作
            if( BattleDefine.MaxCSharOptimize && BaseUtils.CSVersionToNum() >= 10802 )
            {
                animation = CustomUnityUtils.SetAnimationEnabled(effect.effectTransform, "texiao", true);
                isFollowEntityAnimation = true;
            }
            else
            {
                animation = effect.effectTransform.Find("texiao").GetComponent<Animation>();
                if (animation)
                {
                    animation.enabled = true;
                }
                isFollowEntityAnimation = true;
            }
        }
    }
}
