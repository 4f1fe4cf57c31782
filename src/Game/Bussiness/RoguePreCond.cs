/*
 * Checks the prerequisite conditions of rogue upgrades against the current battle state. A
 * condition is a parameter dictionary whose 条件 entry names a handler that the constructor
 * registers in condHandles. IsComplete looks that name up and runs the handler with the upgrade
 * config and the parameters. Handlers read battle data through proxies and a controller cached by
 * OnLuaReload. The numeric handlers pass through JudgeValue, which applies a comparison word taken
 * from the 判断 parameter against 数值, which defaults to 0.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Game;

namespace Game.Bussiness
{
    public class RoguePreCond : BaseClass
    {
        /// <summary>
        /// Built by a static field initializer, so the proxies are fetched when the type is first
        /// used.
        /// </summary>
        public static RoguePreCond Instance = new RoguePreCond();
        BattleProxy battleProxy;
        BattlePvpProxy battlePvpProxy;
        BattleRogueCtrl battleRogueCtrl;
        BattleLevelProxy battleLevelProxy;
        BattleDataProxy battleDataProxy;

        /// <summary>
        /// Maps a condition name to its handler. Names must match the 条件 value exactly, and
        /// assigning the same name again replaces the earlier handler.
        /// </summary>
        Dictionary<string, Func<RogueInfo, Dictionary<string, DynamicValueInfo>, bool>> condHandles = new Dictionary<string, Func<RogueInfo, Dictionary<string, DynamicValueInfo>, bool>>();

        public RoguePreCond()
        {
            // Fetches the proxies before registration, since every handler reads them.
            OnLuaReload();
            condHandles["基地血量百分比"] = CheckStationHp;
            condHandles["刷新英雄消耗"] = CheckNextDrawSp;
            condHandles["存在英雄标签"] = ExistHeroTag;
            condHandles["已选择肉鸽"] = CheckSelectRogue;
            condHandles["未选择肉鸽"] = CheckNotSelectRogue;
            condHandles["已选择某个肉鸽"] = CheckSelectSomeRogue;
            condHandles["未选择某个肉鸽"] = CheckNotSelectSomeRogue;
            condHandles["肉鸽个数"] = CheckRogueNum;
            condHandles["空高台数量"] = CheckAvailablePlaceGridNum;

            condHandles["存在英雄"] = ExistHero;
            condHandles["存在某个英雄"] = ExistSomeHero;
            condHandles["存在属性英雄"] = ExistAttributeHero;
            condHandles["英雄突破阶数"] = CheckHeroBreakStep;
            condHandles["存在派系英雄"] = ExistFactionalHero;
            condHandles["存在某个派系英雄"] = ExistSomeFactionalHero;
            condHandles["主线关卡进度"] = CheckMissionProgress;
            condHandles["职业肉鸽个数"] = CheckCareerRogueNum;
            condHandles["玩法战斗类型"] = CheckBattleType;

            condHandles["存在图腾"] = ExistGem;
            condHandles["不存在图腾"] = NotExistGem;
        }

        void OnLuaReload()
        {
            // Each ?? keeps a reference that is already cached and asks Facade only for missing
            // ones, so calling this again fills gaps without replacing existing instances.
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleRogueCtrl = battleRogueCtrl ?? Facade.GetCtrl<BattleRogueCtrl>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleDataProxy = battleDataProxy ?? Facade.GetProxy<BattleDataProxy>();
        }

        protected override void __delete()
        {

        }

        public bool IsComplete(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Reads the 条件 name and asserts that a handler is registered, with a message naming
            // the rogue id and the condition, then returns the handler's verdict.
            string cond = conditionParam.GetParamString("条件");
            AssertExUtils.IsNotNull(condHandles.TryGetValue(cond, out var handler), $"未实现的肉鸽前置条件类型[肉鸽ID:{rogueConfig.id}][条件:{cond}]");
            return handler(rogueConfig, conditionParam);
        }

        #region 通用条件

        /// <summary>
        /// 基地血量百分比
        /// </summary>
        bool CheckStationHp(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            int value = conditionParam.GetParamInt("数值", 0);
            string compare = conditionParam.GetParamString("判断");
            // Own base HP as a whole percentage. Life is widened to long before multiplying by
            // 100, so large HP values cannot overflow int. Example: 600 of 1200 HP gives 60000 /
            // 1200 = 50, which is then compared with 数值.
            return JudgeValue((int)IntMath.Divide(battlePvpProxy.GetSelfLife() * 100L, battlePvpProxy.GetSelfMaxLife()), value, compare);
        }

        /// <summary>
        /// 刷新英雄消耗
        /// </summary>
        bool CheckNextDrawSp(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            int value = conditionParam.GetParamInt("数值", 0);
            string compare = conditionParam.GetParamString("判断");
            // Compares the cost of the next hero refresh with 数值.
            return JudgeValue(battleProxy.GetNextDrawSp(), value, compare);
        }

        /// <summary>
        /// 存在英雄标签
        /// </summary>
        bool ExistHeroTag(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // True as soon as any listed tag is among the troop's hero tags; an empty list gives
            // false.
            bool isSuccess = false;
            var valueList = conditionParam.GetParamStringArray("标签");
            foreach (var tag in valueList)
            {
                if (battleRogueCtrl.dicTroopHeroTag.ContainsKey(tag))
                {
                    isSuccess = true;
                    break;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 已选择肉鸽
        /// </summary>
        bool CheckSelectRogue(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Requires every listed id to be selected; an empty list gives true.
            bool isSuccess = true;
            var valueList = conditionParam.GetParamIntArray("肉鸽ID");
            foreach (var rogueId in valueList)
            {
                if (!battleRogueCtrl.dicUseRogueData.ContainsKey(rogueId))
                {
                    isSuccess = false;
                    break;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 未选择肉鸽
        /// </summary>
        bool CheckNotSelectRogue(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // True only when none of the listed ids is selected; an empty list gives true.
            bool isSuccess = true;
            var valueList = conditionParam.GetParamIntArray("肉鸽ID");
            foreach (var rogueId in valueList)
            {
                if (battleRogueCtrl.dicUseRogueData.ContainsKey(rogueId))
                {
                    isSuccess = false;
                    break;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 已选择某个肉鸽
        /// </summary>
        bool CheckSelectSomeRogue(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // True when at least one listed id is selected; an empty list gives false.
            bool isSuccess = false;
            var valueList = conditionParam.GetParamIntArray("肉鸽ID");
            foreach (var rogueId in valueList)
            {
                if (battleRogueCtrl.dicUseRogueData.ContainsKey(rogueId))
                {
                    isSuccess = true;
                    break;
                }
            }
            return isSuccess;
        }
        
        /// <summary>
        /// 未选择某个肉鸽
        /// </summary>
        bool CheckNotSelectSomeRogue(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // True when at least one listed id is not selected; an empty list gives false.
            // Example: ids 1 and 2 with only 1 selected gives true here, while 未选择肉鸽 gives false.
            bool isSuccess = false;
            var valueList = conditionParam.GetParamIntArray("肉鸽ID");
            foreach (var rogueId in valueList)
            {
                if (!battleRogueCtrl.dicUseRogueData.ContainsKey(rogueId))
                {
                    isSuccess = true;
                    break;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// 肉鸽个数
        /// </summary>
        bool CheckRogueNum(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            var value = conditionParam.GetParamInt("数值", 0);
            string compare = conditionParam.GetParamString("判断");
            // Counts entries in useRogueDataList rather than keys in dicUseRogueData.
            return JudgeValue(battleRogueCtrl.useRogueDataList.Count, value, compare);
        }

        /// <summary>
        /// 职业肉鸽个数
        /// </summary>
        bool CheckCareerRogueNum(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Counts selected upgrades whose data row has tag 6; an upgrade with no row in
            // data_rogue_data is skipped.
            int num = 0;
            foreach (RogueUseElement rogueUse in battleRogueCtrl.useRogueDataList)
            {
                if (BussinessData.DT.RogueData.data_rogue_data.TryGetValue(rogueUse.rogueId, out var rogue))
                {
                    if (rogue.tag == 6)
                    {
                        num++;
                    }
                }
            }
            var value = conditionParam.GetParamInt("数值", 0);
            string compare = conditionParam.GetParamString("判断");
            return JudgeValue(num, value, compare);
        }

        /// <summary>
        /// 空高台数量
        /// </summary>
        bool CheckAvailablePlaceGridNum(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Counts free placement grids for the player's own group index.
            List<int> availablePlaceGrid = battleLevelProxy.GetAvailablePlaceGrid(battlePvpProxy.groupIndex);
            int value = conditionParam.GetParamInt("数值", 0);
            string compare = conditionParam.GetParamString("判断");
            return JudgeValue(availablePlaceGrid.Count, value, compare);
        }
        
        bool ExistGem(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Checks one totem id, default 0, for the player's group.
            int gemId = conditionParam.GetParamInt("图腾ID", 0);
            return battleDataProxy.ExistGemId(battlePvpProxy.groupIndex, gemId);
        }
        
        bool NotExistGem(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // False as soon as any listed totem exists for the group; an empty list gives true.
            var gemIds = conditionParam.GetParamIntArray("图腾IDS");
            foreach (var gemId in gemIds)
            {
                if (battleDataProxy.ExistGemId(battlePvpProxy.groupIndex, gemId))
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// 玩法战斗类型
        /// </summary>
        bool CheckBattleType(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Compares the 模式 integer, default 0, with the numeric value of the current battle
            // type.
            return conditionParam.GetParamInt("模式", 0) == (int)battleProxy.battleType;
        }
        
        /// <summary>
        /// 存在英雄
        /// </summary>
        bool ExistHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            int heroId = conditionParam.GetParamInt("英雄ID", 0);
            // A hero counts as present when battleProxy returns attributes for its base id.
            return battleProxy.GetRoleAttrByBaseId(heroId) != null;
        }
        
        /// <summary>
        /// 存在某个英雄
        /// </summary>
        bool ExistSomeHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // True when any listed hero id has attributes; an empty list gives false.
            bool result = false;
            var value = conditionParam.GetParamIntArray("英雄ID");
            foreach (var heroId in value)
            {
                if (battleProxy.GetRoleAttrByBaseId(heroId) != null)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 存在属性英雄
        /// </summary>
        bool ExistAttributeHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            string attribute = conditionParam.GetParamString("属性");
            // This is an indexer lookup, so an attribute name missing from HeroDmgNameToType
            // throws KeyNotFoundException instead of returning false.
            BattleDefine.HeroDmgType type = BattleDefine.HeroDmgNameToType[attribute];
            // Scans the entered heroes and matches main_attr_type in their base data; a hero with
            // no base data row is skipped.
            foreach (var kv in battleProxy.enterRoleAttr)
            {
                var attr = kv.Value;
                if (DT.HeroData.data_get_base.TryGetValue(attr.baseData.base_id, out var baseData))
                {
                    if (baseData.main_attr_type == (int)type)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 英雄突破阶数
        /// </summary>
        bool CheckHeroBreakStep(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Looks up the hero named by the upgrade itself, not by the condition. With no such
            // hero on the field, the condition is false.
            var heroRole = battleProxy.GetRoleAttrByBaseId(rogueConfig.hero_id);
            if (heroRole == null)
            {
                return false;
            }
            // Compares the hero's break step with 数值, using the 判断 word.
            var value = conditionParam.GetParamInt("数值", 0);
            string compare = conditionParam.GetParamString("判断");
            return JudgeValue(heroRole.baseData.step, value, compare);
        }

        /// <summary>
        /// 存在派系英雄
        /// </summary>
        bool ExistFactionalHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            var value = conditionParam.GetParamInt("数值", 0);
            string compare = conditionParam.GetParamString("判断");
            string factional = conditionParam.GetParamString("派系");
            // A faction with no entry counts as 0, so a test such as 等于 0 passes when no hero of
            // that faction exists.
            if (!battleRogueCtrl.dicFactionCount.TryGetValue(factional, out var factionalNum))
            {
                factionalNum = 0;
            }
            return JudgeValue(factionalNum, value, compare);
        }
        
        /// <summary>
        /// 存在某个派系英雄
        /// </summary>
        bool ExistSomeFactionalHero(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Needs a listed faction whose count is above 0; a stored 0 does not count, and an
            // empty list gives false.
            bool result = false;
            var factionalList = conditionParam.GetParamStringArray("派系列表");
            foreach (var factional in factionalList)
            {
                if (battleRogueCtrl.dicFactionCount.TryGetValue(factional, out var factionalNum))
                {
                    if (factionalNum > 0)
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 主线关卡进度
        /// </summary>
        bool CheckMissionProgress(RogueInfo rogueConfig, Dictionary<string, DynamicValueInfo> conditionParam)
        {
            // Compares the chapter id held in currentMaxMissionData with 数值.
            var chapterId = battleProxy.currentMaxMissionData.chapter_id;
            var value = conditionParam.GetParamInt("数值", 0);
            string compare = conditionParam.GetParamString("判断");
            return JudgeValue(chapterId, value, compare);
        }
        #endregion

        /// <summary>
        /// Returns value1 op value2, where the word is 大于 (&gt;), 大于等于 (&gt;=), 小于 (&lt;), 小于等于
        /// (&lt;=) or 等于 (==), matched as exact strings. Example: 3 and 3 give true for 大于等于 and
        /// false for 大于.
        /// </summary>
        bool JudgeValue(int value1, int value2, string judgeType)
        {
            if (judgeType == "大于")
            {
                return value1 > value2;
            }
            if (judgeType == "大于等于")
            {
                return value1 >= value2;
            }
            if (judgeType == "小于")
            {
                return value1 < value2;
            }
            if (judgeType == "小于等于")
            {
                return value1 <= value2;
            }
            if (judgeType == "等于")
            {
                return value1 == value2;
            }
            // Any other word raises an assertion and, if execution goes on, gives false.
            AssertExUtils.IsTrue(false, "肉鸽前置条件判断方式不存在[judgeType:{0}]", judgeType);
            return false;
        }
    }
}
