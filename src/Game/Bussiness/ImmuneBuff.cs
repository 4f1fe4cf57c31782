/*
 * Keeps the immune state on the bound entity and checks it each update. Once the state has been
 * cleared elsewhere, the buff creates each buff listed under "结束BUFFID" on the entity and removes
 * itself. Destroy clears the state.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ImmuneBuff : BuffBase
    {
        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.immune);

            return true;
        }
        protected override void OnUpdate(int delta)
        {
            if (!bindEntity.IsState(BattleDefine.EntityState.immune))
            {
                bindEntity.ClearState(BattleDefine.EntityState.immune);
                // A missing "结束BUFFID" list means no follow-up buffs are created.
                List<int> endBuffs = ConfigUtils.GetParamIntArray(configParam, "结束BUFFID");
                if (endBuffs != null)
                {
                    foreach (var itemBuffId in endBuffs)
                    {
                        BuffBase.Create(itemBuffId, bindEntity, null, false);
                    }
                }
                this.SetRemove();
            }
        }
        protected override void OnDestroy()
        {
            bindEntity.ClearState(BattleDefine.EntityState.immune);
        }

    }
}
