/*
 * Grants BUFFID buffs to units as they are created and toggles them with the bound entity's
 * CanTakeAttack state. OnAwake subscribes OnCreateUnit to create_unit, which records each new unit
 * (only boss NPCs when "怪物类型" is "BOSS") with isAdd false. Each OnUpdate then creates the buffs on
 * recorded units while the holder can take attacks, and takes one overlay layer off each when it
 * cannot; isAdd makes each change apply once per transition.
 */
using Game.Logic;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
	public class CreatUnitdAddBuff : BuffBase
	{
		public override void OnAwake()
		{
			this.hitEntities = new List<CreatUnitdAddBuff.HitEntityParam>();
			BattleEventParam param = new BattleEventParam();
			param.callParam = this.OnCreateUnit;
			this.AddEvent(BattleDefine.Event.create_unit, param);
		}

		protected long OnCreateUnit(BattleEventCallParam _param, int eventType)
		{
			BattleEventCreateUnitCallParam param = (BattleEventCreateUnitCallParam)_param;
			BattleBaseEntity entity = BuffBase.battleEntityProxy.GetEntity(param.id);
			// Under the BOSS filter a unit that isn't an NPC entity, such as a hero, is no boss.
			if (GetString("怪物类型") == "BOSS" && (!(entity is BattleNpcEntity npc) || npc.GetEntityData().config.unit_category_type != (int)BattleDefine.UnitCategoryType.boss))
			{
				return 0L;
			}
			this.hitEntities.Add(new CreatUnitdAddBuff.HitEntityParam
			{
				entity = entity,
				isAdd = false
			});
			return 0L;
		}

		protected override void OnUpdate(int delta)
		{
			bool flag = this.bindEntity.CanTakeAttack();
			foreach (CreatUnitdAddBuff.HitEntityParam param in this.hitEntities)
			{
				if (flag && !param.isAdd && param.entity != null)
				{
					this.InAddBuff(param.entity);
					param.isAdd = true;
				}
				else if (!flag && param.isAdd && param.entity != null)
				{
					this.ReduceAddBuff(param.entity);
					param.isAdd = false;
				}
			}
		}

		private void InAddBuff(BattleBaseEntity entity)
		{
			foreach(int _buffId in ConfigUtils.GetParamIntArray(configParam, "BUFFID"))
			{
				BuffBase.Create(_buffId, entity, null, true);
			}
		}

		private void ReduceAddBuff(BattleBaseEntity entity)
		{
			foreach(int _buffId in ConfigUtils.GetParamIntArray(configParam, "BUFFID"))
			{
				BuffBase data = entity.GetBuffById(_buffId);
				if (data != null)
				{
					data.ReduceOverlayNum(1);
				}
			}
		}

		protected override void OnDestroy()
		{
			this.hitEntities.Clear();
		}

		/// <summary>
		/// Recorded units stay listed until OnDestroy clears the list; the buffs already placed on
		/// them are not touched.
		/// </summary>
		private List<CreatUnitdAddBuff.HitEntityParam> hitEntities;

		private class HitEntityParam
		{
			public BattleBaseEntity entity;

			public bool isAdd;
		}
	}
}
