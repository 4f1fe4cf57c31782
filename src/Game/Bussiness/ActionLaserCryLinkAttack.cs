/*
 * A behavior-tree action that creates laser link manager entities in one update and then succeeds.
 * OnStart picks the mode once from the skill's base extra_param: the 攻击衍生 value selects
 * DeriveAttack, which reuses the first cached target, and any other value selects Attack, which
 * runs its own target search. Attack also applies and clears the fixSkillCD skill param, and it
 * can add one extra link that carries extraCryLinkNum.
 */
namespace Game.Bussiness {
using Game.Bussiness;
	using Game.Bussiness;
    using Game.BussinessData;
	using System.Collections.Generic;

	public class ActionLaserCryLinkAttack :BNodeAction{
		private bool isAtkDerive;

		protected override void OnStart () {
			BTreeInput input = GetInput();
			isAtkDerive = ConfigUtils.GetParamString(input.skill.GetBaseConfig().extra_param, "类型") == "攻击衍生";
		}

		protected override BNodeState OnUpdate (int delta) {
			if(isAtkDerive) {
				DeriveAttack();
			} else {
				Attack();
			}
			return BNodeState.success;
		}

		/// <summary>
		/// 攻击衍生 不用筛选目标
		/// </summary>
		private void DeriveAttack() {
			BTreeInput input = GetInput();
			var relEntity1 = battleEntityProxy.GetEntity(input.relEntityId);
			int groupIndex = relEntity1.entityData.groupIndex;

			List<int> targets = GetCacheData<List<int>>("targets") ?? new List<int>();
			// An absent or empty cache launches nothing, and only targets[0] is used even when
			// more targets are cached.
			if(targets.Count == 0) {
				return;
			}
			int target = targets[0];

			var targetEntity = battleEntityProxy.GetEntity(target);
			if(targetEntity != null) {
				var entityData = new LaserCryLinkAtkMgrEntityData();
				entityData.entityType = BattleDefine.EntityType.btree;
				entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
				entityData.group = relEntity1.entityData.group;
				entityData.groupIndex = groupIndex;
				entityData.relId = input.relEntityId;
				entityData.skill = input.skill;
				entityData.skillId = input.skill.skillId;
				entityData.skillLev = input.skill.skillLev;
				entityData.attr = EntityData.CreateAtkEntityAttr();
				entityData.targetId = target;
				
				entityData.isEnergyAtk = input.isEnergyAtk;

				// Skill 60023 gets a BattleLaserMineAtkMgrEntity instead. Both kinds are
				// registered for the next frame, while Attack registers its entities at once.
				if(entityData.skillId == 60023) {
					BattleLaserMineAtkMgrEntity laserEntity = new BattleLaserMineAtkMgrEntity(entityData);
					laserEntity.nodeParam = param;
					laserEntity.Create();
					battleEntityProxy.AddAtkEntityNextFrame(entityData.id, laserEntity);
				} else {
					var attacthEntity = new BattleLaserCryLinkAtkMgrEntity(entityData);
					attacthEntity.nodeParam = param;
					attacthEntity.Create();
					battleEntityProxy.AddAtkEntityNextFrame(entityData.id, attacthEntity);
				}
			}
		}

		private void Attack() {
			BTreeInput input = GetInput();
			GeometryEntitySkill skill = input.skill;
			var relEntity1 = battleEntityProxy.GetEntity(input.relEntityId);
			int groupIndex = relEntity1.entityData.groupIndex;
			int targetNum = skill.GetTargetNum();
			int fixSkillCD = skill.GetSkillParamsInt("fixSkillCD", 0);
			// A stored fixSkillCD is passed negated to ChangeSkillExtraAtkSpeed and then reset to
			// 0, so each stored value is applied only once; a value of 0 changes nothing.
			if (fixSkillCD != 0) {
				skill.bindEntity.ChangeSkillExtraAtkSpeed(skill.skillId, 0, 0, -fixSkillCD);
			}
			skill.SetSkillParamsInt("fixSkillCD", 0);	//怒兽
			
			//获取目标
			FindData data = FindDataPool.Get();
			data.rangeParam = skill.GetAtkRange();
			data.baseConfig = skill.GetBaseConfig();
			data.levConfig = skill.GetConfig();
			data.SetEntity(relEntity1);
			data.dmgRange = skill.GetDmgRange();
			data.skill = skill;
			data.targetNum = targetNum;
			data.priorityEliteAndBoss = true;
			var pos = relEntity1.GetPos();
			data.centerGrid = battleLevelProxy.PosToGrid(pos.x, pos.z);
			// The search gives elite and boss entities priority and is centred on the grid under
			// the caster.
			List<int> targets = GeometrySkillSelector.SkillFirstFindEntity(data);
			if (targets.Count == 0) {
				return;
			}
			//额外增加一个目标，用于反射相关怪物的额外目标
			int extraCryLinkNum = skill.GetSkillParamsInt("extraCryLinkNum", 0);
			int? mainTargetIndex = null;
			// The extra link adds one slot at the end, and mainTargetIndex holds the 1-based
			// number of that last slot.
			if (extraCryLinkNum > 0) {
				targetNum ++;
				mainTargetIndex = targetNum;
			}

			// Slots past the end of the found targets fall back to targets[0]. With targetNum 2,
			// extraCryLinkNum 1 and targets [A, B], the slots are A, B, A, and only the third slot
			// (i + 1 == 3) carries extraCryLinkNum; with targets [A], all three slots aim at A.
			for (int i = 0; i < targetNum; i++) {
				int target;
				if (i + 1 > targets.Count) {
					target = targets[0];
				} else {
					target = targets[i];
				}
				var targetEntity = battleEntityProxy.GetEntity(target);
				if(targetEntity != null) {
					var entityData = new LaserCryLinkAtkMgrEntityData();
					entityData.entityType = BattleDefine.EntityType.btree;
					entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
					entityData.group = relEntity1.entityData.group;
					entityData.groupIndex = groupIndex;
					entityData.relId = input.relEntityId;
					entityData.skill = skill;
					entityData.skillId = skill.skillId;
					entityData.skillLev = skill.skillLev;
					entityData.attr = EntityData.CreateAtkEntityAttr();
					entityData.targetId = target;

					entityData.isEnergyAtk = input.isEnergyAtk;

					if (mainTargetIndex != null  && mainTargetIndex == i + 1) {
						entityData.extraCryLinkNum = extraCryLinkNum;
					}

					var attacthEntity = new BattleLaserCryLinkAtkMgrEntity(entityData);
					attacthEntity.nodeParam = param;
					attacthEntity.Create();
					battleEntityProxy.AddAtkEntity(entityData.id, attacthEntity);
				}
			}
		}
	}
}
