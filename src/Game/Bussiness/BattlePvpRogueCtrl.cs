/*
 * Picks a rogue id for a round from a fixed round-to-id table and stores that rogue's first level
 * event on the round's RoundElement, aimed at the opposing group. OnLuaReload caches the proxies
 * and BattlePvpCtrl, and OnInitialize runs it, so RandByRound and UseRogue depend on that having
 * happened. UseRogue also unpauses the battle through BattlePvpCtrl.PauseBattle(false) before it
 * schedules anything.
 */
using Game.BussinessData;
using System.Collections.Generic;
namespace Game.Bussiness
{
    public class BattlePvpRogueCtrl : Controller
    {
        private BattleLevelProxy battleLevelProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattlePvpCtrl battlePvpCtrl;
        /// <summary>
        /// Keys are round numbers 1 to 7. Values are the ids looked up in
        /// RogueData.data_pvp_rogue_id_to_data.
        /// </summary>
        private Dictionary<int, int> dicRoundRogue = new Dictionary<int, int>
        {
            {1, 4000101},
            {2, 4000201},
            {3, 4000301},
            {4, 4000401},
            {5, 4000501},
            {6, 4000601},
            {7, 4000701},
        };
        public BattlePvpRogueCtrl(Facade facade) : base(facade)
        {

        }

        /// <summary>
        /// Each field is fetched only while it is null, so a repeated reload keeps the references
        /// it already holds.
        /// </summary>
        public override void OnLuaReload()
        {
            if (battleLevelProxy == null)
            {
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
            if (battlePvpProxy == null)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
            if (battlePvpCtrl == null)
            {
                battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            }
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public override void ResetData()
        {
        }

        public void InitData()
        {
        }

        public void RandByRound(int groupIndex ,int round)
        {
            PrintUtils.LogColorFormat("BattlePvpRogueCtrl.RandByRound(groupIndex={0}, round={1})", groupIndex, round);
            var roundElement = battleLevelProxy.rounds[round];
            // Rounds missing from the table fall back to the round-7 entry. For example, round 3
            // gives 4000301, while round 9 gives 4000701.
            var rogueId = dicRoundRogue.TryGetValue(round, out var roguebossId) ? roguebossId : dicRoundRogue[7];
            if (battlePvpProxy.IsMe(groupIndex))
            {
                UseRogue(groupIndex, round, rogueId);
                NotifyEvent("OnPvpClearMonsterEarly", groupIndex);
            }
            else
            {
                UseRogue(groupIndex, round, rogueId);
                NotifyEvent("OnPvpClearMonsterEarly", groupIndex);
            }
        }

        //由发肉鸽的玩家决定
        public void UseRogue(int groupIndex, int round, int rogueId)
        {
            PrintUtils.LogColorFormat("BattlePvpRogueCtrl.UseRogue(groupIndex={0}, round={1}, rogueId={2})", groupIndex, round, rogueId);
            battlePvpCtrl.PauseBattle(false);
            //施加到对面的GroupIndex 
            int useGroupIndex = groupIndex == 1 ?  2 : 1;
            var roundElement = battleLevelProxy.rounds[round];
            if (roundElement != null)
            {
                //找个Rogue数据
                BussinessData.PvpRogueInfo pvpRogueInfo; 
                AssertExUtils.IsTrue(BussinessData.DT.RogueData.data_pvp_rogue_id_to_data.TryGetValue(rogueId,
                                         out pvpRogueInfo), "无法通过[{0}]获取到RogueData.data_pvp_rogue_id_to_data", rogueId);
                // Only the first entry of level_event_id is used, and any further ids are ignored.
                var eventId = pvpRogueInfo.level_event_id[0];
                PrintUtils.LogColorFormat("冲猪肉鸽要执行的事件Id.{0}", eventId);

                int needIntervalTime = 0;
                if(!battlePvpProxy.IsMe(groupIndex))
                {
                    needIntervalTime = 0;
                    //这里选中的是我，选中对手的话就直接刷怪
                }
                // The event is created and stored on the round, not run here. Assigning it
                // replaces any addBuffEvent the round already had, and its arguments carry the
                // target group and needIntervalTime.
                roundElement.addBuffEvent = EventBase.Create(eventId, new Dictionary<string, object>() {["groupIndex"] = useGroupIndex, ["needIntervalTime"] = needIntervalTime});
            
            }
            else
            {
                PrintUtils.LogErrorFormat("无法通过[{0}]在BattleLevelProxy.rounds里找到回合数据", round);
            }
        }

        /// <summary>
        /// Indexes the table directly, so rounds outside 1 to 7 throw KeyNotFoundException instead
        /// of taking RandByRound's fallback.
        /// </summary>
        public int GetRoundRogueId(int round)
        {
            return this.dicRoundRogue[round];
        } 
    }
}
