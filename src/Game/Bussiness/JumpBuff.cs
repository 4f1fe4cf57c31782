/*
 * Moves the bound entity in a straight line, either to a configured target grid (a jump) or away
 * from an attacker (a repel). OnAwake reads the config and removes the buff at once for entities
 * that must not be moved. For a repel it also scales `distance` by the target's resistances and
 * may fix a direction in `forward`. ReadyJump then puts the entity in the jump state and makes it
 * unmovable. The first OnUpdate builds one line MoveBase toward the computed target, and later
 * updates only drive it. OnMoveTargetComplete, called by that action, by OnDestroy or on early
 * exits, clears the state and removes the buff.
 */
using System;
using UnityEngine;

namespace Game.Bussiness
{
	public class JumpBuff : BuffBase
	{
		#region 生命周期
		protected override void __delete()
		{
			if (BattleDefine.isUseVIntPool && forward != null)
			{
				// When the pool is in use, the vector in `forward` is handed back and the
				// reference cleared, so it is not returned a second time.
				VInt3.Push(forward);
				forward = null;
			}
			base.__delete();
		}
		#endregion

		#region 对象池
		#endregion

		#region 继承方法
		public override void OnAwake()
		{
			// An entity that is being transmitted is never moved; the buff removes itself before
			// it reads any config.
			if (bindEntity.IsState(BattleDefine.EntityState.transmiting))
			{
				//传送中的不能执行击退
				SetRemove(true);
				return;

			}

			type = GetString("类型");
			distance = GetInt("数值");

			if (ConfigUtils.ExistsParam(param, "value")) {
				// A runtime "value" parameter takes precedence over the configured distance.
				distance = ConfigUtils.GetParamInt(param, "value");
			}

			//是否配置了时间
			if (ExistsParam("时间"))
			{
				jumpTime = GetInt("时间");
			}
			else
			{
				//如果配置了位移距离，时间就是距离除4
				if (distance != 0)
				{
					// With no configured time, the duration comes from the distance: 2000 gives
					// 500. With no distance either, the default of 500 is used. A runtime
					// "jumpTime" parameter overrides both.
					jumpTime = distance / 4;
				}
				else
				{
					jumpTime = 500;
				}
			}

			if(ConfigUtils.ExistsParam(param,"jumpTime"))
			{
				jumpTime = ConfigUtils.GetParamInt(param, "jumpTime");
			}

			isRepel = type == "击退";
			// Target filters run before any movement is set up, so filtered entities never enter
			// the jump state.
			if (GetString("目标类型") == "非BOSS" && FindEntityUtils.IsBoss(bindEntity))
			{
				SetRemove(true);
				return;
			}
			
			if (GetString("目标类型") == "非精英怪和BOSS" && FindEntityUtils.IsBossOrElite(bindEntity))
			{
				SetRemove(true);
				return;
			}

			if (isRepel)
			{
				if (battleProxy.IsSingleGoldDungeon()) {
					//如果是单人金币本，车头和车厢不受击退
					if (FindEntityUtils.IsCarHead(bindEntity) || FindEntityUtils.IsCarriage(bindEntity)) {
						SetRemove(true);
						return;
					}
				}
				if (battleProxy.IsRemnantEntity(bindEntity) && !ExistsParam("自身技能附带击退")) {
					SetRemove(true);
					return;
				}

				// ComputeControlRatio may shrink `distance` or remove the buff; on false it has
				// already called SetRemove, so this method only returns.
				if (!ComputeControlRatio())
				{
					return;
				}

				// A nonzero trigger distance makes the repel conditional on the target being
				// within that range of the attacker. A boss is always excluded in this mode.
				var triggerDistance = GetInt("触发距离");
				if (triggerDistance != 0)
				{
					if (FindEntityUtils.IsBoss(bindEntity)) {
						SetRemove(true);
						return;
					}
					var attackId = ConfigUtils.GetParamInt(param, "entityId");
					if (ConfigUtils.ExistsParam(param, "atkId"))
					{
						attackId = ConfigUtils.GetParamInt(param, "atkId");
					}
					if (ConfigUtils.ExistsParam(param, "atkEntity")) {
						// Attacker precedence is atkEntity over atkId over entityId; the same
						// order is used again in OnUpdate.
						attackId = ConfigUtils.GetParamEntity(param, "atkEntity").entityData.id;
					}
					var attackEntity = battleEntityProxy.GetEntity(attackId);
					if (attackEntity != null)
					{
						var vInt3 = attackEntity.GetPos();
						var vInt31 = bindEntity.GetPos();
						var offsetz = GetInt("距离偏移z");
						var targetz = vInt3.z + offsetz;
						// The push direction runs from the attacker, shifted on z by the
						// configured offset, to the target. It is taken from the pool and stored
						// in `forward`, which overrides the direction OnUpdate computes.
						var currentForward = VInt3.Pop(vInt31.x - vInt3.x, 0, vInt31.z - targetz);
						// If the target is level with or below the shifted attacker and the z
						// offset is at least half of x, the push becomes horizontal. For example,
						// x=300 and z=-200 gives 400>=300, so z becomes 0. With x=500 and z=-200,
						// the diagonal is kept.
						if (currentForward.z <= 0 && Math.Abs(currentForward.z) * 2 >= Math.Abs(currentForward.x))
						{
							currentForward.z = 0;
						}
						if (currentForward.z == 0 && currentForward.x == 0)
						{
							// A target exactly on the attacker's point would give a zero vector,
							// so it falls back to pushing along +x.
							currentForward.x = 1;
						}
						forward = currentForward;
						// Straight-line distance on the x/z plane; for offsets 300 and 400 it is
						// 500. If that exceeds the trigger distance, the repel is skipped.
						var disDiff = IntMath.Sqrt((vInt31.x - vInt3.x) * (vInt31.x - vInt3.x) + (vInt31.z - targetz) * (vInt31.z - targetz));
						if (disDiff > triggerDistance)
						{
							SetRemove(true);
							return;
						}
					}
					else
					{
						//攻击者不存在，说明人员死亡
						SetRemove(true);
						return;
					}
				}
				
				//鹦鹉坐骑使用其攻击朝向
				isParrotMount = ExistsParam("鹦鹉坐骑");
				if (isParrotMount)
				{
					var parrotUnitAi = (MountParrotUnitAi)bindEntity.GetAI(1020);
					if (parrotUnitAi != null && parrotUnitAi.targetEntityId != 0 && battleEntityProxy.GetEntity(parrotUnitAi.targetEntityId) != null)
					{
						// The parrot mount's own attack direction is used only while its AI has a
						// target that still exists.
						forward = parrotUnitAi.GetAttackForward();
					}
				}
				else if (ExistsParam("攻击者朝向"))
				{
					int atkId = ConfigUtils.GetParamInt(param, "entityId");
					if (ConfigUtils.ExistsParam(param, "atkId"))
					{
						atkId = ConfigUtils.GetParamInt(param, "atkId");
					}
					if (ConfigUtils.ExistsParam(param, "atkEntity")) {
						var cBattleBaseAtkEntity = ConfigUtils.GetParamAtkEntity(param, "atkEntity");
						if (cBattleBaseAtkEntity != null) {
							atkId = cBattleBaseAtkEntity.entityData.id;
						}
					}
					var atkEntity = battleEntityProxy.GetEntity(atkId);
					if (atkEntity != null)
					{
						// Uses the attacker's facing when it has the AI registered under 1020.
						var parrotUnitAi = atkEntity.GetAI(1020) as MountParrotUnitAi;
						if (parrotUnitAi != null)
						{
							forward = parrotUnitAi.GetAttackForward();
						}
					}
				}
			}

			if (ConfigUtils.ExistsParam(param, "forward"))
			{
				// An explicit "forward" parameter replaces any direction chosen above. OnUpdate
				// reads `forward` only in the repel branch.
				forward = ConfigUtils.GetParamVInt3(param, "forward");
			}

			ReadyJump();
		}

