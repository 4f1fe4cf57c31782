/*
 * Tracks, for each of the two battle groups, how many live heroes of each base id are on the board
 * and at which steps, and builds one strategy entity per career from the group's echo attributes.
 * After OnInitialize resolves its collaborators, Initialize must run before InitData, because it
 * subscribes to the change_hero_step and remove_hero events and creates the group dictionaries
 * that InitData fills. From then on the two event handlers update each BattleLiveHeroElement's
 * counters, keep per-step queues of hero ids when the battle mode needs arena reporting, mark the
 * group dirty and re-raise a hero-change event. InitCareerStrategyData scales attribute values
 * with the rates that Initialize loads into dicStrategyFixRate, and FixStrategyAttr exposes the
 * same scaling to callers. ResetData unsubscribes and empties the per-group state between scenes.
 */
using System.Collections.Generic;
using Game.Logic;
using Game.BussinessData;
using Newtonsoft.Json.Linq;
using DG.Tweening;

namespace Game.Bussiness
{
	/// <summary>
	/// Per-base-id running totals for one group: heroCount is the number of live non-virtual heroes
	/// with that base id, starCount is the sum of their steps, and dicStarHeroNum is how many of
	/// them sit at each step. The controller's event handlers keep these current.
	/// </summary>
	public class BattleLiveHeroElement
    {
        public int baseId;
        public int heroId;
        public int heroCount;
        public int starCount;

        public int maxConnectNum;//最大连续数量 只用于统计数据，不用于战斗逻辑计算
        /// <summary>
        /// Counters indexed by step value. A move lowers the old slot and raises the new one, so
        /// the slots always sum to heroCount.
        /// </summary>
        public OneBasedList<int> dicStarHeroNum;
    }

