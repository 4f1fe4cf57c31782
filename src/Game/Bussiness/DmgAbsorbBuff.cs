/*
 * Implements a damage shield split across overlay entries. Each child instance (isOverlayChild)
 * works out its capacity in OnAwake and shows it on the entity's top view, while the parent
 * subscribes to reduce_hp. On each HP reduction, the parent walks overlayList in order, and each
 * child soaks its share until one child still has capacity left. Drained children are removed, and
 * if all of them drain, the parent goes too. The absorbed amount is returned as a negative value
 * and shown as absorb floating text.
 */
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
  /// <summary>
  /// 伤害吸收buff，buff生效时会显示盾、过期时会移除盾。盾不会叠加只会覆盖，覆盖时盾的初始值会被重置。<br/>
  /// 1.{"effectID":426} 击中特效,编辑器显示用<br/>
  /// 2.{"吸收上限":100},属性上限<br/>
  /// 3.{"伤害飘字":"吸收"},伤害飘字,用于提示伤害显示内容。可选值：无，闪避，格挡，免疫，物理，灵能，致命，暴击<br/>
  /// 4.{"valid_cond":"valid_always"} 生效条件,使用cond配置表有效性检测<br/>
  /// 5.{"吸收上限":{"方式":"最大血量百分比","数值":5}}，吸收上限是最大血量的百分比
  /// 6.{"吸收上限":{"方式":"攻击力百分比","数值":5,"倍数":"英雄星级"}}，吸收上限是攻击力的百分比，有倍数加成，可以不填倍数字段
  /// </summary>
  public class DmgAbsorbBuff : BuffBase
  {
    BaseEntityTopView entityTop;
    Dictionary<string, object> absorbParam;
    public override void OnAwake()
    {
      // Without a top view, the buff removes itself at once.
      entityTop = bindEntity.entityTop;
      if (entityTop == null)
      {
        SetRemove(true);
        return;
      }

      absorbParam = ConfigUtils.GetParamDictionary(configParam, "吸收上限");

      if (isOverlayChild)
      {
        // Capacity is CalConfValue(attribute, 方式, factor), plus 额外固定值 and addHp. factor is 数值,
        // multiplied by the trigger entity's step for 英雄星级, then addFactor is added. For example,
        // 数值 5, step 3 and addFactor 2 give a factor of 17.
        long attrValue = BuffValueCal.GetAttrValueByConfig(this, absorbParam);

        int factor = ConfigUtils.TryGetParamInt(absorbParam, "数值");
        if (ConfigUtils.ExistsParam(absorbParam, "倍数") &&
            ConfigUtils.TryGetParamString(absorbParam, "倍数") == "英雄星级")
        {
          var id = ConfigUtils.TryGetParamInt(param, "entityId");
          var entity = battleEntityProxy.GetEntity(id);
          if (entity != null)
          {
            factor *= entity.entityData.step;
          }  
        }
        if (ConfigUtils.ExistsParam(param, "addFactor"))
        {
          var addFactor = ConfigUtils.TryGetParamInt(param, "addFactor");
          factor += addFactor;
        }

        maxHp = BattleUtils.CalConfValue(attrValue, ConfigUtils.TryGetParamString(absorbParam, "方式"), factor);
        if (ConfigUtils.ExistsParam(absorbParam, "额外固定值"))
        {
          var fix = ConfigUtils.TryGetParamInt(absorbParam, "额外固定值");
          maxHp += fix;
        }

        if (ConfigUtils.ExistsParam(param, "addHp"))
        {
          var addHp = ConfigUtils.TryGetParamInt(param, "addHp");
          maxHp += addHp;
        }
        
        // A capacity of zero or less removes the child before any shield is shown.
        if (maxHp <= 0)
        {
          SetRemove(true);
          return;
        }

        curHp = maxHp;
        if (entityTop != null)
        {
          entityTop.ChangeShieldValue(curHp);
          entityTop.SetBloodState(true);
          entityTop.RefreshHp();
        }
      }
      else
      {
        BattleEventParam eventParam = new BattleEventParam()
        {
          entityId = bindEntity.entityData.id,
          callParam = OnReduceHp,
        };

        AddEvent(BattleDefine.Event.reduce_hp, eventParam);
      }
    }

    protected long OnReduceHp(BattleEventCallParam _param, int eventType)
    {
      var param = _param as BattleEventReduceHpCallParam;
      // Only a negative reduceHp, which is damage, gets absorbed.
      if (param.reduceHp >= 0)
      {
        return 0;
      }

      if (overlayList == null)
      {
        return 0;
      }

      long final = param.reduceHp;
      bool exhaust = true;
      foreach (FifoMap<int, BuffBase>.Node node in overlayList.Items())
      {
        var buffBase = node.Value;
        var absorbConfigParam = ConfigUtils.GetParamString(buffBase.configParam, "方式");
        // Each child caps its share at CalConfValue of the remaining damage, using its own 方式 and
        // 数值. It never takes more than what remains.
        long holdValue = System.Math.Min(-final, BattleUtils.CalConfValue(-final, absorbConfigParam,
          ConfigUtils.GetParamInt(buffBase.configParam, "数值")));
        // The child is drained: its HP goes to 0, it is removed and the loop moves on. For
        // example, with 100 damage left, a child holding 30 and a cap of 100, it absorbs 30 and
        // leaves 70 for the next child.
        if (buffBase.curHp <= holdValue)
        {
          holdValue = buffBase.curHp;
          buffBase.curHp = 0;
          final += holdValue;
          buffBase.SetRemove(true);
        }
        else if (buffBase.curHp > holdValue)
        {
          buffBase.curHp = buffBase.curHp - holdValue;
          final += holdValue;
          exhaust = false;
          break;
        }
      }

      if (exhaust)
      {
        SetRemove(true);
      }

      // value is the total absorbed, a positive number, because final started at reduceHp and each
      // child's share was added to it.
      var value = final - param.reduceHp;
      if (value == 0)
      {
        return 0;
      }

      if (entityTop != null)
      {
        entityTop.ChangeShieldValue(-value);
        entityTop.RefreshHp();
      }

      battleFacade.NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.absorb, bindEntity,
        BattleDefine.FlyingTextScale.normal, -value);
      AddExecNum();
      return -value;
    }

    protected override void OnDestroy()
    {
      // Any shield amount still shown is taken off the top view when the buff is destroyed.
      if (curHp != 0)
      {
        if (entityTop != null)
        {
          entityTop.ChangeShieldValue(-curHp);
          entityTop.RefreshHp();
        }
      }
    }

    /// <summary>
    /// Sets this buff's remaining capacity to 0 and clears the capacity of every overlay child.
    /// </summary>
    public override void ClearAbsorbValue()
    {
      curHp = 0;
      if (overlayList != null)
      {
        foreach (FifoMap<int, BuffBase>.Node node in overlayList.Items())
        {
          var buffBase = node.Value;
          buffBase.ClearAbsorbValue();
        }
      }
    }
    
    protected override void OnUpdate(int delta)
    {
      // With 麻痹清零 set, paralysis on the entity removes the shield on the next update.
      if (ExistsParam("麻痹清零") && bindEntity.IsState(BattleDefine.EntityState.paralysis))
      {
        SetRemove(true);
      }
    }
  }
}
