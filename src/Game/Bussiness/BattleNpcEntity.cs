/*
 * Battle-side behaviour of one monster or summoned unit: the constructor reads the unit config and
 * chooses model, skin and animation ids, `Create` derives the scales and anchor offsets and queues
 * an asynchronous model load, and `OnTposeLoaded` attaches the model and replays any work queued
 * while it loaded. Each render frame `UpdateMoveRender` interpolates position and rotation and
 * applies the height offset that `UpdateTransform` queued the frame before. Each logic frame
 * `UpdateLogic` runs the stuck-monster check, per-second healing, lifetime and, for bosses and
 * elites, the control-resistance stacking. `PlayAnim` filters requests by state and then picks a
 * clip by direction and model type, sharing `playStandAnimLogicFrame`, `loadedAnimName` and
 * `directionAnimName` with the load callback and the logic loop. Venom stacks are counted
 * separately and change the model's material, offset and scale while either count is positive.
 */
using System.Collections.Generic;
using Game.Logic;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.UI;
using Math = System.Math;

namespace Game.Bussiness
{
	//可寻路实体
	public class BattleNpcEntity : BattleBaseEntity
	{
		#region 字段

		/// <summary>
		/// Grid and route node saved by `DieOffset`; `OnMoveComplete` reads them to send the unit
		/// on from node `dieNodeIndex + 1`.
		/// </summary>
		private int dieGrid;
		private int dieNodeIndex;
		/// <summary>
		/// Effects of active buffs collected by `ChangeTpose`; `CreateBindEffect` replays them once
		/// the replacement model has loaded, then clears the list.
		/// </summary>
		private List<EffectBase> resetEffectList = new List<EffectBase>();
		/// <summary>
		/// Effect config ids queued by `ChangeTpose`; `CreateBindEffect` turns each into a bound
		/// `UnitEffect` after the next load and then clears the list.
		/// </summary>
		private List<int> bindEffectIdList = new List<int>();

		/// <summary>
		/// Unit config row looked up by `baseId` in the constructor; category, scale, model ids,
		/// move base value and rampart skills all come from it.
		/// </summary>
		private Game.BussinessData.UnitInfo config;

		/// <summary>
		/// Non-null only for hero summons; supplies the extra scale and lifetime in `Create` and
		/// the attack formula in `GetTotalAttr`.
		/// </summary>
		public Game.BussinessData.UnitHeroSummonInfo heroSummonUnitConfig;


		/// <summary>
		/// Typed view of `entityData`, set to null by `OnCompleteClean`, so nothing may read it
		/// after cleanup.
		/// </summary>
		protected MonsterEntityData currentEntityData;

		/// <summary>
		/// Direction used by the last directional spine play; compared with the new direction to
		/// decide whether the spine clip is force-restarted.
		/// </summary>
		public BattleDefine.EnterDir spineDirection = BattleDefine.EnterDir.none;

		//延迟加载展示
		private bool delayShow = false;

		//被击效果
		private string hitCommonEffectPath;
		/// <summary>
		/// Stays 1 unless the constructor rolls a random size for small monsters, as
		/// `BattleHelper.Random(80, 100) * 0.01`, so a roll of 90 gives 0.9.
		/// </summary>
		private float randomScaleRatio = 1f;
		/// <summary>
		/// Config height offset added to every Y offset that `SetModelOffset` computes.
		/// </summary>
		private int renderHeightOffset = 0;
		private bool isCooperateOpposite = false;
		//客户端的被击效果
		private GameObject hitCommonEffect;

		//单位的Scale
		protected float tposeScale = 1f;
		//是2方向怪物
		private bool isTwoDirSpine = false;

		/// <summary>
		/// Read from spine data in `Create`; selects the four-way branch of
		/// `PlaySpineAnimWithDirection`.
		/// </summary>
		public bool isFourDirSpine = false;

		/// <summary>
		/// Kept true only in PVP; elsewhere `Create` turns a vertical-direction model into a
		/// two-direction one.
		/// </summary>
		private bool isVerticalDirSpine = false;

		//是6方向怪物
		public bool isSixDirSpine = false;
		/// <summary>
		/// True for entities that `battleProxy` marks as mirrored in PVP; it inverts several flip
		/// decisions when the unit faces exactly along the z axis.
		/// </summary>
		public bool isPvpFlipEntity = false;

		/// <summary>
		/// Name of the last directional clip actually played; lets a looping clip run on without
		/// restarting, and is replayed when a spine effect animator is attached later.
		/// </summary>
		private string directionAnimName = null;
		//替换tpose Param
		protected ChangeTposeDataParam changeTposeData;

		//旧的tpose实体
		protected BaseTpose lastTpose = null;
		/// <summary>
		/// When non-null, maps a requested animation name (keyed by `playAnimName`) to the clip
		/// that is played instead.
		/// </summary>
		private Dictionary<string, string> changeAnims = null;

		//debuff数据
		private Game.Logic.FifoMap<int, BuffBase> controlBuffList = null;
		/// <summary>
		/// Per hero group index (keys 1 and 2) and per hero `baseId`, the resistance bookkeeping
		/// used by `UpdateLogic`; created only for bosses and elites.
		/// </summary>
		public SortedDictionary<int, Game.Logic.FifoMap<int, BattleNpcEntity.HeroControlElememt>> dicGroupIndexHeroControlData = null;
		/// <summary>
		/// Updated by `UpdateLogic` every logic frame while non-null.
		/// </summary>
		public MoveBase jumpAction = null;
		
		/// <summary>
		/// Filled by `GetRemainTime` from buff 210045: whether that buff was found and how much of
		/// its time remained.
		/// </summary>
		private bool isFirstSpeedUp = false;
		private int remainTime = 0;

		/// <summary>
		/// Set by `MonsterCompatible` when no walkable grid is found above the stuck unit and it is
		/// sent to a fixed grid instead.
		/// </summary>
		public bool changeLine = false;
		public bool isNoPath = false;
		public bool firstSpeedUp = false;

		private bool isBoss = false;
		private bool isBossOrElite = false;

		/// <summary>
		/// Carriages pass their model height to each passenger every frame and delete their
		/// passengers when they are deleted themselves.
		/// </summary>
		private bool isCarriage = false;

		/// <summary>
		/// In cooperate battles, units of group 1 invert their flip when facing exactly along z (x
		/// == 0).
		/// </summary>
		private bool isCooperateDefaultFlipX = false;
		
		public bool summonMushroom = false;
		/// <summary>
		/// True only for `baseId` 97001; `PlayAnim` sends such units to
		/// `PlayEffectAnimWithDirection` instead of the model animation paths.
		/// </summary>
		private bool isEffectSpine = false;
		
		#region 历史兼容逻辑

		//兼容记录
		private int lastCompatibleFrame;
		/// <summary>
		/// Hp and position snapshot that `MonsterCompatible` compares every 480 logic frames to
		/// tell whether the unit has stalled.
		/// </summary>
		private long lastCompatibleHp;
		private int lastCompatibleGrid;
		private int lastCompatiblePosX;
		private int lastCompatiblePosZ;

		#endregion

		#region 生命回复逻辑

		//HP 自动回复
		private int checkHpTime = 0;
		/// <summary>
		/// Turned on and off by `SetHealSecond`; `CopHealSecond` does nothing while it is false.
		/// </summary>
		private bool isHealSecond = false;

		#endregion

		/// <summary>
		/// Length of one frame at 60 frames per second, in seconds.
		/// </summary>
		const float frameTime = 0.01666666666666666666666666666667f;
		/// <summary>
		/// Effect and animator registered through `SetSpineEffectAnimator`;
		/// `PlayEffectAnimWithDirection` rotates the effect and plays clips on the animator.
		/// </summary>
		EffectBase spineEffect;
		Animator spineEffectAnimator;
		
		private bool isElite = false;
		
		//剧毒共生的蛾数
		private int venomSymbiosisCount;
		/// <summary>
		/// Two independent venom stack counts; an effect is created when a count rises from zero or
		/// below, and the venom look is removed only when both are zero or below.
		/// </summary>
		private int venomBigSymbiosisCount;
		//剧毒效果：剧毒缠绕
		public UnitEffect venomEffect = null;
		public UnitEffect venomBigEffect = null;
		public int venomLastDevourFrame = 0;

		/// <summary>
		/// The `localScale` computed in `Create`; converts spine anchor offsets into world offsets
		/// in `GetChestPos` and `GetHeadPos`.
		/// </summary>
		private float finalRatio;
		//模型偏移
		private float[] spineHeadPos;
		/// <summary>
		/// Anchor offsets from spine data, index 0 for x and 1 for z, in model units before
		/// scaling.
		/// </summary>
		private float[] spineChestPos;
		private float[] spineFootPos;
		/// <summary>
		/// Pooled vectors reused by every `GetChestPos` and `GetHeadPos` call, so a caller must
		/// copy the result before the next call; both are returned to the pool in `__delete`.
		/// </summary>
		private VInt3 chestPos = VInt3.Pop(0,0,0);
		private VInt3 headPos = VInt3.Pop(0,0,0);
		
		/// <summary>
		/// Target local position written by `SetModelOffset` and applied by `UpdateMoveDisc` while
		/// `updateTposeY` is set.
		/// </summary>
		public Vector3 tposeLocalPos = Vector3.zero;

		public bool updateTposeY = false;

		//被击数据
		public float MaxHitFrameNum = 0.33333333f;
		/// <summary>
		/// Hit flash state: `SetHitTime` sets `hitNumber` to `MaxHitFrameNum` and records
		/// `startHit`; `UpdateMoveDisc` reduces it to zero and sends the ratio to the material.
		/// </summary>
		public float hitNumber = 0;
		public float startHit = 0f;
		public bool isTopShow = false;

		#endregion
		#region 全面屏动态变更模型

		//脸朝下
		const string animNameDown = "_down";
		//脸朝上
		const string animNameUp = "_up";

		#endregion
		/// <summary>
		/// Everything the model load depends on is settled here: config, final model, skin and
		/// animation ids, boss and elite flags, random scale and mirroring flags.
		/// </summary>
		public BattleNpcEntity(EntityData entityData) : base(entityData)
		{
			// Pool key under which `__delete` returns the bound object.
			boundPoolKey = "unit_bound";
			currentEntityData = entityData as MonsterEntityData;
			config = battleConfigProxy.Get_UnitData_data_unit_data( entityData.baseId);
			// Summon data is looked up by group index, `baseId` and `step`, so the same unit can
			// have different summon data per group and step.
			heroSummonUnitConfig = currentEntityData.isHeroSummon ? battleConfigProxy.GetUnitHeroSummonData(entityData.groupIndex, entityData.baseId, entityData.step) : null;

			// Category 4 marks a boss and 3 an elite; `IsConfigSummonMonster` treats 2 as a
			// configured summon.
			isBoss = config.unit_category_type == 4;
			isElite = config.unit_category_type == 3;
			isBossOrElite = isBoss || isElite;

			// Only bosses and elites track hero control buffs; for other units `controlBuffList`
			// stays null, so `UpdateLogic` skips resistance and
			// `AddControlBuff`/`RemoveControlBuff` return at once.
			if (isBossOrElite)
			{
				//控制类技能数据
				controlBuffList = new Game.Logic.FifoMap<int, BuffBase>();
				// Only keys 1 and 2 exist, and `UpdateLogic` indexes this map directly by the
				// source hero's group index, so that index must be 1 or 2.
				dicGroupIndexHeroControlData = new SortedDictionary<int, Game.Logic.FifoMap<int, BattleNpcEntity.HeroControlElememt>>
				{
					{ 1, new FifoMap<int, HeroControlElememt>() },
					{ 2, new FifoMap<int, HeroControlElememt>() }
				};
			}

			effectScale = 1.0f;

			tposeOffsetZ = 0;

			dieCaseTimeout = false;
			//生成时就需要确定模型ID
			modelId = config.model_id;
			skinId = config.skin_id;
			animId = config.anim_id;

			delayShow = currentEntityData.delayShow;
			playAnimName = "move";

			int replaceModelID;
			// A replacement entry replaces model, skin and animation ids with the same single id.
			if (battleProxy.dicMonsterReplaceResource.TryGetValue(modelId, out replaceModelID))
			{
				modelId = replaceModelID;
				skinId = replaceModelID;
				animId = replaceModelID;
			}
			// A summon resource override is applied only when parent, hero id and skill id are all
			// non-zero, and it runs after the replacement table, so it takes precedence.
			if (currentEntityData.parentEntityId != 0 && currentEntityData.heroBaseId != 0 && currentEntityData.skillId != 0)
			{
				BattleBaseEntity parentEntity = battleEntityProxy.GetEntity(currentEntityData.parentEntityId);

				if (parentEntity != null)
				{
					var skill = parentEntity.GetSkillById(currentEntityData.skillId);

					if (skill != null)
					{
						var cfgarr = skill.GetSkillParamsArrayInt("summonResourceParam");
						if (cfgarr != null)
						{
							var param = BattleUtils.GetHeroSummonResourceByParam(currentEntityData.heroBaseId, cfgarr);
							if (param != null)
							{
								modelId = param.modelId;
								skinId = param.skinId;
								animId = param.animId;
							}
						}
					}
				}
			}

			// Pool key for the shared hit effect that `ShowHitCommon` pops and `__delete` pushes
			// back.
			hitCommonEffectPath = UtilsPath.GetSkillEffect(BattleDefine.commonHitEffectId);

			randomScaleRatio = 1f;
			isCarriage = FindEntityUtils.IsCarriage(this);
			bool isCarHead = FindEntityUtils.IsCarHead(this);
			// Random size applies only outside hero skill preview, to small monsters that are
			// neither car heads nor carriages; debug-generated units keep 1 so they stay
			// comparable.
			if (BattleDefine.isHeroSkillPreview == false && (FindEntityUtils.IsSmallMonster(this) && !(isCarHead || isCarriage)))
			{
				if (DebugUtils.IS_DEBUG && currentEntityData.isDebugGenUnit)
				{
					randomScaleRatio = 1f;
				}
				else
				{
					randomScaleRatio = BattleHelper.Random(80, 100) * 0.01f;
				}
			}

			// Added to the Y offset in `SetModelOffset`.
			renderHeightOffset = config.render_height_offset;
			//PVP的镜像怪物
			isPvpFlipEntity = battleProxy.IsPvpFlipEntity(entityData.groupIndex);
			// In cooperate battles this is true for group 1 only.
			isCooperateDefaultFlipX = battleProxy.IsCooperate() && entityData.groupIndex == 1;
			checkHpTime = 0;
			
			#region 机关支持预览，机关召唤一定是范围召特型skill
			
			// Only the first rampart skill is checked; if its geometry radius is at least 6400 the
			// unit is given the fixed grid pair 66 and 160 for rampart checks.
			var unitRampartSkillList = config.rampart_skill_list;
			if (unitRampartSkillList != null && unitRampartSkillList.Length > 0)
			{
				int skillId = unitRampartSkillList[0][0];
				int skillLev = unitRampartSkillList[0][1];
				var cfgSkillData = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, skillLev));

