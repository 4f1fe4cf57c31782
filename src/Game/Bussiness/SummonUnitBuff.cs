/*
 * Queues creation of a configured unit through battleFrameActionCtrl rather than building the
 * entity directly, then plays a smoke effect at the bound entity's grid. OnExecute resolves group,
 * line and grid from config relative to the bound entity's group. When a star level is given, it
 * also reads level scaling factors from the summon table. Revive reuses the entity's own route and
 * group with neutral factors. Both paths return true.
 */
namespace Game.Bussiness
{
    using LitJson;

    //召唤单位
    public class SummonUnitBuff : BuffBase
    {
        /// <summary>
        /// Holds attack scaling from the summon table. Because these are fields, an execution with
        /// no step or no table entry reuses the previous execution's values (0 before any).
        /// </summary>
        private int relatedLevAtkFactor;
        private int relatedLevAtkFixValue;

        /// <summary>
        /// Summons one unit from the configured "单位ID". With "方式" set to "原地复活" it instead queues a
        /// revive at the bound entity's own route and grid and skips the regular summon, so
        /// that mode produces one create action.
        /// </summary>
        protected override bool OnExecute()
        {
            //原地复活
            if (GetString("方式") == "原地复活")
            {
                return Revive();
            }

            int curRound = battleProxy.curRound;
            int gateId = battlePvpProxy.curGateId;

            int baseId = GetInt("单位ID", 0);

            string lineValue = GetString("路线");
            string groupValue = GetString("分组");

            int step = GetInt("星级", 0);

            int entityGroupIdex = bindEntity.entityData.groupIndex;
            //组
            int groupIndex = 0;
            // "己方" keeps the bound entity's group. "对方" swaps 1 and 2, with any group other than 1
            // mapping to 1. Other values leave groupIndex at 0.
            if (groupValue == "己方")
            {
                groupIndex = entityGroupIdex;
            }
            else if (groupValue == "对方")
            {
                groupIndex = (entityGroupIdex == 1 ? 2 : 1);
            }

            //路线
            int lineIndex = 0;
            // Line ids mirror by group. For group 1 the four options below give 4, 3, 2, 1 in
            // order; for any other group they give 3, 4, 1, 2. An unmatched value leaves 0.
            if (lineValue == "己方")
            {
                lineIndex = entityGroupIdex == 1 ? 4 : 3;
            }
            else if (lineValue == "对方")
            {
                lineIndex = entityGroupIdex == 1 ? 3 : 4;
            }
            else if (lineValue == "己方桥边")
            {
                lineIndex = entityGroupIdex == 1 ? 2 : 1;
            }
            else if (lineValue == "对方桥边")
            {
                lineIndex = entityGroupIdex == 1 ? 1 : 2;
            }

            // Finds the grid on the chosen line that matches the bound entity's current grid.
            int gridIndex = battleLevelProxy.GetLineGridIndex(lineIndex, bindEntity.curGrid, 0);

            int relateFactor = 0;
            int relateFixValue = 0;
            // Without a star level the factors stay 0. With one, they default to 100 and 0 and are
            // replaced by the PvP or PvE columns when the (baseId, step) entry exists.
            if (step > 0)
            {
                var summonInfo = battleConfigProxy.GetBattleData_data_get_summon(ConfigUtils.Key(baseId, step));
                relateFactor = 100;
                relateFixValue = 0;
                if (summonInfo != null)
                {
                    bool isPvp = battleProxy.IsPvp();
                    relateFactor = isPvp ? summonInfo.pvp_factor : summonInfo.pve_factor;
                    relateFixValue = isPvp ? summonInfo.pvp_fix_value : summonInfo.pve_fix_value;
                    relatedLevAtkFactor = isPvp ? summonInfo.pvp_atk_factor : summonInfo.pve_atk_factor;
                    relatedLevAtkFixValue = isPvp ? summonInfo.pvp_atk_fix_value : summonInfo.pve_atk_fix_value;
                }
            }

            var action = new CreateOppositeUnitFrameAction
            {
                round = curRound,
                gateId = gateId,
                baseId = baseId,
                lineId = lineIndex,
                groupIndex = groupIndex,
                gridIndex = gridIndex,
                hasTransmitEffect = false,
                relatedLevFactor = relateFactor,
                relatedLevFixValue = relateFixValue,
                step = step,
                relatedLevAtkFactor = relatedLevAtkFactor,
                relatedLevAtkFixValue = relatedLevAtkFixValue
            };

            battleFrameActionCtrl.AddCreateOppositeUnit(action);


            MapEffect.Instance.ShowMonsterSmokeEffect(bindEntity.entityData.groupIndex, bindEntity.curGrid);

            return true;
        }

        protected bool Revive()
        {
            int curRound = battleProxy.curRound;
            int gateId = battlePvpProxy.curGateId;

            int baseId = GetInt("单位ID", 0);

            // The revived unit takes the entity's own route, group and grid. Its factors are fixed
            // at 100 and 0, and no step is set.
            int lineIndex = bindEntity.entityData.routeIndex;

            int groupIndex = bindEntity.entityData.groupIndex;
            int gridIndex = battleLevelProxy.GetLineGridIndex(lineIndex, bindEntity.curGrid, 0);

            var action = new CreateOppositeUnitFrameAction
            {
                round = curRound,
                gateId = gateId,
                baseId = baseId,
                lineId = lineIndex,
                groupIndex = groupIndex,
                gridIndex = gridIndex,
                hasTransmitEffect = false,
                relatedLevFactor = 100,
                relatedLevFixValue = 0,
                relatedLevAtkFactor = 100,
                relatedLevAtkFixValue = 0,
            };

            battleFrameActionCtrl.AddCreateOppositeUnit(action);


            MapEffect.Instance.ShowMonsterSmokeEffect(bindEntity.entityData.groupIndex, bindEntity.curGrid);

            return true;
        }

    }
}
