/*
 * Summons hero units of 单位ID for the buff's group, capped by 最大数量. Each execution checks the cap,
 * plays a summon effect at the target grid and queues a delay of 100. OnUpdate counts those delays
 * down and sends a create-unit frame action for each one that expires. Units still being created
 * are counted through battlePvpProxy so the cap holds across the delay. With 归属国王 set, the work is
 * handed to the role strategy entity instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class SummonHeroUnitBuff : BuffBase
    {
        int baseId;
        int unitLevel;
        int maxSummonNum;
        int probSummonNum;
        int curSummonNum;
        int curEffectSummonNum;
        List<int> aryOffsetX;
        List<int> aryUpdataHeroTimes = new List<int>();
        List<int> keepAry = new List<int>();

        public override void OnAwake()
        {
            if (GetString("归属国王") == "是") {
                var ids = GetIntList("BUFFID");
                var roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
                var paramDict = new Dictionary<string, object>(){
                    {"grid", bindEntity.curGrid},
                    {"pos", bindEntity.GetPos()},
                };
                // The new buff receives this entity's grid and position, and this instance removes
                // itself without summoning.
                Create(ids[0], roleStrategyEntity, paramDict, false);
                SetRemove(true);
                return;
            }

            baseId = GetInt("单位ID", 0);
            unitLevel = GetInt("召唤物等级", 0);
            // A 召唤物等级 of 0 is treated as level 1.
            unitLevel = unitLevel == 0 ? 1 : unitLevel;
            maxSummonNum = GetInt("最大数量", 0);
            effectId = GetInt("召唤特效", 0);
            var num = GetInt("多个概率", 0);
            probSummonNum = 1;
            if (num != 0) {
                var random = BattleHelper.Random(1, 100);
                // Example: 多个概率 30 with a roll of 25 allows up to maxExecuteNum summons placed
                // with 位置偏移 offsets; a roll of 60 allows one.
                probSummonNum = num >= random ? maxExecuteNum : 1;
                if (probSummonNum > 1) {
                    aryOffsetX = GetIntList("位置偏移");
                }
            }

            curSummonNum = 0;
            curEffectSummonNum = 0;
            aryUpdataHeroTimes.Clear();
            keepAry.Clear();
        }

        protected override void OnUpdate(int delta)
        {
            if (aryUpdataHeroTimes.Count > 0) {
                // Example: a queued 100 with delta 33 becomes 67, then 34, then 1, and the fourth
                // update creates the unit.
                for (var i = 0; i < aryUpdataHeroTimes.Count; i++) {
                    var time = aryUpdataHeroTimes[i] - delta;
                    if (time > 0) {
                        keepAry.Add(time);
                    }
                    else {
                        CreateSummonEntity();
                    }
                }

                // Survivors are copied back through keepAry so the list is not rewritten while it
                // is being read.
                aryUpdataHeroTimes.Clear();
                foreach (var time in keepAry) {
                    aryUpdataHeroTimes.Add(time);
                }
                keepAry.Clear();
            }
        }

        protected override bool OnExecute()
        {
            // When execNum equals probSummonNum, no further summon is made and the buff removes
            // itself.
            if (probSummonNum == execNum) {
                SetRemove(true);
                return true;
            }

            // 最大数量 0 means no cap.
            if (maxSummonNum != 0) {
                var curCount = 0;
                var findEntitys = FindNpcEntityPool.Get();
                battleEntityProxy.GetHeroSummonListByGroupIndex(groupIndex, findEntitys);
                foreach (var entity in findEntitys) {
                    if (entity.entityData.baseId == baseId) {
                        curCount++;
                    }
                }
                FindNpcEntityPool.Release(findEntitys);

                // 检测召唤过程中的数量避免超出召唤上限
                var creatingSummonNum = battlePvpProxy.GetCreatingSummonNum(groupIndex, baseId);
                // Adding the units still being created stops several queued summons from passing
                // the cap before any of them exists.
                curCount += creatingSummonNum;

                if (curCount >= maxSummonNum) {
                    SetRemove(true);
                    return true;
                }
            }

            PlaySummonEffect();

            return true;
        }

        // 召唤逻辑与特效并不同步，因此使用上弹队列延迟创建
        private void CreateSummonEntity()
        {
            var round = battlePvpProxy.round;
            var gateId = battlePvpProxy.curGateId;
            var offsetX = 0;
            if (aryOffsetX != null) {
                // Each created unit takes the next 位置偏移 entry in order.
                offsetX = aryOffsetX[curSummonNum];
            }

            var targetGrid = ConfigUtils.GetParamInt(param, "grid", 0);
            // A grid passed in param overrides the entity's current grid, as the 归属国王 hand-off
            // supplies.
            targetGrid = targetGrid == 0 ? bindEntity.curGrid : targetGrid;
            var frameAction = new CreateOppositeUnitFrameAction
            {
                round = round,
                gateId = gateId,
                grid = targetGrid,
                baseId = baseId,
                groupIndex = this.groupIndex,
                parentEntityId = bindEntity.entityData.id,
                heroBaseId = bindEntity.entityData.baseId,
                step = unitLevel,
                finalDeltaX = offsetX,
                finalDeltaZ = 0,
                isMount = false,
                isSmallSummon = true,
            };

            // The unit is registered with battlePvpProxy as being created before its frame action
            // is queued, so the count OnExecute reads includes it.
            battlePvpProxy.AddCreatingSummonNum(groupIndex, baseId);
            battleFrameActionCtrl.AddCreateOppositeUnit(frameAction);
            
            // 播放音效 - 注灵术与缚灵术音效可重复
            var soundId = GetInt("音效ID", 0);
            if (soundId != 0 && battlePvpProxy.IsPlaySound(bindEntity.entityData.groupIndex, soundId)) {
                CSSoundManager.Instance.PlaySkill(soundId);
            }
            curSummonNum++;
        }

        private void PlaySummonEffect()
        {
            var targetGrid = ConfigUtils.GetParamInt(param, "grid", 0);
            targetGrid = targetGrid == 0 ? bindEntity.curGrid : targetGrid;
            var gridPos = battleLevelProxy.GetGridPos(targetGrid);
            var x = gridPos.x;
            var z = gridPos.z;

            // The effect keeps its own offset counter, since units are created later than effects.
            if (aryOffsetX != null && aryOffsetX.Count > curEffectSummonNum) {
                x += aryOffsetX[curEffectSummonNum];
                curEffectSummonNum++;
            }
            var effect = new SceneEffect(groupIndex);
            // Integer positions are scaled by 0.001 for the Vector3.
            effect.Play(new Vector3(x * 0.001f, BattleDefine.offsetY * 0.001f, z * 0.001f), effectId, 0);
            EffectManager.Instance.AddHostingEffect(effect);

            // 添加一个创建的延迟
            aryUpdataHeroTimes.Add(100);
        }

        protected override void OnDestroy()
        {
        }
    }
}
