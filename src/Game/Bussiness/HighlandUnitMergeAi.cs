/*
 * Carries out a hero merge. OnAwake makes the unit unselectable, breaks its skills and reads two
 * special attributes: way 24 gives an extra-target chance, and way 49 gives an append skill tied
 * to the merge skill. For merge skill 12702, OnAwake also adds up fixOverNum from pvp dragon
 * counts, an echo-attribute roll, the step and any dragons left over from earlier merges. The
 * first UpdateLogic releases the merge skill, or a fallback aimed at an empty strategy, and sets
 * isSkillReleased. Later ticks release the append skill once, then count tipsWaitTime and follow
 * the param.func flags to hide, destroy, change hero, fall a step or recall. __delete undoes the
 * unselectable state.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
	/*
	 * 高地作战分身单位合成AI
	*/
	public class HighlandUnitMergeAi : AIBase
	{
		//合成时要释放的技能id
		private int mergeSkillId;
		//合成技能是否已经释放
		private bool isSkillReleased;
		//是否需要再次释放
		private bool isRelSkillAgain;
		//已经完成的技能
		private bool isSkillCompleted;
		//提示播放等待时间
		private int? tipsWaitTime;
		/// <summary>
		/// Set from a way-24 attribute: num extra targets granted with percentage prob. A later
		/// matching attribute overwrites an earlier one.
		/// </summary>
		private SkillMergeTargetData changeTargetNumData;
		/// <summary>
		/// Set when a way-49 attribute lists the merge skill among its targets; UpdateLogic nulls
		/// it after one append release.
		/// </summary>
		private SkillParam appendSkillData;
		/// <summary>
		/// The merge skill's targets; the first one becomes the preferred target of the append
		/// skill.
		/// </summary>
		private List<int> mergeSkillTargetEntitys;
		private bool isAppendSkillReleased  ;
		/// <summary>
		/// Passed to the merge skill. When it is nonzero but nothing is targeted, it is saved as a
		/// forgotten dragon count for the group.
		/// </summary>
		private int fixOverNum;

		//是否隐藏自己
		private bool hideSelf;

		/*
		 * 添加删除方法
		 */
		protected override void __delete()
		{
			// Undoes the disable_be_atk_select state from OnAwake so the entity can be
			// attack-selected again after this AI is removed.
			bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);
			base.__delete();
		}

		public override void OnAwake()
		{
			mergeSkillId = param.mergeSkillId;
			AssertExUtils.IsTrue(mergeSkillId>0,"必须传入合成时要释放的技能id");
			isSkillReleased = false;
			isAppendSkillReleased = false;
			bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);
			// Stops any skill in progress so the merge skill can take over.
			bindEntity.BreakAllSkill(false);
			foreach (ScSpecAttr specAttr in ((HeroEntityData)bindEntity.entityData).specialAttr)
			{
				// For way 24, target[0] is the extra target count and value is the chance.
				if (specAttr.way == 24)
				{
					changeTargetNumData = new SkillMergeTargetData
					{
						num = specAttr.target[0],
						prob = specAttr.value
					};
				}
				else if (specAttr.way == 49)
				{
					// Every entry in target is checked, so the append skill applies only when the
					// merge skill id appears in the list.
					foreach (int t in specAttr.target)
					{
						if (t == mergeSkillId)
						{
							appendSkillData = new SkillParam
							{
								skillId = specAttr.value,
								skillLevel = specAttr.args[0]
							};
						}	
					}
				}
			}
			if (mergeSkillId == 12702)
			{
				// Starts from the dragon-over counts of both the current and the last union.
				fixOverNum = battlePvpProxy.GetDragonOverNum(param.unionId) + battlePvpProxy.GetDragonOverNum(param.lastUnionId);
				int groupIndex = bindEntity.entityData.groupIndex;
				Dictionary<string, int> dragonProbDic = battleHeroEchoAttributeCtrl.GetFixDragonProb(groupIndex);
				// The echo-attribute bonus applies only while curValue is below valueMax. It adds
				// value, plus one on a successful prob roll, and uses up one charge; for example,
				// value 2 with a hit adds 3 and moves curValue from 0 to 1.
				if (dragonProbDic != null && dragonProbDic["curValue"] < dragonProbDic["valueMax"])
				{
					int value = dragonProbDic["value"];
					if (BattleHelper.ProbPctValue(dragonProbDic["prob"]))
					{
						value++;
					}

					fixOverNum += value;
					dragonProbDic["curValue"] = dragonProbDic["curValue"] + 1;
				}

				// For fall-step, recall and ignore-self merges no step bonus is added, and a total
				// of zero or less skips the release entirely; in that case forgotten dragons are
				// not consumed either. Otherwise step + 2 is added, so a total of 1 at step 3
				// becomes 6.
				if (param.func.fallStep || param.func.recallHero || param.func.isIgnoreSelf)
				{
					if (fixOverNum <= 0)
					{
						isSkillReleased = true;
						return;
					}
				}
				else
				{
					fixOverNum = fixOverNum + bindEntity.entityData.step + 2;
				}
				// Dragons stored earlier by merges that found no targets are added here and then
				// cleared for the group.
				int forgetDragon = battlePvpProxy.GetForgetDragon(groupIndex);
				if (forgetDragon > 0)
				{
					fixOverNum += forgetDragon;
					battlePvpProxy.ClearForgetDragon(groupIndex);
				}
			}
		}

		public override void UpdateLogic(int delta)
		{
			GeometryEntitySkill relSkill = null;
			List<int> targets = null;
			BattleHeroEntity heroBattle = (BattleHeroEntity)bindEntity;
			if (isSkillReleased)
			{
				//检查是否需要释放附加英雄还是附加技能

				if (bindEntity.IsState(BattleDefine.EntityState.rel_skill))
				{
					return;
				}

				// The append skill is reused if its level matches the configured one; otherwise it
				// is removed and added again at that level, and the skill list is re-sorted.
				// appendSkillData is cleared so this runs once, and the return means the func
				// actions wait until a later tick.
				if (appendSkillData != null)
				{
					int skillId = appendSkillData.skillId;
					int skillLevel = appendSkillData.skillLevel;
					relSkill = bindEntity.GetSkillById(skillId);
					bool isAppendSkill = false;
					if (relSkill == null)
					{
						isAppendSkill = true;
					}
					
					if (relSkill != null && relSkill.GetSkillLevel()!=skillLevel)
					{
						bindEntity.RemoveSkill(skillId);
						isAppendSkill = true;
					}

					if (isAppendSkill)
					{
						relSkill = new GeometryEntitySkill(skillId,skillLevel,bindEntity);
						bindEntity.AddSkill(relSkill);
						bindEntity.SortSkills();
					}

					relSkill.SetCanRel(true);
					appendSkillData = null;

					
					// Target id 0 is passed when the merge skill had no targets.
					int skillTargetId = 0;
					if (mergeSkillTargetEntitys != null)
					{
						if (mergeSkillTargetEntitys.Count > 0)
						{
							skillTargetId = mergeSkillTargetEntitys[0];
						}
					}
					GeometrySkillFindResult skillFindResult = GeometrySkillSelector.GetRelSkill(bindEntity, skillTargetId,0,true, 0);
					relSkill = skillFindResult.skill;
					targets = skillFindResult.entitys;
					// GetRelSkill may pick another skill; the release happens only if the chosen
					// skill is the append skill.
					if (relSkill!=null && relSkill.GetConfig().id == skillId)
					{
						relSkill.Release(targets);
					}

					return;
				}
				

				
				// The flag is cleared after the call so the unit is hidden and replaced only once.
				if (param.simpleChangeRandomHero)
				{
					heroBattle.HideOnMerge();
					battleFrameActionCtrl.SimpleChangeRandomHero(BattleDefine.HeroSource.RandomMerge,param.grid
                     ,param.nextStep,param.groupIndex,true);
					param.simpleChangeRandomHero = false;
				}


				// The first tick after release sets the timer to 0, and each later tick adds
				// delta. With hideTime 500 and delta 100, the values go 0, 100, …, 500, so the
				// unit hides on the sixth tick.
				if (tipsWaitTime == null)
				{
					tipsWaitTime = 0;
				}
				else
				{
					//合成之后等待一段时间，再执行其它操作
					tipsWaitTime += delta;
				}
				//显示提示之后删除自己
				if (!hideSelf && param.func.hideTime !=0 && tipsWaitTime>=param.func.hideTime)
				{
					heroBattle.HideOnMerge();
					hideSelf = true;
				}
				
				// The actions are checked in order (destroy, change hero, fall step, recall)
				// against tipTime, and only the first matching one runs on a tick.
				if (param.func.destroySelf && tipsWaitTime>=param.func.tipTime)
				{
					DestroySelf();
					return;
				}
				
				//显示提示之后随机替换成另外一个卡牌
				if (param.func.changeHero && tipsWaitTime >= param.func.tipTime)
				{
					ChangeRandomHero();
					return;
				} 
				
				//下降一格
				if (param.func.fallStep && tipsWaitTime >= param.func.tipTime)
				{
					FallStep();
					return;
				}
				
				//再次召回
				if (param.func.recallHero && tipsWaitTime >= param.func.tipTime)
				{
					RecallHero();
					return;
				}
				return;
			}
			
			// num stays 0 unless a way-24 attribute exists and the BattleHelper.Random(1, 100)
			// roll is at most prob.
			int num = 0;
			if (changeTargetNumData != null)
			{
				int random = BattleHelper.Random(1, 100);
				if (random <= changeTargetNumData.prob)
				{
					num = changeTargetNumData.num;
				}
			}
			//检查是否还有需要释放的技能
			var releaseSkill = bindEntity.GetSkillById(mergeSkillId);
			// Re-enables the merge skill, which may have been disabled or blocked, so that
			// GetRelSkill can select it.
			if (releaseSkill != null)
			{
				releaseSkill.SetDisable(false);
				releaseSkill.SetCanRel(true);
			}
			// The last union is the preferred target, and num extra targets are requested.
			GeometrySkillFindResult skillFindResult2 = GeometrySkillSelector.GetRelSkill(bindEntity, param.lastUnionId,0, true,num);
			relSkill = skillFindResult2.skill;
			targets = skillFindResult2.entitys;
			int groupIndex = bindEntity.entityData.groupIndex;
			// Fallback when no skill is found: a merge skill with target_type 4 is aimed at the
			// group's empty strategy entity; any other merge skill is removed and nothing is
			// released.
			if (relSkill == null)
			{
				relSkill = bindEntity.GetSkillById(mergeSkillId);
				AssertExUtils.IsNotNull(relSkill,"合成时要释放的技能id[{0}]不存在", mergeSkillId);
				if (relSkill != null)
				{
					//如果是配置了空策略，就释放空策略
					if (relSkill.GetConfig().target_type == 4)
					{
						var strategyEmpty = battleChessProxy.GetEmptyStrategyEntity(groupIndex);
						targets = new List<int>
						{
							strategyEmpty.entityData.id
						};
					}
					else
					{
						bindEntity.RemoveSkill(mergeSkillId);
						relSkill = null;
					}
				}
			}
			
			if (relSkill != null)
			{
				// The temporary target count is the base count plus num, so a base of 2 with num 1
				// gives 3, even above the normal cap.
				if (num != 0)
				{
					//绕过最大数量的限制
					relSkill.SetTempTargetNum(relSkill.GetTargetNum(false) + num);
				}
				relSkill.fixOverNum = fixOverNum;
				// For skill 12702 with exactly one target in arena pvp on group 2, battleAiCtrl
				// gets a chance to change that target list before release.
				if (relSkill.skillId== 12702)
				{
					if (targets.Count == 1)
					{
						if (battleProxy.IsArenaPvp() && groupIndex == 2)
						{
							battleAiCtrl.ProbChangeZhaoYunDragon(targets);
						}
					}
				}
				relSkill.Release(targets);
				// Kept so the append skill can prefer the first merge target.
				mergeSkillTargetEntitys = targets;
				// With no targets, fixOverNum is stored as a forgotten dragon count, which the
				// next 12702 merge's OnAwake adds back.
				if (fixOverNum !=0 && targets.Count == 0)
				{
					battlePvpProxy.AddForgetDragon(groupIndex, fixOverNum);
				}
			}
			else if (fixOverNum != 0 && param.func.isIgnoreSelf)
			{
				battlePvpProxy.AddForgetDragon(groupIndex, fixOverNum);
			}

			// Set even when nothing was released, so this release path runs only once.
			isSkillReleased = true;
		}

		protected void ChangeRandomHero()
		{
			int targetgrid = param.grid;
			int unionId = param.unionId;
			int step = param.step;
			int groupIndex = param.groupIndex;
			var func = param.func;
			if (func.isIgnoreSelf)
			{
				// An ignore-self change passes the func's buff and hero settings with the
				// RoleChange source; otherwise a plain RandomMerge change is requested.
				battleFrameActionCtrl.AddRandomChangeHero(unionId,step,targetgrid,groupIndex,BattleDefine.HeroSource.RoleChange
					,func.buffId,func.buffSpecialType,func.buffSpecialValue,heroId:func.heroId,isIgnoreSelf:func.isIgnoreSelf);
			}
			else
			{
				battleFrameActionCtrl.AddRandomChangeHero(unionId,step,targetgrid,groupIndex,BattleDefine.HeroSource.RandomMerge);
			}
		}

		protected void DestroySelf()
		{
			int unionId = param.unionId;
			// Removes the entity of param.unionId from the proxy.
			battleEntityProxy.RemoveEntityById(unionId,true);
		}

		protected void FallStep()
		{
			int unionId = param.unionId;
			int fixOverStep = param.step-param.step;
			int groupIndex = param.groupIndex;
			int buffId = param.buffId;
			int heroId = ((HeroEntityData)bindEntity.entityData).baseId;
			// Requests a change back to the same base hero for the union and buff, with
			// fixOverStep as the step value.
			battleFrameActionCtrl.AddAssignChangeHero(groupIndex,unionId,heroId,fixOverStep,buffId, 0, 0, 0, false);
			// Removes the AI with id 1012 from the entity, then attaches a new HighlandUnitAi.
			var relSkillAi = bindEntity.GetAI(1012);
			if (relSkillAi != null)
			{
				relSkillAi.SetRemove();
			}
			AIBase.Create(AIDefine.NameToId.HighlandUnitAi, bindEntity);
		}

		protected void RecallHero()
		{
			int targetgrid = param.grid;
			int unionId = param.unionId;
			int groupIndex = param.groupIndex;
			// Queues a recall of the union from its grid, with the effect shown or hidden
			// according to notShowEffect.
			battleFrameActionCtrl.AddRecallHero(unionId, targetgrid, groupIndex,false, 
				param.func.notShowEffect);
			var relSkillAi = bindEntity.GetAI(1012);
			if (relSkillAi != null)
			{
				relSkillAi.SetRemove();
			}
		}

		/// <summary>
		/// Holds the append skill id and level read from a way-49 attribute.
		/// </summary>
		private class SkillParam
		{
			public int skillId;
			public int skillLevel;
		}

		/// <summary>
		/// Holds the extra target count and the percentage chance read from a way-24 attribute.
		/// </summary>
		private class SkillMergeTargetData
		{
			public int num;
			public int prob;
		}
	}
}
