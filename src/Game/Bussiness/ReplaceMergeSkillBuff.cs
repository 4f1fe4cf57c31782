/*
 * Swaps a hero's merge skill list, and optionally its angel nature, with per-mode list overrides
 * for PvP, single mode and cooperative battles. OnAwake snapshots the original list and nature so
 * that OnDestroy can restore them when "移除重置" is "是". Entities that are not heroes are left
 * untouched.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class ReplaceMergeSkillBuff : BuffBase
    {
        private List<int> originSkillIds;
        private int originAngelNature;
        public override void OnAwake()
        {
            if (bindEntity.IsHero())
            {
                var heroEntity = ((BattleHeroEntity)bindEntity);

                originSkillIds = heroEntity.GetMergeSkillIds();
                originAngelNature =heroEntity.GetEntityData().angelNature;
            }
        }

        protected override bool OnExecute()
        {
            List<int> ids = ConfigUtils.GetParamIntArray(configParam, "技能ID");

            // Only the first matching mode is consulted. When that mode has no list of its own,
            // the general "技能ID" list is kept.
            if (battleProxy.IsPvp())
            {
                var tempIds = ConfigUtils.GetParamIntArray(configParam, "pvp技能ID");
                if (tempIds != null) { ids = tempIds; }
            }
            else if (battleProxy.IsSingleMode())
            {
                var tempIds = ConfigUtils.GetParamIntArray(configParam, "肉鸽技能ID");
                if (tempIds != null) { ids = tempIds; }
            }
            else if (battleProxy.IsCooperate())
            {
                var tempIds = ConfigUtils.GetParamIntArray(configParam, "合作技能ID");
                if (tempIds != null) { ids = tempIds; }
            }

            // A null list leaves the current merge skills in place.
            if (ids != null && bindEntity.IsHero())
            {
                ((BattleHeroEntity)bindEntity).SetMergeSkillIds(ids);
            }

            var angelNatureName = GetString("天使特性");
            // The nature is changed only when "天使特性" yields a name, which is mapped to a number
            // through HeroEnum.NameToNature.
            if(angelNatureName!=null && bindEntity.IsHero())
            {
                int angelNature = HeroEnum.NameToNature[angelNatureName];
                ((BattleHeroEntity)bindEntity).GetEntityData().angelNature = angelNature;
            }

            return true;
        }

        protected override void OnDestroy()
        {
            // The snapshot fields are filled only for heroes in OnAwake, matching the hero check
            // here.
            if(GetString("移除重置") == "是" && bindEntity.IsHero())
            {
                var heroEntity = ((BattleHeroEntity)bindEntity);

                heroEntity.GetEntityData().angelNature = originAngelNature;
                heroEntity.SetMergeSkillIds(originSkillIds);
            }
        }
    }
}
