/*
 * Carries a list of GenUnitElement for one battle event. The setter keeps the caller's own list,
 * not a copy, and Clear drops that reference without emptying the list.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class BattleEventMergingGenUnitCallParam : BattleEventCallParam
    {
        private List<GenUnitElement> _entitys;

        public override List<GenUnitElement> entitys { get => _entitys; set => _entitys = value; }

        public override void Clear()
        {
            entitys = null;
        }
    }
}
