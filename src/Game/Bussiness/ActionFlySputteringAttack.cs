/*
 * A behavior-tree action that launches flying strike entities once per run, either aimed at
 * enemies found by the skill's range search or dropped onto battlefield grid cells. OnUpdate calls
 * Attack on the first tick, and Attack works out the skill's start position, target count and
 * caster. It then hands off to SelectTarget when targetMode is 0 and to SelectGrid for any other
 * mode. Both selectors build one BattleFlySputteringAtkEntity per strike, register it with
 * battleEntityProxy and clear childFinish, and some strikes also get a companion effect entity
 * from CreateFollowEffect. Each strike entity receives this node as actionEntity, and childFinish
 * is public.
 */
namespace Game.Bussiness {
	using System.Collections.Generic;
	public class ActionFlySputteringAttack :BNodeAction{
		/// <summary>
		/// Guards Attack so it runs only once per run; OnReset clears it for the next run.
		/// </summary>
		private bool isAttack;
		/// <summary>
		/// OnUpdate sets this to true just before Attack, and every strike that gets created clears
		/// it, so it is still true afterwards only when Attack launched nothing.
		/// </summary>
		public bool childFinish;
		//目标模式， 0：敌人，1：全屏，2：rangeInfo
		private int targetMode;
		/// <summary>
		/// Read once in OnAwake; SelectTarget uses this cached value, while SelectGrid reads the
		/// moveSpeed param again for each strike.
		/// </summary>
		private int moveSpeed;
		public override void OnAwake () {
			base.OnAwake();
			targetMode = GetInt("targetMode");
			moveSpeed = GetInt("moveSpeed");
		}
		public override void OnReset() {
			isAttack = false;
			childFinish = false;
		}
		protected override BNodeState OnUpdate(int delta) {
			if(!isAttack) {
				childFinish = true;
				Attack();
				isAttack = true;
			}
			// With needWaitFinish set, the node stays running until something outside sets the
			// public childFinish flag, unless no strike was launched; without it, it succeeds in
			// the same tick it attacks.
			if(GetBool("needWaitFinish")) {
				if(childFinish) {
					return BNodeState.success;
				}
				return BNodeState.running;
			}
			return BNodeState.success;
		}

		private void Attack() {
			BTreeInput input = GetInput();
			var skill = input.skill;
			var beginPos = skill.GetBeginPos();
			// Without a start position no strike can be aimed, so nothing is launched and
			// childFinish stays true.
			if(beginPos== null) {
				return;
			}
			int targetNum = skill.GetTargetNum();

			// probTarget is a chance and bonus pair: when a roll from BattleHelper.Random(1, 100)
			// is at most probTarget[0], probTarget[1] extra targets are added; for [30, 2] and a
			// roll of 25, a skill target count of 3 becomes 5.
			List<int> probTarget = skill.GetSkillParamsArrayInt("probTarget");
			if(probTarget != null) {
				if(BattleHelper.Random(1, 100) <= probTarget[0]) {
					targetNum += probTarget[1];
				}
			}

			var atkRange = skill.GetAtkRange();
			int fireBoomCount = input.param.fireBoomCount;
			BattleBaseEntity relEntity = battleEntityProxy.GetEntity(input.relEntityId);
			if(relEntity == null) {
				return;
			}
			int groupIndex = relEntity.entityData.groupIndex;
			// Only mode 0 searches for enemies; every other value, 1 and 2 included, takes the
			// grid path.
			if(targetMode == 0) {
				SelectTarget(relEntity, beginPos, groupIndex, atkRange, skill, targetNum);
			} else {
				SelectGrid(relEntity, beginPos, groupIndex, atkRange, skill, targetNum, fireBoomCount);
			}
		}

