/*
 * Changes the bound entity's model scale and later undoes it. ChangeScale runs on execute and on
 * each overlay. In 统计合成次数 mode, it derives the scale from the opposing group's merge count for a
 * configured hero; otherwise it adds 缩放 to scaleCount. OnCancel reverses scaleCount once unless 类型
 * is 不回退. It is reached from OnDestroy, OnReset, or OnUpdate once elapsed time reaches 回退时间.
 * Executing can also raise max hp by a percent and heal by the same amount.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class ChangeModelScaleBuff : BuffBase
    {
        int scaleCount;
        int rollbackTime;
        bool isRollback;
        int scaleSpeed;
        int scaleTime;



        public override void OnAwake()
        {
           
            scaleCount = 0;
            rollbackTime = ConfigUtils.GetParamInt(configParam, "回退时间", 0);
			
        }

        protected override bool OnExecute()
        {
            ChangeScale();
            
            // For example, max hp 2000 with 补血比例 10 adds the same CalPctValue result to both max
            // hp and current hp.
            var restoreHpPct = GetInt("补血比例");
            if (restoreHpPct != 0)
            {
                var oriMaxHp = bindEntity.GetTotalAttr(BattleDefine.Attr.max_hp);
                var addHp = BattleHelper.CalPctValue(oriMaxHp, restoreHpPct);
                bindEntity.SetAttr(BattleDefine.Attr.max_hp, oriMaxHp + addHp);
                bindEntity.ChangeHp(addHp);
                if (FindEntityUtils.IsBossOrElite(bindEntity))
                {
                    bindEntity.RefreshEntityTopHp();
                }
            }

            return true;
        }

        protected override void OnOverlay(Dictionary<string, object> newParam)
        {
            ChangeScale();
        }

        protected override void OnDestroy()
        {
            OnCancel();
        }

        protected override void OnReset()
        {
            OnCancel();
        }

        void ChangeScale()
        {
            var value = ConfigUtils.GetParamInt(configParam, "缩放", 0);
            scaleSpeed = ConfigUtils.GetParamInt(configParam, "速度", 0);
            scaleTime = ConfigUtils.GetParamInt(configParam, "时间", 0);
            //根据合成次数
            if (ConfigUtils.GetParamString(configParam, "类型") == "统计合成次数")
            {
                // The opposing group is taken as 2 when bound to group 1, and as 1 for any other
                // group.
                var targetGroupIndex = (bindEntity.entityData.groupIndex == 1) ? 2 : 1;
                var count = battlePvpProxy.GetMergeCount(targetGroupIndex,
                    ConfigUtils.GetParamInt(configParam, "英雄ID", 0));

                var scaleCeiling = ConfigUtils.GetParamInt(configParam, "比例上限", 0);
                if (scaleCeiling==0)
                {
                    scaleCeiling = 1000;
                }

                // Every full 提升次数 merges adds 缩放比例. For example, 7 merges with 提升次数 3 and 缩放比例 100
                // gives 200, capped at 比例上限 (1000 when unset).
                value = ((int) (Mathf.Floor((float) count /
                                            ConfigUtils.GetParamInt(configParam, "提升次数", 0))) *
                         ConfigUtils.GetParamInt(configParam, "缩放比例", 0));
                value = Mathf.Min(value, scaleCeiling);

                scaleSpeed = 10000;
                
                if (bindEntity.IsMonster())
                {
                    var  bindEntityView = bindEntity.entityTop;
                    if (bindEntityView!=null&&bindEntityView.offsetY>0)
                    {
                        // value/1000 is integer division, so the offset multiplier stays 1 until
                        // value reaches 1000 and is 2 at the default cap.
                        var tmpVal = (value / 1000) + 1;
                        bindEntityView.SetOffsetY(bindEntityView.offsetY * tmpVal);
                        bindEntityView.SetFlyTextOffsetY(bindEntityView.flyTextOffsetY * tmpVal);
                    }
                }
                
                PrintUtils.LogColorFormat("模型缩放 groupIndex {0} count {1} scaleDelta {2}",
                    targetGroupIndex, count, value);
            }
            else
            {
                // Only this branch feeds scaleCount, so merge-count scaling is not undone by
                // OnCancel.
                scaleCount += value;
                // Clearing isRollback allows a later cancel to reverse the new accumulation.
                isRollback = false;
            }


            bindEntity.ChangeScale(value, scaleSpeed, scaleTime);

            if (buffId == 1260083) //巨化后触发水蔓超强化
            {
                battleEventCtrl.OnTriggerAquamenBigSkill(bindEntity.entityData.groupIndex);
            }
        }

        protected override void OnUpdate(int delta)
        {
            if (rollbackTime != 0 && time >= rollbackTime)
            {
                OnCancel();
                // Zeroing rollbackTime makes the timed rollback fire only once.
                rollbackTime = 0;
            }
        }

        protected override void OnCancel()
        {
            // An entity that has lost its data or is no longer valid is left untouched.
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }

            if (ConfigUtils.GetParamString(configParam, "类型") != "不回退" && !isRollback)
                {
                    bindEntity.ChangeScale(-scaleCount, scaleSpeed, scaleTime);
                    isRollback = true;
                    scaleCount = 0;
                }
        }
    }
}
