/*
 * Buffs a group's heroes by how many of the configured hero sit at their own star. On
 * battle_hero_change for any base id, it copies the group's per-star counts. Each valid hero in
 * that group then gets buffs[step] with addNum set to the count at its step. When that count is 0,
 * every configured buff is removed instead.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
    // 相同星级的英雄给自己加buff，如果自己是0星，就移除
    public class SameStarAffectSelfEvent : EventBase
    {
        private int baseId;
        /// <summary>
        /// One row of buff ids per star, indexed by the hero's step.
        /// </summary>
        private List<List<int>> buffs;

        private class SameStarAffectSelfElement
        {
            public int[] buffs;
            public int targetNum;
        }

        private Dictionary<int, SameStarAffectSelfElement> dicSpecialBuffData =
            new Dictionary<int, SameStarAffectSelfElement>();

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            baseId = GetInt("英雄ID", 0);
            buffs = GetInt2DList("BUFFID");
            AddEvent(BattleDefine.Event.battle_hero_change, new BattleEventParam()
            {
                callParam = OnEvent,
            });
        }

        private long OnEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventHeroChangeCallParam)_param;
            int groupIndex = param.groupIndex;
            // A starCount of 0 returns 0 before any change, so buffs already on heroes stay; a
            // missing element returns 1 with no effect.
            BattleLiveHeroElement element = battleLiveHeroDataCtrl.GetHeroData(groupIndex, baseId);
            // 0星时不处理
            if (element != null && element.starCount == 0)
                return 0;
            var num = element != null ? CloneUtils.Copytab(element.dicStarHeroNum) : null;
            if (element != null)
            {
                List<BattleHeroEntity> entityList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, entityList);
                foreach (var entity in entityList)
                {
                    if (battleChessProxy.IsVaildHero(entity.entityData.id))
                    {
                        // Example: counts {1: 0, 2: 3} give step-2 heroes every buffs[2] id with
                        // addNum 3 and strip all buffs from step-1 heroes.
                        var dicNum = num[entity.GetEntityData().step];
                        if (dicNum > 0)
                        {
                            AddBuff(entity, dicNum);
                        }
                        else
                        {
                            RemoveBuff(entity);
                        }
                    }
                }
                FindHeroEntityPool.Release(entityList);
            }

            return 1;
        }

        private void AddBuff(BattleHeroEntity entity, int starNum)
        {
            foreach (var buff in buffs[entity.GetEntityData().step])
            {
                BuffBase.Create(buff, entity,
                    new Dictionary<string, object>()
                    {
                        {"addNum", starNum}
                    });
            }
        }

        private void RemoveBuff(BattleBaseEntity entity)
        {
            // Removal walks every row, so a hero loses buffs of all stars, not only its own.
            foreach (var lv in buffs)
            {
                foreach (var buffId in lv)
                {
                    BuffBase buff = entity.GetBuffById(buffId);
                    if (buff != null)
                        buff.SetRemove();
                }
            }
        }
    }
}
