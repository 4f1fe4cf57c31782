/*
 * @Description: 修改属性buff
 */


using System;
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Changes the attribute named by "属性" according to the "方式" way. It keeps the net amount it
    /// has applied in addValue and subtracts exactly that amount on cancel, destroy or reset. It
    /// also handles layer-scaled values, a jump-car trigger, buffs on convoy carriages and a
    /// looping sound.
    /// </summary>
    public class AttrChangeBuff : BuffBase
    {
        private string attrName;
        /// <summary>
        /// The net amount this buff currently has on attrName. OnCancel subtracts it and sets it
        /// back to 0, and OnExecute treats 0 as meaning not yet applied.
        /// </summary>
        private long addValue = 0;
        private BattleDefine.AttrType attrChangeType;
        /// <summary>
        /// Set when "同类衰减" hands the value to FixBuffValue. In that case addValue is never
        /// increased, and cancel calls ResetBuffValue instead of subtracting.
        /// </summary>
        private bool isFixBuffValue = false;

        string way;
        /// <summary>
        /// Starts as "数值". It can be randomized or scaled per mille in OnAwake, and
        /// ChangeAngelValue can overwrite it later.
        /// </summary>
        int configValue;
        /// <summary>
        /// True only when a jump parameter is present and the entity is neither a boom car nor a
        /// coin car.
        /// </summary>
        bool canJumpCar = false;

        /// <summary>
        /// Added to the total once the layer count reaches 2. ChangeAngelExtraValue can change it
        /// at runtime.
        /// </summary>
        int angelExtraValue = 0;
        bool isAngelExtra = false;
        /// <summary>
        /// Per-mille factors indexed by layer count minus 1. angelFixMax, its last entry, is used
        /// for any layer count at or beyond the list length.
        /// </summary>
        List<int> angelOverlayFix = null;
        int angelFixMax = 0;
        bool isGodzillaAtkSpeed = false;
        /// <summary>
        /// Stays NULL_PLAYER until the loop sound starts. OnDestroy stops the sound only when it
        /// has been changed from NULL_PLAYER.
        /// </summary>
        long loopSoundPlayer = CSSoundManager.NULL_PLAYER;

        /// <summary>
        /// Only the presence of a key is checked; the bool values are not read. A matching buffId
        /// has configValue scaled per mille in OnAwake.
        /// </summary>
        Dictionary<int, bool> dicJianShengSkinDmgIncreaseBuffId = new Dictionary<int, bool>()
        {
            { 3480086,true },
            { 3480087,true },
            { 3480088,true },
            { 3480089,true },
            { 3480090,true },
        };

        public override void OnAwake()
        {
            // With "非精英BOSS", the buff marks itself for removal on a boss or elite and skips all
            // remaining setup.
            if (ExistsParam("非精英BOSS"))
            {
                bool isBossOrElite = FindEntityUtils.IsBossOrElite(bindEntity);
                if (isBossOrElite)
                {
                    SetRemove(true);
                    return;
                }
            }

            isGodzillaAtkSpeed = GetString("哥斯拉攻速转换") == "是";

            angelExtraValue = GetInt("两层额外数值", 0);
            isAngelExtra = angelExtraValue != 0;

            angelOverlayFix = ExistsParam("层数数值衰减") ? GetIntList("层数数值衰减") : null;
            if (angelOverlayFix != null)
            {
                angelFixMax = angelOverlayFix[angelOverlayFix.Count - 1];

                // Assumes the bound entity is a hero. angelSpecEffect is computed once per entity:
                // it is true when the hero's career is a key of the career dictionary for
                // relGroupIndex.
                BattleHeroEntity e = (BattleHeroEntity)bindEntity;
                var entityData = e.GetEntityData();
                if (!entityData.angelSpecEffect)
                {
                    int career = e.GetConfigData().career;

                    int relGroupIndex = ConfigUtils.GetParamInt(param, "relGroupIndex", 0);
                    var dicCareer = battlePvpProxy.dicGroupIndexBDCareer[relGroupIndex];
                    entityData.angelSpecEffect = dicCareer.ContainsKey(career);
                }
            }

            addValue = 0;
            isFixBuffValue = false;

            var name = ConfigUtils.GetParamString(configParam, "属性");
            attrName = BattleDefine.ConfigAttrName[name];
            // Fails the assertion when "属性" has no entry in ConfigAttrName, naming the buff id and
            // the attribute string.
            AssertExUtils.IsTrue(attrName != null, "Buff参数不存在属性隐射[BuffId:{0}][属性:{1}]", buffId, name);
            way = ConfigUtils.GetParamString(configParam, "方式");
            configValue = GetInt("数值", 0);

            if (ExistsParam("无条件减速") && ExistsParam("最小值"))
            {
                // With "数值" 30 and "最小值" 10, the draw is taken between -30 and -10 and then
                // negated, so configValue lands in the 10 to 30 range.
                var configChangeValue = BattleHelper.Random(-GetInt("数值"), -GetInt("最小值"));
                configValue = -configChangeValue;
            }
            bool isJianShengSkin;
            if (dicJianShengSkinDmgIncreaseBuffId.TryGetValue(buffId,out isJianShengSkin))
            {
                if (battleProxy.IsCooperate())
                {
                    // Per-mille scaling with different ratios for cooperate and normal battles.
                    // For example, 100 with a ratio of 1500 becomes 150.
                    configValue = IntMath.Divide(configValue * BattleDefine.jianShengSkinCooperateDmgIncreaseRatio, 1000);
                }
                else
                {
                    configValue = IntMath.Divide(configValue * BattleDefine.jianShengSkinDmgIncreaseRatio, 1000);
                }
            }

            if (ExistsParam("无条件减速"))
            {
                bindEntity.entityData.canReduceMoveSpeed = true;
            }

            if (ExistsParam("跳车条件") || ExistsParam("停止跳车"))
            {
                canJumpCar = !FindEntityUtils.IsBoomCar(bindEntity) && !FindEntityUtils.IsCoinCar(bindEntity);
            }

            // For a slowing move speed change on a boss or elite with "精英BOSS百分比", a positive
            // lastTime is cut by that percent, so 3000 at 50 becomes 1500. A buff without a
            // positive lastTime is removed instead.
            if (name == "移速" && configValue < 0)
            {
                if (ExistsParam("精英BOSS百分比") && FindEntityUtils.IsBossOrElite(bindEntity))
                {
                    if (lastTime > 0)
                    {
                        int lastTimeTest = IntMath.Divide(lastTime * GetInt("精英BOSS百分比"), 100);
                        SetLastTime(lastTimeTest);
                    }
                    else
                    {
                        SetRemove(true);
                        return;
                    }
                }
                ComputeControlRatio(BattleDefine.Attr.slow_resist);
            }
        }

        /// <summary>
        /// On each update, when "跳车条件" is present and canJumpCar is true, rampartLength is compared
        /// with "跳车格子" using the operator string. An unknown operator never triggers. Buff 210000
        /// is created on every update in which the comparison holds.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
            string cond = GetString("跳车条件");
            if (cond != null && canJumpCar)
            {
                var distance = GetInt("跳车格子");
                var laneLength = bindEntity.rampartLength;

                bool isCarChange = false;

                if (cond == "大于")
                {
                    isCarChange = (laneLength > distance);
                }
                else if (cond == "小于")
                {
                    isCarChange = (laneLength < distance);
                }
                else if (cond == "等于")
                {
                    isCarChange = (laneLength == distance);
                }
                else if (cond == "不等于")
                {
                    isCarChange = (laneLength != distance);
                }
                else if (cond == "大于等于")
                {
                    isCarChange = (laneLength >= distance);
                }
                else if (cond == "小于等于")
                {
                    isCarChange = (laneLength <= distance);
                }

                if (isCarChange)
                {
                    BuffBase.Create(210000, bindEntity, null, true);
                }
            }
        }

        /// <summary>
        /// Without valid_cond, every execute calls ChangeAttr and adds to addValue again. With
        /// "无条件减速", every valid execute applies and every invalid one returns false without
        /// cancelling.
        /// </summary>
        protected override bool OnExecute()
        {
            if (config.valid_cond.Count <= 0)
            {
                ChangeAttr();
                return true;
            }

            bool isCanValid = BuffValid.Instance.IsValid(this, config.valid_cond, new BuffValidParam { entityId = bindEntity.entityData.id, targetId = bindEntity.entityData.id });
            if (ExistsParam("无条件减速"))
            {
                if (isCanValid)
                {
                    ChangeAttr();
                    return true;
                }
                return false;
            }
            // Applies only while nothing is applied yet, and cancels any applied total when the
            // condition fails.
            if (isCanValid && addValue == 0)
            {
                ChangeAttr();
                ShowEffect();
            }
            else if (!isCanValid && addValue != 0)
            {
                OnCancel();
                HideEffect();
                return false;
            }
            else if (!isCanValid)
            {
                HideEffect();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Re-checks angelSpecEffect using the relGroupIndex from the new parameters, then
        /// reapplies through the overlay path.
        /// </summary>
        protected override void OnOverlay(Dictionary<string, object> newParam)
        {
            if (angelOverlayFix != null)
            {
                BattleHeroEntity e = (BattleHeroEntity)bindEntity;
                if (angelOverlayFix != null && !e.GetEntityData().angelSpecEffect)
                {
                    int career = e.GetConfigData().career;

                    int relGroupIndex = ConfigUtils.GetParamInt(newParam, "relGroupIndex", 0);
                    var dicCareer = battlePvpProxy.dicGroupIndexBDCareer[relGroupIndex];
                    e.GetEntityData().angelSpecEffect = dicCareer.ContainsKey(career);
                }
            }
            ChangeAttr(true);
        }

        /// <summary>
        /// Also goes through the overlay path. With angelOverlayFix, the total is recomputed from
        /// the new overlayNum, so dropping a layer lowers the applied amount.
        /// </summary>
        protected override void OnRemoveOverlay()
        {
            ChangeAttr(true);
        }

        /// <summary>
        /// Computes a change value from config and parameters, converts it by way into a value and
        /// an AttrType, adjusts it for boss and slow resistance, applies it, and then triggers
        /// convoy buffs, the loop sound and the stop-jump check.
        /// </summary>
        public void ChangeAttr(bool isOverlay = false)
        {
            // With "同帧一个", only one apply per logic frame is allowed for each entity, because the
            // frame is stored in the shared addSameBuffFrame field of entityData.
            if (ConfigUtils.ExistsParam(configParam, "同帧一个"))
            {
                if (bindEntity.entityData.addSameBuffFrame == BattleDefine.logicFrame)
                {
                    return;
                }
                bindEntity.entityData.addSameBuffFrame = BattleDefine.logicFrame;
            }

            long value = 0;
            // addNum defaults to 1. It is negated for monsters when the attribute is move speed
            // and the group's special args contain "减速变加速", which turns a slow into a speed
            // increase.
            int addNum = ConfigUtils.GetParamInt(param, "addNum", 1);
            if (attrName == BattleDefine.Attr.move_speed && battlePvpProxy.dicGroupIndexSpecArg[groupIndex].ContainsKey("减速变加速") && bindEntity.IsMonster())
            {
                addNum *= -1;
            }
            // For example, "数值" -20 with an addNum of 2 and a fixValue of 3 gives -120.
            long changeValue = configValue * addNum;
            if (ConfigUtils.ExistsParam(param, "fixValue"))
            {
                changeValue *= ConfigUtils.GetParamInt(param, "fixValue", 0);

            }
            //比如智能碰撞，No.36年兽铠甲技能的攻击力为当前攻击力75%，而智能碰撞的攻击力是攻打力，需要将智能碰撞buff的百分值*0.75
            if (ConfigUtils.ExistsParam(param, "strategyAttrFixRate") && changeValue != 0)
            {
                changeValue = BattleHelper.CalPerMilValue(changeValue, ConfigUtils.GetParamLong(param, "strategyAttrFixRate", 0));
            }
            if (ConfigUtils.ExistsParam(configParam, "额外损失血量比"))
            {
                long cur_hp = bindEntity.GetAttr(BattleDefine.Attr.hp);
                long max_hp = bindEntity.GetAttr(BattleDefine.Attr.max_hp);
                //计算一次系数
                changeValue += IntMath.Divide((max_hp - cur_hp) * 100, (max_hp * GetInt("额外损失血量比") * GetInt("倍率", 1)));
            }

            // "固定值" adds the value. "百分比" multiplies as a percent. "千分比" is divided by 10 into a
            // percent, so 250 becomes 25. "百分比层数数值" ignores changeValue and picks from "层数数值" by
            // overlayId - 1. Any other way keeps the previous attrChangeType.
            if (way == "固定值")
            {
                value = (int)changeValue;
                attrChangeType = BattleDefine.AttrType.Add;
            }
            else if (way == "百分比")
            {
                value = changeValue;
                attrChangeType = BattleDefine.AttrType.Mult;
            }
            else if (way == "千分比")
            {
                value = IntMath.Divide(changeValue, 10L);
                attrChangeType = BattleDefine.AttrType.Mult;
            }
            else if (way == "百分比层数数值")
            {
                value = GetIntList("层数数值")[overlayId - 1];
                attrChangeType = BattleDefine.AttrType.Mult;
            }
            else
            {
                value = changeValue;
            }

            // "独立乘区" overrides the type chosen above for every way.
            if (ExistsParam("独立乘区"))
            {
                attrChangeType = BattleDefine.AttrType.Final_mult;
            }

            // Returns before addValue, the convoy buffs and the sound are touched. OnCancel relies
            // on isFixBuffValue to undo through ResetBuffValue.
            if (ExistsParam("同类衰减"))
            {
                ((BattleHeroEntity)bindEntity).FixBuffValue(id, attrName, value, attrChangeType, configParam);
                isFixBuffValue = true;
                return;
            }
            else if (attrName == BattleDefine.Attr.hp && value > 0)
            {
                bindEntity.ChangeAttr(BattleDefine.Attr.max_hp, value, attrChangeType);
            }
            if (FindEntityUtils.IsBoss(bindEntity) && attrName == BattleDefine.Attr.move_speed)
            {
                // Bosses receive half of any move speed change.
                value = BattleUtils.Divide(value, 2);
            }
            if (attrName == BattleDefine.Attr.move_speed && value < 0)
            {
                // Slows are reduced by the resist percent. A value of -40 with 25 resist gives -40
                // - (-10) = -30.
                var resist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.reduce_move_speed_resist);
                value -= IntMath.Divide(resist * value, 100);
            }
            if (isOverlay && angelOverlayFix != null)
            {
                // Computes the target total and subtracts addValue so that addValue equals that
                // target after the apply. For example, value 10 with 3 layers and factors [1000,
                // 800, 600] gives 30 * 600 / 1000 = 18, plus the extra value, minus the previous
                // total.
                if (overlayNum > 0)
                {
                    int curExVal = 0;
                    if (overlayNum >= 2 && isAngelExtra)
                    {
                        curExVal = angelExtraValue;
                    }
                    int percent = overlayNum >= angelOverlayFix.Count ? angelFixMax : angelOverlayFix[overlayNum - 1];
                    value = BattleHelper.CalPerMilValue(value * overlayNum, percent) + curExVal - addValue;
                }
            }
            // Applies the delta; addValue keeps the running sum that OnCancel will reverse.
            bindEntity.ChangeAttr(attrName, value, attrChangeType);
            addValue += value;
            if(isGodzillaAtkSpeed)
            {
                ((BattleHeroEntity)bindEntity).GetEntityData().showGodzillaAtkSpeedDmg = (int)addValue;
            }
            // Creates carBuffId on every carriage of this NPC's convoy. With "是否跟随", the current
            // total addValue is passed as the carriage buff's addNum.
            var carBuffId = GetInt("车队BUFFID");
            if (carBuffId != 0)
            {
                var selfNpc = (BattleNpcEntity)bindEntity;
                int tempRouteIndex = selfNpc.GetEntityData().tempRouteIndex;
                List<BattleBaseEntity> carEntities = MultiGenUnitQueue.Instance.GetCarriages(tempRouteIndex, selfNpc.GetEntityData().carId);
                foreach (var carEntitie in carEntities)
                {
                    if (carEntitie != null)
                    {
                        Dictionary<string, object> palyCarBuffParam = new Dictionary<string, object>();
                        if (ExistsParam("是否跟随"))
                        {
                            palyCarBuffParam["addNum"] = addValue;
                        }
                        BuffBase.Create(carBuffId, carEntitie, palyCarBuffParam, false);
                    }
                }
            }
            int loopSoundId = GetInt("循环音效ID");
            if (loopSoundId != 0 && loopSoundPlayer == CSSoundManager.NULL_PLAYER && battlePvpProxy.IsPlaySound(bindEntity.entityData.groupIndex, loopSoundId))
            {
                // The loop is started only once; later applies keep the sound that is already
                // playing.
                loopSoundPlayer = CSSoundManager.Instance.PlaySkill(loopSoundId, true);
            }
            // When "停止跳车" applies, buff 210000 is created once the entity's total move speed is 0
            // or below after this change.
            if (ExistsParam("停止跳车") && canJumpCar && bindEntity.GetTotalAttr(BattleDefine.Attr.move_speed) <= 0)
            {
                BuffBase.Create(210000, bindEntity, null, false);
            }
        }

        /// <summary>
        /// Undoes in one step. It does nothing when nothing is applied or the entity is no longer
        /// valid. Otherwise it subtracts addValue, clears bdMoveSpeed and marks carBuffId buffs on
        /// the carriages for removal.
        /// </summary>
        protected override void OnCancel()
        {
            if (ExistsParam("同类衰减") && isFixBuffValue)
            {
                ((BattleHeroEntity)bindEntity).ResetBuffValue(id, configParam, attrName, attrChangeType);
                return;
            }
            if (addValue == 0)
            {
                return;
            }
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }
            bindEntity.ChangeAttr(attrName, -addValue, attrChangeType);
            addValue = 0;
            bindEntity.bdMoveSpeed = false;
            // Writes 0, because addValue was cleared just above.
            if(isGodzillaAtkSpeed)
            {
                ((BattleHeroEntity)bindEntity).GetEntityData().showGodzillaAtkSpeedDmg = (int)addValue;
            }
            var carBuffId = GetInt("车队BUFFID");
            if (carBuffId != 0)
            {
                var selfNpc = (BattleNpcEntity)bindEntity;
                int tempRouteIndex = selfNpc.GetEntityData().tempRouteIndex;
                List<BattleBaseEntity> carEntities = MultiGenUnitQueue.Instance.GetCarriages(tempRouteIndex, selfNpc.GetEntityData().carId);
                foreach (var carEntitie in carEntities)
                {
                    if (carEntitie != null)
                    {
                        BuffBase buff = carEntitie.GetBuffById(carBuffId);
                        if (buff != null)
                        {
                            buff.SetRemove(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels first, then clears firstSpeedUp for the listed buff ids and stops the loop sound
        /// if one was started.
        /// </summary>
        protected override void OnDestroy()
        {
            OnCancel();
            if (buffId == 210045 || buffId == 210041 || buffId == 210047 || buffId == 210046 || buffId == 210048)
            {
                BattleNpcEntity entity = (BattleNpcEntity)bindEntity;       // 机动车destory的时候取消角色减速
                entity.firstSpeedUp = false;
            }
            if (loopSoundPlayer != CSSoundManager.NULL_PLAYER)
            {
                CSSoundManager.Instance.StopSkill(loopSoundPlayer, GetInt("循环音效ID"));
            }
        }

        /// <summary>
        /// Leaves addValue at 0, so the next OnExecute takes the first-apply path again.
        /// </summary>
        protected override void OnReset()
        {
            OnCancel();
        }

        /// <summary>
        /// Writes the new "数值" back into configParam so later GetInt reads see it, updates
        /// configValue and reapplies through the overlay path. It does nothing once the buff is
        /// marked for removal.
        /// </summary>
        public void ChangeAngelValue(int value)
        {
            if(IsRemove()) { return; }
            int newVal = GetInt("数值", 0) + value;
            configParam["数值"].SetValue(newVal);
            configValue = newVal;
            ChangeAttr(true);
        }

        /// <summary>
        /// Sets isAngelExtra to true even when the new value is 0, then reapplies through the
        /// overlay path.
        /// </summary>
        public void ChangeAngelExtraValue(int value)
        {
            if(IsRemove()) { return; }
            int newVal = GetInt("两层额外数值", 0) + value;
            configParam["两层额外数值"].SetValue(newVal);
            angelExtraValue = newVal;
            isAngelExtra = true;
            ChangeAttr(true);
        }
    }
}
