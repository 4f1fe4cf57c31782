/*
 * Runs children one at a time in order and advances when the current child finishes. It keeps
 * advancing within the same tick while children finish immediately. The mode parameter defaults to
 * failure_return. In failure_return mode a failing child leaves the index in place; in
 * success_return mode a succeeding child does the same. The sequence then reports running and
 * restarts that child on the next tick. Once the index passes the last child, each mode turns the
 * counts into a final result. As in the parallel node, a false entry for this id in the skill's
 * tree-node params, or no entry with isReady set, makes it succeed immediately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class BNodeSequence : BNodeComposite
    {
        private enum Mode { failure_return = 0, success_return = 1, all_running = 2, hybird_success = 3, hybird_failure = 4 }

        private int index = 0;
        private int successCount = 0;
        private BNodeState curState = BNodeState.inactive;
        Dictionary<int, object> skillTreeNodeParams;
        int hybirdNum;

        public override void OnAwake()
        {

        }

        /// <summary>
        /// Runs at each restart, so the position, the success count and the hybirdNum threshold all
        /// begin fresh.
        /// </summary>
        protected override void OnStart()
        {
            index = 0;
            successCount = 0;
            var input = GetInput();
            skillTreeNodeParams = input.skill.GetSkillTreeNodeParams();
            hybirdNum = GetInt("hybirdNum");
        }

        protected override BNodeState OnUpdate(int delta)
        {
            bool isContain = skillTreeNodeParams.TryGetValue(id, out object o);
            if (isContain && o != null && (bool)o == false)
            {
                return BNodeState.success;
            }
            if (!isContain || o == null)
            {
                if (ConfigUtils.GetParamBool(param, "isReady"))
                {
                    return BNodeState.success;
                }
            }

            if ((childNodeList.Count <= 0) || childList == null)
            {
                return BNodeState.success;
            }
            curState = BNodeState.running;
            // The loop breaks as soon as a child leaves the index unchanged. For example, with
            // children A, B and C where A and B succeed at once and C is running, a single tick
            // advances to C and returns running.
            for (int i = index; i < childList.Count; i++)
            {
                int lastIndex = index;
                ChildUpdate(delta);
                // If childList became null during the child's update, the node stops with success.
                if (childList == null) return BNodeState.success;
                if (index == lastIndex)
                {
                    break;
                }
            }
            return curState;
        }

        private void ChildUpdate(int delta)
        {
            if (childList == null)
            {
                return;
            }
            if (childNodeList == null)
            {
                return;
            }
            // Reads the mode with failure_return as the default, matching GetInt's 0 fallback used
            // by the checks below.
            Mode mode = (Mode)ConfigUtils.GetParamInt(param, "mode", (int)Mode.failure_return);
            BNodeState s = childNodeList[index].Update(delta);
            if (s == BNodeState.failure && mode == Mode.failure_return)
            {
                return;
            }
            if (s == BNodeState.success && mode == Mode.success_return)
            {
                return;
            }
            if (s == BNodeState.success)
            {
                successCount++;
            }
            if (s != BNodeState.running)
            {
                index++;
            }
            CheckoutState();
        }

        private void CheckoutState()
        {
            if (curState != BNodeState.running)
            {
                return;
            }
            if (childList == null || childNodeList == null)
            {
                return;
            }
            // Some children are not yet passed, so the sequence stays running.
            if (index < childNodeList.Count)
            {
                return;
            }

            CheckoutHybirdSuccess();
            CheckoutHybirdFailure();
            CheckoutAllRunning();
            CheckoutFailureReturn();
            CheckoutSuccessReturn();
        }

        private void CheckoutFailureReturn()
        {
            if (GetInt("mode") != ((int)Mode.failure_return))
            {
                return;
            }
            // failure_return reached the end with no child halting it, so the sequence succeeds.
            curState = BNodeState.success;
        }

        private void CheckoutSuccessReturn()
        {
            if (GetInt("mode") != ((int)Mode.success_return))
            {
                return;
            }
            // success_return reached the end without any child succeeding, so the sequence fails.
            curState = BNodeState.failure;
        }

        private void CheckoutHybirdSuccess()
        {
            if (GetInt("mode") != (int)Mode.hybird_success)
            {
                return;
            }
            // Same margin as the parallel node: successes minus non-successes. For example, with 3
            // children and 3 successes it is 3, which is compared with hybirdNum.
            int dis = successCount - (childNodeList.Count - successCount);
            curState = dis >= hybirdNum ? BNodeState.success : BNodeState.failure;
        }

        private void CheckoutHybirdFailure()
        {
            if (GetInt("mode") != (int)Mode.hybird_failure)
            {
                return;
            }
            // Non-successes minus successes. For example, with 4 children and 1 success it is 4 -
            // 2 = 2.
            int dis = childNodeList.Count - successCount - successCount;
            curState = dis >= hybirdNum ? BNodeState.success : BNodeState.failure;
        }

        private void CheckoutAllRunning()
        {
            if (GetInt("mode") != (int)Mode.all_running)
            {
                return;
            }
            curState = BNodeState.success;
        }
    }
}
