/*
 * Adds other buffs to the bound entity when a configured condition holds, with OnExecute choosing
 * a branch by the "条件" string once the config validity check passes. The counting branches compare
 * a fresh count with curAddNum, the value seen on the last run, create buffs only for the change,
 * and then store the new count. The other checks either return early or narrow buffIdList, then
 * fall through to a shared tail that creates every id in it and records them in addBuffIdList.
 * ResetBuff zeroes curAddNum and removes the listed buffs, and OnDestroy removes the recorded ones
 * when "移除还原" is set.
 */
using System.Collections.Generic;
using Game.Logic;
using System;
namespace Game.Bussiness
{
	public class ConditionAddBuffBuff : BuffBase
	{
		/// <summary>
		/// Last count or threshold value this buff acted on; counting branches add buffs only for
		/// the difference from it, and OnAwake and ResetBuff set it back to 0.
		/// </summary>
		private int curAddNum=0;
		/// <summary>
		/// Set from "红莲哥斯拉" in OnAwake; the "每哥斯拉" branch removes this buff when it is set and the
		/// bound hero's isRedGodzilla is false.
		/// </summary>
		private bool isNeedRedGodzilla;
		public override void OnAwake()
		{
			this.curAddNum = 0;
			// When "非精英或BOSS" is "是", the buff marks itself for removal on a boss or elite holder,
			// so it only stays on ordinary units.
			if (GetString("非精英或BOSS") == "是" && FindEntityUtils.IsBossOrElite(this.bindEntity))
			{
				SetRemove(true);
			}
			this.isNeedRedGodzilla = (GetString("红莲哥斯拉") == "是");
		}

		public override void ResetBuff()
		{
			// Zeroing the counter lets the counting branches grant their buffs again from the
			// first step on the next execution.
			this.curAddNum = 0;
			List<int> buffIdList = GetIntList("BUFFID");
			// Each BUFFID buff currently on the holder is marked for removal; ids not present are
			// skipped.
			foreach(int id in buffIdList)
			{
				BuffBase data = this.bindEntity.GetBuffById(id);
				if (data != null)
				{
					data.SetRemove(true);
				}
			}
		}

