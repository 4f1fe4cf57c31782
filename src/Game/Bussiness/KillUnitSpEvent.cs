/*
 * Computes the silver granted for each killed monster. OnAwake fixes the level's total silver and
 * the battle mode flags. OnEvent skips training battles and friendly monsters, then derives a base
 * amount by mode and rounds it. It adds any percentage bonus and zeroes kills marked isNotAddSp.
 * In single tower mode it also caps the running total per gate at the layer's gate_sp. The
 * returned value is the silver for that kill. OnDestroy logs totals in debug and zeroes the
 * counters.
 */
using Game.BussinessData;
using Game.Bussiness;
using static Game.BussinessData.DT;
using static Game.BussinessData.TowerData;
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 获得杀死怪物的银币
    /// </summary>
    public class KillUnitSpEvent : EventBase
    {
        private int totalLevelSp;
        private int finalTotalLevelSp;
        private bool isSingleMission;
        private bool isDebug;
        private bool isPvp;
        private bool isSingleTower;

        //key:gate, value:sp,这里不删除可能会造成内存泄露各种问题，关卡结束的时候会直接销毁事件，故不需要特殊处理
        private Dictionary<int, float> dicGateSp = new Dictionary<int, float>();
        /// <summary>
        /// Running silver already paid per gate in tower mode; it is used to cap and top up each
        /// gate to the layer's gate_sp.
        /// </summary>
        private Dictionary<int, int> dicTowerGateSp = new Dictionary<int, int>();

        public override void OnAwake()
        {
            totalLevelSp = 0;
            finalTotalLevelSp = 0;
            int levelId = battleProxy.levelId;
            LevelInfo levelConf = DT.LevelData.data_level_data[levelId];
            // A total_sp of 0 means the level has no own value, and the first entry of a chess
            // constant is used instead.
            if (levelConf.total_sp == 0)
            {
                totalLevelSp = DT.BattleData.data_chess_const[99].GetArrayInt()[0];
            }
            else
            {
                totalLevelSp = levelConf.total_sp;
            }

            isSingleMission = battleProxy.IsSingleMission();
            isSingleTower = battleProxy.IsSingleTower();
            isPvp = battleProxy.IsPvp();

            BattleEventParam iter = new BattleEventParam();
            iter.callParam = OnEvent;
            AddEvent(BattleDefine.Event.kill_unit_get_sp, iter);
        }

        public long OnEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventKillUnitGetSpCallParam param = (BattleEventKillUnitGetSpCallParam)_param;
            MonsterEntityData _entityData = (MonsterEntityData)param.entityData;
            int res = 0;
            //排除掉非后端的银币
            if (battleProxy.IsSingleTrain())
            {
                return res;
            }
            //排除圣物召唤的怪物
            if (_entityData.group == BattleDefine.EntityGroup.friend)
            {
                return res;
            }

            int gateId = _entityData.gateId;
            var gateElement = battleLevelProxy.GetGate(gateId);
            if (gateElement != null)
            {
                float baseSp = 0;
                //pvp关卡银币特殊处理
                if (isPvp)
                {
                    // A pvpSpFactor of 0 is treated as 1, so pvp silver falls back to
                    // pvp_draw_coin alone.
                    var spFactor = gateElement.pvpSpFactor != 0 ? gateElement.pvpSpFactor : 1f;
                    baseSp = _entityData.config.pvp_draw_coin * spFactor;
                }
                else
                {
                    if (isSingleMission)
                    {
                        // Share of the level total by weight, e.g. draw_coin 5, totalUnitSpWeight
                        // 100 and totalLevelSp 1000 give 50.
                        baseSp = 1f * _entityData.config.draw_coin
                               / battleLevelProxy.totalUnitSpWeight
                               * totalLevelSp;
                    }
                    else if (isSingleTower)
                    {
                        TowerRelativeLayerInfo towerLayerInfo = battleTowerCtrl.GetRelativeLayerConfig(gateId);
                        // Tower mode divides by the round's weight and scales by the relative
                        // layer's gate_sp instead of the level total.
                        baseSp = 1f * _entityData.config.draw_coin
                               / gateElement.roundUnitSpWeight
                               * towerLayerInfo.gate_sp;
                    }
                    else
                    {
                        baseSp = 1f * _entityData.config.draw_coin
                               / gateElement.roundUnitSpWeight
                               * gateElement.totalSp;
                        if (isDebug)
                        {
                            float currGateSp;
                            if (!dicGateSp.TryGetValue(gateId, out currGateSp))
                            {
                                currGateSp = 0;
                            }
                            currGateSp += baseSp;
                            dicGateSp[gateId] = currGateSp;
                        }
                    }
                }

                if (isDebug)
                {
                    PrintUtils.LogErrorFormat("baseSp:{0} draw_coin:{1} totalUnitSpWeight:{2} totalLevelSp:{3}",
                        baseSp, _entityData.config.draw_coin, battleLevelProxy.totalUnitSpWeight, totalLevelSp);
                }
                // Rounding happens before the bonus, so the percentage applies to the rounded
                // amount.
                res = BaseUtils.Round(baseSp);

                //怪物银币修饰效果
                var decorate = battleHeroEchoAttributeCtrl.GetSpecAttr(4047, _entityData.groupIndex);
                if (decorate > 0)
                {
                    res += BattleHelper.CalPctValue(res, decorate);
                }
            }

            //回合制关卡召唤出来的怪物也要找目标参与击杀， 但是不产生银币
            if (_entityData.isNotAddSp)
            {
                res = 0;
            }

            // Tower cap: with gate_sp 100, 95 already paid and 10 computed, res becomes 5. When
            // the remaining-monster count for the gate is 1, with 80 paid, res becomes 20, so the
            // gate total lands exactly on 100.
            if (isSingleTower)
            {
                TowerRelativeLayerInfo towerLayerInfo = battleTowerCtrl.GetRelativeLayerConfig(gateId);
                int currGateSp;
                if (!dicTowerGateSp.TryGetValue(gateId, out currGateSp))
                {
                    currGateSp = 0;
                }
                if (currGateSp + res > towerLayerInfo.gate_sp)
                {
                    res = towerLayerInfo.gate_sp - currGateSp;
                }
                //最后一只怪，加上后不超过建议留存银币，出现超额留存，用保底机制
                else if (battleLevelProxy.aryGateRemainMonsterNum[gateId] == 1)
                {
                    res = towerLayerInfo.gate_sp - currGateSp;
                }

                currGateSp += res;
                dicTowerGateSp[gateId] = currGateSp;
            }

            if (isDebug)
            {
                finalTotalLevelSp += res;
                int existSp = battleProxy.GetExistSp();

                PrintUtils.LogErrorFormat("怪物[id:{0}][{1}]的银币[{2}],当前总银币[{3}][{4}]",
                    _entityData.config.base_id, _entityData.config.unit_name, res, finalTotalLevelSp, existSp);
            }

            return res;
        }

        /// <summary>
        /// The counters are zeroed but the per-gate dictionaries are not cleared.
        /// </summary>
        protected override void OnDestroy()
        {
            if (isDebug)
            {
                PrintUtils.LogError("最终产生的银币 ：" + finalTotalLevelSp);
                foreach (var kvp in dicGateSp)
                {
                    var key = kvp.Key;
                    var sp = kvp.Value;
                    PrintUtils.LogErrorFormat("第{0}波的总银币:{1}", key, sp);
                }
            }
            totalLevelSp = 0;
            finalTotalLevelSp = 0;
        }
    }
}
