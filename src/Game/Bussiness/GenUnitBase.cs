/*
 * Base gate generator shared by every mode-specific generator. CreateGenUnit picks the subclass
 * from the battle type and mode. UpdateLogic then first advances the units held in waitEnterUnits
 * and afterwards calls the subclass's OnUpdate. A waiting unit whose delay has run out goes
 * through InitUnit, which registers it and builds its skills, buffs and AI, and then through
 * AppendBuff, which may add a speed-up buff. Proxies and controllers are static, looked up through
 * Facade only while unset and shared by all instances.
 */
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class GenUnitBase : BaseClass
    {
        /// <summary>
        /// Gate config and progress (counts, timers, flags) that subclasses read and update every
        /// frame.
        /// </summary>
        public GateElement gate;

        /// <summary>
        /// The round the gate belongs to; its isBegin and realTime decide when spawning may start.
        /// </summary>
        protected RoundElement roundInfo;

        /// <summary>
        /// Units created but not yet in play, each with its own waitTime and elapsed realTime.
        /// </summary>
        protected List<GenUnitElement> waitEnterUnits;

        /// <summary>
        /// Scratch set for UpdateWaitEnterUnits holding the group indexes already advanced this
        /// tick.
        /// </summary>
        private HashSet<int> dicGroupIndexGenFlag;

        /// <summary>
        /// Base ids exempt from the pvp entry passive in InitUnit.
        /// </summary>
        private HashSet<int> dicPvpSummonPigId;

        /// <summary>
        /// Static, so every generator shares one instance, fetched by OnLuaReload while still null.
        /// </summary>
        protected static BattleConfigProxy battleConfigProxy;

        protected static BattleLevelProxy battleLevelProxy;

        protected static BattlePvpProxy battlePvpProxy;

        protected static BattleEntityProxy battleEntityProxy;

        protected static BattleMonsterCopSpecTypeCtrl battleMonsterCopSpecTypeCtrl;

        protected static BattleFacade battleFacade;

        protected static BattleEventCtrl battleEventCtrl;

        protected static BattleProxy battleProxy;

        protected static BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;

        protected static BattleReportCtrl battleReportCtrl;

        protected static BattleCtrl battleCtrl;

        protected static BattleEnterCtrl battleEnterCtrl;

        protected static BattleResultProxy battleResultProxy;

        protected static PlayerGuideCtrl playerGuideCtrl;

        protected static BattleMonsterGridCtrl battleMonsterGridCtrl;

        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;

        protected static BattleGuildChallengeCtrl battleGuildChallengeCtrl;

        protected static BattleTowerCtrl battleTowerCtrl;

        protected static BattleChristmasChallengeCtrl battleChristmasChallengeCtrl;

        public GenUnitBase(GateElement gate, RoundElement roundInfo)
        {
            this.waitEnterUnits = new System.Collections.Generic.List<GenUnitElement>();
            this.dicGroupIndexGenFlag = new System.Collections.Generic.HashSet<int>();
            
            var p = new HashSet<int>();
            p.Add(80001);
            p.Add(80002);
            p.Add(80003);
            p.Add(80004);
            this.dicPvpSummonPigId = p;
            // OnLuaReload runs before gate and roundInfo are assigned, so an override must not
            // read them.
            OnLuaReload();
            this.gate = gate;
            this.roundInfo = roundInfo;
        }

        /// <summary>
        /// Empties and drops the waiting list before base teardown; the waiting entities themselves
        /// are only deleted by RemoveWaitEnterUnits(true).
        /// </summary>
        protected override void __delete()
        {
            waitEnterUnits.Clear();
            waitEnterUnits = null;
            base.__delete();
        }

        /// <summary>
        /// Each reference is fetched only while null, so repeated calls keep the existing
        /// instances.
        /// </summary>
        protected virtual void OnLuaReload()
        {
            battleConfigProxy = (battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>());
            battleLevelProxy = (battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>());
            battlePvpProxy = (battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>());
            battleEntityProxy = (battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>());
            battleMonsterCopSpecTypeCtrl = (battleMonsterCopSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterCopSpecTypeCtrl>());
            battleFacade = (battleFacade ?? Facade.GetFacade<BattleFacade>());
            battleEventCtrl = (battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>());
            battleProxy = (battleProxy ?? Facade.GetProxy<BattleProxy>());
            battleMonsterSpecTypeCtrl = (battleMonsterSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterSpecTypeCtrl>());
            battleReportCtrl = (battleReportCtrl ?? Facade.GetCtrl<BattleReportCtrl>());
            battleCtrl = (battleCtrl ?? Facade.GetCtrl<BattleCtrl>());
            battleEnterCtrl = (battleEnterCtrl ?? Facade.GetCtrl<BattleEnterCtrl>());
            battleResultProxy = (battleResultProxy ?? Facade.GetProxy<BattleResultProxy>());
            playerGuideCtrl = (playerGuideCtrl ?? Facade.GetCtrl<PlayerGuideCtrl>());
            if (battleMonsterGridCtrl == null)
            {
                battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
            }
            if (battleHeroEchoAttributeCtrl == null)
            {
                battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            }
            if (battleGuildChallengeCtrl == null)
            {
                battleGuildChallengeCtrl = Facade.GetCtrl<BattleGuildChallengeCtrl>();
            }
            if(battleTowerCtrl == null)
            {
                battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
            }
            if(battleChristmasChallengeCtrl == null)
            {
                battleChristmasChallengeCtrl = Facade.GetCtrl<BattleChristmasChallengeCtrl>();
            }
        }

        /// <summary>
        /// Checked by UpdateWaitEnterUnits; returning false leaves that group's waiting units
        /// untouched for the tick. The base allows every group.
        /// </summary>
        public virtual bool CanGenUnit(int groupIndex)
        {
            return true;
        }

        /// <summary>
        /// Waiting units advance before OnUpdate runs, so a unit added during OnUpdate is first
        /// advanced on the next call.
        /// </summary>
        public virtual void UpdateLogic(int delta)
        {
            this.UpdateWaitEnterUnits(delta);
            this.OnUpdate(delta);
        }
        public virtual void OnAwake()
        {
        }

        /// <summary>
        /// Subclasses do their spawning here; the base does nothing.
        /// </summary>
        protected virtual void OnUpdate(int delta)
        {
        }

        /// <summary>
        /// Turns a placed entity into a working monster: it registers and counts the unit, builds
        /// its skills, buffs and AI, then fires the creation event, pvp markers and boss notices.
        /// nodeGrid is the grid the unit entered on.
        /// </summary>
        public void InitUnit(BattleBaseEntity entity, int nodeGrid)
        {
            var isPvp = (battleProxy.battleType == BattleDefine.BattleType.pvp);
            var isCooperate = (battleProxy.battleType == BattleDefine.BattleType.cooperate);
            var data = (entity.entityData as MonsterEntityData);
            var baseId = data.baseId;
            var id = data.id;
            var groupIndex = data.groupIndex;
            var config = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            battleEntityProxy.AddEntity(id, entity);
            entity.InitGrid();
            // Units of category type 2 are left out of the monster count and out of the pvp
            // passive below.
            var shouldExceptByGuildChallenge = config.unit_category_type == 2;
            if (!shouldExceptByGuildChallenge)
            {
                battleLevelProxy.AddConfigMonsterNum(groupIndex, 1);
            }
            if(!data.isHeroSummon)
            {
                // Hero summons skip this step. In cooperate battles every unit goes into war;
                // otherwise only units whose entry grid is in range for their group do.
                if (isCooperate)
                {
                    battleMonsterCopSpecTypeCtrl.PutIntoWar(entity);
                    battleEntityProxy.CooperateRefactorSubList(entity);
                }
                else
                {
                    if (battleLevelProxy.InGridRange(groupIndex, nodeGrid))
                    {
                        battleMonsterSpecTypeCtrl.PutIntoWar(entity);
                    }
                }
            }            
            var priorityList = new System.Collections.Generic.Dictionary<int, int>();
            // A value from 100 to 120 passed with circle attack radii to BattleHelper.CalPctValue.
            // Debug-spawned units in debug builds draw it with BaseUtils.MathRandom instead.
            var ver = 100;
            if (DebugUtils.IS_DEBUG && data.isDebugGenUnit)
            {
                ver = BaseUtils.MathRandom(100, 120);
            }
            else
            {
                ver = BattleHelper.Random(100, 120);
            }
            // Each skill_list entry is [skillId, level].
            foreach (int[] nums2 in config.skill_list)
            {
                var skillId = nums2[0];
                var skillLevel = nums2[1];
                var skillConfig = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
                AssertExUtils.IsNotNull(skillConfig, "怪物技能不存在[怪物ID.{0}][技能ID.{1}]", data.baseId, skillId);
                // monsterSkillLev overrides the level of skill types 1 and 3. A mount's skillLevel
                // is applied afterwards, so it wins when both are set.
                if (data.monsterSkillLev != 0)
                {
                    if (skillConfig.skill_type == 1 || skillConfig.skill_type == 3)
                    {
                        skillLevel = data.monsterSkillLev;
                    }
                }
                if(data.skillLevel != 0 && data.isMount)
                {
                    skillLevel = data.skillLevel;
                }
                // rel_type 1 builds a passive skill. Every other skill is active, and its priority
                // must be unique per monster; priorityList maps priority to skill id and an
                // assertion reports a clash.
                if (!(skillConfig.rel_type == 1))
                {
                    if (priorityList.ContainsKey(skillConfig.priority))
                    {
                        AssertExUtils.IsTrue(false, "怪物存在相同优先级技能[怪物ID.{0}][已存在技能ID.{1}][添加技能ID.{2}]", baseId, priorityList[skillConfig.priority], skillId);
                    }
                    priorityList[skillConfig.priority] = skillId;
                    var entitySkill = new GeometryEntitySkill(skillId, skillLevel, entity);
                    entity.AddSkill(entitySkill);
                    var atkRang = entitySkill.GetAtkRange();
                    // Only circle ranges are scaled. The copy is scaled and set as a temporary
                    // range, so the config range is left unchanged.
                    if (atkRang != null && atkRang.type != Game.BussinessData.RangeDefine.RangeType.none &&
                        atkRang.type == Game.BussinessData.RangeDefine.RangeType.circle)
                    {
                        var tmpRang = CloneUtils.Copytab(atkRang);
                        tmpRang.radius = BattleHelper.CalPctValue(tmpRang.radius, ver);
                        entitySkill.SetTempAtkRange(tmpRang);
                    }

                }
                else
                {
                    var passiveSkill = new GeometryPassiveSkill(skillId, skillLevel, entity);
                    entity.AddPassiveSkill(passiveSkill);
                }
            }
            // Sorting happens after all active skills have been added.
            entity.SortSkills();
            foreach (int buff_id in config.buff_list)
            {
                BuffBase.Create(buff_id, entity, null, false);
            }
            // AI is chosen in this order: hero summon (neither mount nor wooden pile), mount
            // (97005 has its own AI), wooden pile, then ordinary monsters. Ordinary monsters get a
            // move AI, which is the boss move AI for category 4 outside cooperate. They also get a
            // fly AI when walk_type is 1 and a floor attack AI when they have any skill.
            if (data.isHeroSummon && data.isMount == false && data.isWoodenPile == false)
            {
                AIBase.Create(AIDefine.NameToId.HeroSummonUnitAi, entity, null, null);
            }
            else if(data.isMount == true)
            {
                if(data.baseId == 97005)
                {
                    AIBase.Create(AIDefine.NameToId.MountParrotUnitAi, entity, null, null);
                }
                else
                {
                    AIBase.Create(AIDefine.NameToId.MountUnitAi, entity, null, null);
                }
            }
            else if(data.isWoodenPile == true)
            {
                AIBase.Create(AIDefine.NameToId.FloorUnitAttackAi, entity, null, null);
            }
            else
            {
                if (config.unit_category_type == 4 && !isCooperate)
                {
                    var aiCreateParam = new AiCreateParam();
                    aiCreateParam.routeIndex = data.routeIndex;
                    aiCreateParam.nodeIndex = data.lineNodeIndex;

                    AIBase.Create(AIDefine.NameToId.MoveBossAi, entity, aiCreateParam, null);
                }
                else
                {
                    var aiCreateParam = new AiCreateParam();
                    aiCreateParam.routeIndex = data.routeIndex;
                    aiCreateParam.nodeIndex = data.lineNodeIndex;
                    AIBase.Create(AIDefine.NameToId.MoveAutoAi, entity, aiCreateParam, null);
                }

                if (config.walk_type == 1)
                {
                    AIBase.Create(AIDefine.NameToId.FlyUnitAi, entity, null, null);
                }
                if (config.skill_list.Length != 0)
                {

                    AIBase.Create(AIDefine.NameToId.FloorUnitAttackAi, entity, null, null);
                }
            }
            
            battleEventCtrl.OnCreateUnit(data.id, data.baseId, data.groupIndex, data.entityType, nodeGrid);
            // In pvp, counted units whose id is not in the exempt set get passive 1200000, and
            // ping-pong units also show an enter effect at their position.
            if (isPvp && !shouldExceptByGuildChallenge && !this.dicPvpSummonPigId.Contains(baseId))
            {
                if ((entity.entityData as MonsterEntityData).isPingPong)
                {
                    VInt3 pos = entity.GetPos();
                    MapEffect.Instance.ShowMonsterTestEnterEffect(groupIndex, pos.x, pos.z);
                }
                Passive.Create(1200000, entity, null);
            }
            if (FindEntityUtils.IsBossOrElite(entity))
            {
                bool isShow = true;
                // In pvp, only the local player's group gets boss and elite notices.
                if (isPvp && !battlePvpProxy.IsMe(groupIndex))
                {
                    isShow = false;
                }
                if (isShow)
                {
                    if (FindEntityUtils.IsBoss(entity))
                    {
                        battleFacade.NotifyEvent("ShowBossInWar");
                        // In a single week challenge the boss hides its top bar and is stored on
                        // battlePvpProxy. If the current gate has a listed level, its skill 822013
                        // is upgraded by that level and its cooldown is set to the pre-cooling
                        // time.
                        if (battleProxy.IsSingleWeekChallenge())
                        {
                            entity.HideEntityTop();
                            battleFacade.NotifyEvent("OnCreateWeekChallengeBoss", (BattleNpcEntity)entity);
                            battlePvpProxy.weekChallengeBossEntity = (BattleNpcEntity)entity;
                            int hurtLevel;
                            if (battlePvpProxy.dicWeekChallengeBossGateSkillLevel.TryGetValue(battlePvpProxy.gateId, out hurtLevel))
                            {
                                int skillId = 822013;
                                GeometryEntitySkill entitySkill = battlePvpProxy.weekChallengeBossEntity.GetSkillById(skillId);
                                if (entitySkill != null)
                                {
                                    entitySkill.UpgradeSkillLevel(hurtLevel);
                                    entitySkill.SetCurrentCoolingTime(entitySkill.GetPreCoolingTime());
                                }
                            }
                        }

                    }
                    else if(!battleProxy.IsSingleWeekChallenge() && !battleProxy.IsSingleTower())
                    {
                        // Elites that are not bosses announce ShowBossComing, except in week
                        // challenge and tower modes.
                        battleFacade.NotifyEvent("ShowBossComing");
                    }
                }
                // Single missions play a random voice from the first set for a boss, which then
                // returns, or from the second set for an elite.
                if (battleProxy.IsSingleMission())
                {
                    if (FindEntityUtils.IsBoss(entity))
                    {
                        CSSoundManager.Instance.PlayVoice(BaseUtils.RandomByArray(new int[]
                        {
                            50015,
                            50016,
                            50017,
                            50018,
                            50019,
                        }), false);
                        return;
                    }
                    CSSoundManager.Instance.PlayVoice(BaseUtils.RandomByArray(new int[]
                    {
                        50011,
                        50012,
                        50013,
                        50014
                    }), false);
                }
            }
        }

        /// <summary>
        /// With removeAll, every waiting entity is deleted and the list ends empty. Without it, the
        /// list is replaced by a new list holding the same items.
        /// </summary>
        public void RemoveWaitEnterUnits(bool removeAll = false)
        {
            var newList = new System.Collections.Generic.List<GenUnitElement>();
            foreach (var item in waitEnterUnits)
            {

                if (removeAll)
                {
                    item.entity.DeleteMe();
                }
                else
                {
                    newList.Add(item);
                }
            }
            waitEnterUnits = newList;
        }

        /// <summary>
        /// Advances waiting units in list order, at most one per group index per tick. Meeting a
        /// group a second time clears the set and ends the scan, so the remaining units wait for
        /// the next tick. Example: groups [1, 2, 1, 2] advance the units at 0 and 1, then stop at
        /// 2. Units refused by CanGenUnit are skipped without being recorded.
        /// </summary>
        public void UpdateWaitEnterUnits(int delta)
        {
            var removeIndexList = new List<int>();
            this.dicGroupIndexGenFlag.Clear();
            for (var i = 0; i < waitEnterUnits.Count; i++)
            {
                var unit = waitEnterUnits[i];
                var groupIndex = unit.entity.entityData.groupIndex;
                if (!CanGenUnit(groupIndex))
                {
                    continue;
                }
                if (this.dicGroupIndexGenFlag.Contains(groupIndex))
                {
                    this.dicGroupIndexGenFlag.Clear();
                    break;
                }
                
                this.dicGroupIndexGenFlag.Add(groupIndex);
                unit.realTime += delta;
                // A ready unit is initialised, shown, given its buff and marked for removal.
                if (unit.realTime >= unit.waitTime)
                {
                    InitUnit(unit.entity, unit.grid);
                    PrintUtils.LogError("创建怪物并active:" + unit.entity.entityData.id.ToString());
                    unit.entity.SetActive(true);
                    AppendBuff(unit);
                    removeIndexList.Add(i);
                }
            }

            // Removal runs from the highest recorded index down so the earlier indexes stay valid;
            // recorded indexes [0, 3] remove 3 first, then 0.
            for (var i = removeIndexList.Count; i >= 1; i--)
            {
                var index = removeIndexList[i-1];
                waitEnterUnits.RemoveAt(index);
            }
        }

        /// <summary>
        /// Gives a unit leaving the wait list its speed-up buff, if it has one; nothing happens
        /// while BattleDefine.canMonsterAttack is true.
        /// </summary>
        public void AppendBuff(GenUnitElement element)
        {
            if (BattleDefine.canMonsterAttack)
            {
                return;
            }
            var speedUp = element.speedUp;
            var entity = element.entity;
            var param = element.param;
            var firstSpeedUp = element.firstSpeedUp;

            // For a nonzero index with no addLastTime yet, addLastTime becomes -(index - 1) *
            // waitTime: index 3 with waitTime 500 gives -1000. A param created here is local and
            // is not written back to the element.
            if (element.index == 0 || param == null || param.addLastTime == 0)
            {
                if (element.index != 0 && param != null)
                {
                    param.addLastTime = -(element.index - 1) * element.waitTime;
                }
                else if (element.index != 0 && param == null)
                {
                    param = new GenUnitParamElement();
                    param.addLastTime = -(element.index - 1) * element.waitTime;
                }
            }
            int num = 0;

            // firstSpeedUp takes precedence over speedUp, and the buff id depends on whether the
            // battle is cooperate.
            if (firstSpeedUp)
            {
                if( battleProxy.battleType == BattleDefine.BattleType.cooperate)
                {
                    num = 210047;
                }
                else
                {
                    num = 210045;
                }
                
                BuffBase.Create(num, entity, param == null ? null : param.ToParams(), false);
                entity.firstSpeedUp = true;
                return;
            }

            // speedUp adds a buff only to units that are not boss-like.
            if (speedUp)
            {
                if (FindEntityUtils.IsBossLike(entity))
                {

                }
                else
                {
                    if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
                    {
                        num = 210046;
                    }
                    else
                    {
                        num = 210041;
                    }
                   
                    BuffBase.Create(num, entity, param == null ? null : param.ToParams(), false);
                    entity.firstSpeedUp = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Compares GenUnitSortElement by random key through AlgoUtils.SortLessThan.
        /// </summary>
        protected int RandomSorter(GenUnitSortElement a, GenUnitSortElement b)
        {
            return AlgoUtils.SortLessThan(a.random, b.random);
        }

        /// <summary>
        /// The base generator never reports finished.
        /// </summary>
        public virtual bool IsFinish()
        {
            return false;
        }

        public virtual void ShowGuideLine(int groupIndex)
        {

        }

        public virtual void SetAllowShowLine(bool flag)
        {
        }

        /// <summary>
        /// Chooses the generator. Hero skill preview wins over everything, cooperate uses
        /// PveConfigGenUnit, and any type other than cooperate or single uses PvpConfigGenUnit.
        /// Single battles pick by mode, with tower reusing GuildChallengeConfigGenUnit. A single
        /// battle matching no mode returns null without OnAwake; otherwise OnAwake runs before
        /// returning.
        /// </summary>
        public static GenUnitBase CreateGenUnit(BattleDefine.BattleType battleType, GateElement gate, RoundElement roundInfo)
        {
            GenUnitBase genUnit = null;

            if (BattleDefine.isHeroSkillPreview)
            {
                genUnit = new MainUiConfigGenUnit(gate, roundInfo);
            }
            else if (battleType == BattleDefine.BattleType.cooperate)
            {
                genUnit = new PveConfigGenUnit(gate, roundInfo);
            }
            else if (battleType == BattleDefine.BattleType.single)
            {
                // The static battleProxy stays null until an instance has been constructed, so it
                // is fetched here if needed.
                battleProxy = (battleProxy ?? Facade.GetProxy<BattleProxy>());
                if (battleProxy.IsSingleMission())
                {
                    genUnit = new SingleConfigGenUnit(gate, roundInfo);
                }
                else if (battleProxy.IsSingleGoldDungeon())
                {
                    genUnit = new CoinConfigGenUnit(gate, roundInfo);
                }
                else if (battleProxy.IsSingleGuildChallenge())
                {
                    genUnit = new GuildChallengeConfigGenUnit(gate, roundInfo);
                }
                else if (battleProxy.IsSingleWeekChallenge())
                {
                    genUnit = new WeekChallengeConfigGenUnit(gate, roundInfo);
                }
                else if (battleProxy.IsSingleTower())
                {
                    genUnit = new GuildChallengeConfigGenUnit(gate, roundInfo);
                }else if(battleProxy.IsSingleChristmasChallenge())
                {
                    genUnit = new ChristmasChallengeConfigGenUnit(gate, roundInfo);
                }

            }
            else
            {
                genUnit = new PvpConfigGenUnit(gate, roundInfo);
            }

            if (genUnit == null)
            {
                return null;
            }

            genUnit.OnAwake();
            return genUnit;
        }
    }
}
