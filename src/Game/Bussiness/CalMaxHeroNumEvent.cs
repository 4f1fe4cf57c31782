/*
 * Reacts to hero-change battle events for its own group by finding which hero base id has the most
 * live entities. When "方式" is "添加BUFF", it adds or removes configured buffs so that entities of
 * that id hold them and other entities lose them. OnAwake reads the mode and subscribes
 * OnHeroChangeEvent to battle_hero_change. Each callback rebuilds the counts from the current hero
 * list. With a "条件" dictionary, the leader's buff set switches between "BUFFID" and the
 * condition's own list depending on whether its count reaches "数量", and a separate effect buff is
 * kept on the leader.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class CalMaxHeroNumEvent : EventBase
    {
        /// <summary>
        /// Read once in OnAwake from "方式"; only the value "添加BUFF" makes the handler touch any
        /// buffs.
        /// </summary>
        private string way;
        /// <summary>
        /// Leading base id and its count from the latest event, written only when "天使剑效果" is true.
        /// </summary>
        private int lastMaxHeroId;
        private int lastMaxCount;

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            way = GetString("方式");
{
                BattleEventParam param = new BattleEventParam();
                param.callParam = OnHeroChangeEvent;
                param.groupIndex = groupIndex;
                // The param carries groupIndex at registration, and the handler also compares the
                // event's group itself.
                AddEvent(BattleDefine.Event.battle_hero_change, param);
            }
        }

        private long OnHeroChangeEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventHeroChangeCallParam param = (BattleEventHeroChangeCallParam)_param;
            // Events from another group return 0 before any work is done.
            if (param.groupIndex != groupIndex)
            {
                return 0;
            }

            // The list is borrowed from FindHeroEntityPool and handed back at the end of the
            // method; there is no return between here and that release.
            List<BattleHeroEntity> tmpHeroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, tmpHeroList);

            int maxHeroId = 0;
            int maxHeroCount = 0;
            // Grouping and leader tracking happen in one pass. Ties keep the id that reached the
            // count first because the comparison is strict: for ids 5,7,7,5 the counts go 5→1,
            // 7→1, 7→2, 5→2, so 7 leads with 2. An empty list leaves both at 0.
            Dictionary<int, List<BattleHeroEntity>> heroGroup = new Dictionary<int, List<BattleHeroEntity>>();
            foreach (BattleHeroEntity entity in tmpHeroList)
            {
                int baseId = entity.entityData.baseId;
                if (!heroGroup.TryGetValue(baseId, out List<BattleHeroEntity> group))
                {
                    group = new List<BattleHeroEntity>();
                    heroGroup[baseId] = group;
                }
                group.Add(entity);

                if (group.Count > maxHeroCount)
                {
                    maxHeroCount = group.Count;
                    maxHeroId = baseId;
                }
            }

            if (way == "添加BUFF")
            {
                // The BUFFID list may be null, and every loop below guards against that and skips
                // ids of 0 or less.
                List<int> buffIds = GetIntList("BUFFID");

                Dictionary<string, object> condition = ConfigUtils.GetParamDictionary(configParam, "条件");
                // With no condition, leader entities get every BUFFID buff through BuffBase.Create
                // on each event, whatever they already hold, and all other entities have those
                // buffs flagged for removal.
                if (condition == null)
                {
                    foreach (BattleHeroEntity entity in tmpHeroList)
                    {
                        if (entity.entityData.baseId == maxHeroId)
                        {
                            if (buffIds != null)
                            {
                                foreach (int buffId in buffIds)
                                {
                                    if (buffId <= 0)
                                    {
                                        continue;
                                    }

                                    BuffBase.Create(buffId, entity);
                                }
                            }
                        }
                        else
                        {
                            if (buffIds != null)
                            {
                                foreach (int buffId in buffIds)
                                {
                                    if (buffId <= 0)
                                    {
                                        continue;
                                    }

                                    BuffBase tmpBuff = entity.GetBuffById(buffId);
                                    if (tmpBuff != null)
                                    {
                                        tmpBuff.SetRemove(true);
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Condition values: the count threshold "数量", a second buff list, and an
                    // effect buff id that is ignored when 0 or less.
                    int num = ConfigUtils.GetParamInt(condition, "数量");
                    List<int> condBuffIds = ConfigUtils.GetParamIntList(condition, "BUFFID");
                    int effectBuffId = ConfigUtils.GetParamInt(condition, "特效BUFFID");

                    foreach (BattleHeroEntity entity in tmpHeroList)
                    {
                        if (entity.entityData.baseId == maxHeroId)
                        {
                            // The lists swap at the threshold. With 数量 = 3, a leader with 3 copies
                            // gains the condition buffs and loses BUFFID; with 2 copies it gains
                            // BUFFID and loses the condition buffs. Removal runs before creation,
                            // so an id present in both lists is flagged and then created again.
                            List<int> needBuffIds = maxHeroCount >= num ? condBuffIds : buffIds;
                            List<int> reduceBuffIds = maxHeroCount >= num ? buffIds : condBuffIds;
                            if (reduceBuffIds != null)
                            {
                                foreach (int buffId in reduceBuffIds)
                                {
                                    if (buffId <= 0)
                                    {
                                        continue;
                                    }

                                    BuffBase tmpBuff = entity.GetBuffById(buffId);
                                    if (tmpBuff != null)
                                    {
                                        tmpBuff.SetRemove(true);
                                    }
                                }
                            }
                            if (needBuffIds != null)
                            {
                                foreach (int buffId in needBuffIds)
                                {
                                    if (buffId <= 0)
                                    {
                                        continue;
                                    }

                                    BuffBase.Create(buffId, entity);
                                }
                            }
                            // Unlike the lists, the effect buff is created only when the entity
                            // does not already have it.
                            if (effectBuffId > 0)
                            {
                                BuffBase tmpBuff = entity.GetBuffById(effectBuffId);
                                if (tmpBuff == null)
                                {
                                    BuffBase.Create(effectBuffId, entity);
                                }
                            }
                        }
                        else
                        {
                            // Non-leading entities lose buffs from both lists and the effect buff,
                            // on either side of the threshold.
                            if (condBuffIds != null)
                            {
                                foreach (int buffId in condBuffIds)
                                {
                                    if (buffId <= 0)
                                    {
                                        continue;
                                    }

                                    BuffBase tmpBuff = entity.GetBuffById(buffId);
                                    if (tmpBuff != null)
                                    {
                                        tmpBuff.SetRemove(true);
                                    }
                                }
                            }
                            if (buffIds != null)
                            {
                                foreach (int buffId in buffIds)
                                {
                                    if (buffId <= 0)
                                    {
                                        continue;
                                    }

                                    BuffBase tmpBuff = entity.GetBuffById(buffId);
                                    if (tmpBuff != null)
                                    {
                                        tmpBuff.SetRemove(true);
                                    }
                                }
                            }
                            if (effectBuffId > 0)
                            {
                                BuffBase tmpEffectBuff = entity.GetBuffById(effectBuffId);
                                if (tmpEffectBuff != null)
                                {
                                    tmpEffectBuff.SetRemove(true);
                                }
                            }
                        }
                    }
                }

                // This check sits inside the "添加BUFF" branch, so in other modes the last leader is
                // never stored.
                if (GetBool("天使剑效果"))
                {
                    lastMaxHeroId = maxHeroId;
                    lastMaxCount = maxHeroCount;
                }
            }

            FindHeroEntityPool.Release(tmpHeroList);
            // Returns 1 for every event of this group, whatever the mode.
            return 1;
        }

        protected override void OnUpdate(int delta)
        {
        }

        protected override void OnDestroy()
        {
        }
    }
}
