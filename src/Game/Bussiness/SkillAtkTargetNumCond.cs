/*
 * Counts the distinct targets hit during one cast of the "技能ID" skill; both listeners use the
 * bound entity's id. A rel_skill event starts a round: it clears the hit set and turns checking
 * on. Each skill_atk event adds its target, and once "数量" distinct targets are reached the passive
 * completes and checking stops until the next cast.
 */
using System;
using System.Collections.Generic;
using BattleEventCallParam = Game.Bussiness.BattleEventCallParam;

namespace Game.Bussiness
{
    public class SkillAtkTargetNumCond : PassiveCondBase
    {
        private int atkNum;
        /// <summary>
        /// False until the first rel_skill, so hits before any cast are ignored.
        /// </summary>
        private bool isCheck;
        private BattleEventParam relSkillEventParam;
        private BattleEventParam skillAtkEventParam;
        /// <summary>
        /// Makes a target that is hit several times in one round count once.
        /// </summary>
        private HashSet<int> atkEntitys = new HashSet<int>();

        public override void OnAwake()
        {
            relSkillEventParam = new BattleEventParam();
            relSkillEventParam.entityId = bindPassive.bindEntity.entityData.id;
            relSkillEventParam.skillId = GetInt("技能ID", -2);
            relSkillEventParam.callParam = OnRelSkill;
            battleEventCtrl.AddListener(BattleDefine.Event.rel_skill, relSkillEventParam);
            skillAtkEventParam = new BattleEventParam();
            skillAtkEventParam.entityId = bindPassive.bindEntity.entityData.id;
            skillAtkEventParam.skillId = GetInt("技能ID", -2);
            skillAtkEventParam.callParam = OnSkillAtk;
            battleEventCtrl.AddListener(BattleDefine.Event.skill_atk, skillAtkEventParam);
        }

        private long OnRelSkill(BattleEventCallParam param, int eventType)
        {
            atkNum = 0;
            atkEntitys.Clear();
            isCheck = true;
            return 1;
        }

        private long OnSkillAtk(BattleEventCallParam param, int eventType)
        {
            // A null targetId counts as id 0, so all null-target hits together count as one
            // target.
            var entityId = param.targetId ?? 0;
            if (!isCheck)
            {
                return 0;
            }
            if (atkEntitys.Contains(entityId))
            {
                return 0;
            }
            atkEntitys.Add(entityId);
            ++atkNum;
            // "数量" is re-read on every hit; if it's missing it reads 0 and the first new target
            // completes. Example with 数量 2: hits on A, A, B complete on B.
            if (atkNum >= GetInt("数量"))
            {
                isCheck = false;
                CondComplete(param);
            }
            return 0;
        }

        public override void OnUpdate(int delta)
        {
        }

        public override void OnDestroy()
        {
            if (relSkillEventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.rel_skill, relSkillEventParam);
                relSkillEventParam = null;
            }
            if (skillAtkEventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.skill_atk, skillAtkEventParam);
                skillAtkEventParam = null;
            }
        }

        public override void OnReset()
        {
        }
    }
}
