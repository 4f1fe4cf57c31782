/*
 * Models one triggered passive effect attached to a battle entity, built from passive config data
 * and run by the battle loop. Create either reuses or stacks an existing passive with the same id
 * on the entity, or builds a new one in the order Init, ParseCond, CreateAppend, OnAwake, and then
 * registers it with the entity and with the entity proxy. When its condition object fires,
 * CondComplete checks the disable flags, the execute cap and the pre-conditions, then Execute
 * picks targets and runs each configured action on them. UpdateLogic advances the condition each
 * tick and flags the passive for removal once the execute cap is reached. Remove flags, disable
 * flags and resets reach appended child passives through appendPassives.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using LuaInterface;
using UnityEngine;

namespace Game.Bussiness
{
    public class Passive : BaseClass //for lua
    {
        /// <summary>
        /// Counter behind GetUniqueId. ResetUniqueId sets it back to zero, so numbering starts
        /// again at 1.
        /// </summary>
        private static int uniqueId = 0;
        /// <summary>
        /// Shared single instance, so a change made to it is seen by every user of it.
        /// </summary>
        public static Dictionary<string, DynamicValueInfo> EmptyPassiveCondCallParam1 = new Dictionary<string, DynamicValueInfo>();
        /// <summary>
        /// Shared single instance, so a change made to it is seen by every user of it.
        /// </summary>
        public static BattleEventCallParam EmptyPassiveCondCallParam2 = new BattleEventCallParam();
        /// <summary>
        /// Taken when the field initializer runs for each new instance: the first Passive after a
        /// reset gets 1, the next gets 2.
        /// </summary>
        public int id = GetUniqueId();
        public int passiveId;
        public BattleBaseEntity bindEntity;
        public PassiveInfo config;

        /// <summary>
        /// Per-instance copies of the configured actions. Init, and Create when stacking, write
        /// "Buff数值倍率" into these entries.
        /// </summary>
        public List<Dictionary<string, DynamicValueInfo>> actions = new List<Dictionary<string, DynamicValueInfo>>();
        /// <summary>
        /// Stays null when the config has no "条件" entry. Create then fires the passive once,
        /// straight away.
        /// </summary>
        public PassiveCondBase condition;

        /// <summary>
        /// Child passives built from config.appends. SetRemove and SetDisable pass their flags down
        /// to them.
        /// </summary>
        protected List<Passive> appendPassives = new List<Passive>();

        /// <summary>
        /// Sum of the deltas passed to UpdateLogic while the passive is not removed.
        /// </summary>
        protected int realTime = 0;
        protected bool isRemove = false;
        /// <summary>
        /// Guards RemoveEntityPassive so the entity is asked to drop this passive id only once.
        /// </summary>
        protected bool isRemoveEntity = false;
        public int frame = BattleDefine.logicFrame;//每多少帧判定一次，目前用于地形破坏寻敌
        public Dictionary<string, DynamicValueInfo> condParam;
        public PassivePreConditionInfo preConds;
        public RangeInfo range;
        /// <summary>
        /// Ignore means PreComplete is evaluated on every trigger. True skips the pre-condition
        /// list and passes. Any other value skips it and fails.
        /// </summary>
        public OptResult preConditionResult = OptResult.Ignore;
        /// <summary>
        /// Incremented at the start of every Execute, even when no target is then found.
        /// </summary>
        public int executeNum = 0;
        protected bool isDisable = false;
        protected bool isForceDisable = false;
        public int attachSkillId;
        public Dictionary<string, object> param;
        public int rogueId;
        public bool isCountRogueEarning;
        public int repeatProp;
        /// <summary>
        /// Copied from config.max_num. Zero means there is no cap (see MaxExecuteNum).
        /// </summary>
        public int maxExecuteNum = 0;
        /// <summary>
        /// Number of extra Execute calls made when CheckPropRepeat succeeds.
        /// </summary>
        private int repeatNum;
        /// <summary>
        /// Set on an old removed passive when Create builds a replacement with the same id, so the
        /// old one's Remove leaves the skill settings and the entity registration alone.
        /// </summary>
        public bool isReload;
        public int rangeStep;
        public bool isWeaponSkinPassive = false;

        private HashSet<int> dicSplitId = new HashSet<int>()
        {

        };

        /// <summary>
        /// Static caches shared by every instance. OnLuaReload fills each one only while it is
        /// still null.
        /// </summary>
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleEntityProxy battleEntityProxy;
        protected static BattleHeroSpecialAttributeCtrl battleHeroSpecialAttributeCtrl;
        protected static BattleFacade battleFacade;
        protected static BattleEventCtrl battleEventCtrl;
        protected static BattleProxy battleProxy;
        protected static BattleConfigProxy battleConfigProxy;
        protected static BattleLevelProxy battleLevelProxy;

        public Passive()
        {
            // Fills the static proxies before Init runs, because Init reads battleConfigProxy and
            // battleHeroSpecialAttributeCtrl.
            OnLuaReload();
        }

        public static int GetUniqueId()
        {
            return ++uniqueId;
        }

        public static void ResetUniqueId()
        {
            uniqueId = 0;
        }

        protected void OnLuaReload()
        {
            // The ?? keeps an already cached reference, so only the first construction after a
            // null field looks it up through Facade.
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleHeroSpecialAttributeCtrl = battleHeroSpecialAttributeCtrl ?? Facade.GetCtrl<BattleHeroSpecialAttributeCtrl>();
            battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleConfigProxy = battleConfigProxy ??  Facade.GetProxy<BattleConfigProxy>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
        }

        /// <summary>
        /// Fills per-instance state from the passive config and the caller's param, then adjusts
        /// the copied data. It applies fixGemVal, runs special-attribute actions for the bound
        /// entity's type, and adds the caller's bonuses to the pre-condition values.
        /// </summary>
        public void Init(int passiveId, BattleBaseEntity bindEntity, Dictionary<string, object> param)
        {
            this.passiveId = passiveId;
            this.bindEntity = bindEntity;
            this.param = param;
            rogueId = ConfigUtils.GetParamInt(param, "rogueId", 0);
            isCountRogueEarning = ConfigUtils.GetParamBool(param, "isCountRogueEarning");
            if (ConfigUtils.ExistsParam(param, "attachSkillId"))
            {
                attachSkillId = ConfigUtils.GetParamInt(param, "attachSkillId", 0);
            }

            isWeaponSkinPassive =ConfigUtils.GetParamBool(param, "isWeaponSkinPassive");

            int baseId = bindEntity.entityData.baseId;
            config = battleConfigProxy.Get_PassiveData_data_passive(passiveId);
            // Asserts that the config row exists. Everything after this reads config.
            AssertExUtils.IsNotNull(config, "被动不存在[被动ID:{0},entity baseId[{1}]]", passiveId, baseId);

            // 克隆
            condParam = CloneUtils.DeepCloneManual(config.condition);
            preConds = CloneUtils.DeepCloneManual(config.pre_condition);

            foreach (Dictionary<string, DynamicValueInfo> a in config.actions)
            {
                this.actions.Add(CloneUtils.DeepCloneManual(a));
            }
            maxExecuteNum = config.max_num;

            //固不需要数据配置，只调整被动数值
            int fixGemVal = ConfigUtils.GetParamInt(param, "fixGemVal", 0);
            // Adds fixGemVal to each action's "Buff数值倍率". Example: an action holding 2 with
            // fixGemVal 3 ends at 5. An action without the key is first set to 0, so it ends at 3.
            if (fixGemVal != 0)
            {
                foreach (Dictionary<string, DynamicValueInfo> action in actions)
                {
                    if (!ConfigUtils.ExistsParam(action, "Buff数值倍率"))
                    {
                        ConfigUtils.SetParamInt(action, "Buff数值倍率", 0);
                    }
                    int gemVal = ConfigUtils.GetParamInt(action, "Buff数值倍率", 0) + fixGemVal;
                    ConfigUtils.SetParamInt(action, "Buff数值倍率", gemVal);
                }
            }

            // Uses the configured range unless its type is none and the caller passed a "range"
            // param, in which case the param range replaces it.
            range = config.geometry_range;


            //如果配置表里的范围显示的是none，则取param里面的范围(主要是为了处理从技能里传过来的被动的范围)
            if (this.range.type == RangeDefine.RangeType.none && param != null && param.ContainsKey("range"))
            {
                // 如果范围是 none 则取param的范围
                this.range = ConfigUtils.GetParamRangeInfo(param, "range");
            }

            // Passed on as passiveRangeStep whenever Execute searches for targets by geometry.
            rangeStep = 1;

            if (bindEntity != null)
            {
                // Heroes and role strategies use their own special attributes. Hero summon
                // monsters use their summon parent's attributes, and summon units read the
                // GridSummonEntityData form. Each branch runs every DoSpecialAttributeAction
                // before any DoFinalSpecialAttributeAction, so the final pass sees all first-pass
                // changes.
                if (bindEntity.IsHero() || bindEntity.IsRoleStrategy())
                {
                    EntityData heroEntityData = bindEntity.entityData;
                    if (heroEntityData.specialAttr != null)
                    {
                        // 优先处理这两个，降低依赖代码的复杂度,这里是加成属性的地方
                        foreach (ScSpecAttr data in heroEntityData.specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, data);
                        }
                        foreach (ScSpecAttr data in heroEntityData.specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, data);
                        }

                    }
                }
                else if (bindEntity.IsHeroSummonMonster())
                {
                    // When there is no parent entity, or the parent has no special attributes, the
                    // summon monster gets no attribute actions.
                    BattleBaseEntity parentEntity = bindEntity.GetSummonParentEntity();
                    if (parentEntity != null)
                    {
                        if (parentEntity.entityData.specialAttr != null)
                        {
                            EntityData heroEntityData = parentEntity.entityData;
                            // 优先处理这两个，降低依赖代码的复杂度,这里用来添加穿戴影响协同召唤物的词条
                            foreach (ScSpecAttr data in heroEntityData.specialAttr)
                            {
                                battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, data);
                            }
                            foreach (ScSpecAttr data in heroEntityData.specialAttr)
                            {
                                battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, data);
                            }
                        }
                    }
                }
                else if (bindEntity.IsSummonUnit())
                {
                    // This cast assumes a summon unit always carries GridSummonEntityData. Any
                    // other type throws InvalidCastException.
                    GridSummonEntityData summonEntityData = (GridSummonEntityData)bindEntity.entityData;
                    if (summonEntityData.specialAttr != null)
                    {
                        // 优先处理这两个，降低依赖代码的复杂度,这里是加成属性的地方
                        foreach (ScSpecAttr data in summonEntityData.specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, data);
                        }
                        foreach (ScSpecAttr data in summonEntityData.specialAttr)
                        {
                            battleHeroSpecialAttributeCtrl.DoFinalSpecialAttributeAction(this, data);
                        }

                    }
                }

                // A separate check from the branches above. Monsters get only the first attribute
                // pass, with no final pass.
                if (bindEntity.IsMonster() && bindEntity.entityData.specialAttr != null)
                {
                    // 优先处理这两个，降低依赖代码的复杂度,这里是加成属性的地方
                    foreach (ScSpecAttr data in bindEntity.entityData.specialAttr)
                    {
                        battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(this, data);
                    }
                }

                //需要设置技能攻击实体时加的条件值
                SetSkillAtkEntityConditionParam(true);


                //预处理。将数值配置写死的变量 改成存储 rogueId生成被动数值配置
                //处理主被动概率
                foreach (Dictionary<string, DynamicValueInfo> item in preConds.list)
                {
                    string cond = ConfigUtils.TryGetString(item, "条件");
                    if (cond == "传送概率" && ConfigUtils.ExistsParam(param, "传送概率"))
                    {
                        ConfigUtils.SetParamInt(item, "概率", ConfigUtils.GetParamInt(item, "概率", 0) + ConfigUtils.GetParamInt(param, "传送概率", 0));
                    }

                    if (cond == "概率" && ConfigUtils.ExistsParam(param, "概率"))
                    {
                        ConfigUtils.SetParamInt(item, "概率", ConfigUtils.GetParamInt(item, "概率", 0) + ConfigUtils.GetParamInt(param, "概率", 0));
                    }

                    if (cond == "血量值高低" && ConfigUtils.ExistsParam(param, "血量值高低"))
                    {
                        ConfigUtils.SetParamInt(item, "数值", ConfigUtils.GetParamInt(item, "数值", 0) + ConfigUtils.GetParamInt(param, "血量值高低", 0));
                    }
                }

            }



        }

        public void OnAwake()
        {
        }

        public bool IsRemove()
        {
            return isRemove;
        }

        /// <summary>
        /// Recursive, so appended passives, and their own appends, get the same flag.
        /// </summary>
        public void SetRemove(bool flag)
        {
            isRemove = flag;
            foreach (Passive item in appendPassives)
            {
                item.SetRemove(flag);
            }
        }

        /// <summary>
        /// Called after each logic tick. It marks the passive removed once MaxExecuteNum reports
        /// the cap reached.
        /// </summary>
        private void CheckoutRemove()
        {
            if (!MaxExecuteNum())
            {
                return;
            }
            SetRemove(true);
        }

        /// <summary>
        /// Tears down the condition. Unless isReload is set, it also clears the skill settings and
        /// drops the entity registration, and it finally calls DeleteMe.
        /// </summary>
        public void Remove()
        {
            if (condition != null)
            {
                condition.OnDestroy();
            }
            if (!isReload)
            {
                //去除需要设置技能攻击实体时加的条件值
                SetSkillAtkEntityConditionParam(false);
                RemoveEntityPassive();
            }

            DeleteMe();
        }

        public void RemoveEntityPassive()
        {
            if (isRemoveEntity)
            {
                return;
            }
            bindEntity.RemovePassive(passiveId);
            isRemoveEntity = true;
        }

        /// <summary>
        /// Ticks the condition object, which can call CondComplete, and then checks the execute
        /// cap. Once the passive is removed, the whole tick is skipped.
        /// </summary>
        public void UpdateLogic(int delta)
        {
            if (isRemove)
            {
                return;
            }
            realTime += delta;
            if (condition != null)
            {
                condition.UpdateLogic(delta);
            }
            CheckoutRemove();
        }

        /// <summary>
        /// Looks up the condition class mapped to "条件" in PassiveDefine.ConditionIndex and asserts
        /// that a mapping exists. It then creates the condition through PassiveFactory and runs
        /// Init and then OnAwake on it. The condition reads condParam during Init, so any
        /// SetCondParam change made after this call is not seen by that Init.
        /// </summary>
        public void ParseCond()
        {
            string cond = ConfigUtils.GetParamString(condParam, "条件");
            if (string.IsNullOrEmpty(cond))
            {
                return;
            }

            AssertExUtils.IsTrue(PassiveDefine.ConditionIndex.TryGetValue(cond, out string conditionClass), "被动触发条件映射不存在[触发条件:{0}]", cond);
            PassiveCondBase passiveCond = PassiveFactory.Instance.CreatePassiveCond(conditionClass, cond);
            passiveCond.Init(this, condParam);
            passiveCond.OnAwake();
            this.condition = passiveCond;
        }

        /// <summary>
        /// Each append is made through Create with the same entity and param, so it can reuse or
        /// stack an existing passive and is registered like any other.
        /// </summary>
        private void CreateAppend(BattleBaseEntity bindEntity, Dictionary<string, object> param)
        {
            foreach (int passiveId in config.appends)
            {
                Passive passive = Create(passiveId, bindEntity, param);
                appendPassives.Add(passive);
            }
        }

        /// <summary>
        /// Entry point when the condition fires. It returns quietly when the passive is removed,
        /// disabled, capped or fails its pre-conditions, and otherwise runs Execute once. A
        /// successful repeat roll adds repeatNum more runs.
        /// </summary>
        public void CondComplete(BattleEventCallParam param)
        {
            if (isRemove || this.isDisable)
            {
                return;
            }
            if (MaxExecuteNum())
            {
                return;
            }
            bool condFlag = false;

            if (preConditionResult != OptResult.Ignore)
            {
                condFlag = preConditionResult == OptResult.True ? true : false;
            }
            else
            {
                condFlag = PreComplete(param);
            }
            if (!condFlag)
            {
                return;
            }
            this.Execute(param);
            if (CheckPropRepeat())
            {
                // Runs repeatNum extra times. Example: repeatNum 2 gives three Execute calls in
                // total, each adding one to executeNum, and the cap is not checked again between
                // them.
                for (int i = 1; i <= repeatNum; i++)
                {
                    this.Execute(param);
                }
            }
        }

        /// <summary>
        /// Records the forced state and applies the same flag through SetDisable.
        /// </summary>
        private void SetForceDisable(bool flag)
        {
            isForceDisable = flag;
            SetDisable(flag);
        }

        public void SetDisable(bool flag)
        {
            isDisable = flag;
            foreach (Passive item in appendPassives)
            {
                item.SetDisable(flag);
            }
        }

        /// <summary>
        /// With 方式 "或", the first passing entry returns true, and a list where every entry fails
        /// returns false. With any other value, the first failing entry returns false. An empty
        /// list returns true in both modes.
        /// </summary>
        private bool PreComplete(BattleEventCallParam param)
        {
            string condType = preConds.方式;
            bool result = true;
            foreach (Dictionary<string, DynamicValueInfo> condParam in preConds.list)
            {
                bool flag = PassivePreCond.Instance.IsComplete(this, condParam, param);
                if (condType == "或" && flag)
                {
                    return true;
                }
                if (condType == "或" && !flag)
                {
                    result = false;
                }
                else if (!flag)
                {
                    return false;
                }
            }
            return result;
        }

        /// <summary>
        /// Chooses targets in one of three ways: the bound entity itself, a single locked target
        /// taken from the event, or a geometric search. It then runs every action on each target
        /// and raises the passive-execute event. When no target is found, it returns before that
        /// event, but executeNum has already grown.
        /// </summary>
        private void Execute(BattleEventCallParam param)
        {
            executeNum = (executeNum + 1);
            bool lockTarget = false;
            int targetId = -1;
            List<int> dicTargetId = null;

            int targetType = config.target_type;
            // With the param target type, the actions always act on the bound entity, whatever the
            // event holds.
            if (targetType == (int)BattleDefine.TargetType.param)
            {
                lockTarget = true;
                targetId = bindEntity.entityData.id;
            }
            else
            {
                int paramTargetId = param.targetId ?? 0;
                if (config.lock_target == 1)
                {
                    bool isRel = param.isRel;
                    // Locks onto the event's target only when it is positive, matches the
                    // configured target type and is not filtered out.
                    if (paramTargetId > 0 && FindEntityUtils.IsTargetTypeByTargetId(this.bindEntity, (BattleDefine.TargetType)config.target_type, paramTargetId) && !FilterEntity.IsFilterEntity(paramTargetId, config.target_filter))
                    {
                        lockTarget = true;
                        targetId = paramTargetId;
                    }
                    else if (isRel)
                    {
                        paramTargetId = param.relId;
                        //如果是非释放者，根据配置id
                        string v = param.目标; //反射方向不一样所以用了第一个Id
                        int firstEntityId = param.firstEntityId ?? 0;

                        if (v == "非释放者")
                        {
                            paramTargetId = firstEntityId;
                        }

                        if (paramTargetId != 0 && FindEntityUtils.IsTargetTypeByTargetId(this.bindEntity, (BattleDefine.TargetType)targetType, paramTargetId) && !FilterEntity.IsFilterEntity(paramTargetId, config.target_filter))
                        {
                            lockTarget = true;
                            targetId = paramTargetId;
                        }
                    }
                }
                else
                {
                    //这里是主被动设置几码范围和几码目标，造成的范围伤害，或者范围被动。
                    FindEntityParam fp = FindEntityParamPool.Get();
                    fp.targetType = (BattleDefine.TargetType)config.target_type;
                    fp.targetNum = config.target_num;
                    fp.targetFilter = config.target_filter;
                    fp.targetPriorityType = (BattleDefine.TargetPriorityType)config.priority_type;
                    fp.SetEntity(this.bindEntity);
                    fp.group = bindEntity.entityData.group;
                    fp.transInfo = new SkillRelTransInfo();
                    fp.skillId = attachSkillId;
                    fp.passiveId = this.passiveId;//添加被动id 为了实现根据被动范围查新寻敌。
                    fp.passiveRangeStep = this.rangeStep;


                    // Uses the event's captured transform when there is one. Otherwise the search
                    // is centred on the attacking entity, or on the bound entity when the event
                    // has no attacker.
                    SkillRelTransInfo CaptureTransInfo = param.transInfo;
                    if (CaptureTransInfo != null)
                    {
                        fp.transInfo = CaptureTransInfo;
                    }
                    else
                    {
                        VInt3 owner_pos = bindEntity.GetPos();
                        VInt3 owner_forward = bindEntity.GetForward();

                        IEntityAble eAbleEntity = param.atkEntity;
                        if (eAbleEntity != null)
                        {
                            owner_pos = eAbleEntity.GetPos();
                            //影之龙卷剑气4141/影之龙卷风剑气4231
                            if (attachSkillId == 35303 || attachSkillId == 35306)
                            {
                                owner_pos = param.targetPos;
                            }

                            owner_forward = eAbleEntity.GetForward();
                        }


                        fp.transInfo.posX = owner_pos.x;
                        fp.transInfo.posY = owner_pos.y;
                        fp.transInfo.posZ = owner_pos.z;
                        fp.transInfo.dirX = owner_forward.x;
                        fp.transInfo.dirZ = owner_forward.z;
                    }
                    // Turns the search centre into a grid cell for the range lookup.
                    fp.centerGrid = battleLevelProxy.PosToGrid(fp.transInfo.posX, fp.transInfo.posZ);

                    dicTargetId = new List<int>();
                    GeometryFindEntity.GetEntityByRange(fp, this.range, FindEntityDefine.OperateType.none, dicTargetId);
                    FindEntityParamPool.Release(fp);
                }
            }
            if (lockTarget)
            {
                foreach (Dictionary<string, DynamicValueInfo> action in this.actions)
                {
                    PassiveAction.Instance.Execute(this, targetId, action, param);
                }
            }
            else if (dicTargetId != null && dicTargetId.Count > 0)
            {
                foreach (int item in dicTargetId)
                {
                    foreach (Dictionary<string, DynamicValueInfo> action in this.actions)
                    {
                        PassiveAction.Instance.Execute(this, item, action, param);
                    }
                }
            }
            else
            {
                return;
            }

            //触发被动，然后抛出被动触发事件，用于触发带被动的buff，如灼烧
            battleEventCtrl.OnPassiveExecute(bindEntity.entityData.id, passiveId);
        }

        /// <summary>
        /// Clears the execute count. If the passive was flagged removed, it revives it and cancels
        /// the pending removal in battleEntityProxy, and then resets the condition object.
        /// </summary>
        public void Reset()
        {
            executeNum = 0;
            if (isRemove)
            {
                isRemove = false;
                battleEntityProxy.CancelRemovePassive(this);
            }
            if (condition != null)
            {
                this.condition.OnReset();
            }
        }

        private bool MaxExecuteNum()
        {
            // Zero means no cap. Example: max_num 3 reports true once executeNum reaches 3, so
            // CondComplete ignores later triggers and the next UpdateLogic flags removal.
            if (maxExecuteNum == 0)
            {
                return false;
            }

            return executeNum >= maxExecuteNum;
        }

        private void SetAttachSkillId(int skillId)
        {
            attachSkillId = skillId;
        }


        public void SetRepeatProp(int value)
        {
            repeatProp = value;
        }

        public void SetRepeatNum(int num)
        {
            repeatNum = num;
        }

        /// <summary>
        /// Repeats when the roll in 1..100 is at most repeatProp, so repeatProp 30 repeats 30 times
        /// in 100, and 0 turns repeats off.
        /// </summary>
        public bool CheckPropRepeat()
        {
            if (repeatProp == 0)
            {
                return false;
            }
            int prop = BattleHelper.Random(1, 100);
            return prop <= repeatProp;
        }

        /// <summary>
        /// Writes into this instance's condParam, which holds cloned entries, so the config data is
        /// not changed.
        /// </summary>
        public void SetCondParamInt(string key, int value)
        {
            DynamicValueInfo intValueInfo = new DynamicValueInfo(value);
            condParam[key] = intValueInfo;
        }

        public void SetCondParamFloat(string key, float value)
        {
            DynamicValueInfo intValueInfo = new DynamicValueInfo(value);
            condParam[key] = intValueInfo;
        }

        /// <summary>
        /// Applies to the four condition names listed in dicNeedSetSkillConditionName and does
        /// nothing for any other. It collects the skill named by "技能ID" and those in "技能IDS", then
        /// writes the configured times and counts into them when flag is true, or 0 and a null mark
        /// when flag is false.
        /// </summary>
        public void SetSkillAtkEntityConditionParam(bool flag)
        {
            string cond = ConfigUtils.GetParamString(condParam, "条件");

            if (!dicNeedSetSkillConditionName.ContainsKey(cond))
            {
                return;
            }

            List<GeometryEntitySkill> dicSkill = new List<GeometryEntitySkill>();

            int skillId = ConfigUtils.GetParamInt(condParam, "技能ID", 0);
            if (skillId != 0)
            {
                GeometryEntitySkill skill = bindEntity.GetSkillById(skillId);
                if (skill != null)
                {
                    dicSkill.Add(skill);
                }
                else //这里是因为suit生成的主被动不走fight技能统一挂载逻辑，所以技能不存在
                {
                    GeometryEntitySkill geoSkill = (GeometryEntitySkill)ConfigUtils.GetParamObject(param, "skill");

                    if (geoSkill != null && geoSkill.skillId == skillId)
                    {
                        dicSkill.Add(geoSkill);
                    }
                }
            }

            List<int> skills = ConfigUtils.GetParamIntArray(condParam, "技能IDS");
            if (skills != null)
            {
                foreach (var id in skills)
                {
                    GeometryEntitySkill skill = bindEntity.GetSkillById(id);
                    if (skill != null)
                    {
                        dicSkill.Add(skill);
                    }
                }
            }

            foreach (var skill in dicSkill)
            {
                if (cond == "攻击实体间隔时间")
                {
                    int intervalTime = flag ? ConfigUtils.GetParamInt(condParam, "时间", 0) : 0;
                    int triggerCount = flag ? ConfigUtils.GetParamInt(condParam, "触发次数", 0) : 0;
                    skill.SetAtkEntityIntervalTime(intervalTime);
                    skill.SetAtkEntityIntervalTimeTriggerCount(triggerCount);
                }
                else if (cond == "攻击实体结束前")
                {
                    int endTime = flag ? ConfigUtils.GetParamInt(condParam, "时间", 0) : 0;
                    skill.SetAtkEntityEndBeforeTime(endTime);
                }
                else if (cond == "攻击实体移动开始间隔时间")
                {
                    int endTime = flag ? ConfigUtils.GetParamInt(condParam, "时间", 0) : 0;
                    skill.SetAtkEntityMoveBeginIntervalTime(endTime);
                }
                else if (cond == "标记攻击实体攻击")
                {
                    MarkParam markParam = null;
                    if (flag)
                    {
                        markParam = new MarkParam();
                        markParam.markNum = ConfigUtils.GetParamInt(condParam, "标记次数", 0);
                        markParam.markValue = ConfigUtils.GetParamInt(condParam, "触发次数", 0);
                    }
                    skill.SetAtkEntityMarkParam(markParam);
                }

            }
        }

        /// <summary>
        /// Only the keys are used, as a membership test. The bool values are never read.
        /// </summary>
        private static readonly Dictionary<string, bool> dicNeedSetSkillConditionName = new Dictionary<string, bool>()
        {
            {"攻击实体间隔时间",true},
            {"攻击实体结束前",true},
            {"攻击实体移动开始间隔时间",true},
            {"标记攻击实体攻击",true},
        };

        /// <summary>
        /// HashSet ignores a duplicate id, and isEndSplit reports whether an id was added.
        /// </summary>
        public void AddSplitId(int splitId)
        {
            dicSplitId.Add(splitId);
        }

        public bool isEndSplit(int splitId)
        {
            return dicSplitId.Contains(splitId);
        }


        /// <summary>
        /// Returns the existing passive with the same id when that one is still active and isRepeat
        /// is false, after resetting it. With isRepeat, it stacks onto the existing one instead.
        /// Otherwise it builds, registers and returns a new passive. A null param is replaced by an
        /// empty dictionary, so later lookups always have a dictionary to read.
        /// </summary>
        public static Passive Create(int passiveId, BattleBaseEntity bindEntity, Dictionary<string, object> param = null)
        {
            if (param == null)
            {
                param = new Dictionary<string, object>();
            }
            Passive oldPassive = bindEntity.GetPassive(passiveId);
            int attachSkillId = ConfigUtils.GetParamInt(param, "attachSkillId", 0);
            bool repeat = ConfigUtils.GetParamBool(param, "isRepeat");
            // 如果老数据在 并倍率 = 0
            if (oldPassive != null && param.TryGetValue("overlayMul", out object mul))
            {
                oldPassive.param["overlayMul"] = Convert.ToInt32(mul);
            }
            if (oldPassive != null && !oldPassive.IsRemove() && !repeat)
            {
                oldPassive.Reset();
                oldPassive.SetAttachSkillId(attachSkillId);
                return oldPassive;
            }
            //叠加原被动buff
            else if (oldPassive != null && repeat)
            {
                // Stacking adds one to each action's "Buff numeric multiplier"; a missing key
                // counts as 1, so the first stack writes 2.
                foreach (Dictionary<string, DynamicValueInfo> item in oldPassive.actions)
                {
                    int times = ConfigUtils.GetParamInt(item, "Buff数值倍率", 1);
                    times = times + 1;
                    ConfigUtils.SetParamInt(item, "Buff数值倍率", times);
                }
                return oldPassive;
            }

            // The old removed passive is marked isReload so its later Remove does not clear the
            // skill settings that the new instance sets up in Init.
            if (oldPassive != null && oldPassive.IsRemove())
            {
                oldPassive.isReload = true;
            }

            // Init must run before ParseCond, because ParseCond reads the condParam that Init
            // clones.
            Passive passive = new Passive();
            passive.Init(passiveId, bindEntity, param);
            passive.ParseCond();
            passive.CreateAppend(bindEntity, param);
            passive.OnAwake();

            bindEntity.AddPassive(passive);
            battleEntityProxy.AddPassive(passive);
            passive.SetAttachSkillId(attachSkillId);


            // A passive with no trigger condition fires once now, with an empty event param.
            if (passive.condition == null)
            {
                passive.CondComplete(new BattleEventCallParam());
            }
            return passive;
        }
    }
}