		protected override bool OnExecute()
		{
			BuffValidParam validParam = new BuffValidParam
			{
				entityId = this.bindEntity.entityData.id,
				targetId = this.bindEntity.entityData.id
			};
			// This is the only path that returns false; every condition branch below returns true
			// whether or not it added anything.
			if (!BuffValid.Instance.IsValid(this, this.config.valid_cond, validParam))
			{
				return false;
			}
			List<int> buffIdList = GetIntList("BUFFID");
			string condition = GetString("条件");
			string mode = GetString("方式");
			if (condition == "概率")
			{
                // Under "必选" the roll picks between the first and second BUFFID, so the list needs
                // at least two entries; otherwise a failed roll adds nothing and a success falls
                // through with the full list.
                bool b = BattleHelper.ProbPctValue(GetInt("概率"));
				if (mode == "必选")
				{
					int finalId = b ? buffIdList[0] : buffIdList[1];
					buffIdList.Clear();
					buffIdList.Add(finalId);
				}
				else if (!b)
				{
					return true;
				}
			}
			else if (condition == "buff层数")
			{
				int buffId = GetInt("条件BUFFID");
				int num = GetInt("条件层数");
				int overlayNum = 0;
				// A missing buff counts as 0 layers, so the list is added only once the "条件BUFFID"
				// buff has reached "条件层数" layers.
				BuffBase buffData = this.bindEntity.GetBuffById(buffId);
				if (buffData != null)
				{
					overlayNum = buffData.overlayNum;
				}
				if (overlayNum < num)
				{
					return true;
				}
			}
			else if (condition == "我方怪物数量")
			{
				int monsterCountThreshold = GetInt("数值");
				// Picks the first BUFFID when this group's monster count is at least "数值", else
				// the second; the chosen id then goes through the shared tail.
				int _buffId = BuffBase.battleEntityProxy.GetMonsterCountByGroupIndex(this.bindEntity.entityData.groupIndex) >= monsterCountThreshold ? buffIdList[0] : buffIdList[1];
				buffIdList.Clear();
				buffIdList.Add(_buffId);
			}
			else if (condition == "状态")
			{
				// The config int is cast to an EntityState; the list is added only while the
				// holder is in that state.
				BattleDefine.EntityState state = (BattleDefine.EntityState)GetInt("状态");
				if (!this.bindEntity.IsState(state))
				{
					return true;
				}
			}
			else if (condition == "叠加层数")
			{
                int i = overlayId;
                List<List<int>> buffIdL2 = GetInt2DList("BUFFIDS") ?? new List<List<int>>();
				// Row overlayId-1 of "BUFFIDS" replaces the list, so overlay 1 uses the first row
				// and overlay 2 the second.
				buffIdList = buffIdL2[i-1];
			}
			else if (condition == "城墙每降血")
			{
				int groupIndex = this.bindEntity.entityData.groupIndex;
				long life = BuffBase.battlePvpProxy.GetLife(groupIndex);
				long maxLife = BuffBase.battlePvpProxy.GetMaxLife(groupIndex);
				// Counts how many steps of "数值" percent of wall life have been lost: max 1000,
				// life 700 and 数值 10 give 100*300/(1000*10) = 3.
				int damageStepCount = (int)global::IntMath.Divide((100 * (maxLife - life)), (maxLife * GetInt("数值")));
				// A new non-zero step count re-creates each buff with addNum set to the count; a
				// drop back to 0 marks them removed instead, and an unchanged count does nothing.
				if (damageStepCount > 0 && damageStepCount != this.curAddNum)
				{
					foreach (int buffId2 in buffIdList)
					{
						Dictionary<string, object> param = new Dictionary<string, object>();
						param["addNum"] = damageStepCount;
						BuffBase.Create(buffId2, this.bindEntity, param, true);
					}
					this.curAddNum = damageStepCount;
				}
				if (damageStepCount == 0 && damageStepCount != this.curAddNum)
				{
					foreach (int buffId3 in buffIdList)
					{
						BuffBase buffData2 = this.bindEntity.GetBuffById(buffId3);
						if (buffData2 != null)
						{
							buffData2.SetRemove(true);
						}
					}
					this.curAddNum = damageStepCount;
				}
				return true;
			}
			else if (condition == "每毒液层数")
			{
				int arg = GetInt("数值");
				int groupIndex2 = this.bindEntity.entityData.groupIndex;
				int venomOverNum = BuffBase.battleDataProxy.GetVenomOverNum(groupIndex2);
				int copVenomMax = BuffBase.battleDataProxy.GetCopVenomMax(groupIndex2);
				// With "合作不统计" present, nothing is added once a non-zero cooperative cap is
				// reached.
				if (ExistsParam("合作不统计") && copVenomMax != 0 && venomOverNum >= copVenomMax)
				{
					return true;
				}
				// Each full "数值" of venom layers is one step, and the loop grants the buffs once
				// per new step: 数值 5 with 12 layers gives 2 steps, then 17 layers gives one more.
				// curAddNum only rises here, so losing layers removes nothing.
				int venomStepCount = global::IntMath.DivideFloor(venomOverNum, arg);
				if (venomStepCount > this.curAddNum)
				{
					for (int j = 1, newStepCount = venomStepCount - this.curAddNum; j <= newStepCount; j++)
					{
						foreach (int id in buffIdList)
						{
							BuffBase.Create(id, this.bindEntity, null, false);
						}
					}
					this.curAddNum = venomStepCount;
				}
				return true;
			}
			else if (condition == "每龙魂层数")
			{
				int arg2 = GetInt("数值");
				// Same step scheme as the venom branch, counting the holder's layers from
				// GetDragonOverNum by entity id.
				int dragonStepCount = global::IntMath.DivideFloor(BuffBase.battlePvpProxy.GetDragonOverNum(this.bindEntity.entityData.id), arg2);
				if (dragonStepCount > this.curAddNum)
				{
					for (int k = 1, newStepCount = dragonStepCount - this.curAddNum; k <= newStepCount; k++)
					{
						foreach (int buffId4 in buffIdList)
						{
							BuffBase.Create(buffId4, this.bindEntity, null, false);
						}
					}
					this.curAddNum = dragonStepCount;
				}
				return true;
			}
			else if (condition == "特定龙魂层数")
			{
				// curAddNum holds the layer count from the last run; each listed threshold above
				// it and reached now grants the buffs once. With thresholds 3, 6, 9, a previous
				// count of 2 and a current one of 7, two thresholds are crossed and each buff is
				// created twice.
				List<int> arg3 = GetIntList("数值");
				int crossedCount = 0;
				int dragonOverNum = BuffBase.battlePvpProxy.GetDragonOverNum(this.bindEntity.entityData.id);
				foreach (int threshold in arg3)
				{
					if (threshold > this.curAddNum && dragonOverNum >= threshold)
					{
						crossedCount++;
					}
				}
				// The count is stored even when it fell, so a threshold reached again after a drop
				// is granted again.
				this.curAddNum = dragonOverNum;
				if (crossedCount > 0)
				{
					for (int l = 1; l <= crossedCount; l++)
					{
						foreach (int buffId5 in buffIdList)
						{
							BuffBase.Create(buffId5, this.bindEntity, null, false);
						}
					}
				}
				return true;
			}
			else if (condition == "固定龙魂层数")
			{
				List<int> dragonOverNumInfo = GetIntList("数值");
				// Like the branch above, but each crossed threshold grants the "特殊BUFFID" row at
				// its own index instead of BUFFID, so that list needs a row per threshold.
				List<List<int>> specialList = GetInt2DList("特殊BUFFID");
				int dragonOverNum2 = BuffBase.battlePvpProxy.GetDragonOverNum(this.bindEntity.entityData.id);
				for (int i2 = 0; i2 < dragonOverNumInfo.Count; i2++)
				{
					int threshold = dragonOverNumInfo[i2];
					if (threshold > this.curAddNum && dragonOverNum2 >= threshold)
					{
						foreach (int buffId6 in specialList[i2])
						{
							BuffBase.Create(buffId6, this.bindEntity, null, false);
						}
					}
				}
				this.curAddNum = dragonOverNum2;
				return true;
			}
			else if (condition == "每控制英雄")
			{
				int targetStep = GetInt("星级");
				List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
				BuffBase.battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(this.bindEntity.entityData.groupIndex, heroList, 0, false);
				int controllerCount = 0;
				foreach (BattleHeroEntity item in heroList)
				{
					// Counts controller heroes in the holder's group whose step is at least "星级",
					// optionally capped by "最大次数"; the pooled list is released before any buff is
					// created.
					if (item.IsController() && item.entityData.step >= targetStep)
					{
						controllerCount++;
					}
				}
				FindHeroEntityPool.Release(heroList);
				if (ExistsParam("最大次数"))
				{
					controllerCount = Math.Min(controllerCount,GetInt("最大次数"));
				}
				if (controllerCount != this.curAddNum)
				{
					// Only the change is applied: fixValue is "数值" times the difference, negative
					// when controllers are lost, so 数值 5 going from 1 to 3 controllers gives 10.
					// It is written into the inherited param dictionary, not a fresh one.
					int countChange = (controllerCount-this.curAddNum);
					int fixValue = GetInt("数值") * countChange;
					param["fixValue"] = fixValue;
					foreach (int buffId7 in buffIdList)
					{
						BuffBase.Create(buffId7, this.bindEntity, param, true);
					}
					this.curAddNum = controllerCount;
				}
				return true;
			}
			else if (condition == "目标Buff层数")
			{
				// Acts only on heroes whose entity data has angelSpecEffect; any other holder is
				// left untouched.
				if (!this.bindEntity.IsHero() || !((BattleHeroEntity)this.bindEntity).GetEntityData().angelSpecEffect)
				{
					return true;
				}
				BattleHeroEntity heroEntity = (BattleHeroEntity)this.bindEntity;
				int targetBuffId = GetInt("目标buffId");
				int overlayThreshold = GetInt("数值");
				BuffBase buffData3 = heroEntity.GetBuffById(targetBuffId);
				// Reaching the layer threshold sets angelEffectId from "翅膀特效ID" and grants the
				// buffs; falling short resets it to 0 and removes them. When this buff's id is
				// 4030174, both steps target the hero's summoned children instead of the hero.
				if (buffData3 != null && buffData3.overlayNum >= overlayThreshold)
				{
					heroEntity.GetEntityData().angelEffectId = GetInt("翅膀特效ID");
					if (this.buffId == 4030174)
					{
						List<BattleBaseEntity> entityList = heroEntity.GetSummonChildEntitys();
						if (entityList != null)
						{
							foreach (BattleBaseEntity tempEntity in entityList)
							{
								foreach (int buffId8 in buffIdList)
								{
									BuffBase.Create(buffId8, tempEntity, null, false);
								}
							}
						}
					}
					else
					{
						foreach (int buffId9 in buffIdList)
						{
							BuffBase.Create(buffId9, heroEntity, null, false);
						}
					}
				}
				else
				{
					heroEntity.GetEntityData().angelEffectId = 0;
					foreach (int buffId10 in buffIdList)
					{
						if (this.buffId == 4030174)
						{
							List<BattleBaseEntity> entityList2 = heroEntity.GetSummonChildEntitys();
							if (entityList2 != null)
							{
								foreach (BattleBaseEntity tempEntity2 in entityList2)
								{
									BuffBase data = tempEntity2.GetBuffById(buffId10);
									if (data != null)
									{
										data.SetRemove(true);
									}
								}
							}
							continue;
						}
						BuffBase data2 = heroEntity.GetBuffById(buffId10);
						if (data2 != null)
						{
							data2.SetRemove(true);
						}
					}
				}
				return true;
			}
			else if (condition == "星级")
			{
				int step = this.bindEntity.entityData.step;
				// The holder's step picks its entry in BUFFID, so step 3 uses the third id; an
				// entry of 0 means that step gets nothing. The buff is created again on every
				// execution.
				int starBuffId = buffIdList[step-1];
				if (starBuffId != 0)
				{
					BuffBase.Create(starBuffId, this.bindEntity, null, false);
				}
				return true;
			}
			else if (condition == "攻速转换")
			{
				int proportionNum = GetInt("转换比例", 100);
				int overBuffId = 40700;
				int totalAtkSpeed = (int)this.bindEntity.GetTotalAttr(BattleDefine.Attr.atk_speed, 0, overBuffId);
				int backBaseVal = (int)this.bindEntity.GetBaseAttr(BattleDefine.Attr.atk_speed, 0);
				// Bonus is the percent of attack speed above base: base 200 and total 260 give
				// 60*100/200 = 30. It is then scaled by "转换比例" (default 100) and sent as fixValue
				// whenever it changes.
				int convertedBonus = global::IntMath.Divide(((totalAtkSpeed - backBaseVal) * 100), backBaseVal);
				convertedBonus = BattleHelper.CalPctValue(convertedBonus, proportionNum);
				if (convertedBonus != this.curAddNum)
				{
					foreach (int buffId11 in buffIdList)
					{
						Dictionary<string, object> param = new Dictionary<string, object>();
						param["fixValue"] = convertedBonus;
						BuffBase.Create(buffId11, this.bindEntity, param, false);
					}
					this.curAddNum = convertedBonus;
				}
				return true;
			}
			else if (condition == "每哥斯拉")
			{
				// The cast expects the holder to be a hero; when red status is required and
				// missing, the buff removes itself.
				if (this.isNeedRedGodzilla && !((BattleHeroEntity)this.bindEntity).GetEntityData().isRedGodzilla)
				{
					SetRemove(true);
					return true;
				}
				int targetStep2 = GetInt("星级");
				List<BattleHeroEntity> heroList2 = FindHeroEntityPool.Get();
				BuffBase.battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(this.bindEntity.entityData.groupIndex, heroList2, 0, false);
				int godzillaCount = 0;
				foreach (BattleHeroEntity item2 in heroList2)
				{
					// Counts heroes in the group with baseId 40007 at or above step "星级"; unlike
					// the controller branch, fixValue here is 数值 times the whole count, not the
					// change.
					if (item2.entityData.baseId == 40007 && item2.entityData.step >= targetStep2)
					{
						godzillaCount++;
					}
				}
				FindHeroEntityPool.Release(heroList2);
				if (godzillaCount != this.curAddNum)
				{
					int fixValue = GetInt("数值") * godzillaCount;
					foreach (int buffId12 in buffIdList)
					{
						Dictionary<string, object> param = new Dictionary<string, object>();
						param["fixValue"] = fixValue;
						BuffBase.Create(buffId12, this.bindEntity, param, false);
					}
					this.curAddNum = godzillaCount;
				}
				return true;
			}
			
			// Shared tail for the probability, layer, monster-count, state and overlay branches
			// and for any other condition value: an unset entityId in param is filled with heroId
			// if set, else with the holder's id.
			int bindEntityId = ConfigUtils.GetParamInt(param, "entityId");
			if (bindEntityId == 0)
			{
				int heroId = ConfigUtils.GetParamInt(param, "heroId");
				if (heroId != 0)
				{
					param["entityId"] = heroId;
				}
				else
				{
					param["entityId"] = this.bindEntity.entityData.id;
				}
			}
			// Each created id is recorded, repeats included, so OnDestroy can remove it.
			foreach (int _buffId2 in buffIdList)
			{
				BuffBase.Create(_buffId2, this.bindEntity, param, true);
				addBuffIdList.Add(_buffId2);
			}
			
			return true;
		}

		/// <summary>
		/// Holds ids granted by the shared tail only; the counting branches do not record theirs.
		/// </summary>
		List<int> addBuffIdList = new List<int>();
		protected override void OnDestroy()
		{
			// Any value for "移除还原" enables the cleanup; buffs granted by the counting branches
			// stay on the holder.
			if (GetString("移除还原") != null)
			{
				foreach (int buffId in this.addBuffIdList)
				{
					BuffBase data = this.bindEntity.GetBuffById(buffId);
					if (data != null)
					{
						data.SetRemove(true);
					}
				}
			}
		}
	}
}
