/*
 * Makes a monster respond to a configured trigger mode. OnAwake maps the "方式" setting to a mode
 * and registers OnEventInner for the bound entity. Each event applies every configured effect:
 * extending listed dizziness and frozen buffs, dealing a percentage of current HP as damage to the
 * entity itself, and removing a skill. When a skill id is configured, the buff also removes
 * itself.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
	public class MonsterTriggerModeBuff : BuffBase
	{
		#region 生命周期基础
		public override void OnAwake()
		{
			// A "方式" value missing from the map makes the indexer throw KeyNotFoundException.
			BattleDefine.MonsterTriggerMode TriggerMode = BattleDefine.ConfigToMonsterTriggerMode[GetString("方式")] ;

			var callParam = new BattleEventParam() {
				entityId = bindEntity.entityData.id,
				triggerMode = TriggerMode,
				callParam = OnEventInner
			};

			AddEvent(BattleDefine.Event.monster_trigger_mode, callParam);
		}
		//负责上面的事件执行方法：
		protected long OnEventInner(BattleEventCallParam _param, int eventType)
		{
			BattleEventMonsterTriggerModeCallParam param = (BattleEventMonsterTriggerModeCallParam)_param;
			
			if (GetInt("眩晕时间百分比") != 0 && param.buffIds != null)
			{
				foreach (var buffId in param.buffIds)
				{
					var buff = bindEntity.GetBuffById(buffId);
					if (buff != null && buff.IsConfigDizziness())
					{
						// The extension is computed by CalPctValue from the buff's current
						// lastTime. realLastTime is kept equal to the new value.
						var deltaTime = BattleHelper.CalPctValue(buff.lastTime, GetInt("眩晕时间百分比"));
						buff.lastTime += deltaTime;
						buff.realLastTime = buff.lastTime;
					}
				}
			}

			if (GetInt("当前血量百分比") != 0) {
				// The damage is negative and both source and target are the bound entity. An
				// unknown float-text setting falls back to the common style.
				var dlt = - BattleHelper.CalPctValue(bindEntity.GetAttr(BattleDefine.Attr.hp), GetInt("当前血量百分比"));
				BattleHitParam battleHitParam = new BattleHitParam();
				battleHitParam.buffId = buffId;
				battleHitParam.relGroupIndex = relGroupIndex;
				battleHitParam.dmgType = BattleDefine.DmgType.phy;
				battleHitParam.dmgShow = BuffDefine.DmgShowIndex.TryGetValue(GetString("伤害飘字"), out BattleDefine.DmgShow index) ? BuffDefine.DmgShowIndex[GetString("伤害飘字")] : BattleDefine.DmgShow.common;
				battleHitParam.groupIndex = bindEntity.entityData.groupIndex;
				battleHitParam.resultValue = dlt;
				battleHitParam.isCrit = false;
				battleHitResultCtrl.HitResult(bindEntity.entityData.id, bindEntity.entityData.id, BattleDefine.HitType.buff, battleHitParam);
			}

			if (GetInt("冰冻时间百分比") != 0 && param.buffIds != null) {
				foreach (var buffId in param.buffIds) {
					var buff = bindEntity.GetBuffById(buffId);
					if (buff != null && buff.IsConfigFrozen()) {
						var deltaTime = BattleHelper.CalPctValue(buff.lastTime, GetInt("冰冻时间百分比"));
						buff.lastTime += deltaTime;
						buff.realLastTime = buff.lastTime;
						// Each extended frozen buff also creates the configured BUFFID buff with
						// the same new duration.
						BuffBase.Create(GetInt("BUFFID"), bindEntity, new Dictionary<string, object>() { { "lastTime", buff.lastTime } }, false);
					}
				}
			}


			int removeSkillId = GetInt("移除技能ID");
			if (removeSkillId != 0) {
				var bindSkill = bindEntity.GetSkillById(removeSkillId);
				if (bindSkill != null) {
					bindEntity.RemoveSkill(removeSkillId);
				}

				// The buff is removed after the first event whenever a skill id is configured,
				// even if the entity lacks that skill.
				SetRemove(true);
			}
			return 0;
		}
		#endregion
	}
}
