/*
 * Behaviour-tree action that plays an animation on the releasing entity and keeps running until
 * the configured length has elapsed. It then returns the entity to the stand animation at normal
 * speed. OnStart gathers the name, length and speed from node parameters, lets skill parameters
 * and loop parameters override them, then plays. OnUpdate counts elapsed time, and OnComplete
 * restores the stand animation if the node is cut off while still running.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ActionPlayAnim : BNodeAction
    {
        private int timeCount = 0;
        private int animLength;
        private float playSpeed = 1;
        private string animName;
        private bool isNotResetAnim = false;

        public override void OnAwake()
        {
        }

        protected override void OnStart()
        {
            timeCount = 0;
            animLength = GetInt("animLength");
            animName = GetString("animName");
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            isNotResetAnim = GetBool("isNotResetAnim");

            this.relEntity = battleEntityProxy.GetEntity(input.relEntityId);

            // An immediate release while the entity is already in the skill state plays nothing
            // and sets isNotResetAnim, so OnUpdate succeeds at once.
            if (input.isImmediateRelease && relEntity.IsState(BattleDefine.EntityState.rel_skill))
            {
                isNotResetAnim = true;
                return;
            }

            if (skill.isMeleeMonsterNormalAttack)
            {
                animLength = ((BattleNpcEntity) relEntity).GetConfigData().atk_anim_time;
            }

            //读取技能参数动作相关表格
            if (GetBool("isChangeByParam"))
            {
                // The overrides apply in order, so a later one wins. Example: length 1000,
                // lastingTime 200 and lastingTimeMultiple 2 give 2400, and any non-zero
                // setLastingTime replaces that result.
                int time = skill.GetSkillParamsInt("lastingTime");
                if (time != 0) animLength += time;

                int timeMultiple = skill.GetSkillParamsInt("lastingTimeMultiple");
                if (timeMultiple != 0) animLength *= timeMultiple;

                int setTime = skill.GetSkillParamsInt("setLastingTime");
                if (setTime != 0) animLength = setTime;

                string anim = skill.GetSkillParamsString("animName");
                if (anim != null) animName = anim;
            }
            
            //读取循环参数动作相关表格
            if (GetBool("isChangeByLoop"))
            {
                Dictionary<string, DynamicValueInfo> loopParamInfo = BattleUtils.GetSkillLoopParams(skill);
                if (loopParamInfo != null)
                {
                    string anim = ConfigUtils.GetParamString(loopParamInfo, "animName");
                    if (!string.IsNullOrEmpty(anim))
                    {
                        animName = anim;
                    }
                    int animTime = ConfigUtils.GetParamInt(loopParamInfo, "animTime");
                    if (animTime != 0)
                        animLength = animTime;
                }
            }
            
            int _playSpeed = input.playSpeed;
            if (GetBool("isNotSpeedUp"))
            {
                playSpeed = 1;
            }
            else if (_playSpeed != 0)
            {
                // Example: an input speed of 1500 gives 1.5, while any other non-zero value up to
                // 1000 plays at normal speed.
                if (_playSpeed > 1000)
                {
                    playSpeed = _playSpeed * 0.001f;
                }
                else
                {
                    playSpeed = 1f;
                }
            }
            
            this.PlayAnim();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            // When playback was skipped, or the node is set not to reset, it ends without waiting
            // and without restoring the stand animation.
            if (isNotResetAnim) return BNodeState.success;

            timeCount += delta;
            if (timeCount < animLength)
            {
                return BNodeState.running;
            }

            this.RecoverAnimSpeed();

            return BNodeState.success;
        }

        protected void PlayAnim()
        {
            // Entities without an animation strategy log an error and play nothing.
            if (this.relEntity.IsNoAnimStrategyUnit())
            {
                PrintUtils.LogErrorFormat("机关莫名其妙放技能[baseId:{0}][skillId:{1}]", relEntity.entityData.baseId, GetInput().skill.skillId);
                return;
            }

            this.relEntity.PlayAnim(animName, GetInt("blendTime"), isNotResetAnim);
            this.relEntity.SetAnimSpeed(playSpeed);
        }

        /// <summary>
        /// 恢复动作速度
        /// </summary>
        protected void RecoverAnimSpeed()
        {
            relEntity.PlayAnim("stand", 0, false);
            if (relEntity.animSpeed != 0f)
            {
                relEntity.SetAnimSpeed(1f);
            }
        }

        /// <summary>
        /// 还原 播放站立动作
        /// </summary>
        public override void OnComplete()
        {
            // Only a node interrupted while running needs restoring; a finished run already did it
            // in OnUpdate.
            if (state == BNodeState.running)
            {
                RecoverAnimSpeed();
            }
        }
    }
}
