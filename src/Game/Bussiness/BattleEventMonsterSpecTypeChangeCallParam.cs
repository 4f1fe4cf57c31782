/*
 * Carries a BuffDefine.SpecType for one battle event. Assigning null, as Clear does, stores the
 * enum's zero value through GetValueOrDefault, so the getter never returns null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class BattleEventMonsterSpecTypeChangeCallParam : BattleEventCallParam
    {
        private BuffDefine.SpecType _specType;

        public override BuffDefine.SpecType? specType { get => _specType; set => _specType = value.GetValueOrDefault(); }
        public override void Clear()
        {
            specType = null;
        }

    }
}