    public class BattleLiveHeroDataCtrl : Controller
    {
        /// <summary>
        /// Outer key is the group index (1 or 2) and inner key is the hero base id. Both groups are
        /// created in Initialize and ResetData, and InitData fills the inner maps.
        /// </summary>
        private Dictionary<int, Dictionary<int, BattleLiveHeroElement>> dicGroupIndexHeroData;
        /// <summary>
        /// Filled only when isNeedReportArenaData is set. InitData creates an empty step map per
        /// base id, and the handlers create the step queues the first time they are used.
        /// </summary>
        private Dictionary<int, Dictionary<int, Dictionary<int, PrimitiveFifoMap<int, int>>>> dicStepHeroList = new Dictionary<int, Dictionary<int, Dictionary<int, PrimitiveFifoMap<int, int>>>>();//offset:1, key:[groupIndex][baseId][step] = linkList(默认排序，但可以设置排序方式)
        /// <summary>
        /// Both handlers set this to true, and callers clear it through SetIsHeroStepListDirty. A
        /// group with no entry reads as not dirty.
        /// </summary>
        private Dictionary<int, bool> dicGroupIndexHeroDirty = new Dictionary<int, bool>();
        /// <summary>
        /// The listener registrations are kept so ResetData can remove exactly these two
        /// subscriptions.
        /// </summary>
        private BattleEventParam eventIter1;
        private BattleEventParam eventIter2;
        //临时数据
        private Dictionary<int, int> dicStrategyAttrRate = new Dictionary<int, int>();//属性在对应的攻略中的比率
        /// <summary>
        /// Chosen in InitData from the battle mode alone (arena, mine or cross PvP, or a single
        /// mission with debug AI), so both groups share it. When it is false the step queues are
        /// never touched.
        /// </summary>
        private bool isNeedReportArenaData;
        /// <summary>
        /// Per group, the career strategy entities in creation order. dicCareerStrategy holds the
        /// same entities keyed by groupIndex * 1000 + career.
        /// </summary>
        private Dictionary<int, List<BattleCareerStrategyEntity>> dicGroupIndexCareerStrategy;
        private Dictionary<int, BattleCareerStrategyEntity> dicCareerStrategy;
        /// <summary>
        /// Echo attribute ids that apply to one career only: InitCareerStrategyData adds such an
        /// attribute only to the strategy entity whose career matches.
        /// </summary>
        private Dictionary<int, HeroEnum.Career> checkCareer = new Dictionary<int, HeroEnum.Career>()
        {
            {4122, HeroEnum.Career.warrior },
            {4123, HeroEnum.Career.mage },
            {4124, HeroEnum.Career.archer },
            {4125, HeroEnum.Career.warlock },
            {4008, HeroEnum.Career.archer },
            {4009, HeroEnum.Career.warrior },
            {4010, HeroEnum.Career.summon },
            {4011, HeroEnum.Career.controller },
            {4012, HeroEnum.Career.support },
            {4014, HeroEnum.Career.mage },
            {4015, HeroEnum.Career.warlock },
            {4096, HeroEnum.Career.warrior },
            {4097, HeroEnum.Career.mage },
            {4098, HeroEnum.Career.summon },
            {4100, HeroEnum.Career.archer },
            {4102, HeroEnum.Career.warlock },
            {4083, HeroEnum.Career.summon },
        };
        /// <summary>
        /// These collaborators are resolved in OnLuaReload, and the methods below assume
        /// OnInitialize has already run.
        /// </summary>
        private BattleReportCtrl battleReportCtrl;
        private BattleEntityProxy battleEntityProxy;
        private BattleEventCtrl battleEventCtrl;
        private BattleProxy battleProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleChessProxy battleChessProxy;
        private BattleAttrChangeCtrl battleAttrChangeCtrl;
        /// <summary>
        /// Maps echo attribute ids to the entity attribute they add to. Several ids share one
        /// target name, so their values sum on the same field.
        /// </summary>
        private Dictionary<int, string> dicAttrIdToName = new Dictionary<int, string>()
        {
            {BattleDefine.AttrID.ADD_CRIT , "add_crit"},
            {BattleDefine.AttrID.ADD_CRIT_DMG ,"add_crit_dmg"},
            {BattleDefine.AttrID.DMG_INCREASE_LUA , BattleDefine.Attr.dmg_increase},
            {BattleDefine.AttrID.BATTLE_TYPE_DMG_INCREASE,BattleDefine.Attr.battle_type_dmg_increase },
            {1028,BattleDefine.Attr.battle_type_dmg_increase },
            {1082,BattleDefine.Attr.battle_type_dmg_increase },
            {BattleDefine.AttrID.BOSS_DMG_INCREASE,BattleDefine.Attr.boss_dmg_increase },
            {BattleDefine.AttrID.ATK_FULL_HP_CRIT,BattleDefine.Attr.atk_full_hp_crit },
       };
        /// <summary>
        /// Echo attribute ids that are applied as a buff instead of a stat; the buff receives the
        /// scaled value under "addNum".
        /// </summary>
        private Dictionary<int, int> attrIdToBuffId = new Dictionary<int, int>()
        {
            {BattleDefine.AttrID.BATTLE_BAIT_PASS_ATK,  1000},
        };
        private BattleFrameActionCtrl battleFrameActionCtrl;
        /// <summary>
        /// Maps an attribute id to its rate from the defense attribute rate table. Built in
        /// Initialize and used for scaling by InitCareerStrategyData and FixStrategyAttr.
        /// </summary>
        public Dictionary<int, int> dicStrategyFixRate;

        public BattleLiveHeroDataCtrl(Facade facade) : base(facade)
        {

        }

