/*
 * Gives attribute changes to chosen heroes of one group. Setup reads which attributes change and
 * how, builds a set of hero base ids from one of several config options, then applies the changes
 * to matching heroes already on the field. A place_hero listener applies them to each matching
 * hero placed later. A hero matches when its base id is in dicHero and, if 英雄星级 is set, its step
 * is in dicHeroStar. The changeAttr list is shared by the field pass, the place callback and the
 * career strategy pass, so it is filled before HandleFieldHero runs.
 */
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// One attribute change: the resolved attribute name, the amount, and whether it is added or
    /// multiplied.
    /// </summary>
    public class ChangeAttrParam
    {
        public string name;
        public int value;
        public BattleDefine.AttrType attrType;
    }

    public class PlaceHeroChangeAttrEvent : EventBase
    {
        /// <summary>
        /// Hero base ids that receive the changes; only entries mapped to true count.
        /// </summary>
        private Dictionary<int, bool> dicHero = new Dictionary<int, bool>();
        private List<ChangeAttrParam> changeAttr = new List<ChangeAttrParam>();
        private string condition;
        /// <summary>
        /// Stays null when 英雄星级 is not configured, which turns the star filter off; otherwise holds
        /// the allowed step values.
        /// </summary>
        private Dictionary<int, bool> dicHeroStar;
        
        public override void OnAwake()
        {
            condition = GetString("条件");
            BattleEventParam param = new BattleEventParam()
            {
                groupIndex = groupIndex,
                callParam = OnEvent
            };
            // Only heroes placed after setup reach OnEvent; heroes already on the field are
            // handled by HandleFieldHero at the end of OnAwake.
            battleEventCtrl.AddListener(BattleDefine.Event.place_hero, param);

            var list = GetIntList("英雄星级");
            if (list != null)
            {
                dicHeroStar = new Dictionary<int, bool>();
                foreach (var step in list)
                {
                    dicHeroStar[step] = true;
                }
            }
            List<Dictionary<string, object>> listDictionary = GetListDictionary("属性列表");
            foreach (var entry in listDictionary)
            {
                string name = BattleDefine.ConfigAttrName[ConfigUtils.GetParamString(entry, "属性")];
                string model = ConfigUtils.GetParamString(entry, "方式");
                int value = ConfigUtils.GetParamInt(entry, "数值");
                int aValue = 0;
                // A 方式 that matches none of the three modes still adds an entry, with value 0 and
                // AttrType.None.
                AttrType attrType = AttrType.None;
                if (model == "固定值")
                {
                    aValue = value;
                    attrType = AttrType.Add;
                }
                else if (model == "百分比")
                {
                    aValue = value;
                    attrType = AttrType.Mult;
                }
                else if (model == "千分比")
                {
                    // Per-mille input is divided by 10 to reach the scale the 百分比 mode passes
                    // straight to Mult, so 150 becomes 15.
                    aValue = IntMath.Divide(value, 10);
                    attrType = AttrType.Mult;
                }
                changeAttr.Add(new ChangeAttrParam()
                {
                    name = name,
                    value = aValue,
                    attrType = attrType
                });
            }

            // Hero sources are checked in a fixed priority: 英雄ID, then 英雄IDS, then the 条件 value;
            // only the first one present fills dicHero.
            dicHero.Clear();
            if (ExistsParams("英雄ID"))
            {
                dicHero[GetInt("英雄ID")] = true;
            }
            else if (ExistsParams("英雄IDS"))
            {
                var idList = GetIntList("英雄IDS");
                foreach (var id in idList)
                {
                    dicHero[id] = true;
                }
            }
            else if (condition == "肉鸽英雄ID")
            {
                // Maps this event's rogueId to its rogue entry and takes that entry's hero id.
                RogueInfo rogueInfo = DT.RogueData.data_hero_rogue_id_to_data[rogueId];
                if (rogueInfo != null)
                {
                    dicHero[rogueInfo.hero_id] = true;
                }
            }
            else if (condition == "英雄职业")
            {
                // Collects each hero of this group's team whose career equals the configured 职业,
                // except ids listed in 排除ID.
                int careerId = HeroEnum.ConfigCareerName[GetString("职业")];
                
                var dicHeroes = battlePvpProxy.GetTeamHeroes(groupIndex);
                Dictionary<int, bool> dicExclude = new Dictionary<int, bool>();
                var excludeIdList = GetIntList("排除ID");
                if (excludeIdList != null)
                {
                    foreach (var id in excludeIdList)
                    {
                        dicExclude[id] = true;
                    }
                }
                
                foreach (var kv in dicHeroes)
                {
                    BattleHeroAttr heroAttr = kv.Value;
                    if(heroAttr.config.career != careerId) continue;
                    // A hero is kept when its id is absent from dicExclude or mapped to false;
                    // dicExclude only ever stores true, so every listed id is left out.
                    if (!dicExclude.TryGetValue(heroAttr.config.id, out var _) ||
                        (dicExclude.TryGetValue(heroAttr.config.id, out var _) && !dicExclude[heroAttr.config.id]))
                    {
                        dicHero[heroAttr.config.id] = true;
                    }
                }
                
                
                // With 城墙属性 set, the same changes also go to this group's career strategy entities
                // of that career, applied once here rather than on placement.
                if (ExistsParams("城墙属性"))
                {
                    List<BattleCareerStrategyEntity> careerStrategyList = battleLiveHeroDataCtrl.GetAllCareerStrategy(groupIndex);
                    foreach (var entity in careerStrategyList)
                    {
                        if((int)entity.GetEntityData().career != careerId) continue;
                        foreach (var data in changeAttr)
                        {
                            entity.ChangeAttr(data.name, data.value, data.attrType);
                        }
                    }
                }
            }
            else if (condition == "全部英雄")
            {
                var dicHeroes = battlePvpProxy.GetTeamHeroes(groupIndex);
                foreach (var kv in dicHeroes)
                {
                    BattleHeroAttr heroAttr = kv.Value;
                    dicHero[heroAttr.config.id] = true;
                }
            }

            // Covers heroes already on the field; later placements go through OnEvent.
            HandleFieldHero();
        }

        private void HandleFieldHero()
        {
            // The list is taken from a pool and handed back after the loop.
            List<BattleHeroEntity> list = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, list, 0, true);
            foreach (var entity in list)
            {
                bool boo1 = true;
                if (dicHeroStar != null)
                {
                    // A missing step, or one not mapped to true, blocks the hero even when its
                    // base id matches.
                    boo1 = dicHeroStar.TryGetValue(entity.entityData.step, out var b1) && b1;
                }
                if (dicHero.TryGetValue(entity.entityData.baseId, out var b) && b && boo1)
                {
                    foreach (var data in changeAttr)
                    {
                        entity.ChangeAttr(data.name, data.value, data.attrType);
                    }
                }
            }
            FindHeroEntityPool.Release(list);
        }
        
        /// <summary>
        /// Applies the changes to the placed entity under the same base id and star rules as
        /// HandleFieldHero, and calls AddExecNum only when the changes were applied. Always returns
        /// 0.
        /// </summary>
        public long OnEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventPlaceHeroCallParam param = (BattleEventPlaceHeroCallParam)_param;
            int id = param.id;
            
            BattleBaseEntity entity = battleEntityProxy.GetEntity(id);
            bool boo = dicHero.TryGetValue(entity.entityData.baseId, out var b) && b;
            bool boo1 = true;
            if (dicHeroStar != null)
            {
                boo1 = dicHeroStar.TryGetValue(entity.entityData.step, out var b1) && b1;
            }
            if (boo && boo1)
            {
                foreach (var data in changeAttr)
                {
                    entity.ChangeAttr(data.name, data.value, data.attrType);
                }
                
                AddExecNum();
            }
            return 0;
        }
    }
}
