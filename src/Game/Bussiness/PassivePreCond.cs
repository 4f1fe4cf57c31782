/*
 * Decides whether a passive's precondition holds before the passive fires. IsComplete reads the
 * "条件" parameter, finds the handler registered under that exact key in the constructor, and
 * returns that handler's boolean. Each handler gets the passive, the precondition parameter
 * dictionary and the battle event's call parameters. Most handlers resolve one entity, usually the
 * event target and sometimes the passive's bind entity, then test a buff, state, attribute, count,
 * grid or random roll. The constructor caches proxies and controllers from Facade into fields that
 * every handler shares, and the static Instance exposes one shared object.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Game.BussinessData;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
    /// <summary>
    /// Stateless apart from its cached proxy fields and the handler table, so a single instance can
    /// serve every passive in a battle.
    /// </summary>
    public class PassivePreCond
    {
        /// <summary>
        /// Proxies and controllers are filled by OnLuaReload. Handlers call methods on them without
        /// null checks, so each must be resolvable when the object is constructed.
        /// </summary>
        private BattleEntityProxy battleEntityProxy;
        private BattleConfigProxy battleConfigProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleLevelProxy battleLevelProxy;
        private BattleProxy battleProxy;
        private BattleCtrl battleCtrl;
        private BattleRogueCtrl battleRogueCtrl;
        private BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        private BattleEventCtrl battleEventCtrl;

        /// <summary>
        /// Maps a condition name, exactly as it appears in the "条件" parameter, to its handler.
        /// Every handler has the same signature, so IsComplete can call any of them uniformly.
        /// </summary>
        private Dictionary<string, Func<Passive, Dictionary<string, DynamicValueInfo>, BattleEventCallParam, bool>> condHandles = new Dictionary<string, Func<Passive, Dictionary<string, DynamicValueInfo>, BattleEventCallParam, bool>>();

        public PassivePreCond()
        {
            // Must run before any handler is used. The cached battleEntityProxy, battlePvpProxy,
            // battleProxy, battleEventCtrl and battleLiveHeroDataCtrl are read directly by the
            // handlers below.
            OnLuaReload();

            // Keys are matched by exact string comparison. The indexer assignment means a key
            // registered twice keeps only the last handler, and a config key spelled differently
            // from these falls through to the unknown-condition path in IsComplete.
            this.condHandles["概率"] = this.Prob;
            this.condHandles["千分比概率"] = this.PerMilProb;
            this.condHandles["目标在范围内"] = this.TargetInRange;
            this.condHandles["存在BUFF"] = this.ExistBuff;
            this.condHandles["自身存在BUFF"] = this.SelfExistBuff;
            this.condHandles["不存在BUFF"] = this.NotExistBuff;
            this.condHandles["目标BUFF层数"] = this.BuffOverlay;
            this.condHandles["目标BUFF层数少于"] = this.BuffOverlayLess;
            this.condHandles["目标存在冰冻效果"] = this.IsFrozen;
            this.condHandles["目标存在减速效果"] = this.IsSlowDown;
            this.condHandles["目标存在中毒效果"] = this.IsPoison;
            this.condHandles["目标存在点燃效果"] = this.IsFiring;
            this.condHandles["自身存在点燃效果"] = this.SelfExistFiring;
            this.condHandles["自身不存在点燃效果"] = this.SelfNotExistFiring;
            this.condHandles["目标不存在灼烧或中毒效果"] = this.NotFiringOrPoison;
            this.condHandles["传送概率"] = this.ProbTransmit;
            this.condHandles["存在异常状态"] = this.ExistDeBuff;
            this.condHandles["存在英雄"] = this.ExistHero;
            this.condHandles["目标英雄星数"] = this.CheckHeroStep;
            this.condHandles["自身英雄星数"] = this.CheckSelfHeroStep;
            this.condHandles["血量值高低"] = this.CheckMonsterHp;
            this.condHandles["目标满血"] = this.TargetMaxHp;
            this.condHandles["目标死亡"] = this.TargetDie;
            this.condHandles["格子一致"] = this.IsSameGrid;
            this.condHandles["BUFF准备移除"] = this.ReadyRemoveBuff;
            this.condHandles["指定触发被动"] = this.AppointTriggerPassive;
            this.condHandles["技能类型"] = this.CheckSkillType;
            this.condHandles["隐身"] = this.CheckStealth;
            this.condHandles["钻地"] = this.CheckBurrow;
            this.condHandles["目标单位特性"] = this.TargetUnitCharacter;
            this.condHandles["目标特殊效果"] = this.TargetUnitSpecialSign;
            this.condHandles["目标是精英"] = this.IsElite;
            this.condHandles["目标是城墙"] = this.IsRampart;
            this.condHandles["目标非Boss"] = this.IsNotBoss;
            this.condHandles["目标是精英或Boss"] = this.IsBossOrElite;

            this.condHandles["被击退"] = this.CheckRepel;
            this.condHandles["被击飞"] = this.CheckDiaup;
            this.condHandles["能量耗尽"] = this.EnergyExhaust;
            this.condHandles["目标非精英和Boss"] = this.IsNotBossOrElite;

            this.condHandles["已选择肉鸽"] = this.CheckSelectRogue;

            this.condHandles["暴击率"] = this.CheckCrit;
            this.condHandles["距离城墙距离"] = this.RampartLength;
            this.condHandles["不存在被动"] = this.NotExistPassive;
            this.condHandles["城墙血量高低"] = this.CheckRampartHp;
            this.condHandles["动态概率"] = this.DynamicProb;
            this.condHandles["自身存在特殊属性"] = this.SelfExistSpecAttr;
            this.condHandles["攻击者是召唤物"] = this.AtkEntityIsSummon;
            this.condHandles["状态"] = this.CheckState;
            this.condHandles["非状态"] = this.NotCheckState;
            this.condHandles["当前技能存在龙魂"] = this.CheckSkillExistDragon;
            this.condHandles["攻击实体返回"] = this.IsAtkEntityReturn;
            this.condHandles["传送门次数"] = this.CheckPortalCount;
            this.condHandles["技能触发帧数"] = this.CheckSkillTriggerFrame;
            this.condHandles["自身红莲哥斯拉"] = this.IsRedGodzilla;
        }

        /// <summary>
        /// Each field is fetched from Facade only while it is still null. Calling this again keeps
        /// existing references and fills only the gaps. The if-blocks and the ?? assignments behave
        /// the same way.
        /// </summary>
        private void OnLuaReload()
        {
            if (this.battleProxy == null)
            {
                this.battleProxy = Facade.GetProxy<BattleProxy>();
            }
            if (this.battlePvpProxy == null)
            {
                this.battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            }
            if (this.battleLevelProxy == null)
            {
                this.battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
            this.battleEntityProxy = this.battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            this.battleConfigProxy = this.battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            this.battleCtrl = this.battleCtrl ?? Facade.GetCtrl<BattleCtrl>();
            if (this.battleRogueCtrl == null)
            {
                this.battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            }
            this.battleLiveHeroDataCtrl = this.battleLiveHeroDataCtrl ?? Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            this.battleEventCtrl = this.battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
        }

        /// <summary>
        /// Dispatch entry point. The handler's own result is returned unchanged, and IsComplete
        /// adds no extra checks of its own.
        /// </summary>
        public bool IsComplete(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var type = preParam.GetParamString("条件");
            if (!this.condHandles.TryGetValue(type, out var handle))
            {
                PrintUtils.LogErrorFormat("未实现的被动前置条件类型[被动ID.{0}][条件.{1}]", passive.passiveId, type);
                // Unknown condition keys log an error with the passive id and the key, then count
                // as passed. A misconfigured condition therefore lets the passive proceed instead
                // of blocking it.
                return true;
            }
            return handle(passive, preParam, condParam);
        }

        // ================================================================
        // 判断自身是否为召唤物
        protected bool AtkEntityIsSummon(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // A null attacker id becomes 0 and is looked up like any other id. A missing attacker
            // entity fails the check.
            var atkEntityId = condParam.atkId ?? 0;
            var atkEntity = this.battleEntityProxy.GetEntity(atkEntityId);
            if (atkEntity == null)
            {
                return false;
            }
            else
            {
                // Mounted entities are excluded: the attacker must be a hero summon monster and
                // must not have isMount set.
                return atkEntity.IsHeroSummonMonster() && !atkEntity.entityData.isMount;
            }

        }

        // ================================================================
        // 是否存在特殊属性
        protected bool SelfExistSpecAttr(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {

            // The bind entity is looked up again by its id through the proxy, so a bind entity no
            // longer registered there fails the check.
            var bindEntityId = passive.bindEntity.entityData.id;
            var bindEntity = this.battleEntityProxy.GetEntity(bindEntityId);
            if (bindEntity == null)
            {
                return false;
            }

            // Only special attributes whose way equals 4 are searched. The check passes on the
            // first target value equal to "目标ID". For example, targets [5, 12] with 目标ID 12 pass,
            // and [5, 7] fail.
            var specId = preParam.GetParamInt("目标ID");
            foreach (var info in bindEntity.entityData.specialAttr)
            {

                if (info.way == 4)
                {
                    foreach (var way in info.target)
                    {
                        if (way == specId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }


        // ================================================================
        // 是否达成概率条件
        protected bool Prob(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // The base chance comes from "概率". "点燃概率" is added only when the event target exists
            // and carries the firing sign buff. For example, 概率 30 with 点燃概率 20 rolls
            // Condition.Prob(50) against a burning target and Condition.Prob(30) otherwise.
            var prob = preParam.GetParamInt("概率", 0);
            var ignitionProb = preParam.GetParamInt("点燃概率", 0);
            if (ignitionProb != 0)
            {
                var targetId = condParam.targetId ?? 0;
                var entity = this.battleEntityProxy.GetEntity(targetId);

                if (entity != null)
                {
                    if (entity.ExistSignBuff(BuffDefine.SpecType.firing))
                    {
                        prob += ignitionProb;
                    }
                }
            }

            return Condition.Prob(prob);
        }


        // ================================================================
        // 是否达成千分比概率条件
        protected bool PerMilProb(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Uses the same firing bonus rule as Prob, but the summed value is rolled through
            // BattleHelper.ProbPerMilValue instead of Condition.Prob.
            var value = preParam.GetParamInt("概率", 0);
            var ignitionProb = preParam.GetParamInt("点燃概率", 0);
            if (ignitionProb != 0)
            {
                var targetId = condParam.targetId ?? 0;
                var entity = this.battleEntityProxy.GetEntity(targetId);

                if (entity != null)
                {
                    if (entity.ExistSignBuff(BuffDefine.SpecType.firing))
                    {
                        value += ignitionProb;
                    }
                }
            }

            return BattleHelper.ProbPerMilValue(value);
        }

        //目标者存在异常状态
        protected bool ExistDeBuff(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            // A target id of 0 or a missing target id falls back to the passive's own bind entity.
            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(entityId);

            if (entity == null)
            {
                return false;
            }
            else
            {
                return entity.ExistDeBuff();
            }

        }

        //传送概率判断
        protected bool ProbTransmit(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // The resistance side uses the target, or the bind entity when there is no target. The
            // ignore ratio comes from the bind entity. A missing resistance entity fails before
            // any roll is made.
            var bindEntityId = passive.bindEntity.entityData.id;
            var targetId = condParam.targetId ?? 0;
            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(entityId);
            var bindEntity = this.battleEntityProxy.GetEntity(bindEntityId);
            if (entity == null)
            {
                return false;
            }

            var prob = preParam.GetParamInt("概率", 0);
            var battlePassiveId = passive.config.id;
            var groupIndex = passive.bindEntity.entityData.groupIndex;
            // The event controller may rewrite the configured chance for this battle passive id
            // and group before resistance reduces it.
            prob = this.battleEventCtrl.OnChangePassivePreProb(battlePassiveId, groupIndex, prob);

            // ignore_resist_ratio is read only from a hero bind entity's config. Any other or
            // missing bind entity ignores no resistance.
            var ignoreResist = bindEntity != null && bindEntity.IsHero() ? ((BattleHeroEntity)bindEntity).GetConfigData().ignore_resist_ratio : 0;

            var transRes = (int)entity.GetTotalAttr(BattleDefine.Attr.transmit_resist);
            var allres = (int)entity.GetTotalAttr(BattleDefine.Attr.all_resist);
            // Transmit and all-resist are summed, then reduced by the ignore ratio on a 1000
            // scale. For example, transmit 300, all 100 and ignore 250 give (400 * 750) / 1000 =
            // 300.
            transRes = IntMath.Divide((transRes + allres) * (1000 - ignoreResist), 1000);
            // Above 1000 the chance is zeroed. At exactly 1000 the formula below also gives 0. At
            // 0 or less the chance is left unchanged. For example, prob 600 against resistance 300
            // becomes 600 * 700 / 1000 = 420.
            if (transRes > 1000)
            {
                prob = 0;
            }
            else if (transRes > 0)
            {
                prob = IntMath.Divide((prob * (1000 - transRes)), 1000);
            }
            return BattleHelper.ProbPerMilValue(prob);
        }

        // ================================================================
        // 是否达成范围条件
        protected bool TargetInRange(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Both the attacker and a target id are needed. A target id with no live entity
            // fails the check.
            if (condParam.atkEntity == null || !condParam.targetId.HasValue)
            {
                return false;
            }
            var targetId = condParam.targetId.Value;
            var atkEntity = condParam.atkEntity;

            var srcPos = atkEntity.GetPos();
            var targetEntity = battleEntityProxy.GetEntity(targetId);
            if (targetEntity == null)
            {
                return false;
            }
            var destPos = targetEntity.GetPos();

            // Builds a transform from the attacker's position and its forward x and z, so
            // GeometryFindEntity.IsInRange can test the target's position against passive.range as
            // seen from the attacker.
            SkillRelTransInfo transInfo = new SkillRelTransInfo();
            transInfo.posX = srcPos.x;
            transInfo.posY = srcPos.y;
            transInfo.posZ = srcPos.z;

            VInt3 dir = atkEntity.GetForward();
            transInfo.dirX = dir.x;
            transInfo.dirZ = dir.z;

            return GeometryFindEntity.IsInRange(destPos, passive.range, transInfo);
        }

        // ================================================================
        // 是否达成BUFF条件
        // 自身是否存在灼烧效果，用于增伤判断
        protected bool SelfExistFiring(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var bindEntityId = passive.bindEntity.entityData.id;
            var bindEntity = this.battleEntityProxy.GetEntity(bindEntityId);

            if (bindEntity == null)
            {
                return false;
            }

            return bindEntity.ExistSignBuff(BuffDefine.SpecType.firing);
        }

        /// <summary>
        /// Mirror of SelfExistFiring, except that a missing bind entity counts as passed rather
        /// than failed.
        /// </summary>
        protected bool SelfNotExistFiring(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var bindEntityId = passive.bindEntity.entityData.id;
            var bindEntity = this.battleEntityProxy.GetEntity(bindEntityId);

            if (bindEntity == null)
            {
                return true;
            }

            return !bindEntity.ExistSignBuff(BuffDefine.SpecType.firing);
        }
        /// <summary>
        /// Uses the event target, or the bind entity when the target id is 0 or missing. The buff
        /// id comes from "BUFFID", defaulting to 0.
        /// </summary>
        protected bool ExistBuff(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            return Condition.ExistBuff(targetId == 0 ? passive.bindEntity.entityData.id : targetId, preParam.GetParamInt("BUFFID", 0));
        }

        /// <summary>
        /// Always checks the bind entity and ignores the event target entirely.
        /// </summary>
        protected bool SelfExistBuff(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            return Condition.ExistBuff(passive.bindEntity.entityData.id, preParam.GetParamInt("BUFFID", 0));
        }

        /// <summary>
        /// Uses the same target fallback as ExistBuff, with the result decided by
        /// Condition.NotExistBuff.
        /// </summary>
        protected bool NotExistBuff(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            return Condition.NotExistBuff(targetId == 0 ? passive.bindEntity.entityData.id : targetId, preParam.GetParamInt("BUFFID", 0));
        }

        /// <summary>
        /// Uses the same target fallback as ExistBuff. Condition.ReadyRemoveBuff decides whether
        /// that buff is about to be removed.
        /// </summary>
        private bool ReadyRemoveBuff(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            return Condition.ReadyRemoveBuff(targetId == 0 ? passive.bindEntity.entityData.id : targetId, preParam.GetParamInt("BUFFID", 0));
        }

        /// <summary>
        /// Unlike the neighbouring buff checks, this one has no fallback. A missing target id is
        /// passed as 0 to Condition.ReachBuffOverlayNum together with "BUFFID" and "层数".
        /// </summary>
        protected bool BuffOverlay(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            return Condition.ReachBuffOverlayNum(condParam.targetId ?? 0, preParam.GetParamInt("BUFFID", 0), preParam.GetParamInt("层数", 0));
        }

        /// <summary>
        /// Same as BuffValid's 目标BUFF层数少于 (Condition.LessBuffOverlayNum), falling back to the
        /// bind entity when there is no target.
        /// </summary>
        protected bool BuffOverlayLess(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            return Condition.LessBuffOverlayNum(targetId == 0 ? passive.bindEntity.entityData.id : targetId, preParam.GetParamInt("BUFFID", 0), preParam.GetParamInt("层数", 0));
        }

        //目标是否存在冰冻效果
        protected bool IsFrozen(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Uses the target id only. With no target, id 0 is looked up, and a missing entity
            // fails.
            var targetId = condParam.targetId ?? 0;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }

            return entity.ExistSignBuff(BuffDefine.SpecType.frozen);
        }


        //目标是否存在减速效果
        protected bool IsSlowDown(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Falls back to the bind entity when the target id is 0 or missing. The entity lookup
            // goes through Facade directly rather than the cached proxy field.
            var targetId = condParam.targetId ?? 0;

            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;

            var entity = Facade.GetProxy<BattleEntityProxy>().GetEntity(entityId);
            if (entity == null)
            {
                return false;
            }

            return entity.ExistSignBuff(BuffDefine.SpecType.slowDown);
        }

        //判断目标是否存在中毒效果
        protected bool IsPoison(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Uses the target, or the bind entity when there is no target. A missing entity fails
            // rather than counting as not poisoned.
            var targetId = condParam.targetId ?? 0;
            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(entityId);
            if (entity == null)
            {
                return false;
            }
            return entity.ExistSignBuff(BuffDefine.SpecType.poison);
        }

        /// <summary>
        /// Uses the target only, with no fallback to the bind entity.
        /// </summary>
        protected bool IsFiring(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }
            return entity.ExistSignBuff(BuffDefine.SpecType.firing);
        }

        protected bool NotFiringOrPoison(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // The ?? operator falls back to the bind entity only when targetId is null. An
            // explicit target id of 0 is looked up as 0, unlike the != 0 fallback used by other
            // handlers.
            var targetId = condParam.targetId ?? passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }
            // Passes only when the entity has neither the firing nor the poison sign buff. A
            // missing entity fails even though it has neither.
            return !entity.ExistSignBuff(BuffDefine.SpecType.firing) && !entity.ExistSignBuff(BuffDefine.SpecType.poison);
        }

        // ================================================================
        // 是否达成英雄条件
        private bool ExistHero(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // "判断" picks the mode. "相连" or "不相连" tests adjacency between copies of hero "英雄ID" on
            // the bind entity's side. Any other value compares that hero's live count with "数量".
            var heroId = preParam.GetParamInt("英雄ID");
            var num = preParam.GetParamInt("数量");
            var count = 0;
            var res = false;
            var groupIndex = passive.bindEntity.entityData.groupIndex;
            string condType = preParam.GetParamString("判断");
            if (condType == "不相连" || condType == "相连")
            {
                bool isConnected = false;
                // Lists from FindHeroEntityPool and FindEntityPool are pooled and must be released
                // after use. entityList is released as soon as the matching heroes have been
                // copied into heroS.
                var entityList = FindHeroEntityPool.Get();
                //获取我方英雄
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, entityList);
                //将我方有哪些位置有英雄记录
                HashSet<int> gridS = new HashSet<int>();
                List<BattleBaseEntity> heroS = FindEntityPool.Get();
                // Records the grids occupied by heroes whose baseId equals 英雄ID. These heroes are
                // the candidates whose neighbours are searched next.
                foreach (var t in entityList)
                {
                    if (t.entityData.baseId == heroId)
                    {
                        gridS.Add(t.curGrid);
                        heroS.Add(t);
                    }
                }
                FindHeroEntityPool.Release(entityList);
                foreach (BattleBaseEntity hero in heroS)
                {
                    // Four orthogonal offsets are expanded into neighbour grids by
                    // BattleUtils.GetRangeGrids. The first neighbour that holds a matching hero
                    // marks the group connected, and both loops stop early. For example, two
                    // copies on side-by-side grids are connected.
                    int[][] gridDirectArr = new int[4][] { new int[] { -1, 0 }, new int[] { 0, -1 }, new int[] { 0, +1 }, new int[] { +1, 0 } };
                    foreach (int grid in BattleUtils.GetRangeGrids(hero.curGrid, gridDirectArr))
                    {
                        if (gridS.Contains(grid))
                        {
                            isConnected = true;
                            break;
                        }
                    }
                    if (isConnected)
                    {
                        break;
                    }
                }
                FindEntityPool.Release(heroS);
                // The result is isConnected for "相连" and its inverse for "不相连". Both branches sit
                // inside this block, so res is always set by one of them.
                if (condType == "不相连" && isConnected == false)
                {
                    res = true;
                }
                else if (condType == "相连" && isConnected == true)
                {
                    res = true;
                }

                return res;
            }
            else
            {
                // Count mode reads heroCount from the live hero data for this group and hero id.
                // An unlisted "判断" leaves res false. For example, 数量 2 with 大于等于 passes at 2 or
                // more copies, while 双数 ignores 数量 and passes at counts 0, 2 and 4.
                var heroData = this.battleLiveHeroDataCtrl.GetHeroData(groupIndex, heroId);
                count = heroData.heroCount;
                if (condType == "大于")
                {
                    res = count > num;
                }
                else if (condType == "小于")
                {
                    res = count < num;
                }
                else if (condType == "等于")
                {
                    res = count == num;
                }
                else if (condType == "不等于")
                {
                    res = count != num;
                }
                else if (condType == "大于等于")
                {
                    res = count >= num;
                }
                else if (condType == "小于等于")
                {
                    res = count <= num;
                }
                else if (condType == "双数")
                {
                    res = count % 2 == 0;
                }
                else if (condType == "单数")
                {
                    res = count % 2 == 1;
                }

                return res;
            }
        }

        private bool CheckSelfHeroStep(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Checks the bind entity's own step. A missing or non-hero entity fails before the
            // special-case and list checks run.
            var bindEntityId = passive.bindEntity.entityData.id;
            var heroEntity = this.battleEntityProxy.GetEntity(bindEntityId);

            if (heroEntity == null || !heroEntity.IsHero())
            {
                return false;
            }

            // NBDog星级加成判断
            if (((BattleHeroEntity)heroEntity).GetEntityData().isNBDog)
            {
                if (ConfigUtils.ExistsParam(preParam, "条件添加星级"))
                {
                    return true;
                }
                else if (ConfigUtils.ExistsParam(preParam, "条件移除星级"))
                {
                    return false;
                }
            }

            var res = false;
            // Passes when the step equals any listed value, and an empty list fails. For example,
            // 星级 [3, 5] passes at step 5 and fails at step 4.
            var steps = ConfigUtils.GetParamIntArray(preParam, "星级");
            foreach (var step in steps)
            {
                if (heroEntity.entityData.step == step)
                {
                    res = true;
                    break;
                }
            }

            return res;
        }

        private bool CheckHeroStep(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            // Uses the target, or the bind entity when the target id is 0 or missing.
            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;
            // A non-hero entity gives null here, so the check below returns false.
            var heroEntity = this.battleEntityProxy.GetEntity(entityId) as BattleHeroEntity;

            if (heroEntity == null || !heroEntity.IsHero())
            {
                return false;
            }

            // This is a threshold rather than a list: it passes when step is at least "数值". For
            // example, 数值 3 passes steps 3 and 4 and fails step 2, and 数值 0 passes every hero.
            return heroEntity.entityData.step >= preParam.GetParamInt("数值", 0);
        }

        private bool CheckMonsterHp(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var monster = this.battleEntityProxy.GetEntity(targetId);
            if (monster == null)
            {
                return false;
            }
            var value = preParam.GetParamInt("数值", 0);
            var condType = preParam.GetParamString("判断");
            var monsterHp = monster.GetAttr(BattleDefine.Attr.hp);
            // v starts as the flat "数值". With "属性" set to "攻击伤害" in "百分比" mode, v becomes the
            // negated CalPctValue of the event's attack damage, a missing damage counting as 0.
            // With any other 属性 in 百分比 mode, v is CalPctValue of max_hp. In every other case v
            // stays flat.
            var v = (long)value;

            if (preParam.GetParamString("属性") == "攻击伤害")
            {
                if (preParam.GetParamString("方式") == "百分比")
                {
                    v = -BattleHelper.CalPctValue(condParam.atkDmg ?? 0, value);
                }
            }
            else
            {
                if (preParam.GetParamString("方式") == "百分比")
                {
                    var maxHp = monster.GetAttr(BattleDefine.Attr.max_hp);
                    v = BattleHelper.CalPctValue(maxHp, value);
                }
            }

            // Supports 大于, 小于, 等于, 大于等于 and 小于等于 against the current hp attribute. Any other "判断"
            // value leaves the result false.
            var res = false;
            if (condType == "大于")
            {
                res = monsterHp > v;
            }
            else if (condType == "小于")
            {
                res = monsterHp < v;
            }
            else if (condType == "等于")
            {
                res = monsterHp == v;
            }
            else if (condType == "大于等于")
            {
                res = monsterHp >= v;
            }
            else if (condType == "小于等于")
            {
                res = monsterHp <= v;
            }

            return res;
        }

        private bool TargetMaxHp(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var monster = this.battleEntityProxy.GetEntity(targetId);
            if (monster == null)
            {
                return false;
            }
            var hp = monster.GetAttr(BattleDefine.Attr.hp);
            var maxHp = monster.GetAttr(BattleDefine.Attr.max_hp);
            // Uses >= rather than ==, so an hp above max_hp also counts as full.
            return hp >= maxHp;
        }

        private bool TargetDie(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var monster = this.battleEntityProxy.GetEntity(targetId);
            if (monster == null)
            {
                return false;
            }
            var hp = monster.GetAttr(BattleDefine.Attr.hp);
            // Passes only when the target is still registered in the proxy with hp at or below 0.
            // An entity already removed fails.
            return hp <= 0;
        }

        private bool IsSameGrid(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var bindEntityId = passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(bindEntityId);
            if (entity == null)
            {
                return false;
            }

            // relGrid comes from the passive's runtime param rather than from preParam. A relGrid
            // of 0 or an absent relGrid fails, so grid 0 can never match.
            var relGrid = passive.param.GetParamInt("relGrid", 0);
            if (relGrid == 0)
            {
                return false;
            }

            return entity.curGrid == relGrid;
        }

        /// <summary>
        /// 检查被动是否来自指定触发被动的技能
        /// </summary>
        private bool AppointTriggerPassive(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Reads the skill stored in the passive's runtime param under "skill". The check
            // passes unless that skill's trigger passive id equals "忽略被动id", which defaults to 0.
            GeometryEntitySkill skillEntity = (GeometryEntitySkill)passive.param.GetParamObject("skill");
            int ignoreTriggerPassiveId = preParam.GetParamInt("忽略被动id", 0);

            return skillEntity.GetTriggerPassiveId() != ignoreTriggerPassiveId;
        }
        /// <summary>
        /// 检查触发被动的技能类型
        /// </summary>
        private bool CheckSkillType(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Passes by default. Skill id 0, a skill missing from data_skill_base, or an empty
            // "忽略技能类型" all pass. The check fails only when skill_type equals the named type.
            var skillId = condParam.skillId;
            if (skillId == 0)
            {
                return true;
            }
            SkillInfo skillInfo;
            if (!DT.SkillData.data_skill_base.TryGetValue(skillId, out skillInfo))
                return true;

            var skillType = preParam.GetParamString("忽略技能类型");
            if (!string.IsNullOrEmpty(skillType))
            {
                // The name must be a key of SkillTypeNameToType, because the dictionary indexer
                // throws KeyNotFoundException for an unknown name.
                var type = BattleDefine.SkillTypeNameToType[skillType];
                return skillInfo.skill_type != (int)type;
            }
            return true;
        }

        private bool EnergyExhaust(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Reads the same runtime "skill" object as AppointTriggerPassive. A missing skill
            // fails, and the check passes once totalEnergy is 0 or below.
            GeometryEntitySkill skillEntity = (GeometryEntitySkill)passive.param.GetParamObject("skill");
            if (skillEntity == null)
            {
                return false;
            }

            return skillEntity.totalEnergy <= 0;
        }

        private bool CheckRepel(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // The repel, knock-up, stealth and burrow checks share one pattern: the target, or the
            // bind entity when the target id is 0 or missing, is tested with IsState, and a
            // missing entity fails.
            var targetId = condParam.targetId ?? 0;
            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(entityId);

            if (entity == null)
            {
                return false;
            }

            // The repel condition is tested through the jump state.
            return entity.IsState(BattleDefine.EntityState.jump);
        }

        private bool CheckDiaup(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(entityId);

            if (entity == null)
            {
                return false;
            }

            // The knock-up condition is tested through the levitate state.
            return entity.IsState(BattleDefine.EntityState.levitate);
        }

        private bool CheckStealth(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(entityId);

            if (entity == null)
            {
                return false;
            }

            return entity.IsState(BattleDefine.EntityState.stealth);
        }

        private bool CheckBurrow(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entityId = targetId != 0 ? targetId : passive.bindEntity.entityData.id;
            var entity = this.battleEntityProxy.GetEntity(entityId);

            if (entity == null)
            {
                return false;
            }

            return entity.IsState(BattleDefine.EntityState.burrow);
        }

        private bool TargetUnitCharacter(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }

            // Only the "高速怪" trait is recognised here. Any other "特性" value fails whatever the
            // entity is.
            return preParam.GetParamString("特性") == "高速怪" && FindEntityUtils.IsSpeedMonster(entity);
        }
        private bool TargetUnitSpecialSign(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }

            // Only the "燃烧" effect is recognised, and it is matched against the firing sign buff.
            // Any other "效果" value fails.
            return preParam.GetParamString("效果") == "燃烧" && entity.ExistSignBuff(BuffDefine.SpecType.firing);
        }
        private bool IsElite(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            // IsElite, IsRampart, IsNotBoss, IsNotBossOrElite and IsBossOrElite use the target id
            // only, and a missing target entity fails each of them, including the negated ones.
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }

            return FindEntityUtils.IsElite(entity);
        }
        private bool IsRampart(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }

            // IsRealRampart decides the result, so an entity that only behaves like a rampart may
            // not count.
            return entity.IsRealRampart();
        }
        private bool IsNotBoss(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }

            return !FindEntityUtils.IsBoss(entity);
        }

        private bool IsNotBossOrElite(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }
            // Fails for bosses and elites, and also for any entity whose baseId is 930020.
            return !(FindEntityUtils.IsBossOrElite(entity) || entity.entityData.baseId == 930020);
        }

        private bool IsBossOrElite(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var targetId = condParam.targetId ?? 0;
            var entity = this.battleEntityProxy.GetEntity(targetId);
            if (entity == null)
            {
                return false;
            }

            return FindEntityUtils.IsBossOrElite(entity);
        }
        private bool CheckSelectRogue(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Passes only when every id in "肉鸽ID" has rogue data for this group in MultiPlayerOp.
            // The first null stops the loop with false, and an empty list passes.
            var res = true;
            var index = passive.bindEntity.entityData.groupIndex;
            var rogueIds = ConfigUtils.GetParamIntArray(preParam, "肉鸽ID");
            foreach (var heroRogueId in rogueIds)
            {
                var rogueList = MultiPlayerOp.Instance.GetHeroUseRogueData(index, heroRogueId);
                if (rogueList == null)
                {
                    res = false;
                    break;
                }
            }

            return res;
        }

        private bool CheckCrit(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {

            // Rolls the bind entity's total crit attribute, truncated to int, through
            // ProbPerMilValue. The bind entity is used directly, with no proxy lookup and no null
            // check.
            return BattleHelper.ProbPerMilValue((int)passive.bindEntity.GetTotalAttr(BattleDefine.Attr.crit));
        }
        //目标单位距离城墙距离判断
        private bool RampartLength(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var value = preParam.GetParamInt("数值", 0);
            var grid = 0;
            var targetId = condParam.targetId ?? 0;
            // The entity is chosen in this order: the target, then the event's first entity, then
            // self. A missing entity fails the check.
            var entityId = targetId != 0 ? targetId : (condParam.firstEntityId ?? 0);
            if (entityId == 0)
            {
                entityId = passive.bindEntity.entityData.id;
            }
            var entity = this.battleEntityProxy.GetEntity(entityId);
            if (entity == null)
            {
                return false;
            }
            var curGrid = entity.curGrid;
            // rampartLength is compared with "数值" using the "判断" operator, and an unlisted
            // operator gives false. For example, rampartLength 3 with 数值 5 and 小于 passes.
            grid = entity.rampartLength;

            var condType = preParam.GetParamString("判断");
            bool res = false;
            if (condType == "大于")
            {
                res = grid > value;
            }
            else if (condType == "小于")
            {
                res = grid < value;
            }
            else if (condType == "等于")
            {
                res = grid == value;
            }
            else if (condType == "不等于")
            {
                res = grid != value;
            }
            else if (condType == "大于等于")
            {
                res = grid >= value;
            }
            else if (condType == "小于等于")
            {
                res = grid <= value;
            }
            return res;
        }

        //是否存在指定被动id
        private bool NotExistPassive(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // A missing bind entity counts as passed. Otherwise the check passes when GetPassive
            // finds no passive with id "被动ID".
            var entity = passive.bindEntity;

            if (entity == null)
            {
                return true;
            }
            var pId = preParam.GetParamInt("被动ID", 0);
            return entity.GetPassive(pId) == null;
        }

        //城墙血量百分比判断
        private bool CheckRampartHp(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Reads the pvp proxy's self life when IsMe is true for the bind entity's group, and
            // the enemy life otherwise.
            var value = preParam.GetParamInt("数值", 0);
            var groupIndex = passive.bindEntity.entityData.groupIndex;
            long life = 0;
            long maxLife = 0;
            if (this.battlePvpProxy.IsMe(groupIndex))
            {
                maxLife = this.battlePvpProxy.GetSelfMaxLife();
                life = this.battlePvpProxy.GetSelfLife();
            }
            else
            {
                maxLife = this.battlePvpProxy.GetEnemyMaxLife();
                life = this.battlePvpProxy.GetEnemyLife();
            }

            // Converts remaining life to an integer percentage before comparing. For example, life
            // 750 of maxLife 3000 gives 75000 / 3000 = 25, so 大于等于 25 passes and 大于 25 fails.
            var percent = IntMath.Divide(life * 100, maxLife);
            var condType = preParam.GetParamString("判断");
            bool res = false;
            if (condType == "大于")
            {
                res = percent > value;
            }
            else if (condType == "小于")
            {
                res = percent < value;
            }
            else if (condType == "等于")
            {
                res = percent == value;
            }
            else if (condType == "不等于")
            {
                res = percent != value;
            }
            else if (condType == "大于等于")
            {
                res = percent >= value;
            }
            else if (condType == "小于等于")
            {
                res = percent <= value;
            }
            return res;
        }
        private bool DynamicProb(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var groupIndex = passive.bindEntity.entityData.groupIndex;
            var ignitedT = 0;
            var heroEntityList = FindHeroEntityPool.Get();
            // Counts frozen heroes on the bind entity's side. In cooperate battles the opposite
            // group's heroes are appended to the same list before counting.
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroEntityList);
            //buff冰冻赋予的是友方冰冻，但影响目标范围却是相反
            if (battleProxy.IsCooperate())
            {
                var oppositeGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                battleEntityProxy.GetHeroListByGroupIndex(oppositeGroupIndex, heroEntityList);
            }
            foreach (var heroEntity in heroEntityList)
            {
                if (heroEntity.IsState(BattleDefine.EntityState.frozen))
                {
                    ignitedT++;
                }
            }
            FindHeroEntityPool.Release(heroEntityList);
            var prob = 0;
            // Each "冰冻概率" row is [min, max, chance]. The first row whose inclusive range contains
            // the frozen count supplies the chance, and no match rolls with 0. For example, rows
            // [0,1,10] and [2,5,40] with 3 frozen heroes roll Condition.Prob(40).
            var probList = ConfigUtils.GetParamIntArrayArray(preParam, "冰冻概率");
            foreach (var item in probList)
            {
                if (ignitedT >= item[0] && ignitedT <= item[1])
                {
                    prob = item[2];
                    break;
                }
            }
            return Condition.Prob(prob);
        }

        private bool CheckState(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Uses the target only, with no fallback to the bind entity. "状态" is cast straight to
            // EntityState, so the config must hold the enum's integer value.
            var targetId = condParam.targetId ?? 0;
            var entityId = targetId;
            var entity = this.battleEntityProxy.GetEntity(entityId);

            if (entity == null)
            {
                return false;
            }
            var state = preParam.GetParamInt("状态", 0);
            return entity.IsState((BattleDefine.EntityState)state);
        }

        private bool NotCheckState(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Plain negation of CheckState, so a missing target entity makes this check pass.
            return !CheckState(passive, preParam, condParam);
        }

        private bool CheckSkillExistDragon(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var bindEntityId = passive.bindEntity.entityData.id;
            var bindEntity = this.battleEntityProxy.GetEntity(bindEntityId);
            if (bindEntity == null)
            {
                return false;
            }

            var targetBuffId = preParam.GetParamInt("BUFFID");
            var buff = bindEntity.GetBuffById(targetBuffId);
            // Passes when the bind entity has buff "BUFFID" with a non-zero addFrame and skill
            // "技能ID" has relFrame at or after that frame. For example, a buff added at frame 120
            // passes a skill with relFrame 130 and fails one with relFrame 100.
            if (buff != null && buff.addFrame != 0)
            {
                var skillBaseId = preParam.GetParamInt("技能ID");
                var skill = bindEntity.GetSkillById(skillBaseId);
                if (skill != null && skill.relFrame >= buff.addFrame)
                {
                    return true;
                }
            }

            return false;
        }

        // 被击实体是否是导弹回来的
        private bool IsAtkEntityReturn(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            if (condParam.atkEntity != null)
            {
                // Only a BattleTrackAtkEntity attacker can pass. It needs isReturn set and
                // moveIndex equal to 2, and any other attacker type fails.
                var atkEntity = condParam.atkEntity as BattleTrackAtkEntity;
                if (atkEntity != null)
                {
                    return atkEntity.isReturn && atkEntity.moveIndex == 2;
                }
            }
            return false;
        }
        private bool CheckPortalCount(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // Passes while the bind entity's portalCount is strictly below "最大值".
            return passive.bindEntity.entityData.portalCount < preParam.GetParamInt("最大值");
        }

        /// <summary>
        /// 检查技能触发间隔是否达成，只有间隔时间满足才能触发。仅供复活技能使用。
        /// </summary>
        private bool CheckSkillTriggerFrame(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            var bindEntity = passive.bindEntity;
            var skillId = preParam.GetParamInt("技能ID");
            var frame = bindEntity.GetSkillTriggerFrame(skillId);
            //备注：0表示未存储
            var skillNeedFrame = IntMath.Divide(preParam.GetParamInt("间隔"), 66) + frame;
            return frame == 0 || BattleDefine.logicFrame >= skillNeedFrame;
        }

        private bool IsRedGodzilla(Passive passive, Dictionary<string, DynamicValueInfo> preParam, BattleEventCallParam condParam)
        {
            // The as-cast makes any non-hero bind entity fail. A hero passes only when its entity
            // data has isRedGodzilla set.
            var entity = passive.bindEntity as BattleHeroEntity;
            return entity != null && entity.GetEntityData().isRedGodzilla;
        }

        /// <summary>
        /// Created when the type is initialized. Its constructor caches the proxies and controllers
        /// from Facade at that moment, and every caller of IsComplete shares this object.
        /// </summary>
        public static PassivePreCond Instance = new PassivePreCond();
    }
}