        /// <summary>
        /// battleEntityProxy and battleEventCtrl are fetched again on every call, while the other
        /// references keep the instance resolved first.
        /// </summary>
        public override void OnLuaReload()//中途加载脚本
        {
            battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();
            if (battleReportCtrl == null)
            {
                battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            }
            if (battleProxy == null)
            {
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
            if (battlePvpProxy == null)
            {
                battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
            if (battleChessProxy == null)
            {
                battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            }
            if (battleAttrChangeCtrl == null)
            {
                battleAttrChangeCtrl = Facade.GetCtrl<BattleAttrChangeCtrl>();
            }
            if (battleFrameActionCtrl == null)
            {
                battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            }
        }

        /// <summary>
        /// Only resolves collaborators; the event subscriptions and group containers are created
        /// later by Initialize.
        /// </summary>
        public override void OnInitialize()//唯一初始化
        {
            OnLuaReload();
        }

        /// <summary>
        /// Must run before InitData and InitCareerStrategyData, because both index the group
        /// containers and dicStrategyFixRate created here. After ResetData it has to run again to
        /// resubscribe.
        /// </summary>
        public void Initialize()
        {
            eventIter1 = new BattleEventParam();
            eventIter1.callParam = OnChangeHeroStep;
            battleEventCtrl.AddListener(BattleDefine.Event.change_hero_step, eventIter1);

            eventIter2 = new BattleEventParam();
            eventIter2.callParam = OnRemoveHero;
            battleEventCtrl.AddListener(BattleDefine.Event.remove_hero, eventIter2);

            this.dicGroupIndexHeroData = new Dictionary<int, Dictionary<int, BattleLiveHeroElement>>()
            {
                {1, new Dictionary<int, BattleLiveHeroElement>()},//offset:1
                {2, new Dictionary<int, BattleLiveHeroElement>()},
            };

            this.dicGroupIndexCareerStrategy = new Dictionary<int, List<BattleCareerStrategyEntity>>()
            {
                {1, new List<BattleCareerStrategyEntity>()},//offset:1
                {2, new List<BattleCareerStrategyEntity>()},
            };
            this.dicCareerStrategy = new Dictionary<int, BattleCareerStrategyEntity>();
            // Rows that share an id overwrite one another, so the last row read wins.
            foreach (var item in DT.DefenseData.data_get_defense_attr_rate)
            {
                DefenseAttrRateInfo table = item.Value;
                dicStrategyAttrRate[table.id] = table.rate;
            }
            // Every lookup below uses the dictionary indexer, so a table missing any of these row
            // ids throws KeyNotFoundException here.
            dicStrategyFixRate = new Dictionary<int, int>()//不转换比例的值加100%比率
            {
                {BattleDefine.AttrID.ADD_CRIT ,dicStrategyAttrRate[10019]},
                {BattleDefine.AttrID.ADD_CRIT_DMG ,dicStrategyAttrRate[10020]},
                {BattleDefine.AttrID.DMG_INCREASE_LUA ,dicStrategyAttrRate[10002]},
                {BattleDefine.AttrID.BATTLE_TYPE_DMG_INCREASE,dicStrategyAttrRate[10003]},
                {BattleDefine.AttrID.BATTLE_BAIT_PASS_ATK,dicStrategyAttrRate[10000]},
                {BattleDefine.AttrID.BOSS_DMG_INCREASE,dicStrategyAttrRate[10001]},
                {BattleDefine.AttrID.ATK_FULL_HP_CRIT,dicStrategyAttrRate[10012]},
                {BattleDefine.AttrID.PVP_CROSS_HERO_DMG_DECREASE,dicStrategyAttrRate[10009]},
                {BattleDefine.AttrID.PVP_ARENA_HERO_DMG_DECREASE,dicStrategyAttrRate[10008]},
                {BattleDefine.AttrID.ARMOR,dicStrategyAttrRate[10004]},
                {BattleDefine.AttrID.MAGIC_ARMOR,dicStrategyAttrRate[10005]},
                {BattleDefine.AttrID.TENACITY,dicStrategyAttrRate[10006]},
                {BattleDefine.AttrID.HALO,dicStrategyAttrRate[10007]},
                {BattleDefine.AttrID.HP_RECOVER,dicStrategyAttrRate[10011]},//hp_recover - base_hp_recover

                {BattleDefine.AttrID.ATK_MICES_CLIP_HP, dicStrategyAttrRate[10013]},
                {BattleDefine.AttrID.BREAK_SMASH_OPP_MAX_HP, dicStrategyAttrRate[10014]},
                {BattleDefine.AttrID.BALDES_STAGE_COIN,dicStrategyAttrRate[10015] },
                {BattleDefine.AttrID.MAX_HP_COUNT_SHORTEN,dicStrategyAttrRate[10016] },
                {BattleDefine.AttrID.BALDES_STAGE_HP,dicStrategyAttrRate[10017] },


            };
        }

        /// <summary>
        /// Creates a zeroed element for each hero in the role's list for this group. A repeated
        /// base_id, or a second call, replaces the element and resets its counters. groupIndex must
        /// be 1 or 2, otherwise the lookup throws.
        /// </summary>
        public void InitData(ScArenaRoleInfo roleData, int groupIndex)
        {
            List<ScArenaHeroInfo> hero_list = roleData.hero_list;
            var heroDataList = dicGroupIndexHeroData[groupIndex];
            foreach (ScArenaHeroInfo item in hero_list)
            {
                int baseId = item.base_id;
                heroDataList[baseId] = CreateHeroData(item.id, baseId);
            }
            
            bool isOpenDebuggerAi = BattleDefine.isDebugOpenMissionAi && !BattleDefine.isHeroSkillPreview && battleProxy.IsSingleMission();
            // Reassigned on every call. It depends only on battleProxy, so the second group's call
            // yields the same value.
            isNeedReportArenaData = battleProxy.IsArenaPvp() || battleProxy.IsMinePvp() || isOpenDebuggerAi || battleProxy.IsCrossPvp();
            if (isNeedReportArenaData)
            {
                // Replaces any earlier step maps for this group with one empty map per base id.
                this.dicStepHeroList[groupIndex] = new Dictionary<int, Dictionary<int, PrimitiveFifoMap<int, int>>>();//k:baseId v:step
                foreach (ScArenaHeroInfo item in hero_list)
                {
                    this.dicStepHeroList[groupIndex][item.base_id] = new Dictionary<int, PrimitiveFifoMap<int, int>>();
                }
            }
        }

        /// <summary>
        /// Builds seven strategy entities for the group, one for each career value from 1 to 7.
        /// Each starts from the role's strategy attributes and then accumulates the group's echo
        /// attributes. Repeated calls append another seven entities to the group list and overwrite
        /// the keyed entries.
        /// </summary>
        public void InitCareerStrategyData(ScArenaRoleInfo roleData, int groupIndex)
        {
            battleChessProxy.GetRoleStrategyEntity(groupIndex);
            for (int i = 1; i <= 7; i++)
            {
                BattleCareerStrategyEntity entity = battleFrameActionCtrl.CreateCareerStrategy(groupIndex, (HeroEnum.Career)i);
                EntityAttrDataInfo attr = entity.entityData.attr;
                battleProxy.SetRoleStrategyAttr(attr, groupIndex);
                // Clears the attack and crit fields so they start at zero on this strategy entity
                // before the echo attributes are added below.
                attr["base_phy_atk"] = 0;
                attr[BattleDefine.Attr.phy_atk] = 0;
                attr[BattleDefine.Attr.crit] = 0;
                attr["base_crit"] = 0;
                attr["add_crit"] = 0;
                attr[BattleDefine.Attr.crit_dmg] = 0;
                attr["base_crit_dmg"] = 0;
                attr["add_crit_dmg"] = 0;
                foreach (ScBaseAttr echoAttr in battlePvpProxy.dicGroupIndexEchoAttrList[groupIndex])
                {
                    int name = echoAttr.name;
                    // fixValue starts as the value returned by GetAttrValue and is scaled further
                    // down if the id has a rate.
                    int fixValue = battleAttrChangeCtrl.GetAttrValue(name, echoAttr.val);
                    bool isCheck = true;
                    // Attributes listed in checkCareer apply only to their mapped career; the
                    // remaining checks gate mode-specific attributes by battle type.
                    if (checkCareer.TryGetValue(name, out HeroEnum.Career onlyCareer))
                    {
                        isCheck = onlyCareer == (HeroEnum.Career)i;
                    }
                    else if (name == BattleDefine.AttrID.BATTLE_TYPE_DMG_INCREASE || name == 4103)
                    {
                        isCheck = battleProxy.IsPvp();
                    }
                    else if (name == 1027 || name == 4104)
                    {
                        isCheck = battleProxy.IsSingleMission();
                    }
                    else if (name == 1028 || name == BattleDefine.AttrID.BOSS_DMG_INCREASE || name == 4140)
                    {
                        isCheck = battleProxy.IsSingleGuildChallenge();
                    }
                    else if (name == 1082)
                    {
                        isCheck = battleProxy.IsCrossPvp();
                    }
                    // Scaling happens whether or not isCheck passed. A zero value skips the call
                    // and stays zero.
                    if (dicStrategyFixRate.TryGetValue(name, out int value))
                    {
                        if (fixValue != 0)
                        {
                            fixValue = BattleHelper.CalPerMilValue(fixValue, value);
                        }
                    }
                    // An id that passes the checks and is mapped to a name is added on top of the
                    // current value, so repeats of one id accumulate.
                    if (isCheck && dicAttrIdToName.TryGetValue(name, out string attrName))
                    {
                        entity.SetAttr(attrName, entity.GetAttr(attrName) + fixValue);
                    }
                    // The buff path does not consult isCheck, so a mapped id creates its buff on
                    // each of the seven entities.
                    if (attrIdToBuffId.TryGetValue(name, out int buffId))
                    {
                        Dictionary<string, object> args = new Dictionary<string, object>
                        {
                            {"addNum", fixValue },
                        };
                        BuffBase.Create(buffId, entity, args);
                    }
                }
                dicGroupIndexCareerStrategy[groupIndex].Add(entity);
                // Key example: group 2 with career 3 gives 2003, and GetGroupIndexCareerStrategy
                // rebuilds the same key.
                dicCareerStrategy[groupIndex * 1000 + i] = entity;
            }
        }

        /// <summary>
        /// Removes both listeners and nulls them, so a repeated call skips removal. It then
        /// recreates the empty group containers and clears the step maps.
        /// </summary>
        public override void ResetData()//切换场景时清掉旧数据
        {
            if (eventIter1 != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.change_hero_step, eventIter1);
                eventIter1 = null;
            }
            if (eventIter2 != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.remove_hero, eventIter2);
                eventIter2 = null;
            }
            this.dicGroupIndexHeroData = new Dictionary<int, Dictionary<int, BattleLiveHeroElement>>()
            {
                {1, new Dictionary<int, BattleLiveHeroElement>()},//offset:1
                {2, new Dictionary<int, BattleLiveHeroElement>()},
            };
            this.dicGroupIndexCareerStrategy = new Dictionary<int, List<BattleCareerStrategyEntity>>()
            {
                {1, new List<BattleCareerStrategyEntity>()},//offset:1
                {2, new List<BattleCareerStrategyEntity>()},
            };
            this.dicStepHeroList.Clear();
        }

