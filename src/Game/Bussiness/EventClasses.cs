/*
 * Runs configuration-driven battle events. A monster event queues or spawns units for the opposing
 * side, a grid event removes unit-queue records when units leave watched grids, and two hero
 * events add or remove buffs based on where heroes stand. Each class reads its settings through
 * GetInt, GetString and GetIntList in OnAwake and registers callbacks on battle events. It then
 * acts in those callbacks or in OnUpdate. The hero events also evaluate the board once during
 * OnAwake, because their listeners only fire on later changes.
 */
using System;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine.EventSystems;
using Object = System.Object;

using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// Spawns units in one of three ways depending on the "类型" key. By default it fills a timed
    /// queue and releases units from OnUpdate. For "执行" it spawns one unit on each gate_start at or
    /// past wave "波数". For "立即执行" OnExecute spawns a unit immediately. Queued units for listed
    /// event ids go through a skill on the opposing strategy entity instead of being created
    /// directly.
    /// </summary>
    public class CreateMonsterEvent : EventBase
    {
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        /// <summary>
        /// Removes the gate_start listener using the same BattleEventParam instance that OnAwake
        /// registered. The reference is then cleared, so a repeated call skips the removal before
        /// delegating to base cleanup.
        /// </summary>
        protected override void __delete()
        {
            if (gateStartEventIter != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.gate_start, gateStartEventIter);
                gateStartEventIter = null;
            }
            base.__delete();
        }

        private int summonInterval;
        private int summonTime;
        private int summonRelInterval;
        private int leftSummonNum;
        private int summonNum;
        private List<int> buffIds;
        /// <summary>
        /// Set once the queue has been built, so queue building and the pvp notification run only
        /// once.
        /// </summary>
        private bool isSummon;
        /// <summary>
        /// Accumulates delta toward needIntervalTime and is never reset, so once the threshold is
        /// reached every later update passes that check.
        /// </summary>
        private int waitTime;
        /// <summary>
        /// Spawn queue filled once by HandlePigMonster and drained from the front by OnUpdate, one
        /// element per elapsed interval.
        /// </summary>
        private List<MonsterElement> aryFinalMonster = new List<MonsterElement>();
        /// <summary>
        /// True in the "执行" mode, where OnUpdate returns at once.
        /// </summary>
        private bool isOnExecute;

        private BattleEventParam gateStartEventIter;
        
        /// <summary>
        /// Holds the spawn inputs for one queued unit, captured when the queue is built. Later
        /// changes to the proxies' round or gate values do not alter queued units.
        /// </summary>
        private class MonsterElement
        {
            public int groupIndex;
            public int round;
            public int gateId;
            public int attrCalLev;
            public int lineId;
            public BattleDefine.GridOffsetDir offsetDir;
        }

        /// <summary>
        /// Event ids whose units are delivered through the opposing side's skill 50101 rather than
        /// spawned directly.
        /// </summary>
        private HashSet<int> dicSendPigEvent = new HashSet<int>();
        public override void OnAwake()
        {
            foreach (var skillId in new int[] { 
                10101,10102,10103,10104,10105,10106,10107,10108,
                10201,10202,10203,10204,10205,10206,10207,
                10301,10302,10303,10304,10305,10306,10307,
                10401,10402,10403,10404,10405,10406,10407
            })
            {
                this.dicSendPigEvent.Add(skillId);
            }
            // The "执行" mode only listens for gate_start and returns early, so none of the summon
            // settings below are read for it.
            if (GetString("类型") == "执行")
            {
                isOnExecute = true;
                gateStartEventIter = new BattleEventParam
                {
                    callParam = OnGateStartEvent
                };
                battleEventCtrl.AddListener(BattleDefine.Event.gate_start, gateStartEventIter);
                
                return;
            }

            summonNum = GetInt("数量");
            // A non-zero fixValue overrides the configured count.
            if (fixValue != 0)
            {
                summonNum = fixValue;
            }

            buffIds = GetIntList("BUFFID");

            // A fixBuffIds entry in the raw param replaces the "BUFFID" list entirely rather than
            // adding to it.
            var fixBuffIds = ConfigUtils.GetParamIntList(this.param, "fixBuffIds");
            if (fixBuffIds != null)
            {
                buffIds = fixBuffIds;
            }

            summonTime = 0;
            summonRelInterval = 0;
            isSummon = false;
            waitTime = 0;
        }

        protected override void OnUpdate(int delta)
        {
            if (isOnExecute)
            {
                return;
            }

            // 需要阶段时间的满足才执行
            var needIntervalTime = ConfigUtils.GetParamInt(param, "needIntervalTime");
            
            // Example: with needIntervalTime 500 and delta 100, the first four updates return
            // (waitTime 100 to 400) and the fifth continues once waitTime reaches 500.
            if (needIntervalTime != 0)
            {
                waitTime += delta;
                if (waitTime < needIntervalTime)
                {
                    return;
                }
            }

            // The first update past the wait builds the whole queue, records its size for this
            // round and group, and notifies the pvp control with the other group as sender.
            // isSummon prevents this from repeating.
            if (!isSummon)
            {
                HandlePigMonster();
                battleLevelProxy.AddOverNum(battleProxy.curRound, groupIndex, aryFinalMonster.Count);
                // Groups are 1 and 2; any value other than 1 maps to 1.
                var enemyGroupIndex = groupIndex == 1 ? 2 : 1;
                battleEventCtrl.OnPvpSendPig(battleProxy.curRound, enemyGroupIndex, groupIndex);
                isSummon = true;
            }
            
            // The interval total includes the update that built the queue. Example: with "召唤间隔"
            // 300 and delta 100, totals of 100, 200 and 300 fail the strict comparison, and the
            // fourth update (400) releases a unit and resets the total to 0.
            summonRelInterval += delta;
            leftSummonNum = 0;
            
            if (aryFinalMonster.Count > 0 && summonRelInterval > GetInt("召唤间隔"))
            {
                // Takes at most one element per update, in queue order.
                var each = aryFinalMonster[0];
                aryFinalMonster.RemoveAt(0);
                
                // Deferred spawn. It creates the unit from the captured element, reads pvpHpFix
                // when it runs, and attaches every configured buff.
                Action cb = () =>
                {
                    float pvpHpFix = ConfigUtils.GetParamFloat(this.param, "pvpHpFix");
                    var entity = battleCtrl.CreatePvpUnit(GetInt("单位ID"), each.round, each.gateId,
                    each.attrCalLev, each.lineId, each.groupIndex, 0, each.offsetDir, pvpHpFix);
                    if (buffIds != null)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, entity);
                        }
                    }
                };
                // For listed event ids, the spawn is appended to the "aryTargetCallback" list of
                // skill 50101 on the opposing group's strategy entity, and the skill is made
                // releasable. The unit is only created when that list's callbacks are invoked.
                // HandlePigMonster creates the skill on the first pass, before any element can be
                // dequeued here.
                if (dicSendPigEvent.Contains(eventId))
                {
                    // 查找技能信息并添加回调
                    int targetGroupIndex = groupIndex == 1 ? 2 : 1;
                    var skillEntity = battleChessProxy.GetRoleStrategyEntity(targetGroupIndex);
                    int sendPigSkillId = 50101;
                    var skillEntity2 = skillEntity.GetSkillById(sendPigSkillId);
                    skillEntity2.SetCanRel(true);
                    var arySendPigSkillCallback = skillEntity2.GetSkillParamsListAction("aryTargetCallback");
                    if (arySendPigSkillCallback != null)
                    {
                        arySendPigSkillCallback.Add(cb);
                        // Records how many callbacks are now pending in that list.
                        leftSummonNum = arySendPigSkillCallback.Count;
                    }
                    else
                    {
                        skillEntity2.SetSkillParamsObject("aryTargetCallback", new List<Action>(){cb});
                        leftSummonNum = 1;
                    }
                }
                else
                {
                    cb();
                }

                summonRelInterval = 0;
            }

            // Once the queue is empty this calls AddExecNum, and the check runs again on every
            // later update.
            if (isSummon && aryFinalMonster.Count == 0)
            {
                AddExecNum();
            }
        }
        
        /// <summary>
        /// Builds one MonsterElement per summoned unit. Each picks a route from "随机路线", avoiding
        /// the two most recent picks when another route exists, and takes a target position from
        /// the first segment of the group-adjusted path.
        /// </summary>
        private void HandlePigMonster()
        {
            var aryLineId = GetIntList("随机路线");
            int preLineId = 0;
            int preLineId2 = 0;
            var aryTargetPos = new List<VInt3>();
            for (int i = 1; i <= summonNum; ++i)
            {
                var each = new MonsterElement();
                each.groupIndex = groupIndex;
                each.round = battlePvpProxy.round;
                each.gateId = battlePvpProxy.curGateId;
                each.attrCalLev = battlePvpProxy.monsterLev;
                // Works on a copy, so the configured route list is not modified.
                var tmpAryLineId = CloneUtils.Copytab(aryLineId);
                
                //随机路线
                var handLine = tmpAryLineId[BattleHelper.Random(0, tmpAryLineId.Count - 1)];
                if (preLineId == 0)
                {
                    preLineId = handLine;
                    preLineId2 = handLine;
                }
                else
                {
                    // Example: routes [1,2,3] with previous picks 1 then 2 (preLineId 2,
                    // preLineId2 1). A new pick of 2 is replaced by 3, the only route left. With
                    // routes [1,2], nothing remains after filtering and the repeated pick stands.
                    if (preLineId == handLine || preLineId2 == handLine)
                    {
                        if (tmpAryLineId.Count >= 2)
                        {
                            List<int> newAryLine = new List<int>();
                            for (int j = 0; j < tmpAryLineId.Count; j++)
                            {
                                if (tmpAryLineId[j] != preLineId && tmpAryLineId[j] != preLineId2)
                                {
                                    newAryLine.Add(tmpAryLineId[j]);
                                }
                            }
                            if (newAryLine.Count > 0)
                            {
                                int randomIndex = BattleHelper.Random(0, newAryLine.Count - 1);
                                handLine = newAryLine[randomIndex];
                            }
                        }
                    }
                    // Shifts the history: the older pick drops off and the current one becomes the
                    // latest.
                    preLineId2 = preLineId;
                    preLineId = handLine;
                }
                
                each.lineId = handLine;
                
                // The element keeps the unmapped route; only the path lookup uses the line
                // returned by GetChangeLine for this group.
                var handLine2 = battlePvpProxy.GetChangeLine(groupIndex, each.lineId);

                var handPathData = battleLevelProxy.GetLine(handLine2);
                // Start and end grids come from path nodes at indexes 1 and 2, so the path needs
                // at least three nodes.
                var handStartGrid = handPathData.nodes[1].grid;
                var handEndGrid = handPathData.nodes[2].grid;
                var offsetDir = BattleUtils.GetRandomOffsetDir();
                // The copied position is mirrored on x and shifted on z by a fixed amount before
                // being stored. The offset direction chosen here is kept on the element and later
                // passed to CreatePvpUnit.
                var targetPos = CloneUtils.Copytab(BattleUtils.GetGridPosByOffset(handStartGrid, handEndGrid, 0, offsetDir, handStartGrid, battleProxy.battleType));
                targetPos.x = -targetPos.x;
                targetPos.z = targetPos.z + 64 * 100;
                
                each.offsetDir = offsetDir;
                aryTargetPos.Add(targetPos);
                aryFinalMonster.Add(each);
            }

            // For send-pig event ids, stores all target positions on the opposing group's skill
            // 50101 before any spawn happens. If that skill is missing, it is created at level 1
            // and the skill list is re-sorted.
            if (dicSendPigEvent.Contains(eventId))
            {
                // 提前添加信息 用于技能能量发射寻路
                int targetGroupIndex = groupIndex == 1 ? 2 : 1;
                var skillEntity = battleChessProxy.GetRoleStrategyEntity(targetGroupIndex);
                int sendPigSkillId = 50101;
                int sendPigSkillLevel = 1;
                var skillEntity2 = skillEntity.GetSkillById(sendPigSkillId);
                if (skillEntity2 == null)
                {
                    skillEntity2 = new GeometryEntitySkill(sendPigSkillId, sendPigSkillLevel, skillEntity);
                    skillEntity.AddSkill(skillEntity2);
                    skillEntity.SortSkills();
                }

                skillEntity2.SetSkillParamsObject("aryTargetPos", aryTargetPos);
            }
        }
        
        /// <summary>
        /// Acts on every gate_start whose gateId is at or beyond "波数", so each later wave spawns
        /// another unit and counts another execution; earlier waves are ignored. Always returns 0.
        /// </summary>
        private long OnGateStartEvent(BattleEventCallParam _param, int eventType)
        {
            var _data = (BattleEventGateStartCallParam) _param;
            var desGateId = GetInt("波数");
            if (_data.gateId >= desGateId)
            {
                var param = CreateMonster();
                battleFrameActionCtrl.AddCreateOppositeUnit(param);
                AddExecNum();
            }

            return 0;
        }

        /// <summary>
        /// Only "立即执行" spawns here. Any other type returns False, leaving spawning to OnUpdate or
        /// the gate_start listener.
        /// </summary>
        protected override OptResult OnExecute()
        {
            if (GetString("类型") != "立即执行")
            {
                return OptResult.False;
            }

            battleFrameActionCtrl.AddCreateOppositeUnit(CreateMonster());

            return OptResult.True;
        }
        
        /// <summary>
        /// Builds the spawn action from config. The local groupIndex of 1 shadows the field, so the
        /// route is always mapped for group 1 whichever group owns this event.
        /// </summary>
        private CreateOppositeUnitFrameAction CreateMonster()
        {
            var fromLineId = GetInt("路线");
            var groupIndex = 1;
            var unitId = GetInt("单位ID");

            var round = battlePvpProxy.round;
            var gateId = battlePvpProxy.curGateId;
            var toLineId = battlePvpProxy.GetChangeLine(groupIndex, fromLineId);

            var cfg = battleConfigProxy.Get_UnitData_data_unit_data(unitId);

            var param = new CreateOppositeUnitFrameAction();
            param.round = round;
            // Uses battlePvpProxy.gateId here, not the curGateId read above.
            param.gateId = battlePvpProxy.gateId;
            param.baseId = unitId;
            param.lineId = toLineId;
            param.groupIndex = groupIndex;

            param.gridIndex = GetInt("格子索引");
            param.hasTransmitEffect = false;
            param.level = GetInt("等级");
            return param;
        }
    }

    /// <summary>
    /// Listens for units leaving the configured grids and removes each unit's record from the
    /// generation queue. The multi-unit queue is used when BattleDefine.isUseMultiGenUnit is set.
    /// </summary>
    public class FpsAdjustEvent : EventBase
    {
        public override void OnAwake()
        {
            var _param = new BattleEventParam
            {
                callParam = OnExitEvent,
                listenGrids = GetGrids()
            };
            AddEvent(BattleDefine.Event.unit_exit_grid, _param);
        }

        /// <summary>
        /// Empty override with no base call, so the base OnDestroy logic does not run for this
        /// event.
        /// </summary>
        protected override void OnDestroy()
        {
        }

        public long OnExitEvent(BattleEventCallParam _param, int eventType)
        {
            var _data = (BattleEventUnitExitGridCallParam) _param;
            if (BattleDefine.isUseMultiGenUnit)
            {
                MultiGenUnitQueue.Instance.RemoveRecord(_data.id);
            }
            else
            {
                GenUnitQueue.Instance.RemoveRecord(_data.id);
            } 

            return 0;
        }
    }

    /// <summary>
    /// Gives passives and buffs to each valid "英雄ID" hero in this group that has a matching
    /// neighbour, and removes them from heroes that have none. When "类型" is "属性", a neighbour
    /// matches by main attribute; otherwise it matches by having the same hero id.
    /// </summary>
    public class HeroAdjoinEvent : EventBase
    {
        private int baseId;
        private List<int> buffIds;
        private List<int> separateRemoveBuffIds;
        private List<int> passiveIds;
        private int num;
        private BattleDefine.HeroDmgType targetEntityAttrType = BattleDefine.HeroDmgType.none;
        
        public override void OnAwake()
        {
            baseId = GetInt("英雄ID");
            buffIds = GetIntList("BUFFID");
            separateRemoveBuffIds = GetIntList("离开移除BUFFID");
            passiveIds = GetIntList("被动ID");
            num = GetInt("数量");
            
            // targetEntityAttrType stays none unless this mode is configured, and none selects the
            // same-hero-id rule in HandleEvent.
            if (GetString("类型") == "属性")
            {
                targetEntityAttrType = BattleDefine.HeroDmgNameToType[GetString("属性")];
            }
            var _param = new BattleEventParam
            {
                callParam = OnHeroChangeEvent,
            };
            AddEvent(BattleDefine.Event.battle_hero_change, _param);

            _param = new BattleEventParam
            {
                callParam = OnExchangeGridEvent,
            };
            AddEvent(BattleDefine.Event.exchange_grid, _param);

            // Evaluates the current board once here, because the listeners only fire on later
            // changes.
            HandleEvent(groupIndex);
        }

        /// <summary>
        /// Both callbacks re-evaluate the whole group named by the event, and HandleEvent ignores
        /// other groups.
        /// </summary>
        protected long OnExchangeGridEvent(BattleEventCallParam _param, int eventType)
        {
            var _data = (BattleEventExchangeGridCallParam) _param;
            return HandleEvent(_data.groupIndex);
        }

        protected long OnHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            var _data = (BattleEventHeroChangeCallParam) _param;
            return HandleEvent(_data.groupIndex);
        }

        /// <summary>
        /// Returns 1 in every case. For each qualifying hero, the first matching neighbour ends the
        /// neighbour scan.
        /// </summary>
        protected int HandleEvent(int groupIndex) 
        {
            if (groupIndex != this.groupIndex) 
            {
                return 1;
            }

            var isAccountEnemy = battlePvpProxy.IsMe(groupIndex);

            // Pooled list, released after the loop at the end of the method.
            var aryHero = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, aryHero, 0, false);
            foreach (var it in aryHero)
            {
                if (battleChessProxy.IsVaildHero(it.entityData.id) && it.entityData.baseId == baseId)
                {
                    bool isIn = false;
                    //相邻结算
                    var aryGrid = BattleUtils.GetRangeGrids(it.curGrid, BattleDefine.Orientation4);
                    // Only neighbours occupied by a hero of the same group are checked. In
                    // attribute mode, a neighbour with a different main_attr_type is skipped and
                    // scanning continues.
                    foreach (var eachGrid in aryGrid)
                    {
                        var adjoinEntity = battleLevelProxy.GetHeroEntityByGrid(eachGrid, groupIndex);
                        if (adjoinEntity != null)
                        {
                            if (targetEntityAttrType != BattleDefine.HeroDmgType.none)
                            {
                                if ((int)targetEntityAttrType != adjoinEntity.GetConfigData().main_attr_type)
                                {
                                    continue;
                                }

                                isIn = true;
                                break;
                            }
                            else
                            {
                                if (adjoinEntity.entityData.baseId == baseId)
                                {
                                    isIn = true;
                                    break;
                                }
                            }
                        }
                    }
                    // A matching hero has the passives and buffs created again on each evaluation.
                    // A non-matching hero has them, plus the "离开移除BUFFID" buffs, marked for
                    // removal where present.
                    if (isIn)
                    {
                        if (passiveIds != null)
                        {
                            foreach (var passiveId in passiveIds)
                            {
                                Passive.Create(passiveId, it);
                            } 
                        }
                        if (buffIds != null)
                        {
                            foreach (var buffId in buffIds)
                            {
                                BuffBase.Create(buffId, it);
                            } 
                        }
                    }
                    else
                    {
                        if (passiveIds != null)
                        {
                            foreach (var passiveId in passiveIds)
                            {
                                var handPassive = it.GetPassive(passiveId);
                                if (handPassive != null)
                                {
                                    handPassive.SetRemove(true);
                                }
                            } 
                        }

                        if (buffIds != null)
                        {
                            foreach (var buffId in buffIds)
                            {
                                var handBuff = it.GetBuffById(buffId);
                                if (handBuff != null)
                                {
                                    handBuff.SetRemove(true);
                                }
                            }
                        }

                        if (separateRemoveBuffIds != null)
                        {
                            foreach (var buffIdSeparate in separateRemoveBuffIds)
                            {
                                var handBuff = it.GetBuffById(buffIdSeparate);
                                if (handBuff != null)
                                {
                                    handBuff.SetRemove(true);
                                }
                            } 
                        }
                    }
                }
            }
            FindHeroEntityPool.Release(aryHero);

            return 1;
        }
    }

    /// <summary>
    /// Groups orthogonally adjacent "英雄ID" heroes in this event's group. Every hero in a group of
    /// two or more gets buffs scaled by group size, and a hero standing alone loses them.
    /// </summary>
    public class HeroConnectEvent : EventBase
    {
        private class HeroConnectElement
        {
            public int targetNum;
            public List<int> buffs = new List<int>();
            public List<int> activateBuffs = new List<int>();
        }

        private int baseId;
        private List<int> buffs;//相连增加的
        private int maxConnectNum;
        /// <summary>
        /// Each entry is an inclusive range first to second on group size, and third lists the buff
        /// ids granted inside that range.
        /// </summary>
        private List<IntMixArray> numBuffs;//连线数量
        /// <summary>
        /// Caps the stack count passed to "BUFFID" buffs; 0 means no cap.
        /// </summary>
        private int maxAddNum;
        
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }
        
        public override void OnAwake()
        {
            baseId = GetInt("英雄ID");
            buffs = GetIntList("BUFFID");
            numBuffs = GetListIntMixArray("个数BUFF");
            maxAddNum = GetInt("最大层数");
            
            var _param = new BattleEventParam
            {
                callParam = OnHeroChangeEvent,
            };
            AddEvent(BattleDefine.Event.battle_hero_change, _param);

            _param = new BattleEventParam
            {
                callParam = OnExchangeGridEvent,
            };
            AddEvent(BattleDefine.Event.exchange_grid, _param);

            HandleEvent(groupIndex);
        }
        
        /// <summary>
        /// Re-evaluates only when one of the two swapped heroes has this event's hero id; a zero id
        /// on either side never matches.
        /// </summary>
        long OnExchangeGridEvent(BattleEventCallParam _param, int eventType)
        {
            var _data = (BattleEventExchangeGridCallParam) _param;
            if ((_data.lastBaseId != 0 && _data.lastBaseId == baseId) || (_data.selectBaseId != 0 && _data.selectBaseId == baseId))
            {
                return HandleEvent(_data.groupIndex);
            }

            return 1;
        }
            
        /// <summary>
        /// Returns 0 for changes to other hero ids; otherwise returns HandleEvent's result.
        /// </summary>
        long OnHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            var _data = (BattleEventHeroChangeCallParam) _param;
            if (this.baseId != _data.baseId)
            {
                return 0;
            }
            return HandleEvent(_data.groupIndex);
        }

        private class HeroConnectResult
        {
            public int firstId;
            public List<BattleHeroEntity> list;
        }

        /// <summary>
        /// Orders entities by id, largest first, by treating a smaller id as greater.
        /// </summary>
        private class HeroConnectComparer : IComparer<BattleBaseEntity>
        {
            public int Compare(BattleBaseEntity x1, BattleBaseEntity x2)
            {
                if (x1.entityData.id < x2.entityData.id)
                {
                    return 1;
                }
                else if (x1.entityData.id > x2.entityData.id)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        };
        /// <summary>
        /// Orders groups by firstId, largest first.
        /// </summary>
        private class HeroConnectResultComparer : IComparer<HeroConnectResult>
        {
            public int Compare(HeroConnectResult x1, HeroConnectResult x2)
            {
                if (x1.firstId < x2.firstId)
                {
                    return 1;
                }
                else if (x1.firstId > x2.firstId)
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
        };
        private Dictionary<int, HeroConnectElement> dicSpecialBuffData = new Dictionary<int, HeroConnectElement>();
        /// <summary>
        /// Flood-fills qualifying heroes into connected groups and sorts them deterministically. It
        /// then adds or removes buffs per group and records the largest group size.
        /// </summary>
        private int HandleEvent(int groupIndex) 
        {
            if (groupIndex != this.groupIndex) 
            {
                return 1;
            }
            
            var isAccountEnemy = battlePvpProxy.IsMe(groupIndex);

            // Keyed by grid; if two qualifying heroes report the same grid, the later one in the
            // list replaces the earlier.
            Dictionary<int, BattleHeroEntity> dicGridHero = new Dictionary<int, BattleHeroEntity>();
            List<BattleHeroEntity> total = FindHeroEntityPool.Get();
            var aryHero = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, aryHero, 0, false);
            foreach (var it in aryHero)
            {
                if (battleChessProxy.IsVaildHero(it.entityData.id) && it.entityData.baseId == baseId)
                {
                    dicGridHero[it.curGrid] = it;
                    total.Add(it);
                }
            }

            FindHeroEntityPool.Release(aryHero);

            HashSet<int> dicGrid = new HashSet<int>();
            List<HeroConnectResult> aryHeroResults = new List<HeroConnectResult>();
            // A hero whose grid was already reached belongs to an earlier group. Its chain stays
            // empty, ConnectLoop finds no unvisited neighbour, and no duplicate group is added.
            foreach (var it in total)
            {
                var curGrid = it.curGrid;
                List<BattleHeroEntity> aryChain = new List<BattleHeroEntity>();
                if (!dicGrid.Contains(curGrid))
                {
                    dicGrid.Add(curGrid);
                    aryChain.Add(it);
                }

                ConnectLoop(curGrid, dicGrid, dicGridHero, aryChain);
                if (aryChain.Count > 0)
                {
                    // Sorting each chain by id, largest first, makes firstId its largest id, so
                    // the order does not depend on traversal order.
                    aryChain.Sort(new HeroConnectComparer());
                    aryHeroResults.Add(new HeroConnectResult
                    {
                        firstId = aryChain[0].entityData.id,
                        list = aryChain
                    });
                }
            }

            FindHeroEntityPool.Release(total);

            if (aryHeroResults.Count > 0)
            {
                aryHeroResults.Sort(new HeroConnectResultComparer());
                var maxNum = 0;
                foreach (var it in aryHeroResults)
                {
                    var num = it.list.Count;
                    maxNum = math.max(maxNum, num);
                    if (num > 1)
                    {
                        foreach (var it2 in it.list)
                        {
                            if (buffs != null)
                            {
                                // Example: a group of 5 with "最大层数" 3 passes 3 as both addNum and
                                // heroNum; with "最大层数" 0 it passes 5.
                                var addBuffNum = num;
                                if (maxAddNum != 0)
                                {
                                    addBuffNum = math.min(maxAddNum, num);
                                }
                                
                                foreach (var buffId in buffs)
                                {
                                    BuffBase.Create(buffId, it2, new Dictionary<string, Object>
                                    {
                                        ["addNum"] = addBuffNum,
                                        ["heroNum"] = addBuffNum,
                                        ["heroStep"] = it2.GetEntityData().step
                                    });
                                } 
                            }

                            if (numBuffs != null)
                            {
                                foreach (var pairNumBuffs in numBuffs)
                                {
                                    // Example: with range 2 to 4, a group of 3 gets that entry's
                                    // buffs and a group of 5 has them marked for removal.
                                    if (num >= pairNumBuffs.first && num <= pairNumBuffs.second)
                                    {
                                        foreach (var buffId in pairNumBuffs.third)
                                        {
                                            BuffBase.Create(buffId, it2);
                                        }
                                    }
                                    else
                                    {
                                        foreach (var buffId in pairNumBuffs.third)
                                        {
                                            var buff = it2.GetBuffById(buffId);
                                            if (buff != null)
                                            {
                                                buff.SetRemove(true);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A lone hero has every "BUFFID" buff and every range's buffs marked for
                        // removal.
                        foreach (var it2 in it.list)
                        {
                            if (buffs != null)
                            {
                                foreach (var buffId in buffs)
                                {
                                    var buff = it2.GetBuffById(buffId);
                                    if (buff != null)
                                    {
                                        buff.SetRemove(true);
                                    }
                                }
                            }
                            if (numBuffs != null)
                            {
                                foreach (var pairNumBuff in numBuffs)
                                {
                                    foreach (var buffId in pairNumBuff.third)
                                    {
                                        var buff = it2.GetBuffById(buffId);
                                        if (buff != null)
                                        {
                                            buff.SetRemove(true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Only reached when at least one qualifying hero exists. With none, both the
                // stored maximum and the value in battleLiveHeroDataCtrl keep their previous
                // values.
                this.maxConnectNum = maxNum;
                battleLiveHeroDataCtrl.SetMaxConnectNum(groupIndex, baseId, maxNum);
            }

            return 1;
        }
        
        /// <summary>
        /// Recursive depth-first walk over the four grid offsets. Each grid is marked visited
        /// before recursing, so every hero joins exactly one list, and recursion depth grows with
        /// group size.
        /// </summary>
        private void ConnectLoop(int headGrid, HashSet<int> dicGrid, Dictionary<int, BattleHeroEntity> dicHero, List<BattleHeroEntity> list)
        {
            var gridArys = new int[][] { new int[] { 1, 0 }, new int[] { -1, 0 }, new int[] { 0, 1 }, new int[] { 0, -1 } };
            
            var dropGrids =  BattleUtils.GetRangeGrids(headGrid, gridArys);
            
            foreach (var nextGrid in dropGrids) 
            {
                if (!dicGrid.Contains(nextGrid) && dicHero.ContainsKey(nextGrid)) 
                {
                    dicGrid.Add(nextGrid);
                    list.Add(dicHero[nextGrid]);

                    ConnectLoop(nextGrid, dicGrid, dicHero, list);
                }
            }
        }
    }
}
