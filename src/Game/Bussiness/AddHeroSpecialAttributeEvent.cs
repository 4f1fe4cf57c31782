/*
 * Builds one special attribute from the event config, stores it on the hero's role attribute and
 * pushes it to live entities. The hero id is resolved first, then its role attribute for this
 * group. A ScSpecAttr is built from the way, target, value and parameter settings. One shared
 * instance is applied to matching heroes, to summons owned by that hero, and to extra on-field
 * summon units listed by base id. Their skills and passives are updated too. Pooled lists are
 * taken and released around each entity scan. Last, it can change the hero's control time and
 * reset one buff on the bound entity.
 */
using Game.BussinessData;
using static Game.BussinessData.DT;
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 给英雄增加特殊属性
    /// </summary>
    public class AddHeroSpecialAttributeEvent : EventBase
    {
        /// <summary>
        /// All work happens at awake time; there is no per-frame or per-execute step in this class.
        /// </summary>
        public override void OnAwake()
        {
            int heroId = 0;
            // The "英雄ID" parameter can hold the literal text "肉鸽英雄ID". In that case the id is read
            // from rogue data keyed by rogueId rather than parsed as a number.
            if (TryGetString("英雄ID") == "肉鸽英雄ID")
            {
                var cellData = DT.RogueData.data_hero_rogue_id_to_data[rogueId];
                heroId = cellData.hero_id;
            }
            else
            {
                heroId = GetInt("英雄ID", 0);
            }
            // With no role attribute for this hero in this group, nothing below runs: no entity,
            // summon, control time or buff reset is touched.
            var atkAttr = battleProxy.GetGroupIndexRoleAttrByBaseId(groupIndex, heroId);
            if (atkAttr == null)
            {
                return;
            }
            // targets stays null when no "目标" list is configured.
            int[] targets = null;
            var list = GetIntList("目标");
            if (list != null)
            {
                targets = list.ToArray();
            }

            // Turns the configured way name into the numeric id that the way comparisons further
            // down test against.
            var way = BattleHeroSpecialAttributeCtrl.NameToId[GetString("方式")];
            var value = GetInt("数值", 0);
            // lev_up_val_ratio is set to an empty array rather than left null.
            ScSpecAttr tempSpec = new ScSpecAttr() { way = way, target = targets, value = value, lev_up_val_ratio = new int[0] };
            // "参数" may be an int array, stored in args, or a dictionary, stored in dicArgs. Any
            // other type only logs, and the spec is still added with neither set.
            if (configParam.TryGetValue("参数", out var param))
            {
                if (param.IsArrayInt())
                {
                    tempSpec.args = ConfigUtils.GetParamIntArray(configParam, "参数");
                }
                else if (param.IsDictionary())
                {
                    tempSpec.dicArgs = ConfigUtils.GetParamDictionary(configParam, "参数") ?? new Dictionary<string, object>();
                }
                else
                {
                    PrintUtils.LogErrorFormat("[参数]的类型是[{0}]，具体查看DynamicValueType");
                }
            }
            // The same tempSpec object is recorded here and then shared by every entity below, so
            // it is one instance, not a copy per entity.
            atkAttr.baseData.spec_attr.Add(tempSpec);

            //若配成“重载”就要重新加重新加一次词条，如果不配置则跟策略的统一
            bool isReload = ExistsParams("天使重载");
            //处理shift action enter等事件
            List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroList);
            foreach (var hero in heroList)
            {
                // Only heroes whose baseId equals heroId receive the spec. The reload block below
                // is outside this check and runs for every hero in the group.
                if (hero.entityData.baseId == heroId)
                {
                    hero.GetEntityData().specialAttr.Add(tempSpec);
                    // The third argument is true for heroes here and false for the extra summon
                    // units further down.
                    battleFrameActionCtrl.ExecuteHeroSpecialAttrByPlace(hero, tempSpec, true);
                    //主动
                    foreach (var node in hero.actionSkills.Items())
                    {
                        var skill = node;
                        battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(skill, tempSpec);
                    }
                    //被动
                    foreach (var node in hero.dicPassive.Items())
                    {
                        var passive = node.Value;
                        battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(passive, tempSpec);
                    }
                }
                //角色词条
                if (isReload)
                {
                    // Each target id is used as a buff id. A hero lacking that buff is skipped; a
                    // present buff has its angel value or angel extra value changed by the
                    // configured value, depending on way.
                    foreach (var buffId in targets)
                    {
                        var buff = hero.GetBuffById(buffId);
                        if (buff == null)
                        {
                            continue;
                        }
                        if (way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.ChangeAngelValue)
                        {
                            (buff as AttrChangeBuff).ChangeAngelValue(value);
                        }
                        else if (way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.change_boss_angel_extra_value)
                        {
                            (buff as AttrChangeBuff).ChangeAngelExtraValue(value);
                        }
                    }
                }
            }
            FindHeroEntityPool.Release(heroList);

            //荆棘墙兼容
            List<BattleNpcEntity> summonList = FindNpcEntityPool.Get();
            battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex, summonList);
            foreach (var summon in summonList)
            {
                if (summon.entityData.heroBaseId == heroId)
                {
                    //主动
                    foreach (var node in summon.actionSkills.Items())
                    {
                        var skill = node;
                        battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(skill, tempSpec);
                    }
                    //被动
                    foreach (var node in summon.dicPassive.Items())
                    {
                        var passive = node.Value;
                        battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(passive, tempSpec);
                    }
                    // For the two summon-specific ways, every id in target is created as a buff or
                    // a passive directly on the summon.
                    if (way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.addSummonHeroUnitBuff)
                    {
                        foreach (var buffId in tempSpec.target)
                        {
                            BuffBase.Create(buffId, summon);
                        }
                    }
                    else if (way == (int)BattleHeroSpecialAttributeCtrl.HandlesEnum.addSummonHeroUnitPassive)
                    {
                        foreach (var passiveId in tempSpec.target)
                        {
                            Passive.Create(passiveId, summon);
                        }
                    }
                }
            }
            FindNpcEntityPool.Release(summonList);

            //额外增加场上目标增加词条，兼容源赫活目标者南瓜召唤怪，如果以后有更多问题，就只能把 AddHeroSpecialAttributeEvent 事件拆分了
            var extraIds = GetIntList("额外场上目标");
            if (extraIds != null)
            {
                List<BattleNpcEntity> summonUnitList = FindNpcEntityPool.Get();
                battleEntityProxy.GetSummonUnitListByGroupIndex(groupIndex, summonUnitList);
                // Outer loop over ids, inner over units: a unit that matches the same id twice in
                // the list gets the spec once per occurrence.
                foreach (var extraId in extraIds)
                {
                    foreach (var summon in summonUnitList)
                    {
                        if (extraId != summon.entityData.baseId)
                        {
                            continue;
                        }
                        if (!FindEntityUtils.IsCanSelect(summon, FindEntityDefine.OperateType.atk))
                        {
                            continue;
                        }
                        summon.GetEntityData().specialAttr.Add(tempSpec);
                        battleFrameActionCtrl.ExecuteHeroSpecialAttrByPlace(summon, tempSpec, false);
                        //主动
                        foreach (var node in summon.actionSkills.Items())
                        {
                            var skill = node;
                            battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(skill, tempSpec);
                        }
                        //被动
                        foreach (var node in summon.dicPassive.Items())
                        {
                            var passive = node.Value;
                            battleHeroSpecialAttributeCtrl.DoSpecialAttributeAction(passive, tempSpec);
                        }
                    }
                }
                FindNpcEntityPool.Release(summonUnitList);
            }

            // Control time is changed only when the parameter is present; its absence leaves the
            // hero untouched.
            if (ExistsParams("英雄控制时长"))
            {
                battlePvpProxy.ChangeHeroControlTime(groupIndex, heroId, GetInt("英雄控制时长", 0));
            }

            //重置某个BUFF运行时数据
            var _resetBuff = GetInt("重置BuffId", 0);
            if (_resetBuff != 0)
            {
                BuffBase buff = bindEntity.GetBuffById(_resetBuff);
                if (buff != null)
                {
                    buff.ResetBuff();
                }
            }
        }
    }
}