		public bool ComputeControlRatio() {
			
			// The first reduction uses the real resistance for this config's defense id. A value
			// of 1000 or more cancels the repel. A positive value scales the distance: with 300, a
			// distance of 2000 becomes 2000*700/1000 = 1400. Both checks are skipped when the
			// repel comes from the entity's own skill.
			var resistReductionRatio = bindEntity.GetTotalAttr(BattleDefine.Attr.real_all_resist, config.defense_id);
			//最后的击退距离=108*（1-108控制抗性/1000）
			if (resistReductionRatio != 0)
			{
				if (resistReductionRatio >= 1000 && !ExistsParam("自身技能附带击退"))
				{
					SetRemove(true);
					return false;
				}
				if (resistReductionRatio > 0 && !ExistsParam("自身技能附带击退"))
				{
					distance = IntMath.Divide(distance * (1000 - (int)resistReductionRatio), 1000);
				}
			}

			
			if (GetInt("控制率") != 0) {
				var monster = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId"));
				// The ignore ratio starts from the attacking hero's config and is raised by the
				// configured ignore rate. In cross-server PvP, a configured 950 is replaced by
				// 800.
				var ratio = monster != null && monster.IsHero() ? ((BattleHeroEntity)monster).GetConfigData().ignore_resist_ratio : 0;
				if (GetInt("忽视抗控率") != 0)	{
					if (battleProxy.IsCrossPvp() && GetInt("忽视抗控率") == 950) {
						ratio += 800;
					}
					else {
						ratio += GetInt("忽视抗控率");
					}
				}
				int resist = 0;
				// Bosses and elites in cooperate or single missions with the elite parameter use
				// that fixed rate. All others use repel plus all resistance, reduced by the ignore
				// ratio: resist 400 with ratio 500 gives 200. A distance of 2000 then becomes
				// 1600.
				if (ExistsParam("精英怪控制率") && FindEntityUtils.IsBossOrElite(bindEntity) && (battleProxy.IsCooperate() || battleProxy.IsSingleMission())) {
					resist = GetInt("精英怪控制率");
				}
				else {
					resist = (int)bindEntity.GetTotalAttr(BattleDefine.Attr.repel_resist) + (int)bindEntity.GetTotalAttr(BattleDefine.Attr.all_resist);
					resist = IntMath.Divide(resist * (1000 - ratio), 1000);
				}
				if (resist >= 1000) {
					SetRemove(true);
					return false;
				}
				if (resist > 0) {
					distance = IntMath.Divide(distance * (1000 - resist), 1000);
				}
			}
			return true;
		}

