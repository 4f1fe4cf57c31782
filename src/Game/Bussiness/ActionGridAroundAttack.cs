/*
 * A behavior-tree action that hits the cells around a centre cell on a schedule. OnStart looks up
 * the caster and, when the input has a centre grid, the surrounding cells from
 * BattleUtils.GetRangeGrids, then loads the first scheduled time. Each OnUpdate adds delta to a
 * running clock. When the clock reaches the scheduled time, cells without this group's hero
 * platform are hit through Attack, the first round also gets PlayEffect ground effects, and
 * SetAttackTime moves on to the next entry of attackInterval.
 */
namespace Game.Bussiness {
	using System.Collections.Generic;
	using UnityEngine;
	using Game.Bussiness;
	using Game.BussinessData;

	/// <summary>
	/// 九宫格攻击
	/// </summary>
	public class ActionGridAroundAttack :BNodeAction{
		/// <summary>
		/// Total elapsed time since OnStart. It is never reset between rounds, so attackInterval
		/// values act as times counted from the start, not as gaps.
		/// </summary>
		private int timeCount;
		private bool isFirstAttack;
		private int attackTime;
		/// <summary>
		/// 1-based position in attackInterval; SetAttackTime advances it, and OnUpdate ends the
		/// node once it passes the list length.
		/// </summary>
		private int intervalIndex;
		private List<int> listenGrids;
		private int groupIndex;
		private List<int> attackInterval;
		private int skillId;
		private int skillLev;

		protected override void __delete() {
			OnReset();
		}

		public override void OnAwake() {
			skillId = GetInt("skillId");
			skillLev = GetInt("skillLev");
			attackInterval = GetIntArray("attackInterval");
		}

		protected override void OnStart () {
			timeCount = 0;
			isFirstAttack = false;
			attackTime = 0;
			intervalIndex = 0;

			listenGrids = null;
			BTreeInput input = GetInput();
			this.relEntity = battleEntityProxy.GetEntity(input.relEntityId);
			groupIndex = this.relEntity.entityData.groupIndex;
			// A centre grid of 0 leaves listenGrids null, which makes OnUpdate succeed at once
			// without attacking.
			if(input.centerGrid != 0) {
				listenGrids = BattleUtils.GetRangeGrids(input.centerGrid, BattleDefine.Orientation4Diagonal);
			}
			SetAttackTime();
		}

		protected override BNodeState OnUpdate(int delta) {
			if(listenGrids == null) {
				return BNodeState.success;
			}
			timeCount += delta;
			if(timeCount < attackTime) {
				return BNodeState.running;
			}
			// The first time the timer fires, free cells get their ground effect; the hit follows
			// below, as in every round.
			if(!isFirstAttack) {
				foreach(int grid in listenGrids) {
					var platformEntity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
					if(platformEntity == null) {
						PlayEffect(grid);
					}
				}
				isFirstAttack = true;
			}
			// With attackInterval [500, 1000], OnStart sets attackTime to 500. At a clock of 500
			// this call moves to 1000 and the node keeps running. At 1000 intervalIndex becomes 3,
			// attackTime stays 1000, and the node succeeds after this second hit.
			SetAttackTime();
			foreach(int grid in listenGrids) {
				var platformEntity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, groupIndex);
				if(platformEntity == null) {
					Attack(grid);
				}
			}
			// The node finishes once intervalIndex passes the list length, so with n intervals
			// all n scheduled times are read; an empty list finishes on the first update.
			if(intervalIndex > attackInterval.Count || attackInterval.Count <= 0) {
				return BNodeState.success;
			}
			return BNodeState.running;
		}

		/// <summary>
		/// 获取下次攻击所需时间
		/// </summary>
		private void SetAttackTime() {
			if(attackInterval.Count <= 0) {
				return;
			}
			intervalIndex++;
			if(intervalIndex > attackInterval.Count) {
				return;
			}
			attackTime = attackInterval[intervalIndex - 1];
		}

