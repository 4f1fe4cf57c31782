/*
 * Chooses one action per call for an automated player. A game-state snapshot yields a skill cast,
 * a hero merge, a bd purchase or a hero purchase. A list of offered bds yields the bd to pick.
 * MakeAIDecision routes by data type. The state path runs ReturnActDecision, a fixed priority
 * chain of skill checks, rule-based merges, a model prediction and buy rules, and it returns at
 * the first step that produces an action. The state path leaves lastCommond and the stateBeforeBd
 * snapshot behind, and the bd path reads both, so a bd pick follows the state call that bought it.
 * Session counters and cached routes are reset whenever a state arrives with no heroes.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleAiBotCtrl : Controller
    {

        public BattleAiBotCtrl(Facade facade) : base(facade)
        {
        }

        /// <summary>
        /// Carry ids listed here are treated like warrior carries by CollectCarryStats, so they get
        /// window strength 1 and the warrior rules that depend on it.
        /// </summary>
        public List<int> poisonList = new() { 30038 };
        /// <summary>
        /// Bd ids that PrioritizeMainCarryBd sorts into the second purchase group when they don't
        /// already belong to the main carry group.
        /// </summary>
        public List<int> finalSkillList = new() { 4000671, 4000151, 4000271, 4000341, 4000471, 3003951, 3003831, 3003751, 3003641, 3003571, 3003422, 3003425, 2001661, 2000461, 3003561, 3000891, 2002535, 1000262 };
        /// <summary>
        /// Main carry ids whose bd picks follow a configured weighted route, but only when the
        /// previous command was buy_bd; other carries get their own offers in shuffled order.
        /// </summary>
        public List<int> routeCenter = new() { 40001, 40002, 40004, 40007, 30039, 30038, 30037, 30036 };
        /// <summary>
        /// Number of bd picks counted by RecordBdPurchase since the last reset. While it is 0 or 1,
        /// ChooseBdWithPurchasePriority uses a fixed group order instead of random choice.
        /// </summary>
        public int bdPurchaseCount = 0;
        /// <summary>
        /// Chance, from the third counted pick on, that ChooseBdWithPurchasePriority takes a
        /// non-main-carry bd even when main carry bds are offered. RecordBdPurchase raises it or
        /// drops it after each pick, and a reset restores 0.3.
        /// </summary>
        public float nonMainCBdProb = 0.3f;
        /// <summary>
        /// Set by PrioritizeMainCarryBd on each bd choice; the recording step compares the chosen
        /// bd's hero with it to decide whether the pick counts as a main carry purchase.
        /// </summary>
        public int? currentMainCarryId = null;
        /// <summary>
        /// Route chosen for each main carry id, cached on first use so later picks for the same
        /// carry follow the same route until the empty-board reset clears it.
        /// </summary>
        public Dictionary<int, AiBotRouteItem> selectedRoutes = new();
        /// <summary>
        /// Every positive hero id seen in any state since the last reset; a route whose
        /// hero_condition is non-zero is eligible only if that id is here.
        /// </summary>
        public Dictionary<int, bool> heroesAppeared = new();
        /// <summary>
        /// Route lists keyed by the main carry id written as a string, loaded once by TryInitData
        /// and read by SelectBdsByRoute.
        /// </summary>
        private Dictionary<string, List<AiBotRouteItem>> bdRouteConfig;

        private bool isDebug = false;

        /// <summary>
        /// Incremented on every state call and set back to 0 by the empty-board reset.
        /// </summary>
        private int heroStart = 0;

        /// <summary>
        /// Filled once by TryInitData with the CENTER_LIST ids that are not in WARRIOR_LIST.
        /// </summary>
        private List<int> mageList = new List<int>();
        /// <summary>
        /// Per hero id, the number of times a starred copy was on the board, summed over every
        /// state call; the empty-board reset does not clear it, so ChooseBdTraditional ranks heroes
        /// by history rather than by the current board.
        /// </summary>
        private Dictionary<int, int> heroNum = new Dictionary<int, int>();
        private bool preRule = false;

        /// <summary>
        /// Snapshot taken by ReturnActDecision of the bd ids, reported main carry and hero array,
        /// so the bd path can work from the board as it stood when the bd was bought.
        /// </summary>
        private StateBeforeBd stateBeforeBd = new StateBeforeBd();
        private int bdCost = 0;
        private bool testMode = false;
        /// <summary>
        /// Skill statistics keyed by skill id, loaded once; PredictSkillSelection ranks offered bd
        /// ids by their selection_rate from here.
        /// </summary>
        private Dictionary<int, SkillSelection> skillModel = new Dictionary<int, SkillSelection>();
        /// <summary>
        /// Model feature table reused on every state call; ZerolizedDict resets its known keys
        /// before each fill, so values don't carry over from the previous state.
        /// </summary>
        private Dictionary<string, float> localDict = new Dictionary<string, float>();
        /// <summary>
        /// When this is null, ProcessBdChoice skips the apriori branch and falls through to the
        /// skill model or the count-based choice.
        /// </summary>
        private AprioriPredictor aprioriPredictor;
        /// <summary>
        /// Command returned by the most recent decision. A buy_bd here enables purchase-priority
        /// picks, route selection and purchase counting on the next bd call.
        /// </summary>
        private AIDecision.ActCommand lastCommond = AIDecision.ActCommand.no_action;

        int[] skillCostThresholds = { 50, 100, 150, 200, 250 };
        int[] skillBdThresholds = { 400, 400, 400, 600, 1000 };
        /// <summary>
        /// Set back to 0 by the empty-board reset.
        /// </summary>
        int skillUseCount = 0;
        /// <summary>
        /// Set after a type 4 skill (20001 or 20002) is cast. It stops a recast until hero_cost or
        /// bd_cost differs from the values saved at that cast.
        /// </summary>
        bool type4SkillLocked = false;
        /// <summary>
        /// Costs saved at the last type 4 cast. A lastHeroCost of 0 also selects the lower monster
        /// threshold of 5 instead of 30.
        /// </summary>
        int lastHeroCost = 0;
        int lastBdCost = 0;

        /// <summary>
        /// Each key maps to an ordered list of substitute ids. GetMappedId returns the first
        /// substitute not on the board and stores its index, so GetOriginalId can turn a model
        /// answer back into the key. Key 400040 is the variant looked up for 40004 when 40004 is
        /// the primary carry. The field is static and its indexes are mutated, so all instances
        /// share them.
        /// </summary>
        static Dictionary<int, MappingItem> mappingDic = new Dictionary<int, MappingItem> {
            {40002, new MappingItem{MappingIndex = -1, MapList = new int[]{30036,20004,20019,30003} }} ,
            {40003, new MappingItem{MappingIndex = -1, MapList = new int[]{20025,20014,20001,20011} }} ,
            {400040, new MappingItem{MappingIndex = -1, MapList = new int[]{30036,20004,20019,30003} }} ,
            {40004, new MappingItem{MappingIndex = -1, MapList = new int[]{30038,30035,20019,30003} }} ,
            {40006, new MappingItem{MappingIndex = -1, MapList = new int[]{30034,20014,20011,20001} }},
            {40007, new MappingItem{MappingIndex = -1, MapList = new int[]{30039,10002,10004,20012} }},
        };

        /// <summary>
        /// Set by GetMappedId when 40004 is the primary carry and gets looked up under its variant
        /// key; cleared before each feature build.
        /// </summary>
        bool heroIsMainC = false;

        /// <summary>
        /// Pairs of (bd cost threshold, required hero count) for warrior carries; ReturnActDecision
        /// walks them in ascending order to decide how many heroes must be on the board before a bd
        /// is bought.
        /// </summary>
        private int[][] warriorBdCostRequirements = new int[][]
        {
            new int[] { 200, 4 }, new int[] { 400, 5 }, new int[] { 1000, 6 }, new int[] { 1500, 7 },
            new int[] { 1800, 8 }, new int[] { 2500, 9 }, new int[] { 3000, 10 }
        };

        #pragma warning disable CS8632
        /// <summary>
        /// One row of skill statistics; PredictSkillSelection copies these fields and sorts by
        /// selection_rate, with rank and the counts carried along.
        /// </summary>
        public class SkillSelection
        {
            public int skill_id;
            public int selected_count;
            public int available_count;
            public float selection_rate;
            public int rank;
        }
        /// <summary>
        /// Board data kept from the last state call for the bd path. grid and use_grid are read by
        /// GetRemainingGrids, and bd_list, main_c_id and hero_data are written each state call.
        /// </summary>
        public class StateBeforeBd
        {
            public int grid;
            public int use_grid;
            public int main_c_id;
            public List<int> bd_list;
            public HeroGameState.HeroStateData[] hero_data;
        }

        /// <summary>
        /// MappingIndex is -1 until GetMappedId picks a substitute from MapList in the current
        /// state call.
        /// </summary>
        protected class MappingItem
        {
            public int MappingIndex;
            public int[] MapList;
        }

        /// <summary>
        /// One configured bd route. weight is its share in the weighted random pick, hero_condition
        /// 0 means it is always eligible and any other value requires that hero to have appeared,
        /// and route lists bd ids in preference order.
        /// </summary>
        public class AiBotRouteItem
        {
            public int route_id;
            public int weight;
            public int hero_condition;
            public List<int> route;
        }

        public override void OnInitialize() { }

        /// <summary>
        /// Lazily fills the mage list, the skill model and the route config. Each is guarded by an
        /// emptiness or null check, so repeat calls from the empty-board reset only reload a source
        /// that came back empty.
        /// </summary>
        public void TryInitData()
        {
            if (mageList.Count == 0)
            {
                // The nested scan keeps the CENTER_LIST order, so mageList lists non-warrior
                // carries in the same order.
                foreach (int id in HeroConfigSet.CENTER_LIST)
                {
                    bool isWarrior = false;
                    foreach (int wId in HeroConfigSet.WARRIOR_LIST)
                    {
                        if (id == wId)
                        {
                            isWarrior = true;
                            break;
                        }
                    }
                    if (!isWarrior)
                    {
                        mageList.Add(id);
                    }
                }
            }

            if (skillModel.Count == 0)
            {
                // If the data source returns no rows, skillModel stays empty and this load is
                // retried on the next call.
                var items = Game.BussinessData.DT.GetSkillSelectionData();
                foreach (var item in items)
                {
                    int skill_id = item.skill_id;
                    skillModel[skill_id] = item;
                }
            }

            // Loaded only while null, so a config that is non-null but empty is kept;
            // SelectBdsByRoute then falls back to plain carry bds.
            bdRouteConfig ??= Game.BussinessData.DT.GetBdRouteData();

        }

        public override void OnLuaReload() { }

        /// <summary>
        /// Returns the id whose feature keys should represent heroId: the first substitute that is
        /// not on the board, or heroId itself when it has no mapping entry or every substitute is
        /// present. It returns -1 only when heroData is null. Example: 40002 with 30036 on the
        /// board and 20004 absent returns 20004 and stores index 1.
        /// </summary>
        private int GetMappedId(int heroId, HeroGameState.HeroStateData[] heroData)
        {
            if (heroData != null)
            {
                // This reads the snapshot's main carry, not the heroData argument's, so
                // ReturnActDecision must update stateBeforeBd before building features or the
                // previous state's carry would be used.
                int mainCId = stateBeforeBd.main_c_id;
                bool isAngelCarry = false;

                if (heroData.Length > 0)
                {
                    var (primaryId, _, _, _) = GetCenterStrength(heroData, mainCId);
                    isAngelCarry = (primaryId == 40004);
                }

                int searchKey = heroId;
                // When 40004 is the primary carry it looks up the variant key 400040, whose list
                // differs from 40004's own, so a carrying 40004 is represented by different
                // substitutes.
                if (isAngelCarry && heroId == 40004)
                {
                    searchKey = heroId * 10;
                    heroIsMainC = isAngelCarry;
                }

                if (mappingDic.TryGetValue(searchKey, out MappingItem mapItem))
                {
                    for (int i = 0; i < mapItem.MapList.Length; ++i)
                    {
                        int candidateId = mapItem.MapList[i];
                        bool heroExists = false;
                        foreach (var hero in heroData)
                        {
                            if (hero.hero_id == candidateId)
                            {
                                heroExists = true;
                                break;
                            }
                        }
                        if (!heroExists)
                        {
                            // Overwrites any index stored earlier in the same call for this key;
                            // GetOriginalId can only reverse the most recent substitution per key.
                            mapItem.MappingIndex = i;
                            return candidateId;
                        }
                    }
                }
                return heroId;
            }
            return -1;
        }

        /// <summary>
        /// Reverses GetMappedId for a model prediction: it returns the key of the first mapping
        /// entry whose stored index points at modelHeroId, turning 400040 back into 40004, and
        /// otherwise returns modelHeroId unchanged. Example: after 40002 was mapped to 20004, a
        /// prediction of 20004 returns 40002.
        /// </summary>
        private int GetOriginalId(int modelHeroId)
        {
            foreach (var kvp in mappingDic)
            {
                if (kvp.Value.MappingIndex >= 0 && kvp.Value.MappingIndex < kvp.Value.MapList.Length)
                {
                    if (kvp.Value.MapList[kvp.Value.MappingIndex] == modelHeroId)
                    {
                        int originalId = kvp.Key;
                        if (originalId == 400040)
                        {
                            originalId = originalId / 10;
                        }
                        return originalId;
                    }
                }
            }
            return modelHeroId;
        }

        #region AI 决策入口

        /// <summary>
        /// Converts the Lua table into an InputDataShell and takes the same path as the shell
        /// overload.
        /// </summary>
        public AIDecision MakeAIDecision(LuaTable data)
        {
            var shell = InputDataShell.CreateFromLuaTable(data);
            return MakeAIDecision(shell);
        }

        /// <summary>
        /// A "state" shell goes to the action chain and a "bd" shell goes to bd selection. A
        /// "result" shell ends the battle, and any other type is unknown; both get no_action with
        /// an error text.
        /// </summary>
        public AIDecision MakeAIDecision(InputDataShell shell)
        {
            if (shell == null)
            {
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "输入数据为空" };
            }

            switch (shell.dataType)
            {
                case "state":
                    return ProcessGameState(shell.state);
                case "bd":
                    return ProcessBdChoice(shell.bds);
                case "result":
                    return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "战斗结束" };
                default:
                    return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "未知数据" };
            }
        }

        private AIDecision ProcessGameState(HeroGameState state)
        {
            if (state == null)
            {
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "输入游戏状态为空" };
            }

            // The state is checked before anything runs, so an invalid state changes neither
            // lastCommond nor any session counter.
            if (!state.ValidateGameState())
            {
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不合法的游戏状态" };
            }

            AIDecision decision = ReturnActDecision(state);
            // The bd path reads this command next, so every state decision, no_action included,
            // decides whether the next bd offer counts as a purchase.
            lastCommond = decision.act_command;
            return decision;
        }

        /// <summary>
        /// Tries each source of action in priority order and returns the first action found. The
        /// order is: castable skills, the transform skill for warrior carries, forced merges of
        /// 30038, warrior carry merges, a model-chosen merge, the transform skill for other
        /// carries, a bd purchase, a full-board merge or bd fallback, and finally buying a hero.
        /// </summary>
        public AIDecision ReturnActDecision(HeroGameState data)
        {
            // A state with no heroes marks a new session, so the counters, the purchase
            // probability, the cached routes and the seen-hero set start over and the lazy data
            // load runs again.
            if (data.hero_data == null || data.hero_data.Length == 0)
            {
                heroStart = 0;
                skillUseCount = 0;
                type4SkillLocked = false;
                lastHeroCost = 0;
                lastBdCost = 0;
                bdPurchaseCount = 0;
                nonMainCBdProb = 0.3f;
                currentMainCarryId = null;
                selectedRoutes.Clear();
                heroesAppeared.Clear();
                lastCommond = AIDecision.ActCommand.no_action;
                TryInitData();
            }
            
            foreach (var hero in data.hero_data)
            {
                int id = hero.hero_id;
                if (id > 0)
                {
                    // Feeds the hero_condition check in SelectBdsByRoute; an entry is only ever
                    // set to true, and only the reset removes it.
                    heroesAppeared[id] = true;
                }
            }

            heroStart += 1;

            // A castable skill preempts every later step, including the mapping reset and the
            // snapshot update below.
            AIDecision skillResult = CheckAvailableSkills(data);
            if (skillResult.act_command != AIDecision.ActCommand.no_action)
            {
                return skillResult;
            }

            // Clears substitute indexes from the previous call, so GetOriginalId only reverses
            // mappings made while building this call's features.
            foreach (var item in mappingDic)
            {
                item.Value.MappingIndex = -1;
            }
            heroIsMainC = false;

            List<int> bdIds = new List<int>();
            if (data.bd_list != null)
            {
                foreach (var bd in data.bd_list)
                {
                    bdIds.Add(bd.bd_id);
                }
            }

            // The snapshot is written before features are built, because GetMappedId reads
            // stateBeforeBd.main_c_id to find the primary carry.
            stateBeforeBd.bd_list = bdIds;
            stateBeforeBd.main_c_id = data.main_c_id;
            stateBeforeBd.hero_data = data.hero_data;
            ZerolizedDict(localDict);

            if (data.hero_data != null)
            {
                foreach (var hero in data.hero_data)
                {
                    int heroId = hero.hero_id;
                    int heroStar = hero.hero_star;

                    if (heroId > 0 && heroStar > 0)
                    {
                        // heroNum counts once per starred copy per state call; a hero kept on the
                        // board for five calls with two copies adds 10.
                        if (heroNum.ContainsKey(heroId))
                        {
                            heroNum[heroId]++;
                        }
                        else
                        {
                            heroNum[heroId] = 1;
                        }

                        // Star features go under the substitute's keys. For example, 40002 at 2
                        // stars with 30036 absent adds 1 to 30036's star-2 key. Stars outside 1 to
                        // 4 are skipped.
                        if (HeroConfigSet.TryGetIndexByHeroId(GetMappedId(heroId, data.hero_data), out int targetIndex) && heroStar >= 1 && heroStar <= 4)
                        {
                            if (HeroConfigSet.TryGetHeroInfo(HeroConfigSet.GetHeroIdByIndex(targetIndex), out var info))
                            {
                                string heroName = info.name;
                                string feature_key = null;
                                switch (heroStar)
                                {
                                    case 1: feature_key = info.STAR_KEY_1; break;
                                    case 2: feature_key = info.STAR_KEY_2; break;
                                    case 3: feature_key = info.STAR_KEY_3; break;
                                    case 4: feature_key = info.STAR_KEY_4; break;
                                    default: feature_key = null; break;
                                }

                                // Only keys already in localDict are incremented. ZerolizedDict
                                // seeds star keys 1 to 3, so a key it doesn't seed is left out of
                                // the features.
                                if (localDict.TryGetValue(feature_key, out float val))
                                {
                                    localDict[feature_key] = val + 1;
                                }
                            }
                        }
                    }
                }
            }

            if (data.bd_list != null)
            {
                foreach (var Bd in data.bd_list)
                {
                    int bdHeroId = Bd.bd_hero;
                    if (bdHeroId > 0)
                    {
                        if (HeroConfigSet.TryGetIndexByHeroId(GetMappedId(bdHeroId, data.hero_data), out int index))
                        {
                            // The bd feature name combines the mapped hero's name with
                            // "_bd_count", and it is incremented only when localDict already holds
                            // that key.
                            string bdFeatureName = HeroConfigSet.GetHeroNameByIndex(index) + "_bd_count";
                            if (localDict.ContainsKey(bdFeatureName))
                            {
                                localDict[bdFeatureName] = localDict[bdFeatureName] + 1;
                            }
                        }
                    }
                }
            }

            // The mergeable list is rebuilt from scratch each call. Its capacity grows to at least
            // the hero count, but the real entry count can reach two per pair of heroes.
            data.mergeable_heroes.Clear();
            data.mergeable_heroes.Capacity = Mathf.Max(data.mergeable_heroes.Capacity, data.hero_data.Length);
            bool isType4Skill = false;
            if (data.hero_data != null)
            {
                int option_id = 1;
                int reportedMainCId = data.main_c_id;
                
                var heroSpan = new ReadOnlySpan<HeroGameState.HeroStateData>(data.hero_data);
                // Window strength 1 (warrior or poison-list carry) moves the transform skill check
                // ahead of the forced merges; for other carries it runs after the model's merge
                // choice.
                int strengthType = GetCenterStrength(data.hero_data, reportedMainCId).windowStrength;

                for (int i = 0; i < heroSpan.Length; i++)
                {
                    var hero = heroSpan[i];
                    int sourceHeroId = hero.hero_id;
                    int sourceStar = hero.hero_star;
                    int sourceGrid = hero.hero_position;
                    bool sourceIsAngel = hero.args_angel;

                    if (IsHeroMergeBanned(sourceHeroId, sourceStar, reportedMainCId)) continue;

                    // Each unordered pair is checked once. Both heroes must pass the ban check,
                    // and they merge if they share id and star, or if either is an angel and the
                    // stars match.
                    for (int j = i + 1; j < heroSpan.Length; j++)
                    {
                        var targetHero = heroSpan[j];
                        int targetHeroId = targetHero.hero_id;
                        int targetStar = targetHero.hero_star;
                        int targetGrid = targetHero.hero_position;
                        bool targetIsAngel = targetHero.args_angel;

                        if (IsHeroMergeBanned(targetHeroId, targetStar, reportedMainCId)) continue;

                        bool isMergeable = false;
                        if (sourceHeroId == targetHeroId && sourceStar == targetStar) isMergeable = true;
                        else if ((sourceIsAngel || targetIsAngel) && sourceStar == targetStar) isMergeable = true;

                        if (isMergeable)
                        {
                            // Every merge pair produces two options, one per direction, with
                            // consecutive option ids. Example: identical one-star heroes at grids
                            // 2 and 5 give option 1 (cost grid 2, source grid 5) and option 2
                            // (cost grid 5, source grid 2).
                            data.mergeable_heroes.Add(new MergeHeroReportData { option_id = option_id, cost_hero_grid = sourceGrid, source_hero_grid = targetGrid, hero_id = targetHeroId, step = targetStar });
                            option_id++;
                            data.mergeable_heroes.Add(new MergeHeroReportData { option_id = option_id, cost_hero_grid = targetGrid, source_hero_grid = sourceGrid, hero_id = sourceHeroId, step = sourceStar });
                            option_id++;
                        }
                    }
                }

                if (strengthType == 1)
                {
                    isType4Skill = true;
                    AIDecision transformResult = CheckTransformSkill(data);
                    if (transformResult.act_command != AIDecision.ActCommand.no_action)
                    {
                        return transformResult;
                    }
                }

                // Runs before the model so that more than three copies of 30038 are merged by rule
                // whatever the model predicts.
                AIDecision forceSynthesisResult = ForceMerge30038(data);
                if (forceSynthesisResult.act_command != AIDecision.ActCommand.no_action)
                {
                    return forceSynthesisResult;
                }

                AIDecision warriorMainCMergeResult = HandleWarriorMainCMerges(data);
                if (warriorMainCMergeResult.act_command != AIDecision.ActCommand.no_action)
                {
                    return warriorMainCMergeResult;
                }
            }

            // 构建ONNX输入特征
            int grid = data.grid;
            int use_grid = data.use_grid;
            int hero_cost = data.hero_cost;
            int bd_cost = data.bd_cost;
            int gold = data.gold;
            int max_grid = data.max_grid;

            // Both grid features hold the free slot count. Example: grid 8 and use_grid 6 give 2
            // free slots and a usage ratio of 0.75.
            localDict["available_summon_grids"] = grid - use_grid;
            localDict["grid_usage_ratio"] = grid > 0 ? (float)use_grid / grid : 0;
            // power_ratio, power, target_power, target, win_loss_tags and session_id are fixed
            // values here, not read from the state.
            localDict["power_ratio"] = 1.0f;
            // Example: gold 300, hero_cost 100 and bd_cost 200 give an average cost of 150 and a
            // ratio of 2.0. When both costs are 0, the ratio defaults to 1.0.
            float avgCost = (hero_cost + bd_cost) / 2.0f;
            localDict["gold_efficiency_ratio"] = avgCost > 0 ? gold / avgCost : 1.0f;
            localDict["power"] = 10000;
            localDict["target_power"] = 10000;
            localDict["gold"] = gold;
            localDict["hp"] = data.hp;
            localDict["max_hp"] = data.max_hp;
            localDict["shield"] = data.shield;
            localDict["defend"] = data.defend;
            localDict["target"] = 2;
            localDict["win_loss_tags"] = 0;
            localDict["max_grid"] = max_grid;
            localDict["remaining_expandable_grids"] = grid - use_grid;
            localDict["session_id"] = 0;
            localDict["hero_cost"] = hero_cost;
            localDict["bd_cost"] = bd_cost;

            bool isValid = localDict.Count > 0;
            ONNXResult result = default(ONNXResult);
            // The model only runs when the feature table is non-empty, and a failed prediction
            // ends the call with predict_error instead of falling through to the buy rules.
            if (isValid) isValid = BarracudaModel.Predict(localDict, out result);

            if (!isValid) {
                PrintUtils.LogError("错误: AI模型预测失败");
                return new AIDecision { act_command = AIDecision.ActCommand.predict_error };
            }

            // When the model asks for a merge, angel merges go first. Otherwise the predicted
            // substitute id is mapped back and matched to the first mergeable option with the same
            // hero and star.
            if (result.need_synthesis) {
                AIDecision synthesisResult = TryAngelSynthesis(data);
                if (synthesisResult.act_command != AIDecision.ActCommand.no_action) {
                    return synthesisResult;
                }

                int predHeroId = result.hero_id;
                int predStarLevel = result.star_level;
                float conf = result.synthesis_confidence;
                float heroConf = result.hero_confidence;
                int orgHeroId = GetOriginalId(predHeroId);

                int? matchedSource = null;
                int? matchedCost = null;

                if (data.mergeable_heroes != null) {
                    foreach (var mergeHero in data.mergeable_heroes) {
                        if (mergeHero.hero_id == orgHeroId && mergeHero.step == predStarLevel) {
                            matchedSource = mergeHero.source_hero_grid;
                            matchedCost = mergeHero.cost_hero_grid;
                            break;
                        }
                    }
                }

                bool blockSynth = BlockSynthesis(orgHeroId, predStarLevel, data);

                // The merge is accepted only if both confidences exceed 50 and BlockSynthesis does
                // not forbid it; otherwise control falls through to the buy logic.
                if (matchedSource.HasValue && matchedCost.HasValue && conf > 50 && heroConf > 50 && !blockSynth) {
                    return new AIDecision {
                        act_command = AIDecision.ActCommand.merge_hero,
                        merge_start = matchedCost.Value,
                        merge_end = matchedSource.Value
                    };
                }
            }

            if (!isType4Skill)
            {
                AIDecision earlySkillResult = CheckTransformSkill(data);
                if (earlySkillResult.act_command != AIDecision.ActCommand.no_action)
                {
                    return earlySkillResult;
                }
            }

            int goldInt = gold;
            int gridsInUse = use_grid;
            int maxGrids = grid;

            // BuyDecision compares the carry's strength with a threshold from bd_cost; warrior
            // carries must also field enough heroes for the current bd cost.
            bool wantBuy = BuyDecision(data.hero_data, bd_cost, data.main_c_id);
            if (wantBuy)
            {
                var (_, _, _, forceStrength) = GetCenterStrength(data.hero_data, data.main_c_id);
                if (forceStrength == 1)
                {
                    int heroCount = data.hero_data?.Length ?? 0;
                    int requiredHeroCount = 0;
                    if (warriorBdCostRequirements != null && warriorBdCostRequirements.Length > 0)
                    {
                        // The requirement starts at the first pair's count and rises through each
                        // threshold bd_cost reaches. Example: bd_cost 450 passes 200 and 400,
                        // stops at 1000 and requires 5 heroes; bd_cost 150 stops at once and still
                        // requires 4.
                        requiredHeroCount = warriorBdCostRequirements[0][1];
                        foreach (var pair in warriorBdCostRequirements)
                        {
                            int costThreshold = pair[0];
                            int heroThreshold = pair[1];
                            if (bd_cost < costThreshold) break;
                            requiredHeroCount = heroThreshold;
                        }
                    }
                    if (requiredHeroCount > 0 && heroCount < requiredHeroCount) wantBuy = false;
                }
            }

            // Once a bd purchase is wanted, lacking gold returns no_action instead of buying a
            // hero.
            if (wantBuy)
            {
                if (goldInt >= bd_cost)
                {
                    return new AIDecision { act_command = AIDecision.ActCommand.buy_bd };
                }
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "主C逻辑建议买BD，但金币不够" };
            }

            // A full board can't take another hero, so the bot tries to free a slot by merging. It
            // merges an angel first, then the model's predicted merge even without need_synthesis,
            // and it buys a bd when nothing can merge.
            if (gridsInUse == maxGrids)
            {
                // The gold check uses hero_cost, so a full board with gold below hero_cost returns
                // no_action even when a merge or a bd purchase would be possible.
                if (goldInt >= hero_cost)
                {
                    AIDecision synthesisResult2 = TryAngelSynthesis(data);
                    if (synthesisResult2.act_command != AIDecision.ActCommand.no_action)
                    {
                        return synthesisResult2;
                    }
                    
                    int predHeroId = result.hero_id;
                    int predStarLevel = result.star_level;
                    int orgHeroId = GetOriginalId(predHeroId);

                    int? matchedSource = null;
                    int? matchedCost = null;

                    if (data.mergeable_heroes != null) {
                        foreach (var mergeHero in data.mergeable_heroes) {
                            if (mergeHero.hero_id == orgHeroId && mergeHero.step == predStarLevel) {
                                matchedSource = mergeHero.source_hero_grid;
                                matchedCost = mergeHero.cost_hero_grid;
                                break;
                            }
                        }
                    }

                    // If the predicted merge would break the carry's top pair, the first mergeable
                    // option that is not blocked is taken instead, and a bd is bought when no
                    // option qualifies.
                    if (BlockSynthesis(orgHeroId, predStarLevel, data)) {
                        if (data.mergeable_heroes != null) {
                            foreach (var mergeHero in data.mergeable_heroes) {
                                int heroId = mergeHero.hero_id;
                                int star = mergeHero.step;

                                if (!BlockSynthesis(heroId, star, data)) {
                                    return new AIDecision {
                                        act_command = AIDecision.ActCommand.merge_hero,
                                        merge_start = mergeHero.cost_hero_grid,
                                        merge_end = mergeHero.source_hero_grid
                                    };
                                }
                            }
                        }

                        if (goldInt >= bd_cost)
                        {
                            return new AIDecision { act_command = AIDecision.ActCommand.buy_bd };
                        }

                        return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "主C逻辑建议买BD，但金币确实不够" };
                    }

                    if (matchedSource.HasValue && matchedCost.HasValue)
                    {
                        return new AIDecision { act_command = AIDecision.ActCommand.merge_hero, merge_start = matchedCost.Value, merge_end = matchedSource.Value };
                    }

                    if (goldInt >= bd_cost)
                    {
                        return new AIDecision { act_command = AIDecision.ActCommand.buy_bd };
                    }
                    return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "没有可合成的英雄" };
                }
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "金币不够买英雄" };
            }

            // With free slots and no bd wanted, buying a hero is the default action.
            if (goldInt >= hero_cost)
            {
                return new AIDecision { act_command = AIDecision.ActCommand.buy_hero };
            }
            return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "金币不够买英雄" };
        }

        /// <summary>
        /// Blocks a merge only when it involves the primary carry at its current highest star and
        /// exactly two copies sit at that star. Example: carry copies at stars 2, 2 and 1 block a
        /// star-2 merge, while three star-2 copies allow it.
        /// </summary>
        private bool BlockSynthesis(int predHeroId, int predStarLevel, HeroGameState data)
        {
            var (mainC_Id, _, _, _) = GetCenterStrength(data.hero_data, data.main_c_id);

            if (mainC_Id < 0 || predHeroId != mainC_Id) return false;

            // Indexed directly by hero_star, so stars 0 to 4 fit; index 0 collects zero-star
            // copies and is ignored when the highest star is found.
            Span<int> starCounts = stackalloc int[5];
            starCounts.Fill(0); // index 0 ~ 4

            int count = 0;
            if (data.hero_data != null)
            {
                foreach (var hero in data.hero_data)
                {
                    if (hero.hero_id == predHeroId)
                    {
                        count++;
                        starCounts[hero.hero_star]++;
                    }
                }
            }

            if (count == 0) return false;

            int currentMaxStar = 0;
            for (int i = 1; i < starCounts.Length; ++i)
            {
                if (starCounts[i] > 0) currentMaxStar = i;
            }

            if (predStarLevel == currentMaxStar && starCounts[currentMaxStar] == 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A positive reported main carry is used even if no copy is on the board, and its stats
        /// then come out as zeros. Otherwise the first CENTER_LIST id with a copy on the board is
        /// used. With neither it returns -1 and zeros, so window strength is 0 only in that case.
        /// </summary>
        private (int primaryId, int maxStar, int starSum, int windowStrength) GetCenterStrength(HeroGameState.HeroStateData[] heroData, int reportedMainCId)
        {
             int outPrimaryId = -1;
             int outMaxStar = 0;
             int outStarSum = 0;
             int outWindowStrength = 0;

             if (reportedMainCId > 0) 
             {
                 var (total, maxStar, starSum, strength) = CollectCarryStats(heroData, reportedMainCId);
                 outPrimaryId = reportedMainCId;
                 outMaxStar = maxStar;
                 outStarSum = starSum;
                 outWindowStrength = strength;
                 return (outPrimaryId, outMaxStar, outStarSum, outWindowStrength);
             }

             foreach (var id in HeroConfigSet.CENTER_LIST)
             {
                 var (total, maxStar, starSum, strength) = CollectCarryStats(heroData, id);
                 if (total > 0)
                 {
                     outPrimaryId = id;
                     outMaxStar = maxStar;
                     outStarSum = starSum;
                     outWindowStrength = strength;
                     break;
                 }
             }
             return (outPrimaryId, outMaxStar, outStarSum, outWindowStrength);
         }

        /// <summary>
        /// Picks the first angel, in board order, that can merge into a non-angel, non-carry hero
        /// of equal star at another grid which isn't merge-banned. The angel's grid is the merge
        /// start and the target's grid is the merge end.
        /// </summary>
        public AIDecision TryAngelSynthesis(HeroGameState data)
        {
            if (data == null) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无合成动作" };
            var heroData = data.hero_data;
            if (heroData == null || heroData.Length == 0) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无合成动作" };

            var availableAngels = new List<HeroGameState.HeroStateData>();
            foreach (HeroGameState.HeroStateData hero in heroData)
            {
                if (hero.args_angel)
                {
                    availableAngels.Add(hero);
                }
            }

            if (availableAngels.Count == 0) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无合成动作" };

            var (reportedMainC, _, _, _) = GetCenterStrength(heroData, data.main_c_id);

            foreach (var angel in availableAngels)
            {
                // An angel with star 0 or less is matched as one star, while targets are compared
                // by their raw star.
                int angelStar = angel.hero_star > 0 ? angel.hero_star : 1;
                int sourcePos = angel.hero_position;

                foreach (HeroGameState.HeroStateData target in heroData)
                {
                    int currentStar = target.hero_star;
                    int currentHeroId = target.hero_id;
                    int currentPos = target.hero_position;

                    bool condHero = (currentStar == angelStar);
                    bool condId = (currentHeroId != reportedMainC);
                    bool condGrid = (currentPos != sourcePos);
                    bool condAngel = target.args_angel;
                    bool condNotHasAngel = !condAngel;
                    bool condBanned = IsHeroMergeBanned(currentHeroId, currentStar, data.main_c_id);

                    if (condHero && condId && condGrid && condNotHasAngel && condBanned == false)
                    {
                        return new AIDecision { act_command = AIDecision.ActCommand.merge_hero, merge_start = sourcePos, merge_end = currentPos };
                    }
                }
            }

            return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无合成动作" };
        }

        /// <summary>
        /// Counts the copies of targetId, their highest star and their star sum, with stars of 0 or
        /// less counted as 1. Example: copies at stars 0, 2 and 3 give total 3, max 3 and sum 6.
        /// Window strength is 1 for warrior or poison-list ids and 2 otherwise.
        /// </summary>
        private (int total, int maxStar, int starSum, int windowStrength) CollectCarryStats(HeroGameState.HeroStateData[] heroData, int targetId)
        {
            int maxStarValue = 0;
            int cumulativeStarSum = 0;
            int totalHeroCount = 0;

            if (heroData != null)
            {
                foreach (HeroGameState.HeroStateData hero in heroData)
                {
                    if (hero.hero_id == targetId)
                    {
                        int heroStar = hero.hero_star > 0 ? hero.hero_star : 1;
                        if (heroStar > maxStarValue)
                        {
                            maxStarValue = heroStar;
                        }
                        cumulativeStarSum += heroStar;
                        totalHeroCount++;
                    }
                }
            }

            bool isWarriorCarry = false;
            if (HeroConfigSet.WARRIOR_LIST != null && HeroConfigSet.WARRIOR_LIST.Contains(targetId))
            {
                isWarriorCarry = true;
            }
            else if (poisonList != null && poisonList.Contains(targetId))
            {
                isWarriorCarry = true;
            }

            int derivedStrengthProc = isWarriorCarry ? 1 : 2;
            return (totalHeroCount, maxStarValue, cumulativeStarSum, derivedStrengthProc);
        }

        /// <summary>
        /// Acts only when more than three copies of 30038 are on the board. It first merges an
        /// angel into a 30038 copy of the same star at a different grid, then any two 30038 copies
        /// of the same star, always trying the lowest star first. Heroes with star 0 or grid 0 or
        /// less are never used.
        /// </summary>
        public AIDecision ForceMerge30038(HeroGameState data)
        {
            if (data == null) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要强制合成幻天使" };
            var heroData = data.hero_data;
            if (heroData == null || heroData.Length == 0) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要强制合成幻天使" };

            var angelList30038 = new List<HeroGameState.HeroStateData>();
            foreach (HeroGameState.HeroStateData hero in heroData)
            {
                if (hero.hero_id == 30038)
                {
                    angelList30038.Add(hero);
                }
            }

            if (angelList30038.Count <= 3) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要强制合成幻天使" };

            var star30038Map = new Dictionary<int, List<HeroGameState.HeroStateData>>();
            var stCarMap = new Dictionary<int, List<HeroGameState.HeroStateData>>();

            foreach (var hero in heroData)
            {
                int star = hero.hero_star;
                if (star > 0)
                {
                    if (hero.hero_id == 30038)
                    {
                        if (!stCarMap.TryGetValue(star, out var list))
                        {
                            list = new List<HeroGameState.HeroStateData>();
                            stCarMap[star] = list;
                        }
                        stCarMap[star].Add(hero);
                    }
                    if (hero.args_angel)
                    {
                        if (!star30038Map.TryGetValue(star, out var list))
                        {
                            list = new List<HeroGameState.HeroStateData>();
                            star30038Map[star] = list;
                        }
                        star30038Map[star].Add(hero);
                    }
                }
            }

            var sortedStars = new List<int>();
            foreach (int key in star30038Map.Keys)
            {
                if (stCarMap.ContainsKey(key))
                {
                    sortedStars.Add(key);
                }
            }
            // Only stars that have both an angel and a 30038 copy are tried, in ascending order.
            sortedStars.Sort();

            // Type 1: 同星级幻天使吃掉幻天使载体
            foreach (int star in sortedStars)
            {
                var star30038Heroes = star30038Map[star];
                var starCarHeroes = stCarMap[star];

                foreach (var hero30038 in star30038Heroes)
                {
                    int grid30038 = hero30038.hero_position;
                    if (grid30038 <= 0) continue;

                    foreach (var starCarHero in starCarHeroes)
                    {
                        int gridCar = starCarHero.hero_position;
                        if (gridCar > 0 && gridCar != grid30038)
                        {
                            return new AIDecision
                            {
                                act_command = AIDecision.ActCommand.merge_hero,
                                merge_start = grid30038,
                                merge_end = gridCar
                            };
                        }
                    }
                }
            }

            // Type 2: 同星级幻天使载体吃掉幻天使载体
            var carKeys = new List<int>(stCarMap.Keys);
            carKeys.Sort();

            foreach (int star in carKeys)
            {
                var starCarHeroes = stCarMap[star];
                // At least two copies at one star are needed; the first pair at different positive
                // grids is returned.
                if (starCarHeroes.Count >= 2)
                {
                    for (int i = 0; i < starCarHeroes.Count; ++i)
                    {
                        int grid1 = starCarHeroes[i].hero_position;
                        if (grid1 > 0)
                        {
                            for (int j = i + 1; j < starCarHeroes.Count; ++j)
                            {
                                int grid2 = starCarHeroes[j].hero_position;
                                if (grid2 > 0 && grid2 != grid1)
                                {
                                    return new AIDecision
                                    {
                                        act_command = AIDecision.ActCommand.merge_hero,
                                        merge_start = grid1,
                                        merge_end = grid2
                                    };
                                }
                            }
                        }
                    }
                }
            }

            return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要强制合成幻天使" };
        }

        /// <summary>
        /// Applies only when the primary carry is in WARRIOR_LIST, not the poison list, and its
        /// highest star is 3 or less, a carry with no copies counting as 0. It then returns the
        /// first mergeable option that BlockSynthesis allows, whatever hero it is.
        /// </summary>
        public AIDecision HandleWarriorMainCMerges(HeroGameState data)
        {
            if (data == null) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要战士特殊合成" };
            
            var heroData = data.hero_data;
            var strength = GetCenterStrength(heroData, data.main_c_id);
            int mainCId = strength.primaryId;
            int maxStar = strength.maxStar;

            if (mainCId <= 0) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要战士特殊合成" };

            bool isWarrior = (HeroConfigSet.WARRIOR_LIST != null && HeroConfigSet.WARRIOR_LIST.Contains(mainCId));
            if (!isWarrior || maxStar > 3) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要战士特殊合成" };

            var mergeable = data.mergeable_heroes;
            if (mergeable == null || mergeable.Count == 0) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要战士特殊合成" };

            foreach (var option in mergeable)
            {
                int optHeroId = option.hero_id;
                int optStep = option.step;

                if (!BlockSynthesis(optHeroId, optStep, data))
                {
                    return new AIDecision
                    {
                        act_command = AIDecision.ActCommand.merge_hero,
                        merge_start = option.cost_hero_grid,
                        merge_end = option.source_hero_grid
                    };
                }
            }

            return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "不需要战士特殊合成" };
        }

        /// <summary>
        /// Returns whether the carry is strong enough for the bd cost. Warrior carries score by
        /// highest star: stars 0 or 1 score 0, star 2 scores 6, star 3 scores 10, star 4 scores 15,
        /// and anything above scores 0. Other carries score by star sum. Example: bd_cost 450 gives
        /// threshold 6.5, which a 3-star warrior carry (10) meets and a non-warrior star sum of 5
        /// doesn't.
        /// </summary>
        private bool BuyDecision(HeroGameState.HeroStateData[] heroData, int bdCost, int mainCId)
        {
            var (primaryId, maxStar, starSum, forceStrength) = GetCenterStrength(heroData, mainCId);

            if (primaryId < 0) return false;

            float baseThreshold = GetBaseThreshold(bdCost);
            float compareValue = 0;

            if (forceStrength == 1) // 主C是战士
            {
                Span<float> warriorThresholds = stackalloc float[]{ 0f, 6f, 10f, 15f };
                if (maxStar > warriorThresholds.Length)
                {
                    compareValue = 0;
                }
                else
                {
                    compareValue = (maxStar == 0) ? warriorThresholds[0] : warriorThresholds[maxStar - 1];
                }
            }
            else if (forceStrength == 2) // 主C是非战士
            {
                compareValue = starSum;
            }

            return compareValue >= baseThreshold;
        }

        /// <summary>
        /// The only banned case is hero 30039 at 3 stars while it is the reported main carry, so
        /// such a copy is left out of every generated merge option.
        /// </summary>
        private bool IsHeroMergeBanned(int heroId, int heroStar, int currentMainCId)
        {
            if (heroId <= 0 || heroStar <= 0) return false;

            if (heroId == 30039 && heroStar == 3 && currentMainCId == 30039)
            {
                return true;
            }

            return false;
        }

        private int GetRemainingGrids()
        {
            if (stateBeforeBd == null) return 0;
            // Reads the snapshot's grid fields, which ReturnActDecision does not write.
            return stateBeforeBd.grid - stateBeforeBd.use_grid;
        }

        /// <summary>
        /// Returns the threshold of the first row whose cost is at least bdCost, so costs above
        /// 3000 get 15. Example: 450 fails the 400 row and takes 6.5 from the 600 row, while 0
        /// takes 3.0.
        /// </summary>
        private float GetBaseThreshold(int bdCost)
        {
            Span<(int currentCost, float currentThreshold)> thresholdTable = stackalloc (int, float)[]
            {
                (100, 3.0f), (200, 4.0f), (400, 5.0f), (600, 6.5f),
                (1000, 8.0f), (1500, 9.5f), (1800, 11.0f),
                (2500, 12.0f), (3000, 15.0f)
            };

            for (int i = 0; i < thresholdTable.Length; ++i)
            {
                if (bdCost <= thresholdTable[i].currentCost)
                {
                    return thresholdTable[i].currentThreshold;
                }
            }
            return 15.0f;
        }

        #endregion

        #region BD选择

        /// <summary>
        /// Drops null offers and offers with no hero, pads the list to three, and then picks a bd.
        /// It tries the purchase-priority rules right after a buy_bd, then the apriori predictor,
        /// then the skill model, then the hero count ranking.
        /// </summary>
        private AIDecision ProcessBdChoice(BDItem[] bds)
        {
            if (bds == null)
            {
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "输入bd列表为空" };
            }

            if (!BDItem.ValidateBdList(bds, out string errorMessage))
            {
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "BD列表格式无效 " + errorMessage };
            }

            List<BDItem> cleanBdList = new List<BDItem>();
            foreach (var bd in bds)
            {
                if (bd != null && bd.bd_hero > 0)
                {
                    cleanBdList.Add(bd);
                }
            }

            if (cleanBdList.Count == 0)
            {
                // With no usable offer it still answers choose_bd with bd_id 0, and it sets
                // lastCommond so the next offer isn't counted as a purchase.
                lastCommond = AIDecision.ActCommand.choose_bd;
                return new AIDecision { act_command = AIDecision.ActCommand.choose_bd, bd_id = 0 };
            }

            if (cleanBdList.Count > 0 && cleanBdList.Count < 3)
            {
                var first = cleanBdList[0];
                // Pads by copying the first offer. Example: offers A and B become A, B, A, which
                // gives A more weight in the random picks below.
                int need = 3 - cleanBdList.Count;
                for (int i = 0; i < need; ++i)
                {
                    cleanBdList.Add(new BDItem { bd_hero = first.bd_hero, bd_id = first.bd_id });
                }
            }

            var (mainCarryBds, finalSkillBds, otherBds) = PrioritizeMainCarryBd(cleanBdList);

            BDItem purchasePriorityBd = ChooseBdWithPurchasePriority(mainCarryBds, finalSkillBds, otherBds);
            if (purchasePriorityBd != null)
            {
                bool boughtMainC = false;
                if (purchasePriorityBd.bd_hero > 0 && currentMainCarryId.HasValue)
                {
                    // A pick counts as a main carry purchase only when its hero equals the carry
                    // found during grouping.
                    boughtMainC = (purchasePriorityBd.bd_hero == currentMainCarryId.Value);
                }
                // This is called while lastCommond still holds the state path's buy_bd, which
                // RecordBdPurchase requires; setting choose_bd first would stop the count.
                RecordBdPurchase(boughtMainC);
                lastCommond = AIDecision.ActCommand.choose_bd;
                return new AIDecision { act_command = AIDecision.ActCommand.choose_bd, bd_id = purchasePriorityBd.bd_id };
            }

            if (aprioriPredictor != null)
            {
                AIDecision aprioriDecision = ChooseBdWithApriori(cleanBdList);
                AIDecision aprioriResult = FinalizeBdResult(aprioriDecision, cleanBdList);
                if (aprioriResult.act_command != AIDecision.ActCommand.no_action) lastCommond = aprioriResult.act_command;
                return aprioriResult;
            }
            else if (skillModel != null && skillModel.Count > 0)
            {
                AIDecision skillModelDecision = ChooseBdWithSkillModel(cleanBdList);
                AIDecision skillModelResult = FinalizeBdResult(skillModelDecision, cleanBdList);
                if (skillModelResult.act_command != AIDecision.ActCommand.no_action) lastCommond = skillModelResult.act_command;
                return skillModelResult;
            }
            else
            {
                AIDecision traditionalDecision = ChooseBdTraditional(cleanBdList);
                AIDecision traditionalResult = FinalizeBdResult(traditionalDecision, cleanBdList);
                if (traditionalResult.act_command != AIDecision.ActCommand.no_action) { lastCommond = traditionalResult.act_command; return traditionalResult; }
                lastCommond = AIDecision.ActCommand.choose_bd;
                return new AIDecision { act_command = AIDecision.ActCommand.choose_bd, bd_id = 0 };
            }
        }

        /// <summary>
        /// Splits offers into the main carry's bds, final-skill bds and the rest. The carry comes
        /// from the snapshot, or else the first CENTER_LIST id that has an offer. Right after a
        /// buy_bd, route carries get their bds through SelectBdsByRoute; otherwise the carry's
        /// offers are shuffled.
        /// </summary>
        private (List<BDItem> mainCarryBds, List<BDItem> finalSkillBds, List<BDItem> otherBds) PrioritizeMainCarryBd(IList<BDItem> bdListIn)
        {
            List<BDItem> mainCarryBdList = new List<BDItem>();

            if (bdListIn == null || bdListIn.Count == 0)
            {
                currentMainCarryId = null;
                return (mainCarryBdList, mainCarryBdList, mainCarryBdList);
            }

            int? mainCarryId = null;
            if (stateBeforeBd != null && stateBeforeBd.main_c_id > 0)
            {
                mainCarryId = stateBeforeBd.main_c_id;
            }
            else
            {
                foreach (int carryId in HeroConfigSet.CENTER_LIST)
                {
                    foreach (var bd in bdListIn)
                    {
                        if (bd.bd_hero == carryId)
                        {
                            mainCarryId = carryId;
                            break;
                        }
                    }
                    if (mainCarryId.HasValue) break;
                }
            }

            currentMainCarryId = mainCarryId;

            if (mainCarryId.HasValue)
            {
                if (stateBeforeBd != null && stateBeforeBd.hero_data != null && lastCommond == AIDecision.ActCommand.buy_bd && routeCenter != null && routeCenter.Contains(mainCarryId.Value))
                {
                    try {
                        // Any exception from route selection leaves the main carry group empty
                        // instead of failing the bd choice.
                        mainCarryBdList = SelectBdsByRoute(mainCarryId.Value, bdListIn) ?? new List<BDItem>();
                    } catch {
                        mainCarryBdList = new List<BDItem>();
                    }
                }
                else {
                    foreach (var bd in bdListIn) {
                        if (bd.bd_hero == mainCarryId.Value) mainCarryBdList.Add(bd);
                    }
                    ShuffleList(mainCarryBdList);
                }
            }

            var selectedIds = new HashSet<int>();
            foreach (var b in mainCarryBdList)
            {
                if (b != null && b.bd_id > 0) selectedIds.Add(b.bd_id);
            }

            var finalSkillBds = new List<BDItem>();
            var otherAllBds = new List<BDItem>();

            foreach (var bd in bdListIn)
            {
                if (bd == null) continue;
                int bdId = bd.bd_id;
                int bdHero = bd.bd_hero;

                bool isInMainCarryGroup = false;
                if (bdId > 0 && selectedIds.Contains(bdId)) isInMainCarryGroup = true;
                // An offer for the carry's hero stays out of the other groups even when the route
                // didn't select it, so such offers can't be picked as non-main-carry bds.
                if (!isInMainCarryGroup && mainCarryId.HasValue && bdHero == mainCarryId.Value) isInMainCarryGroup = true;

                if (!isInMainCarryGroup)
                {
                    if (finalSkillList != null && finalSkillList.Contains(bdId))
                        finalSkillBds.Add(bd);
                    else
                        otherAllBds.Add(bd);
                }
            }

            return (mainCarryBdList, finalSkillBds, otherAllBds);
        }

        /// <summary>
        /// Fisher–Yates shuffle in place; it creates a new System.Random on each call.
        /// </summary>
        private void ShuffleList<T>(List<T> list)
        {
            if (list == null || list.Count <= 1) return;
            System.Random rng = new System.Random();
            int n = list.Count;
            while (n > 1)
            {
                n--;
                int k = rng.Next(n + 1);
                T value = list[k];
                list[k] = list[n];
                list[n] = value;
            }
        }

        /// <summary>
        /// Returns the offered bds in the order of the carry's route, leaving out route entries
        /// that aren't offered. If there is no config, no routes for this carry or no eligible
        /// route, it returns the carry's own offers, shuffled.
        /// </summary>
        private List<BDItem> SelectBdsByRoute(int mainCarryId, IList<BDItem> bdListIn)
        {
            var result = new List<BDItem>();

            if (bdListIn == null || bdListIn.Count == 0) return result;

            if (bdRouteConfig == null || bdRouteConfig.Count == 0)
            {
                foreach (var bd in bdListIn) {
                    if (bd.bd_hero == mainCarryId) result.Add(bd);
                }
                ShuffleList(result);
                return result;
            }

            if (!bdRouteConfig.TryGetValue(mainCarryId.ToString(), out var routes) || routes.Count == 0)
            {
                foreach (var bd in bdListIn) {
                    if (bd.bd_hero == mainCarryId) result.Add(bd);
                }
                ShuffleList(result);
                return result;
            }

            AiBotRouteItem selectedRoute;
            if (!selectedRoutes.TryGetValue(mainCarryId, out selectedRoute))
            {
                var availableAppeared = heroesAppeared ?? new Dictionary<int, bool>();
                var availableRoutes = new List<AiBotRouteItem>();
                float totalWeight = 0f;

                foreach (var r in routes)
                {
                    var condHero = r.hero_condition;

                    // Condition 0 means no requirement; otherwise the named hero must have
                    // appeared since the reset.
                    if (condHero == 0 || (availableAppeared.ContainsKey(condHero) && availableAppeared[condHero]))
                    {
                        availableRoutes.Add(r);
                        totalWeight += r.weight;
                    }
                }

                if (availableRoutes.Count == 0) {
                    foreach (var bd in bdListIn) {
                        if (bd.bd_hero == mainCarryId) result.Add(bd);
                    }
                    ShuffleList(result);
                    return result;
                }

                // Weighted pick. Example: eligible weights 3 and 1 give a total of 4, so a roll up
                // to 3 picks the first route and a higher roll picks the second. The last route is
                // the default in case rounding leaves the roll above every running sum.
                float randVal = RandomFloat() * totalWeight;
                float accumulated = 0f;

                selectedRoute = availableRoutes.Last();
                foreach (var item in availableRoutes)
                {
                    accumulated += item.weight;
                    if (randVal <= accumulated)
                    {
                        selectedRoute = item;
                        break;
                    }
                }

                // Caching means the weighted draw happens once per carry per session.
                selectedRoutes[mainCarryId] = selectedRoute;
            }

            var bdMap = new Dictionary<int, BDItem>();
            foreach (var bd in bdListIn) {
                 // Duplicate bd ids, such as padded copies, keep the last item, so each route
                 // entry adds at most one item.
                 if (bd != null && bd.bd_id > 0) bdMap[bd.bd_id] = bd;
            }

            if (selectedRoute?.route != null)
            {
                foreach (int routeBdId in selectedRoute.route)
                {
                    if (bdMap.TryGetValue(routeBdId, out var foundBd))
                        result.Add(foundBd);
                }
            }

            return result;
        }

        /// <summary>
        /// Runs only right after a buy_bd. The first two counted picks take the first item of the
        /// main carry, final-skill or other group, in that order. Later picks choose a
        /// non-main-carry bd with probability nonMainCBdProb, or always when no main carry bd
        /// exists. They split 50/50 between the two non-main groups when both exist and take a
        /// random item.
        /// </summary>
        private BDItem ChooseBdWithPurchasePriority(List<BDItem> mainCBds, List<BDItem> finalSkillBds, List<BDItem> otherBds)
        {
            if (lastCommond != AIDecision.ActCommand.buy_bd) return null;

            int mainCCount = mainCBds != null ? mainCBds.Count : 0;
            int finalSkillCount = finalSkillBds != null ? finalSkillBds.Count : 0;
            int otherCount = otherBds != null ? otherBds.Count : 0;

            if (mainCCount == 0 && finalSkillCount == 0 && otherCount == 0) return null;

            if (bdPurchaseCount + 1 <= 2)
            {
                if (mainCCount > 0) return mainCBds[0];
                if (finalSkillCount > 0) return finalSkillBds[0];
                if (otherCount > 0) return otherBds[0];
                return null;
            }

            bool canPurchaseNonMainC = (finalSkillCount > 0) || (otherCount > 0);
            bool shouldPurchaseNonMainC = false;

            if (canPurchaseNonMainC)
            {
                if (mainCCount == 0) shouldPurchaseNonMainC = true;
                else shouldPurchaseNonMainC = (RandomFloat() < nonMainCBdProb);
            }

            if (shouldPurchaseNonMainC)
            {
                var candidateGroups = new List<List<BDItem>>();
                if (finalSkillCount > 0) candidateGroups.Add(finalSkillBds);
                if (otherCount > 0) candidateGroups.Add(otherBds);

                if (candidateGroups.Count > 0)
                {
                    List<BDItem> selectedGroup;
                    if (candidateGroups.Count == 2)
                    {
                        selectedGroup = (RandomFloat() < 0.5f) ? candidateGroups[0] : candidateGroups[1];
                    }
                    else
                    {
                        selectedGroup = candidateGroups[0];
                    }

                    if (selectedGroup != null && selectedGroup.Count > 0)
                    {
                        int randomIndex = UnityEngine.Random.Range(0, selectedGroup.Count);
                        return selectedGroup[randomIndex];
                    }
                }
            }

            // When no non-main pick was made, the main carry's first bd wins; final-skill and
            // other groups then give a random item.
            if (mainCCount > 0)
            {
                return mainCBds[0];
            }

            if (finalSkillCount > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, finalSkillCount);
                return finalSkillBds[randomIndex];
            }

            if (otherCount > 0)
            {
                int randomIndex = UnityEngine.Random.Range(0, otherCount);
                return otherBds[randomIndex];
            }

            return null;
        }

        /// <summary>
        /// Counts a pick only while lastCommond is buy_bd. From the third pick on, a main carry
        /// pick raises the non-main chance by 0.3 up to 1.0 and any other pick drops it to 0.1.
        /// Example: 0.3 goes to 0.6, then 0.9, then 1.0.
        /// </summary>
        private void RecordBdPurchase(bool boughtMainC)
        {
            if (lastCommond != AIDecision.ActCommand.buy_bd) return;

            bdPurchaseCount++;

            if (bdPurchaseCount >= 3)
            {
                if (boughtMainC)
                {
                    nonMainCBdProb = Math.Min(1.0f, nonMainCBdProb + 0.3f);
                }
                else
                {
                    nonMainCBdProb = 0.1f;
                }
            }
        }

        private void RecordBdPurchaseFromId(int bdId, IList<BDItem> bdListIn)
        {
            BDItem chosenBd = null;
            if (bdListIn != null)
            {
                // The first offer with the chosen id decides the hero; an id not in the list
                // counts as a non-main pick.
                foreach (var bd in bdListIn)
                {
                    if (bd != null && bd.bd_id == bdId)
                    {
                        chosenBd = bd;
                        break;
                    }
                }
            }

            bool boughtMainC = false;
            if (chosenBd != null && currentMainCarryId.HasValue)
            {
                boughtMainC = (chosenBd.bd_hero == currentMainCarryId.Value);
            }

            RecordBdPurchase(boughtMainC);
        }

        /// <summary>
        /// Records a purchase only for a real choice with a non-zero bd id; no_action and empty
        /// choices leave the counters unchanged.
        /// </summary>
        private AIDecision FinalizeBdResult(AIDecision result, IList<BDItem> bdListIn)
        {
            if (result.act_command == AIDecision.ActCommand.no_action)
            {
                return result;
            }

            int chosenBdId = result.bd_id;
            if (chosenBdId == 0)
            {
                return result; 
            }

            RecordBdPurchaseFromId(chosenBdId, bdListIn);
            
            return result;
        }

        private float RandomFloat()
        {
            // Unity's Random.value, in the range 0 to 1 inclusive.
            return UnityEngine.Random.value;
        }

        /// <summary>
        /// Feeds the snapshot's owned bd ids to the predictor, asks for 10 extensions and returns
        /// the first prediction that is on offer, in prediction order. With no owned bds or no
        /// offered prediction it returns no_action.
        /// </summary>
        private AIDecision ChooseBdWithApriori(IList<BDItem> bdListIn)
        {
            List<int> bdIds = bdListIn
                .Where(bd => bd.bd_id > 0)
                .Select(bd => bd.bd_id)
                .ToList();

            // With no positive id on offer it returns the first offer's id as is.
            if (bdIds.Count == 0) return new AIDecision { act_command = AIDecision.ActCommand.choose_bd, bd_id = bdListIn[0].bd_id };

            List<int> currentBds = stateBeforeBd.bd_list;

            if (currentBds != null && currentBds.Count > 0)
            {
                var predictions = aprioriPredictor.PredictBdExtensions(currentBds, 10);
                if (predictions != null && predictions.Count > 0)
                {
                    foreach (var prediction in predictions)
                    {
                        int optionBd = prediction.bd_option;
                        if (bdIds.Contains(optionBd))
                        {
                            foreach (var bd in bdListIn)
                            {
                                if (bd.bd_id == optionBd)
                                {
                                    return new AIDecision { act_command = AIDecision.ActCommand.choose_bd, bd_id = optionBd };
                                }
                            }
                        }
                    }
                }
            }

            return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "没有可选择的bd" };
        }

        /// <summary>
        /// Asks PredictSkillSelection for the single best offered bd id by selection rate; if no
        /// positive id is offered it falls back to the hero count ranking.
        /// </summary>
        private AIDecision ChooseBdWithSkillModel(IList<BDItem> bdListIn)
        {
            IEnumerable<int> availableBdIds = bdListIn
                .Where(bd => bd.bd_id > 0)
                .Select(bd => bd.bd_id);

            if (availableBdIds.Count() == 0)
            {
                return ChooseBdTraditional(bdListIn);
            }

            var topSkills = PredictSkillSelection(availableBdIds, 1);

            if (topSkills != null && topSkills.Length > 0)
            {
                int recommendedSkillId = topSkills[0].skill_id;
                foreach (var bd in bdListIn)
                {
                    if (bd.bd_id == recommendedSkillId)
                    {
                        return new AIDecision { act_command = AIDecision.ActCommand.choose_bd, bd_id = recommendedSkillId };
                    }
                }
            }

            return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "确实没有可选择的bd" };
        }

        /// <summary>
        /// Picks the offer whose hero has the largest heroNum count, keeping the earliest offer on
        /// ties. The list must be non-empty because the first item is read unconditionally.
        /// </summary>
        private AIDecision ChooseBdTraditional(IList<BDItem> bdListIn)
        {
            BDItem bestBd = bdListIn[0];
            int maxCount = heroNum.TryGetValue(bestBd.bd_hero, out int count) ? count : 0;

            for (int i = 1; i < bdListIn.Count; ++i)
            {
                BDItem currentBd = bdListIn[i];
                int currentCount = heroNum.TryGetValue(currentBd.bd_hero, out int cnt) ? cnt : 0;

                if (currentCount > maxCount)
                {
                    maxCount = currentCount;
                    bestBd = currentBd;
                }
            }

            return new AIDecision { act_command = AIDecision.ActCommand.choose_bd, bd_id = bestBd.bd_id };
        }

        /// <summary>
        /// Walks the active skills in list order and casts the first available one whose monster
        /// condition holds. Skills 1001, 3001, 3006, 4001 and 4002 are cast as type 5 with position
        /// 0. Skills 20001 and 20002 are cast as type 4 and then locked until a cost changes.
        /// </summary>
        public AIDecision CheckAvailableSkills(HeroGameState data)
        {
            if (data == null) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无技能可释放" };
            var activeSkillList = data.active_skill;
            int currentHeroCost = data.hero_cost;
            int currentBdCost = data.bd_cost;
            var heroStateDataList = data.hero_data;
            int mainCId = data.main_c_id;

            if (type4SkillLocked)
            {
                // The lock is cleared before the threshold is chosen, so a cost change makes the
                // type 4 skill available again in the same call.
                if (currentHeroCost != lastHeroCost || currentBdCost != lastBdCost) type4SkillLocked = false;
            }

            // Until a type 4 cast has saved a non-zero hero cost, the threshold is 5 monsters;
            // after that it is 30.
            int type4SkillCostThreshold = (lastHeroCost == 0) ? 5 : 30;

            if (activeSkillList == null || activeSkillList.Count == 0)
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无技能可释放" };

            foreach (var skill in activeSkillList)
            {
                if (!skill.skill_available) continue;
                int skillId = skill.skill_id;

                if (skillId == 1001)
                {
                    int t1 = data.grid_3_monsters;
                    int t2 = data.grid_4_monsters;
                    // Needs more than 4 monsters across grids 3 and 4; 4 or fewer skips to the
                    // next skill.
                    if (t1 + t2 <= 4) continue;
                    return new AIDecision { act_command = AIDecision.ActCommand.active_skill, skill_type = 5, skill_id = 1001, skill_pos = 0 };
                }
                if (skillId == 3001)
                {
                    int t1 = data.grid_5_monsters;
                    int t2 = data.grid_6_monsters;
                    if (t1 + t2 <= 9) continue;
                    return new AIDecision { act_command = AIDecision.ActCommand.active_skill, skill_type = 5, skill_id = 3001, skill_pos = 0 };
                }
                if (skillId == 3006)
                {
                    // The carry's star sum uses raw stars here, unlike CollectCarryStats. The
                    // skill needs a sum above 2 and more than 15 monsters in total.
                    int centerId = GetCenterStrength(heroStateDataList, mainCId).Item1;
                    int starSum = 0;
                    if (heroStateDataList != null)
                    {
                        foreach (HeroGameState.HeroStateData hero in heroStateDataList)
                        {
                            if (hero.hero_id == centerId) starSum += hero.hero_star;
                        }
                    }
                    if (starSum <= 2 || data.total_monsters <= 15) continue;
                    return new AIDecision { act_command = AIDecision.ActCommand.active_skill, skill_type = 5, skill_id = 3006, skill_pos = 0 };
                }
                if (skillId == 4001)
                {
                    if (data.total_monsters <= 18) continue;
                    return new AIDecision { act_command = AIDecision.ActCommand.active_skill, skill_type = 5, skill_id = 4001, skill_pos = 0 };
                }
                if (skillId == 4002)
                {
                    int t1 = data.grid_1_monsters;
                    int t2 = data.grid_2_monsters;
                    int t3 = data.grid_3_monsters;
                    int t4 = data.grid_4_monsters;
                    // Needs more than 30 monsters across grids 1 to 4.
                    if (t1 + t2 + t3 + t4 <= 30) continue;
                    return new AIDecision { act_command = AIDecision.ActCommand.active_skill, skill_type = 5, skill_id = 4002, skill_pos = 0 };
                }
                if (skillId == 20001 || skillId == 20002)
                {
                    // A locked or below-threshold type 4 skill doesn't end the loop, so later
                    // skills in the list are still checked.
                    if (!type4SkillLocked && data.total_monsters > type4SkillCostThreshold)
                    {
                        type4SkillLocked = true;
                        lastHeroCost = currentHeroCost;
                        lastBdCost = currentBdCost;
                        return new AIDecision { act_command = AIDecision.ActCommand.active_skill, skill_type = 4, skill_id = skillId, skill_pos = 0 };
                    }
                }
            }

            return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无技能可释放" };
        }

        /// <summary>
        /// Uses the first available type 6 skill on a non-carry hero. By default the target is the
        /// first 3-star hero. With limitStep 2, a 2-star hero replaces it when enough 2-stars
        /// exist: 1 for a warrior carry, 2 otherwise. With limitStep 3 or more and no 3-star hero,
        /// a full board targets the highest-star hero.
        /// </summary>
        public AIDecision CheckTransformSkill(HeroGameState data)
        {
            if (data == null) return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无技能可释放" };

            var activeSkillList = data.active_skill;
            var heroStateDataList = data.hero_data;
            int mainCId = data.main_c_id;
            int gridCapacity = data.grid;
            int usedGrid = data.use_grid;

            if (activeSkillList == null || activeSkillList.Count == 0)
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无技能可释放" };

            HeroGameState.ActiveSkillData? candidateSkill = null;
            foreach (var skill in activeSkillList)
            {
                if (skill.skill_type == 6 && skill.skill_available)
                {
                     candidateSkill = skill;
                     break;
                }
            }

            if (!candidateSkill.HasValue)
                return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无变身技能可用" };

            int skillId = candidateSkill.Value.skill_id;
            int limitStep = 0;
            if (candidateSkill.Value.skill_args != null)
            {
                // limitStep stays 0 when the skill has no args or no such key, and then only the
                // default 3-star target applies.
                candidateSkill.Value.skill_args.TryGetValue("limitStep", out limitStep);
            }

            int currentCenter = GetCenterStrength(heroStateDataList, mainCId).Item1;
            int windowStrength = GetCenterStrength(heroStateDataList, mainCId).Item4;

            List<HeroGameState.HeroStateData> heroesInCenter = new List<HeroGameState.HeroStateData>();
            List<HeroGameState.HeroStateData> heroesNotInCenter = new List<HeroGameState.HeroStateData>();

            if (heroStateDataList != null)
            {
                foreach (var hero in heroStateDataList)
                {
                    // When no carry is found the center id is -1, so every hero counts as a
                    // candidate.
                    if (hero.hero_id == currentCenter) heroesInCenter.Add(hero);
                    else heroesNotInCenter.Add(hero);
                }
            }

            int? targetGrid = null;

            if (heroesNotInCenter.Count > 0)
            {
                foreach (var hero in heroesNotInCenter)
                {
                    if (hero.hero_star == 3) { targetGrid = hero.hero_position; break; }
                }
            }

            if (limitStep == 2)
            {
                List<HeroGameState.HeroStateData> triedHeroes = new List<HeroGameState.HeroStateData>();
                foreach (var hero in heroesNotInCenter)
                {
                    if (hero.hero_star == 2) triedHeroes.Add(hero);
                }

                // Example: a warrior carry with one 2-star non-carry hero targets it, while a
                // non-warrior carry needs two; with fewer, the default 3-star target, if any,
                // stays.
                if (triedHeroes.Count >= (windowStrength == 1 ? 1 : 2))
                {
                    targetGrid = triedHeroes[0].hero_position;
                }
            }
            else if (limitStep >= 3)
            {
                List<HeroGameState.HeroStateData> hero3Star = new List<HeroGameState.HeroStateData>();
                foreach (var hero in heroesNotInCenter)
                {
                    if (hero.hero_star == 3) hero3Star.Add(hero);
                }

                if (hero3Star.Count > 0) targetGrid = hero3Star[0].hero_position;
                else if (usedGrid == gridCapacity && heroesNotInCenter.Count > 0)
                {
                    var bestHero = heroesNotInCenter[0];
                    for (int i = 1; i < heroesNotInCenter.Count; ++i)
                    {
                        var h = heroesNotInCenter[i];
                        // Strictly greater, so the first hero of the highest star wins ties.
                        if (h.hero_star > bestHero.hero_star) bestHero = h;
                    }
                    targetGrid = bestHero.hero_position;
                }
            }

            // A target at grid 0 or less is treated as no target.
            if (targetGrid.HasValue && targetGrid.Value > 0)
            {
                return new AIDecision { act_command = AIDecision.ActCommand.active_skill, skill_type = 6, skill_id = skillId, skill_pos = targetGrid.Value };
            }

            return new AIDecision { act_command = AIDecision.ActCommand.no_action, error = "无变身目标" };
        }

        /// <summary>
        /// Scores each offered id from the skill model; unknown ids get a rate of 0.001 and rank
        /// 9999. The sort by descending rate keeps input order on ties, and the returned span
        /// covers the first topK entries. availableSkills is enumerated twice, once to size the
        /// array and once to fill it.
        /// </summary>
        public Span<SkillSelection> PredictSkillSelection(IEnumerable<int> availableSkills, int topK = 5)
        {
            if (skillModel == null || skillModel.Count == 0) return null;

            SkillSelection[] skillScores = new SkillSelection[availableSkills.Count()];
            int index = 0;

            foreach (int skillId in availableSkills)
            {
                if (skillModel.TryGetValue(skillId, out var modelStat))
                {
                    skillScores[index++] = new SkillSelection
                    {
                        skill_id = skillId,
                        selection_rate = modelStat.selection_rate,
                        rank = modelStat.rank,
                        selected_count = modelStat.selected_count,
                        available_count = modelStat.available_count
                    };
                }
                else
                {
                    skillScores[index++] = new SkillSelection { skill_id = skillId, selection_rate = 0.001f, rank = 9999, selected_count = 0, available_count = 0 };
                }
            }

            skillScores = skillScores.OrderByDescending(s => s.selection_rate).ToArray();

            int count = skillScores.Length < topK ? skillScores.Length : topK;
            return new Span<SkillSelection>(skillScores, 0, count);
        }
        #endregion

        /// <summary>
        /// Sets to 0 the count key and star keys 1 to 3 of every hero with config info, plus each
        /// fixed scalar feature. Keys not listed here, such as bd count keys, keep whatever value
        /// they already hold.
        /// </summary>
        public static void ZerolizedDict(Dictionary<string, float> zeroDict)
        {
            foreach (var id in HeroConfigSet.HERO_IDS)
            {
                if (HeroConfigSet.TryGetHeroInfo(id, out var info))
                {
                    zeroDict[info.COUNT_KEY] = 0;
                    zeroDict[info.STAR_KEY_1] = 0;
                    zeroDict[info.STAR_KEY_2] = 0;
                    zeroDict[info.STAR_KEY_3] = 0;
                }
            }

            zeroDict["gold_efficiency_ratio"] = 0;
            zeroDict["available_summon_grids"] = 0;
            zeroDict["grid_usage_ratio"] = 0;
            zeroDict["power_ratio"] = 0;
            zeroDict["gold"] = 0;
            zeroDict["hero_cost"] = 0;
            zeroDict["bd_cost"] = 0;
            zeroDict["power"] = 0;
            zeroDict["target_power"] = 0;
            zeroDict["hp"] = 0;
            zeroDict["max_hp"] = 0;
            zeroDict["shield"] = 0;
            zeroDict["defend"] = 0;
            zeroDict["lasting_time"] = 0;
            zeroDict["max_grid"] = 0;
            zeroDict["remaining_expandable_grids"] = 0;
            zeroDict["target"] = 0;
            zeroDict["win_loss_tags"] = 0;
            zeroDict["session_id"] = 0;
            zeroDict["mergeable_bid"] = 0;
            zeroDict["mergeable_hero_star"] = 0;
        }
    }
}
#pragma warning restore CS8632
