/*
 * A behavior-tree action that creates one laser-ball strike entity on its first update and can
 * keep the node running until that entity is removed. OnStart clears the tracked list and reads
 * isWaitAtkEntityFinish. Attack builds the entity from the input skill and caster, queues it with
 * AddAtkEntityNextFrame and records it in atkEntitys, which OnUpdate polls for isRemove.
 */
namespace Game.Bussiness {
using Game.Bussiness;
using Game.Bussiness;
    using Game.BussinessData;
	using System.Collections.Generic;

    public class ActionLaserBallAttack : BNodeAction{
		private bool isAttack;
		private bool isWaitAtkEntityFinish;

		protected override void OnStart () {
			base.OnAwake();
			atkEntitys.Clear();
			isAttack = false;
			isWaitAtkEntityFinish = GetBool("isWaitAtkEntityFinish");
		}
		protected override BNodeState OnUpdate(int delta) {
			if(!isAttack) {
				Attack();
				isAttack = true;
			}
			bool childFinish = true;
			// With waiting turned off, the node succeeds on the same update that creates the
			// entity.
			if(isWaitAtkEntityFinish) {
				foreach(var atkEntity in atkEntitys) {
					if(!atkEntity.isRemove) {
						childFinish = false;
					}
				}
			}
			if(!childFinish) {
				return BNodeState.running;
			}
			return BNodeState.success;
		}

		private void Attack() {
			BTreeInput input = GetInput();
			GeometryEntitySkill skill = input.skill;
			var relEntity1 = battleEntityProxy.GetEntity(input.relEntityId);
			int groupIndex = relEntity1.entityData.groupIndex;

			LaserBallAtkEntityData entityData = new LaserBallAtkEntityData();
			entityData.entityType = BattleDefine.EntityType.btree;
			entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
			entityData.group = relEntity1.entityData.group;
			entityData.groupIndex = groupIndex;
			entityData.relId = input.relEntityId;
			entityData.skill = input.skill;
			entityData.skillId = input.skill.skillId;
			entityData.skillLev = input.skill.skillLev;
			entityData.attr = EntityData.CreateAtkEntityAttr();
			entityData.beginPos = skill.GetBeginPos();
			
			entityData.isEnergyAtk = input.isEnergyAtk;

			var many_entity1 = new BattleLaserBallAtkEntity(entityData);
			many_entity1.nodeParam = param;
			many_entity1.Create();
			battleEntityProxy.AddAtkEntityNextFrame(entityData.id, many_entity1);
			atkEntitys.Add(many_entity1);
		}
		/// <summary>
		/// Holds only the entities this node created in its current run; OnStart clears it.
		/// </summary>
		private List<BattleBaseAtkEntity> atkEntitys = new List<BattleBaseAtkEntity>();
	}
}
