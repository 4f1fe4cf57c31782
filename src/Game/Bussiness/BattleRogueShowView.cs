using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Game.BussinessData;

namespace Game.Bussiness
{
	/// <summary>
	/// Panel of the rogue effects gained in this battle, opened by the ShowRogueShowView event (the
	/// gained-effects button of the battle views) and closed by its close button. Each used rogue is
	/// listed once with its name, use count and description.
	/// </summary>
	public class BattleRogueShowView : BaseViewExtend
	{
		private Transform rogueShowNode;

		private Text lblRogues;

		public BattleRogueShowView(BaseView baseView) : base(baseView)
		{
		}

		public override void OnCacheObject()
		{
			this.rogueShowNode = this.Find("rogue_show_node");
			this.lblRogues = CustomUnityUtils.FindTextComponent(this.rogueShowNode, "lbl_rogues");
		}

		public override void OnBindListener()
		{
			Button btnClose = CustomUnityUtils.GetNodeButtonComponent(this.rogueShowNode, "btn_close");
			btnClose.SetClick(new UnityEngine.Events.UnityAction(this.OnCloseClicked));
		}

		public override void OnBindEvent()
		{
			base.BindEvent(this.ShowRogueShowView);
		}

		public override void OnShow(object args)
		{
			this.rogueShowNode.SetSmartActive(false);
		}

		private void ShowRogueShowView()
		{
			StringBuilder builder = new StringBuilder();
			foreach (RogueUseElement element in battleRogueCtrl.useRogueDataList)
			{
				RogueInfo rogueConfig = battleRogueCtrl.GetRogueConfig(element.rogueId);
				if (rogueConfig == null)
				{
					continue;
				}
				if (builder.Length > 0)
				{
					builder.Append('\n');
				}
				builder.Append(rogueConfig.name);
				if (element.num > 1)
				{
					builder.Append(" x").Append(element.num);
				}
				builder.Append(": ").Append(rogueConfig.desc);
			}
			this.lblRogues.text = builder.ToString();
			this.rogueShowNode.SetSmartActive(true);
		}

		private void OnCloseClicked()
		{
			this.rogueShowNode.SetSmartActive(false);
		}
	}
}
