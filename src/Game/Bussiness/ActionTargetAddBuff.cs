/*
 * Behaviour-tree action node that applies every buff id in the buffs parameter to each cached
 * target. The caster's id and the input's centerGrid are passed as buff parameters. A missing
 * target list is treated as empty, and the node reports success either way.
 */
using System.Collections.Generic;
using UnityEngine;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class ActionTargetAddBuff : BNodeAction
    {
        public override void OnAwake()
        {
            base.OnAwake();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            List<int> targets = GetCacheData<List<int>>("targets");
            if (targets == null)
            {
                targets = new List<int>();
            }
            BTreeInput input = GetInput();
            int selfId = input.relEntityId;


            List<int> ids = GetIntArray("buffs");
            foreach (var tarId in targets)
            {
                BattleBaseEntity tarEnt = battleEntityProxy.GetEntity(tarId); // 目标
                // Targets that can no longer be found are skipped without error.
                if (tarEnt != null)
                {
                    foreach (var id in ids)
                        BuffBase.Create(id, tarEnt, new Dictionary<string, object>
                        {
                            { "entityId", selfId },
                            { "centerGrid", input.centerGrid }
                        }, true);
                }
            }


            return BNodeState.success;
        }
    }
}
