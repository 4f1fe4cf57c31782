/*
 * Each tick, runs the skill target search from the bound entity's current grid cell, using the
 * skill named by "技能ID". The search takes that skill's attack range, damage range, configs and
 * target count. When at least one entity is found, the passive completes with the first found
 * entity's id. The result list is borrowed from a pool and handed back on both the empty and the
 * found path.
 */
using System;
using UnityEngine;

namespace Game.Bussiness
{
    public class InRangeExistUnitCond : PassiveCondBase
    {
        public override void OnAwake()
        {
        }

        public override void OnDestroy()
        {
        }
        public override void OnReset()
        {
        }

        public override void OnUpdate(int delta)
        {
            var bindEntity = bindPassive.bindEntity;
            var skillId = GetInt("技能ID");
            var skill = bindEntity.GetSkillById(skillId);
            // A missing skill logs an error and skips the tick, so the error repeats every tick
            // while the skill is absent.
            if (skill == null)
            {
                PrintUtils.LogErrorFormat("条件[范围内存在单位]不存在技能{0},释放者为{1}", skillId, bindEntity.entityData.baseId);
                return;
            }
            var findData = FindDataPool.Get();
            findData.rangeParam = skill.GetAtkRange();
            findData.baseConfig = skill.GetBaseConfig();
            findData.levConfig = skill.GetConfig();
            findData.SetEntity(bindEntity);
            findData.dmgRange = skill.GetDmgRange();
            findData.skill = skill;
            findData.targetNum = skill.GetTargetNum();
            var entityPos = bindEntity.GetPos();
            // The search centre is the grid cell under the entity's x and z position.
            findData.centerGrid = battleLevelProxy.PosToGrid(entityPos.x, entityPos.z);
            var list = FindListIntPool.Get();
            GeometrySkillSelector.SkillFirstFindEntity(findData, list);
            if (list.Count <= 0)
            {
                FindListIntPool.Release(list);
                return;
            }
            // Only list[0] is carried on, so it is read before the list goes back to the pool.
            var eventParam = new BattleEventInRangeExistUnitCallParam
            {
                firstEntityId = list[0]
            };
            FindListIntPool.Release(list);
            CondComplete(eventParam);
        }
    }
}
