/*
 * Carries a hero change for one battle event: a base id, a group index, an entity id, a grid, the
 * kind of change as a BattleDefine.HeroChange, and an old and a new step. Clear resets every
 * field, the enum through its nullable setter.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class BattleEventHeroChangeCallParam : BattleEventCallParam
    {
        private int _baseId;

        private int _groupIndex;

        private int _entityId;

        private int _grid;

        private BattleDefine.HeroChange _heroChange;

        private int _oldStep;
        private int _newStep;

        public override int baseId { get => _baseId; set => _baseId = value; }

        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }

        public override int entityId { get => _entityId; set => _entityId = value; }

        public override int grid { get => _grid; set => _grid = value; }

        /// <summary>
        /// Assigning null stores default(BattleDefine.HeroChange), the enum value whose underlying
        /// number is zero, through GetValueOrDefault. The getter therefore never returns null.
        /// </summary>
        public override BattleDefine.HeroChange? heroChange { get => _heroChange; set => _heroChange = value.GetValueOrDefault(); }

        public override int oldStep { get => _oldStep; set => _oldStep = value; }

        public override int newStep { get => _newStep; set => _newStep = value; }

        public override void Clear()
        {
            baseId = 0;

            groupIndex = 0;

            entityId = 0;

            grid = 0;

            // Because of that setter, this leaves heroChange at the enum's zero value rather than
            // null.
            heroChange = null;

            oldStep = 0;
            newStep = 0;
        }

    }
}
