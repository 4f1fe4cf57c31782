/*
 * Taunt effect that routes the bound entity toward the source entity until cancel, or until the
 * source disappears. Awake removes the buff from transmitting entities, bosses and remnant
 * entities, halves its duration on elites and rolls resistance against slow_resist. Execute stores
 * the source id in the sneer state and builds a custom route. Cancel clears the state and flags
 * the NPC to change line.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class SneerStateBuff : BuffBase
    {
        BattleDefine.TargetType targetType;
        public override void OnAwake()
        {
            this.isShowEffectOnExecute = true;
            if (this.bindEntity.IsState(BattleDefine.EntityState.transmiting))
            {
                SetRemove();
                return;
            }
            if (FindEntityUtils.IsBoss(bindEntity))
            {
                SetRemove();
                return;
            }
            if (FindEntityUtils.IsElite(this.bindEntity))
            {
                SetLastTime(IntMath.Divide(this.lastTime, 2));
            }
            if (battleProxy.IsRemnantEntity((BattleNpcEntity)bindEntity))
            {
                SetRemove();
                return;
            }
            ComputeControlRatio(BattleDefine.Attr.slow_resist);
        }

        protected override void OnUpdate(int delta)
        {
            // Ends the taunt once the stored source id no longer resolves to an entity; an id of 0
            // is not checked.
            int sneerEntityId = bindEntity.GetStateInt(BattleDefine.EntityState.sneer);
            if (sneerEntityId != 0 && battleEntityProxy.GetEntity(sneerEntityId)==null)
            {
                this.SetRemove();
            }
        }

        protected override bool OnExecute()
        {
            int entityId = ConfigUtils.GetParamInt(param, "entityId", 0);
            bindEntity.SetState(BattleDefine.EntityState.sneer, entityId);
            BattleBaseEntity relEntity = battleEntityProxy.GetEntity(entityId);
            // Without a live source, only the sneer state is set.
            if (relEntity == null)
            {
                return true;
            } 
            // Monsters get the rampart attack skill once, guarded by isAddAtkRampart.
            if (!bindEntity.isAddAtkRampart && bindEntity.IsMonster())
            {
                bindEntity.AddAtkRampartSkill();
            } 
            EntityData entityData = bindEntity.entityData;
            // Route runs from the entity's grid to the source's grid. A null path list pins the
            // entity with disable_move; otherwise movement is freed and AI 1001, treated as
            // MoveAutoAi, switches to the new line.
            int lineId = battlePvpProxy.SetSingleCustomizedRoute(entityData.groupIndex, (BattleNpcEntity)bindEntity, bindEntity.curGrid, relEntity.curGrid, out List<int> ary);

            if (ary == null)
            {
                bindEntity.SetState(BattleDefine.EntityState.disable_move);
            } 
            else
            {
                bindEntity.ClearState(BattleDefine.EntityState.disable_move);
                AIBase ai;
                if ((ai = bindEntity.GetAI(1001)) != null)
                {
                    ((MoveAutoAi)ai).ChangeAILine(lineId, relEntity.curGrid, ary != null);
                }
            }

            return true;
        }
        protected override void OnCancel()
        {
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            bindEntity.ClearState(BattleDefine.EntityState.sneer);
            ((BattleNpcEntity)bindEntity).changeLine = true;
        }
        protected override void OnDestroy()
        {
            OnCancel();
        }

    }
}
