/*
 * PVP strategy event that keeps two lists of geometry skills so they are deleted along with it.
 * OnCheckExecute refuses, so it never executes periodically.
 */
using System.Collections.Generic;
using Game.BussinessData;
using static Game.BussinessData.DT;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// pvp使用的策略
    /// </summary>
    public class StrategyPvpEvent : StrategyBase
    {
        List<GeometryEntitySkill> releaseSkills = new List<GeometryEntitySkill>();
        List<GeometryEntitySkill> releaseHeroSkills = new List<GeometryEntitySkill>();
        /// <summary>
        /// Deletes every skill in both lists and nulls the lists before base cleanup deletes the
        /// scene effects.
        /// </summary>
        protected override void __delete()
        {
            foreach (var item in releaseSkills)
            {
                item.DeleteMe();
            }
            releaseSkills = null;
            foreach (var item in releaseHeroSkills)
            {
                item.DeleteMe();
            }
            releaseHeroSkills = null;
            base.__delete();
        }
        public override void OnAwake()
        {
        }

        protected override bool OnCheckExecute()
        {
            return false;
        }

        public void ReleaseSkill(int skillId, List<int> targetEntityIds, int targetGrid, BattlePvpStrategySkillParam skillParams)
        {
        }

        public override void OnInitComponent()
        {
        }

        protected void RelSkill(int skillId, List<int> entitys, int targetGrid, BattlePvpStrategySkillParam skillParams)
        {
        }

        public void ReleaseSkillOfHero(int skillId, BattleHeroEntity heroEntity, List<int> targetEntityIds, BattlePvpStrategySkillParam skillParams)
        {
        }
    }
}
