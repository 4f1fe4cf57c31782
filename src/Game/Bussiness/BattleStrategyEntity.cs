/*
 * Represents a configured map mechanism whose behavior is chosen by strategy_type: rampart,
 * barrier, hero platform, effect ground or scene object. Create builds an empty bound and either
 * loads a UnitTpose model asynchronously or initializes at once. It can also load a scene effect
 * through an AssetBatchLoader. Calls made before the model finishes loading are cached in fields
 * and applied in OnTposeLoaded: the cell lock state, a deferred callback, and the first half of
 * the gate open handshake. UpdateLogic counts down an optional lasting time, then frees blocked
 * grids and either opens a boss box or calls Die. The remaining public methods pick Spine or
 * vertex animations by model type.
 */
using DG.Tweening;
using Game.BussinessData;
using Game.Logic;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Events;
using System;

namespace Game.Bussiness
{
	public class BattleStrategyEntity : BattleBaseEntity
	{
		private StrategyEntityData currentEntityData;
		public StrategyUnitInfo config;
		private bool isRemove;
		private AssetBatchLoader effectLoader;
		private string effectPath;
		/// <summary>
		/// The cell lock state is cached so OnTposeLoaded can apply it when SetOpenCell or
		/// SetLockCell ran before the model material existed.
		/// </summary>
		private bool lockCell = true;
		private int cellGrid;
		private bool showAnim;
		/// <summary>
		/// Created once after the model loads. PlayAnim uses it to chain the next animation when
		/// the current one completes.
		/// </summary>
		private Spine.SpineEntryEvent tposeCompleteEvent;
		/// <summary>
		/// A one-shot action run and cleared in OnTposeLoaded. ShowBreakBuild sets it when the
		/// model is not ready yet.
		/// </summary>
		private Action tposeLoadedCallback;
		private GameObject effectObject;
		/// <summary>
		/// Handshake flags: ShowInitGateAnimation sets needOpenDoor1 and OnTposeLoaded sets
		/// needOpenDoor2. The gate animation plays from whichever of the two runs second.
		/// </summary>
		private bool needOpenDoor1;
		private bool needOpenDoor2;

		public bool isBarrierStrategy;
		private bool isEffectGround;
		private bool isSceneObject;
		private bool isRampart;

		/// <summary>
		/// Null means no timer is active. SetLastingTime starts it at 0 and UpdateLogic adds delta
		/// until it reaches lastingTime.
		/// </summary>
		private int? lastingWaitTime;
		public bool isClicked;

		// 阵营ID
		public int rampartId;
		public List<EventBase> strategyEvents = new List<EventBase>();
		private CSLeanBase dieAnimation;
		private CSLeanBase initAnimation;

		/// <summary>
		/// Shared by all instances and fetched by the first constructor that finds it null.
		/// </summary>
		private static BattleStrategyProxy battleStrategyProxy;

		/// <summary>
		/// Chains action1_f to action1_b to stand. "stand" has no entry, so the chain stops there.
		/// </summary>
		private Dictionary<string, string> dicHeroPlatformNextAnim = new Dictionary<string, string>()
		{
			{ "action1_f", "action1_b" },
			{ "action1_b", "stand" },
		};

		/// <summary>
		/// All three rampart arrays have seven entries indexed by rampartId, so rampartId must be 0
		/// to 6 when a rampart animation plays.
		/// </summary>
		private string[] rampartAnims = new[] // idle anim
		{
			"stand1_1", "stand2_1", "stand3_1", "stand4_1", "stand5_1", "stand6_1", "stand7_1"
		};

		private string[] rampartAnims1 = new[] // 残血 anim
		{
			"stand1_2", "stand2_2", "stand3_2", "stand4_2", "stand5_2", "stand6_2", "stand7_2"
		};

		private string[] rampartAnims2 = new[] // 倒下 anim
		{
			"stand1_3", "stand2_3", "stand3_3", "stand4_3", "stand5_3", "stand6_3", "stand7_3"
		};

		private string DefaultCellAction = "stand";


