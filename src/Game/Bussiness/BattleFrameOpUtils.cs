/*
 * Records and replays per-frame battle operations through a local file, so a single battle can be
 * fast-forwarded through its stored actions. Static flags gate the file operations. enabled must
 * be set, and replay also needs useRead, which EnableUseRead sets and DeleteLocalFrameFile clears.
 * Saving, reading and IsUseLocalFrame return early while guiding. They also dereference the proxy
 * and controllers cached by Initialize, so Initialize must run first. totalOpFrame counts the
 * records in the file: reading sets it from the file and each save increments it, which keeps
 * saved sequence numbers continuous.
 */
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
    public class BattleFrameOpUtils
    {
        private static bool enabled = false;
        private static bool useRead = false;
        private static int totalOpFrame = 0;

        private static BattleProxy battleProxy;
        private static PlayerGuideCtrl playerGuideCtrl;
        private static BattleFrameActionCtrl battleFrameActionCtrl;

        /// <summary>
        /// Fetches the battle proxy and both controllers only when they are not yet cached; later
        /// calls keep the existing instances.
        /// </summary>
        public static void Initialize()
        {
            if (battleProxy == null)
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }

            if (playerGuideCtrl == null)
            {
                playerGuideCtrl = Facade.GetCtrl<PlayerGuideCtrl>();
            }

            if (battleFrameActionCtrl == null)
            {
                battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            }
        }

        public static void MakesureLocalFrameFile()
        {
            // Only simulated battles create the file; other battles return before touching it.
            if (!BattleDefine.isSimulateBattle)
            {
                return;
            }

            if (!enabled)
            {
                return;
            }

            FrameOpUtils.MakesureLocalFrameFile();
        }

        public static void DeleteLocalFrameFile()
        {
            if (!enabled)
            {
                return;
            }

            // Because the counter and useRead are reset along with the file, the next save is
            // numbered 1, and no replay happens until EnableUseRead is called again.
            totalOpFrame = 0;
            FrameOpUtils.DeleteLocalFrameFile();
            useRead = false;
        }

        public static void EnableUseRead()
        {
            useRead = true;
        }

        public static void SaveLocalFrame(int totalFrame, int currentFrame, int opCount, List<byte[]> aryBytes)
        {
            // Nothing is recorded while guiding, in battles that are not single, or when disabled.
            if (playerGuideCtrl.IsInGuiding())
            {
                return;
            }

            if (!battleProxy.IsSingle())
            {
                return;
            }

            if (!enabled)
            {
                return;
            }

            PrintUtils.LogColorFormat("SaveLocalFrame [totalFrame:{0}][currentFrame:{1}][opCount:{2}])", totalFrame, currentFrame, opCount);
            // The record's sequence number is the running totalOpFrame, and totalFrame only
            // appears in the log; e.g. after reading a file of 5 records, the next save is written
            // as 6.
            ++totalOpFrame;
            // Each serialized action becomes one BattleFrameOp, in the same order as aryBytes.
            List<BattleFrameOp> frameOps = new List<BattleFrameOp>();
            foreach (var bytes in aryBytes)
            {
                BattleFrameOp op = new BattleFrameOp();
                op.bytes = bytes;
                frameOps.Add(op);
            }

            FrameOpUtils.SaveLocalFrame(totalOpFrame, currentFrame, opCount, frameOps.ToArray());
        }

        /// <summary>
        /// Returns the frame number of the last stored record and syncs totalOpFrame to the file's
        /// count without replaying anything; unlike ReadAllLocalFrame it does not need useRead.
        /// </summary>
        public static int ReadLocalFrameCount()
        {
            if (playerGuideCtrl.IsInGuiding())
            {
                return 0;
            }

            if (!enabled)
            {
                return 0;
            }

            var frames = FrameOpUtils.ReadAllLocalFrame(out var totalLocalFrameCount);
            PrintUtils.LogColorFormat("totalLocalFrameCount:{0}, total count:{1}", totalLocalFrameCount, frames.Length);

            // An empty file leaves totalOpFrame untouched and reports frame 0.
            if (totalLocalFrameCount == 0)
            {
                PrintUtils.LogColor("ReadAllLocalFrame,本地帧为0，忽略");
                return 0;
            }

            totalOpFrame = totalLocalFrameCount;
            int result = 0;
            // Each pass overwrites result, so only the last record's frame is returned.
            for (int i = 0; i < frames.Length; ++i)
            {
                var frame = frames[i];
                int currentFrame = frame.frame;
                int opCount = frame.opCount;
                result = currentFrame;
            }

            return result;
        }

        /// <summary>
        /// Queues every stored action on the frame action controller and returns the last stored
        /// frame; e.g. records for frame 3 with 2 ops and frame 7 with 1 op queue three actions and
        /// return 7.
        /// </summary>
        public static int ReadAllLocalFrame()
        {
            if (playerGuideCtrl.IsInGuiding())
            {
                return 0;
            }

            if (!enabled)
            {
                return 0;
            }

            //没有启用
            if (!useRead)
            {
                return 0;
            }

            var frames = FrameOpUtils.ReadAllLocalFrame(out var totalLocalFrameCount);
            PrintUtils.LogColorFormat("ReadAllLocalFrame totalLocalFrameCount:{0}, total count:{1}", totalLocalFrameCount, frames.Length);
            if (totalLocalFrameCount == 0)
            {
                PrintUtils.LogColor("ReadAllLocalFrame,本地帧为0，忽略");
                return 0;
            }

            totalOpFrame = totalLocalFrameCount;
            int result = 0;
            for (int i = 0; i < frames.Length; ++i)
            {
                var frame = frames[i];
                int currentFrame = frame.frame;
                int opCount = frame.opCount;
                result = currentFrame;
                // opCount bounds the inner loop, so it must not exceed the length of frameOps.
                for (int j = 0; j < opCount; ++j)
                {
                    BattleBaseFrameAction action = TableSerializer.Decode(frame.frameOps[j].bytes);
                    if (DebugUtils.IS_DEBUG)
                    {
                        PrintUtils.LogTable(string.Format("快进本地历史帧[{0}]操作, action[{1}]", currentFrame, j), action);
                    }

                    // Each action is queued against the frame it was stored under.
                    battleFrameActionCtrl.AddLocalFrameAction(frame.frame, action, false);
                }
            }

            return result;
        }

        /// <summary>
        /// True only when not guiding, in a single battle, and with both enabled and useRead set.
        /// </summary>
        public static bool IsUseLocalFrame()
        {
            if (playerGuideCtrl.IsInGuiding())
            {
                return false;
            }

            if (!battleProxy.IsSingle())
            {
                return false;
            }

            return enabled && useRead;
        }
    }
}
