/*
 * Collects battle damage statistics for two sides, keyed by group index 1 and 2. AddHeroDmg and
 * AddDefenseDmg take each hit and add to per-unit records, whole-battle sums and per-round sums.
 * In a single guild or Christmas challenge against a boss, they also add to a masked boss-damage
 * counter and then tell its controller to refresh. ResetRoundDmgs begins a new round while
 * whole-battle figures keep growing, and ResetData clears them for a new battle. OnLuaReload must
 * run first to set the proxy and controller references these methods use, and debug-only methods
 * snapshot hero damage, stars and rogue ids per gate.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Logic;
using System;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// Damage totals for one unit; Clone returns a new instance holding the same four field values.
    /// </summary>
    public class BattleResultRoundInfo : ICloneable
    {
        public int baseId;       //英雄baseId
        /// <summary>
        /// In the code below this grows by the real damage, so it holds the same running sum as
        /// realDmgValue.
        /// </summary>
        public long value;        //伤害
        public long dmgValue;     //原始伤害
        public long realDmgValue; //实际伤害
        public object Clone()
        {
            BattleResultRoundInfo info = new BattleResultRoundInfo();
            info.baseId = this.baseId;
            info.value = this.value;
            info.dmgValue = this.dmgValue;
            info.realDmgValue = this.realDmgValue;
            return info;
        }
    }

    /// <summary>
    /// One hero's entry in a per-gate debug snapshot built by SaveHeroDmgDataOnGate.
    /// </summary>
    public class BattleResultHeroDmgData
    {
        public int baseId;       //英雄baseId
        public long dmgCount;     //cur伤害
        /// <summary>
        /// Sum of entityData.step over the hero's valid placed entities, written by
        /// SaveHeroStarDataOnPlaceHero.
        /// </summary>
        public int totalStar;     //布阵总星数
        /// <summary>
        /// Rogue ids appended by SaveHeroRogueDataOnUseRogue while the gate is current.
        /// </summary>
        public List<int> aryRogueId;    //暗格id
    }

    /// <summary>
    /// A single hit record, stored in call order by AddDamage.
    /// </summary>
    public class BattleResultEveryDmgData
    {
        public BattleBaseEntity atkEntity;     //攻击者
        public BattleBaseEntity targetEntity;  //受击者
        public long dmgValue;       //原始伤害
        public long realDmgValue;   //实际伤害
        public BattleDefine.HitType hitType;
        public BattleHitParam hitParam;
    }

    public class BattleResultProxy : Proxy
    {
        /// <summary>
        /// Gate-by-gate statistics run only while this is true and DebugUtils.IS_DEBUG is set; it
        /// starts false.
        /// </summary>
        bool isStatisticByGate = false;

        /// <summary>
        /// Every dictionary keyed by group index is pre-seeded with keys 1 and 2, because the
        /// methods below read them through the indexer, which throws KeyNotFoundException for any
        /// other group.
        /// </summary>
        public Dictionary<int, List<BattleResultRoundInfo>> heroAllSummonHps = new Dictionary<int, List<BattleResultRoundInfo>>() { { 1, new List<BattleResultRoundInfo>() }, { 2, new List<BattleResultRoundInfo>() } };
        /// <summary>
        /// Per group, entries in the order they were first hit; each element is the same object
        /// stored in dicHeroAllDmg, so updates made through the dictionary show up here too.
        /// </summary>
        public Dictionary<int, List<BattleResultRoundInfo>> heroAllDmgs = new Dictionary<int, List<BattleResultRoundInfo>>() { { 1, new List<BattleResultRoundInfo>() }, { 2, new List<BattleResultRoundInfo>() } };
        public Dictionary<int, List<BattleResultRoundInfo>> heroRoundDmgs = new Dictionary<int, List<BattleResultRoundInfo>>() { { 1, new List<BattleResultRoundInfo>() }, { 2, new List<BattleResultRoundInfo>() } };

        /// <summary>
        /// Lookup by unit id per group; the round variant is replaced by ResetRoundDmgs, the
        /// all-battle ones only by ResetData.
        /// </summary>
        public Dictionary<int, Dictionary<int, BattleResultRoundInfo>> dicHeroAllDmg = new Dictionary<int, Dictionary<int, BattleResultRoundInfo>>() { { 1, new Dictionary<int, BattleResultRoundInfo>() }, { 2, new Dictionary<int, BattleResultRoundInfo>() } };
        public Dictionary<int, Dictionary<int, BattleResultRoundInfo>> dicHeroRoundDmg = new Dictionary<int, Dictionary<int, BattleResultRoundInfo>>() { { 1, new Dictionary<int, BattleResultRoundInfo>() }, { 2, new Dictionary<int, BattleResultRoundInfo>() } };
        public Dictionary<int, Dictionary<int, BattleResultRoundInfo>> dicDefenseAllDmg = new Dictionary<int, Dictionary<int, BattleResultRoundInfo>>() { { 1, new Dictionary<int, BattleResultRoundInfo>() }, { 2, new Dictionary<int, BattleResultRoundInfo>() } };

        public Dictionary<int, Dictionary<int, int>> dicHeroFirstAtkTime = new Dictionary<int, Dictionary<int, int>>() { { 1, new Dictionary<int, int>() }, { 2, new Dictionary<int, int>() } };
        /// <summary>
        /// Per-group sums: the plain ones take both hero and defense damage, the Defense ones only
        /// AddDefenseDmg, and the Round ones only what arrived since the last ResetRoundDmgs.
        /// </summary>
        public Dictionary<int, long> dicGroupIndexTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
        public Dictionary<int, long> dicGroupIndexRealTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
        public Dictionary<int, long> dicGroupIndexDefenseTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
        public Dictionary<int, long> dicGroupIndexDefenseRealTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
        public Dictionary<int, long> dicGroupIndexRoundTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
        public Dictionary<int, long> dicGroupIndexRoundRealTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
        /// <summary>
        /// Per group, gate snapshots in the order SaveHeroDmgDataOnGate appends them, each mapping
        /// hero baseId to its debug data.
        /// </summary>
        public Dictionary<int, List<Dictionary<int, BattleResultHeroDmgData>>> aryHeroGateDmgs = new Dictionary<int, List<Dictionary<int, BattleResultHeroDmgData>>>() { { 1, new List<Dictionary<int, BattleResultHeroDmgData>>() }, { 2, new List<Dictionary<int, BattleResultHeroDmgData>>() } };

        /// <summary>
        /// Summed over both groups, unlike the per-group dictionaries above.
        /// </summary>
        public long totalDmg;           //总伤害
        public long realTotalDmg;       //实际总伤害

        /// <summary>
        /// Kept multiplied by guildChallengeDmgCountEncrypt; read it through
        /// GetGuildChallengeDmgCount rather than directly, and the same holds for the Christmas
        /// counter below.
        /// </summary>
        public long guildChallengeDmgCount;               //公会战伤害
        public long christmasChallengeDmgCount;               //圣诞遗迹伤害

        BattleLockStepCtrl battleLockStepCtrl;
        BattleProxy battleProxy;
        BattlePvpProxy battlePvpProxy;
        BattleEntityProxy battleEntityProxy;
        BattleChessProxy battleChessProxy;
        BattleGuildChallengeCtrl battleGuildChallengeCtrl;
        BattleEnterCtrl battleEnterCtrl;
        BattleChristmasChallengeCtrl battleChristmasChallengeCtrl;

        /// <summary>
        /// Divisor for the matching masked counter; it starts at 1 and ResetData sets it back to 1,
        /// so a zero count reads back as 0 without dividing by zero.
        /// </summary>
        public long guildChallengeDmgCountEncrypt = 1;         //伤害值随机数,用于加密
        public long christmasChallengeDmgCountEncrypt = 1;         //伤害值随机数,用于加密

        public BattleResultProxy(Facade facade)
            : base(facade)
        {
        }

        /// <summary>
        /// Each reference is looked up only while still null, so repeated reloads keep the ones
        /// already cached.
        /// </summary>
        public override void OnLuaReload()
        {
            if (battleLockStepCtrl == null)
            {
                battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();
            }
            if (battleGuildChallengeCtrl == null)
            {
                battleGuildChallengeCtrl = Facade.GetCtrl<BattleGuildChallengeCtrl>();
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
            if (battleEnterCtrl == null)
            {
                battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            }
            if (battleChristmasChallengeCtrl == null)
            {
                battleChristmasChallengeCtrl = Facade.GetCtrl<BattleChristmasChallengeCtrl>();
            }
        }

        /// <summary>
        /// Fills the cached references the same way a reload does.
        /// </summary>
        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// Replaces each container with a freshly seeded one instead of clearing it, so a caller
        /// still holding an old dictionary or list keeps the old data; allDamageList is left alone
        /// here and is emptied only by ResetAllDamageList.
        /// </summary>
        public override void ResetData()
        {
            heroAllDmgs = new Dictionary<int, List<BattleResultRoundInfo>>() { { 1, new List<BattleResultRoundInfo>() }, { 2, new List<BattleResultRoundInfo>() } };
            heroRoundDmgs = new Dictionary<int, List<BattleResultRoundInfo>>() { { 1, new List<BattleResultRoundInfo>() }, { 2, new List<BattleResultRoundInfo>() } };
            dicHeroAllDmg = new Dictionary<int, Dictionary<int, BattleResultRoundInfo>>() { { 1, new Dictionary<int, BattleResultRoundInfo>() }, { 2, new Dictionary<int, BattleResultRoundInfo>() } };
            dicHeroRoundDmg = new Dictionary<int, Dictionary<int, BattleResultRoundInfo>>() { { 1, new Dictionary<int, BattleResultRoundInfo>() }, { 2, new Dictionary<int, BattleResultRoundInfo>() } };
            dicDefenseAllDmg = new Dictionary<int, Dictionary<int, BattleResultRoundInfo>>() { { 1, new Dictionary<int, BattleResultRoundInfo>() }, { 2, new Dictionary<int, BattleResultRoundInfo>() } };
            dicHeroFirstAtkTime = new Dictionary<int, Dictionary<int, int>>() { { 1, new Dictionary<int, int>() }, { 2, new Dictionary<int, int>() } };
            dicGroupIndexTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
            dicGroupIndexRealTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
            dicGroupIndexDefenseTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
            dicGroupIndexDefenseRealTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
            dicGroupIndexRoundTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
            dicGroupIndexRoundRealTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
            aryHeroGateDmgs = new Dictionary<int, List<Dictionary<int, BattleResultHeroDmgData>>>() { { 1, new List<Dictionary<int, BattleResultHeroDmgData>>() }, { 2, new List<Dictionary<int, BattleResultHeroDmgData>>() } };
            totalDmg = 0;
            realTotalDmg = 0;
            guildChallengeDmgCount = 0;
            guildChallengeDmgCountEncrypt = 1;
            christmasChallengeDmgCount = 0;
            christmasChallengeDmgCountEncrypt = 1;
        }

        /// <summary>
        /// Counts damage dealt to or by a defense unit. Unlike AddHeroDmg, it creates an entry for
        /// any id without a table check and has no skill-preview guard. It also feeds the
        /// defense-only group sums as well as the combined and round sums.
        /// </summary>
        public void AddDefenseDmg(int defenseId, long dmgValue, long realDmgValue, int groupIndex, BattleBaseEntity targetEntity)
        {
            BattleResultRoundInfo roundInfo;
            if (!dicDefenseAllDmg[groupIndex].TryGetValue(defenseId, out roundInfo))
            {
                roundInfo = new BattleResultRoundInfo();
                roundInfo.baseId = defenseId;
                roundInfo.value = 0;
                roundInfo.dmgValue = 0;
                roundInfo.realDmgValue = 0;
                dicDefenseAllDmg[groupIndex][defenseId] = roundInfo;
            }

            // value grows by the real damage, not the raw damage; e.g. a hit of raw 120 and real
            // 90 adds 90 here, 120 to dmgValue and 90 to realDmgValue.
            roundInfo.value += realDmgValue;

            roundInfo.dmgValue += dmgValue;
            roundInfo.realDmgValue += realDmgValue;
            totalDmg += dmgValue;
            realTotalDmg += realDmgValue;

            dicGroupIndexTotalDmg[groupIndex] += dmgValue;
            dicGroupIndexRealTotalDmg[groupIndex] += realDmgValue;
            dicGroupIndexDefenseTotalDmg[groupIndex] += dmgValue;
            dicGroupIndexDefenseRealTotalDmg[groupIndex] += realDmgValue;
            dicGroupIndexRoundTotalDmg[groupIndex] += dmgValue;
            dicGroupIndexRoundRealTotalDmg[groupIndex] += realDmgValue;

            // Boss damage in a single guild challenge is counted with the raw dmgValue, and the
            // guild challenge controller is then told to refresh.
            if (battleProxy.IsSingleGuildChallenge() && FindEntityUtils.IsBoss(targetEntity))
            {
                ChangeGuildChallengeDmgCount(dmgValue);
                //通知公会战伤害变化
                this.battleGuildChallengeCtrl.UpdateGuildChallengeDmgCount();
            }

            // Checked independently of the guild case, so a hit meeting both conditions would feed
            // both counters.
            if (battleProxy.IsSingleChristmasChallenge() && FindEntityUtils.IsBoss(targetEntity))
            {
                ChangeChristmasChallengeDmgCount(dmgValue);
                //通知伤害变化
                this.battleChristmasChallengeCtrl.UpdateChristmasChallengeDmgCount();
            }
        }

        /// <summary>
        /// Counts one hero hit into both the whole-battle and the current-round record of its
        /// group. Nothing at all is recorded during a hero skill preview.
        /// </summary>
        public void AddHeroDmg(int baseId, long dmgValue, long realDmgValue, int groupIndex, BattleBaseEntity targetEntity)
        {
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            BattleResultRoundInfo allRoundInfo;
            if (!dicHeroAllDmg[groupIndex].TryGetValue(baseId, out allRoundInfo))
            {
                // A new baseId is accepted only if it equals battleEnterCtrl.roleStrategyId or
                // exists in the hero base table; otherwise an error is logged and the hit is
                // dropped before any sum changes.
                if (baseId != battleEnterCtrl.roleStrategyId)
                {
                    HeroInfo heroInfo;
                    if (Game.BussinessData.DT.HeroData.data_get_base.TryGetValue(baseId, out heroInfo) == false)
                    {
                        PrintUtils.LogErrorFormat("机关进入了英雄伤害的统计[baseId:{0}]", baseId);
                        return;
                    }
                }

                allRoundInfo = new BattleResultRoundInfo();
                allRoundInfo.baseId = baseId;
                allRoundInfo.value = 0;
                allRoundInfo.dmgValue = 0;
                allRoundInfo.realDmgValue = 0;
                // Added to both the list and the dictionary so both share one object.
                heroAllDmgs[groupIndex].Add(allRoundInfo);
                dicHeroAllDmg[groupIndex][baseId] = allRoundInfo;
            }

            allRoundInfo.value += realDmgValue;

            allRoundInfo.dmgValue += dmgValue;
            allRoundInfo.realDmgValue += realDmgValue;
            
            BattleResultRoundInfo curRoundInfo;
            // The round entry is kept apart because ResetRoundDmgs can discard round data while
            // the whole-battle entry survives.
            if (!dicHeroRoundDmg[groupIndex].TryGetValue(baseId, out curRoundInfo))
            {
                curRoundInfo = new BattleResultRoundInfo();
                curRoundInfo.baseId = baseId;
                curRoundInfo.value = 0;
                curRoundInfo.dmgValue = 0;
                curRoundInfo.realDmgValue = 0;
                heroRoundDmgs[groupIndex].Add(curRoundInfo);
                dicHeroRoundDmg[groupIndex][baseId] = curRoundInfo;
            }
            
            curRoundInfo.value += realDmgValue;
            curRoundInfo.dmgValue += dmgValue;
            curRoundInfo.realDmgValue += realDmgValue;
            // Hero damage feeds the shared and round sums but not the Defense sums.
            totalDmg += dmgValue;
            realTotalDmg += realDmgValue;
            dicGroupIndexTotalDmg[groupIndex] += dmgValue;
            dicGroupIndexRealTotalDmg[groupIndex] += realDmgValue;
            dicGroupIndexRoundTotalDmg[groupIndex] += dmgValue;
            dicGroupIndexRoundRealTotalDmg[groupIndex] += realDmgValue;

            if (battleProxy.IsSingleGuildChallenge() && FindEntityUtils.IsBoss(targetEntity))
            {
                ChangeGuildChallengeDmgCount(dmgValue);
                //通知公会战伤害变化
                this.battleGuildChallengeCtrl.UpdateGuildChallengeDmgCount();
            }

            if (battleProxy.IsSingleChristmasChallenge() && FindEntityUtils.IsBoss(targetEntity))
            {
                ChangeChristmasChallengeDmgCount(dmgValue);
                //通知伤害变化
                this.battleChristmasChallengeCtrl.UpdateChristmasChallengeDmgCount();
            }
            
            // Debug-only per-gate tally; as this is the method's last step, its early return skips
            // nothing else.
            if (DebugUtils.IS_DEBUG)
            {
                if (!isStatisticByGate)
                {
                    return;
                }
                
                // Gates are grouped in threes: gateId 1 to 3 gives 1, gateId 4 gives ceil(4/3f) =
                // 2, and gateId 7 gives 3.
                int gateIndex = (int)Mathf.Ceil(targetEntity.entityData.gateId / 3f);
                // The snapshot must exist at that list position and contain the hero; otherwise an
                // error is logged and the hit goes into no snapshot.
                if (aryHeroGateDmgs[groupIndex].Count > gateIndex)
                {
                    BattleResultHeroDmgData heroDmgData;
                    if (aryHeroGateDmgs[groupIndex][gateIndex].TryGetValue(baseId, out heroDmgData))
                    {
                        heroDmgData.dmgCount += realDmgValue;
                    }
                    else
                    {
                        PrintUtils.LogErrorFormat("BattleResultProxy.AddHeroDmg无法通过[gate.{0}][baseId.{1}]找到英雄数据", gateIndex, baseId);
                    }
                }
                else
                {
                    PrintUtils.LogErrorFormat("AddHeroDmg无法通过[gate.{0}]找到数据", gateIndex);
                }
            }
        }

        /// <summary>
        /// Starts a new round. Outside skill preview, and only while battleProxy.IsBattle() is
        /// true, the round lists, lookups and round sums are swapped for empty seeded ones.
        /// </summary>
        public void ResetRoundDmgs()
        {
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            //战斗时重置当前波次数据
            if (battleProxy.IsBattle())
            {
                heroRoundDmgs = new Dictionary<int, List<BattleResultRoundInfo>>() { { 1, new List<BattleResultRoundInfo>() }, { 2, new List<BattleResultRoundInfo>() } };
                dicHeroRoundDmg = new Dictionary<int, Dictionary<int, BattleResultRoundInfo>>() { { 1, new Dictionary<int, BattleResultRoundInfo>() }, { 2, new Dictionary<int, BattleResultRoundInfo>() } };
                dicGroupIndexRoundTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
                dicGroupIndexRoundRealTotalDmg = new Dictionary<int, long>() { { 1, 0 }, { 2, 0 } };
            }
        }

        //保存每关伤害数据
        public void SaveHeroDmgDataOnGate(int groupIndex, int settleGateId)
        {
            // Adds at most one snapshot per call, and only while the list holds fewer than
            // settleGateId entries, so repeating the same settleGateId adds nothing.
            if (!isStatisticByGate)
            {
                return;
            }
            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            if (aryHeroGateDmgs[groupIndex].Count < settleGateId)
            {
                Dictionary<int, BattleResultHeroDmgData> dmgDataGateAry = null;
                // Gate 1 starts from the group's roster in battlePvpProxy.roleHeroList with zero
                // damage, zero stars and an empty rogue list. A later gate takes
                // CloneUtils.Copytab of the newest snapshot and zeroes dmgCount on the returned
                // entries, leaving stars and rogue ids as they were.
                if (settleGateId == 1)
                {
                    dmgDataGateAry = new Dictionary<int, BattleResultHeroDmgData>();
                    foreach (ScArenaHeroInfo arenaHeroInfo in battlePvpProxy.roleHeroList[groupIndex])
                    {
                        BattleResultHeroDmgData heroDmgData = new BattleResultHeroDmgData();
                        int baseId = arenaHeroInfo.base_id;
                        heroDmgData.baseId = baseId;
                        heroDmgData.dmgCount = 0;
                        heroDmgData.totalStar = 0;
                        heroDmgData.aryRogueId = new List<int>();
                        dmgDataGateAry[baseId] = heroDmgData;
                    }
                }
                else
                {
                    //克隆上一次,然后重置伤害
                    dmgDataGateAry = CloneUtils.Copytab<int, BattleResultHeroDmgData>(aryHeroGateDmgs[groupIndex][aryHeroGateDmgs[groupIndex].Count - 1]);
                    if (dmgDataGateAry != null)
                    {
                        foreach (KeyValuePair<int, BattleResultHeroDmgData> kv in dmgDataGateAry)
                        {
                            kv.Value.dmgCount = 0;
                        }
                    }
                }
                aryHeroGateDmgs[groupIndex].Add(dmgDataGateAry);
            }
        }

        //保存布阵数据
        public void SaveHeroStarDataOnPlaceHero(int groupIndex)
        {
            if (!isStatisticByGate)
            {
                return;
            }

            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            int gateIndex = aryHeroGateDmgs[groupIndex].Count;
            if (aryHeroGateDmgs[groupIndex].Count > gateIndex)
            {
                foreach (KeyValuePair<int, BattleResultHeroDmgData> kv in aryHeroGateDmgs[groupIndex][gateIndex])
                {
                    // Sums entityData.step over this hero's entities in the group that
                    // battleChessProxy.IsVaildHero accepts; e.g. two valid copies at steps 2 and 3
                    // give totalStar 5.
                    List<BattleHeroEntity> heroEntityList = battleEntityProxy.GetHeroEntityByBaseId(kv.Value.baseId, groupIndex);
                    int totalStar = 0;
                    foreach (BattleHeroEntity hero in heroEntityList)
                    {
                        if (battleChessProxy.IsVaildHero(hero.entityData.id))
                        {
                            totalStar += hero.entityData.step;
                        }
                    }
                    kv.Value.totalStar = totalStar;
                }
            }
            else
            {
                PrintUtils.LogErrorFormat("SaveHeroStarDataOnPlaceHero无法通过[gate.{0}]找到数据", gateIndex);
            }
        }

        /// <summary>
        /// Appends a rogue id to the hero's entry in the newest snapshot. At least one snapshot
        /// must exist for the group and must contain heroBaseId, since the list and dictionary
        /// indexers throw otherwise.
        /// </summary>
        public void SaveHeroRogueDataOnUseRogue(int heroBaseId, int rogueId, int groupIndex)
        {
            if (!isStatisticByGate)
            {
                return;
            }

            if (!DebugUtils.IS_DEBUG)
            {
                return;
            }
            if (BattleDefine.isHeroSkillPreview)
            {
                return;
            }
            int gateIndex = aryHeroGateDmgs[groupIndex].Count - 1;
            aryHeroGateDmgs[groupIndex][gateIndex][heroBaseId].aryRogueId.Add(rogueId);
        }

        //修改公会战打怪伤害
        public void ChangeGuildChallengeDmgCount(long value)
        {
            // The masked value is decoded first and then re-encoded with a new multiplier from
            // Random.Range(1, 1000), an integer from 1 to 999. E.g. decoded 500, value 200 and
            // multiplier 7 store 4900.
            long dmg = GetGuildChallengeDmgCount();
            //每次修改时都重新生成随机数
            guildChallengeDmgCountEncrypt = UnityEngine.Random.Range(1, 1000);
            guildChallengeDmgCount = (dmg + value) * guildChallengeDmgCountEncrypt;
        }

        //获取公会战打怪伤害
        public long GetGuildChallengeDmgCount(){
            // Division is exact because ChangeGuildChallengeDmgCount stores a product with this
            // multiplier; 4900 / 7 returns 700.
            return guildChallengeDmgCount / guildChallengeDmgCountEncrypt;
        }

        //修改圣诞遗迹打怪伤害
        public void ChangeChristmasChallengeDmgCount(long value)
        {
            // Same decode, remask and store steps as the guild counter, but the multiplier comes
            // from BaseUtils.MathRandom(1, 1000).
            long dmg = GetChristmasChallengeDmgCount();
            //每次修改时都重新生成随机数
            christmasChallengeDmgCountEncrypt = BaseUtils.MathRandom(1, 1000);
            christmasChallengeDmgCount = (dmg + value) * christmasChallengeDmgCountEncrypt;
        }

        //获取圣诞遗迹打怪伤害
        public long GetChristmasChallengeDmgCount()
        {
            // Divides out the current multiplier; after ResetData, 0 / 1 reads as 0.
            return christmasChallengeDmgCount / christmasChallengeDmgCountEncrypt;
        }

        /// <summary>
        /// Every hit record passed to AddDamage, in call order.
        /// </summary>
        public List<BattleResultEveryDmgData> allDamageList = new List<BattleResultEveryDmgData>();
        public void ResetAllDamageList(){
            // Clears in place, so a list returned earlier by GetAllDamageList becomes empty too.
            allDamageList.Clear();
        }
        public void AddDamage(BattleResultEveryDmgData d){
            allDamageList.Add(d);
        }
        public List<BattleResultEveryDmgData> GetAllDamageList(){
            // Returns the live list, not a copy, so changes made by the caller alter the proxy's
            // own data.
            return allDamageList;
        }
    }
}