		private bool isSingleGuildChallenge;
		private string ShowBridgeAnim = "action";
		private string HideBridgeAnim = "action1";

		public BattleStrategyEntity(EntityData entityData) : base(entityData)
		{
			this.boundPoolKey = BattleDefine.BoundPoolKey.empty_bound;
			this.currentEntityData = (StrategyEntityData)entityData;
			this.config = battleConfigProxy.Get_StrategyUnit_data_strategy_unit(entityData.baseId);

			// Type 6 is a barrier, 7 a hero platform, 8 effect ground, 9 a scene object and 3 a
			// rampart.
			this.isBarrierStrategy = this.config.strategy_type == 6;
			this.isHeroPlatform = this.config.strategy_type == 7;
			this.isEffectGround = this.config.strategy_type == 8;
			this.isSceneObject = this.config.strategy_type == 9;
			this.isRampart = this.config.strategy_type == 3;

            if(battleStrategyProxy == null) {
                battleStrategyProxy = Facade.GetProxy<BattleStrategyProxy>();
            }
			needOpenDoor1 = false;
			needOpenDoor2 = false;
		}

		/// <summary>
		/// Releases the effect instance, any pending loader and both tweens, and flags every
		/// registered strategy event for removal before base cleanup.
		/// </summary>
		protected override void __delete()
		{
			if (this.effectObject != null)
			{
			    GameObject.Destroy(this.effectObject);
			    effectObject = null;
			}

			this.RemoveEffectLoader();

			if (initAnimation != null)
			{
				initAnimation.Destroy();
				initAnimation = null;
			}

			if (dieAnimation != null)
			{
				dieAnimation.Destroy();
				dieAnimation = null;
			}

			foreach (EventBase node in strategyEvents)
			{
				node.SetRemove(true);
			}
			base.__delete();
		}

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        public override void Create()
        {
            isRemove = false;

            BattleUtils.GetEmptyBound(entityData.groupIndex, 
			    out this.gameObject, out this.transform, out this.tposeTransform);
            this.tposeTransform.SetLocalScale(1f, 1f, 1f);
            this.tposeTransform.SetSmartActive(true);
			int newLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
            gameObject.ChangeLayers(newLayer);

			if (DebugUtils.IS_DEBUG)
			{
				this.gameObject.name = string.Format("机关.{0}[baseId.{1}][id.{2}]", config.name, entityData.baseId, entityData.id);
			}

			// 镜像
			if (BattleBaseEntity.battleProxy.IsPvpFlipEntity(entityData.groupIndex)) {
				transform.SetLocalEulerAngles(0, 180, 0);
			}
			
            if (this.config.model_id != 0)
            {
                int modelId = this.config.model_id;
                int skin   = this.config.skin_id;
                TposeSetting setting = new TposeSetting();
                setting.modelId = modelId;
                // For example, model 1001 with skin 2 gives "Unit/1001/1001.prefab" and
                // "Unit/1001/2.tga".
                setting.modelPath = string.Format("Unit/{0}/{1}.prefab", modelId, modelId);
                setting.skinPath = string.Format("Unit/{0}/{1}.tga", modelId, skin);
                setting.gIndex = BattleBaseEntity.battlePvpProxy.groupIndex;
                setting.groupIndex = entityData.groupIndex;
                setting.rampartId = rampartId;
                
                if (this.config.anim_id != 0)
                {
                    setting.animCtrlPath = string.Format("Unit/{0}/{1}.controller", config.model_id, config.anim_id);
                }

                // With a model, InitTposeCreate runs from OnTposeLoaded; without one it runs
                // immediately. OnEffectLoaded calls it too, so it runs once per completed load.
                this.tpose = UnitTpose.Create(setting, OnTposeLoaded);
				this.tpose.Load();
            }
            else
            {
                InitTposeCreate();
            }


            if (config.effect_id != 0)
            {
                effectPath = UtilsPath.GetSceneEffect(config.effect_id);
                effectLoader = new AssetBatchLoader();
                effectLoader.AddListener(OnEffectLoaded);
                effectLoader.LoadAll(new List<AssetBatchElement>()
                {
                    new AssetBatchElement
                    {
                        path = effectPath,
                        type = AssetType.Prefab
                    }
                });
            }

            isSingleGuildChallenge = BattleBaseEntity.battleProxy.IsSingleGuildChallenge();

            if (battleStrategyProxy.IsBossBox(this))
            {
                // Boss boxes start a 7000 countdown; SetLastingTime replaces it with 2 in
                // cooperative battles.
                this.SetLastingTime(7000);
            }
        }

