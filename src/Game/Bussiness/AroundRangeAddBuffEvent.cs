/*
 * Gives buffs tied to heroes of one configured base id and picks each buff by the hero's step. It
 * also takes those buffs back as the heroes change. OnAwake reads the config and subscribes
 * OnHeroChangeEvent to hero-change events. That handler sends create, fall and remove changes
 * through AddBuff, RemoveBuff and PlaceHero. AddBuff records in heroBuff which target got which
 * buff from which source hero. RemoveBuff acts only on pairs found there, so taking a buff away
 * depends on an earlier add for the same source and target.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    //在自身周围范围生成
    public class AroundRangeAddBuffEvent : EventBase
    {
        /// <summary>
        /// Base id of the source heroes; a change from a hero with any other base id gets no
        /// handling and returns 1.
        /// </summary>
        private int baseId;
        /// <summary>
        /// Buffs are picked by step counting from 1: a hero at step 2 uses buffs[1]. A step below 1
        /// or above the list length makes the index throw.
        /// </summary>
        private List<int> buffs;
        /// <summary>
        /// Extra buff created beside each step buff when above zero; RemoveBuff only touches the
        /// step buff, so this one is not taken back there.
        /// </summary>
        private int effectBuffId;
        /// <summary>
        /// Only "双方全部" and "单方全部" are compared. The first adds the other group's heroes in the
        /// own-group case, and the second stops the other-group case.
        /// </summary>
        private string way;
        /// <summary>
        /// Entries are added by AddBuff and dropped only when the source hero raises a remove
        /// change in this event's own group.
        /// </summary>
        private Dictionary<int, HeroBuffElement>
            heroBuff = new Dictionary<int, HeroBuffElement>(); // key:entityId，value:<key:entityid,value:buffid>

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            baseId = GetInt("英雄ID");
            buffs = GetIntList("BUFFID");
            effectBuffId = GetInt("特效BUFFID");
            way = GetString("方式");
            BattleEventParam param = new BattleEventParam
            {
                callParam = OnHeroChangeEvent
            };
            AddEvent(BattleDefine.Event.battle_hero_change, param);
        }

        /// <summary>
        /// The first branch handles a configured hero of this event's own group. The else-if branch
        /// therefore only sees the same base id in the other group. Returns 0 when that branch
        /// bails out and 1 in every other case.
        /// </summary>
        private long OnHeroChangeEvent(BattleEventCallParam _params, int eventType)
        {
            BattleEventHeroChangeCallParam param = (BattleEventHeroChangeCallParam)_params;
            int pgroupIndex = param.groupIndex;
            int pentityId = param.entityId;
            int newStep = param.newStep;
            int oldStep = param.oldStep;
            int grid = param.grid;
            if (param.baseId == baseId && pgroupIndex == groupIndex) //自己武将变化
            {
                List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(pgroupIndex, heroList);
                // Groups are taken as 1 and 2: the other group is 2 when this one is 1, else 1.
                // Its heroes are appended to the same list.
                if (way == "双方全部")
                {
                    battleEntityProxy.GetHeroListByGroupIndex(pgroupIndex == 1 ? 2 : 1, heroList);
                }

                var placeEntity = battleEntityProxy.GetEntity(pentityId);
                foreach (var hero in heroList)
                {
                    // A created source hero buffs every listed hero at its new step. PlaceHero
                    // then gives the created hero a buff from each listed hero with the configured
                    // base id, so same-id heroes buff one another.
                    if (param.heroChange == BattleDefine.HeroChange.create)
                    {
                        AddBuff(hero, newStep, pentityId, grid, pgroupIndex);
                        if (placeEntity.entityData.id != hero.entityData.id)
                        {
                            PlaceHero(placeEntity, hero.entityData.id);
                        }
                    }
                    else if (param.heroChange == BattleDefine.HeroChange.fall)
                    {
                        // A step change swaps the buff: one layer of the old-step buff comes off
                        // and the new-step buff is added, e.g. step 1 to 2 swaps buffs[0] for
                        // buffs[1].
                        RemoveBuff(hero, oldStep, pentityId, pgroupIndex);
                        AddBuff(hero, newStep, pentityId, grid, pgroupIndex);
                    }
                    else if (param.heroChange == BattleDefine.HeroChange.remove)
                    {
                        RemoveBuff(hero, oldStep, pentityId, pgroupIndex);
                    }
                }

                // Dropped only after the loop, so RemoveBuff still finds the record for every
                // listed hero.
                if (param.heroChange == BattleDefine.HeroChange.remove)
                {
                    heroBuff.Remove(pentityId);
                }
                FindHeroEntityPool.Release(heroList);
            }
            else if (param.baseId == baseId) //武将变化影响自己和地块
            {
                BattleLiveHeroElement element = battleLiveHeroDataCtrl.GetHeroData(pgroupIndex, baseId);
                if (element != null && element.starCount == 0)
                { //兼容战斗中变身获取数据不准确
                    return 0;
                }

                var placeEntity = battleEntityProxy.GetEntity(pentityId);
                if (placeEntity == null || param.heroChange != BattleDefine.HeroChange.create)
                {
                    return 0;
                }
                // Inside this branch the group always differs from this event's, so "单方全部" always
                // stops here.
                if (way == "单方全部" && pgroupIndex != groupIndex)
                {//目标阵营为自己阵营时才需要考虑新上阵的英雄
                    return 0;
                }

                // Only the created hero is buffed here. It gets one buff for each hero of its
                // group with the configured base id, at that hero's step.
                List<BattleHeroEntity> aroundHeroList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(pgroupIndex, aroundHeroList);
                foreach (var hero in aroundHeroList)
                {
                    PlaceHero(placeEntity, hero.entityData.id);
                }
                FindHeroEntityPool.Release(aroundHeroList);
            }

            return 1;
        }

        /// <summary>
        /// Buffs placeEntity on behalf of relEntityId, using that hero's current step and grid; a
        /// missing hero or one with another base id adds nothing.
        /// </summary>
        private void PlaceHero(BattleBaseEntity placeEntity, int relEntityId)
        {
            BattleHeroEntity hero = (BattleHeroEntity)battleEntityProxy.GetEntity(relEntityId);
            if (hero != null && hero.entityData.baseId == baseId)
            {
                AddBuff(placeEntity, hero.GetEntityData().step, relEntityId, hero.curGrid,
                    placeEntity.entityData.groupIndex);
            }
        }

        /// <summary>
        /// Creates the step buff with the source entity id passed as "entityId", then records it. A
        /// repeat for the same source and target overwrites the stored buff id, and the grid stays
        /// as the first call for that source set it.
        /// </summary>
        private void AddBuff(BattleBaseEntity targetEntity, int step, int relEntityId, int grid, int groupIndex)
        {
            if (targetEntity == null)
            {
                return;
            }

            int buffId = buffs[step - 1];
            Dictionary<string, object> param = new Dictionary<string, object>()
            {
                { "entityId", relEntityId }
            };
            BuffBase.Create(buffId, targetEntity, param);
            if (effectBuffId > 0)
            {
                BuffBase.Create(effectBuffId, targetEntity);
            }

            if (!heroBuff.TryGetValue(relEntityId, out var element))
            {
                heroBuff[relEntityId] = new HeroBuffElement
                {
                    grid = grid,
                    buffIds =
                    {
                        [targetEntity.entityData.id] = buffId
                    }
                };
            }
            else
            {
                element.buffIds[targetEntity.entityData.id] = buffId;
            }
        }

        /// <summary>
        /// Takes one overlay layer off the step buff, but only when heroBuff shows this source
        /// buffed this target. The record itself stays, and a later AddBuff overwrites it.
        /// </summary>
        private void RemoveBuff(BattleBaseEntity targetEntity, int step, int relEntityId, int groupIndex)
        {
            if (targetEntity == null)
            {
                return;
            }

            if (!heroBuff.TryGetValue(relEntityId, out var element))
            {
                return;
            }

            if (!element.buffIds.ContainsKey(targetEntity.entityData.id))
            {
                return;
            }

            int buffId = buffs[step - 1];
            var buff = targetEntity.GetBuffById(buffId);
            if (buff == null) return;
            buff.RemoveOverlayBuff(1);
        }

        /// <summary>
        /// Per source hero: the grid from its first AddBuff and a map from target entity id to buff
        /// id.
        /// </summary>
        private class HeroBuffElement
        {
            public int grid;
            public Dictionary<int, int> buffIds = new Dictionary<int, int>();
        }
    }
}
