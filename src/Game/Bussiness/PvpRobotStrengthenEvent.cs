/*
 * Applies a scaling buff to player_2 heroes until round 5. OnAwake registers three listeners:
 * round start, pig sending, and hero placement for player_2. Each pig send looks up a correction
 * step in 玩家剩余 or 机器人剩余 by remaining monster count; when fixValue changes, it reapplies the BUFFID
 * buffs to group 2's field heroes. Each placed hero gets the buffs with the current fixValue. The
 * first round start at round 5 or later removes those buffs and stops the other handlers.
 */
using System;
using System.Collections.Generic;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;


namespace Game.Bussiness
{
    //pvp敌方强化系统
    public partial class PvpRobotStrengthenEvent : EventBase
    {
        private BattleEventParam pvpSendPigEventParam;
        private BattleEventParam placeHeroEventParam;
        private BattleEventParam gateStartEventParam;
        private List<int> buffIds;
        /// <summary>
        /// Set in OnAwake and cleared at round 5 or later; while false, the pig and placement
        /// handlers return 0 without effect.
        /// </summary>
        private bool isRunning;

        protected override void __delete()
        {
            base.__delete();
        }
        public override void OnAwake()
        {
            pvpSendPigEventParam = new BattleEventParam()
            {
                callParam = OnPvpSendPig
            };
            AddEvent(BattleDefine.Event.pvp_send_pig, pvpSendPigEventParam);
            placeHeroEventParam = new BattleEventParam()
            {
                groupIndex = BattleDefine.GroupIndex.player_2,
                callParam = OnPlaceHeroEvent
            };
            AddEvent(BattleDefine.Event.place_hero, placeHeroEventParam);
            gateStartEventParam = new BattleEventParam()
            {
                callParam = OnGateStartEvent
            };
            AddEvent(BattleDefine.Event.round_start, gateStartEventParam);
            fixValue = 0;
            buffIds = GetIntList("BUFFID");
            isRunning = true;
        }

        private long OnGateStartEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventRoundStartCallParam)_param;
            // isRunning is cleared on entry, so later rounds skip this block unless it is set
            // again.
            if (param.round >= 5 && isRunning)
            {
                isRunning = false;
                fixValue = 0;
                int groupIndex = BattleDefine.GroupIndex.player_2;
                // The pooled list goes back through Release after use; Get and Release are paired
                // in each method here.
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroList);
                foreach (var heroEntity in heroList)
                {
                    // 检测移除buff
                    foreach (var buffId in buffIds)
                    {
                        BuffBase buff = heroEntity.GetBuffById(buffId);
                        if (null != buff)
                        {
                            buff.SetRemove();
                        }
                    }
                }
                FindHeroEntityPool.Release(heroList);
            }
            return 1;
        }

        // 之前是OnGate时发送猪，现在是回合开启时发送猪
        private long OnPvpSendPig(BattleEventCallParam _param, int eventType)
        {
            // 发送猪的修正逻辑
            var param = (BattleEventPvpSendPigCallParam)_param;
            if (!isRunning)
            {
                return 0;
            }
            int groupIndex = param.groupIndex;
            // With no matching row, newFixVal stays equal to fixValue and nothing changes.
            List<List<int>> fixGearList = null;
            // 获取剩余人数
            int remainNum = battleLevelProxy.GetConfigMonsterNum(groupIndex);
            // 获取修正数据列表
            if (battlePvpProxy.IsMe(groupIndex))
                fixGearList = GetInt2DList("玩家剩余");
            else
                fixGearList = GetInt2DList("机器人剩余");
            // 从挡位查找正确的修正数值
            int newFixVal = fixValue;
            foreach (var fixGear in fixGearList)
            {
                // Each row is [min, max, delta], and the first row whose inclusive range holds
                // remainNum adds delta. Example: fixValue 3, remainNum 12 and row [10, 15, -5]
                // give max(0, -2) = 0.
                if (remainNum >= fixGear[0] && remainNum <= fixGear[1])
                {
                    // 如果要减小倍率就判断返回不要减小到0以下
                    newFixVal = Math.Max(0, newFixVal + fixGear[2]);
                    break;
                }
            }
            // 数值发生变化
            if (newFixVal != fixValue)
            {
                // Buffs are reapplied only on a change, and always to group 2, whichever group
                // sent the pig.
                fixValue = newFixVal;
                HandleFieldHero(2);
            }
            return 1;
        }

        // PLACE_PvpBuff -> PvpRobotStrengthenEvent
        private long OnPlaceHeroEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventPlaceHeroCallParam)_param;
            if (!isRunning)
            {
                return 0;
            }
            // 处理后面上场的情况
            int entityId = param.id;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
            if (entity == null)
                return 0;
            string curGrid = entity.curGrid.ToString();
            PrintUtils.LogColorFormat("curGrid {0} 添加回合倍率 {1}", curGrid, fixValue);
            foreach (var buffId in buffIds)
            {
                    // Every configured buff is created on the new hero with its entity id and the
                    // fixValue current at placement time.
                    BuffBase.Create(buffId, entity, new Dictionary<string, object>()
                    {
                        {"targetId", entity.entityData.id},
                        {"fixValue", this.fixValue},
                    });
            }
            AddExecNum();
            return 1;
        }

        private void HandleFieldHero(int groupIndex)
        {
            // Creates every configured buff on every hero of the group, passing the new fixValue;
            // no buffs are removed first.
            List<BattleHeroEntity> fieldHeroes = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroes);
            foreach (BattleHeroEntity heroEntity in fieldHeroes)
            {
                // 给场上的为有buff的建筑加上buff
                foreach (var buffId in buffIds)
                {
                    BuffBase.Create(buffId, heroEntity, new Dictionary<string, object>()
                    {
                        {"targetId", heroEntity.entityData.id},
                        {"fixValue", this.fixValue},
                    });
                }
            }
            FindHeroEntityPool.Release(fieldHeroes);
        }
    }
}
