/*
 * Deals an area hit around the bound entity when the buff executes. OnAwake checks that 方式 is set
 * and may play a scene effect at the entity; OnExecute calls Explode. Explode finds entities
 * inside the buff's geometry range, using the entity's position and facing. It works out a damage
 * value for each target by the configured method and sends it through battleHitResultCtrl. The
 * entity named by heroId supplies attack, group index and attacker ID when it exists; otherwise
 * the bound entity stands in.
 */
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 死亡时产生爆炸
    ///{"方式":"伤害值","伤害飘字":"无","效果表现":"","目标类型":"目标阵营敌人","数值":0,"受击特效ID":0}
    /// 方式    ： 可选值，固定值/百分比
    /// </summary>
    public class DieExplodeBuff : BuffBase
    {
        string valueCalType;//值计算类型，固定值，百分比
        int calValue;//百分比计算用的
        bool isDie;//死亡判断
        int timeCount;//计时器
        public override void OnAwake()
        {
            isBreakAway = true;
            valueCalType = ConfigUtils.GetParamString(configParam, "方式");
            // A null 方式 matches none of the branches in Explode, so every target would get 0
            // damage.
            AssertExUtils.IsTrue(valueCalType != null, "Buff参数不存在(方式)字段[BuffId:{0}][方式:{1}]", buffId, valueCalType);
            // A non-zero 特效配置ID plays a scene effect at the entity's render position, and
            // EffectManager takes over hosting it.
            int level = ConfigUtils.GetParamInt(configParam, "特效配置ID", 0);
            if (level != 0)
            {

                var v = bindEntity.GetRenderPos();
                SceneEffect effect = new SceneEffect(bindEntity.entityData.groupIndex);
                effect.Play(v, level, 0);
                EffectManager.Instance.AddHostingEffect(effect);
            }
        }
   
        protected override bool OnExecute()
        {
            Explode();
            return true;
        }

        private void Explode()
        {
            var findParam = FindEntityParamPool.Get();
            var strTargetType = ConfigUtils.GetParamString(configParam, "目标类型");
            // An unmapped target type is logged, and targetType keeps its default value.
            if (!BuffDefine.TargetTypeIndex.TryGetValue(strTargetType, out var targetType))
            {
                PrintUtils.LogErrorFormat("目标类型[{0}]在BuffDefine.TargetTypeIndex里面没有对应",strTargetType);
            }

            findParam.targetType = targetType;
            findParam.targetNum = 0;
            findParam.SetEntity(bindEntity);
            findParam.group = bindEntity.entityData.group;
            findParam.atkType = (BattleDefine.AtkType)config.atk_type;
            findParam.isBallistic = config.is_ballistic;
            findParam.attrDmgType = config.dmg_type;
            findParam.transInfo = new SkillRelTransInfo();
            findParam.transInfo.posX = bindEntity.GetPos().x;
            findParam.transInfo.posY = bindEntity.GetPos().y;
            findParam.transInfo.posZ = bindEntity.GetPos().z;
            findParam.transInfo.dirX = bindEntity.GetForward().x;
            findParam.transInfo.dirZ = bindEntity.GetForward().z;

            // The pooled param is released right after the query, so it must not be used after
            // this point.
            var lstEntityId = GeometryFindEntity.GetEntityByRange(findParam, GetGeometryRange(), FindEntityDefine.OperateType.atk);
            FindEntityParamPool.Release(findParam);
            
            //计算伤害所需基础攻击力
            int heroId = ConfigUtils.GetParamInt(param, "heroId", 0);
            BattleBaseEntity entity = battleEntityProxy.GetEntity(heroId);
            // A relCalValue of 0 sets calValue to 0. A non-zero value with an existing hero sets
            // calValue to the hero's total physical attack. A non-zero value with no hero leaves
            // the field as it was.
            int calFix = ConfigUtils.GetParamInt(param, "relCalValue", 0);
            if (calFix == 0)
            {
                calValue = calFix;
            } else if (entity != null)
            {
                calValue = (int)entity.GetTotalAttr(BattleDefine.Attr.phy_atk, config.defense_id);
            }

            foreach (var entityId in lstEntityId)
            {
                BattleHitParam hitParam = new BattleHitParam();
                long resultValue = 0;
                // Fixed and percent modes apply only when calValue is non-zero, and max-HP percent
                // applies only when calValue is 0. Target max-HP percent is checked on its own and
                // overrides either.
                if (calValue != 0) {
                    if (valueCalType == "固定值")
                    {
                        resultValue = ConfigUtils.GetParamInt(configParam, "数值", 0);
                    }
                    else if (valueCalType == "百分比")
                    {
                        resultValue = BattleHelper.CalPctValue(calValue, ConfigUtils.GetParamInt(configParam, "数值", 0));
                    }
                }
                else if (valueCalType == "最大血量百分比")
                {
                    resultValue = BattleHelper.CalPctValue(bindEntity.GetAttr(BattleDefine.Attr.max_hp), ConfigUtils.GetParamInt(configParam, "数值", 0));
                }
                if (valueCalType == "目标血量百分比") //需要找到目标
                {
                    var enTarget = battleEntityProxy.GetEntity(entityId);
                    if (enTarget != null)
                    {
                        resultValue = BattleHelper.CalPctValue(enTarget.GetAttr(BattleDefine.Attr.max_hp), ConfigUtils.GetParamInt(configParam, "数值", 0));
                    }

                }

                hitParam.buffId = buffId;
                hitParam.resultValue = resultValue;
                // Both are indexer lookups, so 伤害类型 and 伤害飘字 must exist in their tables.
                hitParam.dmgType = BuffDefine.DmgTypeIndex[ConfigUtils.GetParamString(configParam, "伤害类型")];
                hitParam.dmgShow = BuffDefine.DmgShowIndex[ConfigUtils.GetParamString(configParam, "伤害飘字")];
                hitParam.relEntityId = heroId;
                if (entity != null)
                {
                    hitParam.groupIndex = entity.entityData.groupIndex;
                }
                else
                {
                    hitParam.groupIndex = bindEntity.entityData.groupIndex;
                }
               
                int entityId1;
                if (entity != null)
                    entityId1 = entity.entityData.id;
                else
                    entityId1 = bindEntity.entityData.id;
                // The attacker is the hero entity when found, otherwise the bound entity, and the
                // hit type is buff.
                battleHitResultCtrl.HitResult(entityId1, entityId, BattleDefine.HitType.buff,  hitParam, 0);

                //设置特效
                var effectId = ConfigUtils.GetParamInt(configParam, "受击特效ID", 0);
                //播放受击特效
                if (effectId != 0)
                {
                    battleEffectCtrl.PlayHitEffectByConfigID(entityId1, entityId, effectId, 0);
                }
            }
        }

        protected override void OnDestroy()
        {
        }
    }
}
