/*
 * Behaviour-tree action that plays a named spine animation on every fly spine entity of the
 * releasing entity that matches a spine id, and keeps running for the configured length. OnStart
 * picks the animation and the spine id, applies optional loop overrides for speed and length, then
 * plays. OnUpdate counts elapsed time, and OnComplete clears the entity's lastFlySpineAnimName.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// 播放飞行词条动作
    /// </summary>
    public class ActionPlayFlySpineAnim : BNodeAction
    {
        private int timeCount = 0;
        private int animLength;
        private string animName;
        private bool isNotResetAnim = false;
        private int spineId;
        private float animSpeed = 1;

        public override void OnAwake()
        {
            // Read once at awake rather than on each start, so it holds for every run of this
            // node.
            isNotResetAnim = GetBool("isNotResetAnim");
        }

        protected override void OnStart()
        {
            animName = GetString("animName");
            animLength = GetInt("animLength");
            timeCount = 0;

            BTreeInput input = GetInput();
            this.relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            GeometryEntitySkill skill = input.skill;
            
            // For this one entity and skill pair the animation alternates: if the previous release
            // stored attack, this one plays attack2, and the chosen name is stored for the next
            // release.
            if (relEntity.entityData.baseId == 20016)
            {
                if (skill.skillId == 34801)
                {
                    if (skill.GetSkillTreeReleaseParamsString("lastFlySpineAnimName") == "attack") animName = "attack2";
                    skill.SetSkillTreeReleaseParams("lastFlySpineAnimName", animName);
                }
            }
            
            // A spineId of -1 means the releasing entity's own model id is used.
            if (GetInt("spineId") == -1)
            {
                spineId = relEntity.modelId;
            }
            else
            {
                spineId = GetInt("spineId");
            }

            if (GetBool("isChangeByLoop"))
            {
                Dictionary<string, DynamicValueInfo> loopParamInfo = BattleUtils.GetSkillLoopParams(skill);
                if(loopParamInfo != null)
                {
                    if (loopParamInfo.ContainsKey("animSpeed"))
                    {
                        animSpeed = loopParamInfo["animSpeed"].GetFloat();
                    }

                    if (loopParamInfo.ContainsKey("animTimeDivisor"))
                    {
                        // Both values are scaled by ten around the divide so one decimal of the
                        // divisor is kept. Example: length 1000 with divisor 2.5 gives 10000 / 25
                        // = 400.
                        animLength = IntMath.Divide(animLength * 10, (int)(loopParamInfo["animTimeDivisor"].GetFloat() * 10));
                    }
                }
            }

            PlayAnim();
            relEntity.playStandAnimLogicFrame = 0;
        }

        protected override BNodeState OnUpdate(int delta)
        {
            if (isNotResetAnim) return BNodeState.success;
            
            timeCount += delta;
            if (timeCount < animLength)
            {
                return BNodeState.running;
            }
            
            return BNodeState.success;
        }

        /// <summary>
        /// 播放动作
        /// </summary>
        private void PlayAnim()
        {
            List<BattleBaseAtkEntity> spineList = relEntity.GetFlySpineEntitys(spineId);
            // Looping comes either from the shared loop-animation set or from the isLoop
            // parameter.
            bool isLoop = BattleDefine.dicLoopAnim.Contains(animName) || GetBool("isLoop");
            foreach (BattleBaseAtkEntity entity in spineList)
            {
                BaseTpose eachTpose = entity.tpose;
                if(eachTpose != null)
                {
                    if(eachTpose.skeletonAnimationState != null)
                    {
                        eachTpose.SetSpineAnimation(animName, isLoop, false);
                    }
                    else
                    {
                        // A spine whose skeleton state is not ready yet gets the animation through
                        // a load callback instead; its speed is still set right away.
                        eachTpose.SetLoadedCallback(() =>
                        {
                            eachTpose.SetSpineAnimation(animName, isLoop, false);
                        });
                    }
                    eachTpose.SetSpeed(animSpeed);
                }
            }
        }

        /// <summary>
        /// 正常还原
        /// </summary>
        public override void OnComplete()
        {
            if(relEntity != null)
                relEntity.lastFlySpineAnimName = null;
        }
    }
}
