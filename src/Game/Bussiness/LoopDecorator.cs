/*
 * Behaviour-tree decorator that runs its first child repeatedly for a skill. OnStart reads the
 * node's loop count and flag, adds extra loops from skill parameters, records the maximum on the
 * skill and registers itself there. Each Execute updates the child once, raises loop events
 * through the shared BattleEventCtrl and returns running until loopCount reaches loopMaxNum,
 * resetting the child between passes. OnReset zeroes loopCount.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 前置回路条件(循环机制)
    /// 功能：用于控制技能节点循环执行机制图上的节点（除不可被循环的部分节点）
    /// </summary>
    public class LoopDecorator : BNode
    {
        /// <summary>
        /// Completed passes; OnReset sets it back to 0.
        /// </summary>
        private int loopCount;
        /// <summary>
        /// Pass count for which begin and end events were last raised.
        /// </summary>
        public int lastLoopCount;
        /// <summary>
        /// Final loop count after the skill's extras, also stored on the skill.
        /// </summary>
        public int loopMaxNum;

        //被战斗各个事件侦听的控制器
        private static BattleEventCtrl battleEventCtrl;

        //行为树的输入对象
        private BTreeInput input;

        /// <summary>
        /// When true, OnUpdate runs all remaining passes in one call.
        /// </summary>
        private bool isOneFrameFinish;   //单帧执行

        protected void OnSubLuaReload()
        {
            //进入战斗事件监听的控制器
            battleEventCtrl = battleEventCtrl == null ? Facade.GetCtrl<BattleEventCtrl>() : battleEventCtrl;
        }

        public override void OnAwake()
        {
            OnSubLuaReload();
        }

        protected override void OnStart()
        {
            isOneFrameFinish = GetBool("isOneFrameFinish");
            loopMaxNum = GetInt("loopNum");
            input = GetInput();

            //额外增加循环次数
            int extraLoopNum = input.skill.GetSkillParamsInt("loopNum", 0);
            // When loopOneProb is non-zero, BattleHelper.ProbPctValue decides whether one more
            // loop is added.
            int randNum = input.skill.GetSkillParamsInt("loopOneProb", 0);
            if (randNum != 0)
            {
                if (BattleHelper.ProbPctValue(randNum))
                {
                    extraLoopNum += 1;
                }
            }
            if (extraLoopNum != 0)
            {
                //增加循环次数
                loopMaxNum += extraLoopNum;
            }

            // The boost is scaled by 100 for BattleHelper.CalPctValue and applied to a count that
            // already includes the extra loops.
            int loopBoostNum = input.skill.GetSkillParamsInt("loopNumMultiple", 0);
            if (loopBoostNum != 0)
            {
                //加成循环次数
                loopMaxNum += BattleHelper.CalPctValue(loopMaxNum, loopBoostNum * 100);
            }
            //记录最大循环次数，供后面节点参加比较
            input.skill.SetLoopDecoratorMaxNum(loopMaxNum);

            //注册循环节点
            input.skill.SetLoopDecorator(this);
        }

        protected override BNodeState OnUpdate(int delta)
        {
            BNodeState childState = BNodeState.success;
            if (isOneFrameFinish)
            {
                //多次执行
                for (int i = this.loopCount + 1; i <= this.loopMaxNum; i++)
                {
                    childState = Execute(delta);
                }
            }
            else
            {
                //单帧执行
                childState = Execute(delta);
            }


            return childState;
        }

        private BNodeState Execute(int delta)
        {
            // Only the first child is run; with no child the decorator succeeds at once.
            BNode childNode = this.childNodeList.Count > 0 ? this.childNodeList[0] : null;
            if (childNode == null)
            {
                return BNodeState.success;
            }

            // Events lag a pass: after pass 0 finishes loopCount is 1 and lastLoopCount 0, so the
            // next Execute raises begin for 1, updates the child, then raises end for 1 and syncs
            // lastLoopCount. No events fire for pass 0.
            if (this.lastLoopCount != this.loopCount)
            {
                battleEventCtrl.OnSkillTreeLoopBegin(input.relEntityId, input.skill.skillId, this.loopCount, this.loopMaxNum, input.transInfo);
            }

            //刷新loopDecorator当前循环次数，供后续条件判断
            AddCacheData("isLoopEnd", this.loopCount + 1 == this.loopMaxNum);
            BNodeState childState = childNode.Update(delta);

            //即将执行下一次循环的时候抛出
            if (this.lastLoopCount != this.loopCount)
            {
                this.lastLoopCount = this.loopCount;

                battleEventCtrl.OnSkillTreeLoopEnd(input.relEntityId, input.skill.skillId, this.loopCount, this.loopMaxNum, input.transInfo);
            }


            //当子节点未完成的时候，停止执行
            if (childState == BNodeState.running)
            {
                // Flag cached for the tree while the decorator keeps running.
                AddCacheData("loopDecorator", true);
                return BNodeState.running;
            }

            //当前循环完成的时候
            this.loopCount++;

            // Raised with the new count after each completed pass.
            battleEventCtrl.OnSkillTreeLoop(input.relEntityId, input.skill.skillId, this.loopCount, this.loopMaxNum, input.transInfo);

            //记录目前循环执行次数
            input.skill.SetLoopDecoratorExcuteNum(loopCount);

            //整体未执行完的情况下，使之下的节点树在下一帧执行
            if (this.loopCount < this.loopMaxNum)
            {
                // The child is reset so the next pass starts from its beginning.
                childNode.ChildReset();
                AddCacheData("loopDecorator", true);
                return BNodeState.running;
            }

            //子节点完成执行
            return BNodeState.success;
        }

        public override void OnReset()
        {
            loopCount = 0;
        }
    }
}