		private void SelectGrid(BattleBaseEntity relEntity, VInt3 beginPos, int groupIndex, 
				BussinessData.RangeInfo atkRange, GeometryEntitySkill skill, int targetNum, int fireBoomCount) {

			int skillId = skill.skillId;
			int skillLev = skill.skillLev;
			//人物中心grid
			int gridCenter = battleLevelProxy.PosToGrid(beginPos.x, beginPos.z);
			if(gridCenter == 0) {
				return;
			}

			//筛选不能被打中的格子
			System.Func<int, bool> filterFunc = (int arg) => {
				//被君主站在的格子不能被打中
				var tmpEntity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(arg, groupIndex);
				return tmpEntity != null && tmpEntity.entityData.subType == BattleDefine.EntitySubType.hero_platform;
			};

			var isCooperate = battleProxy.IsCooperate();
			BussinessData.RangeInfo range = null;
			//轨道投弹  并且炸弹数量为0，则不受影响
			if(skillId == 40701 && fireBoomCount != 0) {
				range = new BussinessData.RangeInfo();
				range.type = BussinessData.RangeDefine.RangeType.Fixed;
				if(fireBoomCount <= 3) {
					range.SetRange(new BussinessData.DynamicValueInfo(
						BussinessData.DT.BattleData.data_chess_const[149].GetArrayArrayArrayInt()[0]));
				} else if(fireBoomCount > 3 && fireBoomCount <= 6) {
					range.SetRange(new BussinessData.DynamicValueInfo(
						BussinessData.DT.BattleData.data_chess_const[150].GetArrayArrayArrayInt()[0]));
				} else {
					range.SetRange(new BussinessData.DynamicValueInfo(
						BussinessData.DT.BattleData.data_chess_const[151].GetArrayArrayArrayInt()[0]));
				}
			} else {
				range = atkRange;
			}
			var atkData = battleAtkRangeCtrl.GetAtkDataInfoBySkill(groupIndex, gridCenter, skillId, skillLev, range);

			//大卫星
			if(skillId == 40701) {
				List<BattleAtkGridElement> atkGrids = atkData.atkGrids;
				List<BattleAtkGridElement> targetGrids = new List<BattleAtkGridElement>();
				foreach(var grid in atkGrids) {
					int gridVal = grid.grid;
					int col = battleLevelProxy.GetGridCol(gridVal);
					// && binds tighter than ||, so a cell passes when it fits either the
					// non-cooperative window (column 3 to 7, grid id at most 114) or the
					// cooperative one (column 3 to 11, grid id at most 288).
					if( !isCooperate && col > 2 && col < 8 && gridVal <= 114 || 
						isCooperate && col > 2 && col < 12 && gridVal <= 288) {
						if(!filterFunc(gridVal)) {
							targetGrids.Add(grid);
						}
					}
				}
				if(targetGrids.Count == 0) {
					// With no usable cell there is no strike, and childFinish keeps the true value
					// set in OnUpdate.
					return;
				}
				var transInfo = new SkillRelTransInfo();
				transInfo.posX = beginPos.x;
				transInfo.posY = beginPos.y;
				transInfo.posZ = beginPos.z;
				//打击目标，优先选择有敌人格子
				var gridAttrs = battleLevelProxy.GetAllGridAttr(groupIndex);
				var enemyGrids = new List<BattleAtkGridElement>();
				foreach(var grid in targetGrids) {
					if(gridAttrs[grid.grid].entitys.Count > 0) {
						enemyGrids.Add(grid);
					}
				}
				if(enemyGrids.Count == 0) {
					enemyGrids = targetGrids;
				}
				for(int i = 1; i <= targetNum; i++) {
					//随机目标格子
					int targetGrid = ((BattleAtkGridElement)BattleHelper.RandByWeight(enemyGrids)).grid;
					var gridPos = battleLevelProxy.GetGridPos(targetGrid);
					int posX = gridPos.x;
					int posZ = gridPos.z;
					int randomX = 0;
					int randomZ = 0;
					posX += randomX;
					posZ += randomZ;
					//攻击实体相关参数
					var entityData = new FlySputteringAtkEntityData();
					entityData.centerGrid = gridCenter;
					entityData.entityType = BattleDefine.EntityType.btree;
					entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
					entityData.group = relEntity.entityData.group;
					entityData.groupIndex = groupIndex;
					entityData.relId = relEntity.entityData.id;
					entityData.skill = skill;
					entityData.skillId = skill.skillId;
					entityData.skillLev = skill.skillLev;
					entityData.transInfo = transInfo;
					entityData.attr = new EntityAttrDataInfo();
					entityData.beginPos = beginPos;
					//目标天空高度
					entityData.targetPos = new VInt3(posX, beginPos.y, posZ);
					entityData.targetGrid = targetGrid;
					entityData.actionEntity = this;

					entityData.summonBaseId = GetInt("summonBaseId");
					var attacthEntity = new BattleFlySputteringAtkEntity(entityData);
					attacthEntity.nodeParam = param;
					//基础速度
					attacthEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
					//附加速度
					attacthEntity.InitAttr("add_move_speed", 0);
					attacthEntity.Create();
					battleEntityProxy.AddAtkEntity(entityData.id, attacthEntity);
					childFinish = false;
				}
			}
			//小卫星
			else {
				List<int> listenGrids = atkData.listenGrids;
				List<int> targetGrids = new List<int>();
				foreach(var gridVal in listenGrids) {
					int col = battleLevelProxy.GetGridCol(gridVal);
					if(!isCooperate && col > 2 && col < 8 && gridVal <= 114 || isCooperate && col > 2 && col < 12 && gridVal <= 288) {
						if(!filterFunc(gridVal)) {
							targetGrids.Add(gridVal);
						}
					}
				}
				int gridCount = targetGrids.Count;
				if(gridCount == 0) {
					return;
				}
				var transInfo = new SkillRelTransInfo();
				transInfo.posX = beginPos.x;
				transInfo.posY = beginPos.y;
				transInfo.posZ = beginPos.z;
				for(int i = 1; i <= targetNum; i++) {
					//轮询格子
					int targetIndex = (i % gridCount) == 0 ? gridCount : (i % gridCount);
					int targetGrid = targetGrids[targetIndex - 1];
					var gridPos = battleLevelProxy.GetGridPos(targetGrid);
					int posX = gridPos.x;
					int posZ = gridPos.z;
					//在格子随机一个选择坐标
					int randomX = BattleHelper.Random(0, 1600) - 800;
					int randomZ = BattleHelper.Random(0, 1600) - 800;
					posX += randomX;
					posZ += randomZ;
					//攻击实体相关参数
					var entityData = new FlySputteringAtkEntityData();
					entityData.centerGrid = gridCenter;
					entityData.entityType = BattleDefine.EntityType.btree;
					entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
					entityData.group = relEntity.entityData.group;
					entityData.groupIndex = groupIndex;
					entityData.relId = relEntity.entityData.id;
					entityData.skill = skill;
					entityData.skillId = skill.skillId;
					entityData.skillLev = skill.skillLev;
					entityData.transInfo = transInfo;
					entityData.attr = new EntityAttrDataInfo();
					entityData.beginPos = beginPos;
					//目标天空高度
					entityData.targetPos = new VInt3(posX, beginPos.y, posZ);
					entityData.targetGrid = targetGrid;
					entityData.actionEntity = this;

					entityData.summonBaseId = GetInt("summonBaseId");
					var attacthEntity = new BattleFlySputteringAtkEntity(entityData);
					attacthEntity.nodeParam = param;
					//基础速度
					attacthEntity.InitAttr("base_move_speed", GetInt("moveSpeed"));
					//附加速度
					attacthEntity.InitAttr("add_move_speed", 0);
					attacthEntity.Create();
					battleEntityProxy.AddAtkEntity(entityData.id, attacthEntity);
					childFinish = false;

					// Follow effects are made only when follow_effectId is nonzero, and only on
					// this path and in SelectTarget, never for skill 40701.
					if(GetInt("follow_effectId") != 0) {
						CreateFollowEffect(entityData, attacthEntity.addRate);
					}
				}
			}
		}
		
