using UnityEngine;

namespace Game.Bussiness
{
	/// <summary>
	/// Loading cover of the battle screen: the controllers send ChangeLoadingViewActive(true) while
	/// the battle is entered or fast-forwarded and ChangeLoadingViewActive(false) when it can be shown.
	/// </summary>
	public class BattleLoadingView : BaseViewExtend
	{
		private Transform loadingNode;

		public BattleLoadingView(BaseView baseView) : base(baseView)
		{
		}

		public override void OnCacheObject()
		{
			this.loadingNode = this.Find("loading_node");
		}

		public override void OnBindEvent()
		{
			base.BindEvent<bool>(this.ChangeLoadingViewActive);
		}

		public override void OnShow(object args)
		{
			this.loadingNode.SetSmartActive(false);
		}

		private void ChangeLoadingViewActive(bool active)
		{
			this.loadingNode.SetSmartActive(active);
		}
	}
}