		protected override bool OnExecute() {
			return true;
		}
		
		private void ReadyJump()
		{
			bindEntity.SetState(BattleDefine.EntityState.jump);
			//播放站立动作
			if (bindEntity.playAnimName != "run") {
				bindEntity.PlayAnim("stand");
			}

			//跳跃类型的目标格子必须存在；跳跃类型为击退时通过计算当前和目标点得出跳跃距离，与当前朝向得出朝向
			if (!isRepel)
			{
				targetGrid = ConfigUtils.GetParamInt(param, "targetGrid");
				// A jump needs a target grid; a repel computes its end point in OnUpdate instead.
				AssertExUtils.IsTrue(targetGrid != 0, "跳跃buff不存在目标格子");
			}

			// `jumping` gates OnUpdate and tells OnDestroy and OnReset that a move is in progress.
			jumping = true;

			if (!ExistsParam("不打断技能"))
			{
				bindEntity.BreakAllSkill();
			}

			//设置单位不可移动
			bindEntity.SetMovable(false);
		}
		
		protected override void OnUpdate(int delta)
		{
			// Nothing happens before ReadyJump or after completion has cleared `jumping`.
			if (!jumping)
			{
				return;
			}
			//第一次执行，生成跳跃动作
			if (jumpAction != null)
			{
				// Once the line action exists, every later update only advances it, and the target
				// is never recomputed.
				jumpAction.Update(delta);
				return;
			}
			var moveDistance = 0;

			var jumpSuccess = false;
			//得到当前坐标
			var currentPos = bindEntity.GetPos();
			//根据类型不同设置目标坐标
			var targetPos = new VInt3(0, 0, 0);
			
			if (isRepel)
			{
				//击退，需要先找到击退buff的释放者，直接通过距离把目标单位推到离自己更远的位置上
				int monsterId = ConfigUtils.GetParamInt(param, "entityId");
				if (ConfigUtils.ExistsParam(param, "atkId"))
				{
					monsterId = ConfigUtils.GetParamInt(param, "atkId");
				}
				if (ConfigUtils.ExistsParam(param, "atkEntity"))
				{
					monsterId = ConfigUtils.GetParamEntity(param, "atkEntity").entityData.id;
				}

				BattleBaseEntity monster = battleEntityProxy.GetEntity(monsterId);
				if (monster != null)
				{
					var vInt3 = monster.GetPos();
					// Direction sources are applied in order, and each later one overrides the
					// earlier. The order is: attacker-to-target, then the "方向" down or up setting,
					// then `forward`. If none applies, the move finishes immediately without
					// moving.
					currentForward.Set(currentPos.x - vInt3.x, 0, currentPos.z - vInt3.z);
					jumpSuccess = true;
				}

				
				if (GetString("方向") == "向下")
				{
					currentForward.Set(0, 0, -1);
					jumpSuccess = true;
				}
				else if (GetString("方向") == "向上")
				{
					currentForward.Set(0, 0, 1);
					jumpSuccess = true;
				}
				if (forward != null)
				{
					currentForward.Set(forward.x, forward.y, forward.z);
					jumpSuccess = true;
				}

				if (!jumpSuccess)
				{
					OnMoveTargetComplete();
					return;
				}

				moveDistance = distance;
				
				//计算方向向量，得到目标位置，再注意处理边界
				var gridHeight = battleLevelProxy.gridInfo.gridHeight;
				var bodyResize = 2000;

				var curGrid = battleLevelProxy.PosToGrid(currentPos.x, currentPos.z);
				
				// NormalizeTo scales the direction to the move distance, so adding its x and z to
				// the current position gives the end point.
				currentForward.NormalizeTo(moveDistance);
				targetPos.Set(currentPos.x + currentForward.x, currentPos.y, currentPos.z + currentForward.z);

				if (battleProxy.IsPvp() && targetPos.z > 42000) {
					// In PvP the target z is capped at 42000 before the grid lookup.
					targetPos.z = 42000;
				}

				//计算目标位置之间的路径，末尾格子可能因为被方块卡着，而无法到达最终目标位置
				var nextGrid = battleLevelProxy.PosToGrid(targetPos.x, targetPos.z);

				// A grid of 0 from PosToGrid means the start or end has no grid, and the repel is
				// dropped.
				if (curGrid == 0 || nextGrid == 0)
				{
					SetRemove(true);
					return;
				}

				var currColRow = battleLevelProxy.GetGridColRow(curGrid);
				var currCol = currColRow.col;
				var currRow = currColRow.row;
				var nextColRow = battleLevelProxy.GetGridColRow(nextGrid);
				var nextCol = nextColRow.col;
				var nextRow = nextColRow.row;
				var intersect = false;
				var increCol = nextCol >= currCol ? 1 : -1;
				var increRow = nextRow >= currRow ? 1 : -1;
				// Every grid in the column/row rectangle between the start and end grids is
				// tested, except the start grid itself. For example, start (2,3) and end (4,1)
				// checks columns 2..4 and rows 3..1. The scan stops at the first blocked grid.
				for (var col = currCol; increCol > 0 ? col <= nextCol : col >= nextCol; col += increCol)
				{
					for (var row = currRow; increRow > 0 ? row <= nextRow : row >= nextRow; row += increRow)
					{
						var checkGrid = battleLevelProxy.ColRowToGrid(col, row);
						if (checkGrid != curGrid)
						{
							intersect = IsCantMoveGrid(checkGrid);
							if (intersect) { break; }
						}
					}

					if (intersect) { break; }
				}

				if (intersect)
				{
					// When the path is blocked, the move is re-walked in steps of 100. Each step
					// is clamped to the scene borders. The last point before the first blocked
					// grid is kept in currentX/currentZ.
					var oldDis = moveDistance;
					moveDistance = 0;
					var currentX = 0;
					var currentZ = 0;
					var whileCount = 0;
					while (moveDistance < oldDis)
					{
						moveDistance += 100;
						currentForward.NormalizeTo(moveDistance);

						targetPos.Set(currentPos.x + currentForward.x, currentPos.y, currentPos.z + currentForward.z);

						// The x limits are pulled in by 2000 on each side. The top is lowered by
						// four grid heights in cooperate and three in the single gold dungeon, and
						// the bottom is raised by one grid height.
						var border = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - bodyResize;
						var left = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + bodyResize;
						var up = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
						if (battleProxy.IsCooperate())
							up -= gridHeight * 4;//协作实际场景可移动区域上限
						else if (battleProxy.IsSingleGoldDungeon())
							up -= gridHeight * 3;
						var down = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + gridHeight;
						
						if (targetPos.x < left)
						{
							targetPos.x = left;
						}
						else if (targetPos.x > border)
						{
							targetPos.x = border;
						}

						if (targetPos.z < down)
						{
							targetPos.z = down;
						}
						else if (targetPos.z > up)
						{
							targetPos.z = up;
						}

						int curTargetGrid = battleLevelProxy.PosToGrid(targetPos.x, targetPos.z);
						//有隐藏bug，如果一开始发生碰撞，导致可移动距离变为0并且不允许移动，但是最后一次循环会让目标点位置改为边界，造成了可移动
						if (IsCantMoveGrid(curTargetGrid))
						{
							break;
						}
						currentX = targetPos.x;
						currentZ = targetPos.z;

						whileCount++;
						//防止出现while循环报错，导致死循环
						if (whileCount > 40) {
							moveDistance = 0;
							break;
						}
					}

					// A zero in either coordinate is treated as no passable step, and the buff is
					// removed without moving.
					if (currentX != 0 && currentZ != 0)
					{
						targetPos.Set(currentX, targetPos.y, currentZ);
					}
					else
					{
						SetRemove(true);
						return;
					}
				}
			}
			else
			{
				//此时目标格子必须不是障碍
				if (IsCantMoveGrid(targetGrid) && !isParrotMount)
				{
					SetRemove(true);
					return;
				}

				//击退类型必须不是障碍，否则直接退出
				var gridInfo = battleLevelProxy.GetGridAttr(targetGrid, bindEntity.entityData.groupIndex);
				if (gridInfo == null)
				{
					//对齐
					OnMoveTargetComplete();
					return;
				}

				var gridPos = battleLevelProxy.GetGridPosByVint3(targetGrid);
				currentForward.Set(gridPos.x - currentPos.x, 0, gridPos.z - currentPos.z);
				// For a jump, the move distance is the length from the current position to the
				// target grid's position.
				moveDistance = currentForward.magnitude;

				targetPos.Set(gridPos.x, gridPos.y, gridPos.z);
			}
			


			//这里创建角色跳跃动作
			var createParam = new MoveBaseCreateParam();
			createParam.targetPos = targetPos;
			// For example, a distance of 2000 with a jumpTime of 500 gives time 500 and speed
			// 2000*1000/500 = 4000. With jumpTime 0, the time becomes distance/4.
			createParam.time = (jumpTime != 0) ? jumpTime : moveDistance / 4;
			createParam.speed = IntMath.Divide(moveDistance*1000, createParam.time);
			createParam.startScale = 1;
			createParam.endScale = 1;
			jumpAction = MoveBase.Create(MoveBaseType.line, bindEntity, createParam);
			// The action calls back into OnMoveTargetComplete when it finishes, which ends the
			// buff.
			jumpAction.onComplete = OnMoveTargetComplete;
			
			bindEntity.SetMovable(false);

			//方向改变（击退不改变，除非使用方向参数）
			if (!isRepel || (isRepel && ExistsParam("方向") && !ExistsParam("不重置方向")))
			{
				bindEntity.RotateToPos(targetPos);
			}
			if (ExistsParam("播放动作"))
			{
				bindEntity.ChangeAnimByBuff(GetString("播放动作"), GetInt("播放动作时间"));
			}

			// Rampart units are registered for per-move updates here and unregistered in
			// OnMoveTargetComplete.
			if (bindEntity.IsRampartStrategyUnit())
			{
				((BattleRampartStrategyEntity)bindEntity).SetUpdateMove(true);
				battleEntityProxy.AddUpdateMoveRampartUnit(bindEntity);
			}
		}
		
