/*
 * Fills one row of the rogue debug list from a Lua table. The bd_id field is parsed to an int and
 * its config is fetched from BattleRogueCtrl. The row then shows the config name and the id. The
 * controller is fetched once and kept in a static field shared by all rows, and rows come from the
 * pool or from a clone of the template.
 */
using UnityEngine;
using UnityEngine.UI;
using Game.Logic;
using Game.BussinessData;
using LuaInterface;

namespace Game.Bussiness
{
	// 肉鸽战报item
	public class BattlePvpRogueShowItem : BaseView
	{
		private static string poolKey = "battle_pvp_rogue_show_item";
		private Text lblName;
		private Text lblValue;
		private static BattleRogueCtrl battleRogueCtrl;
		public BattlePvpRogueShowItem()
		{
			if (battleRogueCtrl == null)
				battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
		}

		protected override void OnSetViewType()
		{
			SetViewType(UIDefine.ViewType.Item);
			SetModuleName("Battle");
		}

		protected override void OnCacheObject()
		{
			lblName = transform.GetNodeTextComponent("lbl_name");
			lblValue = transform.GetNodeTextComponent("lbl_value");
		}

		protected override void OnShow(object args = null)
		{
		}

		public void UpdateData(LuaTable data)
		{
			// bd_id goes through ToString and Convert.ToInt32, so text that is not an integer
			// throws a FormatException.
			int rogueId = System.Convert.ToInt32(data["bd_id"].ToString());
			RogueInfo rogueConfig = battleRogueCtrl.GetRogueConfig(rogueId);

			lblName.text = rogueConfig.name;
			lblValue.text = rogueId.ToString();
		}

		public static new BattlePvpRogueShowItem Create(GameObject gameObject)
		{
			BattlePvpRogueShowItem item = PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, poolKey) as BattlePvpRogueShowItem;
			if (item != null)
			{
				item.Show();
				return item;
			}
			item = new BattlePvpRogueShowItem();
			item.SetObject(AssetMgrProxy.Instance.CloneGameObject(gameObject));
			item.Show();
			return item;
		}
	}
}
