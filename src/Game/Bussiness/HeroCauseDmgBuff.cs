/*
 * Subscribes to real_dmg on the bound entity and checks the validity condition against the target.
 * When 方式 is 剩余血量百分比, it returns a negative amount equal to the configured percentage of the
 * target's current HP; any other mode returns 0.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
  /// <summary>
  /// 我方英雄受击减血量<br/>
  /// 1.{"effectID":426} 击中特效,编辑器显示用<br/>
  /// 2.{"伤害类型":"转换","伤害飘字":"无"},伤害类型,用于出伤统计,伤害飘字,用于提示伤害显示内容。可选值：转换，无，闪避，格挡，免疫，物理，灵能，致命，暴击<br/>
  /// 3.{"valid_cond":"valid_always"} 生效条件,使用cond配置表有效性检测
  /// </summary>
  public class HeroCauseDmgBuff : BuffBase
  {

    public override void OnAwake()
    {
      var eventParam = new BattleEventParam()
      {
        entityId = bindEntity.entityData.id,
        callParam = OnReduceHp,
      };

      AddEvent(BattleDefine.Event.real_dmg, eventParam);
    }

    protected long OnReduceHp(BattleEventCallParam _param, int eventType)
    {
      var param = _param as BattleEventRealDmgCallParam;

      int targetId = param.targetId.GetValueOrDefault();
      var buffValidParam = new BuffValidParam()
      {
        entityId = targetId,
        targetId = targetId,
      };
      if (!BuffValid.Instance.IsValid(this, config.valid_cond, buffValidParam))
      {
        return 0;
      }

      var value = ConfigUtils.GetParamInt(configParam, "数值", 0);
      var targetEntity = battleEntityProxy.GetEntity(param.targetId.GetValueOrDefault());
      long resultValue = 0;
      if (ConfigUtils.GetParamString(configParam, "方式") == "剩余血量百分比")
      {
        // Negated so the result reads as HP loss. It is based on current HP, not max HP.
        resultValue = -BattleHelper.CalPctValue(targetEntity.GetAttr(BattleDefine.Attr.hp), value);
      }

      return resultValue;
    }

    protected override void OnDestroy()
    {
    }
  }
}