        //step变化时，修改该英雄的count结构
        private long OnChangeHeroStep(BattleEventCallParam _param, int eventType)
        {
            // Handles both a newly placed hero (isPlace) and a step change of an existing hero.
            var param = (BattleEventChangeHeroStepCallParam)_param;
            int heroUnionId = param.heroUnionId;
            int newStep = param.newStep;

            // A target step of zero or below is not counted here; removal is counted by
            // OnRemoveHero.
            if (newStep <= 0)
            {
                return 0;
            }
            BattleBaseEntity _entity = battleEntityProxy.GetEntity(heroUnionId);
            if (_entity.entityData.isVirtualHero)
            {
                return 0;
            }
            int groupIndex = param.groupIndex;
            // Throws if InitData did not register this base id for the group.
            BattleLiveHeroElement _heroData = this.dicGroupIndexHeroData[groupIndex][_entity.entityData.baseId];

            bool lastTime = param.isPlace;
            int toStep = newStep;
            int oldStep = param.oldStep;
            // Example: a hero placed at step 2 adds 2 to starCount, and a hero moving from step 3
            // to step 1 adds 1 - 3 = -2.
            int totalChange = lastTime ? toStep : toStep - oldStep;//新放的或往上移动的 - 往下移动的
            _heroData.starCount += totalChange;
            // The target step's counter rises in both cases. Only a move also lowers the old
            // step's counter, which keeps the per-step counts summed to heroCount.
            _heroData.dicStarHeroNum[toStep]++;
            var eventHero = BattleDefine.HeroChange.none;
            if (lastTime)
            {
                _heroData.heroCount++;
                eventHero = BattleDefine.HeroChange.create;
            }
            else
            {
                _heroData.dicStarHeroNum[oldStep]--;
                eventHero = BattleDefine.HeroChange.fall;
            }
            if (isNeedReportArenaData)
            {
                // Per-step queues keep hero ids in insertion order. A missing queue for either
                // step is created empty before use.
                Dictionary<int, PrimitiveFifoMap<int, int>> stepMap = this.dicStepHeroList[param.groupIndex][_entity.entityData.baseId];
                if (!stepMap.ContainsKey(param.newStep))
                {
                    stepMap[param.newStep] = new PrimitiveFifoMap<int, int>();
                }
                // The hero id serves as both key and value and is appended at the back of its new
                // step's queue.
                stepMap[param.newStep].PushBack(param.heroUnionId, param.heroUnionId);
                if (param.oldStep > 0)
                {
                    if (!stepMap.ContainsKey(param.oldStep))
                    {
                        stepMap[param.oldStep] = new PrimitiveFifoMap<int, int>();
                    }
                    stepMap[param.oldStep].Remove(param.heroUnionId);
                    PrintUtils.LogErrorFormat("remove PushBack {0} {1} {2}", _entity.entityData.baseId, param.oldStep, param.heroUnionId);
                }
            }
            // Consumers poll this flag, and it stays set until a caller clears it.
            SetIsHeroStepListDirty(param.groupIndex, true);//标记数据为脏数据
            // Re-raised with the entity's current grid and both steps. Listeners receive create
            // for a placement and fall for any other step change.
            battleEventCtrl.OnBattleHeroChange(_entity.entityData.id, _entity.curGrid, _entity.entityData.baseId, _entity.entityData.groupIndex, eventHero, param.oldStep, param.newStep);
            return 0;
        }

