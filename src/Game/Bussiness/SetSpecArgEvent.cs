/*
 * Applies one configured special rule to a battle group, picked by the "方式" string parameter.
 * OnAwake acts only in "时间暂停" mode. There it creates linked events, may lengthen the pause by
 * counting qualifying controlled heroes, and turns the pause length into a stop frame. It freezes
 * monster skill trees and monster skill attacks at that frame, breaks boss skills, and starts a
 * rampart UI effect and sound. OnExecute branches on the same string and writes per-group state
 * into battlePvpProxy.dicGroupIndexSpecArg or battleHeroEchoAttributeCtrl, both keyed by
 * groupIndex, or calls other controllers. OnUpdate counts down the UI effect and plays its closing
 * action, and OnDestroy hides it if it is still shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Game.Logic;
using Spine;
using Spine.Unity;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;
using static Game.Bussiness.BattleDefine;
using Random = UnityEngine.Random;
using Game.BussinessData;
using Spine.Unity.AttachmentTools;
using UnityEngine.Playables;
using Object = System.Object;

namespace Game.Bussiness
{
    public class SetSpecArgEvent : EventBase
    {
		/// <summary>
		/// Nonzero while the rampart UI effect started in OnAwake is still on screen; OnUpdate and
		/// OnDestroy reset it to 0 after notifying, so neither the closing action nor the hide
		/// notification is sent twice.
		/// </summary>
		int showUIEffectId;
		int soundId;
		/// <summary>
		/// Remaining display time of the UI effect, in the same units as the "时间" parameter and
		/// OnUpdate's delta; null when no countdown is running.
		/// </summary>
		int? uiEffectLastTime;
        public override void OnAwake()
        {
        	// Only the time-stop mode does any work at awake; every other mode acts only in
        	// OnExecute.
        	if(GetString("方式") == "时间暂停")
			{
				List<int> list = GetIntList("激活事件IDS");
				if(list != null)
				{
					foreach(int eventId in list)
					{
						// Each linked event inherits this event's group and the defenseId from its
						// own param.
						Create(eventId, new Dictionary<string,object>(){
							{ "groupIndex", groupIndex },
							{ "defenseId", ConfigUtils.GetParamInt(param, "defenseId") },
						});
					}
				}
				
				int time = GetInt("时间");
				int controlHeroStep = GetInt("控制英雄星级");
				int addLastTime = 0;
				// A "控制英雄星级" of 0 turns off the hero-based extension, so addLastTime stays 0.
				if(controlHeroStep != 0)
				{
					// The list comes from a pool and must be handed back with Release once the
					// count is done.
					List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
    				battleEntityProxy.GetHeroListByGroupIndex(groupIndex,heroList);
					int count = 0;
					foreach(BattleHeroEntity hero in heroList)
					{
						// Counts only heroes that IsController reports as controlled and whose
						// star step is at or above the threshold.
						if(hero.IsController() && hero.entityData.step >= controlHeroStep)
						{
							count =  count + 1;
						}
					}
					FindHeroEntityPool.Release(heroList);
					int limitAddTime = GetInt("增加最大时长");
					// Example: 3 qualifying heroes, 增加时长 500 and 增加最大时长 1200 give min(1500, 1200)
					// = 1200.
					addLastTime = math.min(count * GetInt("增加时长"),limitAddTime);
					// The extension is applied to this event's own lifetime, its timeline interval
					// and the local time, so the stop frame and the UI countdown below both
					// include it.
					ChangeLastTime(addLastTime);
					needIntervalTime = needIntervalTime + addLastTime; // 更正时间轴
					time = time + addLastTime;
				}

				list = GetIntList("共享激活事件IDS");
				if(list != null)
				{
					foreach(int eventId in list)
					{
						// Shared events get the same extension through ChangeLastTime on the event
						// that Create returns.
						Create(eventId, new Dictionary<string,object>(){
							{ "groupIndex", groupIndex },
							{ "defenseId", ConfigUtils.GetParamInt(param, "defenseId") },
						}).ChangeLastTime(addLastTime);

						// In cooperative mode each shared event is also created for the opposite
						// group with the same extension.
						if(battleProxy.IsCooperate())
						{
							int oppositeGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
							Create(eventId, new Dictionary<string,object>(){
								{ "groupIndex", oppositeGroupIndex },
								{ "defenseId", ConfigUtils.GetParamInt(param, "defenseId") },
							}).ChangeLastTime(addLastTime);
						}
					}
				}

				int addHpEventId = GetInt("主角回血事件");
				if(addHpEventId != 0)
				{
					// The health event receives the extension as an "addLastTime" param instead of
					// through ChangeLastTime.
					Create(addHpEventId, new Dictionary<string,object>(){
						{ "groupIndex", groupIndex },
						{ "defenseId", ConfigUtils.GetParamInt(param, "defenseId") },
						{ "addLastTime", addLastTime },
					});
				}

				// The pause length is divided by 66 and rounded up; for example, 1000 gives 16
				// frames added to the current logic frame.
				int stopFrame = BattleDefine.logicFrame + global::IntMath.DivideCeil(time , 66); // 获取停止帧
				bool isPvp = battleProxy.IsPvp();
				// In PVP only this group's stop frame is set; otherwise groups 1 and 2 both get
				// it.
				if(isPvp)
				{
					battlePvpProxy.battleStopFrame[groupIndex] = stopFrame;
				}
				else
				{
					battlePvpProxy.battleStopFrame[1] = stopFrame;
					battlePvpProxy.battleStopFrame[2] = stopFrame;
				}
				
				// 遍历技能列表，修改所有怪物技能
				for (var it = battleEntityProxy.skillList.First(); it != null; it = it.Next)
				{
					var pair = it.Value;
					var bTree = pair.Key;
					var input = bTree.input;
					// Skill trees without an input are skipped, and only monster trees in a
					// matching group are moved to the stop frame.
					if (input != null )
					{
						// Outside PVP every group counts as this group, so all monsters are
						// affected.
						bool isThisGroup = true; 
						if(isPvp)
						{
							isThisGroup = input.groupIndex == groupIndex;
						}
						if (input.isMonster  && isThisGroup)
						{
							bTree.frame =  stopFrame;
						}
					}
				}

				// 遍历实体列表，boss打断技能
				for (var it = battleEntityProxy.entityList.First(); it != null; it = it.Next)
				{
					var pair = it.Value;
					BattleBaseEntity e = pair.Value;
					bool isThisGroup = true;
					if(isPvp)
					{
						isThisGroup = e.entityData.groupIndex == groupIndex;
					}
					if(FindEntityUtils.IsBoss(e) && isThisGroup)
					{
						// Bosses lose any skill they were casting, instead of only having a frame
						// pushed back.
						e.BreakAllSkill();
					}
				}

				// 遍历攻击实体，修改怪物技能攻击的停止帧
				for (var it = battleEntityProxy.atkEntityList.First(); it != null; it = it.Next)
				{
					var pair = it.Value;
					var e = pair.Value;
					bool isThisGroup = true;
					if(isPvp)
					{
						isThisGroup = e.entityData.groupIndex == groupIndex;
					}
					if(e.isMonsterSkillAtk && isThisGroup)
					{
						// Monster skill attacks already in flight are held until the stop frame.
						e.frame = stopFrame;
					}
				}

				showUIEffectId = GetInt("UI特效");
				if(showUIEffectId != 0)
				{
					Vector3 localPosition = Vector3.zero;
					// When present, the position list must hold at least three ints, read as x, y,
					// z.
					List<int> localPositionList = GetIntList("特效位置");
					if(localPositionList != null)
					{
						localPosition = new Vector3(localPositionList[0],localPositionList[1],localPositionList[2]);
					}

					// In PVP, an effect for the other player's group is moved to y = 1000.
					if(battleProxy.IsPvp() && !battlePvpProxy.IsMe(groupIndex))
					{
						localPosition.y = 1000;
					}

					battleFacade.NotifyEvent("ShowRampartUIEffect",showUIEffectId,localPosition,true,groupIndex);

					// The countdown starts from the pause length including any hero extension;
					// OnUpdate ends the effect from it.
					uiEffectLastTime = time;
				}

				soundId = GetInt("触发音效");
				// The sound plays only when IsPlaySound allows it for this group and sound id.
				if(soundId != 0 && battlePvpProxy.IsPlaySound(groupIndex,soundId))
				{
					CSSoundManager.Instance.PlaySkill(soundId);
				}
			}
        }

        /// <summary>
        /// Runs the branch whose name equals "方式" and returns OptResult.Ignore, except for the two
        /// branches that return OptResult.True early. A name that matches no branch does nothing.
        /// Each branch indexes the group's dictionaries directly, so the entry for groupIndex must
        /// already exist.
        /// </summary>
        protected override OptResult OnExecute()
 		{
			Dictionary<int, Dictionary<string, Object>>  dicSpecArg = battlePvpProxy.dicGroupIndexSpecArg;
			string field = GetString("方式");
			if(field == "升星不变")
			{
				int value = GetInt("数值");
				Object exist;
				// The value is accumulated per group: the first execution stores a new element,
				// and later ones add to its value.
				bool result = dicSpecArg[groupIndex].TryGetValue("升星不变", out exist);
				RogueElement rogueElement =  (RogueElement) exist;
				if(!result)
				{
					rogueElement =  new RogueElement(){ value=value, rogueId=rogueId , isCountRogueEarning=isCountRogueEarning};
					dicSpecArg[groupIndex]["升星不变"] = rogueElement;
				}
				else
				{
					// Example: a stored value of 2 plus 数值 1 gives 3, shown as "3次" in the tip;
					// the tip is greyed when the value is 0 or less.
					rogueElement.value = rogueElement.value + value;
				}
				if(isCountRogueEarning)
				{
					battleFacade.NotifyEvent("UpdateRogueTipsItem", rogueId, new RogueTipsItem(){ 
						desc = rogueElement.value.ToString() + "次", 
						grey = rogueElement.value <= 0, 
					});
				}
			}
			else if(field == "合成获得银币")
			{
				List<RogueElement> arrRogue = null;
				Object exist;
				// Each execution appends one more element, so several sources of this rule stack
				// in the group's list.
				bool result = dicSpecArg[groupIndex].TryGetValue("合成获得银币", out exist);
				arrRogue = (List<RogueElement>) exist;
				List<int> value = GetIntList("数值");
				// "职业" must be a key of ConfigCareerName or the lookup throws.
				int career = HeroEnum.ConfigCareerName[GetString("职业")];
				RogueElement rogue = new RogueElement(){isCountRogueEarning = isCountRogueEarning, rogueId=rogueId, aryValue=value, career=career};
				if(!result)
				{
					arrRogue = new List<RogueElement>(){rogue};
					dicSpecArg[groupIndex]["合成获得银币"] = arrRogue;
				}
				else
				{
					arrRogue.Add(rogue);
				}
				PrintUtils.LogTable("dicSpecArg[groupIndex]['合成获得银币']",arrRogue);
			}
			else if(field == "击杀怪物")
			{
				// Only the first configured silver value is kept; later executions leave it
				// unchanged.
				if(!dicSpecArg[groupIndex].TryGetValue("击杀怪物银币加成", out _))
				{
					dicSpecArg[groupIndex]["击杀怪物银币加成"] = GetInt("银币");
				}
			}
			else if(field == "开格子")
			{
				Dictionary<int, SpecArgOpenGridParam> dicSpec = null;
				if(dicSpecArg[groupIndex].TryGetValue("开格子", out Object exist))
				{
					dicSpec = (Dictionary<int, SpecArgOpenGridParam>) exist;
				}
				else
				{
					dicSpec = new Dictionary<int, SpecArgOpenGridParam>();
					dicSpecArg[groupIndex]["开格子"] = dicSpec;
				}
				int weight = GetInt("概率");
				int quality = GetInt("品质");
				int key = 0;
				// "暴击" maps to key 1; any other grid type maps to key 2.
				if(GetString("格子类型") == "暴击")
				{
					key = 1;
				}
				else
				{
					key = 2;
				}
				// An existing entry for the key gets one more weighted element appended.
				if(dicSpec.ContainsKey(key))
				{
					dicSpec[key].list.Add(new OpenGridWeightElement(){eventIds = GetIntList("事件ID"), type = GetString("类型"), weight = weight, quality = quality});
				}
				else
				{
					dicSpec[key] = new SpecArgOpenGridParam();
					// A new entry starts with an element of weight 100 and no event ids, followed
					// by the configured one. For example, 概率 25 gives weights 100 and 25, and 数量
					// is set to 2 to match the two elements.
					dicSpec[key].list = new List<OpenGridWeightElement>()
					{
						new OpenGridWeightElement(){weight = 100},
						new OpenGridWeightElement(){eventIds = GetIntList("事件ID"), type = GetString("类型"), weight = weight, quality = quality},
					};
					dicSpec[key].数量 = 2;
				}
			}
			else if(field == "减速变加速")
			{
				dicSpecArg[groupIndex]["减速变加速"] = true;	
			}
			else if(field =="关卡血量上限")
			{
				// The level health cap is set to the fixed value 100 and recorded for the group.
				battlePvpProxy.SetSelfMaxLife(100);
				dicSpecArg[groupIndex]["关卡血量上限"] = 100;
			}
			else if(field =="超前消费")
			{
				// Adds the configured silver to the existing SP at once and marks the group as
				// having used this option.
				battleProxy.ChangeExistSp(GetInt("银币"));
				dicSpecArg[groupIndex]["超前消费"] = true;
			}
			else if(field == "锤子能量")
			{

			}
			else if(field == "最终伤害随机浮动")
			{
				WeightMinMaxElement specAttrElement =  new WeightMinMaxElement(){min = GetInt("最小值"), max = GetInt("最大值")};
				// Most attribute branches pass a sign constant from dicSpecSign plus a freshly
				// built argument to SetSpecAttr for this group.
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.finalDmgRandom;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, specAttrElement, groupIndex);
			}
			else if(field == "爆伤随机浮动")
			{
				int career = HeroEnum.ConfigCareerName[GetString("职业")];
				Dictionary<string, Object> arg = new Dictionary<string,object>();
				arg["min"] = GetInt("最小值");
				arg["max"] = GetInt("最大值");
				arg["career"] = career;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.critDmgRandom;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "boss老虎机权重")
			{
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.bossLotteryWeight;
				battleHeroEchoAttributeCtrl.dicGroupIndexSpecAttr[groupIndex].TryGetValue(key, out Object exist);
				// SetSpecAttr receives a new dictionary holding only the single id-to-value pair
				// from this execution.
				Dictionary<int,int> specAttrElement = new Dictionary<int,int>();
				int id = GetInt("类别ID");
				int value = GetInt("数值");
				specAttrElement[id]=value;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, specAttrElement, groupIndex);
			}
			else if(field == "免费上阵英雄")
			{
				int num = GetInt("数值");
				int extraProb = GetInt("额外概率");
				// A zero "额外概率" skips the roll. A success adds one free draw and, if buff ids are
				// configured, records them together with the increased count.
				if(extraProb!=0 && BattleHelper.ProbPctValue(extraProb))
				{
					num = num + 1;
					List<int> extraBuffIds = GetIntList("额外BUFFID");
					if(extraBuffIds != null)
					{
						int key = BattleHeroEchoAttributeCtrl.dicSpecSign.freePlaceHeroExtraBuffIdData;
						Dictionary<string, Object> arg = new Dictionary<string,object>();
						arg["num"] = num;
						arg["buffIds"] = extraBuffIds;
						battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
					}
				}
				// The player-side free draw count changes only for the local player's group, while
				// the AI controller is always updated.
				if(battlePvpProxy.IsMe(groupIndex))
				{
					battleProxy.ChangeFreeDrawNum(num);
				}
				battleAiCtrl.ChangeFreeDrawNum(groupIndex, num);
			}
			else if(field == "爵士猫免费上阵英雄")
			{
				int num = GetInt("数值");
				Dictionary<string, Object> arg = new Dictionary<string,object>();
				arg["num"] = num;
				arg["buffIds"] = GetIntList("BUFFID");
				arg["star2Prob"] = GetInt("二星概率");
				arg["heroPos"] = GetInt("必定位置英雄");
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.freePlaceHeroExtraOldTresData;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
				// Same split as above: the player proxy is updated only for the local group, and
				// the AI controller for every group.
				if(battlePvpProxy.IsMe(groupIndex))
				{
				battleProxy.ChangeFreeDrawNum(num);
				}
				battleAiCtrl.ChangeFreeDrawNum(groupIndex, num);
			}
			else if(field == "4星英雄暴击概率追加伤害")
			{
				int value = GetInt("数值");
				Dictionary<string , int>extra = new Dictionary<string , int>();
				int prob = GetInt("概率");
				extra["prob"] = prob;
				extra["dmgPerMil"] = value;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.probCriticalHitBonus;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, extra, groupIndex);
			}
			else if(field == "4星英雄概率追加伤害")
			{
				int value = GetInt("数值");
				Dictionary<string,int> extra = new Dictionary<string,int>();
				int prob = GetInt("概率");
				extra["prob"] = prob;
				extra["dmgPerMil"] = value;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.probHitBonus;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, extra, groupIndex);
			}
			else if(field == "友军额外添加BUFF")
			{
				List<int> buffs = GetIntList("BUFFID");
				dicSpecArg[groupIndex]["友军额外添加BUFF"] = buffs;
			}
			else if(field == "修正钢铁汪")
			{
				int baseId = GetInt("目标英雄ID");
				Dictionary<string, int> extra = new Dictionary<string, int>();
				extra["fixBaseId"] = baseId;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.fixDog;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, extra, groupIndex);
			}
			else if(field == "修正皮肤钢铁汪")
			{
				int prob = GetInt("百分比概率");
				int step = GetInt("星级");
				int baseId = GetInt("英雄ID");
				Dictionary<string, int> extra = new Dictionary<string, int>();
				extra["prob"] = prob;
				extra["step"] = step;
				extra["baseId"] = baseId;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.fixSkinDog;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, extra, groupIndex);
			}
			else if(field == "合成龙魂概率")
			{
				int value = GetInt("数值");
				int valueMax = GetInt("最大值");
				Dictionary<string, int> extra = new Dictionary<string, int>();
				int prob = GetInt("概率");
				extra["prob"] = prob;
				extra["value"] = value;
				extra["valueMax"] = valueMax;
				extra["curValue"] = 0;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.fixDragonProb;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, extra, groupIndex);
			}
			else if(field == "修改蜘蛛特性")
			{
				List<Game.BussinessData.SpecIntMixArray> list =  ConfigUtils.GetParamListSpecIntMixArray(configParam,"修改参数");
				Dictionary<string,Dictionary<int,List<Game.BussinessData.IntMixArray>>> dicEvent = new Dictionary<string, Dictionary<int, List<Game.BussinessData.IntMixArray>>>();
				Dictionary<int, List<Game.BussinessData.IntMixArray>> dicEventArg = new Dictionary<int, List<Game.BussinessData.IntMixArray>>();
				dicEvent["dicEventArg"] = dicEventArg;
				// Builds a map from each entry's id to its list, nested under the key
				// "dicEventArg"; a repeated id keeps the last list.
				foreach(Game.BussinessData.SpecIntMixArray e in list)
				{
					dicEventArg[e.id] = e.list;
				}
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.fixSpiderEvent;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, dicEvent, groupIndex);

				battleAiCtrl.ChangeHeroFixNum(groupIndex, 30038, 4);
			}
			else if(field == "修改风法大招星级")
			{
				int value = GetInt("修改星级");
				Dictionary<string, int> extra = new Dictionary<string, int>();
				extra["value"] = value;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.fixTornadoEvent;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, extra, groupIndex);
			}
			else if(field == "风法大招扩散毒")
			{
				int num = GetInt("数值");

				int heroId = GetInt("英雄ID");
				int skillId = GetInt("技能ID");

				// The skill parameter is set only when both the hero and the skill are found;
				// otherwise the branch does nothing.
				BattleHeroEntity entity = battlePvpProxy.GetComboHero(groupIndex, heroId, heroId);
				if(entity != null)
				{
					GeometryEntitySkill so = entity.GetSkillById(skillId);
					if(so != null)
					{
						so.SetSkillParamsInt("spreadPoison", num);
					}
				}
			}
			else if(field == "召唤物暴毙减CD")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["value"] = GetInt("数值");
				arg["reduceValue"] = GetInt("减少值");
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.summonDieCD;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "毒系叠毒")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["value"] = GetInt("初始层数");
				arg["addOneProb"] = GetInt("加1概率");
				arg["career"] = HeroEnum.ConfigCareerName[GetString("职业")];
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.poisonOver;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "毒伤概率翻倍")
			{
				// Reuses the group's existing probability list when there is one, so each
				// execution appends another probability.
				Dictionary<string, Object> arg= battleHeroEchoAttributeCtrl.GetPoisonDoubleDmgProb(groupIndex);
				if(arg == null)
				{
					arg = new Dictionary<string,object>();
					arg["probList"] = new List<int>();
				}
				((List<int>) arg["probList"]).Add(GetInt("概率"));
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.poisonDoubleDmgProb;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "下次毒伤增伤")
			{
				int num = GetInt("数值");
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				// The configured number is scaled by fixValue before it is stored.
				arg["value"] = num * fixValue;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.nextPoisonDmgIncrease;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "炎龙杀怪出怪")
			{
				int num = GetInt("数值");
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["value"] = num;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.weekChallengeKill;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "BD塔出怪")
			{
				int num = GetInt("数值");
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["value"] = num;
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.towerChallengeKill;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "修改城墙属性")
			{
				// An unrecognised "属性" leaves value at 0, and that value is still passed to
				// ChangeRampartAttr.
				int value = 0;
				int num = GetInt("数值");
				string field2 = GetString("属性");
				if(field2 == "城墙减伤千分比")
				{
					value = (int)KvData.AttrNameToId.rampart_dmg_reduce_permil;
				}
				else if(field2 == "城墙概率免疫远程飞行攻击")
				{
					value = (int)KvData.AttrNameToId.rampart_prob_immune_atk;
				}
				else if(field2 == "城墙概率无敌")
				{
					value = 4154;
				}
				else if(field2 == "城墙反击千分比")
				{
					value = 4023;
				}
				battleHeroEchoAttributeCtrl.ChangeRampartAttr(value,num,groupIndex);
			}
			else if(field == "设置英雄品质伤害倍率千分比")
			{
				int num = GetInt("数值");
				List<List<int>> list = GetInt2DList("品质数值");
				
				foreach(List<int> e in list)
				{
					Dictionary<int, int> dic;
					// Each row is read as [key, ratio]; rows are written only if the group already
					// has a ratio dictionary, and a repeated key keeps the last ratio.
					if(battlePvpProxy.dicGroupIndexHeroQualityDmgRatio.TryGetValue(groupIndex, out dic))
					{
						dic[e[0]] = e[1];
					}
				}
			}
			else if(field == "城墙概率反击")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["prob"] = GetInt("概率");
				arg["beatBack"] = GetInt("反击千分比");
				int key =BattleHeroEchoAttributeCtrl.dicSpecSign.rampartProbBeatBack;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "修改肉鸽权重")
			{
				battleRogueCtrl.ChangeRogueWeight(GetInt("肉鸽ID"), GetInt("数值"));
			}
			else if(field == "时间暂停")
			{
				// When the pause event executes, the end buffs are created on every monster of
				// this group, and also of the opposite group in cooperative mode.
				List<int> endBuffIds = GetIntList("结束BUFFIDS");
				if(endBuffIds != null)
				{
					List<BattleNpcEntity> monsterList = FindNpcEntityPool.Get();
					battleEntityProxy.GetMonsterListByGroupIndex(groupIndex, monsterList, BattleDefine.EntityGroup.ignore);
					foreach(BattleNpcEntity monster in monsterList)
					{
						foreach(int buffId in endBuffIds)
						{
							BuffBase.Create(buffId, monster,null);
						}
					}

					if(battleProxy.IsCooperate())
					{
						// The pooled list is cleared before it is refilled for the opposite group,
						// so monsters of this group do not get the buffs twice.
						monsterList.Clear();
						int oppositeGroupIndex = battleEntityProxy.GetOppositeGroupIndex(groupIndex);
						battleEntityProxy.GetMonsterListByGroupIndex(oppositeGroupIndex, monsterList, BattleDefine.EntityGroup.ignore);
						foreach(BattleNpcEntity monster in monsterList)
						{
							foreach(int buffId in endBuffIds)
							{
								BuffBase.Create(buffId,monster,null);
							}
						}
					}

					FindNpcEntityPool.Release(monsterList);
				}
			}
			else if(field == "添加城墙护盾")
			{
				int value = GetInt("数值");
				battleHeroEchoAttributeCtrl.ChangeStationShield(4001, value, groupIndex);
			}
			else if(field == "能量攻击参数")
			{
				HeroEnum.Career career = (HeroEnum.Career) HeroEnum.CareerNameToTag[GetString("职业")];
				BattleEnergyAtkData data =  new BattleEnergyAtkData();
				data.dmgIncrease = GetInt("伤害提升");
				data.critDmg = GetInt("爆伤提升");
				data.crit = GetInt("暴击提升");
				if(ExistsParams("伤害飘字"))
				{
					// The floating-text fields are filled only when "伤害飘字" is configured;
					// otherwise they keep their defaults.
					data.dmgShow = BuffDefine.DmgShowIndex[GetString("伤害飘字")];
					data.dmgScaleLevel = GetInt("飘字缩放挡位");
				}
				// Replaces any earlier data stored for the same career in this group.
				battlePvpProxy.dicGroupIndexEnergyAtkDatas[groupIndex][career] = data;
			}
			else if(field == "精灵皮肤特殊参数")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				int times = GetInt("转换次数");
				arg["changeTimes"] = times;
				arg["limitStep"] = GetInt("转换星级");
				int skillId = GetInt("技能ID");
				arg["skillId"] = skillId;
				arg["targetBuffId"] = GetInt("目标添加BUFFID");
				if(battleProxy.IsSingleTower())
				{
					int inheritTimes = battleTowerCtrl.GetTowerInheritData(skillId);
					// In single-tower mode the attribute is skipped when an inherited count exists
					// and already covers this one; for example, an inherited count of 3 with 转换次数
					// 2 returns early.
					if(inheritTimes != 0 && times <= inheritTimes)
					{
						return OptResult.True;
					}
				}
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.randomChangeHeroElem;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "穿透次数修改伤害")
			{
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.changePenetrateNum;
				// Uses ChangeSpecAttr with a single value instead of SetSpecAttr, and returns True
				// at once.
				battleHeroEchoAttributeCtrl.ChangeSpecAttr(key, groupIndex, GetInt("伤害倍率千分比"));
				return OptResult.True;
			}
			else if(field == "设置英雄合成特性")
			{
				int id = GetInt("英雄ID");
				int nature = GetInt("数值");
				battleChessProxy.SetHeroNature(groupIndex, id, (HeroEnum.Nature)nature);
			}
			else if(field == "修改毒液大招")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["newWay"] = GetString("修改方式");
				arg["prob"] = GetInt("概率");
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.fixVenomEvent;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "佩戴图腾")
			{
				// 图腾ID
				int value = GetInt("图腾ID");
				battleDataProxy.SetGemId(groupIndex, value);
			}
			else if(field == "神奇电视肉鸽特殊事件")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				List<int> events = GetIntList("事件");
				arg["events"] = events;
				// Each execution adds one refresh before the event list is stored.
				battleRogueCtrl.AddOldTreasureRogueRefreshNum(1);
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.magicalTvChooseRogueEvents;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "修改哥斯拉大招")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["prob"] = GetInt("概率");
				arg["extraStep"] = GetInt("段数倍数");
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.fixGodzillaEvent;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "辅助充当哥斯拉")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["limit"] = GetInt("数值");
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.supportToGodzilla;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "最高星哥斯拉")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["fixPerList"] = GetIntList("加成修正");
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.fixPerGodzilla;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "任意4星合成")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["count"] = GetInt("数值");
				arg["buffIds"] = GetIntList("BUFFID");
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.maxStarMerge;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			else if(field == "BD4选1")
			{
				Dictionary<string, Object> arg = new Dictionary<string,Object>();
				arg["count"] = GetInt("数值");
				int key = BattleHeroEchoAttributeCtrl.dicSpecSign.bdFourToOne;
				battleHeroEchoAttributeCtrl.SetSpecAttr(key, arg, groupIndex);
			}
			return OptResult.Ignore;
        }

		protected override void OnUpdate(int delta)
        {
			// Each update subtracts delta. Once less than 500 remains, the closing action is sent
			// once and the countdown stops. For example, 2000 with a delta of 66 triggers on the
			// 23rd update, when 482 remains.
			if(uiEffectLastTime != null)
			{
				uiEffectLastTime = uiEffectLastTime - delta;
				if(uiEffectLastTime < 500)
				{
					if(showUIEffectId != 0)
					{
						battleFacade.NotifyEvent("PlayRampartUIEffectAction",showUIEffectId,"",0,groupIndex);
						showUIEffectId = 0;
					}
					uiEffectLastTime = null;
				}
			}
		}

        protected override void OnDestroy()
        {
            // Sends the hide notification only if OnUpdate has not already played the closing
            // action and cleared the id.
            if(showUIEffectId != 0)
			{
				battleFacade.NotifyEvent("HideRampartUIEffect",showUIEffectId,groupIndex);
				showUIEffectId = 0;
			}
        }
    }
}
