/*
 * Changes the damage the bound entity takes when it is hit. OnAwake subscribes OnChangeHitDmg to
 * change_hit_dmg. If removal is tied to the source stopping its skill, it also subscribes
 * OnSrcEntitySKillComplete to that source's rel_skill_complete. OnChangeHitDmg checks the validity
 * condition, then filters on attack kind, overlay state, trigger identity, hero damage type and
 * career, and turns 数值 into a fixed, percent or per-mille amount. The returned long is the change,
 * and 0 means no effect. It also sets the floating text and plays the hit effect and sound as
 * configured.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
  /// <summary>
  /// 受击后伤害变化
  /// 1.{"数值":3,"伤害飘字":"无"},数值,数值,伤害飘字 <br/>
  /// 2.{"受击特效":""},是否播受击特效;受击特效Id;受击特效时长 <br/>
  /// 3.{"移除条件":"永久存在"}, 移除条件 <br/>
  /// 4.{"方式":"固定值",}   <br/>
  /// </summary>
  public class ChangeHitDmgBuff : BuffBase
  {
    /// <summary>
    /// Career code, where 0 turns off the career filter.
    /// </summary>
    private int career;
    private BattleDefine.HeroDmgType dmgType = BattleDefine.HeroDmgType.none;
    /// <summary>
    /// Percentage applied to the result last. It is set only when the bound entity is a boss or
    /// elite; otherwise it stays 0 and is skipped.
    /// </summary>
    private int dmgRatio;

    public override void OnAwake()
    {
      maxHp = bindEntity.GetAttr(BattleDefine.Attr.max_hp);
      var type = GetString("受击类型");
      var eventParam = new BattleEventParam();
      eventParam.entityId = bindEntity.entityData.id;
      eventParam.hitType = type != null ? (BattleDefine.HitType)BattleDefine.ConfigHitTypeIndex[type] : (BattleDefine.HitType)(-1);
      eventParam.skillId = GetInt("技能ID", 0);
      eventParam.callParam = OnChangeHitDmg;
      AddEvent(BattleDefine.Event.change_hit_dmg, eventParam);
      int sourceEntityId = GetInt("entityId", 0);
      // The removal hook needs both this condition and a non-zero source ID.
      if (GetString("移除条件") == "触发者停止技能" && sourceEntityId != 0)
      {
        BattleEventParam removeParam = new BattleEventParam()
        {
          entityId = sourceEntityId,
          callParam = OnSrcEntitySKillComplete
        };
        AddEvent(BattleDefine.Event.rel_skill_complete, removeParam);
      }

      if (ExistsParam("英雄类型"))
      {
        dmgType = BattleDefine.HeroDmgNameToType[GetString("英雄类型")];
      }

      if (ExistsParam("英雄职业"))
      {
        career = HeroEnum.ConfigCareerName[GetString("英雄职业")];
      }
      
      if (FindEntityUtils.IsBossOrElite(bindEntity))
      {
        dmgRatio = GetInt("精英BOSS百分比", 0);
      }
    }

    protected long OnChangeHitDmg(BattleEventCallParam _param, int eventType)
    {
      var param = _param as BattleEventChangeHitDmgCallParam;
      var buffValidParam = new BuffValidParam()
      {
        entityId = bindEntity.entityData.id,
        targetId = bindEntity.entityData.id
      };
      if (!BuffValid.Instance.IsValid(this, config.valid_cond, buffValidParam))
      {
        return 0;
      }

      // Only 弹道 restricts the attack kind. Any other 攻击类型 value lets both melee and ballistic hits
      // through.
      var hitType = param.hitParams.isBallistic; //0是近战，1是弹道
      var eName = GetString("攻击类型");
      if (eName == "弹道" && hitType != 1)
      {
        return 0;
      }

      // With overlay type 2, an instance that holds an overlay list returns 0.
      if (config.overlay_type == 2 && overlayList != null)
      {
        return 0;
      }

      int sourceId = param.relId;
      BattleBaseEntity sourceEntity = battleEntityProxy.GetEntity(sourceId);
      // If the source entity cannot be found, every source-based filter below is skipped.
      if (sourceEntity != null)
      {
        // When the value object is the trigger, the hit must come from the entity stored in the
        // param entityId.
        if (BuffDefine.GetValueObjectType(ConfigUtils.GetParamString(configParam, "生效对象"), buffId) == BuffDefine.ValueObjectType.trigger)
        {
          var entityId = ConfigUtils.GetParamInt(this.param, "entityId", 0);
          var entity1 = battleEntityProxy.GetEntity(entityId);
          if (entity1 == null || entity1.entityData.id != sourceEntity.entityData.id)
          {
            return 0;
          }
        }

        if (dmgType != BattleDefine.HeroDmgType.none)
        {
          if (!sourceEntity.IsHero() || dmgType != (BattleDefine.HeroDmgType)((BattleHeroEntity)sourceEntity).GetConfigData().main_attr_type)
          {
            return 0;
          }
        }

        // Career filter: heroes must match the career, strategy units are always rejected, and
        // other entity kinds pass.
        if (career != 0)
        {
          if (sourceEntity.IsHero())
          {
            if (career != ((BattleHeroEntity)sourceEntity).GetConfigData().career)
            {
              return 0;
            }
          }
          else if (sourceEntity.IsStrategyUnit())
          {
            return 0;
          }
        }
      }

      var resultValue = 0L;
      // addNum defaults to 1 here, so an absent count leaves 数值 unchanged.
      var addNum = ConfigUtils.GetParamInt(this.param, "addNum", 1);
      var value = ConfigUtils.GetParamInt(configParam, "数值", 0) * addNum;
      if (ConfigUtils.GetParamString(configParam, "方式") == "固定值")
      {
        resultValue = value;
      }
      else if (ConfigUtils.GetParamString(configParam, "方式") == "百分比")
      {
        resultValue = BattleHelper.CalPctValue(param.dmgValue.GetValueOrDefault(), value);
      }
      else if (ConfigUtils.GetParamString(configParam, "方式") == "千分比")
      {
        resultValue = BattleHelper.CalPerMilValue(param.dmgValue.GetValueOrDefault(), value);
      }

      if (config.overlay_type == 3)
      {
        resultValue *= overlayNum;
      }

      // The boss/elite ratio rescales the final amount after the overlay multiplier.
      if (dmgRatio != 0)
      {
        resultValue = BattleHelper.CalPctValue(resultValue, dmgRatio);
      }

      var dmgShow = BattleDefine.DmgShow.none;
      var scale = 0;
      if (GetString("伤害飘字") != null)
      {
        dmgShow = BuffDefine.DmgShowIndex[GetString("伤害飘字")];
        param.dmgShow = dmgShow;
      }

      // The scale tier overrides the param only when it is non-zero.
      if (GetInt("飘字缩放挡位", 0) != 0)
      {
        scale = GetInt("飘字缩放挡位", 0);
        param.dmgScaleLevel = scale;
      }

      // The exec count is recorded before the hit effect and sound, even when the result is 0.
      AddExecNum();
      if (GetInt("受击特效", 0) != 0)
      {
        int id = ConfigUtils.GetParamInt(this.param, "entityId", 0);
        battleEffectCtrl.PlayHitEffect(id, bindEntity.entityData.id, GetInt("受击特效ID", 0), 0, false, GetInt("受击特效时长", 0));
      }

      var soundId = GetInt("音效ID", 0);
      // The sound plays only if the pvp proxy allows it for this group.
      if (soundId != 0 && battlePvpProxy.IsPlaySound(bindEntity.entityData.groupIndex, soundId))
      {
        CSSoundManager.Instance.PlaySkill(soundId);
      }

      return resultValue;
    }

    /// <summary>
    /// Removes this buff once the source is neither releasing a skill nor has any skill that can be
    /// released. A source that cannot be found also leads to removal. Always returns 1.
    /// </summary>
    protected long OnSrcEntitySKillComplete(BattleEventCallParam _param, int eventType)
    {
      var param = _param as BattleEventRelSkillCompleteCallParam;
      bool remove = true;
      int sourceId = param.relId;
      BattleBaseEntity sourceEntity = battleEntityProxy.GetEntity(sourceId);
      if (sourceEntity != null)
      {
        if (sourceEntity.IsState(BattleDefine.EntityState.rel_skill))
        {
          remove = false;
        }

        if (remove)
        {
          foreach (GeometryEntitySkill skill in sourceEntity.actionSkills.Items())
          {
            if (skill.CanRelease())
            {
              remove = false;
              break;
            }
          }
        }
      }

      if (remove)
      {
        SetRemove(true);
      }

      return 1;
    }
  }
}
