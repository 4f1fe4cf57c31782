/*
 * Changes a side's level life (the cooperative rampart, or the self or enemy life pool) by an
 * amount built from config, with optional effects and floating text. OnAwake removes the buff at
 * once when 模式 names a battle type other than the current one. OnExecute takes a fixed, percent or
 * per-mille amount of a side's max life, adds the support-hero bonus and applies the reduction
 * percent. Positive amounts are passed through OnIncreaseHp for the group's role strategy entity
 * before the life changes. With 延迟飘字 in cooperative mode, the text waits for OnDestroy, which may
 * also create a follow-up buff.
 */
using System;
using UnityEngine;

namespace Game.Bussiness
{
	public class ChangeLevelHpBuff : BuffBase
	{
		string isShowText;
		string isDelayShowText;		// bool值文本
		long textChangeValue;
		int textGroupIndex;

		public override void OnAwake()
		{
			string mode = ConfigUtils.GetParamString(configParam, "模式");
			BattleDefine.BattleType battleType;
			// An absent or unknown 模式 keeps the buff in every battle type.
			if (mode!=null&&BattleDefine.ConfigToBattleType.TryGetValue(mode, out battleType))
			{
				if (battleType != battleProxy.battleType)
				{
					SetRemove(true);
					return;
				}	
			}

			isShowText = GetString("飘字");
			isDelayShowText = GetString("延迟飘字");
		}
	
		protected override bool OnExecute()
		{
			long finalChangeValue = 0;

			int addNum = ConfigUtils.GetParamInt(param, "addNum", 0);
			addNum = addNum == 0 ? 1 : addNum;
			var changeValue = ConfigUtils.GetParamInt(configParam, "数值", 0)*addNum;
			// An unrecognised 方式 leaves the amount at 0.
			if (ConfigUtils.GetParamString(configParam, "方式") == "固定值")
			{
				finalChangeValue = changeValue;
			}
			else if (ConfigUtils.GetParamString(configParam, "方式") == "百分比")
			{
				// A 分组 other than 己方 or 对方 leaves maxLife at 0, so the computed change is 0.
				long maxLife = 0;
				if (ConfigUtils.GetParamString(configParam, "分组") == "己方")
				{
					maxLife = battlePvpProxy.GetSelfMaxLife();
				}
				else if (ConfigUtils.GetParamString(configParam, "分组") == "对方")
				{
					maxLife = battlePvpProxy.GetEnemyMaxLife();
				}
				finalChangeValue = BattleHelper.CalPctValue(maxLife, changeValue);
			}
			else if (ConfigUtils.GetParamString(configParam, "方式") == "千分比")
			{
				long maxLife = 0;
				if (ConfigUtils.GetParamString(configParam, "分组") == "己方")
				{
					maxLife = battlePvpProxy.GetSelfMaxLife();
				}
				else if (ConfigUtils.GetParamString(configParam, "分组") == "对方")
				{
					maxLife = battlePvpProxy.GetEnemyMaxLife();
				}
				finalChangeValue = BattleHelper.CalPerMilValue(maxLife, changeValue);
			}

			//辅助回血加成
			{
				var suportAdd = ExistsParam("辅助回血添加百分比") ? GetInt("辅助回血添加百分比") : 0;
				if (suportAdd!=0)
				{
					var heroList = FindHeroEntityPool.Get();
					battleEntityProxy.GetHeroListByGroupIndex(bindEntity.entityData.groupIndex, heroList);
					int suportCount = 0;
					foreach (var v in heroList)
					{
						if (v.IsSupport())
						{
							suportCount++;
						}
					}
					FindHeroEntityPool.Release(heroList);

					var suportMaxLimit = ExistsParam("辅助回血最大个数") ? GetInt("辅助回血最大个数") : 0;
					if (suportMaxLimit!=0)
					{
						suportCount = Math.Min(suportCount, suportMaxLimit);
					}

					// Each counted support hero adds suportAdd percent. For example, 1000 with 10
					// and three supports (no limit) becomes 1000 + 1000×10×3/100 = 1300.
					finalChangeValue += IntMath.Divide(finalChangeValue * suportAdd * suportCount, 100L);
				}
			}
			
			//回血减益
			{
				var perChg = ExistsParam("减益百分比") ? GetInt("减益百分比") : 0;
				if (perChg!=0)
				{
					// The amount is scaled to perChg percent rather than reduced by it, so 60
					// turns 1300 into 780.
					finalChangeValue = IntMath.Divide(finalChangeValue * perChg, 100L);
				}
			}

			// Only gains go through OnIncreaseHp, whose return value replaces the amount; losses
			// are applied as computed.
			if (finalChangeValue > 0)
			{
				var roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
				if (roleEntity != null)
					finalChangeValue = battleEventCtrl.OnIncreaseHp(0, roleEntity.entityData.id, finalChangeValue);
			}
			
			if (battleProxy.IsCooperate())
			{
				battlePvpProxy.CopChangeRampartLife(finalChangeValue);
				// Cooperative battles show the effect for both groups 1 and 2.
				for (int i = 1; i <= 2; i++)
					ShowEffect(i);
				//文字飘的有些怪异 改为延时显示文字 
				if (isDelayShowText!=null)
				{
					// Only the latest execution's change is kept for the delayed text.
					textChangeValue = finalChangeValue;
					textGroupIndex = bindEntity.entityData.groupIndex;
				}
				else if (isShowText!=null)
				{
					battleFacade.NotifyEvent("ShowLevelLifeText",bindEntity.entityData.groupIndex,(int)finalChangeValue);
				}
			}
			else
			{
				// The life side is chosen by the buff's groupIndex field, while the text uses the
				// bound entity's group.
				if (battlePvpProxy.IsMe(groupIndex))
				{
					battlePvpProxy.ChangeSelfLife(finalChangeValue);
				}
				else
				{
					battlePvpProxy.ChangeEnemyLife(finalChangeValue);
				}
				ShowEffect(groupIndex);
				if (isShowText!=null)
				{
					battleFacade.NotifyEvent("ShowLevelLifeText",bindEntity.entityData.groupIndex,(int)finalChangeValue);
				}
			}
			return true;
		}
		
		void ShowEffect(int groupIndex)
		{
			var effectId = ConfigUtils.GetParamInt(configParam, "特效ID", 0);
			// With no 特效ID, or for group 0, no effect plays.
			if (effectId != 0 && groupIndex != 0)
			{
				var entity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
				var effect = new UnitEffect(groupIndex);
				effect.SetConfig(effectId);
				effect.BindEntity(entity);
				effect.Play();
				entity.AddEffect(effect);
			}
		}

		protected override void OnDestroy()
		{
			// The delayed text appears only if a nonzero change was stored.
			if (isDelayShowText!=null&&textChangeValue!=0)
			{
				battleFacade.NotifyEvent("ShowLevelLifeText",textGroupIndex,(int)textChangeValue);
			}

			if (ExistsParam("移除添加buff"))
			{
				Create(GetInt("移除添加buff"), bindEntity);
			}
			
			base.OnDestroy();
		}
	}
}
