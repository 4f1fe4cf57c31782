using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// Runs every unfinished child on each tick and decides its result from the mode parameter.
    /// failure_return ends at the first failing child and success_return ends at the first
    /// succeeding child. The other modes wait until all children have completed. The skill's
    /// tree-node params can switch this node off: a stored false for its id, or no entry at all
    /// together with isReady, makes it succeed at once. Per-run counters are reset in OnStart,
    /// which runs again after each completion.
    /// </summary>
    public class BNodeParallel : BNodeComposite
    {
        /// <summary> 聚合
        /// all_running:                全部执行完
        /// failure_return:             一个失败，就失败返回
        /// success_return:             一个成功，就成功返回
        /// hybird_success:              至少n个成功，依最早来的一个连接
        /// hybird_failure:             至少n个失败，依最早来的一个连接
        /// </summary>
        private enum Mode { all_running = 0, failure_return = 1, success_return = 2, hybird_success = 3, hybird_failure = 4 }

        private BNodeState curState = BNodeState.inactive;
        private bool isComplete = false;
        /// <summary>
        /// Number of children that have finished this run with any result. It is compared with the
        /// child count to detect that all of them are done.
        /// </summary>
        private int completeCount = 0;
        private int successCount = 0;

        int hybirdNum;

        Dictionary<int, object> skillTreeNodeParams;
        /// <summary>
        /// Indexes of children that have finished this run. RunNode skips these so that a completed
        /// child is not restarted.
        /// </summary>
        Dictionary<int, bool> completeDict = new Dictionary<int, bool>();

        public BNodeParallel()
        {
            this.curState = BNodeState.inactive;
            this.isComplete = false;
            this.completeCount = 0;
            this.successCount = 0;
        }

        public override void OnAwake()
        {
            // Writes the configured mode into this node's param dictionary, so every check reads the
            // same mode.
            ConfigUtils.SetParamInt(param, "mode", GetInt("mode"));
            // Threshold compared with the success or failure margin in the two hybird modes.
            hybirdNum = GetInt("hybirdNum");
        }

        protected override void OnStart()
        {
            isComplete = false;
            completeCount = 0;
            completeDict = new Dictionary<int, bool>();
            successCount = 0;

            var input = GetInput();
            skillTreeNodeParams = input.skill.GetSkillTreeNodeParams();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            // A missing entry leaves o null and value false, so only a stored value decides the
            // first check, and isReady decides the second.
            bool isContain = skillTreeNodeParams.TryGetValue(id, out object o);
            bool value = false;
            if (o != null)
                value = (bool)o;
            if (isContain && !value)
            {
                return BNodeState.success;
            }

            if (!isContain && GetBool("isReady"))
            {
                return BNodeState.success;
            }

            if (childNodeList.Count <= 0)
            {
                return BNodeState.success;
            }

            // Reset to running on every tick. The mode checks below may overwrite it, and the
            // value left at the end of the tick is the node's result.
            this.curState = BNodeState.running;

            for (int i = 0; i < childNodeList.Count; i++)
            {
                BNode node = this.childNodeList[i];
                RunNode(i, node, delta);
                // Called after every child slot, including children skipped as already complete.
                node.OnLastUpdate(delta);
            }
            CheckoutState();
            return this.curState;
        }

        public override void OnLastUpdate(int delta)
        {
            base.OnLastUpdate(delta);
        }

        private void RunNode(int index, BNode node, int delta)
        {
            bool tmp = false;
            if (completeDict.TryGetValue(index, out tmp) && tmp)
            {
                return;
            }

            // Once a failure_return or success_return decision is made, the remaining children are
            // not updated in that tick.
            if (this.isComplete)
            {
                return;
            }
            BattleSkillLogicProfiler.Begin();
            BNodeState s = node.Update(delta);
            if (s != BNodeState.running)
            {
                addComplete(index);
            }
            if (s == BNodeState.success)
            {
                this.successCount++;
            }
            CheckoutFailureReturn(s);
            CheckoutSuccessReturn(s);
        }

        private void addComplete(int index)
        {
            this.completeCount++;
            completeDict[index] = true;
        }

        private void CheckoutFailureReturn(BNodeState state)
        {
            if (GetInt("mode") != ((int)Mode.failure_return))
            {
                return;
            }
            if (state != BNodeState.failure)
            {
                return;
            }
            this.isComplete = true;
            this.curState = BNodeState.failure;
        }

        private void CheckoutSuccessReturn(BNodeState state)
        {
            if (GetInt("mode") != ((int)Mode.success_return))
            {
                return;
            }
            if (state != BNodeState.success)
            {
                return;
            }
            this.isComplete = true;
            this.curState = BNodeState.success;
        }

        private void CheckoutState()
        {
            if (this.curState != BNodeState.running)
            {
                return;
            }
            if (childList == null)
            {
                return;
            }
            // The counting modes decide only after every child has completed. Until then the node
            // stays running.
            if (this.completeCount < this.childNodeList.Count)
            {
                return;
            }
            CheckoutHybirdSuccess();
            CheckoutHybirdFailure();
            CheckoutAllRunning();
        }

        private void CheckoutHybirdSuccess()
        {
            if (GetInt("mode") != (int)Mode.hybird_success)
            {
                return;
            }
            // The margin is successes minus non-successes. For example, with 5 children and 4
            // successes it is 4 - 1 = 3, so a hybirdNum of 3 succeeds. With 2 successes it is 2 -
            // 3 = -1, which fails.
            int dis = successCount - (childNodeList.Count - successCount);
            curState = dis >= hybirdNum ? BNodeState.success : BNodeState.failure;
        }

        private void CheckoutHybirdFailure()
        {
            if (GetInt("mode") != (int)Mode.hybird_failure)
            {
                return;
            }
            // The margin is non-successes minus successes. For example, with 5 children and 1
            // success it is 5 - 1 - 1 = 3, so a hybirdNum of 3 gives success.
            int dis = childNodeList.Count - successCount - successCount;
            curState = dis >= hybirdNum ? BNodeState.success : BNodeState.failure;
        }

        private void CheckoutAllRunning()
        {
            if (GetInt("mode") != (int)Mode.all_running)
            {
                return;
            }
            // Succeeds once all children are done, whatever their individual results were.
            this.curState = BNodeState.success;
        }
    }
}