				var effectTypeCfg = cfgSkillData.geometry_atk_range;

				if (effectTypeCfg.radius >= 6400)
				{
					checkAddAtkRampartGrids = new int[2] {66, 160};
				}
			}

			#endregion

		}

		/// <summary>
		/// Order matters: pooled and owned effects are released, a model still waiting to be
		/// replaced is cancelled, bound objects go back to their pools, and `base.__delete` runs
		/// last.
		/// </summary>
		protected override void __delete()
		{
			if (hitCommonEffect != null)
			{
				FastGroupEffectPool.Instance.Push(entityData.groupIndex, hitCommonEffectPath, hitCommonEffect);
				hitCommonEffect = null;
			}

			if (venomEffect != null)
			{
				venomEffect.DeleteMe();
				venomEffect = null;
			}
			
			if (venomBigEffect != null)
			{
				venomBigEffect.DeleteMe();
				venomBigEffect = null;
			}


			// `lastTpose` is non-null only while a `ChangeTpose` load is in progress.
			if (lastTpose != null)
			{
				TposeManager.Instance.CancelTpose(lastTpose);
				lastTpose.DeleteMe();
				lastTpose = null;
			}

			if (tposeRoot != null)
			{
				BattleUtils.PushBound("empty_object", tposeRoot);
				tposeRoot = null;
			}

			if (gameObject != null)
			{
				BattleUtils.PushBound(boundPoolKey, gameObject);
				gameObject = null;
			}

			this.ResetModelEx();

			// A carriage owns its passengers and deletes them together with itself.
			if(isCarriage)
			{
				if (currentEntityData.passengers != null)
				{
					foreach (var passenger in currentEntityData.passengers)
					{
						passenger.DeleteMe();
					}

					currentEntityData.passengers = null;
				}
			}
			
			// The pooled chest and head vectors must not be used after this point.
			VInt3.Push(chestPos);
			VInt3.Push(headPos);

			base.__delete();
		}

		/// <summary>
		/// `currentEntityData` is dropped after the base cleanup; later calls that read it would
		/// fail.
		/// </summary>
		public override void OnCompleteClean()
		{
			base.OnCompleteClean();

			currentEntityData = null;
		}

		/// <summary>
		/// Scale inputs are spine scale, config scale, summon scale and the random ratio; the
		/// result sizes anchors, shadow and effects before the model is requested at the end.
		/// </summary>
		public override void Create()
		{
			Game.BussinessData.SpineData.SpineInfo spineData = Game.BussinessData.DT.SpineData.data_get_spine[modelId];

			int gidx = entityData.groupIndex;
			// vscale
			float vscale = spineData.scale == 100 ? 1 : spineData.scale / 140f;

			// Config scale is in thousandths added to 1, so `config.scale` 250 gives 1.25; the
			// spine scale above maps 100 to 1 and other values to value / 140, so 210 gives 1.5.
			float cfgScale = 1f + config.scale * 0.001f;

			// Summon scale uses the same thousandths rule and stays 1 for other units; the summon
			// lifetime is used as both maximum and remaining lifetime.
			float changeScale = 1f;
			if (heroSummonUnitConfig != null)
			{
				changeScale = 1f + heroSummonUnitConfig.change_scale * 0.001f;
				SetMaxTime(heroSummonUnitConfig.life_time);
				SetLifeTime(heroSummonUnitConfig.life_time);
			}

			tposeScale = cfgScale * changeScale;

			// Example: ratio 0.9, vscale 1.5 and tposeScale 1.25 give a localScale of 1.6875.
			float localScale = randomScaleRatio * vscale * tposeScale;

			// Summons take an effect scale without the spine scale.
			if (this.IsSummonUnit())
			{
				this.effectScale = randomScaleRatio * tposeScale;
			}
			else
			{
				this.effectScale = localScale;
			}

			// The division by 1.4 comes after `effectScale` was set, so for spine scale 100 only
			// anchors, shadow and `finalRatio` are reduced.
			if (spineData.scale == 100f)
			{
				localScale /= 1.4f;
			}

			this.finalRatio = localScale;

			// Effect scale rules: with vscale 1, elites get ×1.5 and bosses ×2; otherwise bosses
			// and elites are capped at 2.5, and other units above vscale 1.6 are divided by 1.6.
			if (vscale == 1)
			{
				if (isElite)
				{
					this.effectScale *= 1.5f;
				}
				else if (isBoss)
				{
					this.effectScale *= 2.0f;
				}
			}
			else if (isElite || isBoss)
			{
				if (this.effectScale > 2.5)
				{
					this.effectScale = 2.5f;
				}
			}
			else if (vscale > 1.6)
			{
				this.effectScale /= 1.6f;
			}

			// This one `baseId` has its effect scale halved after every other rule.
			if (entityData.baseId == 70001)
			{
				this.effectScale *= 0.5f;
			}


			// Every ranged monster adds one to a shared PVP counter.
			if (FindEntityUtils.IsRangedMonster(this))
			{
				battlePvpProxy.ChangeRangedMonsterCount(1);
			}

			// Anchor and shadow arrays come straight from spine data; `Create` indexes them
			// without length checks.
			spineHeadPos = spineData.head_pos;
			spineChestPos = spineData.chest_pos;
			spineFootPos = spineData.foot_pos;
			float[] shadowScale = spineData.shadow_scale;
			float[] shadowPos = spineData.shadow_pos;

			isTwoDirSpine = spineData.is_two_direction == 1;

			isVerticalDirSpine = spineData.is_vertical_direction == 1;

			// Vertical-direction models keep that mode only in PVP; otherwise they fall back to
			// the two-direction mode.
			if (isVerticalDirSpine && !battleProxy.IsPvp())
			{
				isVerticalDirSpine = false;
				isTwoDirSpine = true;
			}

			isFourDirSpine = spineData.is_four_direction == 1;

			isSixDirSpine = spineData.is_six_direction == 1;

			isEffectSpine = entityData.baseId == 97001;

			// Takes a bound object for this group and its anchor transforms; all anchor placement
			// below uses these.
			BattleUtils.GetUnitBound(gidx, out gameObject, out transform, out tposeTransform, out nodeTrans,
				out headTrans, out chestTrans, out footTrans, out forwardTrans);

			// Both branches place each anchor identically, with x from index 0, z from index 1 and
			// y at 0, each scaled by `localScale`.
			if (Define.USE_NOFLIPNPC)
			{
				headTrans.SetLocalPosition(spineHeadPos[0] * localScale, 0f, spineHeadPos[1] * localScale);
				chestTrans.SetLocalPosition(spineChestPos[0] * localScale, 0f, spineChestPos[1] * localScale);
				footTrans.SetLocalPosition(spineFootPos[0] * localScale, 0f, spineFootPos[1] * localScale);
			}
			else
			{
				headTrans.SetLocalPosition(
					spineHeadPos[0] * localScale,
					0f,
					spineHeadPos[1] * localScale
				);
				chestTrans.SetLocalPosition(
					spineChestPos[0] * localScale,
					0f,
					spineChestPos[1] * localScale
				);
				footTrans.SetLocalPosition(
					spineFootPos[0] * localScale,
					0f,
					spineFootPos[1] * localScale
				);
			}

			// The shadow's y is fixed at -35, and its z includes `tposeOffsetZ`, which the
			// constructor set to 0.
			this.BaseInitShadow(shadowPos[0] * localScale, -35f, this.tposeOffsetZ + shadowPos[2] * localScale, shadowScale[0] * localScale, shadowScale[1] * localScale, shadowScale[2]);

			// Mirrored PVP entities are turned 180° on Y unless animation is under manual control.
			if (battleProxy.IsPvpFlipEntity(gidx) && !manualControlAnim)
			{
				this.transform.SetLocalEulerAngles(0, 180, 0);
			}

			// From client version 10905 the hit flash duration is taken from constant 110 in
			// battle data.
			if (BaseUtils.CSVersionToNum() >= 10905)
			{
				var param = Game.BussinessData.DT.BattleData.data_const[110].GetArrayInt();
				MaxHitFrameNum = param[0];
			}

			if(DebugUtils.IS_DEBUG)
			{
				gameObject.name = string.Format("怪物.{0}[baseId.{1}][id.{2}][roundIndex.{3}]", this.config.unit_name, entityData.baseId,entityData.id, this.currentEntityData.roundIndex);
			}
		
			// Picks the head-top view type from category and flags; see `CreateMonsterEntityTop`.
			CreateMonsterEntityTop();

			// The health bar height is scaled by the summon scale, which is 1 for non-summons.
			if(entityTop!=null)
			{
				entityTop.LessMaxHpShow();
				//血条偏移
				if (changeScale != 0 && entityTop.offsetY > 0)
				{
					entityTop.SetOffsetY(entityTop.offsetY * changeScale);
				}
			}
			
			// Delayed units start with shadow renderer 1 off; `OnTposeLoaded` later turns renderer
			// 0 on and starts the delayed reveal.
			if (delayShow)
			{
				this.shadowTrans[1].GetComponent<Renderer>().enabled = false;
			}
			
			// The model arrives asynchronously through `OnTposeLoaded`; until then anything that
			// needs a renderer or animator has to wait or is deferred.
			LoadTpose();
			
			if (this.entityData.attr.ContainsKey(BattleDefine.Attr.max_hp) )
			{
				// The stored attribute divided by `encryptMultNum` gives the configured max hp,
				// reported next to the current total; a gate id of 0 falls back to the PVP proxy's
				// gate.
				var monsterMaxHp = this.entityData.attr[BattleDefine.Attr.max_hp] / this.entityData.attr.encryptMultNum;
				var mosnterNowMaxHp = this.GetAttr(Game.Bussiness.BattleDefine.Attr.max_hp);
				var tempGateId = this.entityData.gateId!=0?this.entityData.gateId : battlePvpProxy.gateId;
				battleReportCtrl.ReportMonsterHpData(this.entityData.baseId,
					tempGateId,
					monsterMaxHp, 
					mosnterNowMaxHp,
					this.entityData.isHeroSummon);
			}
		}

		/// <summary>
		/// Always asks for removal on the C# side.
		/// </summary>
		protected override bool IsRemoveInCS()
		{
			return true;
		}

		/// <summary>
		/// The checks run in order, so a boss or elite keeps its view even if it is also a hero
		/// summon; plain summon units get `InitGridSummon` and no view here.
		/// </summary>
		protected virtual void CreateMonsterEntityTop()
		{
			if (config.unit_category_type == 4)
			{
				this.CreateEntityTop<MonsterEntityBossTopView>();
			}
			else if (config.unit_category_type == 3)
			{
				this.CreateEntityTop<MonsterEntityEliteTopView>();
			}
			else if(IsHeroSummonMonster())
			{
				if (this.entityData.isMount)
				{
					//没有头像的placeholder
					this.CreateEntityTop<MonsterEntityDummyTopView>();
				}
				else if (this.entityData.isSmallSummon)
				{
					this.CreateEntityTop<MonsterEntitySmallTopView>();
				}
				else if (this.entityData.isWoodenPile)
				{
					if (entityData.baseId == 97008)
					{
						this.CreateEntityTop<MonsterEntitySmallTopView>();
					}
					else
					{
						this.CreateEntityTop<MonsterEntityTopView>();
					}
				}
				else
				{
					this.CreateEntityTop<MonsterEntityTopView>();
				}
			}
			else if (this.IsSummonUnit())
			{
				this.InitGridSummon();
			}
			else if (this.entityData.baseId == 940090 || this.entityData.baseId == 930020)
			{
				this.CreateEntityTop<MonsterEntityEliteTopView>();
			}
			else if(DebugUtils.IS_DEBUG)
			{
				CreateDebugTopView();
			}
			else
			{
				CreateDummyTopView();
			}
		}
		
		
		/// <summary>
		/// Creates the generic monster view and binds it only when creation returned non-null.
		/// </summary>
		protected virtual void CreateCommonTopView()
		{
			entityTop = MonsterEntityTopView.Create(0, entityData.groupIndex);
			if (this.entityTop != null)
			{
				this.entityTop.BindEntity(this);
			}
		}

		protected virtual void CreateDebugTopView()
		{
			
			entityTop = MonsterEntityDebugTopView.Create(0, entityData.groupIndex);
			if (this.entityTop != null)
			{
				this.entityTop.BindEntity(this);
			}
		}

		protected virtual void CreateDummyTopView()
		{
			
			entityTop = MonsterEntityDummyTopView.Create(0, entityData.groupIndex);
			if (this.entityTop != null)
			{
				this.entityTop.BindEntity(this);
			}
		}
		
		/// <summary>
		/// Hook for summon units; empty here, so subclasses decide what a summon shows.
		/// </summary>
		protected virtual void InitGridSummon()
		{
			
		}

		//加载T-pose模型。
		private void LoadTpose()
		{
			// Asset paths all sit in the model's folder: the skin and the controller are named by
			// skin id and animation id, so model 1001 with skin 1002 loads `Unit/1001/1002.tga`.
			var setting = new TposeSetting();
			
			setting.modelPath = $"Unit/{modelId}/{modelId}.prefab";
			setting.skinPath = $"Unit/{modelId}/{skinId}.tga";
			setting.animCtrlPath = $"Unit/{modelId}/{animId}.controller";
			setting.config = config;
			setting.modelId = modelId;
			setting.skinId = skinId;
			setting.isme = battlePvpProxy.IsMe(entityData.groupIndex);
			setting.gIndex = battlePvpProxy.groupIndex;
			setting.groupIndex = entityData.groupIndex;
			setting.isHeroSummon = IsHeroSummonMonster();
			setting.isMainuiMonster = BattleDefine.isHeroSkillPreview;
			setting.isMainUIStandUnit = currentEntityData.isMainUIStandUnit;
			
			
			setting.scaleRatio = this.randomScaleRatio;
			setting.delayShow = this.delayShow;
			
			// `tpose` is assigned the handle at once, but the model is ready only when
			// `OnTposeLoaded` runs; `LoadUnitTpose` starts the manager's queue.
			this.tpose = TposeManager.Instance.AddUnitTpose(setting, OnTposeLoaded);
			TposeManager.Instance.LoadUnitTpose();
		}

		/// <summary>
		/// Runs once per finished load, both the first and after each `ChangeTpose`. A queued
		/// change starts another load and returns; otherwise the old model is freed and the new one
		/// is attached and brought up to date.
		/// </summary>
		protected virtual void OnTposeLoaded(TposeResult result)
		{
			// A pending animation change does not carry over to the newly loaded model.
			entityData.changeAnimRun = null;
			entityData.changeAnimTime = 0;

			// Clip names are cached per `modelId` in a static set shared by every entity using
			// that model; `PlaySpineAnimWithDirection` refuses clips missing from the set.
			if (!dicModelAnimName.ContainsKey(modelId))
			{
				var animationNames = ((UnitTpose)tpose).GetAnimationNames();

				if (animationNames != null && animationNames.Length > 0)
				{
					var set = new HashSet<string>();
					foreach (var name in animationNames)
					{
						set.Add(name);
					}
					dicModelAnimName[modelId] = set;
				}
				else if (BaseUtils.CSVersionToNum() >= 10901 )
				{
					// With no clip names, the method returns here only when the model id is 0 or
					// no directional clip has played; otherwise it asserts and goes on.
					if(modelId == 0 || string.IsNullOrEmpty(directionAnimName))
					{
						AssertExUtils.IsTrue(false, "怪物[{0}][baseId:{1}]的[modelId:{2}]或[directionAnimName:{3}]不存在", entityData.id, entityData.baseId, modelId, directionAnimName);
						return;
					}
					AssertExUtils.IsTrue(false, "怪物[{0}][baseId.{1}][modelId.{2}]无法找到动画名字", entityData.id, entityData.baseId, modelId);
				}
			}

			
			//替换model数据
			if (changeTposeData != null)
			{
				// A change queued by `SetChangeTposeData` during loading is applied now;
				// `ChangeTpose` makes the model just loaded the `lastTpose` and starts a new load,
				// so nothing is attached here.
				int changeModelId = changeTposeData.modelId;
				int changeSkinId = changeTposeData.skinId;
				int changeAnimId = changeTposeData.animId;
				int changeEffectId = changeTposeData.effectId;
				changeTposeData = null;

				this.ChangeTpose(changeModelId, changeSkinId, changeAnimId, changeEffectId);
				return;
			}

			// The previous model is kept until its replacement has finished loading, and is
			// cancelled and deleted only now.
			if (lastTpose != null)
			{
				TposeManager.Instance.CancelTpose(lastTpose);
				lastTpose.DeleteMe();
				lastTpose = null;
			}

			this.animator = result.animator;

			// The render layer is translated per group, so each side's model goes to its own
			// layer.
			int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);

			if (result.tpose == null)
			{
				PrintUtils.LogError("Null:" + entityData.baseId);
			}
			
			// Parents the model under the tpose transform with uniform scale `tposeScale`; the
			// random ratio is passed to the loader separately in `LoadTpose`.
			result.tpose.transform.SetParentNormalizedLayerAndScale(this.tposeTransform,layer, tposeScale, tposeScale, tposeScale);

			// A model that comes with a negative X scale is flipped once so it starts out in a
			// consistent state.
			if (tpose.modelScaleX < 0)
			{
				//本体
				((UnitTpose)tpose).SetFlip();
			}

			// Only shadow 0 is kept; shadows 1 and 2 are always switched off on load.
			shadowTrans[1].SetSmartActive(false);
			shadowTrans[2].SetSmartActive(false);

			// These `baseId` values hide the main shadow; the first also moves its model back by
			// 0.5 on z.
			if (entityData.baseId == 95011)
			{
				shadowTrans[0].SetSmartActive(false);
				result.tpose.transform.SetLocalPosition(0,0,-0.5f);
			}
			else if (entityData.baseId == 70001)
			{
				shadowTrans[0].SetSmartActive(false);
			}

			// Mounts and wooden piles sit 5 units further back on z.
			if (entityData.isMount || currentEntityData.isWoodenPile)
			{
				result.tpose.transform.SetLocalPosition(0,0,-5);
			}
			
			// Effects are bound only after the model exists; the pending or default animation is
			// then played and any ice material removed.
			this.CreateBindEffect();
			this.PlayTposeLoadedAnim();
			this.InitTposeCreate();
			CancelIce();
			
			if (this.entityData.group == BattleDefine.EntityGroup.friend)
			{
				ChangeShader(true);
			}
			else
			{
				ChangeShader(false);
			}

			// Delayed units get their main shadow renderer back and hand it to the model's delayed
			// reveal.
			if (delayShow)
			{
				this.shadowTrans[0].GetComponent<Renderer>().enabled = true;
				((UnitTpose)tpose).PlayDelayShow(this.shadowTrans[0]);
			}

			// A skin change requested before loading is applied once, then reset.
			if (changeSkinId != 0)
			{
				tpose.ChangeSkins(changeSkinId);
				changeSkinId = 0;
			}
		}

		public override void SetChangeTposeData(ChangeTposeDataParam data)
		{
			changeTposeData = data;
		}

		//修改模型数据
		public override void ChangeTpose(int modelId, int skinId, int animId, int effectId)
		{
			// Every buff effect currently shown is queued to be replayed on the new model.
			foreach (var kyv in buffList.Items())
			{
				BuffBase buff = kyv.Value;
				if (buff.effect != null)
				{
					resetEffectList.Add(buff.effect);
				}
			}

			// A zero argument keeps the current id, so `ChangeTpose(0, 0, 0, effectId)` reloads
			// the same model and only adds an effect.
			if (modelId != 0)
				this.modelId = modelId;
			if (skinId != 0)
				this.skinId = skinId;
			if (animId != 0)
				this.animId = animId;
			if (effectId != 0)
				bindEffectIdList.Add(effectId);

			// The shadow is rebuilt from the new model's spine data with the original `tposeScale`
			// and random ratio; anchor offsets and `finalRatio` keep the values from `Create`.
			Game.BussinessData.SpineData.SpineInfo spineData = Game.BussinessData.DT.SpineData.data_get_spine[this.modelId];

			// vscale
			float vscale = spineData.scale == 100 ? 1 : spineData.scale / 140f;

			float localScale = this.randomScaleRatio * vscale * this.tposeScale;

			if (spineData.scale == 100f)
			{
				localScale /= 1.4f;
			}

			float[] shadowScale = spineData.shadow_scale;
			float[] shadowPos = spineData.shadow_pos;

			this.BaseInitShadow(shadowPos[0] * localScale, -35f,  tposeOffsetZ + shadowPos[2] * localScale, shadowScale[0] * localScale, shadowScale[1] * localScale, shadowScale[2]);

			// If an earlier swap is still waiting, its old model is released first, so at most one
			// model is ever held in `lastTpose`.
			if (lastTpose != null)
			{
				TposeManager.Instance.CancelTpose(lastTpose);
				lastTpose.DeleteMe();
				lastTpose = null;
			}

			// The current model stays visible as `lastTpose` until the new load finishes.
			this.lastTpose = this.tpose;
			this.LoadTpose();
		}

		//tpose播放的动画。
		private void PlayTposeLoadedAnim()
		{
			// An animation requested while the model had no renderer is played now, once;
			// otherwise "move" is played. The play is forced so state filters do not drop it.
			if (!string.IsNullOrEmpty(loadedAnimName))
			{
				playAnimName = loadedAnimName;
				loadedAnimName = null;
			}
			else
			{
				playAnimName = "move";
			}

			this.PlayAnim(playAnimName, 0f, true);
		}

		/// <summary>
		/// Must run after a model has loaded so the effects attach to it; both lists are cleared so
		/// the next load does not replay them.
		/// </summary>
		protected void CreateBindEffect()
		{
			foreach (int value in bindEffectIdList)
			{
				UnitEffect unitEffect = new UnitEffect(entityData.groupIndex);
				unitEffect.SetConfig(value);
				unitEffect.BindEntity(this, false);
				unitEffect.Play();
				AddEffect(unitEffect);
			}
			bindEffectIdList.Clear();

			foreach (var effect in resetEffectList)
			{
				effect.OnPlay();
			}
			resetEffectList.Clear();
		}

		/// <summary>
		/// Empty: the shader is the same for friend and enemy.
		/// </summary>
		public void ChangeShader(bool isAlpha)
		{
		}

		/// <summary>
		/// Shows the shadow when `battleProfilerCtrl.IsShadow()` returns false and hides it
		/// otherwise.
		/// </summary>
		public void ChangeShadow()
		{
			if (!battleProfilerCtrl.IsShadow())
			{
				this.ShowShadow();
			}
			else
			{
				this.HideShadow();
			}
		}

		/// <summary>
		/// Hides only the renderer and outline; shadow and head-top view stay as they are.
		/// </summary>
		public void HideModel()
		{
			if (tpose != null && tpose.renderer != null)
			{
				tpose.renderer.enabled = false;
				var unitTpose = (UnitTpose) tpose;
				if (unitTpose.outlineObj != null)
				{
					unitTpose.outlineObj.SetSmartActive( false);
				}
			}
		}

		/// <summary>
		/// Casts `entityTop` to `BaseMonsterEntityTopView` to hide the health bar at battle end.
		/// </summary>
		public override void OnBattleOver()
		{
			if (entityTop != null)
			{
				(entityTop as BaseMonsterEntityTopView).SetBloodState(false);
			}
		}

		/// <summary>
		/// Uses the model id from config, not one replaced in the constructor; quad-type models
		/// return ±90 following the sign of the global offset, others return the global offset.
		/// </summary>
		public override int GetOffsetAngle()
		{
			Game.BussinessData.UnitInfo unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(entityData.baseId);
			// `EntityInfoManager.Instance.dict` is indexed directly, so the config model id must
			// have an entry.
			EntityInfo entityInfo = EntityInfoManager.Instance.dict[unitInfo.model_id];

			if (EntityInfoManager.Instance.IsQuadType(entityInfo))
			{
				if (BattleDefine.offsetAngle < 0)
				{
					return -90;
				}

				return 90;
			}

			return BattleDefine.offsetAngle;
		}

		/// <summary>
		/// Ice material is applied only when the current model has entity info and a model is
		/// present.
		/// </summary>
		public override void SetIce()
		{
			if (EntityInfoManager.Instance.dict.TryGetValue(this.modelId, out var entityInfo) && tpose != null)
			{
				((UnitTpose) tpose).SetMatIce(entityInfo);
			}
		}
		
		public override void SetPoison()
		{
		}
		/// <summary>
		/// Skipped while the die state is set.
		/// </summary>
		public override void CancelIce()
		{
			if (IsState(BattleDefine.EntityState.die))
			{
				return;
			}
			
			if (EntityInfoManager.Instance.dict.TryGetValue(modelId, out var entityInfo) && tpose != null)
			{
				((UnitTpose) tpose).CancalMatIce(entityInfo);
			}
		}
		public override void CancelPoison()
		{
		}
		/// <summary>
		/// The auto-move AI is marked for removal while the unit walks to an offset position next
		/// to its death spot; `OnMoveComplete` creates it again when the unit arrives.
		/// </summary>
		public void DieOffset(int grid, int nodeIndex)
		{
			GetAI((int)AIDefine.NameToId.MoveAutoAi).SetRemove(true);

			var configGate = battleLevelProxy.GetGate(currentEntityData.gateId);
			BattleDefine.GridOffsetDir dir = BattleDefine.GridOffsetDir.none;
			if (configGate != null)
			{
				//门限偏移
				dir = configGate.offsetDir;
			}
			// The offset direction comes from the gate config and is `none` when the gate is
			// unknown.
			var offsetPos = Facade.GetProxy<BattleLevelProxy>().DiePosOffset(renderPos, dir, curGrid, nextGrid);
			

			RotateToPos(offsetPos, false);
			MoveToLockY(offsetPos, OnMoveComplete);

			dieGrid = grid;
			dieNodeIndex = nodeIndex;
		}

		/// <summary>
		/// Creates a new auto-move AI on the saved route and node, then sends the unit to
		/// `dieGrid`, continuing from node `dieNodeIndex + 1`.
		/// </summary>
		public override void OnMoveComplete(BattleBaseEntity entity)
		{
			var param = new AiCreateParam()
			{
				routeIndex = currentEntityData.routeIndex,
				nodeIndex = currentEntityData.lineNodeIndex
			};

			AIBase.Create(AIDefine.NameToId.MoveAutoAi, this, param);

			this.SetState(BattleDefine.EntityState.target_node_grid, new TargetNodeGridParam()
			{
				targetGrid = this.dieGrid,
				moveIndex = this.dieNodeIndex + 1,
			});
			this.SetState(BattleDefine.EntityState.need_recover_move, this.dieNodeIndex);
		}

		/// <summary>
		/// Casts `entityTop` to the monster view to show a timed dialogue.
		/// </summary>
		public void ShowDialogue(int textId, int timeout)
		{
			(entityTop as BaseMonsterEntityTopView).ShowDialogue(textId, timeout);
		}

		/// <summary>
		/// Only manually animated units get a fixed Y offset; all others use 0.
		/// </summary>
		public override int GetTposeOffsetY()
		{
			if (manualControlAnim)
			{
				 return BattleDefine.EntityTposeOffsetY.puffer;
			}
			return 0;
		}

		/// <summary>
		/// A null argument keeps that component, so `(null, 2f, null)` changes only y; the model,
		/// node and forward transforms move together so anchors stay lined up.
		/// </summary>
		public override void SetTposeOffsetPos(float? _x, float? _y, float? _z)
		{
			float x = _x ?? this.tposeOffsetPos.x;
			float y = _y ?? this.tposeOffsetPos.y;
			float z = _z ?? this.tposeOffsetPos.z;
			this.tposeOffsetPos.Set(x, y, z);
			tposeTransform.SetLocalPosition(x, y, z);
			nodeTrans.SetLocalPosition(x, y, z);
			forwardTrans.SetLocalPosition(x, y, z);
		}

		/// <summary>
		/// Applies the Y offset queued by `SetModelOffset` on the previous frame and advances the
		/// hit flash.
		/// </summary>
		public void UpdateMoveDisc()
		{
			float now = Time.time;
			//如果记录了当前的更新状态，就进行更新
			if (updateTposeY)
			{
				tposeTransform.localPosition = tposeLocalPos;
				nodeTrans.localPosition = tposeLocalPos;
				forwardTrans.localPosition = tposeLocalPos;
				updateTposeY = false;
			}

			//更新被击效果的值
			if (hitNumber > 0f)
			{
				// Each call subtracts the time elapsed since `startHit`; with a maximum of 0.333
				// and a call 0.05 s later, `hitNumber` becomes 0.283 and the material gets about
				// 0.85.
				float w = hitNumber;
				w -= (now - startHit);
				if (w < 0)
				{
					w = 0;
				}

				hitNumber = w;

				// The ratio sent to the material runs from 1 at the hit down to 0.
				if (tpose != null)
				{
					((UnitTpose) tpose).UpdateMatHitPercent(hitNumber / MaxHitFrameNum);
				}
			}
		}

		/// <summary>
		/// Per render frame: queued height, scale and model height first, then special head-top
		/// views, then position interpolation and finally any pending rotation.
		/// </summary>
		public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
		{
			UpdateMoveDisc();

			UpdateScale(delta);

			// The special `baseId` values, hero summons, bosses and elites have views that need a
			// per-frame refresh.
			UpdateTposeHeight(delta, frameLerp, intDelta);
			
			//特殊怪物的头顶血条的更新情况，需要刷新制定的方法
			if (entityData.baseId == 940090 || entityData.baseId == 930020 ||
				IsHeroSummonMonster() ||
				this.config.unit_category_type == 4 || this.config.unit_category_type == 3)
			{
				((BaseMonsterEntityTopView) entityTop)?.Refresh(delta);
			}

			// A unit that cannot move and is not jumping returns here, so its pending rotation
			// also waits.
			if(!canMove && !IsState(BattleDefine.EntityState.jump))
			{
				return;
			}

            // Passengers follow the carriage's current model height.
            if(isCarriage  )
            {
				if(currentEntityData.passengers != null && currentEntityData.passengers.Count > 0)
				{
					
					var offsetY = tposeTransform.localPosition.y;
					foreach (var passenger in currentEntityData.passengers)
					{
						passenger.SetMoveOffsetY(offsetY);
					}
				}
            }
		        
			// `moveStep` adds up the integer time since the last logic target; 66 steps cover the
			// whole segment, so 33 places the unit halfway between `lastPos` and `frameTargetPos`.
			moveStep += intDelta;

			// A frame ratio of 1 or more, or an immediate move, jumps straight to the target.
			float deltaScale =  frameLerp >= 1 ? 1 : moveStep * 1f / 66f;

			if ((renderPos != frameTargetPos) || immediate)
			{
				if (immediate)
				{
					deltaScale = 1;
				}
				VInt3.LerpNumber(lastPos, frameTargetPos, deltaScale, renderPos);
				UpdateTransform();
			}

			// Once a turn is finished any temporary rotation speed is dropped.
			if (targetRotate == 0)
			{
				if (tempRotateSpeed != null)
				{
					tempRotateSpeed = null;
				}
				return;
			}

			// Speed falls back from the temporary value to the entity speed and then to 0, and
			// with 0 the turn makes no progress.
			float rotateSpeed = tempRotateSpeed ?? entityData.rotateSpeed ?? default;
			float curRotate = rotateSpeed * delta;
		
			// Example: speed 360, delta 0.1 and 90 degrees still to turn left (-90) give a step of
			// -36, leaving -54; a step at least as large as the rest finishes the turn exactly.
			if (curRotate >= Mathf.Abs(targetRotate))
			{
				curRotate = targetRotate;
				targetRotate = 0;
			}
			else
			{
				if (targetRotate < 0)
				{
					curRotate = -1 * curRotate;
				}
				targetRotate -= curRotate;
			}
			lastRotate += curRotate;

			// The same step is applied to the rotation and forward quaternions so the two stay in
			// step.
			Quaternion deltaQuat = BattleConst.AngleAxisToQuat(curRotate, BattleConst.constUp);
			rotationQuat = rotationQuat * deltaQuat;
			forwardQuat = forwardQuat * deltaQuat;
			this.SetRotate();
			UpdateForwardTrans();
		}

		/// <summary>
		/// Turns the fixed-point render position (thousandths) into the transform position and
		/// works out the height offset for the view angle.
		/// </summary>
		protected override void UpdateTransform()
		{
			int gidx = entityData.groupIndex;

			// Cooperate battles compute every offset as group 1.
			if (battleProxy.IsCooperate())
			{
				gidx = 1;
            }

			//动作调整
			if (manualControlAnim)
			{
				// Manually animated units get the raw position only, with no height offset.
				var x = renderPos.x * 0.001f;
				var y = renderPos.y * 0.001f;
				var z = renderPos.z * 0.001f;

				transform.SetLocalPosition(x, y, z);
			}
			else if (this.entityTop != null && (this.entityTop as BaseMonsterEntityTopView).WillShowBlood())
			{
				// Units with a visible health bar let their view place both entity and UI from a
				// pooled vector.
				if (BattleDefine.MaxCSharOptimize)
				{
					VInt3 temp = VInt3.Pop(renderPos.x, renderPos.y, renderPos.z);
					(this.entityTop as BaseMonsterEntityTopView).RefreshEntityAndUIPos(temp, gidx);
				}
				else
				{
					float x = renderPos.x*0.001f;
					float y = renderPos.y*0.001f;
					float z = renderPos.z*0.001f;
					
					transform.SetLocalPosition(x, y, z );
							
					// Example for group 1 at z = 10: 1 × 32 × 0.2 − 10 × 2 × 1 × 0.2 = 6.4 − 4 =
					// 2.4, so units further along z sit lower; other groups use 100 and the
					// opposite sign.
					int row = gidx == 1 ? 32 : 100;
					float overlookOffset = 0.2f;

					int sign = gidx == 1 ? 1 : -1;

					float offsetValue = sign * row * overlookOffset - z * 2f  * sign * overlookOffset ;

					SetTposeOffsetPos(null, (offsetValue), null);

					entityTop.RefreshPos();
				}
			}
			else if (this.transform)
			{
				// The usual path queues the offset with `SetModelOffset`; it is applied by
				// `UpdateMoveDisc` at the start of the next render frame.
				var x = renderPos.x * 0.001f;
				var y = renderPos.y * 0.001f;
				var z = renderPos.z * 0.001f;

				transform.SetLocalPosition(x, y, z);

				//偏移坐标
				this.SetModelOffset(gidx, renderPos.x, renderPos.z);
			}

			// While a temporary model offset is set, the root's y is moved so that the model ends
			// at the temporary y plus the render y.
			if (tempTposeOffsetPos != null && tposeTransform != null)
			{
				var offset = tempTposeOffsetPos.y + renderPos.y * 0.001f - tposeTransform.localPosition.y;
				transform.SetLocalPositionY(offset);
			}
		}

		/// <summary>
		/// 怪物兼容逻辑
		/// </summary>
		private void MonsterCompatible()
		{
			// No check in hero skill preview, for the guild challenge boss, at grid 0, or when the
			// group has 5 or more monsters.
			if (BattleDefine.isHeroSkillPreview || this.entityData.baseId == battleGuildChallengeCtrl.bossId)
				return;

			if (this.curGrid == 0)
				return;

			//大于5的怪物未调用过兼容，
			if (battleEntityProxy.GetMonsterCountByGroupIndex(this.entityData.groupIndex) >= 5)
				return;

			//第一次调用怪物兼容
			if (lastCompatibleFrame == 0)
			{
				// The first call only records the frame and position; later checks run once every
				// 480 logic frames.
				lastCompatibleFrame = BattleDefine.logicFrame;
				lastCompatiblePosX = lastPos.x;
				lastCompatiblePosZ = lastPos.z;
				return;
			}

			//每480逻辑帧兼容一次
			if (BattleDefine.logicFrame < lastCompatibleFrame + 480)
				return;

			bool IsCooperate = battleProxy.IsCooperate();

			// A stall means hp and x/z position are unchanged since the last check.
			long hp = this.GetAttr(BattleDefine.Attr.hp);
			bool isEqualHp = lastCompatibleHp == hp && lastCompatiblePosX == lastPos.x && lastCompatiblePosZ == lastPos.z;

			// The unit counts as stuck if its grid is a hero platform or not walkable, checked for
			// group 1 and, in cooperate, for group 2 as well.
			bool platformOccupy = battleChessProxy.IsHeroPlatformByGrid(curGrid, 1) || !battleLevelProxy.IsCanWalkGrid(curGrid, 1);
			if (IsCooperate)
			{
				platformOccupy = platformOccupy || battleChessProxy.IsHeroPlatformByGrid(curGrid, 2) || !battleLevelProxy.IsCanWalkGrid(curGrid, 2);
			}

			if (isEqualHp && platformOccupy)
			{
				PrintUtils.LogErrorFormat("究极兼容 {0}", curGrid);

				// Up to 5 grids directly above are tried, stopping at grid 0; the first grid in
				// the group's can-move set becomes the target.
				int nearGrid = -1;
				int searchGird = this.curGrid;
				var dic = battleLevelProxy.GetDicPvpCanMoveGrids(this.entityData.groupIndex);
				//本行找上
				for (int i = 1; i <= 5; i++)
				{
					if (searchGird == 0)
					{
						break;
					}

					searchGird = battleLevelProxy.GetGridByDir(searchGird, BattleDefine.Dir.up);
					if (dic.Contains(searchGird))
					{
						nearGrid = searchGird;
						break;
					}
				}

				// With no grid found, the unit is marked `changeLine` and sent to grid 151 in
				// cooperate or 61 otherwise; both paths move it through buff 210002 with a
				// `targetGrid` parameter.
				if (nearGrid <= 0)
				{
					changeLine = true;
					if (IsCooperate)
					{
						nearGrid = 151;
					}
					else
					{
						nearGrid = 61;
					}

					var param = new Dictionary<string, object> {{"targetGrid", nearGrid}};
					BuffBase.Create(210002, this, param);
				}
				else
				{
					var param = new Dictionary<string, object> {{"targetGrid", nearGrid}};
					BuffBase.Create(210002, this, param);
				}
			}

			// The snapshot is refreshed after every check, whether or not the unit was moved.
			lastCompatibleFrame = BattleDefine.logicFrame;
			lastCompatibleHp = hp;
			lastCompatiblePosX = lastPos.x;
			lastCompatiblePosZ = lastPos.z;
		}

		public void SetHealSecond(bool flag)
		{
			isHealSecond = flag;
		}

		/// <summary>
		/// Adds up logic milliseconds; each full 1000 ms heals once if hp is below max, and the
		/// 1000 subtracted keeps the remainder, so 1023 ms heals once and keeps 23.
		/// </summary>
		private void CopHealSecond(int delta)
		{
			if (!isHealSecond)
				return;

			checkHpTime += delta;
			if (checkHpTime >= 1000)
			{
				// Only one heal per call, even if more than 2000 ms have built up.
				long hp = this.GetAttr(BattleDefine.Attr.hp);
				long maxHp = this.GetTotalAttr(BattleDefine.Attr.max_hp);

				if (hp < maxHp)
				{
					// The heal amount is `BattleHelper.CalPctValue(maxHp, 1)`, passed through the
					// hp-increase event, which may change it, and applied with the unit as both
					// source and target.
					long healHp = BattleHelper.CalPctValue(maxHp, 1);
					var attackId = this.entityData.id;
					healHp = battleEventCtrl.OnIncreaseHp(attackId, attackId, healHp);
					battleReduceHpCtrl.ChangeAttr(attackId, attackId, healHp, 0, 0, BattleDefine.DmgShow.phy, 0);

					// A new effect 920094 is played on each heal and is not added to the unit's
					// effect list.
					int effectId = 920094;
					UnitEffect effect = new UnitEffect(this.groupIndex);
					effect.SetConfig(effectId);
					effect.BindEntity(this, false);
					effect.Play();
				}

				checkHpTime -= 1000;
			}
		}

		/// <summary>
		/// Per logic frame: stall check, healing, movement, deferred stand animation, jump,
		/// lifetime, lock cleanup and, for bosses and elites, control resistance.
		/// </summary>
		public override void UpdateLogic(int delta)
		{
			//管理怪物是否卡在平台上的兼容逻辑
			this.MonsterCompatible();
			//增加自动回复逻辑
			this.CopHealSecond(delta);

			this.UpdateMoveLogic(delta);

			// A "stand" deferred by `PlayAnim` is requested again once its logic frame is reached;
			// `PlayAnim` then lets it through and resets the frame to 0.
			if (playStandAnimLogicFrame != 0 && BattleDefine.logicFrame >= playStandAnimLogicFrame)
			{
				this.PlayAnim("stand");
			}
			
			if (jumpAction != null)
				jumpAction.Update(delta);

			//生命周期控制
			if (this.lifeTime != null)
			{
				// Lifetime counts down in logic milliseconds, and the unit dies once it reaches 0
				// or less.
				lifeTime -= delta;
				if (lifeTime <= 0)
				{
					Die();
				}
			}
			
			if(this.dicLockSelectAttackEntityId != null)   //锁头删单位，attackID库重置
			{
				// Iterates over a copy because entries are removed inside the loop; each removal
				// also lowers the lock count.
				foreach (var tempID  in new List<int>(dicLockSelectAttackEntityId))
				{
					if (battleEntityProxy.GetEntity(tempID) == null)
					{
						dicLockSelectAttackEntityId.Remove(tempID);
						lockSelectAttackEntityNum--;
					}
				}
			}

			// While hero control buffs are active, resistance layers build up; once none are left,
			// one hero entry gives up a layer at a time.
			if (controlBuffList != null)
			{
				if (controlBuffList.Count > 0)
				{
					// Timing follows the oldest control buff's source hero; summons are resolved
					// through this unit's `parentEntityId`, and a missing or non-hero source ends
					// this frame's logic.
					BuffBase buff = controlBuffList.HeadValue();

					//来源实体
					BattleHeroEntity heroEntity = (BattleHeroEntity) battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(buff.param, "entityId", 0));

					if (heroEntity == null)
					{
						return;
					}
					//召唤物的情况，直接利用父节点的计算
					if (heroEntity.IsHeroSummonMonster() || heroEntity.IsSummonUnit())
					{
						heroEntity = (BattleHeroEntity) battleEntityProxy.GetEntity(currentEntityData.parentEntityId);
					}

					if(heroEntity==null)
					{
						return;
					}

					if (!heroEntity.IsHero())
					{
						return;
					}

					// The hero's group index must be 1 or 2, since `dicGroupIndexHeroControlData`
					// has only those keys.
					int groupIndex = heroEntity.entityData.groupIndex;
					int heroId = heroEntity.entityData.baseId;
					int heroQuality = heroEntity.GetConfigData().quality;

					// Base control time comes from the hero's quality, which must be 1 or 4–8 to
					// exist in `dicQualityControlTime`, plus any hero-specific extra from the PVP
					// proxy.
					int heroQualityControlTime = dicQualityControlTime[heroQuality];
					int controlTime;
					if (!battlePvpProxy.dicGroupIndexHeroControlTime[groupIndex].TryGetValue(heroId, out controlTime))
					{
						controlTime = 0;
					}

					// Example: quality 5 (2500) plus 500 extra gives 3000 ms, and a step of 300
					// ms.
					int tempControlTime = heroQualityControlTime + controlTime;
					var tempDeltaTime = IntMath.Divide(tempControlTime, 10);
					// The hero's entry is created on first use with all counters at 0.
					var buffConfigDict = dicGroupIndexHeroControlData[groupIndex];

					var datahc = buffConfigDict.Get(heroId);

					if (datahc == null)
					{
						datahc = new HeroControlElememt() {controlTime = 0, controlWaitTime = 0, deltaTime = 0, addResistNum = 0, addLayerNum = 0};
						buffConfigDict.PushBack(heroId, datahc);
					}

					// Control time grows each frame; once it passes total plus one step (3300 ms
					// in the example) it drops by one step and one resistance level is added.
					datahc.controlTime += (delta);
					datahc.deltaTime = tempDeltaTime;

					if (datahc.controlTime > tempControlTime + tempDeltaTime)
					{
						datahc.controlTime -= tempDeltaTime;

						// At most 13 levels, the length of `aryControlNumAddLayer`; level n adds
						// that table's n-th count of buff 210020 layers, stopping early once total
						// `all_resist` reaches 1500.
						if (datahc.addResistNum < aryControlNumAddLayer.Length)
						{
							datahc.addResistNum += 1;
							var addLayerNum = aryControlNumAddLayer[datahc.addResistNum - 1];
							for (var i = 1; i <= addLayerNum; i++)
							{
								if (GetTotalAttr(BattleDefine.Attr.all_resist) >= 1500)
									break;
								BuffBase.Create(210020, this);
								datahc.addLayerNum += 1;
							}
						}
					}
				}
				else
				{
					// Decay only runs while buff 210020 is present.
					BuffBase bt = GetBuffById(210020);
					if (bt != null)
					{
						bool flag = false;
						// Only the first entry with layers, going through group 1 before group 2,
						// decays each frame, then both loops stop.
						foreach (var VARIABLE in dicGroupIndexHeroControlData)
						{
							foreach (var replicaItem in VARIABLE.Value.Items())
							{
								var datahc = replicaItem.Value;
								if (datahc.addLayerNum > 0)
								{
									// Each `deltaTime` of waiting removes one overlay; the level
									// drops when layers fall below `aryControlNumAllLayer` for the
									// current level, and both reset to 0 with the last layer.
									datahc.controlWaitTime += delta;
									if (datahc.controlWaitTime >= datahc.deltaTime)
									{
										datahc.controlWaitTime -= datahc.deltaTime;
										bt.RemoveOverlayBuff(1);
										datahc.addLayerNum -= 1;
										// Example: 3 layers at level 2; removing one leaves 2, not
										// below 2; the next leaves 1, so the level drops to 1; the
										// last leaves 0, so the level becomes 0.
										if (datahc.addLayerNum < aryControlNumAllLayer[datahc.addResistNum - 1])
											datahc.addResistNum -= 1;
										if (datahc.addLayerNum == 0)
											datahc.addResistNum = 0;
										// Control time is also wound back by one step, never below
										// 0.
										datahc.controlTime -= datahc.deltaTime;
										datahc.controlTime = math.max(datahc.controlTime, 0);
									}

									flag = true;
									break;
								}
							}

							if (flag)
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Without `force`, requests are filtered by state; the request then gets a direction
		/// suffix for one model and goes to the effect, directional or model-type specific path.
		/// </summary>
		public override void PlayAnim(string animName, float blendTime = 0f, bool force = false)
		{
			// Dead units accept only "dead"; stunned or levitating units accept only "stand",
			// "dead" and "stun".
			if (!force)
			{
				if (IsState(BattleDefine.EntityState.die))
				{
					if(animName != "dead")
					{
						return;
					}
				}
				else if (IsState(BattleDefine.EntityState.dizziness) || IsState(BattleDefine.EntityState.levitate))
				{
					if(animName != "stand" && animName != "dead" && animName != "stun")
					{
						return;
					}
				}
				
				// "stand" is deferred one logic frame and requested again by `UpdateLogic`; any
				// other play in the meantime resets `playStandAnimLogicFrame` to 0 and cancels it.
				if (animName == "stand")
				{
					if (playStandAnimLogicFrame == 0)
					{
						playStandAnimLogicFrame = BattleDefine.logicFrame + 1;
						return ;
					}
					else if(BattleDefine.logicFrame < playStandAnimLogicFrame)
					{
						return;
					}
				}
			}

			// This `baseId` appends "_down" when its group is PVP-mirrored and "_up" otherwise,
			// unless the name already has one of them.
			if (entityData.baseId == 97005)
			{
				//根据朝向变更模型
				if (!animName.Contains(animNameDown) && !animName.Contains(animNameUp))
				{
					if (battleProxy.IsPvpFlipEntity(entityData.groupIndex))
					{
						animName = animName + animNameDown;
					}
					else
					{
						animName = animName + animNameUp;
					}
				}
			}
			playStandAnimLogicFrame = 0;
			
			
			// Effect-spine units and all directional models return early, so the code below
			// handles only single-direction models.
			if (isEffectSpine)
			{
				PlayEffectAnimWithDirection(animName);
				return;
			}

			//以下都是播放UnitSpine动画
			if (isTwoDirSpine || isVerticalDirSpine || isFourDirSpine || isSixDirSpine || entityData.isMount)
			{
				PlaySpineAnimWithDirection(animName);
				return;
			}
			// Without a model the name is only remembered in `playAnimName`.
			playAnimName = animName;
			playStandAnimLogicFrame = 0;
			if (tpose == null)
				return;
			// The model type is taken from entity info for the current model id: vertex animation,
			// spine vertex, GPU, spine, or an animator for anything that is not a static quad.
			bool haveEntityInfo = EntityInfoManager.Instance.dict.TryGetValue(this.modelId, out var entityInfo);
			if (haveEntityInfo && entityInfo.exInfo3 == BattleDefine.vecTag)
			{
				if (tpose.vecAnim != null)
				{
					// The remap is looked up with the requested name; vertex animations loop
					// unless the clip is "dead".
					if (changeAnims != null)
					{
						if (changeAnims.ContainsKey(playAnimName))
						{
							animName = changeAnims[playAnimName];
						}
					}
					tpose.vecAnim.Play(animName, animName != "dead");
				}
			}
			
			else if (haveEntityInfo && tpose.IsSpineVecAnim(entityInfo))
			{
				if (tpose.renderer != null)
				{
					if ((BattleDefine.dicLoopAnim.Contains(animName)))
					{
						tpose.SetSpineVerticesAnim(animName, true);
					}
					else
					{
						tpose.SetSpineVerticesAnim(animName, false);
					}
				}
			}
			else if (haveEntityInfo && tpose.IsGPUAnim(entityInfo))
			{
				if (tpose.renderer != null)
				{
					if ((BattleDefine.dicLoopAnim.Contains(animName)))
					{
						tpose.SetSpineGPUAnim(animName, true);
					}
					else
					{
						tpose.SetSpineGPUAnim(animName, false);
					}
				}
			}
			else if ((haveEntityInfo && entityInfo.exInfo3 == BattleDefine.spineTag))
			{
				// Looping is decided by `BattleDefine.dicLoopAnim`; "move" also recomputes the
				// playback speed from current move speed.
				if (tpose.skeletonAnimationState != null)
				{
					if (changeAnims != null)
					{
						if (changeAnims.ContainsKey(playAnimName))
						{
							animName = changeAnims[playAnimName];
						}
					}

					if (BattleDefine.dicLoopAnim.Contains(animName))
					{
						tpose.SetSpineAnimation(animName, true, false);
					}
					else
					{
						tpose.SetSpineAnimation(animName, false, false);
					}
					if(animName == "move")
					{
						CalMoveAnimSpeed();
					}
				}
				else
				{
					// A spine model without its animation state stores the clip for
					// `PlayTposeLoadedAnim`.
					loadedAnimName = animName;
				}
			}
			else if(!EntityInfoManager.Instance.IsStaticQuadType(entityInfo))
			{
				Animator animator = GetAnimator();
				if (animator == null)
				{
					return;
				}
				ChangeAnimSpeed();

				if (changeAnims != null)
				{
					if (changeAnims.ContainsKey(playAnimName))
					{
						animName = changeAnims[playAnimName];
					}
				}

				// Blend time is in milliseconds: 0 means the 0.1 s default, -1 means an instant
				// switch, and 200 becomes 0.2 s.
				if (blendTime == 0)
				{
					blendTime = 0.1f;
				}
				else if (blendTime == -1)
				{
					blendTime = 0;
				}
				else
				{
					blendTime *= 0.001f;
				}

				this.gameObject.CrossFadeInFixedTime(animator, animName, blendTime);
			}
		}

		/// <summary>
		/// 获取本体翻转信息
		/// </summary>
		/// <returns></returns>
		public float GetTposeScaleX()
		{
			// Returns 1 until the model has a renderer transform.
			if (tpose != null && tpose.rendererTrans != null)
			{
				return tpose.modelScaleX;
			}

			return 1;
		}

		//spine动作。按方向播放spine动作
		private void PlaySpineAnimWithDirection(string animName)
		{
			//兼容数据中动作未播放
			if (tpose == null || tpose.renderer == null)
			{
				// Requests that come before the renderer exists are kept for
				// `PlayTposeLoadedAnim`.
				loadedAnimName = animName;
				return;
			}

			BattleDefine.EnterDir direction = BattleDefine.EnterDir.none;
			string directionAnim = null; //方向动画名字
			bool flipX = false;
			// Only the x and z of `forward` choose the clip and whether to flip.
			int x = forward.x;
			int z = forward.z;
			//动画组
			int groupIndex = battlePvpProxy.groupIndex;
			if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
			{
				groupIndex = 1;
			}

			//新版AI,默认左下 
			if ((battleProxy.IsPvp()) && BattleDefine.isNewPvp)
			{
				groupIndex = 1;
			}

			// `flipX` means a flip is needed now: `FlipTposeTransformX` toggles, so the answer
			// depends on the model's current X scale sign.
			float modelScaleX = tpose.modelScaleX;
			bool isLoopAnim = BattleDefine.dicLoopAnim.Contains(animName);
			if (isTwoDirSpine)
			{
				// Two-direction models always use the "down" table; for group 1, facing x ≤ 0 with
				// a positive scale needs no flip, while x > 0 with a positive scale does.
				direction = BattleDefine.EnterDir.down;
				directionAnim = BattleDefine.AnimDown[animName];
				if (x <= 0)
				{
					if (groupIndex == 1)
					{
						flipX = modelScaleX < 0;
					}
					else
					{
						flipX = modelScaleX > 0;
					}
				}
				else if (x > 0)
				{
					if (groupIndex == 1)
					{
						flipX = modelScaleX > 0;
					}
					else
					{
						flipX = modelScaleX < 0;
					}
				}
				// When facing exactly along z, the cooperate default flip or the PVP mirror
				// inverts the decision.
				if (isCooperateDefaultFlipX && x == 0)
				{
					flipX = !flipX;
				}
				else if(isPvpFlipEntity && x == 0)
				{
					flipX = !flipX;
				}
				//满足条件就跳过重复播放动画
				if (isLoopAnim && directionAnimName == directionAnim)
				{
					// A looping clip that is already playing is not restarted, but the facing may
					// still flip; bosses and wooden piles never flip.
					if (isBoss || currentEntityData.isWoodenPile)
					{
						flipX = false;
					}
					if (flipX)
					{
						FlipTposeTransformX();
					}

					return;
				}
			}
			else if (isVerticalDirSpine)
			{
				// In PVP, vertical models show the down clip for the local player's units and the
				// up clip for the opponent's, without flipping.
				if (battleProxy.IsPvp())
				{
					if (battlePvpProxy.IsMe(this.entityData.groupIndex))
					{
						direction = BattleDefine.EnterDir.down;
						directionAnim = BattleDefine.AnimDown[animName];
						flipX = false;
					}
					else
					{
						direction = BattleDefine.EnterDir.up;
						directionAnim = BattleDefine.AnimUp[animName];
						flipX = false;
					}
				}
				else
				{
					// Outside PVP, z picks down or up, and the tables are swapped unless the
					// viewing side is 1 and the group is not mirrored.
					bool flag = groupIndex == 1 && !battleProxy.IsPvpFlipEntity(this.entityData.groupIndex);
					if (z <= 0)
					{
						direction = BattleDefine.EnterDir.down;
						directionAnim = flag ? BattleDefine.AnimDown[animName] : BattleDefine.AnimUp[animName];
					}
					else if (z > 0)
					{
						direction = BattleDefine.EnterDir.up;
						directionAnim = flag ? BattleDefine.AnimUp[animName] : BattleDefine.AnimDown[animName];
					}

					if (x <= 0)
					{
						if (flag)
						{
							flipX = modelScaleX < 0;
						}
						else
						{
							flipX = modelScaleX > 0;
						}
					}
					else if (x > 0)
					{
						if (flag)
						{
							flipX = modelScaleX > 0;
						}
						else
						{
							flipX = modelScaleX < 0;
						}
					}
					if (isCooperateDefaultFlipX && x == 0)
					{
						flipX = !flipX;
					}
					else if(isPvpFlipEntity && x == 0)
					{
						flipX = !flipX;
					}
				}
			}
			else if (isFourDirSpine)
			{
				// When horizontal movement dominates, left and right both use the left table, and
				// the right-facing version comes from flipping.
				if (math.abs(x) > math.abs(z))
				{
					if (animName != "show")
					{
						if (x <= 0)
						{
							direction = BattleDefine.EnterDir.left;
							directionAnim = BattleDefine.AnimLeft[animName];
							if (groupIndex == 1)
							{
								flipX = modelScaleX < 0;
							}
							else
							{
								flipX = modelScaleX > 0;
							}
						}
						else if (x > 0)
						{
							direction = BattleDefine.EnterDir.right;
							directionAnim = BattleDefine.AnimLeft[animName];
							if (groupIndex == 1)
							{
								flipX = modelScaleX > 0;
							}
							else
							{
								flipX = modelScaleX < 0;
							}
						}
					}
					else
					{
						// "show" ignores the side: own-group units use the down clip and others
						// the up clip.
						if (entityData.groupIndex == groupIndex)
						{
							directionAnim = BattleDefine.AnimDown[animName];
						}
						else
						{
							directionAnim = BattleDefine.AnimUp[animName];
						}
					}

					// PVP-mirrored units invert the flip for horizontal facing.
					if (isPvpFlipEntity)
					{
						flipX = !flipX;
					}
				}
				else if (z < 0)
				{
					// For vertical facing, down and up clips are swapped when the viewing side is
					// not 1.
					direction = BattleDefine.EnterDir.down;
					directionAnim = groupIndex == 1 ? BattleDefine.AnimDown[animName] : BattleDefine.AnimUp[animName];
				}
				else if (z > 0)
				{
					direction = BattleDefine.EnterDir.up;
					directionAnim = groupIndex == 1 ? BattleDefine.AnimUp[animName] : BattleDefine.AnimDown[animName];
				}

				// With x and z both 0 no clip has been chosen yet, so ownership decides between
				// down and up.
				if (directionAnim == null)
				{
					if (entityData.groupIndex == groupIndex)
					{
						direction = BattleDefine.EnterDir.down;
						directionAnim = groupIndex == 1 ? BattleDefine.AnimDown[animName] : BattleDefine.AnimUp[animName];
					}
					else
					{
						direction = BattleDefine.EnterDir.up;
						directionAnim = groupIndex == 1 ? BattleDefine.AnimUp[animName] : BattleDefine.AnimDown[animName];
					}
				}
			}
			else if (isSixDirSpine)
			{
				// Six-direction models work like four-direction ones, but horizontal clips come
				// from the up-left or down-left table by the sign of z.
				if (math.abs(x) > math.abs(z))
				{
					if (animName != "show")
					{
						if (x <= 0)
						{
							direction = BattleDefine.EnterDir.left;
							directionAnim = z > 0 ? BattleDefine.AnimUpLeft[animName] : BattleDefine.AnimDownLeft[animName];
							if (groupIndex == 1)
							{
								flipX = modelScaleX < 0;
							}
							else
							{
								flipX = modelScaleX > 0;
							}
						}
						else if (x > 0)
						{
							direction = BattleDefine.EnterDir.right;
							directionAnim = z > 0 ? BattleDefine.AnimUpLeft[animName] : BattleDefine.AnimDownLeft[animName];
							if (groupIndex == 1)
							{
								flipX = modelScaleX > 0;
							}
							else
							{
								flipX = modelScaleX < 0;
							}
						}
					}
					else
					{
						if (entityData.groupIndex == groupIndex)
						{
							directionAnim = BattleDefine.AnimDown[animName];
						}
						else
						{
							directionAnim = BattleDefine.AnimUp[animName];
						}
					}

					if (isPvpFlipEntity)
					{
						flipX = !flipX;
					}
				}
				else if (z < 0)
				{
					direction = BattleDefine.EnterDir.down;
					// Vertical clips are also swapped for PVP-mirrored units.
					directionAnim = groupIndex == 1 && !isPvpFlipEntity ? BattleDefine.AnimDown[animName] : BattleDefine.AnimUp[animName];
				}
				else if (z > 0)
				{
					direction = BattleDefine.EnterDir.up;
					directionAnim = groupIndex == 1 && !isPvpFlipEntity ? BattleDefine.AnimUp[animName] : BattleDefine.AnimDown[animName];
				}

				if (directionAnim == null)
				{
					if (entityData.groupIndex == groupIndex)
					{
						direction = BattleDefine.EnterDir.down;
						directionAnim = groupIndex == 1 ? BattleDefine.AnimDown[animName] : BattleDefine.AnimUp[animName];
					}
					else
					{
						direction = BattleDefine.EnterDir.up;
						directionAnim = groupIndex == 1 ? BattleDefine.AnimUp[animName] : BattleDefine.AnimDown[animName];
					}
				}
			}
			else
			{
				// Models without direction tables play the name as given and decide only on a
				// flip.
				directionAnim = animName;
				bool flag = groupIndex == 1 && !battleProxy.IsPvpFlipEntity(this.entityData.groupIndex);
				if (x <= 0)
				{
					if (flag)
					{
						flipX = modelScaleX < 0;
					}
					else
					{
						flipX = modelScaleX > 0;
					}
				}
				else if (x > 0)
				{
					if (flag)
					{
						flipX = modelScaleX > 0;
					}
					else
					{
						flipX = modelScaleX < 0;
					}
				}
			}

			// From client version 10901 a clip must exist in the model's cached name set; a
			// missing cache returns silently and a missing name asserts and returns.
			if (BaseUtils.CSVersionToNum() >= 10901)
			{
				if (modelId == 0 || string.IsNullOrEmpty(directionAnim))
				{
					AssertExUtils.IsTrue(false, "怪物[{0}][baseId:{1}]的[modelId:{2}]或[directionAnimName:{3}]不存在", entityData.id, entityData.baseId, modelId, directionAnim);
					return;
				}
				if (!dicModelAnimName.TryGetValue(modelId, out var list))
				{
					return;
				}

				if (!list.Contains(directionAnim))
				{
					AssertExUtils.IsTrue(false, "怪物[{0}][baseId:{1}][modelId:{2}]无法找到animName:{3}", entityData.id, entityData.baseId, modelId, directionAnim);
					return;
				}
			}

			// Nothing is played again when the same looping clip is already running, so it does
			// not restart.
			if (!isLoopAnim || directionAnimName != directionAnim)
			{
				bool haveEntityInfo = EntityInfoManager.Instance.dict.TryGetValue(this.modelId, out var entityInfo);

				if (haveEntityInfo && tpose.IsSpineVecAnim(entityInfo))
				{
					tpose.SetSpineVerticesAnim(directionAnim, isLoopAnim, 0);
				}
				else if (haveEntityInfo && tpose.IsGPUAnim(entityInfo))
				{
					tpose.SetSpineGPUAnim(directionAnim, isLoopAnim);
				}
				else if (haveEntityInfo && entityInfo.exInfo3 == BattleDefine.spineTag)
				{
					// This reduces to: force a restart when the logical name is unchanged or the
					// direction changed; only a new name in the same direction blends without a
					// forced restart.
					bool isForceSetAnim = animName == playAnimName || (animName != playAnimName && !(spineDirection == direction));

					// These `baseId` values override that rule: the first forces only "show" and
					// "action2", the others always force.
					if (entityData.baseId == 70001)
					{
						isForceSetAnim = animName == "show" || animName == "action2";
					}
					else if (entityData.baseId == 95002 || entityData.baseId == 97006 || entityData.baseId == 97007)
					{
						isForceSetAnim = true;
					}
					tpose.SetSpineAnimation(directionAnim, isLoopAnim, isForceSetAnim);
				}

				// Direction, clip and logical name are recorded only when a clip was actually
				// played.
				spineDirection = direction;
				directionAnimName = directionAnim;
				playAnimName = animName;
				if (animName == "move")
				{
					CalMoveAnimSpeed();
				}
			}
			
			//只在 x 方向左右翻转，不改变 y 方向动画播放，所以不影响 directionAnimName
			if (isBoss || currentEntityData.isWoodenPile)
			{
				// Bosses and wooden piles are never flipped.
				flipX = false;
			}
			if (flipX)
			{
				FlipTposeTransformX();
			}

			// Clears any deferred "stand" so it cannot override this clip.
			playStandAnimLogicFrame = 0;
		}

		/// <summary>
		/// 播放特效动作，按方向旋转特效
		/// </summary>
		/// <param name="animName"></param>
		private void PlayEffectAnimWithDirection(string animName)
		{
			// Effect-spine units ignore "move"; "stand" turns the effect back to 0° over time and
			// plays nothing.
			if (animName == "move")
				return;
			
			if (animName == "stand")
			{
				if( spineEffect != null)
					spineEffect.ChangeRotateYByTimer(0);
				return;
			}

			//兼容数据中动作未播放
			if (tpose.renderer == null)
				return;

			string directionAnim = null; //方向动画名字
			bool flipX = false;
			int x = forward.x;
			int z = forward.z;
			//动画组
			int groupIndex = battlePvpProxy.groupIndex;
			if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
			{
				groupIndex = 1;
			}

			//新版AI,默认左下 
			if ((battleProxy.IsPvp()) && BattleDefine.isNewPvp)
			{
				groupIndex = 1;
			}

			float modelScaleX = tpose.modelScaleX;
			int rotateY = 0;
			// Only "attack" is turned to face the target; every other name plays unchanged.
			if(animName == "attack")
			{
				//a -> b
				VInt3 b = new VInt3(forward.x, forward.y, forward.z);
				
				// Fixed-point angle between the world forward vector and the facing; the
				// cross-product sign decides whether it is replaced by 2π minus itself to get the
				// other side.
				var angle = VInt3.AngleInt(VInt3.forward, b);
				if((VInt3.forward.x * b.z - b.x * VInt3.forward.z) > 0)
				{
					//大于180度时角度取反
					VFactor.Sub(VFactor.twoPi, angle, angle);
				}
				
				// Radians become degrees scaled by 1000; dividing by 1000 gives whole degrees, and
				// values over 180 are shifted into −180..180.
				VFactor.MulNumber(angle, VFactor.rad2Deg, angle);
				int deltaAngle = IntMath.Divide(angle.roundInt, 1000);
				if(deltaAngle > 180)
					deltaAngle -= 360;
				
				//特殊需求定制播放什么动画。
				int intX = math.abs(x);
				// Vertical wins when |z| is more than half of |x|: x 1000 and z 600 gives 600 >
				// 500, so a z ≥ 0 facing plays "attack_up" with rotation 50 − |angle|.
				int intZ = math.abs(z);
				int deltaAngleInt = math.abs(deltaAngle);
				if (z >= 0)   //向上的方向
				{
					if(intZ > intX / 2)
					{
						directionAnim = "attack_up";
						rotateY = 50 - deltaAngleInt;
					}
					else
					{
						directionAnim = "attack_left";
						rotateY = 90 - deltaAngleInt;
					}
				}
				else  //向下的方向
				{
					if(intZ > intX / 2)
					{
						directionAnim = "attack_down";
						rotateY = 145 - deltaAngleInt;
					}
					else
					{
						directionAnim = "attack_left";
						rotateY = 90 - deltaAngleInt;
					}
				}
				// Flip follows the same x-sign and scale rule as the spine models.
				if (x <= 0)
				{
					if (groupIndex == 1)
					{
						flipX = modelScaleX < 0;
					}
					else
					{
						flipX = modelScaleX > 0;
					}
				}
				else if (x > 0)
				{
					if (groupIndex == 1)
					{
						flipX = modelScaleX > 0;
					}
					else
					{
						flipX = modelScaleX < 0;
					}
				}
			}
			else
			{
				directionAnim = animName;
			}

			//只在 x 方向左右翻转，不改变 y 方向动画播放，所以不影响 directionAnimName
			if (flipX)
			{
				FlipTposeTransformX();
			}
			
			// Recorded so an animator attached later through `SetSpineEffectAnimator` can pick up
			// the same clip.
			directionAnimName = directionAnim;
			if( spineEffect != null)
				spineEffect.SetRotate(0,rotateY,0);
			if(spineEffectAnimator != null)
				spineEffectAnimator.Play(directionAnim);
		}
		
		/// <summary>
		/// 给EffectBase设置Animator组件
		/// </summary>
		public override void SetSpineEffectAnimator(EffectBase effect, Animator animator)
		{
			// A null animator is ignored and the previous effect and animator stay registered.
			if(animator == null)
				return;
			spineEffect = effect;
			spineEffectAnimator = animator;
			// A newly attached animator starts on the last directional clip at once.
			if(!string.IsNullOrEmpty(directionAnimName))
				spineEffectAnimator.Play(directionAnimName);
		}

		public void SetGuideMoving(bool flag)
		{
			// Has an effect only while the player guide is running; stopping also silences the
			// unit and interrupts any skill the silence should break.
			if (!Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding())
				return;
			this.SetMovable(flag);
			this.canMove = flag;

			if (flag)
			{
				this.ClearState(BattleDefine.EntityState.disable_move);
				this.ClearState(BattleDefine.EntityState.silence);
			}
			else
			{
				this.SetState(BattleDefine.EntityState.disable_move);
				this.SetState(BattleDefine.EntityState.silence);
				Facade.GetCtrl<BattleCtrl>().CheckoutBreakSkill(this, BattleDefine.EntityState.silence);
			}
		}

		/// <summary>
		/// Keeps the movable flag, `canMove` and the disable-move state in agreement.
		/// </summary>
		public void SetCanMove(bool flag)
		{
			this.SetMovable(flag);
			this.canMove = flag;

			if (flag)
			{
				this.ClearState(BattleDefine.EntityState.disable_move);
			}
			else
			{
				this.SetState(BattleDefine.EntityState.disable_move);
			}
		}
		
		private void GetRemainTime()
		{
			BuffBase buff = this.GetBuffById(210045);
			if (buff != null)
			{
				isFirstSpeedUp = true;
				// When buff 210045 is present its remaining time (`lastTime - time`) is saved and
				// the buff is removed; otherwise the flag and `remainTime` are cleared.
				remainTime = buff.lastTime - buff.time;
				buff.SetRemove(true);
				battleEntityProxy.RemoveBuffById(buff.id);
			}
			else
			{
				isFirstSpeedUp = false;
				buff = this.GetBuffById(210041);
				remainTime = 0;
			}
		}

		public override void SetActive(bool flag)
		{
			if(gameObject)
			{
				gameObject.SetSmartActive(flag);
			}

			if(entityTop != null)
			{
				//召唤物隐藏设置为false
				if (isBoss || currentEntityData.isHeroSummon || (!isBoss && !flag))
				{
					// Bosses and hero summons follow `flag` both ways; other units pass here only
					// when hiding, so this method never shows their health bar.
					entityTop.SetBloodState(flag);
				}
			}
		}

		public override void ShowHitCommon(int x, int y, int z)
		{
			// The shared hit effect is shown only in single missions.
			if (!battleProxy.IsSingleMission())
				return;

			// One hit effect object per unit, taken from the group pool on first use and kept;
			// later hits reuse it.
			if (hitCommonEffect == null)
			{
				hitCommonEffect = FastGroupEffectPool.Instance.Pop(entityData.groupIndex, hitCommonEffectPath);
				if (hitCommonEffect == null)
				{
					// When the pool is empty a new one is cloned under the chest anchor and put on
					// a separate per-group layer so other models cannot hide it.
					hitCommonEffect = AssetMgrProxy.Instance.CloneGameObjectByParent(BattleDefine.hitEffect, chestTrans, false);

					hitCommonEffect.SetObjLocalPosition(x, y, z);
					//2022.6.20 PVP特效层,解决TEXTURE2D特效被其他客户端怪物遮挡，导致自身不可见
					int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, entityData.groupIndex);
					BaseUtils.ChangeLayers(hitCommonEffect, layer);
					
					return;
				}
				// A pooled object is moved under the chest anchor; switching it off and on again
				// restarts it at the given local position.
				hitCommonEffect.transform.SetParent(chestTrans, false);
				hitCommonEffect.SetActive(false);
				hitCommonEffect.SetActive(true);
				hitCommonEffect.SetObjLocalPosition(x, y, z);
				return;
			}
			
			hitCommonEffect.SetActive(false);
			hitCommonEffect.SetActive(true);
			hitCommonEffect.SetObjLocalPosition(x, y, z);

		}
		
		public override void SetHitTime()
		{
			// A hit during a running flash is ignored, so repeated hits do not lengthen it.
			if (hitNumber > 0f)
				return;
			float maxHitTime = MaxHitFrameNum;
			hitNumber = maxHitTime;
			startHit = Time.time;
		}
		
		private void UpdateHitTime()
		{
			if (tpose != null)
			{
				tpose.UpdateHitTime();
			}
		}

		public override void HideShadow()
		{
			if (shadowTrans != null)
			{
				// Only the main shadow, index 0, is switched.
				shadowTrans[0].SetSmartActive(false);
			}
		}

		public override void ShowShadow()
		{
			// This `baseId` never shows its shadow.
			if (entityData.baseId == 70001)
			{
				return;
			}

			if (shadowTrans != null)
			{
				shadowTrans[0].SetSmartActive(true);
			}
		}

		/// <summary>
		/// Only bosses and elites record control buffs, and only when the source, or a summon's
		/// parent taken from this unit's `parentEntityId`, is a hero.
		/// </summary>
		public override void AddControlBuff(BuffBase buff)
		{
			if (!isBossOrElite) {return;}
			int entityId = ConfigUtils.GetParamInt(buff.param, "entityId", 0);
			if (entityId == 0) {return;}
			BattleBaseEntity battleEntity = battleEntityProxy.GetEntity(entityId);
				
			if (battleEntity == null) {return;}
	
			if (battleEntity.IsHeroSummonMonster() || battleEntity.IsSummonUnit())
			{
				battleEntity = battleEntityProxy.GetEntity(currentEntityData.parentEntityId);
			}

			if (battleEntity == null) { return; }
				
			if (battleEntity.IsHero())
			{
				controlBuffList.PushBack(buff.buffId, buff);
			}
		}

		public override void RemoveControlBuff(int buffId , int id)
		{
			if (!isBossOrElite) { return; }
			BuffBase buff = controlBuffList.Get(buffId);
			// Removes only when the stored buff has the same instance id, so ending an older buff
			// does not drop a newer one with the same `buffId`.
			if (buff != null && id != 0 && buff.id == id)
			{
				controlBuffList.Remove(buffId);
			}
		}

		/// <summary>
		/// Only for monsters with a positive move base value.
		/// </summary>
		public override void CalMoveAnimSpeed()
		{
			if (currentEntityData.entityType != BattleDefine.EntityType.monster)
			{
				return;
			}

			int baseValue = config.move_base_value;
			if (baseValue <= 0)
			{
				return;
			}

			// The animation follows 70% of the speed change: move speed 150 on base 100 gives
			// 1.35, and 50 gives 0.65.
			float moveSpeedRatio = (float)this.GetTotalAttr(BattleDefine.Attr.move_speed) / baseValue;
			float animSpeed = 1 + (moveSpeedRatio - 1) * 0.7f;

			moveAnimSpeed = animSpeed;
			ChangeAnimSpeed();
		}

		public override object GetConfig()
		{
			return config;
		}

		public MonsterEntityData GetEntityData()
		{
			return currentEntityData;
		}

		public Game.BussinessData.UnitInfo GetConfigData()
		{
			return config;
		}

		public override long GetTotalAttr(string attrName,int defenseId = 0, int skillId = 0)
		{
			// Hero summons take most attributes from their summon parent; attributes listed in
			// `DicHeroSummonUnitSingleAttr`, or a missing parent, use the unit's own value.
			if(this.entityData.isHeroSummon&& !BattleDefine.DicHeroSummonUnitSingleAttr.Contains(attrName))
			{
				var parentEntity = this.GetSummonParentEntity();
				if(parentEntity != null)
				{
					var val = parentEntity.GetTotalAttr(attrName);
                    if (attrName == BattleDefine.Attr.phy_atk)
					{
						// Attack is a base value plus the parent's attack times a ratio in
						// thousandths: parent 2000, ratio 500 and base 100 give 1100.
						return heroSummonUnitConfig.atk_base_value + IntMath.Divide(val * this.heroSummonUnitConfig.atk_ratio, 1000L);
					}
					else
					{
						return val;
					}
				}
			}

			return base.GetTotalAttr(attrName, defenseId, skillId);
		}

		public override void AddAtkRampartSkill()
		{
			// One random range bonus from 100 to 130 applies to all rampart skills added here;
			// debug-generated units roll with a different random helper.
			int amplifyRatio = 100;//加成比例
			if (DebugUtils.IS_DEBUG && entityData.isDebugGenUnit)
			{
				amplifyRatio = BaseUtils.MathRandom(100, 130);
			}
			else
			{
				amplifyRatio = BattleHelper.Random(100, 130);
			}

			// Unlike the constructor, every entry is used, each as [skill id, level].
			var unitRampartSkillList = config.rampart_skill_list;
			foreach (var value in unitRampartSkillList)
			{
				int skillId = value[0];
				int skillLev = value[1];

				var skill = new GeometryEntitySkill(skillId, skillLev, this);
				AddSkill(skill);

				var range = skill.GetAtkRange();
				//处理攻击范围加成
				if (range.type == BussinessData.RangeDefine.RangeType.circle)
				{
					var tempAtkRange = CloneUtils.Copytab<Game.BussinessData.RangeInfo>(range);
					//圆形攻击范围加成
					tempAtkRange.radius = BattleHelper.CalPctValue(tempAtkRange.radius, amplifyRatio);
					// Only circular ranges grow, and on a copy, so the configured range stays as
					// it was.
					skill.SetTempAtkRange(tempAtkRange);
				}

				//普通攻击技能可以立即开始计算冷却
				if (skill.isNormalAtk)
				{
					// Normal attacks start with a cooldown of 0 and can fire at once.
					skill.SetCurrentCoolingTime(0);
				}
			}

			//为了修改释放技能的优先级,需要重新排序
			SortSkills();

			//寻敌AI
			if (GetAI((int)AIDefine.NameToId.findEntity) == null)
			{
				// The enemy-finding AI is created only if the unit does not have one yet.
				AIBase.Create(AIDefine.NameToId.findEntity, this);
			}

			isAddAtkRampart = true;
		}

		/// <summary>
		/// Category 2 marks a configured summon monster.
		/// </summary>
		public override bool IsConfigSummonMonster()
		{
			return config.unit_category_type == 2;
		}

		/// <summary>
		/// Adds up the overlay counts of every buff whose config `spec_type` is 1.
		/// </summary>
		public override int GetPosionOverlay()
		{
			int posionNum = 0;
			foreach (var replicaItem in buffList.Items())
			{
				var buff = replicaItem.Value;
				if (buff.config.spec_type == 1)
				{
					posionNum += buff.overlayNum;
				}
			}

			return posionNum;
		}

		#region 预览中状态重置

		/// <summary>
		/// Clears the queued height and the hit flash; `__delete` calls it as well.
		/// </summary>
		public void ResetModelEx()
		{
			this.updateTposeY = false;
			this.hitNumber = 0f;
			this.startHit = 0f;
		}

		/// <summary>
		/// 设置模型偏移量
		/// </summary>
		/// <param name="groupIndex"></param>
		/// <param name="x"></param>
		/// <param name="z"></param>
		public void SetModelOffset(int groupIndex, int x, int z)
		{
			//偏移坐标
			int height = groupIndex == 1 ? 32 : 100;
			// Same formula as `UpdateTransform` but with raw fixed-point z: group 1 at z 10000
			// gives 6.4 − 10000 × 0.002 × 0.2 = 2.4, before the common and per-unit offsets.
			float overlookOffset = 0.2f;

			int sign = groupIndex == 1 ? 1 : -1;
			float offset = sign * height * overlookOffset - z * 0.002f * sign * overlookOffset;
			offset += BattleDefine.commonOffsetY + this.renderHeightOffset;

			// A selected unit sits higher by `topShowOffsetY`.
			if (this.isTopShow)
			{
				//选中之后的打底。
				this.tposeLocalPos.y = offset + BattleDefine.topShowOffsetY;
			}
			else
			{
				this.tposeLocalPos.y = offset;
			}

			// Applied by `UpdateMoveDisc` on the next render frame.
			this.updateTposeY = true;
		}

		/// <summary>
		/// 模型选中后的处理
		/// </summary>
		public void SetTopShow()
		{
			// Takes effect the next time `SetModelOffset` runs.
			this.isTopShow = true;
		}

		/// <summary>
		/// 重置选中状态
		/// </summary>
		public void ReSetTopShow()
		{
			// Takes effect the next time `SetModelOffset` runs.
			this.isTopShow = false;
		}

		/// <summary>
		/// 设置特殊透明
		/// </summary>
		public void SetSpecAlpha(bool flag)
		{
			// Does nothing before a model exists.
			if (tpose != null)
			{
				tpose.SetSpecAlpha(flag);
			}
		}

		#endregion

		/// <summary>
		/// Does nothing before a model exists.
		/// </summary>
		private void SetVenomStat(bool flag)
		{
			if (tpose != null)
			{
				tpose.UpdateVenomStatMat(flag);
			}
		}

		/// <summary>
		/// Anchor offsets are scaled by `finalRatio` and by 1000 to match the fixed-point position:
		/// chest (0.2, 1.5) at ratio 1.2 from (5000, 0, 3000) gives (5240, 0, 4800).
		/// </summary>
		public override VInt3 GetChestPos()
		{
			// Casting to int cuts off any fraction; the shared `chestPos` is overwritten by every
			// call.
			float x = lastPos.x + spineChestPos[0] * finalRatio * 1000f;
			int y = lastPos.y;
			float z = lastPos.z + spineChestPos[1] * finalRatio * 1000f;
			chestPos.Set((int) x, y, (int) z);
			return chestPos;
		}

		/// <summary>
		/// Same scaling as the chest, into the shared `headPos`.
		/// </summary>
		public override VInt3 GetHeadPos()
		{
			float x = lastPos.x + spineHeadPos[0] * finalRatio * 1000f;
			float z = lastPos.z + spineHeadPos[1] * finalRatio * 1000f;
			headPos.Set((int) x, lastPos.y, (int) z);
			return headPos;
		}

		//左右翻转本体及挂点
		private void FlipTposeTransformX()
		{
			((UnitTpose) tpose).SetFlip();
			// `SetFlip` toggles the model; the anchors then get X scale −1 when the model's scale
			// is positive after the toggle, otherwise 1.
			if (!Define.USE_NOFLIPNPC)
			{
				int scaleX = tpose.modelScaleX > 0 ? -1 : 1;
				headTrans.SetLocalScale(scaleX, 1f, 1f);
				chestTrans.SetLocalScale(scaleX, 1f, 1f);
				footTrans.SetLocalScale(scaleX, 1f, 1f);
			}
			// The head anchor's x is mirrored on every call; chest and foot keep their positions.
			headTrans.SetLocalPositionX(-headTrans.localPosition.x);
		}

		public void AddVenomSymbiosisCount(int groupIndex, int value, bool isVenomBig, int venomEffectId, int venomEffectSpineID)
		{
			// Venom stacks are only counted during a battle.
			if (!battleProxy.IsBattle())
				return;

			// The big venom count goes up by exactly 1 each call and ignores `value`.
			if (isVenomBig)
			{
				// The first big stack creates the effect raised 4 units; the shared venom look
				// (material, +2 temporary height, scale +200 on non-boss units) is added only if
				// no normal stack is active.
				if (venomBigSymbiosisCount <= 0)
				{
					venomBigSymbiosisCount = 0;
					venomBigEffect = new UnitEffect(groupIndex);
					venomBigEffect.SetConfig(venomEffectId);
					venomBigEffect.BindEntity(this, false);
					if (venomEffectSpineID != 0)
					{
						venomBigEffect.SetVenomSpineSkinID(venomEffectSpineID);
					}
					venomBigEffect.SetPos(null, 4f, null);
					venomBigEffect.Play();

					if (venomSymbiosisCount <= 0)
					{
						SetVenomStat(true);
						SetTempTposeOffsetPos(0, 2, 0);
						if (!FindEntityUtils.IsBossOrElite(this))
						{
							ChangeScale(200, 100000, null);
						}
					}
				}

				venomBigSymbiosisCount++;
				return;
			}

			// The first normal stack creates its effect, placed by unit type, with timing set to
			// (0, 0.5).
			if (venomSymbiosisCount <= 0)
			{
				venomSymbiosisCount = 0;
				venomEffect = new UnitEffect(groupIndex);
				venomEffect.SetConfig(venomEffectId);
				venomEffect.BindEntity(this, false);
				if (venomEffectSpineID != 0)
				{
					venomEffect.SetVenomSpineSkinID(venomEffectSpineID);
				}

				// Flying monsters are pushed forward on z; the branch below then also sets the
				// height.
				if (FindEntityUtils.IsFlyMonster(this))
				{
					venomEffect.SetPos(0f, 0f, 0.9f);
				}

				if (entityData.baseId == 95011)
				{
					venomEffect.SetPos(0f, 0.5f, 0f);
				}
				else if (currentEntityData.isWoodenPile)
				{
					venomEffect.SetPos(0f, 5f, 0f);
				}
				else
				{
					venomEffect.SetPos(0f, 0.5f, 0f);
				}

				venomEffect.SetTime(0f, 0.5f);
				venomEffect.Play();

				// The shared venom look is added only if no big stack is active, so it is never
				// applied twice.
				if (venomBigSymbiosisCount <= 0)
				{
					SetVenomStat(true);
					SetTempTposeOffsetPos(0, 2, 0);
					if (!FindEntityUtils.IsBossOrElite(this))
					{
						ChangeScale(200, 100000, null);
					}
				}
			}

			// The normal count goes up by `value`.
			venomSymbiosisCount += value;
		}

		/// <summary>
		/// Lowers one count and deletes its effect when the count reaches 0 or less; returns true
		/// when both counts are at 0 or less, after removing the material, height and scale
		/// changes.
		/// </summary>
		public bool ReduceVenomSymbiosisCount(int value, bool isVenomBig)
		{
			if (isVenomBig)
			{
				venomBigSymbiosisCount -= value;
				if (venomBigSymbiosisCount <= 0 && venomBigEffect != null)
				{
					venomBigEffect.DeleteMe();
					venomBigEffect = null;
				}
			}
			else
			{
				venomSymbiosisCount -= value;
				if (venomSymbiosisCount <= 0 && venomEffect != null)
				{
					venomEffect.DeleteMe();
					venomEffect = null;
				}
			}

			bool isClear = venomSymbiosisCount <= 0 && venomBigSymbiosisCount <= 0;
			if (isClear)
			{
				SetVenomStat(false);
				SetTempTposeOffsetPos(null, null, null);
				if (!FindEntityUtils.IsBossOrElite(this))
				{
					ChangeScale(-200, 100000, null);
				}
			}

			return isClear;
		}

		/// <summary>
		/// May return null when no stack of that kind exists.
		/// </summary>
		public UnitEffect GetVenomEffect(bool isVenomBig)
		{
			return isVenomBig ? venomBigEffect : venomEffect;
		}

		/// <summary>
		/// True while either venom count is positive.
		/// </summary>
		public bool ExistVenom()
		{
			return venomSymbiosisCount > 0 || venomBigSymbiosisCount > 0;
		}

		/// <summary>
		/// Base control time in milliseconds per hero quality; only qualities 1 and 4 to 8 have
		/// entries.
		/// </summary>
		static Dictionary<int, int> dicQualityControlTime = new Dictionary<int, int>()
		{
			[1] = 1000,
			[4] = 2000,
			[5] = 2500,
			[6] = 2500,
			[7] = 3000,
			[8] = 3500,
		};

		//控制类效果数据
		public class HeroControlElememt
		{
			/// <summary>
			/// Milliseconds a hero's control has been active, compared with base plus one step to
			/// add a level.
			/// </summary>
			public int controlTime;
			/// <summary>
			/// Milliseconds waited toward the next layer removal while no control buff is active.
			/// </summary>
			public int controlWaitTime;
			/// <summary>
			/// One tenth of the total control time; the step used for both adding and removing.
			/// </summary>
			public int deltaTime;
			/// <summary>
			/// Current resistance level, from 0 up to the 13 entries of the tables below.
			/// </summary>
			public int addResistNum;
			/// <summary>
			/// Layers of buff 210020 this hero's control has added and not yet removed.
			/// </summary>
			public int addLayerNum;
		}

		/// <summary>
		/// Layers added when the level rises to n, read at index n − 1.
		/// </summary>
		private static int[] aryControlNumAddLayer = new int[]
		{
			1,
			2,
			2,
			2,
			2,
			2,
			2,
			2,
			2,
			2,
			2,
			2,
			2
		};

		/// <summary>
		/// Layer count under which the level at index n − 1 drops by one during decay.
		/// </summary>
		private static int[] aryControlNumAllLayer = new int[]
		{
			1,
			2,
			5,
			7,
			9,
			11,
			13,
			15,
			17,
			19,
			21,
			13,
			25
		};

		//当前怪物ID模型动作库
		private static Dictionary<int, HashSet<string>> dicModelAnimName = new Dictionary<int, HashSet<string>>();
	}
}
