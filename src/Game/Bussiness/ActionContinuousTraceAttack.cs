/*
 * Behaviour-tree action that launches one continuous tracing attack entity per locked target and
 * keeps running until SetAttackCompleted is called. Spawned entities can reach that method through
 * their skillTreeAction reference. OnStart resets the per-run state, reads the cached "targets"
 * list and either builds or reactivates an optional line renderer effect. The first OnUpdate calls
 * Attack and every update ticks the effect; once completion is set, OnUpdate breaks the skill
 * release and succeeds. OnReset flags every spawned entity for removal and deletes the effect.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class ActionContinuousTraceAttack : BNodeAction
    {
        /// <summary>
        /// Entities spawned by the last Attack call, kept so OnReset can flag them for removal.
        /// </summary>
        private List<BattleBaseAtkEntity> atkEntitys = new List<BattleBaseAtkEntity>();
        /// <summary>
        /// Set once Attack has run, so the spawn happens only on the first update of a run.
        /// </summary>
        private bool isAttack;
        /// <summary>
        /// Set by SetAttackCompleted; while it stays false OnUpdate keeps returning running.
        /// </summary>
        private bool isAttackCompleted;
        private List<int> targets;

        private ActionLineRendererEffect actionLineRendererEffect;

        protected override void __delete()
        {
            if(actionLineRendererEffect != null)
            {
                actionLineRendererEffect.DeleteMe();
                actionLineRendererEffect = null;
            }            
        }

        protected override void OnStart()
        {
            atkEntitys.Clear();
            isAttack = false;
            isAttackCompleted = false;
            // A missing cache entry becomes an empty list, which makes Attack find no lock and
            // break the release.
            this.targets = this.GetCacheData<List<int>>("targets") ?? new List<int>();

            // The effect object is kept across runs: it is built once when line_renderer_effect_id
            // is non-zero, and on later starts it is only reactivated.
            if (actionLineRendererEffect == null) 
            {
                int effectId = GetInt("line_renderer_effect_id");
                if (effectId != 0)
                {
                    actionLineRendererEffect = new ActionLineRendererEffect();
                    actionLineRendererEffect.id = this.id;
                    actionLineRendererEffect.tree = this.tree;
                    actionLineRendererEffect.childList.Clear();
                    actionLineRendererEffect.param.Clear();
                    ConfigUtils.SetParamInt(actionLineRendererEffect.param, "effectId", effectId);
                    ConfigUtils.SetParamBool(actionLineRendererEffect.param, "isFollowTarget", true);
                    ConfigUtils.SetParamInt(actionLineRendererEffect.param, "effectLength", 9999999);
                    this.actionLineRendererEffect.OnAwake();
                }
            }else
            {
                actionLineRendererEffect.SetActive(true);
            }
        }

        /// <summary>
        /// 中断恢复
        /// </summary>
        public override void OnReset()
        {
            // Spawned entities are only flagged with isRemove here; their actual removal is left
            // to whatever processes that flag.
            foreach (BattleBaseAtkEntity atkEntity in atkEntitys)
            {
                atkEntity.isRemove = true;
            }

            if (actionLineRendererEffect != null)
            {
                actionLineRendererEffect.DeleteMe();
                actionLineRendererEffect = null;
            }
        }

        protected override BNodeState OnUpdate(int delta)
        {
            if (!isAttack)
            {
                this.Attack();
            }

            if (actionLineRendererEffect != null)
            {
                actionLineRendererEffect.Update(delta);
            }
            
            if (isAttackCompleted)
            {
                // The release is broken here on completion, and also in Attack when no target is
                // locked.
                this.GetInput().skill.RelBreak();
                return BNodeState.success;
            }
            return BNodeState.running;
        }

        protected void Attack()
        {
            atkEntitys.Clear();
            BTreeInput input = GetInput();
            this.relEntity = battleEntityProxy.GetEntity(input.relEntityId);

            // The caster switches to attack_loop before any entity is spawned, even when no target
            // turns out to be valid.
            this.relEntity.PlayAnim("attack_loop");
            
            //是否有锁
            bool haveLock = false;
            //获取锁定目标数量
            int targetNum = input.skill.GetTargetNum();
            for (int i = 0; i < targets.Count; i++)
            {
                int targetId = targets[i];
                // A positive target count caps how many list entries are checked; zero or less
                // means no cap. Example: targetNum 2 with five targets stops at index 2, so at
                // most two entities are spawned.
                if(targetNum > 0 && i >=targetNum)
                {
                    break;
                }
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetId);
                if (targetEntity != null)
                {
                    ContinuousTraceEntityData atkEntityData = new ContinuousTraceEntityData();
                    atkEntityData.centerGrid = input.centerGrid;
                    atkEntityData.entityType = BattleDefine.EntityType.btree;
                    atkEntityData.id = battleEntityProxy.GetEntityUniqueId(relEntity.entityData.groupIndex);
                    atkEntityData.group = relEntity.entityData.group;
                    atkEntityData.groupIndex = relEntity.entityData.groupIndex;
                    atkEntityData.relId = input.relEntityId;
                    atkEntityData.skill = input.skill;
                    atkEntityData.skillId = input.skill.skillId;
                    atkEntityData.skillLev = input.skill.skillLev;
                    atkEntityData.transInfo = input.transInfo;
                    atkEntityData.attr = EntityData.CreateAtkEntityAttr();
                    VInt3 targetOriPos = targetEntity.GetPos();
                    // 通过VInt3池这里要需要拷贝一份,不可以直接用引用
                    VInt3 targetPos = VInt3.Pop(targetOriPos.x, targetOriPos.y, targetOriPos.z);
                    atkEntityData.targetPos = targetPos;
                    atkEntityData.targetId = targetId;
                    BattleContinuousTraceAtkEntity battleAtkEntity = new BattleContinuousTraceAtkEntity(atkEntityData);
                    battleAtkEntity.nodeParam = this.param;
                    // This back reference lets the spawned entity call SetAttackCompleted on this
                    // node.
                    battleAtkEntity.skillTreeAction = this;
                    battleAtkEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
                    battleAtkEntity.InitAttr("add_move_speed", 0);
                    battleAtkEntity.Create();
                    battleEntityProxy.AddAtkEntity(atkEntityData.id, battleAtkEntity);
                    atkEntitys.Add(battleAtkEntity);
                    haveLock = true;
                }
            }
            // If no target was found, the skill release is broken here without spawning anything.
            if(!haveLock)
            {
                this.GetInput().skill.RelBreak();
            }
            isAttack = true;
        }

        public void SetAttackCompleted()
        {
            isAttackCompleted = true;
        }
    }
}
