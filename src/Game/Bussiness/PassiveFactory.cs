/*
 * Builds passive trigger condition objects from a class name through a single shared factory.
 * CreatePassiveCond first compares the name against a fixed set of bare class names and constructs
 * a match directly. If nothing matches, it falls back to Build, which finds the type by name in
 * the Game assembly and instantiates it through reflection. The condition text is never parsed; it
 * is only passed into the assertion messages. Every call returns a new object, so two passives
 * never share condition state.
 */
using System;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 被动工厂
    /// </summary>
    public sealed class PassiveFactory
    {
        public static PassiveFactory Instance = new PassiveFactory();

        /// <summary>
        /// Private so that the static Instance is the only factory available from outside.
        /// </summary>
        private PassiveFactory()
        {
        }

        /// <summary>
        /// 通过类名创建实例
        /// </summary>
        /// <param name="className"></param>
        /// <param name="condition"></param>
        /// <returns></returns>
        public PassiveCondBase CreatePassiveCond(string className, string condition)
        {
            // Stays null whenever no branch below matches, and that null is what sends the call to
            // Build.
            PassiveCondBase passiveCond = null;
            // Comparisons are exact, case-sensitive string equality on bare names. A
            // namespace-qualified value such as "Game.Bussiness.EventCondition" matches none of
            // these branches and is resolved by Build instead. A name listed here skips
            // reflection, and adding a branch only changes how the object is created, not which
            // class is returned.
            if (className == "EventCondition")
            {
                passiveCond = new EventCondition();
            }
            else if (className == "SkillEntityCreateCountCond")
            {
                passiveCond = new SkillEntityCreateCountCond();
            }
            else if (className == "SkillTreeLoopCountCond")
            {
                passiveCond = new SkillTreeLoopCountCond();
            }
            else if (className == "AtkMoveCompleteCond")
            {
                passiveCond = new AtkMoveCompleteCond();    
            }
            else if (className == "AtkMoveInitCond")
            {
                passiveCond = new AtkMoveInitCond();    
            }
            else if (className == "SkillAtkNumCond")
            {
                passiveCond = new SkillAtkNumCond();
            }
            else if (className == "InRangeUnitCondition")
            {
                passiveCond = new InRangeUnitCondition();
            }
            else if (className == "HpHeightLowValueCond")
            {
                passiveCond = new HpHeightLowValueCond();
            }
            else if (className == "DelayTimeCond")
            {
                passiveCond = new DelayTimeCond();
            }
            else if (className == "SkillCompleteCountCond")
            {
                passiveCond = new SkillCompleteCountCond();
            }
            else if (className == "SkillAtkStepCountCond")
            {
                passiveCond = new SkillAtkStepCountCond();
            }
            else if (className == "SkillKillNumCond")
            {
                passiveCond = new SkillKillNumCond();
            }
            else if (className == "IntervalTimeCondition")
            {
                passiveCond = new IntervalTimeCondition();
            }
            else if (className == "ReduceMoveSpeedTimeCondition")
            {
                passiveCond = new ReduceMoveSpeedTimeCondition();
            }
            else if (className == "RemoveEntityEventCond")
            {
                passiveCond = new RemoveEntityEventCond();
            }
            else if (className == "MoveDisCond")
            {
                passiveCond = new MoveDisCond();
            }
            else if (className == "ReachBuffOverlayCond")
            {
                passiveCond = new ReachBuffOverlayCond();
            }
            else if (className == "AssistOrSelfKillNumCond")
            {
                passiveCond = new AssistOrSelfKillNumCond();
            }
            else if (className == "InRangeExistUnitCond")
            {
                passiveCond = new InRangeExistUnitCond();
            }
            else if (className == "SkillSwitchAtkTargetCond")
            {
                passiveCond = new SkillSwitchAtkTargetCond();
            }
            else if(className == "MoveSpeedValueCond")
            {
                passiveCond = new MoveSpeedValueCond();
            }
            else if(className == "RelSkillTargetCond")
            {
                passiveCond = new RelSkillTargetCond();
            }
            else if(className == "SkillAtkTargetNumCond")
            {
                passiveCond = new SkillAtkTargetNumCond();
            }
            else if(className == "BaseLifeReduceCond")
            {
                passiveCond = new BaseLifeReduceCond();
            }
            else if(className == "ExistSummonCond")
            {
                passiveCond = new ExistSummonCond();
            }
            else if(className == "AtkSpeedValueCond")
            {
                passiveCond = new AtkSpeedValueCond();
            }
            else if(className == "PassiveExecuteCountCond")
            {
                passiveCond = new PassiveExecuteCountCond();
            }
            else if(className == "SkillReleaseCountCond")
            {
                passiveCond = new SkillReleaseCountCond();
            }
            // Reached for any name outside the hard-coded set, including all qualified names.
            if (passiveCond == null)
            {
                // The condition string is passed along only so a failed lookup or creation can be
                // reported with the configured trigger.
                passiveCond = Build(className, condition);
            }
          
            return passiveCond;
        }

        private PassiveCondBase Build(string className, string condition)
        {
            // Finds the Type named className among the Game assembly's types.
            Type t = ClassUtils.GetClass(AssemblyType.Game, className);
            // The message names the condition rather than the class, so a failure points back to
            // the configured trigger entry.
            AssertExUtils.IsNotNull(t, "被动触发条件类映射不存在[触发条件:{0}]", condition);
            // The resolved type is expected to derive from PassiveCondBase; the result is checked
            // again below.
            PassiveCondBase passiveCond = ClassUtils.CreateInstance<PassiveCondBase>(t);
            AssertExUtils.IsNotNull(passiveCond, "被动触发条件类创建实例失败[触发条件:{0}]", condition);
            return passiveCond;
        }
    }
}
