/*
 * Holds the runtime state of one skill at one level, bound to a battle entity, together with the
 * battle services that all skills share. The constructor and UpgradeSkillLevel follow the same
 * path: load the base and level configs, copy the passive and filter lists out of them, resolve
 * the attack range, create the lasting passives, then run the entity's special attributes against
 * the skill. Most getters prefer a temp override when it is non-zero or non-null and otherwise
 * read the level config. Range modifiers keep running totals in skillParams and store a rebuilt
 * RangeInfo as tempAtkRange or tempDmgRange.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;
using static Game.Bussiness.BuffBase;

namespace Game.Bussiness
{
    public class GeometrySkillBase : BaseClass
    {
        /// <summary>
        /// Shared battle services, filled through Facade by OnLuaReload. Each field is assigned
        /// only while it is still null, so the first instance does the lookups and later instances
        /// reuse them.
        /// </summary>
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleEntityProxy battleEntityProxy;
        protected static BattleFacade battleFacade;
        protected static BattleEventCtrl battleEventCtrl;
        protected static BattleProxy battleProxy;
        protected static BattleLevelProxy battleLevelProxy;
        protected static BattleHeroSpecialAttributeCtrl battleHeroSpecialAttributeCtrl;
        protected static BattleConfigProxy battleConfigProxy;
        protected static BattlePvpCtrl battlePvpCtrl;
        protected static BattleChessProxy battleChessProxy;
        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        protected static PlayerBattleGuideCtrl playerBattleGuideCtrl;
        protected static BattleReportCtrl battleReportCtrl;

        public int skillId;
        public int skillLev;
        public BattleBaseEntity bindEntity;
        /// <summary>
        /// Level-independent skill record keyed by skillId. It is loaded once in the constructor
        /// and is not reloaded on upgrade.
        /// </summary>
        protected Game.BussinessData.SkillInfo baseConfig;
        /// <summary>
        /// Level record keyed by Define.ConfigKey(skillId, skillLev). UpgradeSkillLevel replaces
        /// it, and most getters fall back to it when their temp override is zero.
        /// </summary>
        protected SkillLevInfo config;

        /// <summary>
        /// Only written by SetLastingTime and read by GetLastingTime. Nothing else in this class
        /// changes it.
        /// </summary>
        protected int lastingTime;

        /// <summary>
        /// Live Passive objects built by CreatePassive. relPassives holds the ones made from
        /// triggerPassiveIds by AddPassives, and lastPassives holds the ones made from
        /// lastingPassiveIds, which are created as soon as the skill is constructed.
        /// </summary>
        protected List<Passive> relPassives = new List<Passive>();
        protected List<Passive> lastPassives = new List<Passive>();
        /// <summary>
        /// atkRange is chosen by SetRange. When tempAtkRange is non-null, GetAtkRange returns it
        /// instead of atkRange.
        /// </summary>
        protected RangeInfo atkRange;
        protected RangeInfo tempAtkRange;

        /// <summary>
        /// Comes straight from the level config's damage range. GetDmgRange prefers tempDmgRange,
        /// then this value unless its type is none, and otherwise falls back to the attack range.
        /// </summary>
        public RangeInfo dmgRange;
        protected RangeInfo tempDmgRange;
        /// <summary>
        /// Named dynamic values for this skill. The range modifiers keep their accumulated totals
        /// here under keys such as "atkAddRadius", "dmgRangePercent" and "finalDmgRangePercent",
        /// and those totals survive a level upgrade.
        /// </summary>
        public Dictionary<string, DynamicValueInfo> skillParams = new Dictionary<string, DynamicValueInfo>();
        /// <summary>
        /// Maps a key to a small dictionary with "prob" and "value" entries. Only the "targetNum"
        /// entry is turned into an effect, through ComputeProbSkillParams.
        /// </summary>
        protected Dictionary<string, Dictionary<string, int>> probSkillParams = new Dictionary<string, Dictionary<string, int>>();
        /// <summary>
        /// Per-instance overrides for the matching config values. Zero means "no override" in every
        /// getter, so an override of exactly zero cannot be expressed.
        /// </summary>
        protected int tempPlayId;
        protected int tempCoolingTime;
        protected int tempPreCoolingTime;
        protected int tempTargetNum;
        /// <summary>
        /// Bonus targets from the last "probTarget" roll in GetTargetNum(true). Calls that pass
        /// null reuse this value, and calls that pass false ignore it.
        /// </summary>
        protected int startOneFix = 0;
        protected int tempAtkNum;
        protected int tempBulletNum;
        protected int tempIntervalTime;
        /// <summary>
        /// Set to true whenever the effective play id may have changed: after SetTempPlayId, or
        /// after an upgrade to a level whose play_id differs.
        /// </summary>
        protected bool needReloadSkillTree;
        protected VInt3 tempBeginPos;
        protected VInt3 tempBeginDir;
        protected VInt3 tempTargetPos;
        /// <summary>
        /// Bonus targets decided by the latest roll in ComputeProbSkillParams. SetProbSkillParams
        /// clears it when the "targetNum" entry is removed.
        /// </summary>
        protected int extraTargetNum = 0;
        /// <summary>
        /// One dictionary of conditions per entry. CheckoutPreCond needs every entry to pass, and a
        /// null list counts as no conditions.
        /// </summary>
        public List<Dictionary<string, DynamicValueInfo>> preConds;
        /// <summary>
        /// Remaining trigger count. It is only changed for trigger-type skills and is always
        /// clamped to the range 0 to config.max_trigger_num.
        /// </summary>
        protected int triggerNum;
        /// <summary>
        /// isDisable is the flag that IsDisable reports. isForceDisable is set only together with
        /// it, through SetForceDisable.
        /// </summary>
        protected bool isDisable;
        protected int skillTreeParams;
        protected int firstAtkEntityId;
        protected int lastAtkEntityId;
        protected int triggerPassiveId;
        /// <summary>
        /// Shared by SetSkillTreeParams, which stores a Dictionary&lt;string, object&gt; under each
        /// tree id, and by SetSkillTreeNodeParams, which stores any object. The getters cast the
        /// stored value to that dictionary type, so a key must hold one before it is read through
        /// them.
        /// </summary>
        protected Dictionary<int, object> skillTreeNodeParams = new Dictionary<int, object>();
        /// <summary>
        /// Per-instance list copies of the config lists, so that additions and removals change only
        /// this skill. UpgradeSkillLevel rebuilds them from the new config, which drops any runtime
        /// edits.
        /// </summary>
        protected List<int> triggerPassiveIds;
        protected List<int> lastingPassiveIds;
        protected List<SkillTargetFilterInfo> targetFilter;
        /// <summary>
        /// Entries appended by AddWaitResetSkillTreeParams. The getter returns this same live list.
        /// </summary>
        protected List<WaitResetSkillTreeParamsElement> waitResetSkillTreeParams = new List<WaitResetSkillTreeParamsElement>();
        public bool isForceDisable;
        /// <summary>
        /// Changed only through ChangeSkillTreeLoopNum.
        /// </summary>
        protected int skillTreeLoopNum;
        protected BattleBaseAtkEntity followEntity;
        protected IEntityAble deriveEntity;
        protected bool isNotTargetRelease;
        public int trackSkillId;
        public int atkEntityIntervalTime;
        public int atkEntityIntervalTimeTriggerCount;
        public int atkEntityEndBeforeTime;
        public int atkEntityMoveBeginIntervalTime;
        public int totalEnergy;
        public MarkParam markParam;
        public bool ignoreProbNoCd = false;    //是否无视概率CD控制释放

        /// <summary>
        /// Skills that ChangeCycleRadius also resizes, by the same delta, when it runs on skill
        /// 34800 and the range is a circle.
        /// </summary>
        private int[] jianShengSkillIds = new int[]
        {
            34801,
            34802,
            34803,
            34804
        };

        /// <summary>
        /// Buffs that ChangeCycleRadius creates on bindEntity every time it runs on skill 12700.
        /// </summary>
        private int[] zhaoYunBuffIds = new int[]
        {
            1270052,
            1270053,
            1270054,
            1270056,
        };

        public GeometrySkillBase(int skillId, int skillLev, BattleBaseEntity bindEntity)
        {
            // OnLuaReload must run first: the next lines read battleConfigProxy, which is a static
            // field that starts out null.
            OnLuaReload();
            this.skillId = skillId;
            this.skillLev = skillLev;
            this.bindEntity = bindEntity;
            this.baseConfig = Game.Bussiness.GeometrySkillBase.battleConfigProxy.Get_SkillData_data_skill_base(skillId);
            this.config = Game.Bussiness.GeometrySkillBase.battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, skillLev));

            // Both configs must exist. Everything after this line, starting with the list copies,
            // reads from config.
            AssertExUtils.IsTrue(this.baseConfig != null && this.config != null, "技能配置不存在[ID.{0}][Lev.{1}]", skillId, skillLev);
            // Each list is copied into a new List so that the Add/Remove...ByIds methods never
            // touch the config's own lists.
            triggerPassiveIds = new List<int>(config.passives);
            lastingPassiveIds = new List<int>(config.lasting_passives);
            targetFilter = new List<SkillTargetFilterInfo>(config.target_filter);

            preConds = CloneUtils.DeepCloneManual(config.pre_condition);
            // SetRange must run before AddLastingPassives, because CreatePassive hands each
            // passive the current GetAtkRange(). CheckConfigError sits in between only to validate
            // the loaded level.
            SetRange();
            CheckConfigError();
            AddLastingPassives();

            //处理英雄特殊属性
            if (bindEntity.IsHero() || bindEntity.IsRoleStrategy() || bindEntity.IsRampartStrategyUnit())
            {
                // Heroes, role strategies and rampart strategy units use their own special
                // attributes. All the normal actions run first and then all the final actions, so
                // each final action sees every earlier change to this skill.
                foreach (ScSpecAttr element in bindEntity.entityData.specialAttr)
                {
                    Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, element);
                }
                foreach (ScSpecAttr element in bindEntity.entityData.specialAttr)
                {
                    Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, element);
                }
            }
            else if (bindEntity.IsHeroSummonMonster())
            {
                MonsterEntityData monsterEntityData = (MonsterEntityData)bindEntity.entityData;
                // Summoned hero monsters apply their summoner's special attributes, in the same
                // two passes. When GetSummonParentEntity returns null, no attribute is applied at
                // all.
                BattleBaseEntity parentEntity = bindEntity.GetSummonParentEntity();
                if (parentEntity != null)
                {
                    foreach (ScSpecAttr element in parentEntity.entityData.specialAttr)
                    {
                        Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, element);
                    }
                    foreach (ScSpecAttr element in parentEntity.entityData.specialAttr)
                    {
                        Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, element);
                    }
                }
            }
            else if (bindEntity.IsSummonUnit())
            {
                // Other summon units use their own special attributes, in the same two-pass order.
                // Entities that match none of these branches get no attribute actions.
                foreach (ScSpecAttr element in bindEntity.entityData.specialAttr)
                {
                    Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, element);
                }
                foreach (ScSpecAttr element in bindEntity.entityData.specialAttr)
                {
                    Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, element);
                }
            }
        }

        private void OnLuaReload()
        {
            // The ?? form and the null checks below follow the same rule: each service is looked
            // up only while its field is still null.
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleHeroSpecialAttributeCtrl = battleHeroSpecialAttributeCtrl ?? Facade.GetCtrl<BattleHeroSpecialAttributeCtrl>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();

            if (battlePvpCtrl == null)  battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            if (battleChessProxy == null) battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            if (battleHeroEchoAttributeCtrl == null)    battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            if (playerBattleGuideCtrl == null)  playerBattleGuideCtrl = Facade.GetCtrl<PlayerBattleGuideCtrl>();
            if (battleReportCtrl == null)   battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
        }

        /// <summary>
        /// Drops the entity reference, marks every trigger and lasting Passive for removal, clears
        /// both lists, and only then runs the base teardown.
        /// </summary>
        protected override void __delete()
        {
            bindEntity = null;
            RemovePassives();
            RemoveLastingPassives();
            base.__delete();
        }

        public int GetSkillLevel()
        {
            return skillLev;
        }

        /// <summary>
        /// Switches the skill to another level of the same skillId. On success every temp counter
        /// and the trigger count are reset, but tempAtkRange, tempDmgRange, tempPlayId and
        /// skillParams are kept, so range and play overrides survive the upgrade.
        /// </summary>
        public void UpgradeSkillLevel(int skillLev)
        {
            this.skillLev = skillLev;
            // Read after skillLev changes but before config is replaced, so it returns tempPlayId
            // if one is set and otherwise the old level's play_id.
            int oldPlayId = GetPlayId();
            config = Game.Bussiness.GeometrySkillBase.battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, skillLev));

            // When the new level has no config, this logs and returns before any reset or reload
            // happens.
            if (config == null)
            {
                PrintUtils.LogErrorFormat("技能配置不存在[ID.{0}][Lev.{1}]", skillId, skillLev);
                return;
            }

            // SetRange below refills atkRange and dmgRange from the new config. The zeroed temp
            // values make the getters fall back to the new level's numbers.
            atkRange = null;
            dmgRange = null;
            needReloadSkillTree = false;
            preConds = null;
            triggerNum = 0;
            isDisable = false;
            tempTargetNum = 0;
            startOneFix = 0;
            tempAtkNum = 0;
            tempBulletNum = 0;
            tempIntervalTime = 0;
            tempCoolingTime = 0;
            tempPreCoolingTime = 0;
            extraTargetNum = 0;
            triggerPassiveIds = new List<int>(config.passives);
            lastingPassiveIds = new List<int>(config.lasting_passives);
            targetFilter = new List<SkillTargetFilterInfo>(config.target_filter);

            preConds = CloneUtils.ShadowClone(config.pre_condition);
            // Example: if the old play id was 100 and the new level's play_id is 200, the skill
            // tree is flagged for reload; if both are 100, the flag stays false.
            if (oldPlayId != config.play_id)
            {
                needReloadSkillTree = true;
            }
            SetRange();
            CheckConfigError();
            // Rebuilds the lasting passives so they pick up the new level's ids and the new attack
            // range. The Passive objects in relPassives are not rebuilt here.
            ReloadLastingPassives();

            // 处理英雄特殊属性
            if (bindEntity.IsHero() || bindEntity.IsRoleStrategy())
            {
                // Clears this skill's entries from the hero's per-skill factor dictionaries before
                // the special attribute passes below run again.
                if (bindEntity.IsHero())
                {
                    BattleHeroEntity bindHero = (BattleHeroEntity)bindEntity;
                    bindHero.dicSkillExtraAtkSpeed.Remove(skillId);
                    bindHero.dicSkillCoolingTimeFactor.Remove(skillId);
                    bindHero.dicSkillTotalDmgFactor.Remove(skillId);
                    bindHero.dicSkillExtraDmgFactor.Remove(skillId);
                    bindHero.dicSkillCritDmgFactor.Remove(skillId);
                }

                foreach (ScSpecAttr element in bindEntity.entityData.specialAttr)
                {
                    Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, element);
                }
                foreach (ScSpecAttr element in bindEntity.entityData.specialAttr)
                {
                    Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, element);
                }
            }
            else if (bindEntity.IsHeroSummonMonster())
            {
                // Same parent-attribute rule as in the constructor: with no parent entity, nothing
                // is applied.
                BattleBaseEntity parentEntity = bindEntity.GetSummonParentEntity();
                if (parentEntity != null)
                {
                    foreach (ScSpecAttr element in parentEntity.entityData.specialAttr)
                    {
                        Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, element);
                    }
                    foreach (ScSpecAttr element in parentEntity.entityData.specialAttr)
                    {
                        Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, element);
                    }
                }
            }
            else if (bindEntity.IsSummonUnit())
            {
                foreach (ScSpecAttr element in bindEntity.entityData.specialAttr)
                {
                    Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, element);
                }
                foreach (ScSpecAttr element in bindEntity.entityData.specialAttr)
                {
                    Game.Bussiness.GeometrySkillBase.battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, element);
                }
            }
        }

        protected void CheckConfigError()
        {
            // A level config must not use the same type for its primary and its secondary target
            // priority.
            AssertExUtils.IsTrue(config.priority_type != config.second_priority_type, "技能目标优先类型和二级目标优先类型不允许一致[ID.{0}][Lev.{1}]", skillId, skillLev);
        }

        protected Passive CreatePassive(int passiveId)
        {
            // Every passive receives the skill's current attack range (temp override included),
            // the owning skill id and the skill itself. A later range change does not reach
            // passives that already exist.
            return Passive.Create(passiveId, bindEntity, new Dictionary<string, object>
            {
                {"range", GetAtkRange()},
                {"attachSkillId", skillId},
                {"skill", this}
            });
        }

        protected void AddPassives()
        {
            // Appends one new Passive for each trigger id. Calling this twice without
            // RemovePassives in between creates duplicates.
            foreach (int passiveId in triggerPassiveIds)
            {
                relPassives.Add(CreatePassive(passiveId));
            }
        }

        protected void RemovePassives()
        {
            // Marks each Passive for removal and then empties the list. triggerPassiveIds is left
            // as it is, so AddPassives can rebuild the same set.
            foreach (Passive relPassive in relPassives)
            {
                relPassive.SetRemove(true);
            }
            relPassives.Clear();
        }

        /// <summary>
        /// 新增被动技能
        /// </summary>
        public void AddTriggerPassivesByIds(List<int> aryPassiveIds)
        {
            // Only extends the id list. No Passive object exists until AddPassives runs, and an id
            // that is already present is added a second time.
            foreach (int passiveId in aryPassiveIds)
            {
                triggerPassiveIds.Add(passiveId);
            }
        }

        /// <summary>
        /// 移除被动技能
        /// </summary>
        public void RemoveTriggerPassivesByIds(List<int> aryPassiveIds)
        {
            // The ids go into a set so each membership test is cheap; duplicates in the argument
            // have no extra effect.
            HashSet<int> hashSet = new HashSet<int>();
            foreach (int passiveId in aryPassiveIds)
            {
                hashSet.Add(passiveId);
            }
            // 移除被动对象
            List<int> needRemovePassiveIndex = new List<int>();
            // Matching Passive objects are marked for removal as they are found, and their indices
            // are collected in ascending order.
            for (int i = 0; i < relPassives.Count; i = i + 1)
            {
                Passive passive = relPassives[i];
                if (hashSet.Contains(passive.passiveId))
                {
                    passive.SetRemove(true);
                    needRemovePassiveIndex.Add(i);
                }
            }
            // Removal runs from the highest index down so that lower indices stay valid. For
            // example, with indices 1 and 3, index 3 goes first; removing 1 first would shift the
            // old 3 to 2.
            for (int i = needRemovePassiveIndex.Count; i >= 1; i = i - 1)
            {
                int index = needRemovePassiveIndex[i - 1];
                relPassives.RemoveAt(index);
            }
            // 移除被动id数据
            for (int i = triggerPassiveIds.Count; i >= 1; i = i - 1)
            {
                // Walks the id list backwards so that RemoveAt does not skip the element that
                // follows, which removes every copy of each matching id.
                int passiveId = triggerPassiveIds[i - 1];
                if (hashSet.Contains(passiveId))
                {
                    triggerPassiveIds.RemoveAt(i - 1);
                }
            }
        }

        protected void AddLastingPassives()
        {
            // Appends one Passive for each lasting id, each built with the current attack range.
            foreach (int lastingPassiveId in lastingPassiveIds)
            {
                lastPassives.Add(CreatePassive(lastingPassiveId));
            }
        }

        protected void RemoveLastingPassives()
        {
            // Marks each lasting Passive for removal and empties the list, while keeping
            // lastingPassiveIds.
            foreach (Passive lastPassive in lastPassives)
            {
                lastPassive.SetRemove(true);
            }
            lastPassives.Clear();
        }

        /// <summary>
        /// 重新加载技能中的效果
        /// </summary>
        public void ReloadLastingPassives()
        {
            // Remove comes before add so that no id ends up with two live Passive objects. The new
            // ones are given the current GetAtkRange().
            RemoveLastingPassives();
            AddLastingPassives();
        }

        /// <summary>
        /// 新增持续被动效果
        /// </summary>
        public void AddLastingPassivesByIds(List<int> aryPassiveIds)
        {
            // Unlike AddTriggerPassivesByIds, this also creates the Passive for each id right
            // away.
            foreach (int passiveId in aryPassiveIds)
            {
                lastingPassiveIds.Add(passiveId);
                lastPassives.Add(CreatePassive(passiveId));
            }
        }

        /// <summary>
        /// 移除持续被动效果
        /// </summary>
        public void RemoveLastingPassiveByIds(List<int> aryPassiveIds)
        {
            // Same steps as RemoveTriggerPassivesByIds: mark the matching Passive objects, remove
            // them from the back, then drop every copy of each matching id.
            HashSet<int> hashSet = new HashSet<int>();
            foreach (int passiveId in aryPassiveIds)
            {
                hashSet.Add(passiveId);
            }
            // 移除被动对象
            List<int> needRemovePassiveIndex = new List<int>();
            for (int i = 0; i < lastPassives.Count; i = i + 1)
            {
                Passive passive = lastPassives[i];
                if (hashSet.Contains(passive.passiveId))
                {
                    passive.SetRemove(true);
                    needRemovePassiveIndex.Add(i);
                }
            }
            for (int i = needRemovePassiveIndex.Count; i >= 1; i = i - 1)
            {
                int index = needRemovePassiveIndex[i - 1];
                lastPassives.RemoveAt(index);
            }
            // 移除被动id数据
            for (int i = lastingPassiveIds.Count; i >= 1; i = i - 1)
            {
                int passiveId = lastingPassiveIds[i - 1];
                if (hashSet.Contains(passiveId))
                {
                    lastingPassiveIds.RemoveAt(i - 1);
                }
            }
        }

        public bool CheckoutPreCond()
        {
            // Both a null list and an empty list pass. Otherwise the check stops at the first
            // condition that SkillPreCond.Instance.IsComplete rejects.
            if (preConds == null)
                return true;

            foreach (Dictionary<string, DynamicValueInfo> preCond in preConds)
            {
                if (!SkillPreCond.Instance.IsComplete(this, preCond))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 设置技能通用范围
        /// </summary>
        protected void SetRange()
        {
            // Picks the attack range in this order: the cooperative range for the listed
            // role-strategy skills, a fixed grid for the listed rampart skills, the config's
            // geometry_atk_range when its type is not none, and finally the hero base range. The
            // damage range always comes straight from config.
            dmgRange = config.geometry_dmg_range;
            if (config.geometry_atk_range == null)
            {
                PrintUtils.LogError("为啥空？");
            }
                //将军我塔的大招 分别做英雄和炮塔 的配置
            if (bindEntity.IsRoleStrategy() && battleProxy.IsCooperate())
            {
                // In cooperative mode, a role-strategy entity running one of these four skills
                // uses the config's cooperative range and skips the normal selection.
                if (skillId == 50301 || skillId == 50303 || skillId == 50311 || skillId == 71002)
                {
                    this.atkRange = config.cooperate_geometry_atk_range;
                    return;
                }
            }
            if (bindEntity.IsRampartStrategyUnit() && battleProxy.IsCooperate())
            {
                if (skillId == 60001 || skillId == 60002)
                {
                    // In cooperative mode these two rampart skills get a fixed_grid range built
                    // from a fixed list of cell values, and the config range is not consulted.
                    DynamicValueInfo param = new DynamicValueInfo();
                    param.SetArrayInt(new List<int>{173,174,175,176,177,185,186,187,188,189,198,199,200,210,211,212,222,223,224,234,235,236});
                    this.atkRange = new RangeInfo(RangeDefine.RangeType.fixed_grid, param);
                    return;
                }
            }
            // 如果配置存在，取技能配置
            if (config.geometry_atk_range.type != RangeDefine.RangeType.none)
            {
                // A configured range of any type other than none wins over the entity's default.
                this.atkRange = config.geometry_atk_range;
            }
            else
            {
                // When the config range type is none, only hero entities fall back to
                // geometry_range from their base config, looked up by baseId. For any other entity
                // type atkRange stays unset.
                BattleDefine.EntityType entityType = bindEntity.entityData.entityType;
                int baseId = bindEntity.entityData.baseId;
                if (entityType == BattleDefine.EntityType.hero)
                {
                    HeroInfo heroBaseConfig = DT.HeroData.data_get_base[baseId];
                    this.atkRange = heroBaseConfig.geometry_range;
                }
            }
        }

        public RangeInfo GetCopAtkRange()
        {
            // Returns the config's cooperative range whether or not the battle is cooperative, and
            // ignores any temp override.
            return this.config.cooperate_geometry_atk_range;
        }
        

        /// <summary>
        /// 获取技能攻击范围
        /// </summary>
        public RangeInfo GetAtkRange()
        {
            // A non-null temp range set by SetTempAtkRange or by any of the Change...AtkRange
            // methods takes precedence. Passing null to SetTempAtkRange restores the configured
            // range.
            if (tempAtkRange != null)
            {
                return tempAtkRange;
            }

            return atkRange;
        }

        /// <summary>
        /// 获取技能伤害范围
        /// </summary>
        public RangeInfo GetDmgRange()
        {
            // Resolution order: tempDmgRange, then dmgRange unless its type is none, then the
            // attack range, which itself may be a temp override. dmgRange must be non-null when no
            // temp range is set.
            if (tempDmgRange != null)
            {
                return tempDmgRange;
            }

            if (dmgRange.type != RangeDefine.RangeType.none)
            {
                return dmgRange;
            }

            return GetAtkRange();
        }

        /// <summary>
        /// 设置技能攻击范围
        /// </summary>
        public void SetTempAtkRange(RangeInfo range)
        {
            tempAtkRange = range;
        }

        /// <summary>
        /// 设置技能伤害范围
        /// </summary>
        public void SetTempDmgRange(RangeInfo range)
        {
            tempDmgRange = range;
        }

        protected void SetTempRange(RangeInfo range)
        {
            // Only overrides the attack range. The damage range is not touched.
            SetTempAtkRange(range);
        }

        /// <summary>
        /// 改变释放次数
        /// </summary>
        protected void ChangeTriggerNum(int value)
        {
            // Skills whose rel_type is not trigger ignore this call. Example: with max_trigger_num
            // 3 and triggerNum 2, adding 5 gives 7, which is clamped to 3; subtracting 4 from 2
            // gives -2, which is clamped to 0.
            if (baseConfig.rel_type != (int)BattleDefine.SkillRelType.trigger)
                return;

            triggerNum += value;
            int maxTriggerNum = config.max_trigger_num;

            if (triggerNum > maxTriggerNum)
            {
                triggerNum = maxTriggerNum;
            }
            else if (triggerNum < 0)
            {
                triggerNum = 0;
            }
        }

        /// <summary>
        /// 设置释放次数
        /// </summary>
        public void SetTriggerNum(int value)
        {
            // Same rel_type check and the same clamp as ChangeTriggerNum, but it assigns the value
            // instead of adding it. For example, setting 10 with a maximum of 3 stores 3.
            if (baseConfig.rel_type != (int)BattleDefine.SkillRelType.trigger)
                return;

            triggerNum = value;
            int maxTriggerNum = config.max_trigger_num;

            if (triggerNum > maxTriggerNum)
            {
                triggerNum = maxTriggerNum;
            }
            else if (triggerNum < 0)
            {
                triggerNum = 0;
            }
        }

        public void SetTriggerPassiveId(int passiveId)
        {
            triggerPassiveId = passiveId;
        }

        public int GetTriggerPassiveId()
        {
            return triggerPassiveId;
        }

        /// <summary>
        /// 设置/取消开关
        /// </summary>
        public void SetForceDisable(bool flag)
        {
            // Sets both flags. SetDisable below changes only isDisable, and IsDisable reads only
            // isDisable.
            isDisable = flag;
            isForceDisable = flag;
        }

        public void SetDisable(bool flag)
        {
            isDisable = flag;
        }

        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool IsDisable()
        {
            return isDisable;
        }

        public bool AllowQuickFindTarget()
        {
            // Only a config value of exactly 1 enables quick target finding.
            return config.quick_find_target == 1;
        }

        /// <summary>
        /// 获取目标数量
        /// </summary>
        public int GetTargetNum(bool? isStartOneFix = null)
        {
            // The config target count, or tempTargetNum when that is non-zero, plus a roll bonus
            // and extraTargetNum. Example: target_num 3 and "probTarget" [30, 2]; a call with true
            // rolls 1 to 100, and a roll of 30 or less stores startOneFix 2, giving
            // 3+2+extraTargetNum.
            int ret = config.target_num;
            if (tempTargetNum != 0)
            {
                ret = tempTargetNum;
            }

            if (isStartOneFix == true)
            {
                startOneFix = 0;
                // Each call with true resets startOneFix first, so a new roll replaces the old
                // bonus rather than adding to it. The "probTarget" list needs at least two
                // entries: a threshold and a bonus.
                List<int> values = GetSkillParamsArrayInt("probTarget");
                if (values != null && BattleHelper.Random(1, 100) <= values[0])
                {
                    startOneFix = startOneFix + values[1];
                }
            }
            // With false the stored roll is ignored. With null or true the stored startOneFix is
            // added, so calls with null repeat the result of the last roll.
            int startFixValue = 0;
            if (isStartOneFix == false)
            {
                startFixValue = 0;
            }
            else
            {
                startFixValue = startOneFix;
            }

            ret = ret + startFixValue + extraTargetNum;
            return ret;
        }

        /// <summary>
        /// 设置临时目标数
        /// </summary>
        public void SetTempTargetNum(int num)
        {
            tempTargetNum = num;
        }

        /// <summary>
        /// 每回合攻击目标数量
        /// </summary>
        public int GetAtkNum()
        {
            // A non-zero tempAtkNum wins. A config atk_num of -1 means the skill hits as many
            // targets as GetTargetNum() returns with null, which reuses the last stored roll
            // bonus.
            if (tempAtkNum != 0)
            {
                return tempAtkNum;
            }
            if (config.atk_num == -1)
            {
                return GetTargetNum();
            }
            return config.atk_num;
        }

        /// <summary>
        /// 设置每回合攻击目标数量
        /// </summary>
        public void SetTempAtkNum(int num)
        {
            tempAtkNum = num;
        }

        /// <summary>
        /// 获取子弹数
        /// </summary>
        public int GetBulletNum(bool check = false)
        {
            // Passing check=true skips the random extra bullet, so the call has no random side
            // effect. Example: bullet_num 2 and "bulletProb" 25 return 3 whenever
            // BattleHelper.ProbPctValue(25) succeeds, and 2 otherwise.
            int extBulletNum = 0;
            // 子弹有概率增加
            if (!check)
            {
                int probBulletNum = GetSkillParamsInt("bulletProb");
                if (probBulletNum != 0 && BattleHelper.ProbPctValue(probBulletNum))
                {
                    extBulletNum++;
                }
            }

            int bulletNum = 0;

            // The possible extra bullet is added on top of either source, the temp override or the
            // config value.
            if (tempBulletNum != 0)
            {
                bulletNum = tempBulletNum + extBulletNum;
            }
            else
            {
                bulletNum = config.bullet_num + extBulletNum;
            }
            return bulletNum;
        }

        /// <summary>
        /// 设置子弹数
        /// </summary>
        public void SetTempBulletNum(int num)
        {
            tempBulletNum = num;
        }

        /// <summary>
        /// 获取表现ID
        /// </summary>
        protected int GetPlayId()
        {
            // A non-zero tempPlayId wins over the config's play_id.
            if (tempPlayId != 0)
            {
                return tempPlayId;
            }
            return config.play_id;
        }

        /// <summary>
        /// 通过id技能表现
        /// </summary>
        public void SetTempPlayId(int playId)
        {
            // Any call flags a skill-tree reload, including a call with 0, which makes GetPlayId
            // return to the config value.
            tempPlayId = playId;
            needReloadSkillTree = true;
        }

        /// <summary>
        /// 获取间隔时间
        /// </summary>
        public int GetIntervalTime()
        {
            // A non-zero tempIntervalTime wins over the config's interval_time.
            if (tempIntervalTime != 0)
            {
                return tempIntervalTime;
            }

            return config.interval_time;
        }

        /// <summary>
        /// 设置间隔时间
        /// </summary>
        public void SetTempIntervalTime(int time)
        {
        }

        /// <summary>
        /// 获取冷却时间
        /// </summary>
        public int GetCoolingTime()
        {
            // factor is per mille, with 1000 meaning no change. Example for 5000 cooling: factor
            // 1250 gives 5000*1000/1250 = 4000, while factor 800 gives 5000 + 5000*200/1000 =
            // 6000, using integer division through IntMath.Divide.
            int coolingTime = tempCoolingTime != 0 ? tempCoolingTime : config.cooling_time;
            if (bindEntity != null)
            {
                //加快CD等于提高攻速
                int factor = bindEntity.GetSkillCoolingTimeFactor(skillId);
                if (factor != 1000)
                {
                    if (factor > 1000)
                    {
                        coolingTime = IntMath.Divide((coolingTime * 1000), factor);
                    }
                    else
                    {
                        coolingTime = coolingTime + IntMath.Divide(coolingTime * (1000 - factor), 1000);
                    }
                }
            }
            return coolingTime;
        }

        /// <summary>
        /// 设置冷却时间
        /// </summary>
        public void SetTempCoolingTime(int coolTime)
        {
            tempCoolingTime = coolTime;
        }

        /// <summary>
        /// 预备冷却时间
        /// </summary>
        public int GetPreCoolingTime()
        {
            // A non-zero tempPreCoolingTime wins over the config's pre_cooling_time.
            if (tempPreCoolingTime != 0)
            {
                return tempPreCoolingTime;
            }
            return config.pre_cooling_time;
        }

        /// <summary>
        /// 设置预备冷却时间
        /// </summary>
        protected void SetTempPreCoolingTime(int coolTime)
        {
            tempPreCoolingTime = coolTime;
        }

        /// <summary>
        /// 技能表现持续时间
        /// </summary>
        protected int GetLastingTime()
        {
            return lastingTime;
        }

        /// <summary>
        /// 设置特效持续时间
        /// </summary>
        protected void SetLastingTime(int time)
        {
            lastingTime = time;
        }

        /// <summary>
        /// 技能树循环次数的变化
        /// </summary>
        public void ChangeSkillTreeLoopNum(int num)
        {
            // Adds num to the running count. Starting from zero, adding is the same as assigning,
            // so calls with 2 and then 3 leave 5.
            if (skillTreeLoopNum != 0)
            {
                skillTreeLoopNum = skillTreeLoopNum + num;
            }
            else
            {
                skillTreeLoopNum = num;
            }
        }

        /// <summary>
        /// 改变攻击半径
        /// </summary>
        public void ChangeCycleRadius(int value)
        {
            // For skill 12700 the value is ignored. Instead, each call creates every buff in
            // zhaoYunBuffIds on the entity again, sets "isWearStone" on skill 12703 if the entity
            // has it, and turns off the dragon effect of buff 1270011.
            if (skillId == 12700)
            {
                foreach (int zhaoYunBuffId in zhaoYunBuffIds)
                {
                    BuffBase.Create(zhaoYunBuffId, bindEntity);
                }

                GeometryEntitySkill skill = bindEntity.GetSkillById(12703);
                if (skill != null)
                {
                    skill.SetSkillParamsBool("isWearStone", true);
                }
                
                // The buff found here is cast to AmplifyDmgBuff, so buff 1270011 must be of that
                // type whenever it is present.
                BuffBase dragonBuff = bindEntity.GetBuffById(1270011);
                if (dragonBuff != null)
                {
                    ((AmplifyDmgBuff)dragonBuff).ChangeDragonEffect(false);
                }
            }
            else
            {
                // The value accumulates in "atkAddRadius". A fresh copy of the range takes the
                // accumulated total, while an existing temp range takes only this delta.
                ChangeSkillParamsInt("atkAddRadius", value);
                // Example: a base radius of 300 and a first call with 50 give a fresh copy with
                // 350. A second call with 20 raises the total to 70 but only adds 20 to the
                // existing temp range, giving 370.
                int atkAddRadius = GetSkillParamsInt("atkAddRadius");
                RangeInfo range = tempAtkRange;
                if (range == null)
                {
                    range = CloneUtils.Copytab(atkRange);
                }
                // Only circle ranges change size. For other types the "atkAddRadius" total still
                // grows, but no range is updated.
                if (range.type == RangeDefine.RangeType.circle)
                {
                    range.radius = range.radius + (tempAtkRange == null ? atkAddRadius : value);
                    SetTempAtkRange(range);
                    // Skill 33100 also moves its "distance" parameter by the same delta. Skill
                    // 34800 passes the delta on to each listed skill the entity owns, and each of
                    // those applies this same method to itself.
                    if (skillId == 33100)
                    {
                        ChangeSkillParamsInt("distance", value);
                    }
                    else if (skillId == 34800)
                    {
                        foreach (int jianShengSkillId in jianShengSkillIds)
                        {
                            GeometryEntitySkill skill = bindEntity.GetSkillById(jianShengSkillId);
                            if (skill != null)
                            {
                                skill.ChangeCycleRadius(value);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 改变几何体技能攻击范围 百分比； 赵子龙的神技 大范围计算
        /// </summary>
        public void ChangeGeometryAtkRangePercent(int value)
        {
            // The percent total is kept, and 100 is added to it to form the percentage passed to
            // CalPctValue; a total of 25 gives 125. The result always starts from atkRange, not
            // from the current temp range.
            ChangeSkillParamsInt("geometryAtkRangePercent", value);
            int finalValue = GetSkillParamsInt("geometryAtkRangePercent") + 100;
            RangeInfo range = CloneUtils.Copytab(atkRange);
            // Circle and sector ranges are scaled and then get the accumulated "atkAddRadius"
            // total added back. For other types the percent total changes, but the temp range does
            // not.
            if (range.type == RangeDefine.RangeType.circle || range.type == RangeDefine.RangeType.sector)
            {
                int atkAddRadius = GetSkillParamsInt("atkAddRadius");
                range.radius = BattleHelper.CalPctValue(range.radius, finalValue) + atkAddRadius;
                SetTempAtkRange(range);
            }
        }

        /// <summary>
        /// 改变方格攻击范围
        /// </summary>
        public void ChangeGridAtkRange(int value)
        {
            // Grows a Fixed-type grid range outward by the accumulated "gridAtkRange" total. Each
            // call starts again from the base atkRange cells, so repeated calls do not compound.
            ChangeSkillParamsInt("gridAtkRange", value);
            if (atkRange.type == RangeDefine.RangeType.Fixed)
            {
                int gridAtkRange = GetSkillParamsInt("gridAtkRange");
                List<List<int>> arrList = new List<List<int>>();
                RangeInfo range = new RangeInfo(atkRange.type, new DynamicValueInfo(arrList));
                Dictionary<int, Dictionary<int, bool>> dic = new Dictionary<int, Dictionary<int, bool>>();
                // dic records every cell already placed, so each cell is added to arrList only
                // once, whether it comes from the base range or from an expansion.
                foreach (List<int> posData in atkRange.range.GetArrayArrayInt())
                {
                    // Every entry in the base range must hold at least an x and a y value.
                    int baseX = posData[0];
                    int baseY = posData[1];
                    if (!dic.ContainsKey(baseX))
                    {
                        dic[baseX] = new Dictionary<int, bool>();
                    }
                    if (!dic[baseX].ContainsKey(baseY))
                    {
                        arrList.Add(new List<int>(){baseX, baseY});
                    }
                    dic[baseX][baseY] = true;
                    List<int> addX = null;
                    List<int> addY = null;
                    // On an axis where the cell sits at 0, growth goes both ways and also stays in
                    // place. Otherwise it goes only away from the origin, by the sign of the
                    // coordinate.
                    if (baseX == 0)
                    {
                        addX = new List<int>(){ -1, 0, 1};
                    }
                    else
                    {
                        addX = new List<int>()
                        {
                            baseX > 0 ? 1 : -1
                        };
                    }
                    if (baseY == 0)
                    {
                        addY = new List<int>(){ -1, 0, 1};
                    }
                    else
                    {
                        addY = new List<int>()
                        {
                            baseY > 0 ? 1 : -1
                        };
                    }
                    // Example: with gridAtkRange 1, cell (2,0) has x step {1} and y steps
                    // {-1,0,1}, which adds (3,-1), (3,0) and (3,1). With gridAtkRange 2 the x
                    // values are 3 and 4 and the y values run from -2 to 2, which adds 10 cells.
                    for (int i = 1; i <= gridAtkRange; i++)
                    {
                        foreach (int tmpX in addX)
                        {
                            int posX = baseX + tmpX * i;
                            if (!dic.ContainsKey(posX))
                            {
                                dic[posX] = new Dictionary<int, bool>();
                            }
                            Dictionary<int, bool> cacheDic = dic[posX];
                            for (int j = 1; j <= gridAtkRange; j++)
                            {
                                foreach (int tmpY in addY)
                                {
                                    // A cell that is already present, such as the base cell itself
                                    // when both steps are 0, is skipped.
                                    int posY = baseY + tmpY * j;
                                    if (!cacheDic.ContainsKey(posY))
                                    {
                                        cacheDic[posY] = true;
                                        arrList.Add(new List<int>(){posX, posY});
                                    }
                                }
                            }
                        }
                    }
                }
                // The rebuilt range becomes the attack override. A gridAtkRange total of 0 or less
                // reproduces the base cells with duplicates removed.
                SetTempAtkRange(range);
            }
        }

        /// <summary>
        /// 完全改变里格攻击范围
        /// </summary>
        public void ChangeGridAtkRangeCompletely(List<List<int>> range)
        {
            // Applies only when the base range is Fixed. Only the first two values of each entry
            // are copied, and the "gridAtkRange" total is ignored.
            if (atkRange.type == RangeDefine.RangeType.Fixed)
            {
                List<List<int>> arrList = new List<List<int>>();
                RangeInfo newRange = new RangeInfo(atkRange.type, new DynamicValueInfo(arrList));
                foreach (List<int> posData in range)
                {
                    arrList.Add(new List<int>(){posData[0], posData[1]});
                }
                SetTempAtkRange(newRange);
            }
        }

        /// <summary>
        /// 改变伤害的高度 百分比
        /// </summary>
        public void ChangeDmgHeightPercent(int value)
        {
            // Scales the base dmgRange height by 100 plus the accumulated height and range percent
            // totals; totals of 20 and 10 give 130. The copy keeps any other fields of the current
            // damage range.
            ChangeSkillParamsInt("dmgHeightPercent", value);
            int finalValue = GetSkillParamsInt("dmgHeightPercent") + 100;
            int dmgRangePercent = GetSkillParamsInt("dmgRangePercent");
            RangeInfo range = CloneUtils.Copytab(GetDmgRange());
            if (range.type == RangeDefine.RangeType.obb)
            {
                int baseHeight = dmgRange.height;
                range.height = BattleHelper.CalPctValue(baseHeight, finalValue + dmgRangePercent);
                //缓存值
                range.tempBaseWidth = range.width;
                // The width and height stored here are the sizes before the final percent.
                // ChangeFinalDmgRangePercent(0) below reapplies the final percent on top of them.
                range.tempBaseHeight = range.height;
                SetTempDmgRange(range);
            }

            // Runs for every range type, so the final percent stays applied even when this method
            // changed nothing.
            ChangeFinalDmgRangePercent(0);
        }

        /// <summary>
        /// 改变伤害的宽度 百分比
        /// </summary>
        public void ChangeDmgWidthPercent(int value)
        {
            // Same steps as the height version, but for width: the base dmgRange width is scaled
            // by 100 plus the width and range percent totals.
            ChangeSkillParamsInt("dmgWidthPercent", value);
            int finalValue = GetSkillParamsInt("dmgWidthPercent") + 100;
            int dmgRangePercent = GetSkillParamsInt("dmgRangePercent");
            RangeInfo range = CloneUtils.Copytab(GetDmgRange());
            if (range.type == RangeDefine.RangeType.obb)
            {
                int baseWidth = dmgRange.width;
                range.width = BattleHelper.CalPctValue(baseWidth, finalValue + dmgRangePercent);
                //缓存值
                range.tempBaseWidth = range.width;
                range.tempBaseHeight = range.height;
                SetTempDmgRange(range);
            }
            ChangeFinalDmgRangePercent(0);
        }

        /// <summary>
        /// 改变伤害范围 百分比
        /// </summary>
        public void ChangeDmgRangePercent(int value)
        {
            // Scales the base dmgRange by 100 plus the range percent total. For obb ranges the
            // height also adds the height percent total, so range 20 and height 10 give width at
            // 120 and height at 130.
            ChangeSkillParamsInt("dmgRangePercent", value);
            int finalValue = GetSkillParamsInt("dmgRangePercent") + 100;
            int dmgHeightPercent = GetSkillParamsInt("dmgHeightPercent");
            RangeInfo range = CloneUtils.Copytab(GetDmgRange());

            if (range.type == RangeDefine.RangeType.circle || range.type == RangeDefine.RangeType.sector)
            {
                int baseRadius = dmgRange.radius;
                int baseOffset = dmgRange.offset;
                range.radius = BattleHelper.CalPctValue(baseRadius, finalValue);
                // A zero offset is left at zero and never scaled.
                if (baseOffset != 0)
                {
                    range.offset = BattleHelper.CalPctValue(baseOffset, finalValue);
                }
                //缓存值
                range.tempBaseRadius = range.radius;
                range.tempBaseOffset = range.offset;
                SetTempDmgRange(range);
            }
            else if (range.type == RangeDefine.RangeType.obb)
            {
                int baseWidth = dmgRange.width;
                int baseHeight = dmgRange.height;
                int baseOffset = dmgRange.offset;
                range.width = BattleHelper.CalPctValue(baseWidth, finalValue);
                range.height = BattleHelper.CalPctValue(baseHeight, finalValue + dmgHeightPercent);

                if (baseOffset != 0)
                {
                    range.offset = BattleHelper.CalPctValue(baseOffset, finalValue);
                }
                //缓存值
                range.tempBaseWidth = range.width;
                range.tempBaseHeight = range.height;
                range.tempBaseOffset = range.offset; 
                SetTempDmgRange(range);
            }
            ChangeFinalDmgRangePercent(0);
        }

        /// <summary>
        /// 改变最终伤害范围 百分比
        /// </summary>
        public void ChangeFinalDmgRangePercent(int value)
        {
            // Computes each base from the cached tempBase value, then from the range's own current
            // value, then from the config dmgRange, using zero at each step to mean "not set".
            ChangeSkillParamsInt("finalDmgRangePercent", value);
            int finalValue = GetSkillParamsInt("finalDmgRangePercent") + 100;
            RangeInfo range = CloneUtils.Copytab(GetDmgRange());

            if (range.type == RangeDefine.RangeType.circle || range.type == RangeDefine.RangeType.sector)
            {
                // Example: a cached radius of 200 and a final total of 50 give 150% of 200. A
                // later total of 60 gives 160% of 200 again, not of 300.
                int baseRadius = range.tempBaseRadius == 0 ? range.radius : range.tempBaseRadius;
                baseRadius = baseRadius == 0 ? dmgRange.radius : baseRadius;
                int baseOffset = range.tempBaseOffset == 0 ? range.offset : range.tempBaseOffset;
                baseOffset = baseOffset == 0 ? dmgRange.offset : baseOffset;
                range.radius = BattleHelper.CalPctValue(baseRadius, finalValue);
                if (baseOffset != 0)
                {
                    range.offset = BattleHelper.CalPctValue(baseOffset, finalValue);
                }
                SetTempDmgRange(range);
            }
            else if (range.type == RangeDefine.RangeType.obb)
            {
                // obb ranges get the same treatment for width, height and offset. Their height
                // uses only the final percent here, because the height-specific totals are already
                // part of the cached base.
                int baseWidth = range.tempBaseWidth == 0 ? range.width  : range.tempBaseWidth;
                baseWidth = baseWidth == 0 ? dmgRange.width : baseWidth; 
                int baseHeight = range.tempBaseHeight == 0 ? range.height : range.tempBaseHeight;
                baseHeight = baseHeight == 0 ? dmgRange.height : baseHeight;
                int baseOffset = range.tempBaseOffset == 0 ? range.offset : range.tempBaseOffset;
                baseOffset = baseOffset == 0 ? dmgRange.offset : baseOffset;;
                range.width = BattleHelper.CalPctValue(baseWidth, finalValue);
                range.height = BattleHelper.CalPctValue(baseHeight, finalValue);

                if (baseOffset != 0)
                {
                    range.offset = BattleHelper.CalPctValue(baseOffset, finalValue);
                }
                SetTempDmgRange(range);
            }
        }
        
        /// <summary>
        /// 改变伤害范围角度 百分比
        /// 只针对扇形范围 并且一次性的
        /// </summary>
        public void ChangeDmgRangeAnglePercent(int value)
        {
            // Sector ranges only. The angle is rebuilt from the base dmgRange angle, and no cached
            // base is kept for it.
            ChangeSkillParamsInt("dmgRangeAnglePercent", value);
            int finalValue = GetSkillParamsInt("dmgRangeAnglePercent") + 100;
            RangeInfo range = CloneUtils.Copytab(GetDmgRange());
            if (range.type == RangeDefine.RangeType.sector)
            {
                int baseAngle = dmgRange.angle;
                range.angle = BattleHelper.CalPctValue(baseAngle, finalValue);
                SetTempDmgRange(range);
            }
        }


        /// <summary>
        /// 设置技能参数
        /// </summary>
        public void SetSkillParamsInt(string key, int value)
        {
            // All the typed setters replace any previous value for the key and then run
            // AfterSetSkillParams. This overload and SetSkillParamsBool store the value exactly as
            // passed, with no conversion.
            DynamicValueInfo info = new DynamicValueInfo(value);
            skillParams[key] = info;
            AfterSetSkillParams(key, info);
        }

        /// <summary>
        /// 设置技能参数
        /// </summary>
        public void SetSkillParamsInt(string key, bool value)
        {
            DynamicValueInfo info = new DynamicValueInfo(value);
            skillParams[key] = info;
            AfterSetSkillParams(key, info);
        }

        /// <summary>
        /// 设置技能参数
        /// </summary>
        public void SetSkillParamsString(string key, string value)
        {
            DynamicValueInfo info = new DynamicValueInfo(value);
            skillParams[key] = info;
            AfterSetSkillParams(key, info);
        }

        /// <summary>
        /// 设置技能参数
        /// </summary>
        public void SetSkillParamsBool(string key, bool value)
        {
            DynamicValueInfo info = new DynamicValueInfo(value);
            skillParams[key] = info;
            AfterSetSkillParams(key, info);
        }

        /// <summary>
        /// 设置技能参数
        /// </summary>
        public void SetSkillParamsFloat(string key, float value)
        {
            DynamicValueInfo info = new DynamicValueInfo(value);
            skillParams[key] = info;
            AfterSetSkillParams(key, info);
        }

        /// <summary>
        /// 设置技能参数
        /// </summary>
        public void SetSkillParamsArrayInt(string key, List<int> value)
        {
            DynamicValueInfo info = new DynamicValueInfo(value);
            skillParams[key] = info;
            AfterSetSkillParams(key, info);
        }

        /// <summary>
        /// 设置技能参数
        /// </summary>
        public void SetSkillParamsArrayArrayInt(string key, List<List<int>> value)
        {
            var info = new DynamicValueInfo(value);
            skillParams[key] = info;
            AfterSetSkillParams(key, info);
        }

        /// <summary>
        /// A null value removes the key without running AfterSetSkillParams. A non-null value is
        /// stored as the same object that the caller passed in.
        /// </summary>
        public void SetSkillParamsObject(string key, DynamicValueInfo value)
        {
            if (value == null)
            {
                if (skillParams.ContainsKey(key))
                {
                    skillParams.Remove(key);
                }
            }
            else
            {
                skillParams[key] = value;
                AfterSetSkillParams(key, value);
            }
        }

        /// <summary>
        /// Only "aryTargetPos" and "aryTargetCallback" have a conversion. Any other key trips the
        /// assertion. A null object removes the key.
        /// </summary>
        public void SetSkillParamsObject(string key, System.Object obj)
        {
            if (obj == null)
            {
                if (skillParams.ContainsKey(key))
                {
                    skillParams.Remove(key);
                }
            }
            else
            {
                DynamicValueInfo info = new DynamicValueInfo();
                if (key == "aryTargetPos")
                {
                    info.SetArrayVInt3(obj);
                }
                else if (key == "aryTargetCallback")
                {
                    info.SetArrayAction(obj);
                }
                else
                {
                    AssertExUtils.IsTrue(false, "此key[{0}]要实现对应的类型", key);
                }
                skillParams[key] = info;
                AfterSetSkillParams(key, info);
            }
        }

        /// <summary>
        /// Runs after every Set... call except the null-removal paths; ChangeSkillParams... does
        /// not trigger it. Only "summonResourceParam" has an effect here.
        /// </summary>
        private void AfterSetSkillParams(string key, DynamicValueInfo value)
        {
            switch (key)
            {
                case "summonResourceParam":
                {
                    // Needs at least one summoned child and a matching resource element. Each
                    // child then receives buff 210010 carrying that element's model, skin and anim
                    // ids.
                    List<BattleBaseEntity> childEntitys = bindEntity.GetSummonChildEntitys();
                    if (childEntitys.Count > 0)
                    {
                        BattleDefine.HeroSummonResourceElement element = BattleUtils.GetHeroSummonResourceByParam(bindEntity.entityData.baseId, value.GetArrayInt());
                        if (element != null)
                        {
                            foreach (BattleBaseEntity childEntity in childEntitys)
                            {
                                BuffBase.Create(210010, childEntity, new Dictionary<string, object>()
                                {
                                    { "modelId", element.modelId },
                                    { "skinId", element.skinId},
                                    { "animId", element.animId},
                                });
                            }
                        }
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 改变技能参数
        /// </summary>
        public void ChangeSkillParamsInt(string key, int value)
        {
            // An existing entry is updated in place, so anyone holding that DynamicValueInfo sees
            // the new total. A missing key starts at value; for example, +5 and then -2 leaves 3.
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                info.SetInt(info.GetInt() + value);
            }
            else
            {
                skillParams[key] = new DynamicValueInfo(value);
            }
        }

        /// <summary>
        /// 改变技能参数
        /// </summary>
        public void ChangeSkillParamsFloat(string key, float value)
        {
            // Same in-place accumulation as the int version, but for float values.
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                info.SetFloat(info.GetFloat() + value);
            }
            else
            {
                skillParams[key] = new DynamicValueInfo(value);
            }
        }

        public bool ExistsSkillParams(string key)
        {
            return skillParams.ContainsKey(key);
        }

        public DynamicValueInfo GetSkillParamsDynamicObject(string key)
        {
            // Returns the stored object itself, or null when the key is missing.
            // GetSkillParamsObject below behaves the same way.
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// 获取技能参数
        /// </summary>
        public DynamicValueInfo GetSkillParamsObject(string key)
        {
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info;
            }
            return null;
        }

        /// <summary>
        /// 获取技能参数
        /// </summary>
        public List<Action> GetSkillParamsListAction(string key)
        {
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.GetArrayAction();
            }

            return null;
        }

        /// <summary>
        /// 获取技能参数
        /// </summary>
        public List<VInt3> GetSkillParamsListInt3(string key)
        {
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.GetArrayVInt3();
            }
            return null;
        }

        /// <summary>
        /// 技能参数是否为整数
        /// </summary>
        public bool IsSkillParamsInt(string key, int defaultValue = 0)
        {
            // Reports false when the key is missing. defaultValue plays no part in the result.
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.IsInt();
            }
            return false;
        }

        /// <summary>
        /// 获取技能参数
        /// </summary>
        public int GetSkillParamsInt(string key, int defaultValue = 0)
        {
            // Returns defaultValue only when the key is missing. A present key is read through
            // GetInt whatever kind of value it holds.
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.GetInt();
            }
            return defaultValue;
        }

        /// <summary>
        /// 获取技能参数
        /// </summary>
        public bool GetSkillParamsBool(string key, bool defaultValue = false)
        {
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.GetBool();
            }
            return defaultValue;
        }

        /// <summary>
        /// 获取技能参数
        /// </summary>
        public float GetSkillParamsFloat(string key)
        {
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.GetFloat();;
            }
            // A missing key reads as 0.
            return 0; 
        }

        /// <summary>
        /// 获取技能参数
        /// </summary>
        public string GetSkillParamsString(string key)
        {
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.GetString();
            }
            return null;
        }

        public List<int> GetSkillParamsArrayInt(string key)
        {
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.GetArrayInt();
            }
            return null;
        }

        public List<List<int>> GetSkillParamsArrayArrayInt(string key)
        {
            if (skillParams.TryGetValue(key, out DynamicValueInfo info))
            {
                return info.GetArrayArrayInt();
            }

            return null;
        }

        /// <summary>
        /// 设置概率参数
        /// </summary>
        public void SetProbSkillParams(string key, int value, int prob)
        {
            // A zero value or a zero probability deletes the entry. For "targetNum" it also clears
            // any bonus that an earlier roll granted.
            if (value == 0 || prob == 0)
            {
                if (probSkillParams.ContainsKey(key))
                {
                    probSkillParams.Remove(key);
                }
                if (key == "targetNum")
                {
                    extraTargetNum = 0;
                }
            }
            else
            {
                // A new entry overwrites the old one and is rolled at once, so the bonus takes
                // effect before the next GetTargetNum.
                Dictionary<string, int> info = new Dictionary<string, int>();
                info["prob"] = prob;
                info["value"] = value;
                probSkillParams[key] = info;
                ComputeProbSkillParams(key);
            }
        }

        /// <summary>
        /// 获取概率参数
        /// </summary>
        public Dictionary<string, int> GetProbSkillParams(string key)
        {
            if (probSkillParams.TryGetValue(key, out Dictionary<string, int> info))
            {
                return info;
            }
            return null;
        }

        public void ComputeProbSkillParams(string key = null)
        {
            // A null key re-rolls every known entry, and only "targetNum" is handled. Each call
            // makes a fresh ProbPctValue(prob) roll that either grants value extra targets or
            // resets the bonus to 0.
            if (key == null || key == "targetNum")
            {
                Dictionary<string, int> info = GetProbSkillParams("targetNum");
                // When no "targetNum" entry exists, extraTargetNum is left unchanged.
                if (info != null)
                {
                    int prob = info["prob"];
                    int value = info["value"];

                    if (BattleHelper.ProbPctValue(prob))
                    {
                        extraTargetNum = value;
                    }
                    else
                    {
                        extraTargetNum = 0;
                    }
                }
            }
        }

        /// <summary>
        /// 设置技能释放开始位置
        /// </summary>
        public void SetBeginPos(VInt3 pos)
        {
            // Plain stores for the release position and direction. They are not reset when the
            // level changes.
            tempBeginPos = pos;
        }

        /// <summary>
        /// 获取技能释放开始位置
        /// </summary>
        public VInt3 GetBeginPos()
        {
            return tempBeginPos;
        }

        /// <summary>
        /// 设置技能释放目标位置
        /// </summary>
        public void SetTargetPos(VInt3 pos)
        {
            tempTargetPos = pos;
        }

        /// <summary>
        /// 获取技能释放目标位置
        /// </summary>
        protected VInt3 GetTargetPos()
        {
            return tempTargetPos;
        }

        /// <summary>
        /// 设置技能释放开始方向
        /// </summary>
        public void SetBeginDir(VInt3 dir)
        {
            tempBeginDir = dir;
        }

        /// <summary>
        /// 获取技能释放开始方向
        /// </summary>
        public VInt3 GetBeginDir()
        {
            return tempBeginDir;
        }

        /// <summary>
        /// 添加目标过滤
        /// </summary>
        protected void AddTargetFilter(SkillTargetFilterInfo param)
        {
            // Appends to this instance's filter list. UpgradeSkillLevel rebuilds the list from
            // config, which drops filters added at runtime.
            targetFilter.Add(param);
        }

        /// <summary>
        /// 添加排除实体ID过滤
        /// </summary>
        public void AddTargetFilterByEntityId(int entityId)
        {
            // Builds a filter that excludes one entity id from target selection.
            SkillTargetFilterInfo param = new SkillTargetFilterInfo();
            param.过滤 = "排除实体ID";
            param.实体ID = entityId;
            AddTargetFilter(param);
        }

        /// <summary>
        /// 目标过滤器
        /// </summary>
        public List<SkillTargetFilterInfo> GetTargetFilter()
        {
            // Returns the live list, so a caller's changes alter this skill's filtering.
            return targetFilter;
        }

        /// <summary>
        /// 攻击实体id
        /// </summary>
        public void SetLastAtkEntityId(int entityId)
        {
            lastAtkEntityId = entityId;
        }

        /// <summary>
        /// 攻击实体id
        /// </summary>
        public int GetLastAtkEntityId()
        {
            return lastAtkEntityId;
        }

        /// <summary>
        /// 设置技能树参数
        /// </summary>
        public void SetSkillTreeParams(int skillTreeId, string key, System.Object value)
        {
            // Creates the per-tree dictionary on first use. The value stored under an existing
            // tree id must already be a Dictionary<string, object>, or the cast fails.
            if (skillTreeNodeParams.TryGetValue(skillTreeId, out System.Object paramsObj) == false)
            {
                paramsObj = new Dictionary<string, System.Object>();
                skillTreeNodeParams[skillTreeId] = paramsObj;
            }
            ((Dictionary<string, System.Object>)paramsObj)[key] = value;
        }

        /// <summary>
        /// 获取技能树参数
        /// </summary>
        protected System.Object GetSkillTreeParams(int skillTreeId, string key)
        {
            // Returns null when either the tree id or the key is missing.
            if (skillTreeNodeParams.TryGetValue(skillTreeId, out System.Object paramsObj))
            {
                if (((Dictionary<string, System.Object>)paramsObj).TryGetValue(key, out System.Object info))
                {
                    return info;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// 获取技能树参数
        /// </summary>
        protected System.Object GetSkillTreeParamsInt(int skillTreeId, string key)
        {
            // Returns a boxed int, or 0 when either level of the lookup is missing. A stored value
            // that is not an int makes the cast fail.
            if (skillTreeNodeParams.TryGetValue(skillTreeId, out System.Object paramsObj))
            {
                if (((Dictionary<string, System.Object>)paramsObj).TryGetValue(key, out System.Object info))
                {
                    return (int)info;
                }
                return 0;
            }
            return 0;
        }

        /// <summary> 
        /// 设置技能树节点参数
        /// </summary>
        public void SetSkillTreeNodeParams(int key, System.Object value)
        {
            // Writes into the same dictionary the tree-param methods use, and replaces any
            // per-tree dictionary already stored under that id.
            skillTreeNodeParams[key] = value;
        }

        /// <summary>
        /// 获取技能树节点参数
        /// </summary>
        public Dictionary<int, System.Object> GetSkillTreeNodeParams()
        {
            return skillTreeNodeParams;
        }

        public void AddWaitResetSkillTreeParams(string key, DynamicValueInfo value, DynamicValueInfo lastSetValue)
        {
            // Records a key, its value and the value it was last set to. The getter returns the
            // same live list.
            waitResetSkillTreeParams.Add(new WaitResetSkillTreeParamsElement()
            {
                key = key,
                value = value,
                lastSetValue = lastSetValue
            });
        }

        /// <summary>
        /// 获取待删除的属性
        /// </summary>
        public List<WaitResetSkillTreeParamsElement> GetWaitResetSkillTreeParams()
        {
            return waitResetSkillTreeParams;
        }

        /// <summary>
        /// 跟随实体
        /// </summary>
        public void SetFollowEntity(BattleBaseAtkEntity entity)
        {
            followEntity = entity;
        }

        public BattleBaseAtkEntity GetFollowEntity()
        {
            return followEntity;
        }

        /// <summary>
        /// 衍生实体
        /// </summary>
        public void SetDeriveEntity(IEntityAble entity)
        {
            deriveEntity = entity;
        }

        public IEntityAble GetDeriveEntity()
        {
            return deriveEntity;
        }

        public bool IsNotTargetRelease()
        {
            // True when either the runtime flag or the config's not_target_rel equal to 1 says so.
            // Clearing the runtime flag cannot override the config.
            return isNotTargetRelease || baseConfig.not_target_rel == 1;
        }

        protected void SetNotTargetRelease(bool flag)
        {
            isNotTargetRelease = flag;
        }

        /// <summary>
        /// 追踪技能释放
        /// </summary>
        public void SetTrackSkillId(int skillId)
        {
            trackSkillId = skillId;
        }

        /// <summary>
        /// 炸弹间隔时间
        /// </summary>
        public void SetAtkEntityIntervalTime(int time)
        {
            // Plain stores into public fields that the attack-entity timing reads. Nothing in this
            // class uses them.
            atkEntityIntervalTime = time;
        }

        /// <summary>
        /// 特定次数完成后执行2
        /// </summary>
        public void SetAtkEntityIntervalTimeTriggerCount(int count)
        {
            atkEntityIntervalTimeTriggerCount = count;
        }

        /// <summary>
        /// 炸弹弹道提前结束时间
        /// </summary>
        public void SetAtkEntityEndBeforeTime(int time)
        {
            atkEntityEndBeforeTime = time;
        }

        /// <summary>
        /// 炸弹投射提前开始时间
        /// </summary>
        public void SetAtkEntityMoveBeginIntervalTime(int time)
        {
            atkEntityMoveBeginIntervalTime = time;
        }
        
        public void SetAtkEntityMarkParam(MarkParam markParam)
        {
            this.markParam = markParam;
        }

        public Game.BussinessData.SkillInfo GetBaseConfig()
        {
            return baseConfig;
        }

        public SkillLevInfo GetConfig()
        {
            return config;
        }

        /// <summary>
        /// Does nothing here. Subclasses can override it.
        /// </summary>
        public virtual void ComputeCoolingTime()
        {
        }

        /// <summary>
        /// Four consecutive value bands — 1–100, 101–300, 301–500 and 501–700 — each with its own
        /// ratio, shared as one static array by all instances.
        /// </summary>
        protected static BigSkillRatioElement[] dicBigSkillRatio = new BigSkillRatioElement[]
        {
            new BigSkillRatioElement()
            {
                startValue = 1,
                endValue = 100,
                ratio = 1,
            },
            new BigSkillRatioElement()
            {
                startValue = 101,
                endValue = 300,
                ratio = 0.3f,
            },
            new BigSkillRatioElement()
            {
                startValue = 301,
                endValue = 500,
                ratio = 0.2f,
            },
            new BigSkillRatioElement()
            {
                startValue = 501,
                endValue = 700,
                ratio = 0.1f,
            },
        };
    }
}
