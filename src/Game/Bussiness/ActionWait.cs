/*
 * A timed wait action node. OnStart computes waitTime from the node's waitTime parameter. Skill
 * loop parameters can override or divide it. For a melee monster normal attack, the related
 * entity's atk_anim_dmg_time replaces it. The input's playSpeed can then scale it. OnUpdate adds
 * each tick's delta to timeCount until waitTime is reached. A waitTime of -1 keeps the node
 * running until the skill's waitEnd names this node's id.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class ActionWait : BNodeAction
    {
        private int timeCount;
        private int waitTime;
        private bool isChangeByLoop;
        private bool isNotSpeedUp;

        public override void OnAwake() { }

        protected override void OnStart()
        {
            timeCount = 0;
            waitTime = GetInt("waitTime");
            isChangeByLoop = GetBool("isChangeByLoop");
            isNotSpeedUp = GetBool("isNotSpeedUp");

            var input = GetInput();
            if (isChangeByLoop)
            {
                Dictionary<string, DynamicValueInfo> value = BattleUtils.GetSkillLoopParams(input.skill);
                if (value != null)
                {
                    if (value.TryGetValue("waitTime", out DynamicValueInfo waitTimevalue))
                        waitTime = waitTimevalue.GetInt();

                    // The divisor is applied in tenths so one decimal place survives the integer
                    // math. For example, waitTime 600 with divisor 1.5 gives 6000 / 15 = 400.
                    if (value.TryGetValue("waitTimeDivisor", out DynamicValueInfo waitTimeDivisorValue))
                        waitTime = IntMath.Divide(waitTime * 10, (int)(waitTimeDivisorValue.GetFloat() * 10f));
                }
            }

            if (input.skill.isMeleeMonsterNormalAttack)
            {
                BattleNpcEntity entity = (BattleNpcEntity)battleEntityProxy.GetEntity(input.relEntityId);
                waitTime = entity.GetConfigData().atk_anim_dmg_time;
            }

            var playSpeed = input.playSpeed;
            // playSpeed is in thousandths. For example, waitTime 600 at playSpeed 500 becomes 300.
            // Scaling happens only when isNotSpeedUp is set or playSpeed is below 1000. A -1 wait
            // is never scaled.
            if (waitTime != -1 && (isNotSpeedUp || playSpeed < 1000))
                waitTime = IntMath.Divide(waitTime * playSpeed, 1000);
        }

        protected override BNodeState OnUpdate(int delta)
        {
            var skill = GetInput().skill;
            // An external end request for this exact node wins over the timer. It is cleared so
            // the same request is not consumed twice.
            if (skill.waitEnd == id)
            {
                skill.waitEnd = 0;
                return BNodeState.success;
            }

            timeCount += delta;
            if (timeCount < waitTime || waitTime == -1)
                return BNodeState.running;

            return BNodeState.success;
        }

        /// <summary>
        /// Jumps the counter to the target, so the next update with a non-negative delta completes.
        /// </summary>
        public override void OnFinish()
        {
            timeCount = waitTime;
        }
    }
}
