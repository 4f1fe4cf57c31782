/*
 * Switches the bound entity to a configured animation, optionally preceded by a lead-in animation
 * held for a set time, and returns it to stand on removal. OnExecute starts the lead-in (or the
 * main animation directly), and OnUpdate accumulates elapsed time until the lead-in duration
 * passes, then starts the main one.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class ChangeAnimBuff : BuffBase
    {
        string preAnimName;
        int preAnimTime;
        string animName;

        bool existPreAnim;
        int preAnimWaitTime;

        public override void OnAwake()
        {
            preAnimName = ConfigUtils.GetParamString(configParam, "前置播放动作");
            preAnimTime = ConfigUtils.GetParamInt(configParam, "前置动作时长", 0);
            animName = ConfigUtils.GetParamString(configParam, "播放动作");

            // A missing 前置播放动作 gives null, which turns off the lead-in phase.
            existPreAnim = preAnimName != null;
            preAnimWaitTime = 0;
			
			bindEntity.BreakAllSkill(true);
        }

        protected override void OnUpdate(int delta)
        {
            if (existPreAnim)
            {
                preAnimWaitTime += delta;
                if (preAnimWaitTime >= preAnimTime)
                {
                    existPreAnim = false;
                    bindEntity.PlayAnim(animName,0,false);
                }
            }
        }

        protected override bool OnExecute()
        {
            existPreAnim = preAnimName != null;
            preAnimWaitTime = 0;
            
            // When animName is already playing, nothing starts now. With a lead-in configured,
            // though, the rearmed timer still replays animName once it expires.
            if (bindEntity.playAnimName != animName)
            {
                if (existPreAnim)
                {
                    bindEntity.PlayAnim(preAnimName, 0, false);
                }
                else
                {
                    bindEntity.PlayAnim(animName, 0, false);
                }
                
            }
            return true;
        }

        protected override void OnDestroy()
        {
            bindEntity.PlayAnim("stand");
        }
    }
}
