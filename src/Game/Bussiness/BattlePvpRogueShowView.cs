/*
 * Shows a debug list of the rogue entries returned by battleAiCtrl.GetSelectedBd under key 2. A
 * bound event toggles the panel, and each time it opens, the existing scroll list is disposed and
 * built again. While the panel is open and IS_DEBUG is set, Refresh sums delta and, about every
 * 0.1 seconds, resizes the list to the entries and restores its scroll position.
 */
using System.Collections.Generic;
using System;
using Game.Logic;
using UnityEngine;
using LuaInterface;
using UnityEngine.UI;

namespace Game.Bussiness
{
	public class BattlePvpRogueShowView : BaseViewExtend
	{
		private float refreshTime;
		private bool isShow;
		private int showDetailId;

		private RectTransform pvpRogueNode;
		private GameObject scrOppositeRogues;
		private RectTransform oppositeRogueContent;
		private GameObject rogueItemTemplate;
		private Button btnFoldHide;

		public BattlePvpRogueShowView(BaseView baseView) : base(baseView)
		{

		}

		public override void OnCacheObject()
		{
			pvpRogueNode = Find("debug_node/pvp_rogue_node") as RectTransform;
			scrOppositeRogues = pvpRogueNode.transform.Find("opposite_node/scr_opposite_rogues").gameObject;
			oppositeRogueContent = scrOppositeRogues.transform.Find("content") as RectTransform;
			rogueItemTemplate = pvpRogueNode.FindNodeGameObject("rogue_item_template");
			rogueItemTemplate.SetSmartActive(false);

			btnFoldHide = pvpRogueNode.GetNodeButtonComponent("btn_fold_hide");
		}

		public override void OnBindListener()
		{
			btnFoldHide.SetClick(OnFolderClicked);
		}

		public override void OnBindEvent()
		{
			this.BindEvent(new Action(ChangeBattlePvpRogueShowViewActive));
		}

		public override void OnCreate()
		{
			CreateLoop();
		}

		public override void OnShow(object args = null)
		{
			this.refreshTime = 0;
			this.isShow = false;
			this.showDetailId = 0;
			// Each show starts hidden, so a toggle event is needed before Refresh does anything.
			this.pvpRogueNode.gameObject.SetSmartActive(false);
		}

		void ChangeBattlePvpRogueShowViewActive()
		{
			this.isShow = !this.isShow;
			this.pvpRogueNode.gameObject.SetSmartActive(this.isShow);

			if (this.isShow)
			{
				// CreateLoop builds only when the field is null, so setting it to null after
				// DeleteMe is what lets a new list be created.
				if (this.oppositeRogueLoop != null)
				{
					this.oppositeRogueLoop.DeleteMe();
					this.oppositeRogueLoop = null;
				}
				CreateLoop();
			}
		}

		private bool isOpen = false;
		void OnFolderClicked()
		{
			this.isOpen = !this.isOpen;
			// Open places the node at x 0 and closed at x 242, with y always at 143.
			this.pvpRogueNode.SetAnchoredPosition(isOpen ? 0 : 242, 143);
		}

		private LoopScrollView<BattlePvpRogueShowItem> oppositeRogueLoop;
		/// <summary>
		/// Set only by Refresh, right before the list count is set from it. The callback indexes
		/// this list, so it must be set before any row is filled.
		/// </summary>
		private List<LuaTable> aryRogues;

		private void CreateLoop()
		{
			if (this.oppositeRogueLoop == null)
			{
				LoopScrollViewSetting<BattlePvpRogueShowItem> setting = new LoopScrollViewSetting<BattlePvpRogueShowItem>();
				setting.targetSelf = this;
				setting.root = this.scrOppositeRogues.transform;
				setting.startCorner = StartCorner.top;
				setting.paddingLeft = 0;
				setting.paddingTop = 0;
				setting.spacingX = 0;
				setting.spacingY = 0;
				setting.cellSizeX = 242;
				setting.cellSizeY = 30;
				setting.constraintCount = 1;
				setting.template = this.rogueItemTemplate;
				setting.callback = OppositeRogueLoopCallback;
				setting.content = oppositeRogueContent;
				this.oppositeRogueLoop = LoopScrollView<BattlePvpRogueShowItem>.Create(setting);
			}
		}

		void OppositeRogueLoopCallback(BattlePvpRogueShowItem item, int index)
		{
			LuaTable rogue = this.aryRogues[index];
			item.UpdateData(rogue);
		}

		public void Refresh(float delta)
		{
			// 宏控制只有在debug时才会被计算
			if (!DebugUtils.IS_DEBUG)
			{
				return;
			}

			if (!this.isShow)
			{
				return;
			}

			refreshTime += delta;
			// For example, with 0.05 seconds per call, the second call reaches 0.1 and refreshes.
			if (refreshTime < 0.1f)
			{
				return;
			}
			refreshTime = 0;

			Dictionary<int, List<LuaTable>> bd = battleAiCtrl.GetSelectedBd();
			// Without a dictionary or key 2, the previous entries and count stay as they were.
			if (bd != null && bd.ContainsKey(2))
			{
				this.aryRogues = bd[2];

				// 刷新二级面板信息
				Vector2 pos = this.oppositeRogueLoop.GetPos();
				this.oppositeRogueLoop.SetMaxCount(this.aryRogues.Count);
				this.oppositeRogueLoop.ResetLoop(false); // 强制刷新一次，否则会出现bug 
				this.oppositeRogueLoop.StartLoop();
				this.oppositeRogueLoop.JumpIndexByPos(pos.x, pos.y);
			}
		}
	}
}
