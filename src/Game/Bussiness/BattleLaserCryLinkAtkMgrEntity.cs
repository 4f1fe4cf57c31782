/*
 * Drives a chain of laser hops. Create fixes the hop count, places the entity at the caster or at
 * the skill begin position, and spawns the first BattleLaserCryLinkAtkEntity toward the initial
 * target. After that, each elapsed attackInterval searches near the last hit position for one new
 * target, preferring ones not yet hit, and spawns the next hop. attackTargets and attackBeginPos
 * are parallel lists read at index attackCount by CreateLaser. The chain ends, firing
 * OnAtkEntityEnd, once attackCount exceeds linkNum or a search finds no usable target.
 */
namespace Game.Bussiness
{
	using System;
	using System.Collections.Generic;

	using Game.BussinessData;
	using Game.Logic;

	using UnityEngine;

	public class BattleLaserCryLinkAtkMgrEntity : BattleBaseAtkEntity
	{
		/// <summary>
		/// Hop targets; entry i pairs with attackBeginPos[i] and is consumed when attackCount
		/// equals i.
		/// </summary>
		private List<BattleBaseEntity> attackTargets = new List<BattleBaseEntity>();

		/// <summary>
		/// Number of extra hops after the first one created in Create.
		/// </summary>
		private int linkNum;

		/// <summary>
		/// Index of the current hop; 0 is the laser spawned in Create.
		/// </summary>
		private int attackCount;

		/// <summary>
		/// Id of the most recent target, which the search skips so the chain never hits the same
		/// entity twice in a row.
		/// </summary>
		private int curTargetId;

		private int linkAudioId;

		/// <summary>
		/// Position of the last target when it was chosen. It is the start of the next hop, the
		/// centre of the next search, and the point reported to OnAtkEntityEnd.
		/// </summary>
		private VInt3 lastAtkPos;

		private List<VInt3> attackBeginPos = new List<VInt3>();

		private int attackInterval;

		private BattleBaseEntity relEntity;

		/// <summary>
		/// Ids already hit, passed to the search as lowPriority.
		/// </summary>
		private HashSet<int> dicAttackTarget = new HashSet<int>();

		public BattleLaserCryLinkAtkMgrEntity(SkillEntityData entityData) : base(entityData)
		{
			this.isRemove = false;
		}