        private long OnRemoveHero(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventRemoveHeroCallParam)_param;
            int heroUnionId = param.id;
            // Reverses the hero's contribution using the step carried in the event, not the
            // entity's own state. A virtual hero is ignored.
            BattleHeroEntity _entity = (BattleHeroEntity)battleEntityProxy.GetEntity(heroUnionId);
            if (_entity.GetEntityData().isVirtualHero)
            {
                return 0;
            }
            int groupIndex = param.groupIndex;
            int heroId = param.baseId;
            int heroStep = param.step;
            BattleLiveHeroElement _heroData = this.dicGroupIndexHeroData[groupIndex][heroId];
            _heroData.heroCount--;
            // starCount loses the full step value, matching what placement and later moves added.
            // Example: placed at 1 (+1), moved from 1 to 3 (+2), removed at 3 (-3) brings it back
            // to 0.
            _heroData.starCount -= heroStep;
            _heroData.dicStarHeroNum[heroStep]--;
            if (isNeedReportArenaData)
            {
                Dictionary<int, PrimitiveFifoMap<int, int>> stepMap = this.dicStepHeroList[param.groupIndex][param.baseId];
                // Unlike OnChangeHeroStep, no queue is created here; a missing step bucket is
                // simply skipped.
                if (stepMap.ContainsKey(heroStep))
                {
                    stepMap[heroStep].Remove(param.id);
                }
            }
            SetIsHeroStepListDirty(param.groupIndex, true);//标记数据为脏数据
            // newStep is reported as 0 to signal removal.
            battleEventCtrl.OnBattleHeroChange(param.id, _entity.curGrid, param.baseId, param.groupIndex, BattleDefine.HeroChange.remove, heroStep, 0);
            return 0;
        }
        public BattleLiveHeroElement CreateHeroData(int heroId, int baseId)
        {
            // The counters start at zero, and maxConnectNum keeps its default of 0 until
            // SetMaxConnectNum writes it.
            BattleLiveHeroElement _entity = new BattleLiveHeroElement();
            _entity.baseId = baseId;
            _entity.heroId = heroId;
            _entity.heroCount = 0;
            _entity.starCount = 0;
            // Zeroed slots that the handlers index directly by step value.
            _entity.dicStarHeroNum = new OneBasedList<int>(new int[4]);//k:starCount v:heroCount
            return _entity;
        }

