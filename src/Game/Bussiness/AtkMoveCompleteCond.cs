/*
 * Completes the condition whenever the bound entity's atk_move_complete event is delivered. The
 * listener is filtered by a skill ID, an optional set of skill IDs, a target-ID flag and a jump
 * flag, all read from config. OnAwake registers the listener, and OnDestroy removes it once.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    //当技能攻击静止结束
    public class AtkMoveCompleteCond : PassiveCondBase
    {
        BattleEventParam eventParam1;

        public override void OnAwake()
        {
            // Both flags are true only when the config string equals "是"; any other value gives
            // false.
            eventParam1 = new BattleEventParam
            {
                callParam = OnEvent,
                skillId = GetInt("技能ID", 0),
                isTargetId = TryGetString("目标ID") == "是",
                entityId = bindPassive.bindEntity.entityData.id,
                isJump = GetString("跳跃") == "是" ? true : false
            };
            //检查技能ID列表
            List<int> skillIdList = GetIntArray("技能IDS");
            if (skillIdList != null)
            {
                // The list becomes a dictionary keyed by skill ID, so duplicate IDs in the config
                // collapse to one entry. When the list is absent, dicSkillID is left unset.
                var dicSkillID = new Dictionary<int, bool>();
                foreach (var id in skillIdList)
                {
                    dicSkillID[id] = true;
                }
                eventParam1.dicSkillID = dicSkillID;
            }

            battleEventCtrl.AddListener(BattleDefine.Event.atk_move_complete, eventParam1);
        }

        /// <summary>
        /// Every delivered event completes the condition and returns 1; no counting happens here.
        /// </summary>
        public long OnEvent(BattleEventCallParam param, int eventType)
        {
            CondComplete(param);
            return 1;
        }

        public override void OnDestroy()
        {
            if (eventParam1 != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.atk_move_complete, eventParam1);
                eventParam1 = null;
            }
        }
    }
}
