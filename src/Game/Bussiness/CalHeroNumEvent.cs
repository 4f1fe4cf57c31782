/*
 * Applies buffs to heroes of one base id in this event's group according to how many such heroes
 * there are. The "方式" config picks the counting mode. OnAwake reads the config and subscribes
 * OnHeroChangeEvent to hero-change events. When the "场上" param exists, it also runs
 * HandleFieldHero once, so the "每个数" mode starts from the heroes already on the field. Both "每个数"
 * paths store the applied count per group in groupSummon, and the hero-change path compares
 * against it to send heroes already buffed only the difference. Changes from the other group are
 * ignored.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class CalHeroNumEvent : EventBase
    {
        private string way;
        private int baseId;
        private int activateBuff;
        private int restoreBuff;
        private string heroNumAction;
        private int effectId;
        private bool isShowRogueTips;
        private List<int> buffIds;
        /// <summary>
        /// Count last applied per group for "每个数". Only groups 1 and 2 are seeded, so any other
        /// groupIndex makes the lookup throw.
        /// </summary>
        private Dictionary<int, GridSummonElement> groupSummon = new Dictionary<int, GridSummonElement>
        {
            { 1, new GridSummonElement() },
            { 2, new GridSummonElement() }
        };
        /// <summary>
        /// These three flags shape the "每个数" targets. The red Godzilla and virtual hero flags each
        /// add a condition a target must meet, and the support flag lets support heroes add to the
        /// count.
        /// </summary>
        private bool isNeedRedGodzilla;
        private bool isResetWay;
        private bool isVirtualHero;
        private bool isSupportToGodzilla;

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            way = GetString("方式");
            baseId = GetInt("英雄ID");
            buffIds = GetIntList("BUFFID");
            isNeedRedGodzilla = GetBool("红莲哥斯拉");
            // With "重置", a count change sends the whole new count as fixValue instead of the
            // difference.
            isResetWay = GetString("修正方式") == "重置";
            isVirtualHero = GetString("目标") == "虚拟英雄";
            isSupportToGodzilla = GetString("辅助充当目标") == "是";
            BattleEventParam param = new BattleEventParam
            {
                callParam = OnHeroChangeEvent
            };
            AddEvent(BattleDefine.Event.battle_hero_change, param);
            if (ExistsParams("场上"))
            {
                HandleFieldHero();
            }
        }

        /// <summary>
        /// Acts only for "每个数"; the other modes start with nothing applied and wait for hero
        /// changes.
        /// </summary>
        private void HandleFieldHero()
        {//场上固定值每个数修正
            if (way == "每个数")
            {
                var curHeroElement = battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                var num = GetInt("个数");
                var fieldHeroNum = curHeroElement != null ? curHeroElement.heroCount : 0;
                var heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList, needVirtualHero: true);
                var supportCfg = battleHeroEchoAttributeCtrl.GetSupportToGodzilla(groupIndex);
                int supportCount = 0;
                // Support heroes add to the count up to the configured limit, e.g. limit 2 with
                // three support heroes adds 2. With a limit of 0 or less, the first support hero
                // still counts, since the check runs after the increment.
                if (isSupportToGodzilla && supportCfg != null)
                {
                    int limitNum = ConfigUtils.GetParamInt(supportCfg, "limit");
                    foreach (var hero in heroList)
                    {
                        if (hero.IsSupport())
                        {
                            supportCount += 1;
                            if (supportCount >= limitNum)
                            {
                                break;
                            }
                        }
                    }
                }
                // Example: 23 heroes plus 2 support heroes with 个数 5 gives floor(25/5) = 5, which
                // 最大次数 then caps, e.g. to 3.
                int newNum = Math.Min(IntMath.DivideFloor(fieldHeroNum + supportCount, num), GetInt("最大次数"));
                // Stored before the early return, so a later hero change measures its difference
                // from this value even when it is 0.
                groupSummon[groupIndex].num = newNum;
                if (newNum <= 0)
                {
                    FindHeroEntityPool.Release(heroList);
                    return;
                }
                foreach (var hero in heroList)
                {
                    var isTargerHero = baseId == hero.entityData.baseId;
                    if (isNeedRedGodzilla)
                    {
                        isTargerHero = isTargerHero && hero.GetEntityData().isRedGodzilla;
                    }
                    if (isVirtualHero)
                    {
                        isTargerHero = isTargerHero && hero.entityData.isVirtualHero;
                    }
                    // Every valid hero passing the filters gets the full count as fixValue, since
                    // nothing was applied before.
                    if (battleChessProxy.IsVaildHero(hero.entityData.id) && isTargerHero)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, hero, new Dictionary<string, object> { { "fixValue", newNum } });
                        }
                    }
                }
                FindHeroEntityPool.Release(heroList);
            }
        }

        /// <summary>
        /// Ignores other groups. Each mode below releases heroList itself and returns 1, and any
        /// mode not listed falls through to the loop at the end.
        /// </summary>
        private long OnHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventHeroChangeCallParam param = (BattleEventHeroChangeCallParam)_param;
            if (groupIndex != param.groupIndex)
            {
                return 0;
            }

            PrintUtils.LogColor("CalHeroNumEvent");
            List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList);
            // 满足个数 is all-or-nothing. When the changed hero has the base id, the valid heroes with
            // that id are counted. At or above 数量 each gets every configured buff; below it their
            // existing ones are marked for removal.
            if (way == "满足个数")
            {
                if (baseId != param.baseId)
                {
                    FindHeroEntityPool.Release(heroList);
                    return 1;
                }
                List<BattleBaseEntity> targetHeroList = new List<BattleBaseEntity>();
                foreach (var hero in heroList)
                {
                    if (hero.entityData.baseId == baseId && battleChessProxy.IsVaildHero(hero.entityData.id))
                    {
                        targetHeroList.Add(hero);
                    }
                }
                int num = targetHeroList.Count;
                int limit = GetInt("数量");
                if (num >= limit)
                {
                    foreach (var hero in targetHeroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, hero);
                        }
                    }
                }
                else
                {
                    foreach (var hero in targetHeroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            var buff = hero.GetBuffById(buffId);
                            if (buff != null)
                            {
                                buff.SetRemove(true);
                            }
                        }
                    }
                }
                FindHeroEntityPool.Release(heroList);
                return 1;
            }
            else if (way == "蜘蛛个数")
            {
                // This mode runs on any change in the group, whatever hero changed. It uses the
                // live hero count, not the list, and does not check IsVaildHero.
                var element = battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                int fieldHeroNum = 0;
                if (element != null)
                {
                    fieldHeroNum = element.heroCount;
                }
                // Each entry is a range from first to second with buff ids in third. An echo
                // attribute entry under "dicEventArg" keyed by this eventId replaces the
                // configured list.
                var fixSpider = GetListIntMixArray("特殊BUFF");
                var echoArg = battleHeroEchoAttributeCtrl.GetFixSpiderEvent(groupIndex);
                if (echoArg != null && echoArg.ContainsKey("dicEventArg"))
                {
                    var eventArg = echoArg["dicEventArg"];
                    if (eventArg != null && eventArg.ContainsKey(eventId))
                    {
                        fixSpider = eventArg[eventId];
                    }
                }
                List<int> removeBuffIds = new List<int>();
                int[] addBuffIds = null;
                // Ranges are inclusive, and a later match overwrites an earlier one. Example: 1..2
                // with {A} and 3..5 with {B} at 4 heroes adds B and queues A for removal.
                foreach (var config in fixSpider)
                {
                    int start = config.first;
                    int end = config.second;
                    if (fieldHeroNum >= start && fieldHeroNum <= end)
                    {
                        addBuffIds = config.third;
                    }
                    else if (config.third != null)
                    {
                        foreach (var id in config.third)
                        {
                            removeBuffIds.Add(id);
                        }
                    }
                }
                // An id that is both matched and queued, as with ranges sharing a buff, is kept,
                // because removal skips anything in contains.
                Dictionary<int, bool> contains = new Dictionary<int, bool>();
                if (addBuffIds != null)
                {
                    foreach (var id in addBuffIds)
                    {
                        contains[id] = true;
                    }
                }
                foreach (var hero in heroList)
                {
                    if (hero.entityData.baseId == baseId)
                    {
                        foreach (var buffId in removeBuffIds)
                        {
                            var buff = hero.GetBuffById(buffId);
                            if (buff != null && !contains.ContainsKey(buffId))
                            {
                                buff.SetRemove(true);
                            }
                        }
                        if (addBuffIds != null)
                        {
                            foreach (var buffId in addBuffIds)
                            {
                                var buff = hero.GetBuffById(buffId);
                                // A missing buff is created. An existing one is kept by clearing
                                // its removal mark rather than being created again.
                                if (buff == null)
                                {
                                    BuffBase.Create(buffId, hero);
                                }
                                else
                                {
                                    buff.SetRemove(false);
                                }
                            }
                        }
                    }
                }
                FindHeroEntityPool.Release(heroList);
                return 1;
            }
            else if (way == "添加数量BUFF")
            {
                // Like 满足个数 but without the threshold: each valid hero with the base id gets every
                // buff with addNum set to the count, e.g. 3 heroes give addNum 3.
                if (baseId != param.baseId)
                {
                    FindHeroEntityPool.Release(heroList);
                    return 1;
                }
                List<BattleBaseEntity> targetHeroList = FindEntityPool.Get();
                foreach (var hero in heroList)
                {
                    if (hero.entityData.baseId == baseId && battleChessProxy.IsVaildHero(hero.entityData.id))
                    {
                        targetHeroList.Add(hero);
                    }
                }
                int num = targetHeroList.Count;
                foreach (var hero in targetHeroList)
                {
                    foreach (var buffId in buffIds)
                    {
                        BuffBase.Create(buffId, hero, new Dictionary<string, object> { { "addNum", num } });
                    }
                }
                FindEntityPool.Release(targetHeroList);
                FindHeroEntityPool.Release(heroList);
                return 1;
            }
            else if (way == "每个数")
            {
                // Recomputes the count the same way HandleFieldHero does, then updates heroes by
                // the change since the stored count.
                var curHeroElement = battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
                var num = GetInt("个数");
                var fieldHeroNum = curHeroElement != null ? curHeroElement.heroCount : 0;
                var supportCfg = battleHeroEchoAttributeCtrl.GetSupportToGodzilla(groupIndex);
                int supportCount = 0;
                if (isSupportToGodzilla && supportCfg != null)
                {
                    int limitNum = ConfigUtils.GetParamInt(supportCfg, "limit");
                    foreach (var hero in heroList)
                    {
                        if (hero.IsSupport())
                        {
                            supportCount += 1;
                            if (supportCount >= limitNum)
                            {
                                break;
                            }
                        }
                    }
                }
                int newNum = Math.Min(IntMath.DivideFloor(fieldHeroNum + supportCount, num), GetInt("最大次数"));//例如100/10=10层
                int oldNum = groupSummon[groupIndex].num;
                // Example: stored 2 and new 3 gives addNum 1, while a drop from 3 to 2 gives -1.
                // The reset mode sends the full new count instead.
                int addNum = newNum - oldNum;
                if (addNum != 0)
                {
                    if (isResetWay)
                    {//需求系统要求切换概率或者渠道刷新或者道具影响结算时刷新字段的逻辑。
                        addNum = newNum;
                    }
                    var fieldHeroList = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex(groupIndex, fieldHeroList, needVirtualHero: true);
                    foreach (var hero in fieldHeroList)
                    {
                        // The changed hero is skipped here and handled separately below with the
                        // full count.
                        var isTargerHero = param.entityId != hero.entityData.id && baseId == hero.entityData.baseId;
                        if (isNeedRedGodzilla)
                        {
                            isTargerHero = isTargerHero && hero.GetEntityData().isRedGodzilla;
                        }
                        if (isVirtualHero)
                        {
                            isTargerHero = isTargerHero && hero.entityData.isVirtualHero;
                        }
                        if (battleChessProxy.IsVaildHero(hero.entityData.id) && isTargerHero)
                        {
                            foreach (var buffId in buffIds)
                            {
                                BuffBase.Create(buffId, hero, new Dictionary<string, object> { { "fixValue", addNum } });
                            }
                        }
                    }
                    FindHeroEntityPool.Release(fieldHeroList);
                }
                // A changed hero with newStep above 0 gets the full count as its starting fixValue
                // when that count is positive, e.g. 3 when newNum is 3.
                if (newNum > 0 && param.newStep > 0)
                {
                    BattleHeroEntity heroEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(param.entityId);
                    var isTargerHero = baseId == heroEntity.entityData.baseId && battleChessProxy.IsVaildHero(heroEntity.entityData.id);
                    if (isNeedRedGodzilla)
                    {
                        isTargerHero = isTargerHero && heroEntity.GetEntityData().isRedGodzilla;
                    }
                    if (isVirtualHero)
                    {
                        isTargerHero = isTargerHero && heroEntity.entityData.isVirtualHero;
                    }
                    if (isTargerHero)
                    {//初始化数值
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, heroEntity, new Dictionary<string, object> { { "fixValue", newNum } });
                        }
                    }
                }
                // Saved last, so the next change measures its difference from this count.
                groupSummon[groupIndex].num = newNum;
                FindHeroEntityPool.Release(heroList);
                return 1;
            }
            // A mode not matched above marks the configured buffs for removal on every hero of the
            // group.
            foreach (var hero in heroList)
            {
                foreach (var buffId in buffIds)
                {
                    var buff = hero.GetBuffById(buffId);
                    if (buff != null)
                    {
                        buff.SetRemove(true);
                    }
                }
            }
            FindHeroEntityPool.Release(heroList);
            return 1;
        }

        /// <summary>
        /// Holds the count last applied for one group.
        /// </summary>
        private class GridSummonElement
        {
            public int num;
        }
    }
}
