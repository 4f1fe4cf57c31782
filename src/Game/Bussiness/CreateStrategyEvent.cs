/*
 * Places one strategy unit, chosen by the "单位ID" config value, on a randomly picked highland grid
 * of the event's group and connects it to the battle state. OnExecute reads the unit's
 * strategy_type to classify it as barrier (6), effect ground (8) or scene object (9). It then
 * filters the group's highland grids through CanCreateStrategyHighland according to the "格子" mode.
 * After creation the entity is added to the chess proxy list for its type. Unless it is effect
 * ground, it is also recorded as a placed grid entity; it is then announced through the event
 * controller and can get a scene effect at its grid position.
 */
using Game.BussinessData;
using static Game.BussinessData.DT;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Game.Bussiness
{
    public class CreateStrategyEvent : EventBase
    {
        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        /// <summary>
        /// Accepts a grid only when its unlock state equals isTargetUnlock and no barrier, effect
        /// ground or scene object of this group already occupies it. Barriers and scene objects are
        /// further limited to locked grids, so with isTargetUnlock true only effect ground can
        /// pass. A unit of any other type is always rejected.
        /// </summary>
        private bool CanCreateStrategyHighland(int grid, bool isTargetUnlock, bool isBarrier, bool isEffectGround, bool isSceneObject)
        {
            bool hasBarrier = battleChessProxy.GetBarrierStrategyEntityByGrid(grid, groupIndex) != null;
            bool hasEffectGround = battleChessProxy.GetEffectGroundStrategyEntityByGrid(grid, groupIndex) != null;
            bool hasSceneObject = battleChessProxy.GetSceneObjectStrategyEntityByGrid(grid, groupIndex) != null;
            bool isEmpty = !hasBarrier && !hasEffectGround && !hasSceneObject;
            // A grid counts as unlocked when it is a key in this group's unlock dictionary;
            // indexing by groupIndex expects that group's entry to exist.
            bool isUnlock = battleLevelProxy.dicGroupIndexUnlockGrid[groupIndex].ContainsKey(grid);

            if (isTargetUnlock != isUnlock)
            {
                return false;
            }


            if (isBarrier)
            {
                if (isTargetUnlock)
                {
                    return false;
                }

                return isEmpty;
            }
            else if (isEffectGround)
            {
                return isEmpty;
            }
            else if (isSceneObject)
            {
                if (isTargetUnlock)
                {
                    return false;
                }

                return isEmpty;
            }

            return false;
        }

        protected override OptResult OnExecute()
        {
            var baseId = GetInt("单位ID");
            var group = groupIndex;
            var grid = 0;


            StrategyUnitInfo strategyUnitInfo;
            DT.StrategyUnitData.data_strategy_unit.TryGetValue(baseId, out strategyUnitInfo);
            // 是路障 or 特效地面 or 场景物件
            bool isBarrier = strategyUnitInfo.strategy_type == 6;
            bool isEffectGround = strategyUnitInfo.strategy_type == 8;
            bool isSceneObject = strategyUnitInfo.strategy_type == 9;



            // Any "格子" value other than the two cases leaves grid at 0 and goes straight to
            // creation.
            switch (GetString("格子"))
            {
                case "随机己方空高台":
                {
                    List<int> list = new List<int>();
                    List<int> highlands = battleLevelProxy.GetHighlandGridListByGroupIndex(group);
                    var len = highlands.Count;
                    for (var i = 0; i < len; i++)
                    {
                        // Passing false asks for locked grids that hold no strategy unit of this
                        // group.
                        if (CanCreateStrategyHighland(highlands[i], false, isBarrier, isEffectGround, isSceneObject)) //该阵营中存在空地
                        {
                            list.Add(highlands[i]);
                        }
                    }

                    // An empty candidate list shows a floating tip and ends the event as handled
                    // without creating anything. With a strategy_type outside 6, 8 and 9, every
                    // grid is rejected, so this path is always taken.
                    if (0 == list.Count)
                    {
                        NoticeManager.Instance.FloatTipsByString("不存在空地块");
                        return OptResult.True;
                    }
                    else
                    {
                        grid = list[BattleHelper.Random(0, list.Count - 1)];
                    }

                    break;
                }
                case "随机己方英雄高台":
                {
                    List<int> list = new List<int>();
                    List<int> highlands = battleLevelProxy.GetHighlandGridListByGroupIndex(group);
                    var len = highlands.Count;
                    for (var i = 0; i < len; ++i)
                    {
                        // Passing true asks for unlocked grids; only effect ground units can
                        // qualify here, because barriers and scene objects are refused on unlocked
                        // grids.
                        if (CanCreateStrategyHighland(highlands[i], true, isBarrier, isEffectGround, isSceneObject))
                        {
                            list.Add(highlands[i]);
                        }
                    }

                    if (0 == list.Count)
                    {
                        NoticeManager.Instance.FloatTipsByString("不存在己方英雄高台");
                        return OptResult.True;
                    }
                    else
                    {
                        grid = list[BattleHelper.Random(0, list.Count - 1)];
                    }

                    break;
                }
            }

            var entity = battleCtrl.CreateStrategy<BattleStrategyEntity>(baseId, grid, null, null, group);
            // The created entity's data group is set to enemy whichever group placed it.
            entity.entityData.group = BattleDefine.EntityGroup.enemy;
            if (isBarrier)
            {
                battleChessProxy.AppendBarrierStrategy(group, entity);
            }

            if (isEffectGround)
            {
                battleChessProxy.AppendEffectGroundStrategy(group, entity);
            }

            if (isSceneObject)
            {
                battleChessProxy.AppendSceneObjectStrategy(group, entity);
            }


            // Effect ground is kept only in the chess proxy list; the other types are also added
            // to the grid as non-blocking strategy placements carrying their base id.
            if (!isEffectGround)
            {
                GridCustomParam param = new GridCustomParam();
                param.isBlock = false;
                param.baseId = baseId;

                battleLevelProxy.AddPlaceEntity(grid, entity.entityData.id, BattleDefine.GridAddType.strategy, param, group);
            }

            //触发战略武德武器放置事件
            battleEventCtrl.OnPlaceStrategyUnit(baseId, grid);
            if (isBarrier) // 是路障
            {
                //双人对战报错关闭连线寻路错误
                battlePvpProxy.SetChangeLine(1);
                battlePvpProxy.SetChangeLine(2);
            }
            // 放置战略武器后挂特效
            var effectId = GetInt("特效ID");
            if (effectId > 0)
            {
                // Grid positions come in thousandths, so a grid at (1500, 2000, 300) plays the
                // effect at (1.5, 2.0, 0.4). In a flipped battle the z offset becomes -0.1, giving
                // 0.2.
                var pos = battleLevelProxy.GetGridPosByXYZ(grid);
                int boolX = pos.x;
                int boolY = pos.y;
                int boolZ = pos.z;
                SceneEffect t_sceneEffect = new SceneEffect(groupIndex);
                var zValue = battleProxy.IsFlipBattle() ? -0.1f : 0.1f;
                t_sceneEffect.Play(new Vector3(boolX * 0.001f, boolY * 0.001f, boolZ * 0.001f + zValue), effectId, 0);
                EffectManager.Instance.AddHostingEffect(t_sceneEffect);
            }

            return OptResult.True;
        }
    }
}