		/// <summary>
		/// 对格子进行目标查询，并攻击
		/// </summary>
		/// <param name="grid"></param>
		private void Attack(int grid) {
			// The target search uses the config for the skillId and skillLev node params, centred
			// on the given cell at the input's height.
			BTreeInput input = GetInput();
			var attacker = input.relEntityId;//攻击实体
			var pos = battleLevelProxy.GetGridPos(grid);
			var posX = pos.x;
			var posZ = pos.z;

			SkillInfo baseConfig = battleConfigProxy.Get_SkillData_data_skill_base(skillId);
			SkillLevInfo levConfig = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, skillLev));

			// The param object is released right after the range search; only the returned target
			// list is used after that.
			var parms = FindEntityParamPool.Get();
			parms.targetType = (BattleDefine.TargetType)levConfig.target_type;
			parms.targetNum = levConfig.target_num;
			parms.targetPriorityType = (BattleDefine.TargetPriorityType)levConfig.priority_type;
			parms.secondTargetPriorityType = (BattleDefine.TargetPriorityType)levConfig.second_priority_type;

			parms.SetEntity(relEntity);
			parms.group = relEntity.entityData.group;
			parms.skillId = skillId;
			parms.skillLev = skillLev;
			parms.atkType = (BattleDefine.AtkType)baseConfig.atk_type;

			parms.isBallistic = baseConfig.is_ballistic;
			parms.attrDmgType = baseConfig.dmg_type;
			parms.specSign = levConfig.spec_sign;
			parms.transInfo = new SkillRelTransInfo();
			parms.transInfo.posX = posX;
			parms.transInfo.posY = input.transInfo.posY;
			parms.transInfo.posZ = posZ;
			parms.centerGrid = grid;
			RangeInfo atkRange = levConfig.geometry_dmg_range;
			List<int> targets = GeometryFindEntity.GetEntityByRange(parms, atkRange, FindEntityDefine.OperateType.atk);
			FindEntityParamPool.Release(parms);

			BattleHitParam hitParams = new BattleHitParam {
				skillId = skillId,
				skillLev = skillLev,
				groupIndex = relEntity.entityData.groupIndex,
			};
			// Each target found gets both hit resolution and a hit effect set up from node params.
			foreach(var target in targets) {
				//攻击目标
				battleHitResultCtrl.HitResult(attacker, target, BattleDefine.HitType.skill, hitParams);
				//对命中目标生成受击特效
				battleEffectCtrl.PlayHitEffect(attacker, target, GetInt("effectId"), GetInt("boneType"),
					GetBool("isBreakBone"), GetInt("effectLastTime"), GetInt("hitAudioId"));
			}
		}

		
		public override void OnReset() {
		}

		//特效
		private void PlayEffect(int grid) {
			BTreeInput input = GetInput();
			var pos = battleLevelProxy.GetGridPos(grid);
			float posX = pos.x;
			float posZ = pos.z;
			// Integer grid positions, the input height and the times are multiplied by 0.001
			// before they are passed to the effect.
			posX *= 0.001f;
			posZ *= 0.001f;
			float posY = input.transInfo.posY * 0.001f;

			int lastTime = GetInt("targetEffectLastTime");
			int delayTime = 0;
			int layer = KvData.Layer.customLayer3;
			int effectId = GetInt("targetEffectId");
			string path = UtilsPath.GetSkillEffect(effectId);
			Transform parent = MultiPlayer.Instance.GetEffectNode(input.groupIndex);
			SimpleEffect effect = new SimpleEffect(input.groupIndex);
			effect.SetEffectPath(path, effectId);
			effect.SetPos(posX, posY, posZ);
			effect.SetTime(lastTime * 0.001f, delayTime * 0.001f);
			effect.SetLayer(layer, false);
			effect.BindParent(parent);
			effect.Play();
			// The effect is handed to EffectManager after Play, and this node keeps no reference
			// to it.
			EffectManager.Instance.AddHostingEffect(effect);
		}
	}
}
