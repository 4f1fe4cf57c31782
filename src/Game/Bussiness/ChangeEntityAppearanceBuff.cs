/*
 *    Main/Script/GameData/BuffGameData/Base/ChangeEntityAppearanceBuff.cs
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ChangeEntityAppearanceBuff : BuffBase
    {
        private List<AppearanceParam> appearanceParams = new List<AppearanceParam>();

        public override void OnAwake()
        {

        }

        protected override bool OnExecute()
        {
            // Only heroes are affected, because later calls cast to BattleHeroEntity.
            if (!bindEntity.IsHero())
                return true;

            //限制怪物
            List<int> monsterIds = GetIntList("模型ID");
            // A null list places no model restriction. Otherwise the hero's modelId must appear in
            // it.
            if(monsterIds != null)
            {
                bool isIn = false;
                foreach (var id in monsterIds)
                {
                    if(id == bindEntity.modelId)
                    {
                        isIn = true;
                        break;
                    }
                }

                if (!isIn)
                    return true;
            }

            int weaponId = ConfigUtils.GetParamInt(configParam, "武器ID");
            int weaponScale = ConfigUtils.GetParamInt(configParam, "武器缩放");
            string appearanceParamKey = null;
            float weaponScaleNum = 0;
            int weaponIdNum = 0;

            if (weaponId != 0)
            {
                // The configured weapon id maps through the hero's equip table, and an unmapped id
                // gives 0, so no weapon is set. The indexer throws if modelId has no entry.
                Dictionary<int, int> equipInfo = BattleDefine.HeroEquipInfo[bindEntity.modelId];
                appearanceParamKey = "weaponID";
                weaponIdNum = equipInfo.ContainsKey(weaponId) ? equipInfo[weaponId] : 0;
            }

            // When both weapon ID and scale are configured, the recorded key ends up as
            // "weaponScale", while each value is applied under its own key.
            if (weaponScale != 0)
            {
                appearanceParamKey = "weaponScale";
                weaponScaleNum = weaponScale * 0.001f;
            }

            // A record is kept only when a weapon or a scale is configured.
            if (!string.IsNullOrEmpty(appearanceParamKey))
            {
                AppearanceParam appearanceParam = new AppearanceParam();
                appearanceParam.key = appearanceParamKey;
                appearanceParam.changeValue = weaponScaleNum;
                appearanceParam.setValue = weaponIdNum;

                // The scale is applied as a delta, so removal can subtract it. The weapon id, by
                // contrast, is set outright.
                if (weaponScaleNum != 0)
                {
                    ((BattleHeroEntity)bindEntity).ChangeAppearanceParams("weaponScale", weaponScaleNum);
                }

                if (weaponIdNum != 0)
                {
                    int lastWeaponId = ((BattleHeroEntity)bindEntity).GetAppearanceParamsInt("weaponID");
                    // With no weapon set yet, the equip entry keyed 1 is recorded as the weapon to
                    // restore.
                    if (lastWeaponId == 0 && weaponId != 0)
                        lastWeaponId = BattleDefine.HeroEquipInfo[bindEntity.modelId][1];

                    appearanceParam.lastSetValue = lastWeaponId;

                    ((BattleHeroEntity)bindEntity).SetAppearanceParamsInt("weaponID", weaponIdNum);
                }

                appearanceParams.Add(appearanceParam);
            }

            return true;
        }

        /// <summary>
        /// Restoration runs only with "移除还原". Records are undone newest first, so the oldest
        /// record's previous weapon is the one left in place.
        /// </summary>
        protected override void OnDestroy()
        {
            if (ExistsParam("移除还原"))
            {
                for (int i = appearanceParams.Count - 1; i >= 0; i--)
                {
                    var appearanceParam = appearanceParams[i];
                    string key = appearanceParam.key;
                    float changeValue = appearanceParam.changeValue;
                    float setValue = appearanceParam.setValue;

                    if(changeValue != 0)
                    {
                        ((BattleHeroEntity)bindEntity).ChangeAppearanceParams("weaponScale", -changeValue);
                    }
                    if (setValue != 0)
                    {
                        ((BattleHeroEntity)bindEntity).SetAppearanceParamsInt("weaponID", (int)appearanceParam.lastSetValue);
                    }
                }
            }
        }
    }
}
