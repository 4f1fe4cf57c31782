/*
 * Reduces incoming HP loss on the bound entity through a reduce_hp event callback. OnAwake
 * registers OnReduceHp, may play and attach a target effect, and computes reduceValue; in "动态"
 * mode that value shrinks the further the entity has moved along its route, and OnOverlay
 * recomputes it the same way. OnReduceHp filters by skill and by the "范围" position rules, then
 * returns the amount to remove as a fixed value or a share of the incoming loss, with 0 meaning no
 * reduction.
 */
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;


namespace Game.Bussiness
{
    public class ReduceDmgBuff : BuffBase
    {

        /// <summary>
        /// Fixed amount or percentage used by OnReduceHp. It is set from "数值" and may be scaled by
        /// route progress.
        /// </summary>
        int reduceValue;
        bool showEffect;
        public override void OnAwake()
        {
            //主要影响剩余血量、rage、护盾 以及吸血效果
            var param = ConfigUtils.GetParamInt(configParam, "数值");
            AssertExUtils.IsTrue(param >= 0, "免伤buff数值不允许出现负数[BuffId.{0}][数值.{1}]", buffId, param);
            //添加减伤监听
            var BattleEventParam = new BattleEventParam();
            BattleEventParam.entityId = bindEntity.entityData.id;
            BattleEventParam.callParam = OnReduceHp;
            AddEvent(BattleDefine.Event.reduce_hp, BattleEventParam);

            var targetEffectId = ConfigUtils.GetParamInt(this.param, "targetEffectId");
            if (targetEffectId != 0)
            {
                var unitEffect = new UnitEffect(groupIndex);
                unitEffect.SetConfig(targetEffectId);
                unitEffect.BindEntity(bindEntity);
                unitEffect.Play();
                // The target effect is handed to the entity with AddEffect as well as being
                // played.
                bindEntity.AddEffect(unitEffect);
            }

            reduceValue = ConfigUtils.GetParamInt(configParam, "数值");
            // In "动态" mode the value scales with the remaining route: (max - grid) * 数值 / max,
            // floored. For example, max 20, grid 5 and 数值 40 give 30.
            if (ConfigUtils.GetParamString(configParam, "条件") == "动态")
            {
                int gridIndex = bindEntity.remainGridIndex;
                RouteElement route = battleLevelProxy.GetLine(bindEntity.entityData.routeIndex);
                int pathMaxIndex = battleLevelProxy.GetLineMaxIndex(route);
                reduceValue = IntMath.DivideFloor((pathMaxIndex - gridIndex) * reduceValue, pathMaxIndex);
            }
        }

        /// <summary>
        /// Only "动态" mode recomputes on overlay, from the current grid and the base "数值". In other
        /// modes reduceValue keeps its earlier value.
        /// </summary>
        protected override void OnOverlay(Dictionary<string, object> newParam)
        {
            var param = ConfigUtils.GetParamInt(configParam, "数值");
            if (ConfigUtils.GetParamString(configParam, "条件") == "动态")
            {
                int gridIndex = bindEntity.remainGridIndex;
                RouteElement route = battleLevelProxy.GetLine(bindEntity.entityData.routeIndex);
                int pathMaxIndex = battleLevelProxy.GetLineMaxIndex(route);
                reduceValue = IntMath.DivideFloor((pathMaxIndex - gridIndex) * param, pathMaxIndex);
            }
        }

