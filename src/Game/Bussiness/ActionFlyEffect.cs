/*
 * Spawns one BattleFlyEffectEntity per cached target and keeps the node running until every
 * spawned entity reports isRemove. OnStart resolves the input and relEntity and calls PlayEffect
 * once; OnUpdate then polls the list of created entities.
 */
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    public class ActionFlyEffect : BNodeAction
    {
        List<BattleFlyEffectEntity> effectEntitys=new List<BattleFlyEffectEntity>();
        protected override void OnStart()
        {
            input = GetInput();
            relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            PlayEffect();
        }
        public override void OnAwake() { }

        /// <summary>
        /// With no targets the list stays empty and the node succeeds on its first update.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            bool isCondition=true;
            foreach (var battleFlyEffectEntity in effectEntitys)
            {
                if (battleFlyEffectEntity.isRemove == false)//无视远程实际飞出去的消失问题
                {
                    isCondition=false;
                    break;
                }
            }
            if (!isCondition)
                return BNodeState.running;
            return BNodeState.success;
        }

        private void PlayEffect()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity battleBaseEntity=battleEntityProxy.GetEntity(input.relEntityId) ;
            int groupIndex = battleBaseEntity.entityData.groupIndex;
            List<int> targets = GetCacheData<List<int>>("targets");
            if (targets == null)
                return;
            // A positive target number caps how many target slots are used; 0 or less means no
            // cap.
            int bulletNum = input.skill.GetTargetNum();

            for (int i = 0; i < targets.Count; ++i)
            {
                int targetId = targets[i];
                // The cap counts list positions, not spawned entities: with targets [a, missing,
                // c] and a cap of 2, only a spawns.
                if (bulletNum > 0 && i >= bulletNum)
                {
                    break;
                }
                BattleBaseEntity entity = battleEntityProxy.GetEntity(targetId);
                if (entity != null)
                { 
                    FlyEffectEntityData entityData = new FlyEffectEntityData();
                    entityData.centerGrid = input.centerGrid;
                    entityData.entityType = BattleDefine.EntityType.btree;
                    entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                    entityData.group = battleBaseEntity.entityData.group;
                    entityData.groupIndex = groupIndex;
                    entityData.relId = input.relEntityId;
                    entityData.skill = skill;
                    entityData.skillId = skill.skillId;
                    entityData.skillLev = skill.skillLev;
                    entityData.transInfo = input.transInfo;
                    entityData.attr = EntityData.CreateAtkEntityAttr();
                    VInt3 pos = entity.GetPos();
                    entityData.targetPos = pos;
                    entityData.targetId = targetId;
                    
                    // Registered as an attack entity, so the battle entity proxy drives its
                    // flight; this node only watches isRemove.
                    BattleFlyEffectEntity beatkro = new BattleFlyEffectEntity(entityData);
                    beatkro.nodeParam = param;
                    beatkro.InitAttr("base_move_speed", GetInt("moveSpeed"));
                    beatkro.InitAttr("add_move_speed", 0);
                    beatkro.Create();
                    battleEntityProxy.AddAtkEntity(entityData.id, beatkro);
                    
                    effectEntitys.Add(beatkro);
                }
            }
        }
    }
}
