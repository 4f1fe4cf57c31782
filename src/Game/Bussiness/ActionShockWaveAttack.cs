/*
 * Spawns a single shock wave attack entity that travels from a begin position toward a target
 * grid. If the skill's extra_param has a "目标格子" entry, the start grid is a fixed value and the
 * target grid comes from that list; both depend on whether the battle is cooperative. For skills
 * 60061 and 60062, the target grid can also shift by an amount that grows with the group's
 * summons. Otherwise the wave starts at the caster's position and heads for the grid of the
 * group's role strategy entity. Those two skills use the timed entity type; all others use the
 * plain one.
 */
using System;
using System.Collections.Generic;
namespace Game.Bussiness
{
    public class ActionShockWaveAttack : BNodeAction
    {
        public override void OnAwake()
        {

        }

        protected override void OnStart()
        {
        }

        protected override void __delete()
        {
            OnReset();
            base.__delete();
        }

        public override void OnReset()
        {
        }

        protected override BNodeState OnUpdate(int delta)
        {
            Attack();
            return BNodeState.success;
        }

        /// <summary>
        /// Returns the per-summon extension times the number of summon heroes in the group, capped
        /// at the max. For example, add 1, 3 summons and max 2 give 2. The pooled hero list is
        /// released before the value is returned.
        /// </summary>
        private int CalcAddShockWaveRange(int groupIndex, int addShockWaveRange, int maxAddShockWaveRange)
        {
            var allHeros = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, allHeros);
            int summonNum = 0;
            foreach (var item in allHeros)
            {
                if (item.IsSummon())
                {
                    ++summonNum;
                }
            }
            FindHeroEntityPool.Release(allHeros);
            return System.Math.Min(addShockWaveRange * summonNum, maxAddShockWaveRange);
        }

        private void Attack()
        {
            BTreeInput input = GetInput();
            var skill = input.skill;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(input.relEntityId);
            int groupIndex = entity.entityData.groupIndex;
            // startGrid stays 0 on the strategy path.
            int startGrid = 0;
            int targetGrid = 0;
            // The begin position starts as a copy of the caster's position; the grid path replaces
            // its x and z with the start grid's.
            VInt3 beginPos = CloneUtils.Copytab(entity.GetPos());
            bool isShockWave = skill.skillId == 60061 || skill.skillId == 60062;
            if (skill.GetBaseConfig().extra_param.ContainsKey("目标格子"))
            {
                int addShockWaveRange = 0; //震荡波延长格子数
                if (isShockWave)
                {
                    // The extension needs a positive addShockWaveRange param. maxAddShockWaveRange
                    // defaults to 0, which caps the result at 0.
                    int add = skill.GetSkillParamsInt("addShockWaveRange", 0);
                    if (add > 0)
                    {
                        int max = skill.GetSkillParamsInt("maxAddShockWaveRange", 0);
                        addShockWaveRange = CalcAddShockWaveRange(groupIndex, add, max);
                    }
                }
                List<int> grids = ConfigUtils.GetParamIntArray(skill.GetBaseConfig().extra_param, "目标格子");
                // Cooperative battles use the second list entry and subtract 12 per extension
                // step; other battles use the first entry and subtract 8. For example, target 200
                // with extension 2 in a non-cooperative battle becomes 184.
                if (battleProxy.IsCooperate())
                {
                    targetGrid = grids[1];
                    startGrid = 235;
                    if (addShockWaveRange > 0)
                    {
                        targetGrid -= 12 * addShockWaveRange;
                    }
                }
                else
                {
                    targetGrid = grids[0];
                    startGrid = 109;
                    if (addShockWaveRange > 0)
                    {
                        targetGrid -= 8 * addShockWaveRange;
                    }
                }
                // Only x and z come from the start grid; y stays the caster's.
                TinyPos position = battleLevelProxy.GetGridPos(startGrid);
                int ox = position.x;
                int op = position.z;
                beginPos.x = ox;
                beginPos.z = op;
            }
            //策略停留位置
            else
            {
                targetGrid = battleChessProxy.GetRoleStrategyEntity(groupIndex).curGrid;
            }
            ShockWaveAtkEntityData entityData = new ShockWaveAtkEntityData();
            entityData.attr = EntityData.CreateAtkEntityAttr();
            entityData.startGrid = startGrid;
            entityData.targetGrid = targetGrid;
            entityData.entityType = BattleDefine.EntityType.btree;
            entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
            entityData.group = entity.entityData.group;
            entityData.groupIndex = groupIndex;
            entityData.relId = input.relEntityId;
            entityData.hitBoneType = GetInt("hit_boneType");
            entityData.isHitBreakBone = GetBool("hit_isBreakBone");
            entityData.skill = skill;
            entityData.skillId = skill.skillId;
            // shockSkillId is 60061 for every skill, including 60062 and the non-shock-wave
            // skills.
            entityData.shockSkillId = 60061;
            entityData.skillLev = skill.skillLev;
            entityData.transInfo = input.transInfo;
            entityData.attackInterval = GetInt("attackInterval");
            entityData.attackDelayTime = GetInt("attackDelayTime");
            entityData.isMonster = entity.IsMonster();
            entityData.beginPos = beginPos;

            int replyProb = skill.GetSkillParamsInt("isReturn", 0);
            // A positive isReturn value is rolled through BattleHelper.ProbPctValue; 0 or less
            // means the wave never returns.
            entityData.isReturn = replyProb > 0 ? BattleHelper.ProbPctValue(replyProb) : false;

            entityData.defenseId = input.param.defenseId;

            //技能本身移动规则由技能几何体属性决定,此处的目标位置只是设定一个终点参考
            int targetGridZ = battleLevelProxy.GetGridPos(targetGrid).z;

            // The target keeps the begin x and y and takes only the target grid's z.
            entityData.targetPos = new VInt3(beginPos.x, beginPos.y, targetGridZ);

            if (isShockWave)
            {
                BattleShockWaveTimeAtkEntity atkEntity = new BattleShockWaveTimeAtkEntity(entityData);
                atkEntity.nodeParam = param;
                atkEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
                atkEntity.InitAttr("add_move_speed", 0);

                atkEntity.Create();

                battleEntityProxy.AddAtkEntity(entityData.id, atkEntity);
            }
            else
            {
                BattleShockWaveAtkEntity atkEntity = new BattleShockWaveAtkEntity(entityData);
                atkEntity.nodeParam = param;
                atkEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
                atkEntity.InitAttr("add_move_speed", 0);

                atkEntity.Create();

                battleEntityProxy.AddAtkEntity(entityData.id, atkEntity);
            }
        }
    }
}
