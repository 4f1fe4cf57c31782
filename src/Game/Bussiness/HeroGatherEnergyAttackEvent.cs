/*
 * On a fixed timer, and for each of the two groups, clears the damage-bonus buff from valid heroes
 * of the configured hero id and groups them into orthogonally connected clusters. A cluster starts
 * only from a hero whose skill currently finds targets. Each cluster chooses as attacker the
 * member whose first target has the highest remainGridIndex. That attacker receives the
 * damage-bonus buff, valued by the summed star bonuses of the joined members, and its skill is
 * marked releasable. ConnectLoop also spawns a directional gather effect on every member it joins.
 * intervalWaitTime is the only state that carries over between updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class HeroGatherEnergyAttackEvent : EventBase
    {
        /// <summary>
        /// Sorting these puts the highest remainGridIndex first, because CompareTo returns 1 when
        /// this element's index is smaller.
        /// </summary>
        private class HeroGatherElement : IComparable<HeroGatherElement>
        {
            public int remainGridIndex;
            public BattleHeroEntity attackEntity;
            public int CompareTo(HeroGatherElement other)
            {
                if (remainGridIndex < other.remainGridIndex)
                    return 1;
                else if ((remainGridIndex > other.remainGridIndex))
                    return -1;
                return 0;
            }
        }
        private int baseId;
        private int skillId;
        private int addDamageBuffId;
        private int gatherEffectId;
        private int intervalNeedTime;
        private int intervalWaitTime;
        private List<int> dicStarAddDamage;
        public override void OnAwake()
        {
            // This group index is used for the effect parent node and SimpleEffect, not for
            // choosing heroes, since heroes are scanned for both groups.
            groupIndex = battlePvpProxy.groupIndex;
            baseId = GetInt("英雄ID", 0);
            skillId = GetInt("技能ID", 0);

            addDamageBuffId = GetInt("增伤BUFFID", 0);
            gatherEffectId = GetInt("聚能特效ID", 0);
            intervalNeedTime = GetInt("间隔时间", 0);
            intervalWaitTime = 0;

            dicStarAddDamage = GetIntList("星级伤害增加");
        }

        /// <summary>
        /// The tick that fires adds no delta. Example: with a needed time of 1000 and a delta of
        /// 300, the wait goes 300, 600, 900, 1200, and the fifth tick resets it and fires.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
            if (intervalWaitTime < intervalNeedTime)
            {
                intervalWaitTime += delta;
                return;
            }
            intervalWaitTime = 0;
            OnGatherEnergyAttack();
        }

        private void OnGatherEnergyAttack()
        {
            for (int group = 1; group <= 2; group++)
            {
                List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(group, heros);

                var dicGridHeroEntity = new Dictionary<int, BattleHeroEntity>();//所有满足条件的hero集合
                var allheroEntitys = new List<BattleHeroEntity>(); //所有满足条件的hero集合
                foreach (var hero in heros)
                {
                    if (battleChessProxy.IsVaildHero(hero.entityData.id) &&
                        hero.entityData.baseId == baseId)
                    {
                        dicGridHeroEntity[hero.curGrid] = hero;
                        allheroEntitys.Add(hero);
                    }
                }
                FindHeroEntityPool.Release(heros);

                var dicIterateGrid = new HashSet<int>(); //已经聚集的英雄
                var connectLoop = new List<HeroGatherResult>(); // 满足连线条件的一个集合
                var citeSort = new List<HeroGatherElement>(); // 满足连线条件的一个集合

                // 收集可以攻击的连接
                foreach (var linkEntity in allheroEntitys)
                {
                    // 移除增伤BUFF，让攻击时能正常使用
                    var buff = linkEntity.GetBuffById(addDamageBuffId);
                    if (buff != null)
                    {
                        buff.SetRemove(true);
                    }

                    var headGrid = linkEntity.curGrid;

                    // Returns null when no target is found, so a non-null list is never empty
                    // here. A hero with targets becomes an attacker candidate even when it later
                    // joins another hero's cluster.
                    var skillIds = CanUseGatherSkill(linkEntity);
                    if (skillIds != null && skillIds.Count > 0)
                    {
                        var skillEntity = battleEntityProxy.GetEntity(skillIds[0]);
                        citeSort.Add(new HeroGatherElement
                        {
                            remainGridIndex = skillEntity.remainGridIndex,
                            attackEntity = linkEntity
                        });
                    }


                    // Heroes already absorbed by an earlier cluster, or without targets, start no
                    // cluster of their own.
                    if (!dicIterateGrid.Contains(headGrid) && skillIds !=null)
                    {
                        var GatherHeroEntitys = new List<BattleHeroEntity>();
                        dicIterateGrid.Add(headGrid);
                        GatherHeroEntitys.Add(linkEntity);
                        var addDamage = ConnectLoop(linkEntity, headGrid, dicIterateGrid, dicGridHeroEntity, GatherHeroEntitys,group);
                        if (GatherHeroEntitys.Count > 0)
                        {
                            connectLoop.Add(new HeroGatherResult
                            {
                                attackEntity = linkEntity,
                                gatherHeroEntitys = GatherHeroEntitys,
                                addDamage = addDamage
                            });

                        }
                    }
                }
                
                if (connectLoop.Count > 0)
                {
                    citeSort.Sort();
                    foreach (var cell in connectLoop)
                    {
                        var dicId = new HashSet<int>();
                        foreach (var hero in cell.gatherHeroEntitys)
                        {
                            dicId.Add(hero.entityData.id);
                        }

                        BattleHeroEntity attackEntity = null;
                        // Each cluster contains its starting hero, and that hero is in citeSort.
                        // The first citeSort entry inside the cluster is therefore the candidate
                        // with the highest remainGridIndex.
                        foreach (var cite in citeSort)
                        {
                            if (dicId.Contains(cite.attackEntity.entityData.id))
                            {
                                attackEntity = cite.attackEntity;
                                break;
                            }
                        }

                        // The buff's "数值" parameter receives the cluster's summed bonus, which
                        // counts only the members joined after the starting hero.
                        BuffBase.Create(addDamageBuffId, attackEntity, null, false).configParam["数值"].SetInt(cell.addDamage);
                        attackEntity.GetSkillById(skillId).SetCanRel(true, 0);
                    }
                }
            }
        }

        private List<int> CanUseGatherSkill(BattleHeroEntity entity)
        {
            List<int> result = null;
            if (!entity.CanTakeAttack())
            {
                return result;
            }
            var skill = entity.GetSkillById(skillId);
            if (skill == null)
            {
                return result;
            }
            // A usable skill whose precondition passes supplies the targets in its range; a hero
            // with no target starts no cluster.
            if (!skill.IsDisable() && skill.CheckoutPreCond())
            {
                result = GeometrySkillSelector.SkillFindEntity(entity, skill.GetAtkRange(), skill, null);
                if (result.Count == 0)
                {
                    FindListIntPool.Release(result);
                    result = null;
                }
            }
            return result;
        }

        private class HeroGatherResult
        {
            public BattleHeroEntity attackEntity;
            public List<BattleHeroEntity> gatherHeroEntitys;
            public int addDamage;
        }
        // 宫格的上下左右 删除不可用的 获取可将宫格集合 基于上下左右 返回累计的增伤
        private int ConnectLoop(BattleHeroEntity linkEntity, int heroGrid, HashSet<int> dicIterateGrid, Dictionary<int, BattleHeroEntity> dicGridHeroEntity, List<BattleHeroEntity> GatherHeroEntitys,int groupIndex)
        {
            // By operator precedence this is group 1, or pvp under the new pvp flag. It flips the
            // effect rotation below.
            bool isEnemy = groupIndex == 1 || battleProxy.IsPvp() && BattleDefine.isNewPvp;
            VInt3 pos = linkEntity.GetPos();
            int additionDamage = 0;
            int[][] heads = new int[4][]
            {
                new int[]{1,0},
                new int[]{-1,0},
                new int[]{0,1},
                new int[]{0,-1}
            };

            var arr = BattleUtils.GetRangeGrids( heroGrid, heads);
            foreach (var grid in arr)
            {
                // 没有格子中的角色 || 格子中的角色已经被聚集 || 是敌方 || 格子中的角色不是同一种类型  
                if (!dicIterateGrid.Contains(grid) && (dicGridHeroEntity.TryGetValue(grid,out var connectEntity)) && connectEntity.CanTakeAttack())
                {
                    dicIterateGrid.Add(grid);
                    GatherHeroEntitys.Add(connectEntity);

                    VInt3 targetPos = connectEntity.GetPos();
                    int rotateY = 0;
                    // The rotation follows which axis differs from the linking hero, checking x
                    // before z. isEnemy mirrors the angle, for example 0 becomes 180.
                    if (pos.x > targetPos.x)
                    {
                        rotateY = isEnemy ? 0 : 180;
                    }
                    else if(pos.x < targetPos.x)
                    {
                        rotateY = isEnemy ? 180 : 0;
                    }
                    else if(pos.z > targetPos.z)
                    {
                        rotateY = isEnemy ? -90 : 90;
                    }
                    else if(pos.z < targetPos.z)
                    {
                        rotateY = isEnemy ? 90 : -90;
                    }

                    var offsetZ = groupIndex == 1 ? 0.3f : -0.3f;
                    CreateGatherEffect(targetPos, rotateY, offsetZ);
                    // Adds the joined hero's star bonus and then everything gathered beyond it.
                    // Example: with bonuses [10,20,30] and two neighbours of step 1 and 3 that
                    // have no further links, the result is 10+30 = 40. A step of 0, or one above
                    // the list length, indexes out of range.
                    additionDamage = additionDamage + dicStarAddDamage[connectEntity.GetEntityData().step -1] + ConnectLoop(connectEntity,grid,dicIterateGrid, dicGridHeroEntity, GatherHeroEntitys,groupIndex);
                }
            }

            return additionDamage;
        }

        private void CreateGatherEffect(VInt3 pos, float rotateY, float offsetZ)
        {
            Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
            var offsetTime = 400;
            var lifeTime = 0;
            var effectPath = UtilsPath.GetSkillEffect(gatherEffectId);
            var effect = new SimpleEffect(groupIndex);
            effect.SetIsTop(true);
            effect.SetEffectPath(effectPath, gatherEffectId);
            // VInt3 coordinates are scaled by 0.001 into scene units. The z offset shifts the
            // effect by ±0.3 depending on group.
            effect.SetPos(pos.x * 0.001f , pos.y * 0.001f, pos.z * 0.001f + offsetZ);
            // The effect starts after 0.4 with a lifetime of 0.
            effect.SetTime(offsetTime * 0.001f, lifeTime * 0.001f);
            effect.SetLayer(KvData.Layer.customLayer5);
            effect.SetRotate(0,rotateY,0);
            effect.BindParent(parent);
            effect.Play();
        }
    }
}
