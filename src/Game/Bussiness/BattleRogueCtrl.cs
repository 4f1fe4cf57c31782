/*
 * Runs the roguelike card draws ("肉鸽") for the local player's group during a battle. InitData
 * builds weighted pools from the rogue config tables. randomRogue and its callers roll candidate
 * sets into dicIndexRandomRogueDataList, and NotifyEvent asks the views to show them. A chosen
 * card goes out as a frame op through UseRogue; UseRogueSuccess applies it when it comes back and
 * calls CountUseRogue, whose per-card and per-hero counts shape the weights of later rolls.
 * ShowBigLottery rolls slot-machine lotteries, pre-rolls same-hero card groups under a state
 * snapshot, and holds one lottery while another view is open. ResetData clears the shared pause,
 * refresh, wait and multi-pick state.
 */
using System; 
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 肉鸽控制类
    /// </summary>
    public class BattleRogueCtrl : Controller
    {
        /// <summary>
        /// Collaborators looked up by OnLuaReload; they stay null until OnInitialize has run, so no
        /// other method may be called before that.
        /// </summary>
        private BattleProxy battleProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleChessProxy battleChessProxy;
        private BattleEntityProxy battleEntityProxy;
        private BattlePvpCtrl battlePvpCtrl;
        private BattleFacade battleFacade;
        private BattleEnterCtrl battleEnterCtrl;
        private BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        private BattleLevelProxy battleLevelProxy;
        private BattleAiCtrl battleAiCtrl;
        private BattleTowerCtrl battleTowerCtrl;
        private BattleReportCtrl battleReportCtrl;
        private BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;

        /// <summary>
        /// Upper bound of refreshes this battle; InitData sets it to 1 plus the privilege bonus,
        /// and the debug refresh path uses it to work out which pre-rolled set to show.
        /// </summary>
        public int refreshMaxNum = 0;
        /// <summary>
        /// Refreshes left. While it is above 0, SingleRandomRogue rolls a second candidate set for
        /// RefreshSingleRandomRogue to show. Each refresh decrements it and syncs the new value to
        /// the simulator.
        /// </summary>
        public int refreshNum = 0;
        /// <summary>
        /// Set, not added, by AddOldTreasureRogueRefreshNum; a refresh flagged as old-treasure
        /// takes one charge from it.
        /// </summary>
        public int oldTreasureRefreshNum = 0;   // 旧时刷新次数
        /// <summary>
        /// 0 or 1; becomes 1 when a refresh used an old-treasure charge, and goes back to 0 through
        /// ResetUseOldTreasureSelectRogue after UseRogue sends a nonzero flag.
        /// </summary>
        public int useOldTreasureSelectRogue = 0;
        /// <summary>
        /// When true, SingleRandomRogue forces both refresh counters to 99 and rolls 100 candidate
        /// sets, and RefreshSingleRandomRogue walks through them one by one.
        /// </summary>
        private bool debugInfiniteRefresh = false;  // DEBUG无限刷新

        /// <summary>
        /// Templates for battle-info count descriptions, each mapped to true; only these exact
        /// strings are keys.
        /// </summary>
        private Dictionary<string, bool> dicBattleInfoCountDesc = new Dictionary<string, bool>()
        {
            ["当前攻击：{0}%"] = true,
            ["当前攻速：{0}%"] = true,
            ["当前减速：{0}%"] = true,
            ["当前伤害：{0}%"] = true,
            ["当前物理暴击率：{0}%"] = true,
            ["当前物理暴伤：{0}%"] = true,
            ["{0}伤害：{1}%"] = true,
            ["{0}攻击：{1}%"] = true,
            ["{0}攻速：{1}%"] = true,
            ["受伤提升：{0}%"] = true,
            ["异常增伤：{0}%"] = true,
            ["异常攻速：{0}%"] = true,
            ["召唤物生命：{0}%"] = true,
            ["冰系英雄增伤：{0}%"] = true,
            ["毒系英雄增伤：{0}%"] = true,
            ["冰系英雄攻速：{0}%"] = true,
            ["毒系英雄攻速：{0}%"] = true,
        };
        private GameContext ctx = GameContext.GetInstance();

        public bool isRogueBattle = false;  // 目前是否肉鸽战斗

        /// <summary>
        /// True while a lottery view is on screen; CheckKeepLotteryData clears it. While true,
        /// ShowBigLottery stores a new lottery in keepLotteryData instead of showing it.
        /// </summary>
        private bool isShowingLotteryView = false;  // 老虎机是否正在显示中

        /// <summary>
        /// Set when a selection view is shown. Cleared when the chosen card of type normal or
        /// multiple is applied, when UseRogue rejects an over-limit card of those types, or by
        /// OpenDebugInfiniteRefersh.
        /// </summary>
        public bool isWaitSelectRogue = false; 
        /// <summary>
        /// Set by UseRogue for heroCultivate cards and cleared by UseRogueSuccess for the same
        /// type.
        /// </summary>
        public bool isWaitInitialGetRogue = false;  // 等待祭祀丹获取肉鸽被选中
        /// <summary>
        /// Single-slot queue: a third lottery arriving while one is shown and one is queued
        /// overwrites the queued one.
        /// </summary>
        private KeepLotteryData keepLotteryData;  // 老虎机缓存数据
        /// <summary>
        /// Timer that shows the queued lottery; RemoveKeepLotteryTimer cancels it before a new one
        /// is scheduled and on reset.
        /// </summary>
        private TimerAction keepLotteryTimer;  // 老虎机定时器

        /// <summary>
        /// Total picks of the running multi-pick; null means no multi-pick is running, and
        /// MultipleRandomRogueInner then does nothing.
        /// </summary>
        public int? multipleRogueNum; // 多连抽数量
        /// <summary>
        /// Picks already confirmed, 0-based; UseRogueSuccess advances it only when the incoming op
        /// carries the same value, so duplicate or stale ops don't skip a pick.
        /// </summary>
        public int? multipleRogueSelectNum; // 多连抽已选数量
        /// <summary>
        /// Star level for each pick index; MultipleRandomRogueInner stops when the index runs past
        /// the array or the entry is 0.
        /// </summary>
        public int[] multipleAryStar; // 多连抽星级

        /// <summary>
        /// Keyed by group index 1 and 2 only; UseRogueSuccess reads
        /// dicGroupIndexSelectRogueIdList[groupIndex] without a check, so every group index it
        /// receives must be one of these keys.
        /// </summary>
        public Dictionary<int, List<int>> dicGroupIndexSelectRogueIdList = new Dictionary<int, List<int>>() { { 1, new List<int>() }, { 2, new List<int>() } }; // ⻓连抽的时候选择肉鸽的ids

        /// <summary>
        /// The mission flags are recomputed by InitData each battle from the mission config;
        /// randomRogue reads them to ban or reserve listed heroes during the first few cards.
        /// </summary>
        private bool isMission1 = false;    // 是不是主线第一关
        private bool isMission2 = false;    // 是不是主线第二关
        private bool isMission2To3 = false; // 是不是主线当前是第三关
        private bool isMission3To4 = false; // 是不是主线当前是第四关*

        /// <summary>
        /// Mirrors isMission1 and drives its own ban rule in randomRogue, separate from the
        /// one-per-set cap that isMission1 drives.
        /// </summary>
        private bool isMission1BanAthena = false;
        /// <summary>
        /// True for chapter 3; together with an empty use list it makes randomRogue reserve the set
        /// for one listed hero.
        /// </summary>
        private bool isMission3 = false; // 是不是主线第三关
        private bool isMission3To5 = false;    // 是不是主线|	30~50关

        private class RogueQualityWeightElement
        {
            public int id;
            public int weight;
        }

        private List<RogueQualityWeightElement> rogueQualityWeight = new List<RogueQualityWeightElement>();

        // 最多弹出4张肉鸽卡
        public List<RoguePoolElement> roguePoolData = new List<RoguePoolElement>();
        /// <summary>
        /// Tag-4 cards; index and rogueIndex equal the list position, so CountUseRogue can read
        /// extraRoguePoolData[rogueIndex].
        /// </summary>
        private List<RoguePoolElement> extraRoguePoolData = new List<RoguePoolElement>();
        /// <summary>
        /// The same tag-4 elements keyed by rogue id.
        /// </summary>
        private Dictionary<int, RoguePoolElement> dicExtraRoguePoolData = new Dictionary<int, RoguePoolElement>();
        
        public List<int> getRogueDataList = new List<int>(); // 通过命令主动获得的肉鸽ids
        /// <summary>
        /// Candidate sets of the latest roll, keyed 1..randomNum. Each roll overwrites only the
        /// keys it produces, so higher keys from an earlier roll with more sets stay behind.
        /// </summary>
        private Dictionary<int, List<RoguePoolElement>> dicIndexRandomRogueDataList = new Dictionary<int, List<RoguePoolElement>>();
        /// <summary>
        /// Tag-2 cards bucketed by their "星级" param; rogueIndex is the position inside the star's
        /// own list, so it is only meaningful together with the star.
        /// </summary>
        private Dictionary<int, List<RoguePoolElement>> dicPlaceHeroStarRoguePoolData = new Dictionary<int, List<RoguePoolElement>>();
        public Dictionary<string, int> dicUsedRogueBattleInfoValue = new Dictionary<string, int>();
        /// <summary>
        /// Distinct non-empty config tags of the entered heroes, used as a set.
        /// </summary>
        public Dictionary<string, bool> dicTroopHeroTag = new Dictionary<string, bool>();
        /// <summary>
        /// Cards taken per hero id, incremented by CountUseRogue; randomRogue uses it for the
        /// count-based weight ratio and for the limit of 8 in its replacement step.
        /// </summary>
        public Dictionary<int, int> dicHeroRogueNum = new Dictionary<int, int>();
        /// <summary>
        /// Cards per hero obtained through heroCultivate; randomRogue subtracts them from
        /// dicHeroRogueNum, so free cards don't move the hero along the ratio table.
        /// </summary>
        private Dictionary<int, int> dicHeroFreeRogueNum = new Dictionary<int, int>();
        /// <summary>
        /// One entry per card use in order of use. Its length gates the early-mission rules in
        /// randomRogue and triggers a voice line at the seventh card.
        /// </summary>
        public List<RogueUseElement> useRogueDataList = new List<RogueUseElement>();
        /// <summary>
        /// Use count per rogue id, checked against can_select_num both when zeroing pool weights
        /// and when UseRogue refuses an over-limit pick.
        /// </summary>
        public Dictionary<int, RogueUseElement> dicUseRogueData = new Dictionary<int, RogueUseElement>();
        /// <summary>
        /// Running earning total of one used card, shown in its tip.
        /// </summary>
        private class RogueEarningElement
        {
            public int value;
        }
        /// <summary>
        /// An entry is created on a card's first counted use, so UpdateRogueEventEarning ignores
        /// cards that have not been used yet.
        /// </summary>
        private Dictionary<int, RogueEarningElement> dicUsedRogueEarning = new Dictionary<int, RogueEarningElement>();
        
        /// <summary>
        /// Monster ids that have already fired a lottery this battle; outside the gold dungeon a
        /// repeat id is ignored.
        /// </summary>
        private Dictionary<int, bool> dicLotteryMonsterId = new Dictionary<int, bool>();  // 已经触发老虎机的怚物idlist

        /// <summary>
        /// Number of entered heroes per career name, rebuilt by InitData.
        /// </summary>
        public Dictionary<string, int> dicFactionCount = new Dictionary<string, int>(); // 编队派系统计

        public BattleRogueCtrl(Facade facade) : base(facade)
        {
        }

        /// <summary>
        /// Fetches only the collaborators that are still null, so repeated reloads keep the
        /// existing references; battleLevelProxy and battleAiCtrl are fetched again on every call.
        /// </summary>
        public override void OnLuaReload()
        {
            if (this.battleProxy == null)
            {
                this.battleProxy = Facade.GetProxy<BattleProxy>();
            }
            if (this.battleChessProxy == null)
            {
                this.battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            }
            if (this.battlePvpProxy == null)
            {
                this.battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
            if (this.battleEntityProxy == null)
            {
                this.battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            }
            if (this.battlePvpCtrl == null)
            {
                this.battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            }
            if (this.battleFacade == null)
            {
                this.battleFacade = Facade.GetFacade<BattleFacade>();
            }
            if (this.battleEnterCtrl == null)
            {
                this.battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            }
            if (this.battleLiveHeroDataCtrl == null)
            {
                this.battleLiveHeroDataCtrl = Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            }
            // Fetched again on every reload, unlike the null-checked fields.
            this.battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            this.battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            if (this.battleTowerCtrl == null)
            {
                this.battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
            }
            if (this.battleReportCtrl == null)
            {
                this.battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            }
            if (this.battleHeroEchoAttributeCtrl == null)
            {
                this.battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            }
        }

        public override void OnInitialize()
        {
            this.OnLuaReload();
        }

        /// <summary>
        /// Clears all per-battle state through ResetData.
        /// </summary>
        public override void OnClear()
        {
            this.ResetData();
        }

        public override void ResetData()
        {
            // Empties all pools, counters and lottery state. The refresh counters go back to 1,
            // not 0; InitData resets the old-treasure counters and mission flags when the next
            // battle starts.
            this.dicLotteryMonsterId.Clear();
            this.roguePoolData.Clear();
            this.extraRoguePoolData.Clear();
            this.dicExtraRoguePoolData.Clear();
            this.dicIndexRandomRogueDataList.Clear();
            this.dicUsedRogueBattleInfoValue.Clear();
            this.dicTroopHeroTag.Clear();
            this.dicHeroRogueNum.Clear();
            this.dicHeroFreeRogueNum.Clear();
            this.dicPlaceHeroStarRoguePoolData.Clear();
            this.useRogueDataList.Clear();
            this.getRogueDataList.Clear();
            this.dicUseRogueData.Clear();
            this.dicUsedRogueEarning.Clear();
            this.dicFactionCount.Clear();
            // Recreated rather than cleared so both group keys exist again with empty lists.
            this.dicGroupIndexSelectRogueIdList = new Dictionary<int, List<int>>() { { 1, new List<int>() }, { 2, new List<int>() } };
            this.refreshMaxNum = 1;
            this.refreshNum = 1;
            this.isRogueBattle = false;
            this.debugInfiniteRefresh = false;
            this.isShowingLotteryView = false;
            this.isWaitSelectRogue = false;
            this.isWaitInitialGetRogue = false;
            this.keepLotteryData = null;
            // Dropping the star array makes MultipleRandomRogueInner return early until a new
            // multi-pick starts.
            this.multipleAryStar = null;
            // Cancels a pending queued-lottery timer so it cannot fire after the reset.
            this.RemoveKeepLotteryTimer();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData()
        {
            // Requires battleProxy.enterData, enterRoleAttr and enterRoleList to be filled and
            // battleEnterCtrl.roleStrategyId to be set; it reads all of them without null checks.
            this.isRogueBattle = true;
            this.refreshMaxNum = 1;
            this.refreshNum = 1;
            this.oldTreasureRefreshNum = 0;
            this.useOldTreasureSelectRogue = 0;

            // Privilege of the role with is_self == 1. If several match, the last one wins; if
            // none match, it stays 0.
            int privilege = 0;
            foreach (ScArenaRoleInfo info in battleProxy.enterData.role_infos)
            {
                if (info.is_self == 1)
                {
                    privilege = info.privilege;
                }
            }

            // Only privileges 2, 3 and 5 add refreshes, equal to the privilege value. Example:
            // privilege 3 gives refreshMaxNum = refreshNum = 1 + 3 = 4, and privilege 4 adds
            // nothing.
            int privilegeAddRefreshNum = 0;
            if (privilege == 2)
            {
                privilegeAddRefreshNum = 2;
            }
            else if (privilege == 3)
            {
                privilegeAddRefreshNum = 3;
            }
            else if (privilege == 5)
            {
                privilegeAddRefreshNum = 5;
            }

            this.refreshMaxNum += privilegeAddRefreshNum;
            this.refreshNum += privilegeAddRefreshNum;

            // New objects rather than cleared ones, so lists handed out by an earlier battle are
            // not changed under their holders.
            this.roguePoolData = new List<RoguePoolElement>();
            this.extraRoguePoolData = new List<RoguePoolElement>();
            this.dicExtraRoguePoolData = new Dictionary<int, RoguePoolElement>();
            this.dicPlaceHeroStarRoguePoolData = new Dictionary<int, List<RoguePoolElement>>();

            // Splits config cards by tag: 6 goes to the main pool after sorting, 4 to the extra
            // pool, 2 to the star buckets. Other tags are skipped here; hero cards are added
            // afterwards from the per-hero table.
            List<RogueInfo> commonRogueData = new List<RogueInfo>();
            foreach (RogueInfo info in DT.RogueData.data_rogue_data.Values)
            {
                if (info.tag == 6)
                {
                    commonRogueData.Add(info);
                }
                else if (info.tag == 4)
                {
                    RoguePoolElement extraRoguePool = new RoguePoolElement();
                    extraRoguePool.rogueId = info.rogue_id;
                    extraRoguePool.weight = info.weight;
                    // Extra-pool index is the element's list position, since CountUseRogue reads
                    // extraRoguePoolData[rogueIndex] as a 0-based list index.
                    extraRoguePool.index = this.extraRoguePoolData.Count;
                    extraRoguePool.rogueIndex = this.extraRoguePoolData.Count;
                    extraRoguePool.isHeroRogue = false;
                    this.dicExtraRoguePoolData[extraRoguePool.rogueId] = extraRoguePool;
                    this.extraRoguePoolData.Add(extraRoguePool);
                }
                else if (info.tag == 2)
                {
                    // A star of 0 leaves the card out of every bucket, so it can never be drawn by
                    // RandomOncePlaceHeroRogue.
                    int star = ConfigUtils.GetParamInt(info.battle_info_param, "星级");
                    if (star != 0)
                    {
                        if (!this.dicPlaceHeroStarRoguePoolData.TryGetValue(star, out List<RoguePoolElement> roguePoolDatas))
                        {
                            roguePoolDatas = new  List<RoguePoolElement>();
                            this.dicPlaceHeroStarRoguePoolData[star] = roguePoolDatas;
                        }
                        roguePoolDatas.Add(new RoguePoolElement()
                        {
                            rogueId = info.rogue_id,
                            weight = info.weight,
                            index = roguePoolDatas.Count,
                            rogueIndex = roguePoolDatas.Count,
                            isHeroRogue = false
                        });
                    }
                }
            }
            // Sorted by rogue_id with AlgoUtils.SortLessThan, so the common cards' positions, and
            // with them their index values, follow rogue_id rather than the order of the config
            // dictionary.
            commonRogueData.Sort((x1, x2) =>
            {
                return AlgoUtils.SortLessThan(x1.rogue_id, x2.rogue_id);
            });

            foreach (RogueInfo info in commonRogueData)
            {
                // index is the position the element is about to take; randomRogue copies it into
                // rogueIndex, and counting uses it to find this element again.
                this.roguePoolData.Add(new RoguePoolElement()
                {
                    rogueId = info.rogue_id,
                    weight = info.weight,
                    index = this.roguePoolData.Count,
                    isHeroRogue = false
                });
            }

            // Hero-bound cards are marked isHeroRogue, which UseRogueSuccess uses to play the
            // pickup effect only on the matching hero.
            foreach (KeyValuePair<int, BattleHeroAttr> heroAttr in battleProxy.enterRoleAttr)
            {
                BattleHeroAttr att = heroAttr.Value;
                if (DT.RogueData.data_hero_id_to_rogue_data.TryGetValue(att.baseId, out RogueInfo[] infoDatas))
                {
                    foreach (RogueInfo info in infoDatas)
                    {
                        this.roguePoolData.Add(new RoguePoolElement()
                        {
                            rogueId = info.rogue_id,
                            weight = info.weight,
                            index = this.roguePoolData.Count,
                            isHeroRogue = true
                        });
                    }
                }
            }

            // The strategy role's cards are appended last and are not marked as hero-bound.
            if (DT.RogueData.data_hero_id_to_rogue_data.TryGetValue(this.battleEnterCtrl.roleStrategyId, out RogueInfo[] rogueInfoList))
            {
                foreach (RogueInfo info in rogueInfoList)
                {
                    this.roguePoolData.Add(new RoguePoolElement()
                    {
                        rogueId = info.rogue_id,
                        weight = info.weight,
                        index = this.roguePoolData.Count,
                        isHeroRogue = false
                    });
                }
            }
            PrintUtils.LogTable("roguePoolData", this.roguePoolData);

            // The tag set and the faction count both walk enterRoleList, and GetRoleAttr must
            // return a value for every id in it.
            List<int> configRoleList = this.battleProxy.enterRoleList;

            this.dicTroopHeroTag.Clear();
            foreach (int baseId in configRoleList)
            {
                BattleHeroAttr heroAttr = this.battleProxy.GetRoleAttr(baseId);
                if(heroAttr.config.tag != "")
                {
                    this.dicTroopHeroTag[heroAttr.config.tag] = true;
                }
            }

            this.dicFactionCount.Clear();
            foreach (int baseId in configRoleList)
            {
                BattleHeroAttr heroAttr = this.battleProxy.GetRoleAttr(baseId);
                int mainAttrType = heroAttr.config.main_attr_type;
                int careerType = heroAttr.config.career;
                
                // CareerName is indexed by the career value. Example: three heroes sharing a
                // career give that career's name a count of 3.
                string careerName = HeroEnum.CareerName[careerType];
                int count = 0;
                if(this.dicFactionCount.TryGetValue(careerName, out count) == false)
                {
                    count = 0;
                }
                this.dicFactionCount[careerName] = count + 1;
            }
            PrintUtils.LogTable("dicFactionCount", this.dicFactionCount);

            // 副本 - 难度福利
            var missionInfo = battleProxy.missionConfig;
            // A main mission means a single mission with a config present and mission_type 1.
            // Chapter 3 sets both isMission3 and isMission3To5.
            var isMission = battleProxy.IsSingleMission() && missionInfo != null && missionInfo.mission_type == 1;
            this.isMission1 = isMission && missionInfo.chapter_id == 1; // 是不是主线第一关
            this.isMission1BanAthena = this.isMission1;
            this.isMission2 = isMission && missionInfo.chapter_id == 2; // 是不是主线第二关
            this.isMission3 = isMission && missionInfo.chapter_id == 3; // 是不是主线第三关
            this.isMission3To5 = isMission && (missionInfo.chapter_id >= 3 && missionInfo.chapter_id <= 5); // 是不是主线|	30~50关
        }

        /// <summary>
        /// 为每组进行肉鸽池抽卡
        /// </summary>
        /// <param name="index"></param>
        /// <param name="assignHeroId"></param>
        /// <param name="rogueNum"></param>
        /// <param name="dicPlaceHeroId"></param>
        private void randomRogue(int index, int assignHeroId, int rogueNum, Dictionary<int, bool> dicPlaceHeroId, bool onlyHero, bool firstAngel = false)
        {
            // Rolls one candidate set into slot index. It groups the usable cards of a copy of the
            // main pool by hero id, weights each group, then for each pick chooses a group by
            // weight and a card within it by weight. Mission rules may adjust the group weights
            // first, and a post-pass may swap one card so the set is not all from unplaced heroes
            // or all from one hero.
            this.dicIndexRandomRogueDataList[index] = new List<RoguePoolElement>();
            List<RoguePoolElement> roguePoolDataClone = CloneUtils.Copytab(this.roguePoolData);

            FifoMap<int, List<RoguePoolElement>> heroRogueDatas = new FifoMap<int, List<RoguePoolElement>>();

            // Weights are zeroed on this copy, both for unmet preconditions and for cards already
            // picked in this set.
            foreach (RoguePoolElement element in roguePoolDataClone)
            {
                // With onlyHero, only cards marked isHeroRogue are considered.
                if (!onlyHero || (onlyHero && element.isHeroRogue))
                {
                    int rogueId = element.rogueId;
                    RogueInfo rogueInfo = this.GetRogueConfig(rogueId);
                    AssertExUtils.IsNotNull(rogueInfo, "肉鸽配置不存在[rogueId:{0}]", rogueId);
                    
                    // Cards whose preconditions fail, or the one fixed id when firstAngel is set,
                    // get weight 0 and are skipped, so they join no group and cannot be picked.
                    if(this.CheckPreCondition(rogueInfo)==false || ((firstAngel && rogueId == 4000341)))
                    {
                        element.weight = 0;
                    }
                    int heroId = rogueInfo.hero_id;
                    if(element.weight == 0)
                    {
                        continue;
                    }
                    // 没有英雄的肉鸽
                    int key = 0;
                    if (heroId != 0)
                    {
                        key = heroId;
                    }
                    else
                    {
                        key = 0;
                    }

                    // FifoMap keeps groups in first-seen order, which is the order candidates are
                    // listed for the weighted roll.
                    List<RoguePoolElement> dataList = heroRogueDatas.Get(key);
                    if (dataList != null)
                    {
                        dataList.Add(element);
                    }
                    else
                    {
                        heroRogueDatas.PushBack(key, new List<RoguePoolElement>() { element });
                    }
                }
            }

            // place_hero_rogue_weight holds [unplaced, placed] base weights.
            // select_hero_rogue_num_ratio rows are [count, per-mille ratio], and its last row also
            // serves for every count at or above its own. The tower table has the same layout and
            // applies only in a single tower.
            List<int> placeHeroRogueWeightList = DT.RogueData.data_const["place_hero_rogue_weight"].GetArrayInt();
            List<List<int>> allRogueRatioList = DT.RogueData.data_const["select_hero_rogue_num_ratio"].GetArrayArrayInt();
            int commonRogueHeroWeight = DT.RogueData.data_const["common_rogue_weight"].GetArrayInt()[0];
            List<List<int>> towerRogueExtraRatioList = DT.RogueData.data_const["tower_select_hero_rogue_num_extra_ratio"].GetArrayArrayInt();
            List<SelectHeroRogueElement> canSelectHeroRogueDatas = new List<SelectHeroRogueElement>();
            foreach (var kv in heroRogueDatas.Items())
            {
                int heroId = kv.Key;
                List<RoguePoolElement> existHeroRogueDatas = kv.Value;
                if (existHeroRogueDatas.Count > 0)
                {
                    if (heroId == 0)
                    {
                        // 英雄id为0的 既通用的
                        int weight = commonRogueHeroWeight;
                        canSelectHeroRogueDatas.Add(new SelectHeroRogueElement()
                        {
                            heroId = heroId,
                            rogueNum = existHeroRogueDatas.Count,
                            weight = weight
                        });
                    }
                    else
                    {
                        // Hero group weight: a base weight by placement, scaled by the ratio for
                        // minusNum, the cards taken minus the free cards. Example: placed base
                        // 100, 3 taken and 1 free give minusNum 2; a row [2, 800] gives 100 * 800
                        // / 1000 = 80. With no matching row the ratio stays 1000 and the weight is
                        // unchanged.
                        int weight = placeHeroRogueWeightList[0];
                        
                        // 编队中的英雄权重
                        if (dicPlaceHeroId.ContainsKey(heroId))
                        {
                            weight = placeHeroRogueWeightList[1];
                        }
                        
                        // 根据当前选择的数量计算权重
                        int existSelectRogueNum = this.dicHeroRogueNum.ContainsKey(heroId) ? this.dicHeroRogueNum[heroId] : 0;
                        int heroFreeRogueNum = this.dicHeroFreeRogueNum.ContainsKey(heroId) ? this.dicHeroFreeRogueNum[heroId] : 0;
                        int minusNum = existSelectRogueNum - heroFreeRogueNum;
                        int ratio = 1000;
                        List<int> defaultRatioList = allRogueRatioList[allRogueRatioList.Count - 1];
                        // Counts at or above the last row's threshold use the last row's ratio
                        // without scanning.
                        if (minusNum >= defaultRatioList[0])
                        {
                            ratio = defaultRatioList[1];
                        }
                        else
                        {
                            // Every row is checked; if two rows share a count, the later one wins.
                            foreach (List<int> ratioList in allRogueRatioList)
                            {
                                if (minusNum == ratioList[0])
                                {
                                    ratio = ratioList[1];
                                }
                            }
                        }
                        // Per-mille scaling in integer math through IntMath.Divide.
                        weight = IntMath.Divide(weight * ratio, 1000);

                        // 塔妹保底权重修正
                        if (this.battleProxy.IsSingleTower())
                        {
                            // Single-tower extra multiplier, looked up the same way from the tower
                            // table and applied after the general ratio.
                            int towerExtraRatio = 1000;
                            List<int> defaultTowerExtraRatioList = towerRogueExtraRatioList[towerRogueExtraRatioList.Count - 1];
                            if (minusNum >= defaultTowerExtraRatioList[0])
                            {
                                towerExtraRatio = defaultTowerExtraRatioList[1];
                            }
                            else
                            {
                                foreach (List<int> ratioList in towerRogueExtraRatioList)
                                {
                                    if (minusNum == ratioList[0])
                                    {
                                        towerExtraRatio = ratioList[1];
                                    }
                                }
                            }
                            weight = IntMath.Divide(weight * towerExtraRatio, 1000);
                        }

                        canSelectHeroRogueDatas.Add(new SelectHeroRogueElement()
                        {
                            heroId = heroId,
                            rogueNum = existHeroRogueDatas.Count,
                            weight = weight
                        });
                    }
                }
            }
            PrintUtils.LogTable("canSelectHeroRogueDatas", canSelectHeroRogueDatas);
            // Picked cards for this set; each carries the hero id of its group and the main-pool
            // index as rogueIndex.
            List<RoguePoolElement> finalRogueDataList = new List<RoguePoolElement>();
            // rogueNum 0 means the default of 3 picks.
            rogueNum = rogueNum == 0 ? 3 : rogueNum;
            for (int i = 1; i <= rogueNum; ++i)
            {
                // Stops once every group is used up, so a set can hold fewer cards than requested.
                if (canSelectHeroRogueDatas.Count == 0)
                {
                    break;
                }

                int selectHeroId = 0;
                SelectHeroRogueElement canSelectRogueData = null;
                RoguePoolElement randomRogueData = null;
                // An assigned hero takes its card straight from that hero's group. If the hero has
                // no group, randomRogueData stays null and the normal weighted path below runs.
                if (assignHeroId != 0)
                {
                    // 直接指定抽
                    foreach (SelectHeroRogueElement element in canSelectHeroRogueDatas)
                    {
                        if (element.heroId == assignHeroId)
                        {
                            canSelectRogueData = element;
                            break;
                        }
                    }
                    selectHeroId = assignHeroId;
                    List<RoguePoolElement> heroRogueData = heroRogueDatas.Get(selectHeroId);
                    PrintUtils.LogTable("assignHeroId heroRogueData", heroRogueData);

                    // 随机一个肉鸽id
                    if (heroRogueData != null)
                    {
                        randomRogueData = MultiPlayer.Instance.RandByWeight(heroRogueData);
                        PrintUtils.LogTable("assignHeroId randomRogueData", randomRogueData);
                    }
                }
                // Mission rules below zero group weights temporarily. Each saves the original in
                // realWeight first; 0 there means nothing is saved yet. Each rule applies only
                // while useRogueDataList is shorter than its limit.
                if (randomRogueData == null)
                {
                    // Chapter 1, fewer than 4 cards used: the listed hero's group is banned
                    // outright for the whole pick.
                    if(isMission1BanAthena && useRogueDataList.Count < 4)
                    {
                        var banSet = new HashSet<int>(){20001};
                        foreach(var item in canSelectHeroRogueDatas)
                        {
                            if(banSet.Contains(item.heroId))
                            {
                                if(item.realWeight == 0)
                                {
                                    item.realWeight = item.weight;
                                }
                                item.weight = 0;
                            }
                        }
                    }

                    // Chapter 1, fewer than 4 used: once the set already holds a card from either
                    // listed hero, both are banned for the remaining picks, so a set gets at most
                    // one of them.
                    if (isMission1 && (useRogueDataList.Count < 4))
                    {
                        int reserveNum = 1;
                        var banSet = new HashSet<int>(){20011, 20001};
                        foreach(var item in finalRogueDataList)
                        {
                            if(banSet.Contains(item.heroId))
                            {
                                reserveNum -= 1;
                            }
                        }
                        if(reserveNum <= 0)
                        {
                            foreach(var item in canSelectHeroRogueDatas)
                            {
                                if(banSet.Contains(item.heroId))
                                {
                                    if(item.realWeight == 0)
                                    {
                                        item.realWeight = item.weight;
                                    }
                                    item.weight = 0;
                                }
                            }
                        }
                    }

                    // Same one-per-set cap in chapter 2 while fewer than 3 cards are used.
                    if (isMission2 && (useRogueDataList.Count < 3))
                    {
                        int reserveNum = 1;
                        var banSet = new HashSet<int>(){20011, 20001};
                        foreach(var item in finalRogueDataList)
                        {
                            if(banSet.Contains(item.heroId))
                            {
                                reserveNum -= 1;
                            }
                        }
                        if(reserveNum <= 0)
                        {
                            foreach(var item in canSelectHeroRogueDatas)
                            {
                                if(banSet.Contains(item.heroId))
                                {
                                    if(item.realWeight == 0)
                                    {
                                        item.realWeight = item.weight;
                                    }
                                    item.weight = 0;
                                }
                            }
                        }
                    }

                    // Chapter 2 before the first card: both listed heroes are banned entirely.
                    if (isMission2 && (useRogueDataList.Count < 1))
                    {
                        var banSet = new HashSet<int>(){20011, 20001};
                        foreach(var item in canSelectHeroRogueDatas)
                        {
                            if(banSet.Contains(item.heroId))
                            {
                                if(item.realWeight == 0)
                                {
                                    item.realWeight = item.weight;
                                }
                                item.weight = 0;
                            }
                        }
                    }

                    // Chapters 3 to 5, fewer than 2 cards used: the same one-per-set cap.
                    if (isMission3To5 && (useRogueDataList.Count < 2))
                    {
                        int reserveNum = 1;
                        var banSet = new HashSet<int>(){20011, 20001};
                        foreach(var item in finalRogueDataList)
                        {
                            if(banSet.Contains(item.heroId))
                            {
                                reserveNum -= 1;
                            }
                        }
                        if(reserveNum <= 0)
                        {
                            foreach(var item in canSelectHeroRogueDatas)
                            {
                                if(banSet.Contains(item.heroId))
                                {
                                    if(item.realWeight == 0)
                                    {
                                        item.realWeight = item.weight;
                                    }
                                    item.weight = 0;
                                }
                            }
                        }
                    }

                    // Chapter 3 before the first card, and only if the listed hero is alive in the
                    // local group: every other group is zeroed until the set holds 2 of that
                    // hero's cards, and then the saved weights come back.
                    if (isMission3 && (useRogueDataList.Count < 1))
                    {
                        int heroId = 20013;

                        if (battleLiveHeroDataCtrl.GetHeroData(battlePvpProxy.groupIndex, heroId) != null)
                        {
                            int reserveNum = 2;
                            foreach(var item in finalRogueDataList)
                            {
                                if(item.heroId == heroId)
                                {
                                    reserveNum -= 1;
                                }
                            }
                            if(reserveNum > 0)
                            {
                                foreach(var item in canSelectHeroRogueDatas)
                                {
                                    if(item.heroId != heroId)
                                    {
                                        if(item.realWeight == 0)
                                        {
                                            item.realWeight = item.weight;
                                        }
                                        item.weight = 0;
                                    }
                                }
                            }
                            else
                            {
                                foreach(var item in canSelectHeroRogueDatas)
                                {
                                    if(item.realWeight != 0)
                                    {
                                        item.weight = item.realWeight;
                                    }
                                }
                            }
                        }
                    }

                    // 先选英雄再选肉鸽
                    canSelectRogueData = MultiPlayer.Instance.RandByWeight(canSelectHeroRogueDatas);
                    // The group first, then a card inside it, so groups compete with their group
                    // weight whatever their size.
                    selectHeroId = canSelectRogueData.heroId;
                    List<RoguePoolElement> heroRogueData = heroRogueDatas.Get(selectHeroId);
                    PrintUtils.LogTable("heroRogueData", heroRogueData);

                    // 随机一个肉鸽id
                    randomRogueData = MultiPlayer.Instance.RandByWeight(heroRogueData);
                    PrintUtils.LogTable("randomRogueData", randomRogueData);
                }
                // No card could be drawn, so the set ends here.
                if (randomRogueData == null)
                {
                    break;
                }
                // 肉鸽数据上插入英雄id
                finalRogueDataList.Add(new RoguePoolElement() { heroId = selectHeroId, rogueId = randomRogueData.rogueId, rogueIndex = randomRogueData.index });
                // Zeroed so the same card cannot appear twice in this set.
                randomRogueData.weight = 0; // 选过的权重为0，下次随机不出来
                // rogueNum counts the group's remaining usable cards; an emptied group is removed
                // so it cannot win a roll with no card left.
                canSelectRogueData.rogueNum -= 1;
                if (canSelectRogueData.rogueNum <= 0)
                {
                    // 选择的英雄肉鸽都选完了,去掉 防止权重为0
                   
                    int removeIndex = -1;
                    for (int j = 0; j < canSelectHeroRogueDatas.Count; ++j)
                    {
                        if (canSelectHeroRogueDatas[j].heroId == canSelectRogueData.heroId)
                        {
                            removeIndex = j;
                            break;
                        }
                    }
                    if (removeIndex != -1)
                    {
                        canSelectHeroRogueDatas.RemoveAt(removeIndex);
                    }
                   
                }
            }

            // Restores weights the mission rules zeroed, since the replacement pass below rolls
            // from the same group list.
            foreach(var item in canSelectHeroRogueDatas)
            {
                if(item.realWeight != 0)
                {
                    item.weight = item.realWeight;
                }
            }


            // 有编队英雄就不判断
            bool haveHeroInPlace = false;
            // Post-pass checks: whether any card belongs to a placed hero, whether all cards
            // belong to the assigned hero, and whether all cards share one hero id.
            bool assignValid = assignHeroId != 0;
            bool sameHero = true;
            int sameHeroId = 0;

            foreach (var item in finalRogueDataList)
            {
                var itemHeroId = item.heroId;
                if (dicPlaceHeroId.ContainsKey(itemHeroId))
                {
                    haveHeroInPlace = true;
                }

                if (assignValid)
                {
                    if (itemHeroId != assignHeroId)
                    {
                        assignValid = false;
                    }
                }

                // 是否都是同一英雄
                if (sameHeroId == 0)
                {
                    sameHeroId = itemHeroId;
                }
                else
                {
                    if (sameHeroId != itemHeroId)
                    {
                        sameHero = false;
                    }
                }
            }
            // In a single tower the placed-hero check counts as always met, so only the same-hero
            // replacement can apply.
            if(battleProxy.IsSingleTower())
            {
                haveHeroInPlace = true;
            }

            // 没有编队英雄 并且不全是指定英雄 参考【先选英雄再选肉鸽】随机一个替换
            if (!haveHeroInPlace && !assignValid)
            {
                // Candidates are groups of placed heroes with fewer than 8 cards taken. One random
                // slot of the set is replaced by a card rolled from one of them.
                List<SelectHeroRogueElement> placeCanSelectRougeDataList = new List<SelectHeroRogueElement>();
                // 在编队里的阵容英雄
                if (dicPlaceHeroId.Count > 0)
                {
                    foreach (var item in canSelectHeroRogueDatas)
                    {
                        var itemHeroId = item.heroId;
                        if (dicPlaceHeroId.ContainsKey(itemHeroId))
                        {
                            if (!this.dicHeroRogueNum.TryGetValue(itemHeroId, out int itemRogueNum))
                            {
                                 itemRogueNum = 0;
                            }
                            // A hero with 8 or more cards taken cannot be forced into the set.
                            if (itemRogueNum < 8)
                            {
                                placeCanSelectRougeDataList.Add(item);
                            }
                        }
                    }
                }
                if (placeCanSelectRougeDataList.Count > 0)
                {
                    SelectHeroRogueElement selectHero = MultiPlayer.Instance.RandByWeight(placeCanSelectRougeDataList);
                    int selectHeroId = selectHero.heroId;
                    List<RoguePoolElement> heroRogueData = heroRogueDatas.Get(selectHeroId);
                    PrintUtils.LogTable("filter heroRogueData", heroRogueData);

                    // 随机一个肉鸽id
                    RoguePoolElement randomRogueData = MultiPlayer.Instance.RandByWeight(heroRogueData);
                    PrintUtils.LogTable("filter randomRogueData", randomRogueData);
                    if (randomRogueData != null)
                    {
                        // Random(0, Count - 1) picks a slot in the set; the replaced card's weight
                        // was zeroed on the pool copy only.
                        int replaceIndex = MultiPlayer.Instance.Random(0, finalRogueDataList.Count - 1);
                        finalRogueDataList[replaceIndex] = (new RoguePoolElement() { heroId = selectHeroId, rogueId = randomRogueData.rogueId, rogueIndex = randomRogueData.index });
                    }
                }
            }
            else if (assignHeroId == 0 & sameHero)
            {
                // 没指定单个 并且都是同一个英雄的 替换成别的英雄
                List<SelectHeroRogueElement> placeCanSelectRougeDataList = new List<SelectHeroRogueElement>();
                // 在编队里的阵容英雄
                if (dicPlaceHeroId.Count > 0)
                {
                    // Reached when no hero was assigned and every card shares one hero id: one
                    // random slot is replaced by a card from another group. Candidates are
                    // gathered only when at least one hero is placed, though they need not be
                    // placed themselves.
                    foreach (var item in canSelectHeroRogueDatas)
                    {
                        if(item.heroId != sameHeroId)
                        {
                            placeCanSelectRougeDataList.Add(item);
                        }
                    }
                }
                if (placeCanSelectRougeDataList.Count > 0)
                {
                    SelectHeroRogueElement selectHero = MultiPlayer.Instance.RandByWeight(placeCanSelectRougeDataList);
                    int selectHeroId = selectHero.heroId;
                    List<RoguePoolElement> heroRogueData = heroRogueDatas.Get(selectHeroId);
                    PrintUtils.LogTable("filter heroRogueData", heroRogueData);

                    // 随机一个肉鸽id
                    RoguePoolElement randomRogueData = MultiPlayer.Instance.RandByWeight(heroRogueData);
                    PrintUtils.LogTable("filter randomRogueData", randomRogueData);
                    if (randomRogueData != null)
                    {
                        finalRogueDataList[MultiPlayer.Instance.Random(0, finalRogueDataList.Count - 1)] = (new RoguePoolElement() { heroId = selectHeroId, rogueId = randomRogueData.rogueId, rogueIndex = randomRogueData.index });
                    }
                }
            }
            PrintUtils.LogTable("finalRogueDataList", finalRogueDataList);

            // Stored under the slot number that SingleRandomRogue, RefreshSingleRandomRogue and
            // MultipleRandomRogueInner read.
            this.dicIndexRandomRogueDataList[index] = finalRogueDataList;
        }

        private void SingleRandomRogueInner(int assignHeroId, int randomNum, int rogueNum = 0, bool onlyHero = false, bool firstAngel = false)
        {
            // No pool, or a battle result already set: nothing is rolled, and earlier sets in
            // dicIndexRandomRogueDataList stay as they were.
            if (this.roguePoolData.Count == 0)
            {
                return;
            }
            if(this.battlePvpProxy.result != 0)
            {
                return;
            }

            // The battle is paused before rolling; UseRogue resumes it when a card is sent.
            this.PauseBattleByRogue();

            // An assigned hero not among the entered roles is dropped, so the roll falls back to
            // weighted groups.
            if(this.battleProxy.GetRoleAttrByBaseId(assignHeroId)==null){
                assignHeroId = 0;
            }

            // Placed heroes are the local group's entities that pass IsVaildHero, keyed by base
            // id.
            Dictionary<int, bool> dicPlaceHeroId = new Dictionary<int, bool>();
            List<BattleBaseEntity> posEntityList = FindEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleBaseEntity>(battlePvpProxy.groupIndex, posEntityList);
            foreach (var entity in posEntityList)
            {
                if (battleChessProxy.IsVaildHero(entity.entityData.id))
                {
                    dicPlaceHeroId[entity.entityData.baseId] = true;
                }
            }
            FindEntityPool.Release(posEntityList);

            // Set numbers start at 1; SingleRandomRogue shows set 1, and set 2 is the refresh.
            for (int i=1; i<= randomNum; ++i)
            {
                this.randomRogue(i, assignHeroId, rogueNum, dicPlaceHeroId, onlyHero, firstAngel);
            }
        }

        /// <summary>
        /// 获取肉鸽配置
        /// </summary>
        public RogueInfo GetRogueConfig(int rogueId)
        {
            // Checks the general rogue table first, then the hero-rogue table. It may return null;
            // in debug builds a tip is shown as well.
            if (DT.RogueData.data_rogue_data.TryGetValue(rogueId, out RogueInfo rogueConfig) == false)
            {
                DT.RogueData.data_hero_rogue_id_to_data.TryGetValue(rogueId, out rogueConfig);
            }
            AssertExUtils.IsNotNull(rogueConfig != null, "肉鸽配置不存在[rogueId.{0}]", rogueId);
            if (rogueConfig == null && DebugUtils.IS_DEBUG)
            {
                NoticeManager.Instance.FloatTipsByString("肉鸽配置不存圿rogueId." + rogueId);
            }
            return rogueConfig;
        }
        
        public string GetDisposeRogueBattleInfoDesc(RogueInfo rogueConfig)
        {
            // Fills the %s placeholder with a hero name when the config has a "英雄序号" param, then
            // colors the text.
            string disposeDesc = null;
            int groupIndex = battlePvpProxy.groupIndex;
            string originDesc = rogueConfig.desc;
            Dictionary<string, DynamicValueInfo> battleInfoParam = rogueConfig.battle_info_param;
            if (battleInfoParam != null)
            {
                if (ConfigUtils.ExistsParam(battleInfoParam, "英雄序号"))
                {
                    int heroSortIndex = ConfigUtils.GetParamInt(battleInfoParam, "英雄序号");
                    // "英雄序号" is a 1-based position in the group's hero list. Example: 2 reads
                    // roleHeroList[groupIndex][1].
                    var heroBaseId = battlePvpProxy.roleHeroList[groupIndex][heroSortIndex - 1].base_id;
                    var heroName = DT.HeroData.data_get_base[heroBaseId].name;
                    // %s becomes {0} so string.Format can insert the name.
                    originDesc = originDesc.Replace("%s", "{0}");
                    disposeDesc = string.Format(originDesc, heroName);
                }
                else
                {
                    disposeDesc = originDesc;
                }
            }
            else
            {
                disposeDesc = originDesc;
            }
            return this.ProcessRogueDesc(disposeDesc);
        }

        private string ProcessRogueDesc(string desc)
        {
            // 被<color=数字></color>包裹的数字,+/-xx%,xx%
            string matchStr = @"(-|\+)?\d+%?";
            // The regex must run before the other replacements: the color codes they insert
            // contain digits that the pattern would otherwise wrap.
            return Regex.Replace(desc, matchStr, (match) => {
                return (string.Format("<color=#217218>{0}</color>", match.Value));
            }).Replace("蓝色字体", @"<color=#009FFF>蓝色字体</color>")
            .Replace("《", @"<color=#c46008>")
            .Replace("》", @"</color>");
        }

        /// <summary>
        /// 战斗过程中获得单次肉鸽
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="assignHeroId"></param>
        public void SingleRandomRogue(int groupIndex, int assignHeroId = 0, string titleDesc = null)
        {
            // Rolls one card choice for the local group. Calls for other groups are ignored.
            AssertExUtils.IsTrue(groupIndex > 0, "必须传入groupIndex且大于0");
            if (!this.battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }
            // One set normally and two while a refresh remains. Debug mode forces the counters to
            // 99 and rolls 100 sets.
            int rogueNum = 1;
            if (this.debugInfiniteRefresh == true)
            {
                this.refreshMaxNum = 99;
                this.refreshNum = 99;
                rogueNum += this.refreshNum;
            }
            else
            {
                if(this.refreshNum > 0)
                {
                    rogueNum = 2;
                }
            }
            // firstAngel is on whenever a title is given, which keeps the one fixed card out of
            // this roll.
            this.SingleRandomRogueInner(assignHeroId, rogueNum, firstAngel: titleDesc != null);
            if (this.dicIndexRandomRogueDataList.TryGetValue(1, out List<RoguePoolElement> rogueDataList))
            {
                // With self-arena AI on, set 1 goes to the AI instead of the view, and
                // isWaitSelectRogue stays unchanged.
                if (this.battleAiCtrl.GetIsOpenSelfArenaAi())
                {
                    this.battleAiCtrl.DoAIActionUpStarAutoBuyRougue(rogueDataList, groupIndex);
                }
                else
                {
                    this.NotifyEvent("ShowRogueSelectView", rogueDataList, true, assignHeroId, false, titleDesc);
                    this.isWaitSelectRogue = true;
                }
            }
        }

        private RoguePoolElement RandomOncePlaceHeroRogue(int minStar, int maxStar, bool isDraw)
        {
            // Gathers tag-2 cards from every star bucket in [minStar, maxStar], kept or dropped by
            // whether their "类型" param equals "抽取" as isDraw asks. Returns one pick by weight, or
            // null.
            List<RoguePoolElement> roguePoolData = new List<RoguePoolElement>();
            // 满足星级条件的
            for (var star = minStar; star <= maxStar; star++)
            {
                if (this.dicPlaceHeroStarRoguePoolData.TryGetValue(star, out List<RoguePoolElement> roguePoolData2))
                {
                    foreach (var element in roguePoolData2)
                    {
                        RogueInfo rogueInfo = this.GetRogueConfig(element.rogueId);
                        if (isDraw)
                        {
                            if (ConfigUtils.GetParamString(rogueInfo.battle_info_param, "类型") == "抽取")
                            {
                                roguePoolData.Add(element);
                            }
                        }
                        else
                        {
                            if (ConfigUtils.GetParamString(rogueInfo.battle_info_param, "类型") != "抽取")
                            {
                                roguePoolData.Add(element);
                            }
                        }
                    }
                }
            }
            // No bucket in range, or no card of the wanted kind: null, and callers skip the slot.
            if (roguePoolData.Count == 0)
            {
                return null;
            }

            // The pool element itself is returned; its heroId is unset and its rogueIndex is the
            // position in its star bucket, which counting reads again by star.
            RoguePoolElement canSelectRogueData = MultiPlayer.Instance.RandByWeight(roguePoolData);
            return canSelectRogueData;
        }

        /// <summary>
        /// 多连抽
        /// </summary>
        /// <param name="groupIndex"></param>
        /// <param name="assignHeroId"></param>
        /// <param name="num"></param>
        /// <param name="aryStar"></param>
        public void MultipleRandomRogue(int groupIndex, int assignHeroId, int num, int[] aryStar)
        {
            // Starts a multi-pick for the local group: num picks, with the star level for each
            // pick taken from aryStar.
            if (!this.battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }

            // Progress starts at 0; UseRogueSuccess advances it and clears all three fields when
            // num picks are done.
            this.multipleRogueNum = num;
            this.multipleRogueSelectNum = 0;
            this.multipleAryStar = aryStar;

            // aryStar must hold at least one entry, since element 0 is read here.
            int starLevel = this.multipleAryStar[this.multipleRogueSelectNum.Value];
            this.MultipleRandomRogueInner(assignHeroId);
        }
        public void NextFrameMultipleRandomRogue(int groupIndex, int assignHeroId)
        {
            // Rolls the choice for the current pick; UseRogueSuccess sends the op that leads here
            // after each unfinished pick.
            if (!this.battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }

            this.MultipleRandomRogueInner(assignHeroId);
        }
        public void RefreshMultipleRandomRogue(bool isPrivilege)
        {
            // Only in a single tower. A privilege refresh uses up the tower's privilege flag;
            // either way the current pick is rolled again with no assigned hero.
            if(!this.battleProxy.IsSingleTower()) {
                return;
            }
            if(isPrivilege)
            {
                this.battleTowerCtrl.existRefreshPrivilege = false;
                NoticeManager.Instance.FloatTipsByString(T.TI18N("特权刷新成功"));
            }
            else
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("使用刷新成功"));
            }
            // 刷新逻辑和初始化逻辑一致
            this.MultipleRandomRogueInner();
        }

        private void MultipleRandomRogueInner(int assignHeroId = 0)
        {
            // No running multi-pick, or no star array: nothing to roll.
            if (this.multipleRogueSelectNum == null)
            {
                return;
            }
            if (this.multipleAryStar == null)
            {
                return;
            }
            // The star for the current pick; an index past the array or a 0 entry ends the flow
            // silently.
            int starLevel = 0;
            if (this.multipleRogueSelectNum < this.multipleAryStar.Length)
            {
                starLevel = this.multipleAryStar[this.multipleRogueSelectNum.Value];
            }
            if (starLevel == 0)
            {
                return;
            }
            List<int> placeGridList = this.battleLevelProxy.GetAvailablePlaceGrid(this.battlePvpProxy.groupIndex);
            // Four cards per pick: two from the main pool through a normal roll and up to two
            // tag-2 cards of exactly this star.
            int rogueNum = 4;
            int placeRogueNum = 2;

            // Rolls only set 1, with rogueNum 2 and no assigned hero.
            SingleRandomRogueInner(0, 1, rogueNum - placeRogueNum, false);
            // The star cards are appended to the list stored under key 1 itself, then the whole
            // list is shuffled so the two kinds mix.
            List<RoguePoolElement> rogueDataList = this.dicIndexRandomRogueDataList[1];
            if (placeRogueNum > 0)
            {
                for (int i = 1; i <= placeRogueNum; ++i)
                {
                    RoguePoolElement canSelectRogueData = this.RandomOncePlaceHeroRogue(starLevel, starLevel, false);
                    if (canSelectRogueData != null)
                    {
                        rogueDataList.Add(canSelectRogueData);
                    }
                }
            }
            AlgoUtils.Shuffle(rogueDataList);
            if (rogueDataList.Count > 0)
            {
                // Nothing is shown when no card could be drawn, and isWaitSelectRogue then stays
                // unchanged.
                this.NotifyEvent("ShowRogueSelectView", rogueDataList, false, assignHeroId, false, "");
                this.isWaitSelectRogue = true;
            }
        }

        public void RandomPlaceHeroRogue()
        {
            // Shows three draw-type tag-2 cards of star 2 or 3. The three picks are independent,
            // so the same card can come up more than once.
            this.PauseBattleByRogue();

            List<RoguePoolElement> rogueDataList = new List<RoguePoolElement>();
            int minStar = 2;
            int maxStar = 3;

            for (int i = 1; i <= 3; i++)
            {
                RoguePoolElement canSelectRogueData = this.RandomOncePlaceHeroRogue(minStar, maxStar, true);
                if (canSelectRogueData != null)
                {
                    rogueDataList.Add(canSelectRogueData);
                }
            }
            if (rogueDataList.Count > 0)
            {
                this.NotifyEvent("ShowRogueSelectView", rogueDataList, false, 0, false, "");
                this.isWaitSelectRogue = true;
            }

        }

        /// <summary>
        /// 随机生成N个相同英雄的肉鸽
        /// </summary>
        /// <param name="sameHeroNum1"></param>
        /// <param name="sameHeroNum2"></param>
        private List<BigLotteryRogueElement> GetRogueBySameHeroNum(int sameHeroNum1, int sameHeroNum2)
        {
            // Builds up to two lottery groups of sameHeroNum1 and sameHeroNum2 cards, each from a
            // single hero, by simulating draws.
            PrintUtils.LogColorFormat("GetRogueBySameHeroNum({0}, {1})", sameHeroNum1, sameHeroNum2);
            List<BigLotteryRogueElement> resultHeroRogueData = new List<BigLotteryRogueElement>();
            Action<int, int> perIfForSameHero = (sameHeroNum, lastSameHeroId) =>
            {
                // Snapshots of the use list, use counts, main pool and hero counts, restored after
                // the trials, because each trial counts its card through CountUseRogue.
                List<RogueUseElement> useRogueDataListBackup = CloneUtils.Copytab(this.useRogueDataList);
                Dictionary<int, RogueUseElement> dicUseRogueDataBackup = CloneUtils.Copytab(this.dicUseRogueData);
                List<RoguePoolElement> roguePoolDataBackup = CloneUtils.Copytab(this.roguePoolData);
                Dictionary<int, int> dicHeroRogueNumBackup = CloneUtils.Copytab(this.dicHeroRogueNum);
                // Cards drawn per hero id during this call's trials.
                Dictionary<int, List<RoguePoolElement>> dicHeroIdSelectRogueDataBackup = new Dictionary<int, List<RoguePoolElement>>();
                bool breakLoop = false;
                int testTimes = 0;
                // Up to 50 trials. Each draws one card, so later trials see the weights and counts
                // that earlier ones changed.
                while (!breakLoop && testTimes < 50)
                {
                    testTimes++;
                    
                    this.SingleRandomRogueInner(0, 1, 1);
                    RoguePoolElement testRogueData = null;
                    if (this.dicIndexRandomRogueDataList[1].Count > 0)
                    {
                        testRogueData = this.dicIndexRandomRogueDataList[1][0];
                    }
                    if (testRogueData != null)
                    {
                        int heroId = testRogueData.heroId;
                        if (!dicHeroIdSelectRogueDataBackup.TryGetValue(heroId, out List<RoguePoolElement> selectList))
                        {
                            selectList = new List<RoguePoolElement>();
                            dicHeroIdSelectRogueDataBackup[heroId] = selectList;
                        }
                        selectList.Add(testRogueData);
                        CountUseRogue(testRogueData.rogueId, testRogueData.rogueIndex, this.battlePvpProxy.groupIndex);
                        // A hero wins when it reaches exactly sameHeroNum cards and is not the
                        // excluded hero. Example: sameHeroNum 3 and trials A, B, A, A: A reaches 3
                        // and becomes a group of 3 cards. Passing 0 as the excluded id also keeps
                        // common cards (hero id 0) out of the first group.
                        if (selectList.Count == sameHeroNum && heroId != lastSameHeroId)
                        {
                            breakLoop = true;
                            List<RogueUseElement> rogue = new List<RogueUseElement>();
                            foreach( RoguePoolElement element in selectList)
                            {
                                rogue.Add(new RogueUseElement() { rogueId = element.rogueId, rogueIndex = element.rogueIndex});
                            }
                            resultHeroRogueData.Add(new BigLotteryRogueElement() { heroId = heroId, rogue = rogue});
                        }
                    }
                }
                // 50 trials without a winner: logged, and this call adds no group.
                if(testTimes >= 50){
                    PrintUtils.LogError("死循环了");
                }
                // The state snapshots are put back in place of the lists and dictionaries the
                // trials changed.
                this.useRogueDataList = useRogueDataListBackup;
                this.dicUseRogueData = dicUseRogueDataBackup;
                this.roguePoolData = roguePoolDataBackup;
                this.dicHeroRogueNum = dicHeroRogueNumBackup;
            };
            if (sameHeroNum1 != 0)
            {
                perIfForSameHero(sameHeroNum1, 0);  // 注意第二个参数
            }
            if (sameHeroNum2 != 0)
            {
                // The second group must come from a hero other than the first group's; if no first
                // group formed, 0 is excluded instead.
                int lastSameHeroId = resultHeroRogueData.Count > 0 ? resultHeroRogueData[0].heroId : 0;
                perIfForSameHero(sameHeroNum2, lastSameHeroId);
            }
            PrintUtils.LogTable("resultHeroRogueData", resultHeroRogueData);
            return resultHeroRogueData;
        }
        /// <summary>
        /// 获取老虎机数据
        /// </summary>
        public void ShowBigLottery(int groupIndex, bool isBoss, int monsterId) {
            if (DebugUtils.IS_DEBUG) {
                // Rolls a slot-machine lottery when a monster triggers one.
                PrintUtils.LogColorFormat("BattleRogueCtrl.ShowBigLottery(groupIndex[{0}][monsterId.{1}][isBoss.{2}])", groupIndex, monsterId, isBoss);
            }
            // Another group's trigger only grants that group 600 sp through the AI controller in
            // PvP; no lottery is shown for it.
            if (!this.battlePvpProxy.IsMe(groupIndex))
            {
                if(this.battleProxy.IsPvp()){
                    this.battleAiCtrl.AddSp(groupIndex, 600);
                }
                return;
            }
            
            // The gold dungeon lets the same monster fire again; elsewhere a repeat is dropped.
            if (this.dicLotteryMonsterId.ContainsKey(monsterId) && !this.battleProxy.IsSingleGoldDungeon())
            {
                if (DebugUtils.IS_DEBUG) {
                    PrintUtils.LogErrorFormat("此怪物[{0}]已经触发过老虎机了", monsterId);
                }
                return; // 防止同时出现，已经触发过的不触发
            }
            // Recorded before the roll, so lotteries handled by the AI or queued also count as
            // fired.
            this.dicLotteryMonsterId[monsterId] = true;

            // 老虎机选择
            List<WeightElement> totalWeightList = new List<WeightElement>();
            // Boss lotteries add echo-attribute corrections to the base weights. Example: base 100
            // with a correction of 20 gives 120.
            if (isBoss)
            {
                // 计算总权重增减值
                Dictionary<int, int> dicBossLotteryWeight = this.battleHeroEchoAttributeCtrl.GetBossLotteryWeight(groupIndex);

                foreach (var kv in DT.BattleData.data_lottery)
                {
                    BattleLotteryInfo bossLotteryData = kv.Value;
                    int lotteryId = bossLotteryData.id;
                    int bossWeight = bossLotteryData.weight;
                    int correctWeight = dicBossLotteryWeight.ContainsKey(lotteryId)? dicBossLotteryWeight[lotteryId]:0;
                    if (DebugUtils.IS_DEBUG && correctWeight > 0) {
                        PrintUtils.LogColorFormat("老虎机权重修正值[id.{0}][correctWeight.{1}]", lotteryId, correctWeight);
                    }
                    totalWeightList.Add(new WeightElement() { id = lotteryId, weight = bossWeight + correctWeight });
                }
            }
            else
            {
                // Non-boss lotteries use the small table's weights unchanged.
                foreach (var kv in DT.BattleData.data_small_lottery)
                {
                    BattleLotteryInfo commonLotteryData = kv.Value;
                    totalWeightList.Add(new WeightElement() { id = commonLotteryData.id, weight = commonLotteryData.weight });
                }
            }

            int selectId = MultiPlayer.Instance.RandByWeight(totalWeightList).id;

            BattleLotteryInfo lotteryData = null;
            if (isBoss)
            {
                // BOSS
                AssertExUtils.IsTrue(DT.BattleData.data_lottery.TryGetValue(selectId, out lotteryData), "无法通过[{0}]找到BattleData.data_lottery", selectId);
            }
            else
            {
                // 主线部分章节使用定向抽卡
                if(battleProxy.IsSingleMission())
                {
                    // Chapter-based override for non-boss lotteries in single missions. It
                    // replaces the weighted result, and the report records the replaced id.
                    var chapterId = battleProxy.missionConfig.chapter_id;
                    if(chapterId == 2)  // 第二章使用定向抽卡
                    {
                        var gateMaxKey = battleProxy.battleMissionData;

                        // 第二章第一关特殊处理
                        // 通关次数为0，且不存在失败记录
                        var isFirst = gateMaxKey.gate_max == 0 && gateMaxKey.failed == 0;
                        if (DebugUtils.IS_DEBUG){
                            PrintUtils.LogColorFormat("chapterId:{0},isFirst:{1}", chapterId, isFirst);
                        }
                        // Chapter 2 uses id 2 when the gate has neither a clear nor a failure, and
                        // id 4 otherwise.
                        selectId = isFirst? 2: 4;
                    }
                    if(chapterId == 3)  // 第三章特殊处理
                    {
                        selectId = 1;
                    }
                    if(chapterId == 4)  // 第四章特殊处理
                    {
                        selectId = 4;
                    }
                }
               
                // 小怪
                AssertExUtils.IsTrue(DT.BattleData.data_small_lottery.TryGetValue(selectId, out lotteryData), "无法通过[{0}]找到BattleData.data_small_lottery", selectId);
            }
            PrintUtils.LogTable("lotteryData", lotteryData);

            // 获取老虎机分类数据
            List<BigLotteryCategroyElement> aryCategory = null;
            // Reel layout comes from lottery_type: boss lotteries get five reels and the others
            // four.
            if (isBoss)
            {
                aryCategory = this.BuildBossCategory(lotteryData);
            }
            else
            {
                aryCategory = this.BuildEliteCategory(lotteryData);
            }
            
            // 获取肉鸽数据
            List<BigLotteryRogueElement> rogueDataList = new List<BigLotteryRogueElement>();
            int sameHeroNum1 = lotteryData.hero_rogue_sum1;
            int sameHeroNum2 = lotteryData.hero_rogue_sum2;
            // Same-hero groups are pre-rolled only when either sum is positive; otherwise the list
            // stays empty.
            if (sameHeroNum1 > 0 || sameHeroNum2 > 0)
            {
                rogueDataList = this.GetRogueBySameHeroNum(sameHeroNum1, sameHeroNum2);
            }
            PrintUtils.LogTable("ShowLottery rogueDataList", rogueDataList);

            // 老虎机AI相关
            if (this.battleAiCtrl.GetIsOpenSelfArenaAi())
            {
                // 生成老虎机数据
                
                this.DoLotteryRogueAction(lotteryData, rogueDataList, aryCategory, true);

                // The AI path applies the lottery at once with no effects and returns before the
                // pause, the queue and the report.
                return;
            }

            // Paused even when the lottery is only queued.
            this.PauseBattleByRogue();

            // The queued copy is shown by CheckKeepLotteryData when the current view closes.
            if (this.isShowingLotteryView)
            {
                PrintUtils.LogColor("已经有老虎机在显示中，先保存数据");
                this.keepLotteryData = new KeepLotteryData();
                this.keepLotteryData.isBoss = isBoss;
                this.keepLotteryData.lotteryId = selectId;
                this.keepLotteryData.lotteryData = lotteryData;
                this.keepLotteryData.rogueDataList = rogueDataList;
                this.keepLotteryData.aryCategory = aryCategory;
                return;
            }
            // Stays true until CheckKeepLotteryData is called.
            this.isShowingLotteryView = true;

            if (isBoss)
            {
                // BOSS
                this.NotifyEvent("ShowBigLottery", lotteryData, rogueDataList, aryCategory);
                // Report type 2 marks a boss lottery and 1 a small one.
                this.battleReportCtrl.AddLotteryData(new BattleReportLotteryData() { type = 2, id = selectId });
            }
            else
            {
                // 小怪
                this.NotifyEvent("ShowSmallLottery", lotteryData, rogueDataList, aryCategory);
                this.battleReportCtrl.AddLotteryData(new BattleReportLotteryData() { type = 1, id = selectId });
            }

        }

        /// <summary>
        /// 老虎机AI相关
        /// </summary>
        public void DoLotteryRogueAction(BattleLotteryInfo lotteryData, List<BigLotteryRogueElement> rogueDataList, List<BigLotteryCategroyElement> aryCategory, bool ignoreRender)
        {
            
            // Applies a lottery: adds its coin_count to sp, uses every pre-rolled card, then adds
            // sp from an echo special attribute. With ignoreRender the fly-sp effects are skipped.
            if (lotteryData.coin_count > 0)
            {
                this.battleProxy.ChangeExistSp(lotteryData.coin_count);
                if (!ignoreRender)
                {
                    this.NotifyEvent("PlayFlySpBoss", new UnityEngine.Vector3(0, 0, 0), lotteryData.coin_count, 0f, true);
                }
            }

            // Each card goes out through UseRogue as type lottery for the local group, so counting
            // happens only when the op returns to UseRogueSuccess.
            foreach (var item in rogueDataList)
            {
                foreach (var rogueElement in item.rogue)
                {
                    // 执行单次使用肉鸽
                    this.UseRogue(rogueElement.rogueId, rogueElement.rogueIndex, 0, BattleDefine.UseRogueType.lottery);
                }
            }

            // 正常宝箱后获得阳光
            int groupIndex = battlePvpProxy.groupIndex;
            // Extra sp from the group's special attribute; 0 or less grants nothing.
            int spBySpecAttr = this.battleHeroEchoAttributeCtrl.GetSpecAttr(4084, groupIndex);
            if (spBySpecAttr > 0)
            {
                this.battleProxy.ChangeExistSp(spBySpecAttr);
                if (!ignoreRender)
                {
                    this.NotifyEvent("PlayFlySpBoss", new UnityEngine.Vector3(0, 0, 0), spBySpecAttr, 0f, true);
                }
            }
        }
        /// <summary>
        /// 构建大hen老虎器数组,monster
        /// </summary>
        private List<BigLotteryCategroyElement> BuildBossCategory(BattleLotteryInfo lotteryData)
        {
            // Maps a boss lottery_type (1 to 12) to its reels; the counts of every listed type add
            // up to 5, and an unknown type yields an empty list.
            List<BigLotteryCategroyElement> result = new List<BigLotteryCategroyElement>();
            if (lotteryData.lottery_type == 1)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 2)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 3 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 3)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 4 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 4)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 5 });
            }
            else if (lotteryData.lottery_type == 5)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 6)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 3 });
            }
            else if (lotteryData.lottery_type == 7)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 3 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
            }
            else if (lotteryData.lottery_type == 8)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_coin, count = 1 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 9)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 3 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_coin, count = 1 });
            }
            else if (lotteryData.lottery_type == 10)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 4 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_coin, count = 1 });
            }
            else if (lotteryData.lottery_type == 11)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 5 });
            }
            else if (lotteryData.lottery_type == 12)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero2, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            return result;
        }
        /// <summary>
        /// 构建大hen老虎器数组 chest
        /// </summary>
        private List<BigLotteryCategroyElement> BuildEliteCategory(BattleLotteryInfo lotteryData)
        {
            // Same mapping for non-boss lotteries; the counts of every listed type add up to 4,
            // and an unknown type yields an empty list.
            List<BigLotteryCategroyElement> result = new List<BigLotteryCategroyElement>();
            if (lotteryData.lottery_type == 1)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 2)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 3 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 3)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 4 });
            }
            else if (lotteryData.lottery_type == 4)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 4 });
            }
            else if (lotteryData.lottery_type == 5)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
            }
            else if (lotteryData.lottery_type == 6)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
            }
            else if (lotteryData.lottery_type == 7)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.coin, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
            }
            else if (lotteryData.lottery_type == 8)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_coin, count = 1 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 9)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 3 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.random_hero, count = 1 });
            }
            else if (lotteryData.lottery_type == 10)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 4 });
            }
            else if (lotteryData.lottery_type == 11)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 4 });
            }
            else if (lotteryData.lottery_type == 12)
            {
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero1, count = 2 });
                result.Add(new BigLotteryCategroyElement() { type = BattleDefine.LotteryCategory.hero2, count = 2 });
            }
            return result;
        }
        /// <summary>
        /// 刷新肉鸽
        /// </summary>
        public void RefreshSingleRandomRogue(int assignHeroId = 0, bool useOldTreasureRefresh = false)
        {
            // Shows a set already rolled by SingleRandomRogue instead of rolling again. It does
            // nothing outside battle, in skill preview, or with no refreshes left.
            if (!this.battleProxy.IsBattle() || BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            if (this.refreshNum <= 0)
            {
                return;
            }

            // Debug mode shows set refreshMaxNum - refreshNum + 1 after the decrement. Example:
            // with 99 max, the first refresh leaves 98 and shows set 2, the next leaves 97 and
            // shows set 3.
            if (this.debugInfiniteRefresh == true)
            {
                this.refreshNum--;

                int index = this.refreshMaxNum - this.refreshNum + 1;
                var rogueDataList = this.dicIndexRandomRogueDataList[index];
                this.NotifyEvent("ShowRogueSelectView", rogueDataList, this.refreshNum > 0, assignHeroId, true, "");
            }
            else
            {
                // Normal mode always shows set 2 and tells the view that no further refresh is
                // offered.
                var rogueDataList = this.dicIndexRandomRogueDataList[2];
                this.NotifyEvent("ShowRogueSelectView", rogueDataList, false, assignHeroId, true, "");
                this.refreshNum--;
            }
            // Uses an old-treasure charge only when asked to and one is left; the flag then
            // travels with the next UseRogue.
            if (useOldTreasureRefresh && this.oldTreasureRefreshNum > 0)
            {
                this.oldTreasureRefreshNum--;
                this.useOldTreasureSelectRogue = 1;
            }

            // The remaining count is sent to the simulator as a frame op so it stays in sync.
            var refreshOp = BattleFrameActionData.GetSyncRogueRefreshNum(this.battlePvpProxy.groupIndex, this.refreshNum);
            this.battlePvpProxy.SendMyCommonOp(refreshOp);
        }

        public void OpenDebugInfiniteRefersh()
        {
            // Turns on debug refresh mode and asks the frame-action controller for a single rogue
            // draw for the local group.
            this.debugInfiniteRefresh = true;
            this.isWaitSelectRogue = false;

            Facade.GetCtrl<BattleFrameActionCtrl>().AddSingleRogue(this.battlePvpProxy.groupIndex);
        }

        public bool CheckPreCondition(RogueInfo rogueConfig)
        {
            // All preconditions are evaluated with no early exit; an empty list counts as met.
            bool isComplete = true;
            foreach(var preCond in rogueConfig.precondition)
            {
                if(RoguePreCond.Instance.IsComplete(rogueConfig, preCond) == false)
                {
                    isComplete = false;
                }
            }
            return isComplete;
        }

        /// <summary>
        /// 使用肉鸽
        /// </summary>
        public void UseRogue(int rogueId, int rogueIndex, int groupIndex = 0, BattleDefine.UseRogueType type = BattleDefine.UseRogueType.normal, int multipleSelectNum = 0, int selectIndex = 0, int useOldTreasureSelectRogue = 0)
        {
            // Sends the chosen card to the simulator as a frame op; its effects are applied later
            // in UseRogueSuccess. The battle is resumed first, except in watch, PvP or cooperate
            // modes; a replay resumes through a proxy message.
            if (!(BattleDefine.isWatchBattle || this.battleProxy.IsPvp() || this.battleProxy.IsCooperate()))
            {
                if (BattleDefine.isReplayBattle)
                {
                    this.battlePvpProxy.SendMsg16516(false);
                }
                else
                {
                    this.battlePvpCtrl.PauseBattle(false);
                }
            }
            // groupIndex 0 means the local group.
            if (groupIndex == 0)
            {
                groupIndex = this.battlePvpProxy.groupIndex;
            }
            // In cooperate mode only the local group's choices are sent.
            if (this.battleProxy.IsCooperate() && !this.battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }
            if (this.battlePvpProxy.IsMe(groupIndex))
            {
                // 防止超过上限后开局没选完按钮没有源色
                if (this.dicUseRogueData.TryGetValue(rogueId, out RogueUseElement rogueUseData))
                {
                    RogueInfo rogueConfig = this.GetRogueConfig(rogueId);
                    // A card already at its can_select_num is refused without sending an op. The
                    // view is still told the pick finished, so its buttons don't stay waiting.
                    if (rogueUseData.num >= rogueConfig.can_select_num && rogueUseData.num > 0)
                    {
                        if (DebugUtils.IS_DEBUG)
                        {
                            PrintUtils.LogErrorFormat("肉鸽超过上限了还在主动用[肉鸽ID:{0}][当前数量:{1}]", rogueId, rogueUseData.num);
                        }
                        if(type == BattleDefine.UseRogueType.normal || type == BattleDefine.UseRogueType.multiple)
                        {
                             this.NotifyEvent("SelectRogueSuccess", rogueId, groupIndex, type, false);
                             this.isWaitSelectRogue = false;
                        }
                        else
                        {
                            this.NotifyEvent("RefreshRogueShow", groupIndex);
                        }
                        return;
                    }
                }

                // 这里必须要在祭祀丹肉鸽的时候判断，否则点击丹会一直不出牌
                if (type == BattleDefine.UseRogueType.heroCultivate)
                {
                    this.isWaitInitialGetRogue = true;
                }
            }

            // The op carries every argument; UseRogueSuccess receives them back when the simulator
            // processes it.
            var useRogueOp = BattleFrameActionData.GetUseRogue(rogueId, rogueIndex, groupIndex, (int)type, multipleSelectNum, selectIndex, useOldTreasureSelectRogue);
            this.battlePvpProxy.SendMyCommonOp(useRogueOp);  // 发送操作到模拟器,返回了传入参数

            // The old-treasure flag is cleared once it has been sent.
            if(useOldTreasureSelectRogue!=0){
                this.ResetUseOldTreasureSelectRogue();
            }

            if (this.battleReportCtrl.GetIsNeedReportArenaData())
            {
                this.battleReportCtrl.AddSelectedRogueData(groupIndex, rogueId);
            }

            // The AI controller records every sent pick, while the report records them only when
            // arena data is needed.
            this.battleAiCtrl.AddSelectedRogueData(groupIndex, rogueId);
        }

        private void CountUseRogue(int rogueId, int rogueIndex, int groupIndex, BattleDefine.UseRogueType type = BattleDefine.UseRogueType.normal, int multipleSelectNum = 0)
        {
            // Records one use of a card for the local group and lowers its draw chances. Other
            // groups are ignored.
            if (!this.battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }
            // 目前用了多少个
            this.useRogueDataList.Add(new RogueUseElement() { rogueId = rogueId, gateId = this.battlePvpProxy.gateId });
            // An existing entry is incremented; a new one starts at num 1.
            if (this.dicUseRogueData.TryGetValue(rogueId, out RogueUseElement rogueUseData))
            {
                rogueUseData.num = rogueUseData.num + 1;
            }
            else
            {
                rogueUseData = new RogueUseElement() { rogueId = rogueId, rogueIndex = rogueIndex, num = 1 };
                this.dicUseRogueData[rogueId] = rogueUseData;
                // The card's earnings, counted from its first use.
                this.dicUsedRogueEarning[rogueId] = new RogueEarningElement();
            }

            // The voice plays exactly when the use list reaches 7, and only in single modes other
            // than the tower.
            if (this.battleProxy.IsSingle() && !this.battleProxy.IsSingleTower() && this.useRogueDataList.Count == 7)
            {
                CSSoundManager.Instance.PlayVoice(BaseUtils.RandomByArray(new int[] { 50010 }));
            }

            var rogueConfig = this.GetRogueConfig(rogueId);
            // 防止重复
            RoguePoolElement rogueData = null;
            // rogueIndex is read against the pool matching the card's tag: the star bucket for tag
            // 2, the extra pool for tag 4, the main pool otherwise. Passing an index from a
            // different pool reads the wrong element.
            if (rogueConfig.tag == 2)
            {
                int star = ConfigUtils.GetParamInt(rogueConfig.battle_info_param, "星级", 0);
                // Star pool indices are list positions, so this reads the card itself.
                rogueData = this.dicPlaceHeroStarRoguePoolData[star][rogueIndex];
            }
            else if (rogueConfig.tag == 4)
            {
                rogueData = this.extraRoguePoolData[rogueIndex];
            }
            else
            {
                rogueData = this.roguePoolData[rogueIndex];
            }

            // Reaching the limit zeroes the pool weight, so randomRogue drops the card. Example:
            // can_select_num 2 zeroes it on the second use.
            if (rogueUseData.num >= rogueConfig.can_select_num)
            {
                rogueData.weight = 0;
            }
            // Only hero-bound cards count toward the hero's total that drives the ratio table.
            if (rogueConfig.hero_id != 0)
            {
                if (!this.dicHeroRogueNum.ContainsKey(rogueConfig.hero_id))
                {
                    this.dicHeroRogueNum[rogueConfig.hero_id] = 0;
                }
                this.dicHeroRogueNum[rogueConfig.hero_id] = this.dicHeroRogueNum[rogueConfig.hero_id] + 1;

                // heroCultivate cards also count as free, which cancels their effect on the ratio
                // lookup.
                if (type == BattleDefine.UseRogueType.heroCultivate)
                {
                    if (!this.dicHeroFreeRogueNum.ContainsKey(rogueConfig.hero_id))
                    {
                        this.dicHeroFreeRogueNum[rogueConfig.hero_id] = 0;
                    }
                    this.dicHeroFreeRogueNum[rogueConfig.hero_id] = this.dicHeroFreeRogueNum[rogueConfig.hero_id] + 1;
                }
            }
        }

        /// <summary>
        /// 分组选择肉鸽
        /// </summary>
        public void UseRogueSuccess(int rogueId, int rogueIndex, int groupIndex, BattleDefine.UseRogueType type, int multipleSelectNum, int selectIndex)
        {
            // Applies a card op returned by the simulator. It runs for every group, but the
            // counting, effects and wait flags below apply only to the local group.
            bool isMultiRogue = false;
            bool breakLoop = false;
            bool successFinished = false;

            // 判断连续多抽 是不是首次抽
            if (this.multipleRogueNum != null && this.multipleRogueSelectNum != null)
            {
                isMultiRogue = true;

                // 确保是同一个进度
                if (multipleSelectNum == this.multipleRogueSelectNum.Value)
                {
                    // Example with 3 picks: after picks 0 and 1 breakLoop requests the next roll;
                    // after pick 2 the progress reaches 3 and the multi-pick state is cleared.
                    this.multipleRogueSelectNum = this.multipleRogueSelectNum + 1;
                    if (this.multipleRogueSelectNum >= this.multipleRogueNum)
                    {
                        // 进度完成
                        this.multipleRogueNum = null;
                        this.multipleRogueSelectNum = null;
                        this.multipleAryStar = null;
                        successFinished = true;
                    }
                    else
                    {
                        breakLoop = true;
                    }
                }
            }

            // Shared op counting runs for every group before the local-only check.
            MultiPlayerOp.Instance.CountUseRogue(rogueId, rogueIndex, groupIndex, (int)type);
            // During a multi-pick only the final pick reports success to the view.
            if (isMultiRogue)
            {
                if (successFinished)
                {
                    this.NotifyEvent("SelectRogueSuccess", rogueId, groupIndex, type, true);
                }
            }
            else
            {
                if(type == BattleDefine.UseRogueType.normal || type == BattleDefine.UseRogueType.multiple)
                {
                     this.NotifyEvent("SelectRogueSuccess", rogueId, groupIndex, type, false);
                }
                else
                {
                     this.NotifyEvent("RefreshRogueShow", groupIndex);
                }
            }

            // Battle events see every group's pick.
            Facade.GetCtrl<BattleEventCtrl>().OnUseRogue(rogueId, groupIndex);

            List<int> selectRogueIdList = this.dicGroupIndexSelectRogueIdList[groupIndex];
            // selectIndex must be the next 1-based position. Example: with 2 ids stored,
            // selectIndex 3 appends and a repeated 3 is ignored.
            if (selectIndex != 0 && selectIndex == selectRogueIdList.Count + 1)
            {
                selectRogueIdList.Add(rogueId);
            }

            // 没有操作 忽略
            if (!this.battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }
            // Cards from multi-picks are also kept in getRogueDataList.
            if (type == BattleDefine.UseRogueType.multiple)
            {
                this.getRogueDataList.Add(rogueId);
            }
            this.CountUseRogue(rogueId, rogueIndex, groupIndex, type, multipleSelectNum);

            // 显示表现
            var rogueConfig = this.GetRogueConfig(rogueId);
            // The same tag-based lookup as CountUseRogue, used here for the isHeroRogue flag that
            // limits the effect.
            RoguePoolElement rogueData = null;
            if (rogueConfig.tag == 2)
            {
                int star = ConfigUtils.GetParamInt(rogueConfig.battle_info_param, "星级", 0);
                rogueData = this.dicPlaceHeroStarRoguePoolData[star][rogueIndex];
            }
            else if (rogueConfig.tag == 4)
            {
                rogueData = this.extraRoguePoolData[rogueIndex];
            }
            else
            {
                rogueData = this.roguePoolData[rogueIndex];
            }

            // Hero-bound cards are saved to the hero for the battle result.
            if (rogueConfig.hero_id != 0)
            {
                // 保存次肉鸽到英雄
                Facade.GetProxy<BattleResultProxy>().SaveHeroRogueDataOnUseRogue(rogueConfig.hero_id, rogueId, groupIndex);
            }

            // 显示特效
            TimerAction showGetRogueTimer = null;
            // Plays the pickup effect. A strategy-role card plays it on the strategy entity;
            // another hero-bound card plays it on each valid hero, or only on the matching hero
            // when the pool element is hero-bound. Common cards play none.
            Action<object> showGetRogueEffect = (obj) =>
            {
                int[] aryEffectId = { 800025 };
                if (aryEffectId != null)
                {
                    if (rogueConfig.hero_id == this.battleEnterCtrl.roleStrategyId)
                    {
                        BattleRoleStrategyEntity entity = this.battleChessProxy.GetRoleStrategyEntity(groupIndex);
                        foreach (int effectId in aryEffectId)
                        {
                            UnitEffect unitEffect = new UnitEffect(groupIndex);
                            unitEffect.SetConfig(effectId);
                            unitEffect.BindEntity(entity);
                            unitEffect.Play();
                        }
                    }
                    else if(rogueConfig.hero_id != 0)
                    {
                        List<ScArenaHeroInfo> heroDataList = this.battlePvpProxy.roleHeroList[groupIndex];
                        List<BattleHeroEntity> playerHeroEntitylist = FindHeroEntityPool.Get();
                        this.battleEntityProxy.GetHeroListByGroupIndex(groupIndex, playerHeroEntitylist);
                        foreach (var hero in playerHeroEntitylist)
                        {
                            // 令牌不显示
                            if (this.battleChessProxy.IsVaildHero(hero.entityData.id))
                            {
                                var baseData = DT.HeroData.data_get_base[hero.entityData.baseId];

                                bool forHero = true;
                                if(rogueData.isHeroRogue){
                                    forHero = hero.entityData.baseId == rogueConfig.hero_id;
                                }
                                if(forHero)
                                {
                                    foreach (int effectId in aryEffectId)
                                    {
                                        UnitEffect unitEffect = new UnitEffect(groupIndex);
                                        unitEffect.SetConfig(effectId);
                                        unitEffect.BindEntity(hero);
                                        unitEffect.Play();
                                    }
                                }
                            }
                        }
                        FindHeroEntityPool.Release(playerHeroEntitylist);
                    }
                }

                // In watch mode the closure runs from a timer and removes that timer itself.
                if (showGetRogueTimer != null)
                {
                    TimerManager.Instance.RemoveTimer(showGetRogueTimer);
                    showGetRogueTimer = null;
                }
            };
            // Watch mode delays the effect by 3 seconds; otherwise it plays at once.
            if (BattleDefine.isWatchBattle)
            {
                showGetRogueTimer = TimerManager.Instance.AddTimer(1, 3f, showGetRogueEffect);
            }
            else
            {
                showGetRogueEffect(null);
            }

            // Clears the wait flag that UseRogue or the selection view set for this type.
            if (type == BattleDefine.UseRogueType.normal || type == BattleDefine.UseRogueType.multiple)
            {
                this.isWaitSelectRogue = false;
            }
            else if (type == BattleDefine.UseRogueType.heroCultivate)
            {
                this.isWaitInitialGetRogue = false;
            }

            // 发送下一帧获取肉鸽
            if (breakLoop)
            {
                // Asks the simulator for the next multi-pick roll, which reaches
                // NextFrameMultipleRandomRogue.
                var nextOp = BattleFrameActionData.GetNextMultipleRogue(groupIndex);
                this.battlePvpProxy.SendMyCommonOp(nextOp);  // 发送操作到模拟器，未返回参数
            }

            // Lets the frame-action controller start any single draw that waited for this pick.
            Facade.GetCtrl<BattleFrameActionCtrl>().CheckWaitSingleRogue();
        }


        public void UpdateRogueEventEarning(int rogueId, Dictionary<string, object> param)
        {
            // Adds "value" and "countValue" from param to the card's earning and sends the new tip
            // text. Cards never used are ignored.
            if (!this.dicUsedRogueEarning.TryGetValue(rogueId, out RogueEarningElement earning))
            {
                return;
            }
            // Example: stored 10 and value 5 make 15; with no prefix the text is "+15" followed by
            // the card's count_earning_suffix.
            int oldValue = earning.value;
            if (param.ContainsKey("value"))
            {
                oldValue += ConfigUtils.GetParamInt(param, "value");
            }
            if (param.ContainsKey("countValue"))
            {
                oldValue += ConfigUtils.GetParamInt(param, "countValue");
            }
            earning.value = oldValue;

            string prefix = null;
            if (param.ContainsKey("prefix"))
            {
                prefix = ConfigUtils.GetParamString(param, "prefix");
            }
            else
            {
                prefix = "+";
            }
            string desc = prefix + oldValue.ToString();

            // Read from the general rogue table only, so the id must exist there.
            var info = DT.RogueData.data_rogue_data[rogueId];
            desc += info.count_earning_suffix;
            this.NotifyEvent("UpdateRogueTipsItem", rogueId, new RogueTipsItem() { desc = desc, grey = ConfigUtils.GetParamBool(param, "grey") });
        }

        public void CheckKeepLotteryData()
        {
            // Called when a lottery view closes. It clears the showing flag, then schedules any
            // queued lottery on a timer instead of showing it inside this call.
            this.isShowingLotteryView = false;

            if (this.keepLotteryData == null)
            {
                PrintUtils.LogColor("不存在缓存的老虎机数据，忽略");
                return;
            }

            this.RemoveKeepLotteryTimer();

            // A zero-delay, single-run timer, replacing any earlier one.
            this.keepLotteryTimer = TimerManager.Instance.AddTimer(1, 0f, this.ShowKeepLotteryView);
        }
        private void ShowKeepLotteryView(object obj)
        {
            // Shows the queued lottery, reports it with the id stored at queue time, then empties
            // the queue.
            if (this.keepLotteryData.isBoss)
            {
                this.NotifyEvent("ShowBigLottery", this.keepLotteryData.lotteryData, this.keepLotteryData.rogueDataList, this.keepLotteryData.aryCategory);
                Facade.GetCtrl<BattleReportCtrl>().AddLotteryData(new BattleReportLotteryData() { type = 2, id = this.keepLotteryData.lotteryId });
            }
            else
            {
                this.NotifyEvent("ShowSmallLottery", this.keepLotteryData.lotteryData, this.keepLotteryData.rogueDataList, this.keepLotteryData.aryCategory);
                Facade.GetCtrl<BattleReportCtrl>().AddLotteryData(new BattleReportLotteryData() { type = 1, id = this.keepLotteryData.lotteryId });
            }
            this.keepLotteryData = null;
        }
        private void RemoveKeepLotteryTimer()
        {
            if (this.keepLotteryTimer != null)
            {
                TimerManager.Instance.RemoveTimer(this.keepLotteryTimer);
                this.keepLotteryTimer = null;
            }
        }

        /// <summary>
        /// Everything ShowBigLottery rolled for one lottery, kept so it can be shown later.
        /// </summary>
        private class KeepLotteryData
        {
            public bool isBoss;
            public int lotteryId;
            public BattleLotteryInfo lotteryData;
            public List<BigLotteryRogueElement> rogueDataList;
            public List<BigLotteryCategroyElement> aryCategory;
        }

        /// <summary>
        /// One hero group in randomRogue's weighted group roll.
        /// </summary>
        private class SelectHeroRogueElement : WeightElement
        {
            public int heroId;  // 英雄id
            public int rogueNum;    // 选择次数
            /// <summary>
            /// Original weight saved by a mission rule; 0 means none is saved, and randomRogue
            /// restores it after the picks.
            /// </summary>
            public int realWeight;
        }

        /// <summary>
        /// debug修改肉鸽权重
        /// </summary>
        /// <param name="rogueId"></param>
        /// <param name="weight"></param>
        public void ChangeRogueWeight(int rogueId, int weight)
        {
            // Changes only the first main-pool element with this id; the extra pool and star
            // buckets are untouched.
            foreach (var roguePool in this.roguePoolData)
            {
                if (roguePool.rogueId == rogueId)
                {
                    roguePool.weight = weight;
                    return;
                }
            }
        }

        private void PauseBattleByRogue()
        {
            // 最多有4朵肉鸽,协作模式屏蔽暂停 失败后暂停会影响循环战斗
            if (!(BattleDefine.isWatchBattle || this.battleProxy.IsPvp() || this.battleProxy.IsCooperate() || this.battlePvpProxy.isFastForward))
            {
                // No pause in watch, PvP, cooperate or fast-forward modes; replays pause through a
                // proxy message instead of the controller.
                if (BattleDefine.isReplayBattle)
                {
                    // 暂停[on:true/false]
                    this.battlePvpProxy.SendMsg16516(true);
                }
                else
                {
                    this.battlePvpCtrl.PauseBattle(true);
                }
            }
        }

        public void AddOldTreasureRogueRefreshNum(int num)
        {
            // Charges add to both refresh counters.
            this.refreshMaxNum += num;
            this.refreshNum += num;
            // Assigned, not added, so only the latest grant's charges are tracked.
            this.oldTreasureRefreshNum = num;
        }
        public void ResetUseOldTreasureSelectRogue()
        {
            // Called by UseRogue after it has sent a nonzero old-treasure flag.
            this.useOldTreasureSelectRogue = 0;
        }
    }
}