        private void OnTposeLoaded(TposeResult result, TposeCreateElement setting)
		{

			if (result.animator)
			{
				this.animator = result.animator;
			}

			int newLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
            // config.scale is in thousandths added to 1. For example, 200 gives a uniform scale of
            // 1.2.
            float modelScale = 1f + this.config.scale * 0.001f;
            result.tpose.transform.SetParentNormalizedLayerAndScale(tposeTransform, newLayer, modelScale, modelScale, modelScale);

            InitTposeCreate();

            // Applies any lock state cached by SetOpenCell or SetLockCell before the load
            // finished.
            if (((UnitTpose)this.tpose).IsCellItem())
            {
                ((UnitTpose)this.tpose).SetLockCell(lockCell, cellGrid, showAnim);
            }

			HideShadow();


			// The complete event is created only on the first load that has a Spine state.
			if (tposeCompleteEvent == null && tpose.skeletonAnimationState != null)
			{
				tpose.skeletonAnimationState.CreateCompleteEvent();
				tposeCompleteEvent = tpose.skeletonAnimationState.CompleteEvent;
			}

			if (tposeLoadedCallback != null)
            {
                tposeLoadedCallback();
                tposeLoadedCallback = null;
            }
			
			needOpenDoor2 = true;

			if (needOpenDoor1)
			{
				this.ShowInitGateAnimation();
			}
		}

		private void OnEffectLoaded()
		{
			// The effect is parented under the model root on customLayer3, and the loader is
			// released once its prefab is taken.
			effectObject = (GameObject)effectLoader.Pop(effectPath, null, false);
			effectObject.transform.SetParentNormalizedLayer(tposeTransform, KvData.Layer.customLayer3);
			this.InitTposeCreate();
			RemoveEffectLoader();
		}

		public override void UpdateLogic(int delta)
		{
			if (isRemove)
			{
				return;
			}

			// The timer advances before expiring. For lastingTime 7000 and delta 66, it reaches
			// 7062 after 107 ticks and expires on the next call. isRemove then stops further
			// processing.
			if (lastingWaitTime != null)
			{
				if (lastingWaitTime < lastingTime)
				{
					lastingWaitTime += delta;
					return;
				}

				ResetData();

				// Boss boxes get buff 210072, are marked clicked and play the open animation
				// instead of dying.
				if (battleStrategyProxy.IsBossBox(this))
                {
                    BuffBase.Create(210072, this, null);
                    isClicked = true;
                    MapEffect.Instance.ShowBoxOpenAnim(entityData.id);
                }
                else
                {
                    this.Die();
                }

                isRemove = true;
			}
		}

		/// <summary>
		/// Type 5 and barrier (type 6) entities reopen the grid and clear its barrier; barriers
		/// also notify the event controller. is_block_monster 1 only reopens movement. Any of these
		/// requests a single route refresh for the group.
		/// </summary>
		private void ResetData()
		{
			int groupIndex = entityData.groupIndex;
			int grid = currentEntityData.grid;

			bool isRefreshLine = false;

			// 机关是挡路的
			if (config.strategy_type == 5)// 障碍
			{
				// 设置可以通过
				battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, grid, true);

				// 移除障碍
				battleLevelProxy.SetDicBarrierGrids(groupIndex, grid, 0);

				isRefreshLine = true;
			}

			if (isBarrierStrategy)
			{
				// 设置可以通过
				battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, grid, true);

				// 移除障碍
				battleLevelProxy.SetDicBarrierGrids(groupIndex, grid, 0);

