/*
 * Behaviour-tree action node that applies the buffId buff to the caster with a randomly chosen
 * targetGrid parameter. Candidates are the listen grids of the skill's attack range at the
 * caster's current grid, filtered by column, grid id and hero platforms. The two effect helpers
 * build a timed SimpleEffect from node parameters and hand it to EffectManager.
 */
using static Game.Bussiness.BattleDefine;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    // 随机闪现单位(非传送)
    public class ActionUnitFlash : BNodeAction
    {
        public override void OnAwake()
        {
            base.OnAwake();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            FlashAction();
            return BNodeState.success;
        }

        private void FlashAction()
        {
            BTreeInput input = GetInput();
            BattleBaseEntity ent = battleEntityProxy.GetEntity(input.relEntityId); // 召唤者
            if (ent == null)
            {
                return;
            }

            var groupIndex = ent.entityData.groupIndex;


            int monsterGrid = ent.curGrid;
            GeometryEntitySkill skill = input.skill;
            Game.BussinessData.RangeInfo rangeInfo = skill.GetAtkRange();
            int skillId = skill.skillId;
            int skillLv = skill.skillLev;
            BattleAtkDataElement data = battleAtkRangeCtrl.GetEntityAtkData(groupIndex, monsterGrid, skillId, skillLv, rangeInfo, 0, null);

            System.Func<int, bool> isExistHeroPlatform = (int grid) =>
            {
                BattleStrategyEntity heroPlatform = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex); // 中军兵营阻挡
                // True only when the grid has a platform entity whose subType is hero_platform.
                return heroPlatform != null && heroPlatform.entityData.subType == EntitySubType.hero_platform;
            };

            List<int> targets = new List<int>();

            foreach (var grid in data.listenGrids)
            {
                int c = battleLevelProxy.GetGridCol(grid);
                // Keeps grids in columns 3 to 7 whose id is at most 114 and that hold no hero
                // platform.
                if (c > 2 && c < 8 && grid <= 114)
                {
                    if (!isExistHeroPlatform(grid))
                    {
                        targets.Add(grid);
                    }
                }
            }


            // Nothing is applied when no grid qualifies.
            if (targets.Count > 0)
            {
                // Random is called with 1 and the count, and the index is shifted down by one, so
                // a draw of 1 picks targets[0].
                int tmpIndex = BattleHelper.Random(1, targets.Count);
                int tmpGrid = targets[tmpIndex - 1];

                BuffBase.Create(GetInt("buffId"), ent, new Dictionary<string, object>
                {
                    { "targetGrid", tmpGrid },
                }, false);
            }


        }

        /// <summary>
        /// Effect length is given in milliseconds and converted to seconds for SetTime; for
        /// example, 1500 becomes 1.5. isTop selects customLayer5 over customLayer3. The effect is
        /// parented under the group's effect node and hosted by EffectManager.
        /// </summary>
        private void PlayEffect(int groupIndex, int x, int y, int z)
        {
            int effectId = GetInt("effectId");
            int effLen = GetInt("effectLength");
            bool isTop = GetBool("isTop");
            int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            bool isBottom = GetBool("isBottom");
            string effPath = UtilsPath.GetSkillEffect(effectId);
            SimpleEffect eff = new SimpleEffect(groupIndex);
            eff.SetIsTop(isTop);
            eff.SetEffectPath(effPath, effectId);
            eff.SetPos(x, y, z);
            eff.SetTime(effLen * 0.001f);
            eff.SetLayer(layer, false);
            Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
            eff.BindParent(parent);
            eff.Play();
            EffectManager.Instance.AddHostingEffect(eff);
        }

        /// <summary>
        /// Built the same way as PlayEffect, but driven by the targetEffectId, targetEffectLength
        /// and isTargetTop parameters.
        /// </summary>
        private void PlayTargetEffect(int groupIndex, int x, int y, int z)
        {
            int effectId = GetInt("targetEffectId");
            int effLen = GetInt("targetEffectLength");
            bool isTop = GetBool("isTargetTop");
            int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            string effPath = UtilsPath.GetSkillEffect(effectId);
            SimpleEffect eff = new SimpleEffect(groupIndex);
            eff.SetIsTop(isTop);
            eff.SetEffectPath(effPath, effectId);
            eff.SetPos(x, y, z);
            eff.SetTime(effLen * 0.001f);
            eff.SetLayer(layer, false);
            Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
            eff.BindParent(parent);
            eff.Play();
            EffectManager.Instance.AddHostingEffect(eff);
        }


    }
}