		protected override void __delete()
		{
			base.__delete();
		}
		public override void OnCompleteClean()
		{
			base.OnCompleteClean();
		}
		public override void Create()
		{
			GeometryEntitySkill skill = entityData.skill;
			int linkNumMin = this.GetInt("linkNumMin", 0);
			int linkNumMax = this.GetInt("linkNumMax", 0);
			// The random roll can be replaced by extraCryLinkNum and then raised by cryLinkNum.
			// For example, a roll of 3 replaced by an extra count of 5, plus a cryLinkNum of 2,
			// gives 7.
			this.linkNum = BattleHelper.Random(linkNumMin, linkNumMax);
			LaserCryLinkAtkMgrEntityData mgrData = (LaserCryLinkAtkMgrEntityData)this.entityData;
			if(mgrData.extraCryLinkNum > 0)
			{
				this.linkNum = mgrData.extraCryLinkNum;
			}
			if (GetBool("isChangeByParam"))
			{
				int cryLinkNum = skill.GetSkillParamsInt("cryLinkNum", 0);
				if (cryLinkNum != 0)
				{
					linkNum += cryLinkNum;
				}
			}
			this.CreateObject();
			this.relEntity = BattleBaseAtkEntity.battleEntityProxy.GetEntity(this.entityData.relId);
			VInt3 pos = this.relEntity.GetPos();
			// The caster's position is raised by 800 in Z, unless the skill is "攻击衍生" with a begin
			// position, in which case that position is used unchanged.
			int posZ = pos.z + 800;
			if(ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击衍生")
			{
				VInt3 beginPos = skill.GetBeginPos();
				if(beginPos != null)
				{
					pos = beginPos;
					posZ = pos.z;
				}
			}
			this.InitPos(pos.x, pos.y, posZ);
			this.curTargetId = this.entityData.targetId;
			BattleBaseEntity firstTarget = BattleBaseAtkEntity.battleEntityProxy.GetEntity(this.curTargetId);
			// The first target is used without a null check, so targetId must resolve to a live
			// entity.
			this.attackTargets.Add(firstTarget);
			this.attackBeginPos.Add(VInt3.Pop(pos.x, pos.y, posZ));
			this.dicAttackTarget.Add(this.curTargetId);
			this.linkAudioId = this.GetInt("linkAudioId", 0);
			this.lastAtkPos = firstTarget.GetPos();
			this.attackCount = 0;
			// Creates hop 0 from index 0 of both lists before any interval has elapsed.
			this.CreateLaser();
			this.attackInterval = this.GetInt("attackInterval", 0);
		}
		private void CreateObject()
		{
			BattleUtils.GetEmptyBound(entityData.groupIndex,out this.gameObject, out this.transform, out this.tposeTransform);
			if(DebugUtils.IS_DEBUG)
			{
				this.gameObject.name = string.Format("激光闪电链攻击管理实体.[释放ID.{0}][id.{1}]", this.entityData.relId, this.entityData.id);
			}
		}
		public override void UpdateLogic(int delta)
		{
			if(this.isRemove)
			{
				battleEventCtrl.OnAtkEntityEnd(null, this.entityData.relId, this.entityData.skill.skillId, this.lastAtkPos, false,this.entityData.isEnergyAtk);
				BattleBaseAtkEntity.battleEntityProxy.RemoveAtkEntity(this, true);
				return;
			}
			this.attackInterval -= delta;
			if(this.attackInterval < 0)
			{
				attackCount++;
				// For example, with linkNum 2, counts 1 and 2 each search, and count 3 ends the
				// chain, giving three lasers in total.
				if(attackCount > this.linkNum)
				{
					this.isRemove = true;
					return;
				}
				this.FindTarget();
				// Each search restarts the full interval, whether or not a target was found.
				this.attackInterval = GetInt("attackInterval", 0);
			}
		}
		private void FindTarget()
		{
			if(this.isRemove)
			{
				return;
			}
			GeometryEntitySkill skill = this.entityData.skill;
			SkillInfo skillConfig = BattleBaseAtkEntity.battleConfigProxy.Get_SkillData_data_skill_base(this.entityData.skillId);
			SkillLevInfo skillLevConfig = BattleBaseAtkEntity.battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(this.entityData.skillId, this.entityData.skillLev));

			// Moves this entity to the last hit, since the search is built around this entity
			// through SetEntity and GetForward.
			this.InitPos(lastAtkPos.x, lastAtkPos.y, lastAtkPos.z);
			// The pooled parameter is released right after the query; res is iterated after
			// release.
			FindEntityParam findEntityParam = FindEntityParamPool.Get();
			findEntityParam.targetType = (BattleDefine.TargetType)skillLevConfig.target_type;
			findEntityParam.targetNum = 1;
			findEntityParam.targetFilter = skill.GetTargetFilter();
			findEntityParam.SetEntity(this);
			findEntityParam.group = entityData.group;
			findEntityParam.skillId = entityData.skillId;
			findEntityParam.skillLev = entityData.skillLev;
			findEntityParam.atkType = (BattleDefine.AtkType)skillConfig.atk_type;
			findEntityParam.isBallistic = skillConfig.is_ballistic;
			findEntityParam.attrDmgType = skillConfig.dmg_type;
			findEntityParam.specSign = skillLevConfig.spec_sign;
			findEntityParam.targetPriorityType = BattleDefine.TargetPriorityType.spec_find_monster;
			findEntityParam.centerGrid = battleLevelProxy.PosToGrid(this.lastAtkPos.x, this.lastAtkPos.z);
			findEntityParam.lowPriority = dicAttackTarget;
			// These three skill ids use the configured priority_type instead of spec_find_monster.
			if(skill.skillId == 40404 || skill.skillId == 60023 || skill.skillId == 60034)
			{
				findEntityParam.targetPriorityType = (BattleDefine.TargetPriorityType)skillLevConfig.priority_type;
			}
			VInt3 forward = GetForward();
			findEntityParam.transInfo = new SkillRelTransInfo();
			findEntityParam.transInfo.posX = lastAtkPos.x;
			findEntityParam.transInfo.posY = lastAtkPos.y;
			findEntityParam.transInfo.posZ = lastAtkPos.z;
			findEntityParam.transInfo.dirX = forward.x;
			findEntityParam.transInfo.dirZ = forward.z;
			RangeInfo range = TryGetRange("range");
			List<int> res = GeometryFindEntity.GetEntityByRange(findEntityParam, range, FindEntityDefine.OperateType.atk);
			FindEntityParamPool.Release(findEntityParam);
			// Assumes the chain ends; the flag is cleared only when a usable target is appended
			// below.
			isRemove = true;
			foreach(int target_id in res)
			{
				// curTargetId is updated before the null check, so a vanished candidate still
				// replaces it.
				if (this.curTargetId == 0 || this.curTargetId != target_id)
				{
					this.curTargetId = target_id;
					BattleBaseEntity target = BattleBaseAtkEntity.battleEntityProxy.GetEntity(curTargetId);
					if(target != null)
					{
						this.isRemove = false;
						this.attackTargets.Add(target);
						attackBeginPos.Add(VInt3.Pop(this.lastAtkPos.x, this.lastAtkPos.y, this.lastAtkPos.z));
						this.dicAttackTarget.Add(curTargetId);
						this.lastAtkPos = target.GetPos();
						this.CreateLaser();
						// Exactly one hop is appended per search, keeping both lists one entry
						// longer than attackCount, so CreateLaser finds its index.
						break;
					}
				}
			}
		}
		private void CreateLaser()
		{
			LaserCryLinkAtkEntityData atkEntityData = new LaserCryLinkAtkEntityData();
			atkEntityData.entityType = BattleDefine.EntityType.btree;
			atkEntityData.id = BattleBaseAtkEntity.battleEntityProxy.GetEntityUniqueId(this.entityData.groupIndex);
			atkEntityData.group = this.entityData.group;
			atkEntityData.groupIndex = this.entityData.groupIndex;
			atkEntityData.relId = this.entityData.relId;
			atkEntityData.skill = this.entityData.skill;
			atkEntityData.skillId = this.entityData.skillId;
			atkEntityData.skillLev = this.entityData.skillLev;
			atkEntityData.relStep = this.relEntity.entityData.step;
			atkEntityData.attr = EntityData.CreateAtkEntityAttr();
			// Valid because every successful search appends one entry to both lists just before
			// this call.
			atkEntityData.targetEntity = this.attackTargets[this.attackCount];
			atkEntityData.beginPos = this.attackBeginPos[this.attackCount];
			atkEntityData.linkNum = this.linkNum;
			atkEntityData.attackCount = this.attackCount;
			atkEntityData.isEnergyAtk = entityData.isEnergyAtk;

			BattleLaserCryLinkAtkEntity atkEntity = new BattleLaserCryLinkAtkEntity(atkEntityData);
			atkEntity.nodeParam = this.nodeParam;
			atkEntity.Create();
			BattleBaseAtkEntity.battleEntityProxy.AddAtkEntityNextFrame(atkEntityData.id, atkEntity);
			// The link sound plays once per hop, subject to the PvP sound check.
			if(this.linkAudioId != 0) {
				if(battlePvpProxy.IsPlaySound(atkEntityData.groupIndex, this.linkAudioId))
				{
					CSSoundManager.Instance.PlaySkill(this.linkAudioId, false, false, false);
				}
			}
		}
	}
}