        /// <summary>
        /// Returns the amount to cut from reduceHp. Every rejected case returns 0.
        /// </summary>
        public long OnReduceHp(BattleEventCallParam _param, int eventType)
        {
            var param = (BattleEventReduceHpCallParam)_param;
            int relId = param.relId;
            int skillId = param.skillId;
            long reduceHp = param.reduceHp;
            // A zero loss has nothing to reduce.
            if (param.reduceHp == 0)
            {
                return 0;
            }
            //技能触发判断 是否是否能够减伤 0表示对全部生效
            if(skillId != 0 && !SkillUtils.IsMatchSkill(ConfigUtils.GetParamInt(configParam, "技能ID"),skillId))
            {
                return 0;
            }
            //伤害范围判断
            if (ConfigUtils.GetParamString(configParam, "范围") == "1格外")
            {
                // Under "1格外", an attacker inside the nine grids around the target gets no
                // reduction. A farther attacker triggers the absorb text, and an attacker that
                // cannot be found gets none.
                var relEntity = battleEntityProxy.GetEntity(relId);
                if (relEntity != null)
                {
                    int relEntityGridIndex = relEntity.curGrid;
                    int gridIndex = bindEntity.curGrid;
                    List<int> gridList = battleAtkRangeCtrl.GetNineAroundRange(gridIndex);

                    bool matchGrid = false;
                    foreach (int grid in gridList)
                    {
                        if (relEntityGridIndex == grid)
                        {
                            matchGrid = true;
                            break;
                        }
                    }

                    if (matchGrid)
                    {
                        return 0;
                    }
                    else
                    {
                        battleFacade.NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.absorb, bindEntity);
                    }
                }
                else
                {
                    return 0;
                }
            }
            else if (ConfigUtils.GetParamString(configParam, "范围") == "正面防御")
            {
                var relEntity = battleEntityProxy.GetEntity(relId);
                if (relEntity != null)
                {
                    if (param.hitType == BattleDefine.HitType.skill)//正面防御检测方向
                    {
                        // The facing comes from GetDirByGrid over nextGrid and curGrid, and
                        // defaults to down when nextGrid is 0.
                        int relEntityGridIndex = relEntity.curGrid;
                        int gridIndex = bindEntity.curGrid;
                        int nextGridIndex = bindEntity.nextGrid;
                        BattleDefine.Dir dir = BattleDefine.Dir.down;
                        if (nextGridIndex != 0)
                        {
                            dir = BattleHelper.GetDirByGrid(nextGridIndex, gridIndex);
                        }
                        int effectId = 0;
                        ColRow colRow = battleLevelProxy.GetGridColRow(relEntityGridIndex);
                        int col1 = colRow.col;
                        int row1 = colRow.row;
                        colRow = battleLevelProxy.GetGridColRow(gridIndex);
                        int col2 = colRow.col;
                        int row2 = colRow.row;
                        bool pass = false;
                        // An attack passes when the attacker lies strictly ahead along the facing
                        // axis and at most one column or row to either side. For example, facing
                        // up at row 5, col 3, an attacker at row 2, col 4 passes.
                        if (dir == BattleDefine.Dir.up)
                        {
                            pass = row1 < row2 && col2 - 1 <= col1 && col1 <= col2 + 1;
                            effectId = 910135;
                        }
                        else if (dir == BattleDefine.Dir.down)
                        {
                            pass = row1 > row2 && col2 - 1 <= col1 && col1 <= col2 + 1;
                            effectId = 910132;
                        }
                        else if (dir == BattleDefine.Dir.right)
                        {
                            pass = col1 > col2 && row2 - 1 <= row1 && row1 <= row2 + 1;
                            effectId = 910134;
                        }
                        else if (dir == BattleDefine.Dir.left)
                        {
                            pass = col1 < col2 && row2 - 1 <= row1 && row1 <= row2 + 1;
                            effectId = 910133;
                        }

                        if (pass)
                        {
                            battleFacade.NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.absorb, bindEntity);
                        }
                        else
                        {
                            return 0;
                        }

                        showEffect = true;

                        // Each frontal block that passes plays that direction's scene effect at
                        // the target's render position.
                        var effectPos = bindEntity.GetRenderPos();
                        SceneEffect sceneEffect = new SceneEffect(bindEntity.entityData.groupIndex);
                        sceneEffect.Play(effectPos, effectId);
                        EffectManager.Instance.AddHostingEffect(sceneEffect);
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    return 0;
                }
            }
            //伤害减伤
            long dmgValue = 0;
            // "固定值" returns reduceValue whatever reduceHp is, and "百分比" scales reduceHp by it.
            // Other modes return 0 but still count an execution.
            if (ConfigUtils.GetParamString(configParam, "方式") == "固定值")
            {
                dmgValue = reduceValue;
            }
            else if (ConfigUtils.GetParamString(configParam, "方式") == "百分比")
            {
                dmgValue = BattleHelper.CalPctValue(reduceHp, reduceValue);
            }

            AddExecNum();
            // The long result is cast to int, so values outside the int range are truncated.
            return (int)dmgValue;
        }


    }

}
