/*
 * Shows a battle pause panel and handles its quit and close buttons. OnShow keeps the panel
 * hidden, fills the level label, and in ice world mode creates the effect loader once.
 * ShowPauseView, bound as the view's event, pauses the battle, shows the snow or normal panel, and
 * hides the op view. Both panels' buttons share one pair of handlers. Quit ends the battle in a
 * way that depends on the mode, then runs the same close path that unpauses and restores the op
 * view.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.BussinessData;
using static Game.BussinessData.DT;

namespace Game.Bussiness
{
	public class BattlePauseView : BaseViewExtend
	{
		private Transform pauseNode;

		private Text lblLevel;

		private UIEffectLoader effectLoader;
		private RectTransform snowPause;
		private RectTransform pause;

		public BattlePauseView(BaseView baseView) : base(baseView)
		{
		}
        
		protected override void __delete()
		{
			// The loader exists only if OnShow ran in ice world mode; nulling it after DeleteMe
			// keeps a second delete from touching it.
			if (this.effectLoader != null)
			{
				this.effectLoader.DeleteMe();
				this.effectLoader = null;
			}
			base.__delete();
		}
        
		public override void OnCacheObject()
		{
			this.pauseNode = this.Find("battle_run_node/pause_node");
			// Icewolrd的两个特殊节点
			this.snowPause = this.FindRectTransform("battle_run_node/pause_node/snow_pause");
			this.pause = this.FindRectTransform("battle_run_node/pause_node/pause");
			// The label is found only under the normal panel, so the snow panel never shows level
			// text.
			this.lblLevel = CustomUnityUtils.FindTextComponent(this.pause, "lbl_level");
		}
        
		public override void OnBindListener()
		{
			Button component = CustomUnityUtils.GetNodeButtonComponent(this.pause, "btn_quit");
			component.SetClick(new UnityEngine.Events.UnityAction(this.OnQuitClicked));
			Button component2 = CustomUnityUtils.GetNodeButtonComponent(this.pause, "btn_close");
			component2.SetClick(new UnityEngine.Events.UnityAction(this.OnCloseClicked));
			
			Button component3 = CustomUnityUtils.GetNodeButtonComponent(this.snowPause, "btn_quit");
			component3.SetClick(new UnityEngine.Events.UnityAction(this.OnQuitClicked));
			Button component4 = CustomUnityUtils.GetNodeButtonComponent(this.snowPause, "btn_close");
			component4.SetClick(new UnityEngine.Events.UnityAction(this.OnCloseClicked));
		}
        
		public override void OnBindEvent()
		{
			base.BindEvent(new Action(this.ShowPauseView));
		}
        
		public override void OnCreate()
		{
		}

		public override void OnShow(object args)
		{
			// The null check keeps repeated shows from creating a second loader.
			if (Define.IS_ICEWORLD && effectLoader == null)
			{
				effectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam() { effectId = 400518, parent = pauseNode, sortingOrder = 20 });
			}
			// The panel stays hidden until the bound event calls ShowPauseView.
			this.pauseNode.SetSmartActive(false);
			if (battleProxy.IsSingle())
			{
				if (battleProxy.IsSingleMission())
				{
					this.lblLevel.text = string.Format(T.TI18N("第{0}关"), battleProxy.missionConfig.chapter_id);
				}
				else if (battleProxy.IsSingleGoldDungeon())
				{
					// If the level id is not in the table, the label keeps whatever text it had
					// before.
					if (DT.DungeonData.data_coin_dungeon_by_level.TryGetValue(battleProxy.levelId, out var levelConfig))
					{
						this.lblLevel.text = string.Format(T.TI18N("第{0}层"), levelConfig.id);
					}
				}
			}
		}

		public override void OnHide()
		{
		}
        
		public void ShowPauseView()
		{
			battlePvpCtrl.PauseBattle(true);
			this.pauseNode.SetSmartActive(true);
			this.snowPause.SetSmartActive(Define.IS_ICEWORLD);
			this.pause.SetSmartActive(!Define.IS_ICEWORLD);
			NotifyEvent("SetOpViewVisible", false);
		}
        
		public void OnQuitClicked()
		{
			if (battleProxy.IsPvp())
			{
				battlePvpProxy.SendMsg16533();
			}
			else if (battleProxy.IsSingleMode())
			{
				// The second argument is passed as false.
				battlePvpProxy.SetBattleResult(BattleDefine.BattleResult.lose, false);
				CSConnection.SmartCheckAlive(NetworkDefine.CheckAliveOption.normal);
			}
			else
			{
				battleOverCtrl.ForceOverBattle();
			}
			// Every quit branch ends here, so the battle is unpaused and the panel is hidden
			// whatever the mode.
			this.OnCloseClicked();
		}
        
		public void OnCloseClicked()
		{
			battlePvpCtrl.PauseBattle(false);
			this.pauseNode.SetSmartActive(false);
			NotifyEvent("SetOpViewVisible", true);
		}
	}
}
