/*
 * Drives the beginner hint layer of the battle screen: a finger animation that points at the
 * place-hero button, and later a forced guide step if the player still waits. OnShow decides from
 * the mission config whether hints apply and resets the counters; Refresh is then ticked with
 * elapsed time and moves between a finger phase and a forced phase. Placing a hero, or the finger
 * animation running out, calls OnOperationFinish, which advances to the next wait threshold. The
 * lasting events OpenNoobTips and SetShowHeroNoobTips are the only code here that turns the hint
 * flags back on after OnShow clears them.
 */
namespace Game.Bussiness
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using Game.BussinessData;
    using System;
    using Game.Logic;

	public class BattleNoobTipsView : BaseViewExtend
	{
		private bool isShowNoobTips = false;
		private bool isShowHeroNoobTips = false;
		private bool isShowOpenGridNoobTips = false;
		private float waitTime = 0;
		private int showFingerNum = 0;
		private int showForceNum = 0;
		private bool isShowOpenGridFinger = false;
		private RectTransform noobTipsNode;
		private RectTransform imgFinger;
		private CSLeanBase fingerTipsAnimation = null;
		private bool canShowForce;
		private int placeHeroCount = 1;
		/// <summary>
		/// Wait thresholds, one per hero placement, read from a guide config row when the view is
		/// constructed; placeHeroCount - 1 indexes it, and the two countdown fields start at its
		/// Count so that index stays in range.
		/// </summary>
		private List<int> waitCheckPlaceHeroTime = Game.BussinessData.DT.PlayerGuideData.data_get_const[1002].GetArrayInt();
		private bool isCheckPlaceHero = true;

		public BattleNoobTipsView(BaseView baseView) : base( baseView)
		{
		}

		protected override void __delete()
		{
			base.__delete();
		}

		public override void OnCacheObject()
		{
			this.noobTipsNode = FindRectTransform("battle_run_node/noob_tips_node");
			this.imgFinger = GetObject("Prefabs/Common/animation/prefab/guide_finger_click.prefab").transform as RectTransform;
			// The finger prefab is reparented under the hint node at 0.8 scale; its own Canvas
			// overrides sorting so it draws at order 12 regardless of the parent canvas order, and
			// it starts hidden.
			CustomUnityUtils.SetParentNormalizedScale(this.imgFinger, this.noobTipsNode, 0.8f, 0.8f);
			Canvas canvas = this.imgFinger.GetComponent<Canvas>();
			canvas.overrideSorting = true;
			canvas.sortingOrder = 12;
			canvas.additionalShaderChannels = CameraUtils.GetAdditionalChannels();
			this.imgFinger.SetSmartActive(false);
		}

		public override void OnBindListener()
		{
		}

		public override void OnBindEvent()
		{
			this.BindEvent<int, int>(OnMergeHeroSuccess);
			this.BindEvent<int, int>(OnMoveHeroSuccess);
			this.BindEvent<int, int, int>(OnPlaceHeroFinish);
			this.BindEvent(OnFetchHeroFinish);
			this.BindEvent<int>(OnOpenGridSuccess);
			this.BindEvent<int, int, BattleDefine.UseRogueType, bool>(SelectRogueSuccess);
			this.BindEvent<bool>(SetCheckPlaceHero);
			this.BindEvent<int>(OnUnlockGridChange);
		}

		public override void OnBindLastingEvent()
		{
			this.BindLastingEvent<bool>(OpenNoobTips);
			this.BindLastingEvent<bool>(SetShowHeroNoobTips);
		}

		public override void OnCreate()
		{
		}

		public override void OnShow(object args)
		{
			MissionInfo missionInfo = battleProxy.missionConfig;
			// 章节未打完，且为单人游戏，且新手引导已完成，该教学才有效
			this.isShowHeroNoobTips = battleProxy.IsSingleMission() && missionInfo != null && missionInfo.chapter_id >= 1 && missionInfo.chapter_id <= 8 && missionInfo.mission_type == 1;
			this.isShowOpenGridNoobTips = battleProxy.IsSingleMission() && !Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding() && missionInfo != null && missionInfo.chapter_id >= 1 && missionInfo.chapter_id <= 8 && missionInfo.mission_type == 1;
			this.isShowNoobTips = this.isShowHeroNoobTips || isShowOpenGridNoobTips;
            // 临时关闭该功能
            this.isShowNoobTips = false;

            // A running guide suppresses hero hints even though the combined flag above was
            // computed before this check.
            if (Facade.GetCtrl<PlayerGuideCtrl>().IsInGuiding())
			{
				this.isShowHeroNoobTips = false;
			}
			this.waitTime = 0;
			this.placeHeroCount = 1;
			// Both countdowns start at the threshold count and are always decremented together, so
			// they stay equal.
			this.showFingerNum = waitCheckPlaceHeroTime.Count;
			this.showForceNum = waitCheckPlaceHeroTime.Count;
			this.isShowOpenGridFinger = false;
			this.isCheckPlaceHero = true;
			this.noobTipsNode.SetSmartActive(isShowNoobTips);
		}

		public override void OnHide()
		{
			waitTime = 0;
			if (this.fingerTipsAnimation != null)
			{
				this.fingerTipsAnimation.Destroy();
				this.fingerTipsAnimation = null;
			}
			this.imgFinger.SetSmartActive(false);
			// Clears all hint flags and hides the node, so the next OnShow starts from the hidden
			// state.
			this.SetShowHeroNoobTips(false);
		}

		public void Refresh(int delta)
		{
            if (!this.isShowNoobTips)
            {
                return;
            }

            if (BattleDefine.isWatchBattle)
            {
                return;
            }

            // delta is scaled by 0.001 before it is added, so 1000 delta units add 1 to waitTime;
            // it accumulates even when the SP check below returns early.
            waitTime += delta * 0.001f;
			if (battleProxy.GetExistSp() < battleProxy.GetNextDrawSp())
			{
				return;
			}

			// Finger phase: after more than 2 units of waiting, point at the button once and
			// switch to the forced phase with a fresh timer.
			if (!this.canShowForce && showFingerNum > 0)
			{
				if (waitTime > 2)
				{
					ShowNoobTips();
					waitTime = 0;
					this.canShowForce = true;
				}
			}
			else
			{
				// Forced phase: because showForceNum equals Count minus (placeHeroCount - 1), a
				// positive showForceNum keeps the index valid; for thresholds [5, 10], the first
				// wait uses 5, and after one placement the next uses 10, then both counts reach 0
				// and nothing more is shown.
				if (showForceNum > 0 && waitTime >= waitCheckPlaceHeroTime[placeHeroCount - 1])
				{
					waitTime = 0;
					this.canShowForce = false;
					if (this.fingerTipsAnimation != null)
					{
						this.fingerTipsAnimation.Destroy();
						this.fingerTipsAnimation = null;
					}
                    this.imgFinger.SetSmartActive(false);
                    ShowForceNoobTips();
                }
			}
        }

		/// <summary>
		/// Reached both when a hero is placed and when the finger animation finishes its repeats,
		/// so either one consumes one threshold and returns to the finger phase.
		/// </summary>
		private void OnOperationFinish()
		{
			if (!isShowNoobTips)
			{
				return;
			}
			this.waitTime = 0;
			if (this.fingerTipsAnimation != null)
			{
				this.fingerTipsAnimation.Destroy();
				this.fingerTipsAnimation = null;
			}
			this.imgFinger.SetSmartActive(false);
			this.canShowForce = false;
			this.showForceNum--;
			this.showFingerNum--;
			placeHeroCount++;
		}

		private void ShowNoobTips()
		{
			if (!isShowNoobTips)
			{
				return;
			}

            bool isShowFroceBubble = false;
			
			if (isShowHeroNoobTips && battleProxy.GetExistSp() >= battleProxy.GetNextDrawSp())
			{
				isShowFroceBubble = ShowPlaceHeroFingerNoobTips();
			}
		}

		/// <summary>
		/// Returns false without animating when the player's group has no free grid; start and
		/// target are the same button position, so the finger taps in place.
		/// </summary>
		private bool ShowPlaceHeroFingerNoobTips()
		{
			if (battleLevelProxy.GetAvailablePlaceGrid(battlePvpProxy.groupIndex).Count <= 0)
			{
				return false;
			}
			
			Transform tran = Find("battle_run_node/op_node/btn_place_hero");
			Vector3 startPos = this.noobTipsNode.InverseTransformPoint(tran.position);
			ShowTipsAnimationByPos(startPos, startPos);
			return true;
		}

		private bool ShowOpenGridFingerNoobTips()
		{
			Transform tran = Find("battle_run_node/op_node/btn_open_grid");
            Vector3 startPos = this.noobTipsNode.InverseTransformPoint(tran.position);
            ShowTipsAnimationByPos(startPos, startPos);
            return true;
        }

		private void ShowHeroFingerNoobTips()
		{
        }

		private void ShowOpenGridTipsAnimation(int targetGrid)
		{
			Transform tran = Find("battle_run_node/lock_grid_node/open_grid_num_node");
			Vector3 startUiPos = this.noobTipsNode.InverseTransformPoint(tran.position);
			VInt3 targetVint3 = battleLevelProxy.GetGridPosByVint3(targetGrid);
			// The grid's world position is projected through the battle camera to screen space,
			// then into the hint node's local space through the UI camera, so the finger lines up
			// with the 3D grid.
			Vector3 targetPos = BattleDefine.entityCamera.WorldToScreenPoint(targetVint3.vec3);
			Vector2 targetUiPos;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(noobTipsNode, targetPos, CameraUtils.GetUICamera(), out targetUiPos);
			ShowTipsAnimationByPos(startUiPos, targetUiPos);
		}

		private void ShowHeroMoveTipsAnimation(int startGrid, int targetGrid)
		{
			VInt3 startVint3 = battleLevelProxy.GetGridPosByVint3(startGrid);
			Vector3 startPos = BattleDefine.entityCamera.WorldToScreenPoint(startVint3.vec3);
			Vector2 startUiPos;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(noobTipsNode, startPos, CameraUtils.GetUICamera(), out startUiPos);

			VInt3 targetVint3 = battleLevelProxy.GetGridPosByVint3(targetGrid);
			Vector3 targetPos = BattleDefine.entityCamera.WorldToScreenPoint(targetVint3.vec3);
			Vector2 targetUiPos;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(noobTipsNode, targetPos, CameraUtils.GetUICamera(), out targetUiPos);
			ShowTipsAnimationByPos(startUiPos, targetUiPos);
		}

		private void ShowHeroPlaceTipsAnimation(VInt3 startPos, int targetGrid)
		{
			// The world position is taken into the hint node's local space directly and shifted 40
			// units down.
			Vector3 startUiPos = this.noobTipsNode.InverseTransformPoint(startPos.vec3) + new Vector3(0, -40, 0);
			VInt3 targetVint3 = battleLevelProxy.GetGridPosByVint3(targetGrid);
			Vector3 targetPos = BattleDefine.entityCamera.WorldToScreenPoint(targetVint3.vec3);
			Vector2 targetUiPos;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(noobTipsNode, targetPos, CameraUtils.GetUICamera(), out targetUiPos);
			ShowTipsAnimationByPos(startUiPos, targetUiPos);
		}

		private void ShowTipsAnimationByPos(Vector3 startUiPos, Vector2 targetUiPos)
		{
			if (fingerTipsAnimation != null)
            {
				fingerTipsAnimation.Destroy();
				fingerTipsAnimation = null;
			}

			// Fixed offsets line the fingertip up with the point; the start is raised 50 units and
			// the target lowered 10.
			startUiPos.x += 20;
			startUiPos.y += 50;

			targetUiPos.x += 20;
			targetUiPos.y -= 10;

			// Move time is the Manhattan distance over 200, clamped to 0.7 to 1.4; for offset
			// points (20, 50) and (120, -70) the distance is 100 + 120 = 220, giving 1.1.
			float time = (Math.Abs(startUiPos.x - targetUiPos.x) + Math.Abs(startUiPos.y - targetUiPos.y)) / 200f;
			time = Math.Min(time, 1.4f);
			time = Math.Max(time, 0.7f);

			CustomUnityUtils.SetAnchoredPosition(this.imgFinger, startUiPos.x, startUiPos.y);
			this.imgFinger.SetSmartActive(true);
			var tween1 = new CSCallBackTween(delegate
			{
				CustomUnityUtils.SetAnchoredPosition(this.imgFinger, startUiPos.x, startUiPos.y);
			});
			var tween2 = new CSDelayTween(0.3f);
			var tween3 = new CSMoveAnchorTween(this.imgFinger, new Vector2(startUiPos.x, startUiPos.y), time);
			var tween4 = new CSDelayTween(0.3f);

			// The tap sequence repeats 15 times, then OnOperationFinish runs as if the player had
			// acted; any earlier animation was destroyed above so only one sequence ever owns the
			// finger.
			var tweenListX = new CSRepeatTween(new CSSequenceTween(tween1, tween2, tween3, tween4), 15);
			var tweenListRepeat = new CSCallBackTween(OnOperationFinish);
			this.fingerTipsAnimation = new CSSequenceTween(tweenListX, tweenListRepeat);
			this.fingerTipsAnimation.Play();
		}

		private void OnMergeHeroSuccess(int lastGridHeroUnionId, int selectGridUnionHeroId)
		{
		}

		private void OnMoveHeroSuccess(int lastGridHeroUnionId, int selectGridUnionHeroId)
		{
		}

		private void OnPlaceHeroFinish(int heroId, int itemIndex = 0, int grid = 0)
		{
			OnOperationFinish();
		}

		private void OnFetchHeroFinish()
		{
		}

		private void OnOpenGridSuccess(int grid)
		{
		}

		private void SelectRogueSuccess(int rogueId, int groupIndex, BattleDefine.UseRogueType type, bool isFinalMultipleRogue = false)
		{
		}

		private void OnUnlockGridChange(int changeNum)
		{
			if (isShowOpenGridNoobTips && battleLevelProxy.selfCanOpenGridNum > 0)
			{
				// Setting the timer to 1 leaves one more unit before the finger phase's threshold
				// of 2 is passed, so the hint comes sooner after grids unlock.
				waitTime = 1;
			}
		}

		private void SetCheckPlaceHero(bool flag)
		{
			isCheckPlaceHero = flag;
		}

		private void OpenNoobTips(bool flag)
		{
			// Sets all three flags at once, unlike SetShowHeroNoobTips, which leaves the open-grid
			// flag unchanged.
			isShowNoobTips = flag;
			isShowHeroNoobTips = flag;
			isShowOpenGridNoobTips = flag;
			noobTipsNode.SetSmartActive(flag);
		}

		private void SetShowHeroNoobTips(bool flag)
		{
			if (DebugUtils.IS_DEBUG)
			{
				PrintUtils.LogColorFormat("SetShowHeroNoobTips.{0}", flag);
			}
			isShowNoobTips = flag;
			isShowHeroNoobTips = flag;
			noobTipsNode.SetSmartActive(flag);
		}

		private void ShowForceNoobTips()
		{
			// 如果当前页面有存储将要开始新的内部触发的引导，则不触发该引导
			if (!Facade.GetProxy<PlayerGuideProxy>().HasGuideActionRunning())
			{
				Facade.GetCtrl<PlayerOtherGuideCtrl>().Enter(10003);
			}
		}
    }
}
