/*
 * Adds extra skill damage when the bound entity's amplify_skill_dmg event fires. OnAwake reads the
 * config, registers OnReduceHp as the callback and, for dragon-soul setups, saves the stack count
 * and picks a tiered effect; OnOverlay repeats that step when stacks change. OnReduceHp filters by
 * target type and the validity condition and may play an effect on the target. It then builds a
 * base value from a fixed number, a random range or the target's row distance, applies the stack,
 * hit, upgrade-count and star multipliers, and converts the result by the configured mode. The
 * returned long is the amount to add, and 0 means no amplification.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
  /// <summary>
  /// 伤害放大buff
  /// 1.{"effectID":426} 击中特效,编辑器显示用 <br/>
  /// 2.{"伤害飘字":"无"},伤害飘字,用于提示伤害显示内容。可选值：无，闪避，格挡，免疫，物理，灵能，致命，暴击 <br/>
  /// 3.{"valid_cond":"valid_always"} 生效条件,使用cond配置表有效性检测 <br/>
  /// </summary>
  public class AmplifyDmgBuff : BuffBase
  {
    List<Transform> aryDragonEffectNode;
    /// <summary>
    /// 1-based tier of the dragon effect that is loaded now. A value of 0 means none is loaded, so
    /// the next ChangeDragonEffect call loads one.
    /// </summary>
    int lastDragonStep;

    private BattleDefine.DmgShow dmgShow = BattleDefine.DmgShow.none;
    /// <summary>
    /// Floating-text scale tier that is copied onto the event param. It stays 0 unless 飘字缩放挡位 is
    /// configured.
    /// </summary>
    int dmgScaleLevel;

    string way; //方式
    int perStarIncrease; //对应 每星级加成
    int heroBaseId; //对应 英雄ID

    public override void OnAwake()
    {
      if (ExistsParam("伤害飘字"))
      {
        // Indexer lookup, so a 伤害飘字 value that is missing from DmgShowIndex throws instead of
        // falling back to none.
        dmgShow = BuffDefine.DmgShowIndex[GetString("伤害飘字")];
      }

      if (ExistsParam("飘字缩放挡位"))
      {
        dmgScaleLevel = GetInt("飘字缩放挡位", 0);
      }

      way = GetString("方式");

      BattleEventParam eventParam = new BattleEventParam()
      {
        entityId = bindEntity.entityData.id,
        skillId = GetInt("技能ID", 0),
        callParam = OnReduceHp,
      };

      // Each amplify_skill_dmg event on the bound entity now calls OnReduceHp. The configured 技能ID
      // is attached to the subscription.
      AddEvent(BattleDefine.Event.amplify_skill_dmg, eventParam);

      if (ExistsParam("龙魂"))
      {
        // Stores the current stack count per entity and group. This happens before
        // ChangeDragonEffect, which picks its tier from the same overlayNum.
        battlePvpProxy.SaveDragonOverNum(bindEntity.entityData.id, bindEntity.entityData.groupIndex, overlayNum);
        // Reset so that the first matching tier always loads its effect.
        lastDragonStep = 0;
        ChangeDragonEffect();
      }

      if (ExistsParam("每星级加成"))
      {
        // Set only when configured. Otherwise perStarIncrease stays 0, and that turns off the star
        // multiplier in OnReduceHp.
        perStarIncrease = GetInt("每星级加成", 0);
        heroBaseId = GetInt("英雄ID", 0);
      }
    }

    protected override void OnOverlay(Dictionary<string, object> newParam)
    {
      if (ExistsParam("龙魂"))
      {
        // Stacks changed, so the saved count and the tier are refreshed. lastDragonStep is kept,
        // so the effect does not reload when the tier stays the same.
        battlePvpProxy.SaveDragonOverNum(bindEntity.entityData.id, bindEntity.entityData.groupIndex, overlayNum);
        ChangeDragonEffect();
      }
    }

    //赵云的龙魂特效，和皮肤特效一样
    public void ChangeDragonEffect(bool noSkin = false)
    {
      // Each row of 银龙特效 is read as [min stacks, max stacks, static effect ID, effect ID, sound
      // ID]. The first row whose inclusive range contains overlayNum sets the tier.
      int skillId = GetInt("表现技能ID", 0);
      GeometryEntitySkill geoSkill = bindEntity.GetSkillById(skillId);
      if (geoSkill != null)
      {
        int staticEffectId = 0;
        int soundId = 0;
        int zhaoYunSkinFactor = geoSkill.GetSkillParamsInt("isZhaoYunSkin");
        bool isWearStone = geoSkill.GetSkillParamsBool("isWearStone");
        List<List<int>> dragonEffectIndex = GetInt2DList("银龙特效");
        int dragonCounts = dragonEffectIndex.Count;
        for (int i = 1; i <= dragonCounts; i++)
        {
          List<int> lsIndex = dragonEffectIndex[i - 1];
          if (overlayNum >= lsIndex[0] && overlayNum <= lsIndex[1])
          {
            List<int> lsSave = lsIndex;
            int step = i;
            // A skin flag of 1 (when noSkin is false) and a worn stone each move the tier up one
            // row, capped at the last row. For example, with 3 rows, stacks that match row 1 plus
            // both flags give step 3. Static effect and sound come from the shifted row, but the
            // loaded effect ID still comes from the matched row lsIndex.
            if (!noSkin && zhaoYunSkinFactor == 1 && step < dragonCounts)
            {
              step = i + 1;
              lsSave = dragonEffectIndex[step - 1];
            }

            if (isWearStone && step < dragonCounts)
            {
              step++;
              lsSave = dragonEffectIndex[step - 1];
            }

            staticEffectId = lsSave[2];
            soundId = lsSave[4];

            // Same tier as last time, so the effect is not reloaded. The static effect and sound
            // IDs are still written below.
            if (lastDragonStep == step)
            {
              break;
            }

            effectId = lsIndex[3];
            lastDragonStep = step;
            LoadEffect();

            // The effect is enlarged to 1.15 for entity step 3 and to 1.2 for step 4. Every other
            // step keeps scale 1.
            float scale = 1;
            if (bindEntity.entityData.step == 4)
            {
              scale = 1.2f;
            }
            else if (bindEntity.entityData.step == 3)
            {
              scale = 1.15f;
            }

            effect.SetScale(scale, scale, scale);
            break;
          }
        }

        // Written even when no row matches, and in that case both values are set to 0.
        geoSkill.SetSkillParamsInt("staticEffectId", staticEffectId);
        geoSkill.SetSkillParamsInt("soundId", soundId);
      }
    }

    /// <summary>
    /// Callback for amplify_skill_dmg. Returns the extra damage to add, or 0 when the target type,
    /// the validity condition or the mode rules it out.
    /// </summary>
    protected long OnReduceHp(BattleEventCallParam _param, int eventType)
    {
      var param = _param as BattleEventAmplifySkillDmgCallParam;
      int targetId = param.targetId.GetValueOrDefault();
      BattleBaseEntity entity = battleEntityProxy.GetEntity(targetId);

      string strTargetType = GetString("目标类型");
      bool has = false;
      BattleDefine.TargetType targetType = BattleDefine.TargetType.none;
      // A missing or unknown target type leaves has false, and the target-type filter is skipped.
      if (strTargetType != null)
      {
        has = BuffDefine.TargetTypeIndex.TryGetValue(strTargetType, out targetType);
      }
      if (has)
      {
        if (!FindEntityUtils.IsTargetType(bindEntity, targetType, entity))
        {
          return 0;
        }
      }

      var buffValidParam = new BuffValidParam()
      {
        entityId = targetId,
        targetId = targetId,
        directRelId = param.directRelId
      };
      if (!BuffValid.Instance.IsValid(this, config.valid_cond, buffValidParam))
      {
        return 0;
      }
      var effectId = GetInt("特效ID", 0);
      
      // The effect plays on the target for each hit that passes the filters, before the mode is
      // checked.
      if (effectId != 0)
      {
        UnitEffect effect = new UnitEffect(entity.entityData.groupIndex);
        effect.SetConfig(effectId);
        effect.BindEntity(entity, false);
        effect.Play();
      }

      // Poison burst returns early. It skips every multiplier below, including the overlay factor,
      // as well as AddExecNum and the floating-text fields.
      if (way == "毒爆伤害")
      {
        return OnPoisonCrit(param);
      }

      long resultValue = 0;
      int value = 0;
      // 数值 may be a plain int, a list or a 2-D list, and each branch below reads it in its own
      // shape.
      if (IsParamInt("数值"))
      {
        value = GetInt("数值", 0);
      }

      if (GetString("伤害相关") == "距离")
      {
        List<List<int>> lsRange = GetInt2DList("数值");
        if (lsRange != null)
        {
          //判断目标所在位置
          int nGridRow = battleLevelProxy.GetGridRow(entity.curGrid);
          // Distance counts rows back from 15, or from 21 in co-op; for example, row 10 gives 5
          // outside co-op. It is matched against rows of [low, high, value], where low is
          // exclusive and high is inclusive. If nothing matches, value stays as read above.
          int distance = 15 - nGridRow;
          if (battleProxy.IsCooperate())
          {
            distance = 21 - nGridRow;
          }

          foreach (var range in lsRange)
          {
            if (distance > range[0] && distance <= range[1])
            {
              value = range[2];
              break;
            }
          }
        }
      }

      if (GetString("伤害相关") != "距离")
      {
        List<int> list = GetIntList("数值");
        if (list != null)
        {
          // Random value between the first and last entries of the list.
          value = BattleHelper.Random(list[0], list[list.Count - 1]);
        }
      }

      var fixValue = ConfigUtils.GetParamInt(this.param, "fixValue", 0);
      if (fixValue != 0)
      {
        // A fixValue of 0 means it is absent, and value stays unchanged.
        value *= fixValue;
      }

      var hitNum = ConfigUtils.GetParamInt(this.param, "hitNum", 0);
      // Dynamic damage is multiplied by the hit count. Otherwise addNum is the multiplier, and 0
      // is treated as 1.
      if (hitNum != 0 && GetString("伤害") == "动态")
      {
        value *= hitNum;
      }
      else
      {
        var addNum = ConfigUtils.GetParamInt(this.param, "addNum", 0);
        addNum = addNum == 0 ? 1 : addNum;
        value *= addNum;
      }

      if (GetString("次数类型") == "英雄强化次数")
      {
        value *= MultiPlayerOp.Instance.GetHeroRogueCount(bindEntity.entityData.groupIndex, bindEntity.entityData.baseId);
      }

      if (perStarIncrease != 0)
      {
        var heroData = battleLiveHeroDataCtrl.GetHeroData(bindEntity.entityData.groupIndex, heroBaseId);
        int star = 0;
        if (heroData != null)
        {
          star = heroData.starCount;
        }

        // Floors star / perStarIncrease, so fewer stars than perStarIncrease give 0. For example,
        // 5 stars with perStarIncrease 2 multiply by 2. A missing hero counts as 0 stars.
        value *= IntMath.DivideFloor(star, perStarIncrease);
      }

      // Fixed mode keeps value as it is. Percent and per-mille apply value to the incoming damage,
      // and the last mode applies a percentage to the trigger entity's total physical attack. Any
      // other mode leaves the result at 0.
      if (way == "固定值")
      {
        resultValue = value;
      }
      else if (way == "百分比")
      {
        resultValue = BattleHelper.CalPctValue((int)param.dmgValue.Value, value);
      }
      else if (way == "千分比")
      {
        resultValue = BattleHelper.CalPerMilValue((int)param.dmgValue.Value, value);
      }
      else if (way == "触发者攻击力百分比")
      {
        var entityId = ConfigUtils.GetParamInt(this.param, "entityId", 0);
        var entity1 = battleEntityProxy.GetEntity(entityId);
        var totalAtk = entity1.GetTotalAttr(BattleDefine.Attr.phy_atk, config.defense_id);
        resultValue = BattleHelper.CalPctValue((int)totalAtk, value);
      }

      // Overlay type 3 multiplies the result by the stack count.
      if (config.overlay_type == 3)
      {
        resultValue *= overlayNum;
      }

      AddExecNum();
      // The floating-text choice is written back into the shared event param for the caller.
      param.dmgShow = dmgShow;
      param.dmgScaleLevel = dmgScaleLevel;
      return resultValue;
    }

    private long OnPoisonCrit(BattleEventAmplifySkillDmgCallParam param)
    {
      var targetId = param.targetId.GetValueOrDefault();
      var targetEntity = battleEntityProxy.GetEntity(targetId);
      if (targetEntity == null)
      {
        return 0;
      }

      // Collects the target's buffs of spec type 1. Only DmgEntityBuff instances that change HP
      // add their calDmg to the total.
      var buffs = targetEntity.GetSameSpecTypeBuff(targetId, 1);
      var poisonBuffValue = 0L;
      foreach (var b in buffs)
      {
        if (b is DmgEntityBuff dmgEntityBuff && dmgEntityBuff.isBuffChangeHp)
        {
          poisonBuffValue += dmgEntityBuff.calDmg(out _);
        }
      }

      // The default of 1000 per mille returns the summed poison damage unchanged.
      var pct = GetInt("伤害系数千分比", 1000);
      return BattleHelper.CalPerMilValue(poisonBuffValue, pct);
    }

    protected override void OnDestroy()
    {

    }
  }
}
