/*
 * On each exit from the configured grids by a head monster, takes the per-base-id hp totals
 * accumulated in GenUnitQueue, sorts them ascending by hp, sends them as "NoticeMonsterHP", and
 * clears the accumulated data so the next notice starts empty.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class MonsterNoticeElement
    {
        public int baseId;
        public long hp;
    }

    public class MonsterNoticeEvent : EventBase
    {
        public override void OnAwake()
        {
            var param = new BattleEventParam
            {
                listenGrids = GetGrids(),
                callParam = OnExitEvent
            };
            AddEvent(BattleDefine.Event.unit_exit_grid, param);
        }
        protected long OnExitEvent(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventUnitExitGridCallParam)_param;
            var id = param.id;
            var behead = battleEntityProxy.GetEntity(id);
            // The entity's data is read as MonsterEntityData, so this listener expects only
            // monsters to leave these grids.
            if (behead != null && (behead.entityData as MonsterEntityData).isHead)
            {
                var monsters = GenUnitQueue.Instance.GetMonsterNoticeData();
                var data = new List<MonsterNoticeElement>();
                foreach (var pair in monsters)
                {
                    var baseId = pair.Key;
                    var hp = pair.Value;
                    data.Add(new MonsterNoticeElement 
                    {
                        baseId = baseId,
                        hp = hp
                   });
                }

                data.Sort((MonsterNoticeElement x1, MonsterNoticeElement x2) => { 
                    return x1.hp.CompareTo(x2.hp);
                });
                battleFacade.NotifyEvent("NoticeMonsterHP", data);
                GenUnitQueue.Instance.ClearMonsterNoticeData();
            }
            return 1;
        }
    }
}