        /// <summary>
        /// Returns the live dictionary, so callers see later updates, and any change they make
        /// affects this controller.
        /// </summary>
        public Dictionary<int, Dictionary<int, BattleLiveHeroElement>> GetDicGroupIndexHeroData()
        {
            return dicGroupIndexHeroData;
        }
        public Dictionary<int, BattleLiveHeroElement> GetGroupIndexHeroData(int groupIndex)
        {
            return dicGroupIndexHeroData[groupIndex];
        }
        /// <summary>
        /// An unknown base id yields null, while a group index other than 1 or 2 throws.
        /// </summary>
        public BattleLiveHeroElement GetHeroData(int groupIndex, int baseId)
        {
            if (!dicGroupIndexHeroData[groupIndex].TryGetValue(baseId, out BattleLiveHeroElement heroData))
            {
                return null;
            }
            return heroData;
        }

        /// <summary>
        /// A missing hero is only logged; nothing is created for it.
        /// </summary>
        public void SetMaxConnectNum(int groupIndex, int baseId, int maxNum)
        {
            if (dicGroupIndexHeroData[groupIndex].TryGetValue(baseId, out BattleLiveHeroElement heroDate))
            {
                heroDate.maxConnectNum = maxNum;
            }
            else
            {
                PrintUtils.LogErrorFormat("SetMaxConnectNum[groupIndex:{0}][baseId:{1}]时为空，正常吗？", groupIndex, baseId);
            }
        }

