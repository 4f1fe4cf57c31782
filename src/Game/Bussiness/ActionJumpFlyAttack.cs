/*
 * A behavior-tree action that, in a single update, launches one jumping flying strike per cached
 * target and then succeeds. Targets come from the node's cached "targets" list, capped by the
 * skill's target count when that count is positive. Each live target gets a BattleJumpFlyAtkEntity
 * aimed at its position, and battleEventCtrl is told that the strike has started.
 */
namespace Game.Bussiness {
	using System.Collections.Generic;
	using Game.Bussiness;
		
	public class ActionJumpFlyAttack :BNodeAction{
		protected override void __delete() {
			base.__delete();
		}

		public override void OnAwake() {
		}

		protected override void OnStart () {
			base.OnStart();
		}

		protected override BNodeState OnUpdate (int delta) {
			Attack();
			return BNodeState.success;
		}

		private void Attack() {
			BTreeInput input = GetInput();
			var skill = input.skill;
			var relEntity1 = battleEntityProxy.GetEntity(input.relEntityId);
			int groupIndex = relEntity1.entityData.groupIndex;
			List<int> targets = GetCacheData<List<int>>("targets");
			int targetNum = skill.GetTargetNum();
			// A missing cache returns without calling RelBreak, unlike a list that holds no live
			// target.
			if(targets == null) {
				return;
			}
			bool isCreateAtkEntity = false;
			for(int i = 0;i < targets.Count; i++) {
				int target = targets[i];
				// A target count of 0 or less means no cap, so every cached target is attacked.
				if(targetNum > 0 && i >= targetNum) {
					break;
				}
				var targetEntity = battleEntityProxy.GetEntity(target);
				if(targetEntity != null) {
					int skillId = skill.skillId;
					var entityData = new FlyAtkEntityData();
					entityData.centerGrid = input.centerGrid;
					entityData.entityType = BattleDefine.EntityType.btree;
					entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
					entityData.group = relEntity1.entityData.group;
					entityData.groupIndex = groupIndex;
					entityData.relId = input.relEntityId;
					entityData.skill = skill;
					entityData.skillId = skillId;
					entityData.skillLev = skill.skillLev;
					entityData.transInfo = input.transInfo;
					entityData.input = input;
					entityData.attr = EntityData.CreateAtkEntityAttr();
					entityData.targetId = target;
					VInt3 targetPos = targetEntity.GetPos();
					// Heroes are aimed at GetHeroPos rather than GetPos.
					if(targetEntity.IsHero()) {
						targetPos = targetEntity.GetHeroPos();
					}
					entityData.targetPos = VInt3.Pop(targetPos.x, targetPos.y, targetPos.z);
					var attacthEntity = new BattleJumpFlyAtkEntity(entityData);
					attacthEntity.nodeParam = param;

					// 期望斜角飞行，修改飞行实体的arcFlyMode值
					ConfigUtils.SetParamInt(attacthEntity.nodeParam, "arcFlyMode", relEntity1.arcFlyMode);

					attacthEntity.Create();
					battleEntityProxy.AddAtkEntity(entityData.id, attacthEntity);
					battleEventCtrl.OnAtkMoveInit(input.relEntityId, skillId, target);
					isCreateAtkEntity = true;
				}
			}
			// When no strike was created, the skill release is broken off through RelBreak.
			if(!isCreateAtkEntity) {
				skill.RelBreak();
			}
		}
	}
}