		private void SelectTarget(BattleBaseEntity relEntity, VInt3 beginPos, int groupIndex, 
				BussinessData.RangeInfo atkRange, GeometryEntitySkill skill, int targetNum) {
			SkillRelTransInfo transInfo = new SkillRelTransInfo();
			transInfo.posX = beginPos.x;
			transInfo.posY = beginPos.y;
			transInfo.posZ = beginPos.z;

			//获取目标
			List<int> targets = GeometrySkillSelector.SkillFindEntity(
				relEntity, atkRange, skill, transInfo, null,
				targetNum, BattleDefine.TargetPriorityType.none, BattleDefine.TargetType.none, 0
			);
			
			if(targets.Count <= 0) {
				FindListIntPool.Release(targets);
				return;
			}
			foreach(var target in targets) {
				var targetEntity = battleEntityProxy.GetEntity(target);
				// Ids whose entity can no longer be found are skipped without a strike.
				if(targetEntity != null) {
					var entityData = new FlySputteringAtkEntityData();
					entityData.entityType = BattleDefine.EntityType.btree;
					entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
					entityData.group = relEntity.entityData.group;
					entityData.groupIndex = groupIndex;
					entityData.relId = relEntity.entityData.id;
					entityData.skill = skill;
					entityData.skillId = skill.skillId;
					entityData.skillLev = skill.skillLev;
					entityData.transInfo = transInfo;
					entityData.attr = EntityData.CreateAtkEntityAttr();
					entityData.targetId = target;
					entityData.beginPos = beginPos;
					// Aims at the target's position at launch time; centerGrid is left unset on
					// this path.
					entityData.targetPos = targetEntity.GetPos();
					var attacthEntity = new BattleFlySputteringAtkEntity(entityData);
					attacthEntity.nodeParam = param;
					//基础速度
					attacthEntity.InitAttr("base_move_speed", moveSpeed);
					//附加速度
					attacthEntity.InitAttr("add_move_speed", 0);
					attacthEntity.Create();
					battleEntityProxy.AddAtkEntity(entityData.id, attacthEntity);
					childFinish = false;

					if(GetInt("follow_effectId") != 0) {
						CreateFollowEffect(entityData, attacthEntity.addRate);
					}
				}
			}
			FindListIntPool.Release(targets);
		}
		/// <summary>
		/// 生成跟随攻击实体
		/// </summary>
		private void CreateFollowEffect(FlySputteringAtkEntityData entityData, int addRate) {
			int groupIndex = entityData.groupIndex;
			// The follow entity copies the strike's owner, skill, transInfo and target, gets its
			// own id and links back to the strike through followId; addRate is read from the
			// strike after its Create has run, and attr goes through CloneUtils.Copytab.
			var followEntityData = new FlyAtkEffectEntityData();
			followEntityData.centerGrid = entityData.centerGrid;
			followEntityData.entityType = entityData.entityType;
			followEntityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
			followEntityData.group = entityData.group;
			followEntityData.groupIndex = groupIndex;
			followEntityData.relId = entityData.relId;
			followEntityData.skill = entityData.skill;
			followEntityData.skillId = entityData.skillId;
			followEntityData.skillLev = entityData.skillLev;
			followEntityData.transInfo = entityData.transInfo;
			followEntityData.attr = CloneUtils.Copytab(entityData.attr);
			followEntityData.targetPos = entityData.targetPos;
			followEntityData.targetId = entityData.targetId;
			followEntityData.followId = entityData.id;
			followEntityData.addRate = addRate;

			var followEntity = new BattleFlyAtkEffectEntity(followEntityData);
			followEntity.nodeParam = param;
			followEntity.Create();
			battleEntityProxy.AddAtkEntity(followEntityData.id, followEntity);
		}
	}
}
