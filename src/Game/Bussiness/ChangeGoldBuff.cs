/*
 * Computes an sp amount from config and grants it to the bound entity's group, with optional fly
 * animations and a floating-number effect. In the 怪物自己死亡 mode, OnAwake registers a kill_unit
 * listener for this entity and sets eventTrigger, so direct OnExecute calls return false. When the
 * kill fires, OnKillUnit clears the flag and runs OnExecute. The amount starts as 数值 times addNum,
 * is reshaped by the 类型 mode, then rescaled by 精英倍率. The award itself runs in a local callback,
 * either immediately or when the PlayFlyMonsterSp animation completes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class ChangeGoldBuff : BuffBase
    {
        bool isMe;
        bool eventTrigger;

        public override void OnAwake()
        {
            isMe = battlePvpProxy.IsMe(bindEntity.entityData.groupIndex);

            if (GetString("条件") == "怪物自己死亡")
            {
                var param = new BattleEventParam()
                {
                    groupIndex = groupIndex,
                    targetId = bindEntity.entityData.id,
                    callParam = OnKillUnit,
                };
                eventTrigger = true;
                battleEventCtrl.AddListener(BattleDefine.Event.kill_unit, param);
            }

        }

        /// <summary>
        /// Writes the value passed through SetLoadedCallback into the effect's texiao/TextMesh
        /// child once the effect has loaded.
        /// </summary>
        private void EffectCallback(GameObject effect, object param)
        {
            var value = (int)param;
            string str = value >= 0 ? "+" + value : "-" + value;
            CustomUnityUtils.SetTextMesh(effect.transform, "texiao/TextMesh", str);
        }

        protected override bool OnExecute()
        {
            // While the kill event is pending, a direct execution does nothing and reports false.
            if (eventTrigger)
            {
                return false;
            }

            int addNum = ConfigUtils.GetParamInt(param, "addNum", 0);
            // addNum defaults to 1. For example, 数值 20 with addNum 3 gives 60.
            addNum = addNum == 0 ? 1 : addNum;
            var value = GetInt("数值") * addNum;

            var valueType = GetString("类型");
            // 随机 replaces the scaled value entirely with a random number between 最小值 and 最大值.
            if (valueType == "随机")
            {
                int min = GetInt("最小值");
                int max = GetInt("最大值");
                value = BattleHelper.Random(min, max);
            }
            else if (valueType == "概率")
            {
                int prob = GetInt("概率");
                // 概率 is a percent chance: with 概率 30, a roll above 30 skips the award and still
                // returns true.
                if (BattleHelper.Random(1, 100) > prob)
                {
                    return true;
                }
            }
            else if (valueType == "星级倍率")
            {
                value *= bindEntity.entityData.step;
            }
            else if (valueType == "最高星级倍率")
            {
                var selfHeroAttr = battleChessProxy.GetHeroAttr(ConfigUtils.GetParamInt(param, "entityId", 0));
                var enemeyHeroAttr = battleChessProxy.GetHeroAttr(ConfigUtils.GetParamInt(param, "targetId", 0));
                var maxStep = Mathf.Max(selfHeroAttr.step, enemeyHeroAttr.step);
                value *= maxStep;
            }
            else if (valueType == "星级成本百分比")
            {
                // The cost is 100 × 2^(step−1), so step 3 gives 400. The value is then derived
                // from that cost and 数值 through CalPctValue.
                var heroCost = 100f * Mathf.Pow(2, ConfigUtils.GetParamInt(param, "selectHeroStep", 0) - 1);
                value = BattleHelper.CalPctValue((int) heroCost, value);
            }
            else if (valueType == "传入参数")
            {
                value = ConfigUtils.GetParamInt(param, "value", 0);
            }
            // 精英倍率 rescales the amount per mille through CalPerMilValue; 0 leaves it unchanged.
            var abIncomeChgPct = GetInt("精英倍率", 0);
            if (abIncomeChgPct != 0)
            {
                var incomeChgPct = abIncomeChgPct;
                value = BattleHelper.CalPerMilValue(incomeChgPct, value);
            }

            // The 作用方 fly visuals run only for the local player's group and come before the zero
            // check, so they play even when the amount is 0.
            if (ExistsParam("作用方"))
            {
                if (TryGetInt("作用方") == 1 && isMe)
                    {
                        var position = bindEntity.GetRenderPos();
                        battleCtrl.NotifyEvent("PlayFlySpGold", (Vector2) position, value, 0,GetString("特效类型"));
                    }
                    else if (TryGetInt("作用方") != 2 && TryGetString("作用方") == "boss" && isMe)
                    {
                        var position = bindEntity.GetRenderPos();
                        battleCtrl.NotifyEvent("PlayFlySpBoss", position,value,0,true);
                    }
            }

            // A zero amount skips the award and the number effect.
            if (value==0)
            {   
                return true;
            }
            
            // The callback captures value, so a later call from the fly animation still awards the
            // amount computed in this execution.
            void OnPlayFlySpGoldComplete(object obj)
            {
                battleAiCtrl.AddSp(bindEntity.entityData.groupIndex, value);
                if (isMe)
                {
                    battleProxy.ChangeExistSp(value);
                    if (isCountRogueEarning)
                    {
                        battleRogueCtrl.UpdateRogueEventEarning(rogueId,new Dictionary<string, object>{{"value",value}});
                    }
                }
                else
                {
                    // For the other group in PvE, a nonzero 合作数值 passes value ÷ rate to the local
                    // sp. For example, 90 with rate 3 adds 30.
                    var rate = GetInt("合作数值", 0);
                    if (battleProxy.IsPve() && rate != 0)
                    {
                        battleProxy.ChangeExistSp(IntMath.Divide(value, rate));
                    }
                }
            }

            if (ExistsParam("展示飞金币效果"))
            {
                var position = bindEntity.GetRenderPos();
                battleFacade.NotifyEvent("PlayFlyMonsterSp", position, new Action<object>(OnPlayFlySpGoldComplete));
            }
            else
            {
                OnPlayFlySpGoldComplete(null);
            }
            
            var effectId = ConfigUtils.GetParamInt(configParam, "特效ID", 0);
            if (effectId != 0)
            {
                var position = bindEntity.GetRenderPos();
                var effect = new SceneEffect(bindEntity.entityData.groupIndex);
                effect.SetLoadedCallback(EffectCallback, value);
                if (!string.IsNullOrEmpty(ConfigUtils.GetParamString(configParam, "特效偏移")))
                {
                    // 特效偏移 raises the popup's z by 0.5 per unit above 1, so a value of 5 adds 2.0.
                    var popupOffsetZ = 0.5 * (value - 1);
                    effect.Play(new Vector3(position.x, position.y, (float) (position.z + popupOffsetZ)), effectId, 0);
                }
                else
                {
                    effect.Play(position, effectId, 0);
                }
                EffectManager.Instance.AddHostingEffect(effect);
            }

            return true;
        }

        long OnKillUnit(BattleEventCallParam param, int eventType)
        {
            // The flag is never set again, so once the kill has fired, later direct executions
            // also award.
            eventTrigger = false;
            OnExecute();
            return 0;
        }
    }
}
