/*
 * Mirrors a hero's star distribution onto the other side as buffs. On every battle_hero_change it
 * reads both groups' live data for the configured hero. For each star i, if the source group has
 * any such hero at star i, heroes of the other group at step i receive buffs[i]; otherwise all
 * listed buffs are removed from them. The changed group drives the opposite one only when the
 * change concerns this hero. The opposite group's data is reapplied to the changed group on every
 * change.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    // 相同星级的英雄给对方加buff
    public class SameStarAffectOppositeEvent : EventBase
    {
        private int baseId;
        private List<int> buffs;

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            baseId = GetInt("英雄ID", 0);
            buffs = GetIntList("BUFFID");
            // 如果全场有5星的同类型九叶，就让对方所有九叶全部为4星。当5星不满足的时候，就变成3星，当4星也不满足时，就变成2星，当3星也不满足时，就变成1星。
            BattleEventParam heroChangeEventParam = new BattleEventParam()
            {
                callParam = OnEvent,
            };
            AddEvent(BattleDefine.Event.battle_hero_change, heroChangeEventParam);
        }

        private long OnEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventHeroChangeCallParam)_param;
            var getDic = battleLiveHeroDataCtrl.GetDicGroupIndexHeroData();
            // getDic is indexed by group index, so both the changed group and its opponent need
            // entries.
            bool exist = getDic[param.groupIndex].TryGetValue(baseId, out BattleLiveHeroElement element);
            int oppositeGroupIndex = battleEntityProxy.GetOppositeGroupIndex(param.groupIndex);
            bool oppositeExist = getDic[oppositeGroupIndex].TryGetValue(baseId, out BattleLiveHeroElement oppositeElement);

            if (exist && baseId == param.baseId)
            {
                List<BattleHeroEntity> entityList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(oppositeGroupIndex, entityList);
                // Stars run from 1 to dicStarHeroNum.Count and index buffs directly, so buffs[0]
                // is used only for removal and BUFFID needs Count + 1 entries. Example: 2 heroes
                // at star 3 give every opposing step-3 hero buffs[3].
                for (int i = 1; i <= element.dicStarHeroNum.Count; i++)
                {
                    if (element.dicStarHeroNum[i] > 0)
                    {
                        // Heroes are filtered only by step, not by base id, so any opposing hero
                        // at that star gets the buff.
                        foreach (var entity in entityList)
                        {
                            if (entity.GetEntityData().step == i)
                                BuffBase.Create(buffs[i], entity);
                        }
                    }
                    else
                    {
                        // With no source hero at star i, every listed buff, not only buffs[i], is
                        // removed from opposing step-i heroes.
                        foreach (var entity in entityList)
                        {
                            if (entity.GetEntityData().step == i)
                            {
                                foreach (var buffId in buffs)
                                {
                                    BuffBase buff = entity.GetBuffById(buffId);
                                    if (buff != null)
                                        buff.SetRemove();
                                }
                            }
                        }
                    }
                }

                FindHeroEntityPool.Release(entityList);
            }

            // This block ignores param.baseId, so any hero change refreshes the changed group from
            // the opponent's counts.
            if (oppositeExist)
            {
                List<BattleHeroEntity> entityList2 = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(param.groupIndex, entityList2);
                for (int i = 1; i <= oppositeElement.dicStarHeroNum.Count; i++)
                {
                    if (oppositeElement.dicStarHeroNum[i] > 0)
                    {
                        foreach (var entity in entityList2)
                        {
                            if (entity.GetEntityData().step == i)
                                BuffBase.Create(buffs[i], entity);
                        }
                    }
                    else
                    {
                        foreach (var entity in entityList2)
                        {
                            if (entity.GetEntityData().step == i)
                            {
                                foreach (var buffId in buffs)
                                {
                                    BuffBase buff = entity.GetBuffById(buffId);
                                    if (buff != null)
                                        buff.SetRemove();
                                }
                            }
                        }
                    }
                }
                FindHeroEntityPool.Release(entityList2);
            }
            return 1;
        }
    }
}
