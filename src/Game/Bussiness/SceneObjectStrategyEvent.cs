/*
 * Applies a configured action to chosen units each time it executes. Depending on 单位类型, it picks
 * heroes of the bound entity's group (highest star, a random half, or all valid ones) or the
 * monsters and hero summons of one side. For each target it either adds every buff in BUFFID or
 * releases a skill through battleChessProxy. OnAwake pauses and disables the event, so nothing
 * executes until both flags are turned back on. Buffs it added are tracked by entity id and
 * removed again in OnDestroy.
 */
using System.Collections.Generic;
using static Game.BussinessData.DT;
using UnityEngine;

namespace Game.Bussiness
{
    //场景物品策略事件
    public class SceneObjectStrategyEvent:EventBase
    {
        /// <summary>
        /// Read once in OnAwake; the same ids are applied in DoEventExecute and stripped again in
        /// OnDestroy.
        /// </summary>
        private List<int> buffIdList;
        private int effectId = 0;
        private bool isShowEffect = false;
        /// <summary>
        /// An entity id is added on every buff application, so it can appear more than once if the
        /// event executes repeatedly.
        /// </summary>
        private List<int> addBuffEntityIdList = new List<int>();
        
        /// <summary>
        /// Overwrites grid with the bound entity's cell, replacing the value from param. It hides
        /// effects loaded in InitEvent, and because update is stopped, the zero-delta update in
        /// Create returns at once.
        /// </summary>
        public override void OnAwake()
        {
            //赋值一下格子数
            grid = bindEntity.curGrid;
            buffIdList = GetIntList("BUFFID")??new List<int>();
            effectId = GetInt("特效ID");
            //停止更新逻辑
            SetStopUpdate(true);
            //禁用事件
            SetEnable(false);
            SetEffectActive(false);
        }

