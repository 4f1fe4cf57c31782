/*
 * Drives every live AI once per logic frame and once per render frame, and owns their deletion.
 * Add records each AI with the frame after which it may run. UpdateLogic skips AIs that are
 * disabled, whose entity is gone, or whose id is paused by a pending stop frame, and it queues
 * flagged AIs in removeList. OverFrame must follow UpdateLogic to delete the queued AIs and drop
 * them from aiList, which keeps the list unchanged while UpdateLogic walks its nodes.
 */
using System;
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
    public class AIManager : BaseClass
    {
        public static AIManager Instance = new AIManager();
        /// <summary>
        /// Maps each AI to the logic frame recorded at Add, in insertion order.
        /// </summary>
        public PrimitiveFifoMap<AIBase, int> aiList = new PrimitiveFifoMap<AIBase, int>();

        private BattleEntityProxy battleEntityProxy;
        private BattlePvpProxy battlePvpProxy;

        /// <summary>
        /// FifoSet plus the Contains check in AddRemove keep each AI queued once, even when it is
        /// flagged in several frames.
        /// </summary>
        private FifoSet<AIBase> removeList = new FifoSet<AIBase>();

        private AIManager()
        {
            OnLuaReload();
        }

        private void OnLuaReload()
        {
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
        }

        public void Add(AIBase ai)
        {
            // Storing logicFrame + 1 together with the strict > check in UpdateLogic delays the
            // first run: an AI added on frame 10 is stored as 11 and is first updated on frame 12.
            aiList.PushBack(ai, BattleDefine.logicFrame + 1);
        }

        public void Remove(AIBase ai)
        {
            ai.SetRemove(true);
            AddRemove(ai);
        }

        /// <summary>
        /// 立刻删除，在ai驱动时千万别用
        /// </summary>
        /// <param name="ai"></param>
        public void ImmRemove(AIBase ai)
        {
            ai.SetRemove(true);
            ai.Remove();
            aiList.Remove(ai);
        }

        public void RemoveByEntity(int entityId, int id)
        {
            var entity = battleEntityProxy.GetEntity(entityId);
        }

        public void UpdateLogic(int delta)
        {
            var stopMap = battlePvpProxy.battleStopFrame;
            var myStopFrame = stopMap[BattleDefine.GroupIndex.player_1];
            var otherStopFrame = stopMap[BattleDefine.GroupIndex.player_2];

            for (var node = aiList.First(); node != null; node = node.Next)
            {
                var item = node.Value;
                BattleAiProfiler.Begin();
                var ai = item.Key;
                var frame = item.Value;
                // An AI whose entity has lost its data or is invalid is flagged, which also
                // detaches it from the entity, and is queued below.
                if (ai.bindEntity.entityData == null || !ai.bindEntity.isValid)
                {
                    ai.SetRemove(true);
                }
                else
                {
                    // Any group other than player_1 uses player_2's stop frame.
                    int stopFrame = ai.bindEntity.entityData.groupIndex == BattleDefine.GroupIndex.player_1 ? myStopFrame : otherStopFrame;
                    bool isStop = BattleDefine.logicFrame < stopFrame && AIDefine.IsStop.ContainsKey(ai.id);
                    if (ai.enabled && !ai.isRemove && BattleDefine.logicFrame > frame && !isStop)
                    {
                        ai.UpdateLogic(delta);
                    }
                }

                if (ai.IsRemove())
                {
                    AddRemove(ai);
                }
                BattleAiProfiler.Statistics(ai.name);
            }
        }

        public void AddRemove(AIBase ai)
        {
            if (!removeList.Contains(ai))
            {
                removeList.PushBack(ai);
            }
        }

        /// <summary>
        /// There is no frame gate here, so a newly added AI can get UpdateRender before its first
        /// UpdateLogic.
        /// </summary>
        public void UpdateRender(float delta, float frameLerp)
        {
            foreach (var item in aiList.Items())
            {
                var ai = item.Key;
                if (ai.enabled && !ai.isRemove)
                {
                    ai.UpdateRender(delta, frameLerp);
                }
            }
        }

        public void OverFrame()
        {
            foreach (var aiBase in removeList.Items())
            {
                aiBase.Remove();
                aiList.Remove(aiBase);
            }
            if (removeList.Count > 0)
            {
                removeList.Clear();
            }
        }

        public void ResetData()
        {
            foreach (var item in aiList.Items())
            {
                item.Key.Remove();
            }
            aiList.Clear();
            removeList.Clear();
        }

        /// <summary>
        /// True only for an enabled, unflagged AI bound to the entity with this id; entityData must
        /// be non-null.
        /// </summary>
        public bool IsPriority(AIBase item, int entityId)
        {
            if (!item.enabled)
            {
                return false;
            }
            if (item.isRemove)
            {
                return false;
            }
            if (item.bindEntity.entityData.id != entityId)
            {
                return false;
            }
            return true;
        }
    }
}
