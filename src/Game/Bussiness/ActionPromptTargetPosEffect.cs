/*
 * Behaviour-tree action that spawns a BattlePromptTargetPosEffectEntity at the skill's begin
 * position or at the input transform, then runs for effectLength ms. PlayEffect fills the entity
 * data, creates the entity and queues it on the entity proxy for the next frame, while OnReset
 * forwards to that entity. In attack-follow mode the node also stays running while the follow
 * entity is valid.
 */
namespace Game.Bussiness
{
    // 创建目标提示点特效
    public class ActionPromptTargetPosEffect : BNodeAction
    {
        // 计时
        private int timeCount = 0;

        // 特效
        private BattlePromptTargetPosEffectEntity effectEntity;

        // 是否跟随攻击单位
        private bool isFollowAtkEntity;

        // 跟随单位
        private BattleBaseAtkEntity followEntity;

        // 持续时间
        private int effectLength;

        // 是否受打断
        private bool effectBreak;

        protected override void __delete()
        {
            // References are dropped on delete; the spawned entity itself is not deleted here.
            effectEntity = null;
            followEntity = null;
            base.__delete();
        }

        public override void OnAwake()
        {
            base.OnAwake();
        }

        // 重置数据
        public override void OnReset()
        {
            if (effectEntity != null)
            {
                // Resets the spawned entity but keeps the reference.
                effectEntity.OnReset();
            }
        }

        protected override void OnStart()
        {
            effectLength = GetInt("effectLength");
            effectBreak = GetBool("effectBreak");
            BTreeInput input = GetInput();
            timeCount = 0;
            // The type string in the skill's extra_param selects attack-follow mode; only then is
            // followEntity fetched.
            isFollowAtkEntity = ConfigUtils.GetParamString(input.skill.GetBaseConfig().extra_param, "类型") == "攻击跟随";
            if (isFollowAtkEntity)
            {
                followEntity = input.skill.GetFollowEntity();
            }
            PlayEffect();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            timeCount += delta;
            
            bool shouldContinue = false;
            if (isFollowAtkEntity)
            {
                // In attack-follow mode the node keeps running while the follow entity is alive
                // (not yet deleted), even after the duration.
                shouldContinue = followEntity != null && followEntity.isValid;
            }
            // Apart from follow mode, time below effectLength without effectBreak keeps the node
            // running.
            if (timeCount < effectLength && !effectBreak)
            {
                shouldContinue = true;
            }
            if (!shouldContinue)
            {
                return BNodeState.success;
            }
            else
            {
                return BNodeState.running;
            }
        }

        // 播放特效
        void PlayEffect()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            BattleBaseEntity attackEntity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = attackEntity.entityData.groupIndex;

            SkillRelTransInfo transInfo = null;

            int centerGrid = input.centerGrid;

            // A skill begin position overrides input.transInfo and the centre grid is recomputed
            // from it; direction is copied only when the skill has one.
            VInt3 beginPos = skill.GetBeginPos();
            if (beginPos != null)
            {
                transInfo = new SkillRelTransInfo();
                VInt3 pos = beginPos;
                transInfo.posX = pos.x;
                transInfo.posY = pos.y;
                transInfo.posZ = pos.z;
                VInt3 beginDir = skill.GetBeginDir();
                if (beginDir != null)
                {
                    VInt3 dir = beginDir;
                    transInfo.dirX = dir.x;
                    transInfo.dirZ = dir.z;
                }
                centerGrid = battleLevelProxy.PosToGrid(pos.x, pos.z);
            }
            else
            {
                transInfo = input.transInfo;
            }

            PromptTargetPosEffectEntityData entityData = new PromptTargetPosEffectEntityData();
            entityData.centerGrid = centerGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            // The id comes from the entity proxy for the attacker's group, and the entity is added
            // on the next frame rather than at once.
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = attackEntity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.skill = skill;
            entityData.skillId = skill.skillId;
            entityData.skillLev = skill.skillLev;
            entityData.transInfo = transInfo;
            entityData.attr = EntityData.CreateAtkEntityAttr();

            BattlePromptTargetPosEffectEntity entity = new BattlePromptTargetPosEffectEntity(entityData);
            // The node parameters are handed to the entity before Create.
            entity.nodeParam = param;
            entity.Create();

            battleEntityProxy.AddAtkEntityNextFrame(entityData.id, entity);

            effectEntity = entity;
        }
    }
}