        protected override OptResult OnExecute()
        {
            var groupIndex = bindEntity.entityData.groupIndex;
            var oppGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
            var unitType = GetString("单位类型");
            var targetType = GetString("数量");
            if (unitType == "英雄")
            {
                var heroEntityList = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, heroEntityList);
                if (heroEntityList.Count == 0)
                {
                    FindHeroEntityPool.Release(heroEntityList);
                    return OptResult.True;
                }

                // Keeps heroes whose step is the highest seen while staying below the threshold
                // from chess const 11. For example, valid steps 2, 3, 3, 5 with threshold 5 leave
                // the two step-3 heroes, and one of them is drawn at random.
                if (targetType == "最高星")
                {
                    var highStpe = BattleData.data_chess_const[11].GetArrayInt()[0];
                    var maxStar = 0;
                    var findHeroEntityList = FindHeroEntityPool.Get();
                    foreach (var hero in heroEntityList)
                    {
                        if (battleChessProxy.IsVaildHero(hero.entityData.id))
                        {
                            var star = hero.GetEntityData().step;
                            if (maxStar < star && star < highStpe)
                            {
                                maxStar = star;
                                findHeroEntityList.Clear();
                                findHeroEntityList.Add(hero);
                            }
                            else if (maxStar == star)
                            {
                                findHeroEntityList.Add(hero);
                            }
                        }
                    }
                    if (findHeroEntityList.Count > 0)
                    {
                        var randStar = BattleHelper.Random(0, findHeroEntityList.Count - 1);
                        DoEventExecute(findHeroEntityList[randStar]);
                    }

                    FindHeroEntityPool.Release(findHeroEntityList);
                }
                else if (targetType == "一半")
                {
                    // Draws ceil(n/2) random indexes, for example 3 of 5 heroes. Validity is
                    // checked after drawing, so fewer heroes than that may be affected.
                    var indexes = BattleHelper.GetRandomList(0, heroEntityList.Count-1,(int)System.Math.Ceiling(heroEntityList.Count * 1f / 2));
                    foreach (var index in indexes)
                    {
                        var item = heroEntityList[index];
                        if (battleChessProxy.IsVaildHero(item.entityData.id))
                        {
                            DoEventExecute(item);
                        }
                    }
                }
                else 
                {
                    foreach (var item in heroEntityList)
                    {
                        if (battleChessProxy.IsVaildHero(item.entityData.id))
                        {
                            DoEventExecute(item);
                        }
                    }
                }
                // Both pooled lists are released on every path, including the early exit for an
                // empty group.
                FindHeroEntityPool.Release(heroEntityList);
            }
            else if (unitType == "怪物")
            {
                // Any other 分类 value, or an unmatched 单位类型, affects no unit but still reaches the
                // effect step below.
                var toType = GetString("分类");
                if (toType == "己方")
                {
                    foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, groupIndex).Items())
                    {
                        DoEventExecute(item.Value);
                    }
                    foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, groupIndex).Items())
                    {
                        DoEventExecute(item.Value);
                    }
                }
                else if (toType == "对方")
                {
                    foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, oppGroupIndex).Items())
                    {
                        DoEventExecute(item.Value);
                    }
                    foreach (var item in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, oppGroupIndex).Items())
                    {
                        DoEventExecute(item.Value);
                    }
                }
            }
            
            // The effect is shown at most once per event. Its grid comes from 特效格子 indexed by
            // group, so group 1 uses the first entry.
            if (effectId != 0 && !isShowEffect)
            {
                isShowEffect = true;
                var effectGrid = GetIntList("特效格子")[bindEntity.entityData.groupIndex - 1];
                var pos = battleLevelProxy.GetGridPosByXYZ(effectGrid);
                SceneEffect effect = new SceneEffect(bindEntity.entityData.groupIndex);
                // Coordinates are multiplied by 0.001 here, whereas LoadEffect uses pos.vec3
                // directly.
                effect.Play(new Vector3(pos.x * 0.001f, pos.y* 0.001f, pos.z* 0.001f), GetInt("特效ID"));
                // Handed to EffectManager rather than added to effectList, so __delete does not
                // delete it.
                EffectManager.Instance.AddHostingEffect(effect);
            }

            // Every path returns True, so each run counts toward max_num.
            return OptResult.True;
        }

        private void DoEventExecute(BattleBaseEntity entity)
        {
            // Reads 方式 on each call; values other than 添加Buff and 释放技能 do nothing.
            var targetType = GetString("方式");
            if (targetType == "添加Buff")
            {
                foreach (var buffId in buffIdList)
                {
                    BuffBase.Create(buffId, entity, new Dictionary<string, object>
                    {
                        { "targetId",entity.entityData.id}
                    });
                }
                // Recorded so OnDestroy can strip the same buff ids from this entity later.
                addBuffEntityIdList.Add(entity.entityData.id);
            }
            else if(targetType == "释放技能")
            {
                var skillId = GetInt("技能ID");
                var targetEntityIds = new List<int>{entity.entityData.id};
                var skillParams = new BattlePvpStrategySkillParam()
                {
                    startPos = battleLevelProxy.GetGridPosByVint3(grid),
                };
                // Targets only this entity, in the bound entity's group, starting from the event
                // grid's position.
                battleChessProxy.ReleaseSkillWithRoleStrategy(bindEntity.entityData.groupIndex, skillId, targetEntityIds, 0, skillParams);
            }
        }

        /// <summary>
        /// For each tracked entity still present, marks the buff GetBuffById returns for each id as
        /// removed; entities no longer found are skipped.
        /// </summary>
        protected override void OnDestroy()
        {
            foreach (var entityId in addBuffEntityIdList)
            {
                var entity = battleEntityProxy.GetEntity(entityId);
                if(entity != null)
                {
                    foreach (var buffId in buffIdList)
                    {
                        var buff = entity.GetBuffById(buffId);
                        if(buff != null)
                        {
                            buff.SetRemove(true);
                        }
                    }
                }
            }
        }
    }
}
