
/*
 * Hooks change_total_hit_dmg on the bound entity. When the validity condition holds and 伤害方式 is
 * 任意, it shows a floating text, may remove itself on fire damage and returns 1; otherwise it
 * returns 0.
 */
namespace Game.Bussiness
{
  /// <summary>
  /// 总受击后伤害变化
  /// 1.{"伤害飘字":"无"},伤害飘字,用于提示伤害显示内容。可选值：无，闪避，格挡，免疫，物理，灵能，致命，暴击 <br/>
  /// 2.{"火系伤害移除概率":8000} 火系伤害移除概率千分比
  /// </summary>
  public class ChangeTotalHitDmgBuff : BuffBase
  {
    private int dmgFireRemoveProb;

    public override void OnAwake()
    {
      var eventParam = new BattleEventParam()
      {
        entityId = bindEntity.entityData.id,
        callParam = OnChangeHitDmg,
      };

      AddEvent(BattleDefine.Event.change_total_hit_dmg, eventParam);
      dmgFireRemoveProb = GetInt("火系伤害移除概率", 0);
    }

    protected long OnChangeHitDmg(BattleEventCallParam _param, int eventType)
    {
      var param = _param as BattleEventChangeTotalHitDmgCallParam;


      // A missing damage type becomes -1, which is not the fire type.
      var heroDmgType = param.heroDmgType ?? (BattleDefine.HeroDmgType)(-1);
      var buffValidParam = new BuffValidParam()
      {
        entityId = bindEntity.entityData.id,
        targetId = bindEntity.entityData.id
      };
      if (!BuffValid.Instance.IsValid(this, config.valid_cond, buffValidParam))
      {
        return 0;
      }

      if (ConfigUtils.GetParamString(configParam, "伤害方式") == "任意")
      {
        var dmgShow = BattleDefine.DmgShow.none;
        // A 伤害飘字 name not found in the table falls back to immune.
        if (!BuffDefine.DmgShowIndex.TryGetValue(GetString("伤害飘字"), out dmgShow))
        {
          dmgShow = BattleDefine.DmgShow.immune;
        }

        battleFacade.NotifyEvent("ShowFlyingText", BattleDefine.FlyingText.blood, bindEntity,
          BattleDefine.FlyingTextScale.normal, -1, 0, dmgShow);

        if (dmgFireRemoveProb != 0 && heroDmgType == BattleDefine.HeroDmgType.fire)
        {
          // dmgFireRemoveProb is the chance to drop this buff after a fire hit. The method still
          // returns 1 either way.
          if (BattleHelper.ProbPctValue(dmgFireRemoveProb))
          {
            SetRemove(true);
          } 
        }
        
        return 1;
      }

      return 0;
    }
  }
}
