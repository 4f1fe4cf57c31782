/*
 * Adds configured buffs to units of a configured kind. When 场上 is 是, units already present at
 * setup are buffed, and the create_unit listener buffs each unit created later. The 条件 value gates
 * that listener through CheckCond. With 回合, each round_start buffs all matching units once the
 * round enters the configured range, then removes the buffs and ends the event when the round
 * leaves it. With the two rage conditions, OnUpdate counts down 每回合时间, then buffs all matching
 * units and opens the gate for new units until settle_gate resets the countdown.
 */
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class UnitAddBuffEvent : EventBase
    {
        /// <summary>
        /// Buff ids from BUFFID, replaced by fixBuffIds when param carries them; the assert below
        /// requires them to be non-null.
        /// </summary>
        private List<int> buffIds;
        /// <summary>
        /// Set once the 回合 condition has buffed all units, so later rounds inside the range do not
        /// buff them again.
        /// </summary>
        private bool isCheckRunning; // 是否正在计算中
        private string condType;
        /// <summary>
        /// Null unless a rage condition is configured, which keeps OnUpdate idle.
        /// </summary>
        private int? remainTime;
        /// <summary>
        /// True from the moment the countdown runs out until the next settle_gate; CheckCond
        /// returns it for rage conditions.
        /// </summary>
        private bool isNeedAddBuff;
        /// <summary>
        /// Time spent in the current rage phase. It is summed from update deltas and reset when the
        /// phase starts and at each settle.
        /// </summary>
        public int rageLastingTime; // 狂暴持续时间
        public override void OnAwake()
        {
            buffIds = GetIntList("BUFFID");
            //赋值配置参数值
            var paramBuffIds = ConfigUtils.GetParamIntList(param, "fixBuffIds");
            if (null != paramBuffIds)
            {
                buffIds = paramBuffIds;
            }
            AssertExUtils.IsTrue(buffIds != null, "(单位增加Buff)事件,不存在(BuffId)参数[{0}]", eventId);

            // The listener carries 单位ID as its baseId.
            BattleEventParam eventParam = new BattleEventParam()
            {
                callParam = OnEvent,
                baseId = GetInt("单位ID")
            };
            AddEvent(BattleDefine.Event.create_unit, eventParam);
            // This runs before condType is read, and AllUnitAddBuff checks no condition, so
            // present units are buffed at setup whatever 条件 says.
            if (GetString("场上") == "是")
            {
                AllUnitAddBuff();
            }
            
            condType = GetString("条件");
            if (condType == "回合")
            {
                isCheckRunning = false;
                BattleEventParam param1 = new BattleEventParam()
                {
                    callParam = OnGateStartEvent,
                };
                AddEvent(BattleDefine.Event.round_start, param1);
            }
            else if (condType == "BD塔狂暴" || condType == "PVP狂暴") // 结算阶段加buff
            {
                BattleEventParam param1 = new BattleEventParam()
                {
                    callParam = OnSettleGateEvent,
                };
                AddEvent(BattleDefine.Event.settle_gate, param1);
                // The per-round countdown starts at awake; each settle event starts it again.
                remainTime = GetInt("每回合时间");
                isNeedAddBuff = false;
                rageLastingTime = 0;
            }
        }

        /// <summary>
        /// Buffs each matching unit for the configured 单位类型. The four cases are: living monsters of
        /// this group that are not PVE hero summons; living non hero summon monsters of groups 1
        /// and 2; living PVE summons of this group; all heroes of the opposite group. Other types
        /// add nothing here, and group index 0 returns at once.
        /// </summary>
        private void AllUnitAddBuff()
        {
            if (groupIndex == 0)
                return;
            string configType = GetString("单位类型");
            if (configType == "敌方怪物")
            {
                List<BattleNpcEntity> npclist1 = FindNpcEntityPool.Get();
                battleEntityProxy.GetMonsterListByGroupIndex<BattleNpcEntity>(groupIndex, npclist1, EntityGroup.ignore, 0);
                foreach (var entity in npclist1)
                {
                    if (!entity.IsState(EntityState.die) && !entity.GetEntityData().isPveHeroSummon)
                    {
                        foreach (var beffId in buffIds)
                        {
                            BuffBase.Create(beffId, entity);
                        }
                    }
                }
                FindNpcEntityPool.Release(npclist1);
            }
            else if (GetString("单位类型") == "双方怪物")
            {
                List<BattleNpcEntity> npclist1 = FindNpcEntityPool.Get();
                // Both groups are appended into one pooled list before the loop.
                battleEntityProxy.GetMonsterListByGroupIndex<BattleNpcEntity>(1, npclist1, EntityGroup.ignore, 0);
                battleEntityProxy.GetMonsterListByGroupIndex<BattleNpcEntity>(2, npclist1, EntityGroup.ignore, 0);
                foreach (var entity in npclist1)
                {
                    if (!entity.IsState(EntityState.die) && !entity.entityData.isHeroSummon)
                    {
                        foreach (var beffId in buffIds)
                        {
                            BuffBase.Create(beffId, entity);
                        }
                    }
                }
                FindNpcEntityPool.Release(npclist1);
            }
            else if (configType == "双方英雄召唤物")
            {
                List<BattleNpcEntity> npclist1 = FindNpcEntityPool.Get();
                battleEntityProxy.GetMonsterListByGroupIndex<BattleNpcEntity>(groupIndex, npclist1, EntityGroup.ignore, 0);
                foreach (var entity in npclist1)
                {
                    if (!entity.IsState(EntityState.die) && entity.GetEntityData().isPveHeroSummon)
                    {
                        foreach (var beffId in buffIds)
                        {
                            BuffBase.Create(beffId, entity);
                        }
                    }
                }
                FindNpcEntityPool.Release(npclist1);
            }
            else if (configType == "敌方英雄")
            {
                //加给敌方英雄
                int oppositeGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(oppositeGroupIndex, heroList, 0, false);
                foreach (var entity in heroList)
                {
                    foreach (var beffId in buffIds)
                    {
                        BuffBase.Create(beffId, entity);
                    }
                }
                FindHeroEntityPool.Release(heroList);
            }
        }

        /// <summary>
        /// Only 敌方英雄 has a removal path; for other types the buffs added by AllUnitAddBuff stay on.
        /// Each buff found by id on an opposite group hero is marked for removal.
        /// </summary>
        private void AllUnitRemoveBuff()
        {
            if (groupIndex == 0)
                return;

            string configType = GetString("单位类型");
            if (configType == "敌方英雄")
            {
                int oppositeGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(oppositeGroupIndex, heroList, 0, false);
                foreach (var entity in heroList)
                {
                    foreach (var beffId in buffIds)
                    {
                        BuffBase buff = entity.GetBuffById(beffId);
                        if (buff != null)
                        {
                            buff.SetRemove(true);
                        }
                    }
                }
                FindHeroEntityPool.Release(heroList);
            }
        }
        
        /// <summary>
        /// Runs for each created unit that reaches the listener. When CheckCond fails it returns 0
        /// and buffs nothing; every other path returns 1.
        /// </summary>
        public long OnEvent(BattleEventCallParam _param, int eventType)
        {
            if (!CheckCond())
            {
                return 0;
            }
            BattleEventCreateUnitCallParam param = (BattleEventCreateUnitCallParam)_param;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.id);

            string configType = GetString("单位类型");
            if (configType == "敌方怪物" && param.entityType == EntityType.monster)
            {
                // In PVP a monster of another group is skipped, and the 单位ID block below is
                // skipped with it.
                if (battleProxy.IsPvp() && groupIndex != entity.entityData.groupIndex)
                {
                    return 1;
                }
                // PVE hero summons are left out here and buffed only by the 双方英雄召唤物 branch.
                if (!((BattleNpcEntity)entity).GetEntityData().isPveHeroSummon)
                {
                    foreach (var beffId in buffIds)
                    {
                        BuffBase.Create(beffId, entity);
                    }
                }
            }
            else if (configType == "双方怪物" && param.entityType == EntityType.monster)
            {
                if (!((BattleNpcEntity)entity).GetEntityData().isPveHeroSummon)
                {
                    foreach (var beffId in buffIds)
                    {
                        BuffBase.Create(beffId, entity);
                    }
                }
            }
            else if (configType == "双方英雄召唤物" && param.entityType == EntityType.monster)
            {
                if (((BattleNpcEntity)entity).GetEntityData().isPveHeroSummon)
                {
                    foreach (var beffId in buffIds)
                    {
                        BuffBase.Create(beffId, entity);
                    }
                }
            }
            else if (configType == "精英怪物" && FindEntityUtils.IsElite(entity))
            {
                // The elite and Boss branches check the entity itself and do not check the entity
                // type.
                foreach (var beffId in buffIds)
                {
                    BuffBase.Create(beffId, entity);
                }
            }
            else if (configType == "Boss怪物" && FindEntityUtils.IsBoss(entity))
            {
                foreach (var beffId in buffIds)
                {
                    BuffBase.Create(beffId, entity);
                }
            }
            else if (configType == "非精英BOSS" &&
                     !FindEntityUtils.IsBossOrElite(entity)
                     && param.entityType == EntityType.monster)
            {
                // Monsters that are neither boss nor elite.
                foreach (var beffId in buffIds)
                {
                    BuffBase.Create(beffId, entity);
                }
            }
            else if (configType == "敌方英雄" && groupIndex != entity.entityData.groupIndex
                     && param.entityType == EntityType.hero)
            {
                // Heroes created for a group other than this event's.
                foreach (var beffId in buffIds)
                {
                    BuffBase.Create(beffId, entity);
                }
            }

            //常规触发
            if (ExistsParams("单位ID") && buffIds!=null)
            {
                // With 单位ID set, the created unit gets the buffs again regardless of 单位类型, so a
                // unit also matched by a branch above gets each buff created twice.
                foreach (var beffId in buffIds)
                {
                    BuffBase.Create(beffId, entity);
                }
            }
            
            return 1;
        }

        protected override void OnDestroy()
        {
            addBuffEntitys.Clear();
        }
        
        /// <summary>
        /// An empty 条件 always passes and any unknown value always fails. With 回合 and a range of 3
        /// to 5, rounds 3, 4 and 5 pass.
        /// </summary>
        private bool CheckCond()
        {
            if (string.IsNullOrEmpty(condType))
                return true;
            if (condType == "回合")
            {
                int nCurRound = battlePvpProxy.round;
                return nCurRound >= GetInt("最小值") && nCurRound <= GetInt("最大值");
            }
            else if (condType == "BD塔狂暴" || condType == "PVP狂暴")
            {
                return isNeedAddBuff;
            }
            return false;
        }

        private long OnGateStartEvent(BattleEventCallParam _param, int eventType)
        {
            // The first round_start inside the range buffs all matching units; rounds before the
            // range do nothing.
            if (!isCheckRunning && CheckCond())
            {
                AllUnitAddBuff();
                isCheckRunning = true;
            }
            // Once a buffed range is left, e.g. at round 6 for a range of 3 to 5, the buffs are
            // removed and the event is marked for removal.
            if (isCheckRunning && !CheckCond())
            {
                AllUnitRemoveBuff();
                SetRemove(true);
            }
            
            return 1;
        }

        private long OnSettleGateEvent(BattleEventCallParam _param, int eventType)
        {
            // Starts the next countdown, closes the gate and hides the speed up tip;
            // AllUnitRemoveBuff is not called here.
            remainTime = GetInt("每回合时间");
            isNeedAddBuff = false;
            rageLastingTime = 0;
            battleFacade.NotifyEvent("UpdateMonsterSpeedUpTipsNode", false);
            return 1;
        }
        
        protected override void OnUpdate(int delta)
        {
            // Only rage conditions set remainTime, so every other event stops here.
            if (remainTime == null)
                return;

            if (isNeedAddBuff)
            {
                // During the rage phase only the elapsed time is tracked and the countdown is
                // paused.
                rageLastingTime += delta;
                return;
            }
            
            remainTime -= delta;
            // When the countdown reaches zero, e.g. after 300 updates of 100 with 每回合时间 30000, all
            // matching units are buffed once, the gate opens and the tip is shown.
            if (remainTime <= 0)
            {
                AllUnitAddBuff();
                isNeedAddBuff = true;
                rageLastingTime = 0;
                battleFacade.NotifyEvent("UpdateMonsterSpeedUpTipsNode", true);
            }
        }

        public List<int> addBuffEntitys = new List<int>();
    }
}