        /// <summary>
        /// Returns 0 for an unknown base id.
        /// </summary>
        public int GetMaxConnectNum(int groupIndex, int baseId)
        {
            if (!dicGroupIndexHeroData[groupIndex].TryGetValue(baseId, out BattleLiveHeroElement heroDate))
            {
                return 0;
            }
            return heroDate.maxConnectNum;
        }

        /// <summary>
        /// Same test as GetIsHeroStepListDirty, applied to the local player's group taken from
        /// battlePvpProxy.
        /// </summary>
        public bool GetIsMyHeroStepListDirty()
        {
            bool bo;
            return dicGroupIndexHeroDirty.TryGetValue(battlePvpProxy.groupIndex, out bo) && bo;
        }
        /// <summary>
        /// The handlers pass true, and callers pass false once they have consumed the change.
        /// </summary>
        public void SetIsHeroStepListDirty(int groupIndex, bool flag)
        {
            this.dicGroupIndexHeroDirty[groupIndex] = flag;
        }
        /// <summary>
        /// Returns the live step maps of one group. The indexer throws when InitData built none for
        /// that group, as happens when reporting is off.
        /// </summary>
        public Dictionary<int, Dictionary<int, PrimitiveFifoMap<int, int>>> GetDicStepHeroListByGroupIndex(int groupIndex)//敌方获取way:有序
        {
            if (dicStepHeroList == null)
            {
                return null;
            }
            return dicStepHeroList[groupIndex];
        }
        public bool GetIsHeroStepListDirty(int groupIndex)
        {
            bool bo;
            return dicGroupIndexHeroDirty.TryGetValue(groupIndex, out bo) && bo;
        }

        /// <summary>
        /// Returns null for a group or career that InitCareerStrategyData has not built. The key is
        /// groupIndex * 1000 + career.
        /// </summary>
        public BattleCareerStrategyEntity GetGroupIndexCareerStrategy(int groupIndex, HeroEnum.Career career)
        {
           int careerStrategyKey = groupIndex * 1000 + (int)career;
           if(!dicCareerStrategy.TryGetValue(careerStrategyKey, out var entity))
           {
                return null;
           }
           return entity;
        }

        /// <summary>
        /// Returns the live list in creation order, careers 1 through 7 for each call. Throws for a
        /// group other than 1 or 2.
        /// </summary>
        public List<BattleCareerStrategyEntity> GetAllCareerStrategy(int groupIndex)
        {
            return dicGroupIndexCareerStrategy[groupIndex];
        }

        /// <summary>
        /// Scales the value by the table rate when the id is listed in dicStrategyFixRate, the same
        /// rule InitCareerStrategyData applies. Other ids and zero values come back unchanged.
        /// </summary>
        public int FixStrategyAttr(int attrId,int attrValue)
        {
            if (dicStrategyFixRate.TryGetValue(attrId, out int value))
            {
                if (attrValue != 0)
                {
                    attrValue = BattleHelper.CalPerMilValue(attrValue, value);
                }
            }
            return attrValue;
        }
    }
}
