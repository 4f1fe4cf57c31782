/*
 * A battle NPC that stands in place on a main UI. It picks a named or dummy top view from the
 * entity data's showName flag, scales itself from a configured per-monster table, and sets its
 * grid once from its last position. Movement and grid updates are overridden to do nothing, so
 * that grid stays fixed.
 */
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleMainuiStandNpcEntity : BattleNpcEntity
    {
        public int standGrid;
        /// <summary>
        /// Maps a monster base id to its scale rate. It is refilled each time the top is created,
        /// and a later entry for the same id overwrites an earlier one.
        /// </summary>
        private Dictionary<int, int> dicScaleRate = new Dictionary<int, int>();
        public BattleMainuiStandNpcEntity(EntityData entityData) : base(entityData)
        {
        }

        protected override void CreateMonsterEntityTop()
        {
            if (currentEntityData.showName)
            {
                CreateEntityTop<MonsterEntityMainuiStandTopView>();
            }
            else
            {
                CreateEntityTop<MonsterEntityDummyTopView>();
            }

            foreach (var per in DT.MainuiData.data_const[8].GetArrayArrayArrayInt()[0])
            {
                var monsterId = per[0];
                var rate = per[1];
                dicScaleRate[monsterId] = rate;
            }
            var id = entityData.baseId;
            if (dicScaleRate.TryGetValue(id, out var scaleVal))
            {
                // Ids that are missing from the table keep their current scale.
                SetScale(scaleVal, 10000);
            }
        }

        public override void DelEntityTop()
        {
            if (entityTop == null)
            {
                return;
            }

            entityTop.Destroy();
            // Clearing the reference makes a repeated call return early instead of destroying the
            // view twice.
            entityTop = null;
        }

        public override void SetActive(bool flag)
        {
            if (gameObject)
            {
                gameObject.SetSmartActive(flag);
            }

            if (entityTop != null)
            {
                entityTop.SetBloodState(flag);
            }
        }

        public void SetEntityTopActive(bool flag)
        {
            if (entityTop != null)
            {
                entityTop.SetBloodState(flag);
            }
        }

        public override void InitGrid()
        {
            // The fixed stand grid and the current grid both come from the x and z of lastPos.
            curGrid = standGrid = BattleBaseEntity.battleLevelProxy.PosToGrid(lastPos.x, lastPos.z);
        }

        public override void UpdateMoveLogic(int delta)
        {
        }

        public override void UpdateGrid()
        {
        }

        public override void EnterNewGrid(int newGrid, int step)
        {
        }
    }
}