				// 路线变化的话，需要刷新所有方向的怪寻路位置
                battleEventCtrl.OnHitBarrier(grid, groupIndex);

				isRefreshLine = true;
			}

            if (config.is_block_monster == 1)
			{
				// 设置可以通过
				battleLevelProxy.SetDicPvpCanMoveGrids(groupIndex, grid, true);

				isRefreshLine = true;
			}

			if (isRefreshLine)
			{
				battlePvpProxy.SetChangeLine(groupIndex);
			}
		}

		public override void SetLastingTime(int lastingTime)
		{
			if (battleStrategyProxy.IsBossBox(this))
			{
                if (battleProxy.IsCooperate())
                {
                    this.lastingTime = 2;
                }
                else
                {
                    this.lastingTime = lastingTime;
                }
			}
			else
			{
				this.lastingTime = lastingTime;
			}

			// Resetting to 0 restarts the countdown, so calling this again extends the lifetime.
			this.lastingWaitTime = 0;
		}

		public void SetOpenCell(int eachGrid, bool showAnim)
		{
			this.lockCell = false;
			this.cellGrid = eachGrid;
			this.showAnim = showAnim;

			// Before the material exists, the cached values are applied later by OnTposeLoaded if
			// the model is a cell item.
			if (tpose != null && tpose.npcMat != null)
			{
				((UnitTpose)tpose).SetLockCell(false, eachGrid, showAnim);
			}
		}

		public void SetLockCell(int eachGrid)
		{
			this.lockCell = true;
			this.cellGrid = eachGrid;
			this.showAnim = false;

			if (tpose != null && tpose.npcMat != null)
			{
				((UnitTpose)tpose).SetLockCell(true, eachGrid, false);
			}
		}

		public void ChangeCellSkin(bool isChange)
        {
            if (tpose != null && tpose.npcMat != null)
            {
                ((UnitTpose)tpose).ChangeCellSkin(isChange);
            }
        }

		private void InitEntityTop()
		{
			this.CreateEntityTop<StrategyEntityTopView>(config.top_offset_y);
			this.entityTop.SetBloodState(false);
		}

		public override void HideEffect()
		{
			if (effectObject != null)
			{
				effectObject.SetSmartActive(false);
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
		/// Checks run in a fixed order, so the first matching type wins. In PvP, a hero platform
		/// that is not the player's own group uses the opposite offset. Ramparts add rampartId*10,
		/// for example +30 for id 3.
		/// </summary>
		public override int GetTposeOffsetY()
		{
			if (isBarrierStrategy)
			{
				return BattleDefine.EntityTposeOffsetY.barrier_strategy;
			}

			if (isHeroPlatform)
			{
				if (!battleProxy.IsPvp() || battlePvpProxy.IsMe(entityData.groupIndex))
				{
					return BattleDefine.EntityTposeOffsetY.hero_platform;
				}

				return BattleDefine.EntityTposeOffsetY.opposite_hero_platform;
			}

			if (isEffectGround)
			{
				return BattleDefine.EntityTposeOffsetY.effect_ground;
			}

			if (isSceneObject)
			{
				return BattleDefine.EntityTposeOffsetY.scene_object;
			}

			if (isRampart)
			{
				return BattleDefine.EntityTposeOffsetY.rampart + rampartId * 10;
			}

			return 0;
		}

		public override int GetOffsetAngle()
		{
			if (config.model_id == 0)
			{
				return 0;
			}

			// The dictionary indexer requires config.model_id to be registered. Quad models get
			// ±90 following the sign of BattleDefine.offsetAngle.
			EntityInfo info = EntityInfoManager.Instance.dict[config.model_id];

			if (EntityInfoManager.Instance.IsQuadType(info))
			{
				if (BattleDefine.offsetAngle < 0)
				{
					return -90;
				}
				return 90;
			}
			return BattleDefine.offsetAngle;
		}

		public void PlayAnim(string animName, bool playNextAnim)
		{
			// "move" is ignored and ramparts ignore every name here. Only "stand" reaches the
			// looping branch.
			if (animName == "move")
			{
				return;
			}
			
			if(isRampart)
            {
				return;
            }

			if (tpose != null && tpose.skeletonAnimationState != null)
			{
				playAnimName = animName;

				if (animName == "move" || animName == "stand")
				{
					tpose.SetSpineAnimation(animName, true, false);
				}
				else
				{
					tpose.SetSpineAnimation(animName, false);
				}

				if (playNextAnim && tposeCompleteEvent != null)
				{
					// Listeners are cleared on each chained play so only the latest chain fires.
					// The lambda captures animName to look up its successor.
					tposeCompleteEvent.RemoveAllListeners();

					if (dicHeroPlatformNextAnim.ContainsKey(animName) == true)
					{
						tposeCompleteEvent.AddListener(entry =>
						{
							PlayAnim(dicHeroPlatformNextAnim[animName], true);
						});
					}
				}
			}
		}

        public void ActivateEffectGround()
        {
            ShowBreakBuild();
        }

        public void ShowBreakBuild()
        {
            // With no renderer yet, the break is deferred to tposeLoadedCallback, which replaces
            // any earlier deferred action.
            if (this.tpose != null && this.tpose.renderer != null)
            {
                ((UnitTpose)this.tpose).BreakBuild();
                return;
            }

            tposeLoadedCallback = () =>
            {
                ((UnitTpose)this.tpose).BreakBuild();
            };
        }

        public void ShowInitAnimation()
		{
			// Only ramparts react, playing their idle animation for rampartId. Vertex animation is
			// tried first, then Spine.
			if (isRampart)
            {
				if (!this.tposeTransform)
				{
					return;
				}

				if (this.tpose != null && this.tpose.renderer != null)
				{
					this.tpose.renderer.enabled = true;

					EntityInfo info = EntityInfoManager.Instance.dict[this.config.model_id];
					UnitTpose unitTpose = (UnitTpose)this.tpose;

					if (unitTpose.IsSpineVecAnim(info) && unitTpose.vecAnim != null)
					{
						unitTpose.SetSpineVerticesAnim(rampartAnims[rampartId], false, 0);
					}
					else if (this.tpose.IsSpine(info) == true)
					{
						this.tpose.SetSpineAnimation(rampartAnims[rampartId], false, false);
					}

				}
            }
		}

		//阵营state    0 haven'been attack  1  a little injured   2  die
		private void ShowRampartAnimation(int state)
		{
			// State 0 uses rampartAnims, 1 uses rampartAnims1 and 2 uses rampartAnims2. Any other
			// state enables the renderer but plays nothing.
			if (isRampart)
			{
				if (!this.tposeTransform)
				{
					return;
				}

				if (this.tpose != null && this.tpose.renderer != null)
				{
					this.tpose.renderer.enabled = true;

					EntityInfo info = EntityInfoManager.Instance.dict[this.config.model_id];
					UnitTpose unitTpose = (UnitTpose)this.tpose;

					if (unitTpose.IsSpineVecAnim(info) && unitTpose.vecAnim != null)
					{
						if (state == 0)
						{
							unitTpose.SetSpineVerticesAnim(rampartAnims[rampartId], false, 0);
						}
						else if (state == 1)
						{
							unitTpose.SetSpineVerticesAnim(rampartAnims1[rampartId], false, 0);
						}
						else if (state == 2)
                        {
							unitTpose.SetSpineVerticesAnim(rampartAnims2[rampartId], false, 0);
						}
					}
					else if (this.tpose.IsSpine(info) == true)
					{
						if (state == 0)
						{
							unitTpose.SetSpineAnimation(rampartAnims[rampartId], false, true);
						}
						else if (state == 1)
						{
							unitTpose.SetSpineAnimation(rampartAnims1[rampartId], false, true);
						}
						else if (state == 2)
						{
							unitTpose.SetSpineAnimation(rampartAnims2[rampartId], false, true);
						}
					}
				}
			}
		}

		//轿子state    0 haven'been attack  1  a little injured   2  die
		private void ShowPlatformAnimation(int state)
		{
			// Only models with vertex animation play "stand1", "break1" or "break2". Spine-only
			// models are shown but not animated.
			if (!this.tposeTransform)
			{
				return;
			}

			if (this.tpose != null && this.tpose.renderer != null)
			{
				this.tpose.renderer.enabled = true;

				EntityInfo info = EntityInfoManager.Instance.dict[this.config.model_id];
				UnitTpose unitTpose = (UnitTpose)this.tpose;

				if (unitTpose.IsSpineVecAnim(info) && unitTpose.vecAnim != null)
				{
					if (state == 0)
					{
						unitTpose.SetSpineVerticesAnim("stand1", false, 0);
					}
					else if (state == 1)
					{
						unitTpose.SetSpineVerticesAnim("break1", false, 0);
					}
					else if (state == 2)
					{
						unitTpose.SetSpineVerticesAnim("break2", false, 0);
					}
				}
			}
		}

		 public void ShowInitGateAnimation()
		{
			// The tpose must exist when needOpenDoor2 is true, because that flag is set only in
			// OnTposeLoaded.
			needOpenDoor1 = true;

			if (needOpenDoor2)
			{
				tpose.SetSpineAnimation("stand1", false, false);

				if (config.model_id == 410005)
				{
					((UnitTpose)tpose).SetNextLoopAnimation("stand2", 2.6f);
				}
			}
		}

        public void ShowDieAnimation()
        {
            // Ramparts wait 0.1 s and then fade alpha from 1 to 0 over 0.5 s. Others wait 0.2 s
            // and fade over 1 s. The tween is kept so __delete can destroy it.
            if (this.tpose == null || this.tpose.renderer == null)
            {
                return;
            }

			if (isRampart)
			{
				CSDelayTween animationDelay = new CSDelayTween(0.1f);
				CSToFloatValueTween animation = new CSToFloatValueTween(1, 0, 0.5f, (float value) =>
				{
					((UnitTpose)tpose).ChangeRendererAlpha(value);
				});

                this.dieAnimation = new CSSequenceTween(animationDelay, animation);
                this.dieAnimation.Play();

			}
			else
			{ 
				CSDelayTween animationDelay = new CSDelayTween(0.2f);
				CSToFloatValueTween animation = new CSToFloatValueTween(1, 0, 1f, (float value) =>
				{
					((UnitTpose)tpose).ChangeRendererAlpha(value);
				});

                this.dieAnimation = new CSSequenceTween(animationDelay, animation);
                this.dieAnimation.Play();
			}
        }

        public void ShowStrategyActive()
        {
            if (this.isEffectGround)
            {
                this.ActivateEffectGround();
            }
        }

        public void ChangeCellType(int type)
        {
            if (tpose != null && this.tpose.renderer != null)
            {
                ((UnitTpose)tpose).ChangeBuffCell(type);
            }
        }

		private void UpdateHitTime()
		{
			if (this.tpose != null)
			{
				this.tpose.UpdateHitTime();
			}
		}
		
		public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
		{
			// Scale and hit time update on every call, even when the entity cannot move or has no
			// speed attribute.
			this.UpdateScale(delta);

			this.UpdateHitTime();

			if (this.canMove == false)
			{
				return;
			}

			if (this.currentEntityData.attr == null || ExistAttr(BattleDefine.EntityAttrName.base_move_speed) == false)
			{
				return;
			}

			if (intDelta == 0)
			{
				intDelta = 0;
			}

			this.moveStep += intDelta;
			// The render position is interpolated by moveStep/66, so moveStep 33 gives 0.5. A
			// frameLerp of 1 or more, or immediate, forces the full step.
			float value = frameLerp >= 1 ? 1 : this.moveStep * 1f / 66;


			if (this.renderPos != this.frameTargetPos || immediate)
			{
				if (immediate)
				{
					value = 1;
				}

				VInt3.LerpNumber(lastPos, frameTargetPos, value, renderPos);

                transform.SetLocalPosition(renderPos.x * 0.001f, renderPos.y * 0.001f, renderPos.z * 0.001f);

				this.RefreshEntityTopPos();
			}

			// targetRotate is the remaining angle. When it is zero, the temporary rotate speed is
			// cleared so the entity's own speed applies next time.
			float lerp = this.targetRotate;

			if (lerp == 0)
			{
				if (this.tempRotateSpeed != 0)
				{
					this.tempRotateSpeed = 0;
				}
				return;
			}

			float? ctrlRotateSpeed = this.tempRotateSpeed == 0 ? this.entityData.rotateSpeed : this.tempRotateSpeed;


			if (ctrlRotateSpeed == 0)
			{
				return;
			}

			// The step is speed*delta, clamped to the remaining angle and given its sign. For
			// example, remaining -30 with speed 90 and delta 0.1 applies -9.
			float? lerpDis = ctrlRotateSpeed * delta;

			if (lerpDis >= Mathf.Abs(lerp))
			{
				lerpDis = lerp;
				lerp = 0;
			}
			else
			{
				if (lerp < 0)
				{
					lerpDis = -1 * lerpDis;
				}

				lerp -= lerpDis.Value;
			}

			this.lastRotate += lerpDis.Value;
			Quaternion trans = BattleConst.AngleAxisToQuat(lerpDis.Value, BattleConst.constUp);
			this.rotationQuat = this.rotationQuat * trans;
			this.forwardQuat = this.forwardQuat * trans;

			this.SetRotate();
			this.UpdateForwardTrans();
		}

		private bool IsRealHeroPlatform()
		{
			return this.entityData.subType == BattleDefine.EntitySubType.hero_platform;
		}


		public override Vector3 GetFlyTextPos()
		{
			if (this.isHeroPlatform)
			{
				return BattleDefine.mainPanel.flyingTextView.GetRampartLifePos(this.entityData.groupIndex);
			}
            PrintUtils.LogErrorFormat("为啥有个奇怪的机关被打了baseId:{0}", entityData.baseId);
			return BattleDefine.mainPanel.flyingTextView.GetRampartLifePos(this.entityData.groupIndex);
		}

		public StrategyEntityData GetEntityData()
		{
			return currentEntityData;
		}

		public StrategyUnitInfo GetConfigData()
		{
			return config;
		}

		public override bool IsRealRampart()
        {
			// Types 3 (rampart) and 7 (hero platform) count as real ramparts.
			return config != null && (config.strategy_type == 3 || config.strategy_type == 7);
		}


		public override object GetConfig()
		{
			return config;
		}

		public void ShowBridge()
        {
			// Bridges only animate in single guild challenges, playing "action" to show them and
			// "action1" to hide them.
			if (isSingleGuildChallenge)
			{
				if (this.tposeTransform == null)
				{
					return;
				}

				if (this.tpose != null && this.tpose.renderer != null)
				{
					EntityInfo info = EntityInfoManager.Instance.dict[this.config.model_id];

					if (this.tpose.IsSpineVecAnim(info) && this.tpose.vecAnim != null)
					{
						this.tpose.SetSpineVerticesAnim(ShowBridgeAnim, false, 0);
					}
					else if (this.tpose.IsSpine(info) == true)
					{
						this.tpose.SetSpineAnimation(ShowBridgeAnim, false, false);
					}
				}
			}
		}

		public void HideBridge()
		{
			// Mirrors ShowBridge but plays HideBridgeAnim, with the same checks on the transform,
			// renderer and animation type.
			if (isSingleGuildChallenge)
			{
				if (this.tposeTransform == null)
				{
					return;
				}

				if (this.tpose != null && this.tpose.renderer != null)
				{
					EntityInfo info = EntityInfoManager.Instance.dict[this.config.model_id];

					if (this.tpose.IsSpineVecAnim(info) && this.tpose.vecAnim != null)
					{
						this.tpose.SetSpineVerticesAnim(HideBridgeAnim, false, 0);
					}
					else if (this.tpose.IsSpine(info) == true)
					{
						this.tpose.SetSpineAnimation(HideBridgeAnim, false, false);
					}
				}
			}
		}
	}
}
