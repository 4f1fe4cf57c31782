/*
 * Fills one row of a battle debug list with a name and a value, taken from whichever of entity,
 * passive or buff is set in the data, checked in that order. Rows are popped from the pool under
 * poolKey when one is available, or else built from a clone of the given template. In both cases
 * Show runs before the row is returned. Only entity rows get a click handler.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace Game.Bussiness
{
	public class BattleMonsterAttrItem : BaseView
	{
		public const string poolKey = "battle_monster_attr_item";
		private Text lblName;
		private Text lblValue;
		public BattleMonsterAttrItem()
		{

		}

		protected override void OnSetViewType()
		{
			SetViewType(UIDefine.ViewType.Item);
			SetModuleName("Battle");
		}

		protected override void __delete()
		{
			base.__delete();
		}

		protected override void OnCacheObject()
		{
			lblName = transform.FindTextComponent("lbl_name");
			lblValue = transform.FindTextComponent("lbl_value");
		}

		protected override void OnShow(object args = null)
		{
		}

		protected override void OnHide()
		{

		}

		public void UpdateData(MonsterAttrItemData args)
		{
			if (args.entity != null)
			{
				BattleNpcEntity entity = args.entity;
				var btn = transform.GetComponent<Button>();
				// The handler captures this entity and raises ChangeMonsterDetailActive with true
				// and the entity, which is the signature the monster view binds to open its detail
				// panel.
				btn.SetClick(() =>
				{
					NotifyEvent("ChangeMonsterDetailActive", true, entity);
				});
				lblName.text = entity.GetConfigData().unit_name;
				lblValue.text = T.TI18N("血量: ") + entity.GetAttr(BattleDefine.Attr.hp).ToString();
			}
			else if (args.passive != null)
			{
				Passive passive = args.passive;
				lblName.text = passive.config.id.ToString();
				lblValue.text = string.Format("执行次数: {0}/{1}", passive.executeNum, passive.maxExecuteNum);
			}
			else if (args.buff != null)
			{
				BuffBase buff = args.buff;
				lblName.text = buff.config.id.ToString();
				int overlayType = buff.config.overlay_type;
				// Overlay types 2 and 3 show the stack count instead of a time.
				if (overlayType == 2 ||
				overlayType == 3)
				{
					lblValue.text = T.TI18N("层数: ") + buff.overlayNum.ToString();
				}
				else
				{
					if (buff.lastTime != 0)
					{
						// Times are milliseconds divided by 1000 and passed to ReservedDecimal
						// with 1. For example, lastTime 5000 and time 1500 give 3.5/5.
						lblValue.text = string.Format(T.TI18N("时间: {0}/{1}"), AlgoPartUtils.ReservedDecimal((buff.lastTime - buff.time) / 1000f, 1), AlgoPartUtils.ReservedDecimal(buff.lastTime / 1000f, 1));
					}
					else
					{
						// A lastTime of zero gets this fixed label instead of a time ratio.
						lblValue.text = T.TI18N("时间: 永久");
					}
				}
			}
		}

		public static new BattleMonsterAttrItem Create(GameObject gameObject)
		{
			BattleMonsterAttrItem item = PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, poolKey) as BattleMonsterAttrItem;
			if (item != null)
			{
				item.Show();
				return item;
			}
			item = new BattleMonsterAttrItem();
			// A new row gets its own clone, so the template object itself is never used as a row.
			item.SetObject(GameObject.Instantiate(gameObject));
			item.Show();
			return item;
		}
	}
}
