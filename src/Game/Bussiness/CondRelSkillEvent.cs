/*
 * Responds to hero merges in its group in one of three ways chosen by "方式". "合成" counts merges per
 * group while the configured hero is alive, sometimes counting twice. "合成释放技能" makes the merged
 * entity cast the configured skill at targets found around it, adding the skill first if the
 * entity lacks it. "合成释放城防技能" does the same for each defense entity of the configured "城防ID". When
 * the merged entity's cast finds no target, its count is stored per group in the pvp proxy and
 * added to the next successful cast.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// cond rel skill event
    /// </summary>
    public class CondRelSkillEvent : EventBase
    {
        private int baseId;
        private int skillId;
        private int effectId;
        private BattleDefine.HeroDmgType dmgType;
        private string condType;

        //第一阵营第二阵营对应的释放
        class RelSkillElement
        {
            public int triggerCount;
            public int killNum;
            public bool canRel;
            public int relCD;
            public int thunderCloudTime;
        }
        Dictionary<int, RelSkillElement> dicGroup = new Dictionary<int, RelSkillElement>();
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            baseId = GetInt("英雄ID");
            skillId = GetInt("技能ID");
            condType = GetString("方式");
            // defenseId is a base member filled here and read by the defense-skill branch.
            defenseId = GetInt("城防ID");
            string faction = GetString("派系");
            // Both entries exist from the start, so dicGroup lookups for groups 1 and 2 never
            // miss; any other group index would throw KeyNotFoundException.
            dicGroup[1] = new RelSkillElement();
            dicGroup[2] = new RelSkillElement();

            BattleEventParam param = new BattleEventParam();
            param.groupIndex = groupIndex;
            param.callParam = OnEvent;
            AddEvent(BattleDefine.Event.hero_merge, param);
        }

        private long OnEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventHeroMergeCallParam param = (BattleEventHeroMergeCallParam)_param;
            if (condType == "合成")
            {
                int groupIndex = param.groupIndex;
                // A merge is not counted when the hero has no data or no live copies.
                BattleLiveHeroElement data = battleLiveHeroDataCtrl.GetHeroData(groupIndex, this.baseId);
                if (data == null)
                {
                    return 1;
                }

                int triggerNum = dicGroup[groupIndex].triggerCount;
                if (data.heroCount == 0)
                {
                    return 1;
                }
                dicGroup[groupIndex].triggerCount = triggerNum + 1;

                // 连发概率 is a percent: with 30, a roll of 30 or less adds a second count, so that
                // merge counts 2. A value of 0 disables it.
                int rate = GetInt("连发概率");
                int random = BattleHelper.Random(1, 100);
                if (rate != 0 && random <= rate)
                {
                    dicGroup[groupIndex].triggerCount = dicGroup[groupIndex].triggerCount + 1;
                }
            }
            else if (condType == "合成释放技能")
            {
                int mergeGroupIndex = param.groupIndex;
                int entityId = param.selectEntityId;
                // Merges whose selected hero is 非英雄ID return 0 and cast nothing.
                if (param.selectBaseId == GetInt("非英雄ID"))
                {
                    return 0;
                }

                // The merged entity is used without a null check, so it must still exist.
                BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);
                GeometryEntitySkill skill = entity.GetSkillById(this.skillId);
                bool createSkill = false;
                if (skill == null)
                {
                    createSkill = true;
                }

                // A missing skill is created, added to the entity, and the skill list re-sorted
                // before the cast.
                if (createSkill)
                {
                    skill = new GeometryEntitySkill(this.skillId, 1, entity);
                    entity.AddSkill(skill);
                    entity.SortSkills();
                }

                skill.SetCanRel(true);
                // Target-search data is taken from the pool and built from the skill's range,
                // configs, damage range and target count, centred on the entity's grid.
                FindData _findData = FindDataPool.Get();
                _findData.rangeParam = skill.GetAtkRange();
                _findData.baseConfig = skill.GetBaseConfig();
                _findData.levConfig = skill.GetConfig();
                _findData.SetEntity(entity);
                _findData.dmgRange = skill.GetDmgRange();
                _findData.skill = skill;
                _findData.targetNum = skill.GetTargetNum();
                VInt3 pos = entity.GetPos();
                _findData.centerGrid = battleLevelProxy.PosToGrid(pos.x, pos.z);
                List<int> findBaseEntityIds = GeometrySkillSelector.SkillFirstFindEntity(_findData);
                // overNum is 1 plus any stored misses for this group, which are cleared once read.
                // Two earlier merges without targets leave 2 stored, so the next cast that finds
                // targets gets overNum 3.
                int overNum = 1;
                var forgetNum = battlePvpProxy.GetForgetDragon(mergeGroupIndex);
                if (forgetNum > 0)
                {
                    overNum += forgetNum;
                    battlePvpProxy.ClearForgetDragon(mergeGroupIndex);
                }
                if (findBaseEntityIds.Count > 0)
                {
                    // For this one skill id, in arena PvP for group 2, the found targets are
                    // passed to battleAiCtrl before release.
                    if (skillId == 12706 && battleProxy.IsArenaPvp() && mergeGroupIndex == 2)
                    {
                        battleAiCtrl.ProbChangeZhaoYunDragon(findBaseEntityIds);
                    }
                    skill.fixOverNum = overNum;
                    skill.Release(findBaseEntityIds);
                }
                else
                {
                    // With no target, the skill is marked unable to release, and this cast's
                    // count, including any earlier stored misses, is saved for the group.
                    skill.SetCanRel(false);
                    battlePvpProxy.AddForgetDragon(mergeGroupIndex, overNum);
                }
            }
            else if (condType == "合成释放城防技能")
            {
                int groupIndex = param.groupIndex;
                // Each defense entity of defenseId in the merging group tries the skill if it has
                // it. Entities without it are skipped, and nothing is stored when no target is
                // found.
                List<BattleBaseEntity> defenseList = battleStrategyProxy.GetStrategyEntity(groupIndex, this.defenseId);
                foreach (var defenseEntity in defenseList)
                {
                    GeometryEntitySkill skill = defenseEntity.GetSkillById(this.skillId);
                    if (skill != null)
                    {
                        skill.SetCanRel(true);
                        FindData _findData = new FindData();
                        _findData.rangeParam = skill.GetAtkRange();
                        _findData.baseConfig = skill.GetBaseConfig();
                        _findData.levConfig = skill.GetConfig();
                        _findData.SetEntity(defenseEntity);
                        _findData.dmgRange = skill.GetDmgRange();
                        _findData.skill = skill;
                        _findData.targetNum = skill.GetTargetNum();
                        VInt3 pos = defenseEntity.GetPos();
                        _findData.centerGrid = battleLevelProxy.PosToGrid(pos.x, pos.z);
                        List<int> findBaseEntityIds = GeometrySkillSelector.SkillFirstFindEntity(_findData);
                        if (findBaseEntityIds.Count > 0)
                        {
                            skill.Release(findBaseEntityIds);
                        }
                        else
                        {
                            skill.SetCanRel(false);
                        }
                    }
              }
            }
            // Returns 1 for every path except the 非英雄ID case, including an unrecognised 方式.
            return 1;
        }

        protected override void OnUpdate(int delta)
        {
        }
    }
}
