/*
 * Runs one battle strategy unit on a rampart: it places the unit's pooled bound transforms, loads
 * its model from config ids, picks animations for the model's render type, and sets up skills and
 * attributes copied from the group's role strategy entity. Loading is asynchronous: LoadTpose
 * starts a load, and OnTposeLoaded then parents the model, binds queued effects and replays the
 * current animation. ChangeTpose keeps the old model in lastTpose until the new one arrives.
 * UpdateLogic counts down an optional lasting time and a timed intro animation. On deletion it
 * stops timers, kills the entities in parentStrategys and, for blocking units, reopens grids for
 * movement.
 */
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
	public class BattleRampartStrategyEntity : BattleBaseEntity
	{
		/// <summary>
		/// Same object as entityData, cast to StrategyEntityData in the constructor; cleared in
		/// OnCompleteClean.
		/// </summary>
		private StrategyEntityData currentEntityData;
		private UIEffectLoader effectLoader;
		private string effectPath;
		/// <summary>
		/// Animation names that loop on spine, vertex-spine and GPU models; any other name plays
		/// once.
		/// </summary>
		private Dictionary<string, bool> dicLoopAnimName;
		/// <summary>
		/// Milliseconds left before nextAnimName plays; zero means no switch is pending.
		/// </summary>
		private int currentAnimRemainTime;
		private string nextAnimName;
		private TimerAction drawSwordSoundTimer;
		private TimerAction drawSwordChangeTimer;
		private StrategyUnitInfo config;
		private int initModelId;
		private int initAnimId;
		/// <summary>
		/// Effect config ids queued by ChangeTpose; they are created once the next model has
		/// loaded, then cleared.
		/// </summary>
		private List<int> bindEffectIdList = new List<int>();
		private List<int> resetEffectList = new List<int>();
		/// <summary>
		/// Previous model kept while a replacement loads; it is cancelled and deleted when the new
		/// one finishes or another change starts.
		/// </summary>
		private UnitTpose lastTpose;
		/// <summary>
		/// Change request set through SetChangeTposeData; the next OnTposeLoaded consumes it and
		/// starts a new load instead of showing the loaded model.
		/// </summary>
		private ChangeTposeDataParam changeTposeData;
		private bool isFirstTposeLoaded;
		/// <summary>
		/// False until the first UpdateMoveRender, which always places the transform once; after
		/// that, position updates only while isNeedUpdateMove is set.
		/// </summary>
		private bool firstUpdate;
		/// <summary>
		/// Placement presets keyed by towerForwardId; PlayTowerAnim picks key 1 or 3 from the
		/// facing.
		/// </summary>
		private Dictionary<int, RampartStrategyPosInfo> towerForward;
		private int towerForwardId = 1;
		/// <summary>
		/// Null means no lasting limit; SetLastingTime sets it to 0 so UpdateLogic counts elapsed
		/// milliseconds against lastingTime.
		/// </summary>
		private int? lastingWaitTime;
		/// <summary>
		/// Set once the lasting timer has called Die, so later ticks do nothing.
		/// </summary>
		private bool isRemove;
		private bool isNeedUpdateMove;
		/// <summary>
		/// Per-name overrides that PlayStrategyAnim applies before playing; a key is the requested
		/// name, its value the name actually played.
		/// </summary>
		private Dictionary<string, string> changeAnims = new Dictionary<string, string>();

		//event
		public List<EventBase> strategyEvents = new List<EventBase>();

		//key技能id  value 减少的消费金额
		private Dictionary<int, int> dicSkillSpendCrit = new Dictionary<int, int>();

		/// <summary>
		/// Length in milliseconds of the "show" intro per baseId, after which stand plays. A unit
		/// with is_show set but no entry here keeps show with no timed return to stand.
		/// </summary>
		private Dictionary<int, int> showTime = new Dictionary<int, int>
		{
			{UnitUtility.SpecialUnitId.leftTower, 2300},
			{80002, 1500},
			{80003, 767},
			{80004, 1000},
			{UnitUtility.SpecialUnitId.spring, 667},
		};

		public BattleRampartStrategyEntity(EntityData entityData) : base(entityData)
		{
			boundPoolKey = BattleDefine.UnitPoolKeyDefine.unit_bound;
			currentEntityData = (StrategyEntityData)entityData;
			config = battleConfigProxy.Get_StrategyUnit_data_strategy_unit(entityData.baseId);
			dicLoopAnimName = new Dictionary<string, bool>
			{
				{BattleDefine.Anim.stand, true},
				{"stand_up", true},
				{"stand_down", true}
			};
			towerForward = new Dictionary<int, RampartStrategyPosInfo>
			{
				{
					1, new RampartStrategyPosInfo()
					{
                        x = -0.9f, y = 0.06f, z = 1.7f, rotateY = 90, flyOffsetX = 1000, flyOffsetZ = 2000,
                    }
				},
				{
					2, new RampartStrategyPosInfo()
					{
                        x = 0.1f, y = 0.06f, z = 0.4f, rotateY = 0, flyOffsetX = 0, flyOffsetZ = 0
                    }
				},
				{
					3, new RampartStrategyPosInfo()
					{
                        x = -0.6f, y = 0.16f, z = 1.1f, rotateY = 39, flyOffsetX = 800, flyOffsetZ = 1100
                    }
				}
			};
			currentAnimRemainTime = 0;
			playAnimName = BattleDefine.Anim.stand;
			nextAnimName = "";
			bindEffectIdList.Clear();
			resetEffectList.Clear();
		}

		/// <summary>
		/// Releases the loader and timers before base cleanup. For units with is_block_monster
		/// equal to 1 during battle, it reopens the unit's grid for movement and marks the group to
		/// change line.
		/// </summary>
		protected override void __delete()
		{
			RemoveEffectLoader();
			if (drawSwordSoundTimer != null)
			{
				TimerManager.Instance.RemoveTimer(drawSwordSoundTimer);
				drawSwordSoundTimer = null;
			}
			if (drawSwordChangeTimer != null)
			{
				TimerManager.Instance.RemoveTimer(drawSwordChangeTimer);
				drawSwordChangeTimer = null;
			}
			if (parentStrategys != null)
			{
				for (int i = 0; i < parentStrategys.Count; i++)
				{
					parentStrategys[i].Die();
				}
				parentStrategys = null;
			}

			if (config.is_block_monster == 1)
			{
				if (battleProxy.IsBattle())
				{
					int groupIndex = entityData.groupIndex;
					battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, curGrid, true);
					battlePvpProxy.SetChangeLine(entityData.groupIndex);
					// Walks upward from the unit's grid and flags every entity in each grid to
					// change line. It stops when GetGridByDir returns 0 or after 50 grids, which
					// guards against an endless loop.
					int tempGrid = curGrid;
					int count = 0;
					while (tempGrid != 0)
					{
						List<BattleBaseEntity> entitys = battleMonsterGridCtrl.GetGridEntitys(groupIndex, tempGrid, 0);
						foreach (BattleNpcEntity entity in entitys)
						{
							entity.changeLine = true;
						}
						tempGrid = battleLevelProxy.GetGridByDir(tempGrid, BattleDefine.Dir.up);
						count++;
						if (count >= 50)
						{
							PrintUtils.LogError("死循环了哦");
							break;
						}
					}
				}
			}
			base.__delete();
		}

		public override void OnCompleteClean()
		{
			base.OnCompleteClean();
			currentEntityData = null;
		}

		/// <summary>
		/// Takes pooled bound transforms for the group, turns and layers them, and then either
		/// starts an async model load or, when model_id is 0, builds without a model and with a
		/// zero-size shadow.
		/// </summary>
		public override void Create()
		{
			int groupIndex = entityData.groupIndex;
			BattleUtils.GetUnitBound(groupIndex, out gameObject, out transform, out tposeTransform, out nodeTrans, out headTrans, out chestTrans, out footTrans, out forwardTrans);

			if (DebugUtils.IS_DEBUG)
			{
				gameObject.name = string.Format("Pvp机关.{0}[baseId.{1}][id.{2}]", config.name, entityData.baseId, entityData.id);
			}

			if (BaseUtils.CSVersionToNum() < 10908)
			{
				CustomUnityUtils.SetLocalEulerAngles(transform, 0f, 0f, 0f);
			}

			// Flipped PVP entities turn 180 degrees around Y.
			if (battleProxy.IsPvpFlipEntity(groupIndex))
			{
				CustomUnityUtils.SetLocalEulerAngles(transform, 0f, 180f, 0f);
			}

			int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
			CustomUnityUtils.ChangeLayers(gameObject, layer);

			modelId = config.model_id;
			skinId = config.skin_id;
			animId = config.anim_id;
			// The initial ids are saved before any ChangeTpose overwrites modelId, skinId or
			// animId.
			initModelId = modelId;
			initSkinId = skinId;
			initAnimId = animId;
			if (config.model_id != 0)
			{
				LoadTpose();
				float[] shadowScale = DT.SpineData.data_get_spine[modelId].shadow_scale;
				if (battleProxy.IsPvpFlipEntity(groupIndex))
				{
					// Flipped entities also shift the model and the shadow by 0.8 on z.
					float flipPvpFlipEntityOffsetZ = 0.8f;
					SetTposeOffsetPos(null, null, flipPvpFlipEntityOffsetZ);
					// Shadow y is the tpose offset in thousandths minus 0.3; an offset of 500
					// gives 0.2.
					BaseInitShadow(0f, GetTposeOffsetY() * 0.001f - 0.3f, flipPvpFlipEntityOffsetZ, shadowScale[0], shadowScale[1], shadowScale[2]);
				}
				else
				{
					BaseInitShadow(0f, GetTposeOffsetY() * 0.001f - 0.3f, 0f, shadowScale[0], shadowScale[1], shadowScale[2]);
				}
			}
			else
			{
				InitTposeCreate();
				BaseInitShadow(0f, GetTposeOffsetY() * 0.001f - 0.3f, 0f, 0f, 0f, 0f);
			}
		}

		/// <summary>
		/// Asset paths come from the current ids; modelId 5, skinId 7 and animId 9 give
		/// Unit/5/5.prefab, Unit/5/7.tga and Unit/5/9.controller. tpose is replaced at once while
		/// the load is still running.
		/// </summary>
		private void LoadTpose()
		{
			TposeSetting tposeSetting = new TposeSetting();
			tposeSetting.modelId = modelId;
			tposeSetting.modelPath = string.Format("Unit/{0}/{1}.prefab", modelId, modelId);
			tposeSetting.skinPath = string.Format("Unit/{0}/{1}.tga", modelId, skinId);
			tposeSetting.animCtrlPath = string.Format("Unit/{0}/{1}.controller", modelId, animId);
			tposeSetting.config = config;
			tposeSetting.gIndex = battlePvpProxy.groupIndex;
			tposeSetting.groupIndex = entityData.groupIndex;
			tpose = UnitTpose.Create(tposeSetting, OnTposeLoaded);
			tpose.Load();
		}

		/// <summary>
		/// A change request that arrived during the load wins: the loaded model stays in tpose and
		/// ChangeTpose moves it to lastTpose for a new load. Otherwise the old model is dropped,
		/// the new one is parented and scaled, queued effects are bound, and the animation
		/// restarts.
		/// </summary>
		private void OnTposeLoaded(TposeResult result, TposeCreateElement tposeCreate)
		{
			if (changeTposeData != null)
			{
				int newModelId = changeTposeData.modelId;
				int newSkinId = changeTposeData.skinId;
				int newAnimId = changeTposeData.animId;
				int newEffectId = changeTposeData.effectId;
				changeTposeData = null;
				ChangeTpose(newModelId, newSkinId, newAnimId, newEffectId);
				return;
			}

			if (lastTpose != null)
			{
				TposeManager.Instance.CancelTpose(lastTpose);
				lastTpose.DeleteMe();
				lastTpose = null;
			}

			int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
			// config.scale is thousandths added to 1, so 200 gives 1.2.
			float scale = 1f + config.scale * 0.001f;
			// The left tower faces +x, or -x for group 2 in cooperate battles. This is set before
			// PlayAnim below, so PlayTowerAnim picks the matching direction.
			if (entityData.baseId == UnitUtility.SpecialUnitId.leftTower)
			{
				forward.Set(1000, 0, 0);
				if (battleProxy.IsCooperate() && entityData.groupIndex == 2)
				{
					forward.Set(-1000, 0, 0);
				}
				UpdateTposeForward();
			}
			CustomUnityUtils.SetParentNormalizedLayerAndScale(result.tpose.transform, tposeTransform, layer, scale, scale, scale);
			InitTposeCreate();
			CreateBindEffect();

			// With is_show set, show plays first; if showTime lists this baseId, UpdateLogic
			// switches to stand after that many milliseconds.
			if (config.is_show == 1)
			{
				playAnimName = "show";
				int time;
				if (showTime.TryGetValue(entityData.baseId, out time) == true)
				{
					currentAnimRemainTime = time;
					nextAnimName = BattleDefine.Anim.stand;
				}
			}

			// playAnimName holds the last name played, so a reloaded model resumes the same
			// animation.
			PlayAnim(playAnimName);
			if (isFirstTposeLoaded == false)
			{
				isFirstTposeLoaded = true;
			}
		}

		public override void SetChangeTposeData(ChangeTposeDataParam data)
		{
			changeTposeData = data;
		}

		/// <summary>
		/// A zero id keeps the current value. The current model becomes lastTpose, deleting any
		/// older one, and a new load starts from the merged ids. A nonzero effectId is queued for
		/// CreateBindEffect.
		/// </summary>
		public override void ChangeTpose(int modelId, int skinId, int animId, int effectId)
		{
			if (modelId != 0)
			{
				this.modelId = modelId;
			}
			if (skinId != 0)
			{
				this.skinId = skinId;
			}
			if (animId != 0)
			{
				this.animId = animId;
			}
			if (effectId != 0)
			{
				bindEffectIdList.Add(effectId);
			}
			if (lastTpose != null)
			{
				TposeManager.Instance.CancelTpose(lastTpose);
				lastTpose.DeleteMe();
				lastTpose = null;
			}
			lastTpose = (UnitTpose)tpose;
			LoadTpose();
		}

		/// <summary>
		/// Creates, binds and plays one unit effect per queued id, then empties the queue so a
		/// later load does not bind them again.
		/// </summary>
		private void CreateBindEffect()
		{
			for (int i = 0; i < bindEffectIdList.Count; i++)
			{
				int modelId = bindEffectIdList[i];
				UnitEffect unitEffect = new UnitEffect(entityData.groupIndex);
				unitEffect.SetConfig(modelId);
				unitEffect.BindEntity(this, false);
				unitEffect.Play();
				AddEffect(unitEffect);
			}
			bindEffectIdList.Clear();
		}

		public override int GetTposeOffsetY()
		{
			if (config.is_bottom == 1)
			{
				return BattleDefine.EntityTposeOffsetY.bottom_strategy;
			}
			return BattleDefine.EntityTposeOffsetY.normal_strategy;
		}

		/// <summary>
		/// The die animation plays only when config.die_anim_time is nonzero.
		/// </summary>
		public override bool NeedPlayDieAnim()
		{
			if (config.die_anim_time == 0)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Quad models use 90 or -90, following the sign of BattleDefine.offsetAngle; other models
		/// use that value as is.
		/// </summary>
		public override int GetOffsetAngle()
		{
			EntityInfo entityInfo = EntityInfoManager.Instance.dict[modelId];
			if (EntityInfoManager.Instance.IsQuadType(entityInfo))
			{
				if (BattleDefine.offsetAngle < 0)
				{
					return -90;
				}
				else
				{
					return 90;
				}
			}
			else
			{
				return BattleDefine.offsetAngle;
			}
		}

		private void RemoveEffectLoader()
		{
			if (effectLoader == null)
			{
				return;
			}
			effectLoader.DeleteMe();
			effectLoader = null;
		}

		/// <summary>
		/// Scale updates every frame. Position, kept in thousandths of a unit, is applied only on
		/// the first call or while SetUpdateMove(true) is in effect.
		/// </summary>
		public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
		{
			UpdateScale(delta);
			if (firstUpdate == false || isNeedUpdateMove == true)
			{
				float lerpAccu = 1f;
				VInt3.LerpNumber(lastPos, frameTargetPos, lerpAccu, renderPos);
				CustomUnityUtils.SetLocalPosition(transform, renderPos.x * 0.001f, renderPos.y * 0.001f, renderPos.z * 0.001f);
				firstUpdate = true;
			}
		}

		/// <summary>
		/// Starting the wait at zero arms the lasting countdown in UpdateLogic.
		/// </summary>
		public override void SetLastingTime(int lastingTime)
		{
			this.lastingTime = lastingTime;
			lastingWaitTime = 0;
		}

		/// <summary>
		/// Each tick adds delta until the wait reaches lastingTime; the next tick then calls Die
		/// once and sets isRemove. With lastingTime 1000 and delta 300, the wait goes 300, 600,
		/// 900, 1200, and Die runs on the fifth tick.
		/// </summary>
		public override void UpdateLogic(int delta)
		{
			if (isRemove == true)
			{
				return;
			}

			if (lastingWaitTime != null)
			{
				if (lastingWaitTime < lastingTime)
				{
					lastingWaitTime += delta;
				}
				else
				{
					Die();
					isRemove = true;
				}
			}

			// When the countdown crosses zero the pending animation plays; an empty nextAnimName
			// becomes stand in PlayAnim.
			if (currentAnimRemainTime > 0)
			{
				currentAnimRemainTime -= delta;
				if (currentAnimRemainTime <= 0)
				{
					PlayAnim(nextAnimName);
					currentAnimRemainTime = 0;
					nextAnimName = "";
				}
			}
		}

		/// <summary>
		/// The left tower and the spring map the name through direction tables; other units play
		/// the name directly, with an empty name meaning stand. blendTime and force are not used.
		/// </summary>
		public override void PlayAnim(string animName, float blendTime = 0, bool force = false)
		{
			if (entityData.baseId == UnitUtility.SpecialUnitId.leftTower)
			{
				PlayTowerAnim(animName);
				return;
			}

			if (entityData.baseId == UnitUtility.SpecialUnitId.spring)
			{
				PlaySpringAnim(animName);
				return;
			}

			if (animName == "" || animName == BattleDefine.Anim.stand)
			{
				PlayStrategyAnim(BattleDefine.Anim.stand);
				return;
			}

			if (animName == BattleDefine.Anim.die)
			{
				PlayStrategyAnim(animName);
				return;
			}

			PlayStrategyAnim(animName);
		}

		/// <summary>
		/// In PVP, group 2 uses the up variant and everything else the down variant. The name must
		/// be a key in the table, or the dictionary indexer throws.
		/// </summary>
		private void PlaySpringAnim(string animName)
		{
			string playAnimName = null;
			if (battleProxy.IsPvp() && entityData.groupIndex == 2)
			{
				playAnimName = BattleDefine.AnimUp[animName];
			}
			else
			{
				playAnimName = BattleDefine.AnimDown[animName];
			}

			PlayStrategyAnim(playAnimName);
		}

		/// <summary>
		/// A facing within 30 degrees of +x selects left animations and preset 1; otherwise
		/// down-left and preset 3. Forward (1000,0,0) gives 0 degrees, so left; (-1000,0,0) gives
		/// 180, so down-left.
		/// </summary>
		private void PlayTowerAnim(string animName)
		{
			int x = forward.x;
			int z = forward.z;
			string playAnimName = null;
			if (UnityEngine.Vector2.Angle(new Vector2(1000, 0), new Vector2(x, z)) <= 30)
			{
				playAnimName = BattleDefine.AnimLeft[animName];
				towerForwardId = 1;
			}
			else
			{
				playAnimName = BattleDefine.AnimDownLeft[animName];
				towerForwardId = 3;
			}

			PlayStrategyAnim(playAnimName);
		}

		/// <summary>
		/// Stores the requested name in playAnimName before any override so reloads replay it, then
		/// dispatches on the model's exInfo3 render tag. Vec and spine models with no player yet
		/// return early. At the end the renderer is mirrored so that its x scale is negative when
		/// forward.x is positive and positive otherwise.
		/// </summary>
		private void PlayStrategyAnim(string animName)
		{
			bool lockAnim = false;
			playAnimName = animName;

			bool result = EntityInfoManager.Instance.dict.TryGetValue(modelId, out EntityInfo info);
			if (result && info.exInfo3 == BattleDefine.vecTag)
			{
				if (tpose != null && tpose.vecAnim != null)
				{
					if (changeAnims != null && changeAnims.ContainsKey(playAnimName))
					{
						animName = changeAnims[playAnimName];
					}
					// Vec animations loop except for die.
					tpose.vecAnim.Play(animName, animName != BattleDefine.Anim.die);
				}
				else
				{
					return;
				}
			}
			else if (result && info.exInfo3 == BattleDefine.spineTag)
			{
				if (tpose != null && tpose.skeletonAnimationState != null)
				{
					if (changeAnims != null && changeAnims.ContainsKey(playAnimName))
					{
						animName = changeAnims[playAnimName];
					}

					if (dicLoopAnimName.ContainsKey(animName))
					{
						tpose.SetSpineAnimation(animName, true, lockAnim);
					}
					else
					{
						tpose.SetSpineAnimation(animName, false, lockAnim);
					}
				}
				else
				{
					return;
				}
			}
			else if (result && info.exInfo3 == BattleDefine.vecSpineTag)
			{
				if (tpose != null)
				{
					if (changeAnims != null && changeAnims.ContainsKey(playAnimName))
					{
						animName = changeAnims[playAnimName];
					}
					if (dicLoopAnimName.ContainsKey(animName))
					{
						tpose.SetSpineVerticesAnim(animName, true, 0);
					}
					else
					{
						tpose.SetSpineVerticesAnim(animName, false, 0);
					}
				}
			}
			else if (result && info.exInfo3 == BattleDefine.gpuTag)
			{
				if (tpose != null)
				{
					if (changeAnims != null && changeAnims.ContainsKey(playAnimName))
					{
						animName = changeAnims[playAnimName];
					}

					if (dicLoopAnimName.ContainsKey(animName))
					{
						tpose.SetSpineGPUAnim(animName, true);
					}
					else
					{
						tpose.SetSpineGPUAnim(animName, false);
					}
				}
			}
			else if (EntityInfoManager.Instance.IsStaticQuadType(info) == false)
			{
				// Other non-static models use the Animator, preferring subAnimator, with a fixed
				// 0.1 crossfade.
				var anim = subAnimator == null ? animator : subAnimator;
				if (anim == null)
				{
					return;
				}
				ChangeAnimSpeed();
				if (changeAnims != null && changeAnims.ContainsKey(playAnimName))
				{
					animName = changeAnims[playAnimName];
				}

				float blendTime = 0.1f;
				CustomUnityUtils.CrossFadeInFixedTime(gameObject, anim, animName, blendTime);
			}

			if (tpose != null && tpose.rendererTrans != null)
			{
				Vector3 scale = tpose.rendererTrans.localScale;
				if ((forward.x <= 0 && scale.x < 0) || (forward.x > 0 && scale.x > 0))
				{
					CustomUnityUtils.SetLocalScale(tpose.rendererTrans, -scale.x, scale.y, scale.z);
				}
			}
		}

		/// <summary>
		/// Adds cooldown modifiers from echo attributes, creates passive or active skills, and in
		/// single-tower mode restores saved cooldowns for two skill ids. entityData.step ends as
		/// the last listed skill's level, or 1 for an empty list. InitAttr replaces specialAttr
		/// with a new list, so calling it after this would drop the modifiers added here.
		/// </summary>
		public void InitSkills(List<List<int>> skillList,int sortIndex = 0)
		{
			if (skillList == null)
			{
				return;
			}

			int groupIndex = entityData.groupIndex;
			int attr = battleHeroEchoAttributeCtrl.GetSpecAttr(4161, groupIndex);//小机关3技能冷却千分
			// Each nonzero attribute adds one cooldown-change entry aimed at fixed skill ids; zero
			// adds nothing.
			if (attr != 0)
			{
				BussinessData.ScSpecAttr temp = new Game.BussinessData.ScSpecAttr();
				temp.way = BattleHeroSpecialAttributeCtrl.NameToId["修改技能冷却时间千分比"];
				temp.target = new int[] { 60001 };
				temp.value = attr;
				entityData.specialAttr.Add(temp);
			}

			int attr1 = battleHeroEchoAttributeCtrl.GetSpecAttr(4162, groupIndex);//小机关5技能冷却千分
			if (attr1 != 0)
			{
				BussinessData.ScSpecAttr temp = new Game.BussinessData.ScSpecAttr();
				temp.way = BattleHeroSpecialAttributeCtrl.NameToId["修改技能冷却时间千分比"];
				temp.target = new int[] { 60031, 60032 };
				temp.value = attr1;
				entityData.specialAttr.Add(temp);
			}

			int attr2 = battleHeroEchoAttributeCtrl.GetSpecAttr(4163, groupIndex);//小机关6技能冷却千分
			if (attr2 != 0)
			{
				BussinessData.ScSpecAttr temp = new Game.BussinessData.ScSpecAttr();
				temp.way = BattleHeroSpecialAttributeCtrl.NameToId["修改技能冷却时间千分比"];
				temp.target = new int[] { 60071 };
				temp.value = attr2;
				entityData.specialAttr.Add(temp);
			}

			int step = 1;
			bool isSingle = battleProxy.IsSingleTower();
			var inheritData = battleTowerCtrl.towerInheritData;
			foreach (var item in skillList)
			{
				// Each item is a pair of skill id and level; rel_type 1 marks a passive skill.
				int skillId = item[0];
				int skillLevel = item[1];
				step = skillLevel;
				var skillMD = DT.SkillData.data_skill_base[skillId];
				if (skillMD.rel_type == 1)
				{
					GeometryPassiveSkill geometryPassiveSkill = new GeometryPassiveSkill(skillId, skillLevel, this);
					AddPassiveSkill(geometryPassiveSkill);
				}
				else
				{
					GeometryEntitySkill geometryEntitySkill = new GeometryEntitySkill(skillId, skillLevel, this);
					AddSkill(geometryEntitySkill);
					//如果是单人塔防继承技能冷却时间
					if (isSingle)
					{
						if (skillId == 60033)//灵塔1技能
						{
							// Saved cooldowns come from towerInheritData by defenseId. Skill 60033
							// reads this unit's sortIndex key, so each copy restores its own
							// value, while 60071 always reads key 1.
							if (inheritData.TryGetValue(currentEntityData.defenseId, out var lingTaDynamicValue))
							{
								var dic = lingTaDynamicValue.GetIntLongDictionary();
								if (dic.ContainsKey(sortIndex))
								{
									geometryEntitySkill.SetCurrentCoolingTime((int)dic[sortIndex]);
								}
							}
						}
						else if (skillId == 60071)
						{
							if (inheritData.TryGetValue(currentEntityData.defenseId, out var xiaoJiGuanDynamicValue))
							{
								var dic = xiaoJiGuanDynamicValue.GetIntLongDictionary();
								if (dic.ContainsKey(1))
								{
									geometryEntitySkill.SetCurrentCoolingTime((int)dic[1]);
								}
							}
						}
					}
				}
			}
			SortSkills();
			AIBase.Create(AIDefine.NameToId.RampartStrategyAi, this, null, null);
			entityData.step = step;
			currentEntityData.sortIndex = sortIndex;
		}

		/// <summary>
		/// Copies the attribute table and encrypt multiplier from the group's role strategy entity
		/// and starts specialAttr empty.
		/// </summary>
		public void InitAttr()
		{
			int groupIndex = entityData.groupIndex;
			BattleRoleStrategyEntity roleStrategyEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);
			encryptMultNum = roleStrategyEntity.encryptMultNum;
			entityData.attr = CloneUtils.Copytab(roleStrategyEntity.entityData.attr);
			entityData.specialAttr = new List<BussinessData.ScSpecAttr>();
		}

		/// <summary>
		/// The stored entities are killed when this unit is deleted.
		/// </summary>
		public void SetParentStrategys(List<BattleRampartStrategyEntity> entitys)
		{
			parentStrategys = entitys;
		}

		/// <summary>
		/// Only for quad models with a renderer. It mirrors the renderer as PlayStrategyAnim does,
		/// then sets head, chest and foot x scale to match the renderer's new sign.
		/// </summary>
		protected override void UpdateTposeForward()
		{
			if (CheckQuadModel() == false)
			{
				return;
			}

			if (!tpose.renderer)
			{
				return;
			}

			Vector3 scale = tpose.rendererTrans.localScale;
			if ((forward.x <= 0 && scale.x < 0) || (forward.x > 0 && scale.x > 0))
			{
				int headScaleX = scale.x > 0 ? -1 : 1;
				CustomUnityUtils.SetLocalScale(tpose.rendererTrans, -scale.x, scale.y, scale.z);
				CustomUnityUtils.SetLocalScale(headTrans, headScaleX, 1f, 1f);
				CustomUnityUtils.SetLocalScale(chestTrans, headScaleX, 1f, 1f);
				CustomUnityUtils.SetLocalScale(footTrans, headScaleX, 1f, 1f);
			}
		}

		/// <summary>
		/// The main transform scales uniformly by scaleX; scaleY and scaleZ apply only to
		/// nodeTrans.
		/// </summary>
		public void SetScale(float scaleX, float scaleY, float scaleZ)
		{
			if (transform == null)
			{
				return;
			}
			CustomUnityUtils.SetLocalScale(transform, scaleX, scaleX, scaleX);
			//地基特殊验证
			if (nodeTrans != null)
			{
				CustomUnityUtils.SetLocalScale(nodeTrans, scaleX, scaleY, scaleZ);
			}
		}

		/// <summary>
		/// Returns the preset picked by the last PlayTowerAnim, or preset 1 before any call; null
		/// only when the id has no entry.
		/// </summary>
		public RampartStrategyPosInfo GetTowerForward()
		{
			if (!towerForward.TryGetValue(towerForwardId, out var rampartStrategyPosInfo))
			{
				return null;
			}
			return rampartStrategyPosInfo;
		}

		public override object GetConfig()
		{
			return config;
		}

		/// <summary>
		/// Adds value to the stored reduction for the skill, which starts at 0; adding 5 and then
		/// -2 leaves 3.
		/// </summary>
		public override void ChangeSkillSpendCrit(int skillId, int value)
		{
			int skillSpendCrit = GetSkillSpendCrit(skillId);
			skillSpendCrit += value;
			dicSkillSpendCrit[skillId] = skillSpendCrit;
		}

		public int GetSkillSpendCrit(int skillId)
		{
			if (!dicSkillSpendCrit.TryGetValue(skillId, out int spendCrit))
			{
				return 0;
			}
			return spendCrit;
		}

		/// <summary>
		/// True lets UpdateMoveRender keep moving the transform after its first placement.
		/// </summary>
		public void SetUpdateMove(bool flag)
		{
			isNeedUpdateMove = flag;
		}
	}
}
