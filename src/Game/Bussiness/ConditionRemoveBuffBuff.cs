/*
 * Marks buffs on the bound entity for removal once the config validity check and the "条件" gate
 * pass. Under "概率" a roll of 1 to 100 above "概率" ends the run; under "buff类型" every buff whose
 * config buff_type matches is removed; any other condition goes straight on. The BUFFID list is
 * then removed in each passing case, and every path returns true, a failed check included.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
namespace Game.Bussiness
{
	public class ConditionRemoveBuffBuff : BuffBase
	{
		public override void OnAwake()
		{
		}

		protected override bool OnExecute()
		{
			BuffValidParam validParam = new BuffValidParam
			{
				entityId = this.bindEntity.entityData.id,
				targetId = this.bindEntity.entityData.id
			};
			if (!BuffValid.Instance.IsValid(this, this.config.valid_cond, validParam))
			{
				return true;
			}
			if (GetString("条件") == "概率")
			{
				if (BattleHelper.Random(1, 100) > GetInt("概率"))
				{
					return true;
				}
			}
			else if (GetString("条件") == "buff类型")
			{
				int buffType = GetInt("buff类型");
				foreach (FifoMap<int, BuffBase>.Node node in this.bindEntity.buffList.Items())
				{
					BuffBase item = node.Value;
					if (item.config.buff_type == buffType)
					{
						item.SetRemove(true);
					}
				}
			}
			List<int> buffIdList = GetIntList("BUFFID");
			if (buffIdList != null)
			{
				foreach (int buffId in buffIdList)
				{
					// Any listed effect already on the holder is marked for removal.
					if (bindEntity.GetBuffById(buffId) != null)
					{
						bindEntity.GetBuffById(buffId).SetRemove(true);
					}
				}
			}

			return true;
		}
		
		protected override void OnDestroy()
		{
		}
	}
}
