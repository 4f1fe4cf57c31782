/*
 * Adds a configured list of buffs to the monsters of this event's group once a per-round wait time
 * has passed. OnRoundStartEvent records the logic frame at which buffing starts, for rounds that
 * have a wait time. OnUpdate watches for that frame, buffs every living monster at once, then sets
 * isCanAdd so OnCreateUnitEvent buffs each monster spawned later in that round. Until then a
 * single mission gets a countdown tip; a new round hides the tip and resets isCanAdd.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

/// <summary>
/// 第几波系统加BUFF
/// </summary>
namespace Game.Bussiness
{
    public class CopCrazyBuffEvent : EventBase
    {
        int curRoundId;
        bool isCanAdd;
        List<int> buffIds;
        /// <summary>
        /// Round id to the logic frame at which buffing starts; entries are kept across rounds.
        /// </summary>
        Dictionary<int, int> dicGateAddFrame = new Dictionary<int, int>();
        /// <summary>
        /// Round id to the configured wait time converted to frames.
        /// </summary>
        Dictionary<int, int> dicGateWaitFrame = new Dictionary<int, int>();

        public override void OnAwake()
        {
            AddEvent(BattleDefine.Event.create_unit, new BattleEventParam { callParam = OnCreateUnitEvent });
            AddEvent(BattleDefine.Event.round_start, new BattleEventParam { callParam = OnRoundStartEvent });
            buffIds = GetIntList("BUFFID");
            curRoundId = 0;
            List<List<int>> gateIdWaitFrame = GetInt2DList("控制时间");
            foreach (List<int> idTimeTmp in gateIdWaitFrame)
            {
                // Each entry is a round id and a wait time. The time is divided by the frame
                // length and rounded down, so 30000 with a frame length of 50 gives 600 frames. A
                // repeated round id makes Dictionary.Add throw.
                dicGateWaitFrame.Add(idTimeTmp[0], IntMath.DivideFloor(idTimeTmp[1], BattleDefine.frameLen));
            }
        }

        protected override void __delete()
        {
            base.__delete();
        }

        protected override void OnUpdate(int delta)
        {
            bool isOpenGetAdd = dicGateAddFrame.TryGetValue(curRoundId, out int addFrame);
            if (!isCanAdd && isOpenGetAdd)
            {
                // Buffs are applied once per round, because isCanAdd stays true until the next
                // round start resets it.
                if (BattleDefine.logicFrame >= addFrame)
                {
                    AllUnitAddBuff();
                    isCanAdd = true;
                }
                else
                {
                    if (battleProxy.IsSingleMission())  //只给猛兽之巢关卡添加出怪结束提示
                    {
                        int remainingTime = (addFrame - BattleDefine.logicFrame) * BattleDefine.frameLen;
                        // The remaining frames are turned back into the configured time unit, and
                        // the tip is sent only once this is 60000 or less.
                        if (remainingTime <= 60000)
                        {
                            battleFacade.NotifyEvent("UpdateMonsterSpeedUpTipsNode", true, remainingTime);
                        }
                    }
                }
            }
        }

        void AllUnitAddBuff()
        {
            var list = FindNpcEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(groupIndex, list);
            foreach (BattleNpcEntity unit in list)
            {
                if (!unit.IsState(BattleDefine.EntityState.die) && !unit.entityData.isHeroSummon)
                {
                    foreach (int buffId in buffIds)
                    {
                        BuffBase.Create(buffId, unit);
                    }
                }
            }
            FindNpcEntityPool.Release(list);
            battleFacade.NotifyEvent("UpdateMonsterSpeedUpTipsNode", true, 0L);
        }

        protected long OnCreateUnitEvent(BattleEventCallParam _param, int eventType)
        {
            if (!isCanAdd)
                return 0;
            var param = (BattleEventCreateUnitCallParam)_param;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.id);
            if (param.entityType == BattleDefine.EntityType.monster && !entity.entityData.isHeroSummon)
            {
                foreach (int buffId in buffIds)
                {
                    BuffBase.Create(buffId, entity);
                }
            }
            return 0;
        }

        protected override void OnDestroy()
        {
        }

        long OnRoundStartEvent(BattleEventCallParam _param, int eventType)
        {
            int round = ((BattleEventRoundStartCallParam)_param).round;
            // Because curRoundId starts at 0, a start event for round 0 changes nothing.
            if (round != curRoundId)
            {
                isCanAdd = false;
                curRoundId = round;
                //判断下一波是打开了踢怪
                bool isOpenNextGate = dicGateAddFrame.TryGetValue(round, out int addFrame);
                bool isOpenWaitTime = dicGateWaitFrame.TryGetValue(round, out int waitFrame);
                if (!isOpenNextGate && isOpenWaitTime)
                {
                    // A deadline already stored for this round is kept, so the wait counts from
                    // that round's first start.
                    dicGateAddFrame[round] = BattleDefine.logicFrame + waitFrame;
                }
                battleFacade.NotifyEvent("UpdateMonsterSpeedUpTipsNode", false, 0L);
            }
            return 0;
        }
    }
}