		private bool IsCantMoveGrid(int grid)
		{
			// A parrot mount ignores all obstacles.
			if (isParrotMount) {
				return false;
			}

			if (battleProxy.IsCooperate())
			{
				// In cooperate, a grid counts as blocked if either group 1 or group 2 cannot walk
				// it. Elsewhere, it is blocked if the entity's own group cannot walk it or it is a
				// hero platform of either side.
				return battleLevelProxy.IsCanWalkGrid(grid, 1) == false
					|| battleLevelProxy.IsCanWalkGrid(grid, 2) == false;
			}
			else
			{
				return battleLevelProxy.IsCanWalkGrid(grid, bindEntity.entityData.groupIndex) == false
					|| battleChessProxy.IsHeroPlatformByGrid(grid, 1)
					|| battleChessProxy.IsHeroPlatformByGrid(grid, 2);
			}
		}
		
		protected void OnMoveTargetComplete(BattleBaseEntity entity = null)
		{
			var groupIndex = bindEntity.entityData.groupIndex;
			if (bindEntity.IsRampartStrategyUnit())
			{
				((BattleRampartStrategyEntity)bindEntity).SetUpdateMove(false);
				battleEntityProxy.RemoveUpdateMoveRampartUnit(bindEntity);
			}

			// Dead entities and "isStopMove" both end the move without making the entity movable
			// again. Only "isStopMove" clears the jump state and re-enters the current grid.
			if (bindEntity.IsState(BattleDefine.EntityState.die) || ConfigUtils.ExistsParam(param, "isStopMove"))
			{
				jumping = false;
				if (jumpAction != null) {
					jumpAction.DeleteMe();
					jumpAction = null;
				}

				if (ConfigUtils.ExistsParam(param, "isStopMove"))
				{
					bindEntity.ClearState(BattleDefine.EntityState.jump);
					bindEntity.SetState(BattleDefine.EntityState.last_state_frame, BattleDefine.logicFrame);
					//这里需要校验一次当前所在格子，防止没有开始走路
					bindEntity.EnterNewGrid(bindEntity.curGrid, 0);
				}

				SetRemove(true);
				return;
			}

			// Outside cooperate, a boss also loses disable_move, and the change-line frame for its
			// group is recorded in PvP.
			if (FindEntityUtils.IsBoss(bindEntity) && battleProxy.IsCooperate() == false)
			{
				//走完boss解除霸体状态
				bindEntity.ClearState(BattleDefine.EntityState.disable_move);
				jumping = false;
				if (jumpAction != null)
				{
					jumpAction.DeleteMe();
					jumpAction = null;
				}
				SetRemove(true);
				bindEntity.ClearState(BattleDefine.EntityState.jump);
				bindEntity.SetState(BattleDefine.EntityState.last_state_frame, BattleDefine.logicFrame);
				bindEntity.SetMovable(true);
				battlePvpProxy.changeLineFrame[groupIndex] = BattleDefine.logicFrame;
				return;
			}
			// An NPC is flagged to change line after a normal finish. The action is then disposed,
			// and the entity leaves the jump state and becomes movable.
			if (bindEntity is BattleNpcEntity)
			{
				((BattleNpcEntity)bindEntity).changeLine = true;
			}
			jumping = false;
			if (jumpAction != null)
			{
				jumpAction.DeleteMe();
				jumpAction = null;
			}
			SetRemove(true);
			bindEntity.ClearState(BattleDefine.EntityState.jump);
			bindEntity.SetState(BattleDefine.EntityState.last_state_frame, BattleDefine.logicFrame);
			bindEntity.SetMovable(true);
		}
		
		protected override void OnDestroy()
		{
			//判断表现还没结束，再强制调用结束逻辑
			if (jumping && battleProxy.isBattle)
			{
				OnMoveTargetComplete();
			}
		}

		protected override void OnReset()
		{
			// Any running action is disposed and `jumping` cleared. The jump is then prepared
			// again with the distance and direction already computed; the next OnUpdate builds a
			// new action.
			if (jumping)
			{
				jumping = false;
				if (jumpAction != null)
				{
					jumpAction.DeleteMe();
					jumpAction = null;
				}
			}
			ReadyJump();
		}

		#endregion

		#region 变量

		private bool jumping;
		private MoveBase jumpAction;
		private int targetGrid;
		private bool isRepel;
		private string type;
		private int distance;
		/// <summary>
		/// Working vector for the direction that OnUpdate fills and scales in place.
		/// </summary>
		private VInt3 currentForward = new VInt3(0, 0, 0);
		/// <summary>
		/// Optional fixed direction set in OnAwake; when present in a repel it overrides every
		/// other direction source.
		/// </summary>
		private VInt3 forward = null;
		private int jumpTime;
		private bool isParrotMount;

		#endregion
	}
}
