/*
 * Drives a debug panel that has open, close and action buttons, and lets a bound event toggle the
 * panel. Opening activates the action node before the panel itself. Closing hides only the panel,
 * so the action node is still active at the next open.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Bussiness;
using Game.Logic;
using Game.BussinessData;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
	public class BattleDebugView : BaseViewExtend
	{
		private GameObject debugObj;
		private GameObject actionObj;

		public BattleDebugView(BaseView baseView) : base(baseView)
		{
			
		}

		public override void OnCacheObject()
		{
			this.debugObj = this.Find("debug_panel").gameObject;
			this.actionObj = this.Find("debug_panel/content/action_node").gameObject;
		}

		public override void OnBindListener()
		{

			this.Find<Button>("btn_debug").SetClick(OnOpenClick);
			this.Find<Button>("debug_panel/head/close_btn").SetClick(OnCloseClick);
			this.Find<Button>("debug_panel/head/action_btn").SetClick(OnActionClick);
		}

		public override void OnBindEvent()
		{
			this.BindEvent(this.ChangeBattleDebugViewActive);
		}

		public override void OnCreate()
		{
		}

		public override void OnShow(object args)
		{
		}

		public override void OnHide()
		{
			// Hiding the owning view also closes the panel, so the panel is not already open at
			// the next show.
			this.OnCloseClick();
		}

		public void OnOpenClick()
		{
			this.OnActionClick();
			this.debugObj.SetActive(true);
		}

		public void OnActionClick()
		{
			this.actionObj.SetActive(true);
		}



		public void OnCloseClick()
		{
			this.debugObj.SetActive(false);
		}

		public void ChangeBattleDebugViewActive()
		{
			// The choice follows the panel's own active flag, so a second event closes what the
			// first one opened.
			if (!this.debugObj.activeSelf)
			{
				this.OnOpenClick();
			}
			else
			{
				this.OnCloseClick();
			}
		}
	}
}
