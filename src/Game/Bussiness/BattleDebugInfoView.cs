/*
 * Shows a debug label with the player's battle count and the arena average level, and a bound
 * event toggles it. The node starts hidden each time the view is shown. Every toggle rewrites the
 * label from battlePvpProxy before it flips visibility.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Game.Bussiness;
using Game.Logic;
using Game.BussinessData;
using static Game.BussinessData.DT;
using Newtonsoft.Json;
using System.Linq.Expressions;

namespace Game.Bussiness
{
	public class BattleDebugInfoView : BaseViewExtend
	{
		private RectTransform debugInfoNode;
		private Text lblBattleInfo;

		public BattleDebugInfoView(BaseView baseView) : base(baseView)
		{
		}
		protected override void __delete()
		{
			base.__delete();
		}

		public override void OnCacheObject()
		{
			this.debugInfoNode = FindRectTransform("debug_node/battle_debug_info_node");
			this.lblBattleInfo = this.debugInfoNode.FindTextComponent("lbl_battle_info");
		}

		public override void OnBindListener()
		{
		}

		public override void OnBindEvent()
		{
			this.BindEvent(this.ChangeDebugInfoViewActive);
		}

		public override void OnCreate()
		{
		}

		public override void OnShow(object args)
		{
			this.debugInfoNode.SetSmartActive(false);
		}
		public override void OnHide()
		{
		}

		private void ChangeDebugInfoViewActive()
		{
			// The text is rewritten on both opening and closing, so the values are current
			// whenever the node becomes visible.
			this.lblBattleInfo.text = string.Format(T.TI18N("战斗场次：{0}\n段位怪等：{1}"), battlePvpProxy.selfBattleNum, battlePvpProxy.arenaAverageLevel);
			this.debugInfoNode.SetSmartActive(!this.debugInfoNode.gameObject.activeSelf);
		}
	}
}
