/*
 * Drives a summoned mount that picks a target, walks a custom route to it and releases skills.
 * UpdateLogic waits while a skill is being released. While a target exists, it switches to the
 * nearest rampart after needChangeTargetTime if that rampart stands in a different grid. It calls
 * RecoverMove when the target is missing, unselectable or out of reach. RecoverMove chooses a
 * target, or a random grid to wander to, and then either stops the unit or gives a customized
 * route to a MoveAutoAi. TargetNotInRange and RecoverMove share isMoveDownGrid and deltaZ to
 * handle chasing one grid below a target.
 */
using System.Collections.Generic;
using Unity.Mathematics;
using UnityEngine;

namespace Game.Bussiness
{
	/// <summary>
	/// 座骑鹦鹉的AI
	/// </summary>
	public class MountParrotUnitAi : AIBase
	{
		/// <summary>
		/// 0 means no target; the value is reset after every skill release so the next tick looks
		/// again.
		/// </summary>
		public int targetEntityId;
		
		// 主技能
		private GeometryEntitySkill mainSkill;
		
		/// <summary>
		/// 需要换目标的时间间隔
		/// </summary>
		private int needChangeTargetTime;
		
		/// <summary>
		/// 当前需要换目标的时间
		/// </summary>
		private int curNeedChangeTargetTime;
		
		/// <summary>
		/// 在攻击的时候换边需要记录一下面向和位置
		/// </summary>
		private VInt3 atkForward;
		
		/// <summary>
		/// 移动到最小格子的随机值
		/// </summary>
		private int? moveRandomGrid;

		/// <summary>
		/// 是否需要移动至下一格的格子
		/// </summary>
		private bool isMoveDownGrid;

		/// <summary>
		/// 下一格刚好挡住敌人
		/// </summary>
		private int deltaZ;
		
		public override void OnAwake()
		{
			targetEntityId = 0;
			var config = ((BattleNpcEntity)bindEntity).heroSummonUnitConfig;
			int mainSkillId = config.main_skill_id;
			mainSkill = bindEntity.GetSkillById(mainSkillId);
			// The re-target interval, in the same units as delta.
			needChangeTargetTime = 1000;
			curNeedChangeTargetTime = needChangeTargetTime;
		}

		public override void UpdateLogic(int delta)
		{
			//技能释放期间就不能再释放技能
			if (bindEntity.IsState(BattleDefine.EntityState.rel_skill))
			{
				return;
			}
			
			BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetEntityId);
			
			// True only for a target that exists but can no longer be chosen for an attack.
			bool targetNotCanSelect = targetEntity != null && !FindEntityUtils.IsCanSelect(targetEntity, FindEntityDefine.OperateType.atk);

			if (targetEntity != null)
			{
				// The countdown runs only while a target exists. From 1000 at delta 100, it drops
				// below zero on the 11th tick.
				curNeedChangeTargetTime -= delta;
				if (curNeedChangeTargetTime < 0)
				{
					//寻找最近的城墙
					BattleBaseEntity nearRampart = battleMonsterGridCtrl.FindRampartSelfLatelyDis(bindEntity, true);
					// The unit re-targets only when the nearest rampart is in a different grid;
					// otherwise the timer stays negative and the check repeats each tick.
					if (nearRampart !=null && nearRampart.curGrid != targetEntity.curGrid)
					{
						curNeedChangeTargetTime = needChangeTargetTime;
						RecoverMove(nearRampart);
						return;
					}
				}
			}
			else
			{
				curNeedChangeTargetTime = needChangeTargetTime;
			}
			
			bool targetInRange = true;
			if (targetEntity == null || targetNotCanSelect || TargetNotInRange(targetEntity))
			{
				if(targetNotCanSelect)
				{
					// An unselectable target is passed as null so that RecoverMove searches for
					// the nearest rampart instead.
					targetEntity = null;
				}
				RecoverMove(targetEntity);
				targetInRange = false;
			}
			
			// Read again because RecoverMove may have changed or set targetEntityId.
			targetEntity = battleEntityProxy.GetEntity(targetEntityId);
			if (targetEntity == null)
			{
				targetEntityId = 0;
			}
			
			GeometrySkillFindResult skillFindResult = GeometrySkillSelector.GetRelSkill(bindEntity, 0,targetEntityId, false);
			GeometryEntitySkill relSkill = skillFindResult.skill;
			List<int> targets = skillFindResult.entitys;
			if (relSkill != null)
			{
				// Skills fire only when the target is in range, except skill 50512, which fires
				// whenever it is chosen.
				if (targetInRange || relSkill.skillId == 50512)
				{
					// Skill 50513 faces the unit toward a grid in a three-grid span (174–176 in
					// cooperate mode, 68–70 otherwise). Grids within 1500 on x of the unit are
					// skipped, and the grid with the smallest nonzero column offset to the target
					// wins. For offsets 2, 1, 0 the middle grid is chosen; if no grid qualifies,
					// the first grid is used.
					if (relSkill.skillId == 50513)
					{
						VInt3 enemyPos = targetEntity.GetPos();
						VInt3 unitPos = bindEntity.GetPos();
						int targetGrid = targetEntity.curGrid;
						int bindGrd = 0;
						int bindGridMid;
						int targetGridTemp;
						if (battleProxy.IsCooperate())
						{
							bindGridMid = 174;
							targetGridTemp = 176;
						}
						else
						{
							bindGridMid = 68;
							targetGridTemp = 70;
						}
						bindGrd = bindGridMid;
						//上中下几个格子取偏移值最小的
						int deltaGrid = 99;
						for (int bindGridTemp = bindGridMid; bindGridTemp <= targetGridTemp; bindGridTemp++)
						{
							int gridDir = BattleUtils.GetGridOffsetColRow(bindGridTemp,targetGrid).col;
							gridDir = math.abs(gridDir);
							VInt3 gridBindGridTempPos = battleLevelProxy.GetGridPosByXYZ(bindGridTemp);
							if (math.abs(unitPos.x - gridBindGridTempPos.x) < 1500)
							{
								continue;
							}
							if (gridDir > 0 && deltaGrid > gridDir)
							{
								deltaGrid = gridDir;
								bindGrd = bindGridTemp;
							}
						}
						// 获取目标格子的位置
						VInt3 gridPos = battleLevelProxy.GetGridPosByXYZ(bindGrd);
						// 记录面向
						atkForward = new VInt3(gridPos.x - enemyPos.x, 0, gridPos.z - enemyPos.z);
						if (bindEntity != null)
						{
							bindEntity.RotateToPos(new VInt3(gridPos.x, 0, gridPos.z));
						}

						relSkill.Release(targets);
						curNeedChangeTargetTime = needChangeTargetTime;
					}
					else
					{
						relSkill.Release(targets);
					}
					targetEntityId = 0;
				}
			}
			
			
		}

		/// <summary>
		/// Returns true for an unselectable target and false when there is no main skill. As a side
		/// effect, it updates curGrid from the unit's position.
		/// </summary>
		private bool TargetNotInRange(BattleBaseEntity targetEntity)
		{
			//暂时没有换目标的要求，直接排除已经有目标的怪物
			if (!FindEntityUtils.IsCanSelect(targetEntity, FindEntityDefine.OperateType.atk))
			{
				return true;
			}
			
			// 主技能有范围的才需要校验
			if (mainSkill == null)
			{
				return false;
			}
			VInt3 targetEntityPos = targetEntity.GetPos();
			VInt3 selfEntityPos = bindEntity.GetPos();
			bool targetNotInRange = true;
			bindEntity.curGrid = battleLevelProxy.PosToGrid(selfEntityPos.x,selfEntityPos.z);
			
			// 本来是需要移动至目标格子的补偿一格(坑怪是下一格进行攻击)
			if (isMoveDownGrid)
			{
				// The z gap to the target is compared with the gap saved on the previous call and
				// then stored in deltaZ.
				int targetZ = (targetEntityPos.z) - (selfEntityPos.z);
					
				// 允许多往前一点点，防止去判断下一格
				bool targetInRange = (math.abs(selfEntityPos.x - targetEntityPos.x) <= 800 && deltaZ <= 600);

				if (targetZ == deltaZ
				    && targetZ < 1000
				    && targetEntity.curGrid == bindEntity.curGrid)
				{
					// 再次判定下一格为其他格子的时候，如果已经走下一格了且当前格子有敌人也视为攻击
					targetInRange = true;
				}

				targetNotInRange = (!targetInRange);
				deltaZ = targetZ;
			}
			else
			{
				// Without a downward chase, the target is in range only when it is within 800 on x
				// and in the same grid.
				targetNotInRange = math.abs(selfEntityPos.x - targetEntityPos.x) > 800
				                  || targetEntity.curGrid != bindEntity.curGrid;
			}
			return targetNotInRange;
		}
		
		/// <summary>
		/// 恢复移动
		/// </summary>
		/// <param name="oldTargetEntity"></param>
		public void RecoverMove(BattleBaseEntity oldTargetEntity)
		{
			BattleNpcEntity battleMonsterEntity = (BattleNpcEntity) bindEntity;
			MonsterEntityData monsterEntityData = battleMonsterEntity.GetEntityData();
			int groupIndex = monsterEntityData.groupIndex;

			BattleBaseEntity targetEntity = oldTargetEntity ?? battleMonsterGridCtrl.FindRampartSelfLatelyDis(bindEntity, true);
			if (targetEntity == null)
			{
				// Once the unit stands on its chosen random grid, it stops there.
				if (this.moveRandomGrid.HasValue && this.moveRandomGrid == bindEntity.curGrid)
				{
					bindEntity.PlayAnim("stand");
					bindEntity.SetMovable(false);
					return;
				}

				// 站场的地方随机一个线路走(防止不新的线路出现超出第一格在前面)
				if (!this.moveRandomGrid.HasValue)
				{
					// The random grid is chosen once and kept until a real target appears.
					if (battleProxy.IsCooperate())
					{
						this.moveRandomGrid = BattleHelper.Random(198, 200);
					}
					else
					{
						this.moveRandomGrid = BattleHelper.Random(82, 88);
					}
				}
				
				int routeIndex = battlePvpProxy.SetSingleCustomizedRoute(groupIndex, battleMonsterEntity, 
					bindEntity.curGrid, this.moveRandomGrid.Value, out List<int> customizedRoutes);

				// The route and AI are updated only when a customized route came back; otherwise
				// the movement state is left as it was.
				if (customizedRoutes != null)
				{
					monsterEntityData.routeIndex = routeIndex;
					monsterEntityData.tempRouteIndex = 1;
					
					// 设置是自定义路径行走
					monsterEntityData.isCustomizedRoute = true;

					// An existing MoveAutoAi (id 1001) has its line changed; otherwise the route
					// state is set and a new MoveAutoAi starts at node 1.
					var ai = (MoveAutoAi)bindEntity.GetAI(1001);
					if (ai != null)
					{
						ai.ChangeAILine(routeIndex, bindEntity.curGrid,true);
					}
					else
					{
						RouteElement route = battleLevelProxy.GetLine(monsterEntityData.routeIndex);
						bindEntity.SetState(BattleDefine.EntityState.move_lineing, route);
						AiCreateParam param = new AiCreateParam();
						param.routeIndex = monsterEntityData.routeIndex;
						param.nodeIndex = 1;
						ai = (MoveAutoAi)AIBase.Create(AIDefine.NameToId.MoveAutoAi, bindEntity, param);
					}
					bindEntity.SetMovable(true);
				}
				return;
			}

			// 如果还没有走到就切换目标了，会出现抽搐的问题,双方持续攻击不谈条件
			targetEntityId = targetEntity.entityData.id;
			// A target already in range stops the unit instead of re-routing it.
			if (!TargetNotInRange(targetEntity))
			{
				bindEntity.PlayAnim("stand");
				bindEntity.SetMovable(false);
				return;
			}

			// 初始化目标格子随机
			this.moveRandomGrid = null;

			// 攻击目标保持是偏移点的格子
			Dictionary<int, bool> dicAllGrid = battleLevelProxy.dicGroupIndexUnlockGrid[bindEntity.entityData.groupIndex];
			VInt3 targetEntityPos = targetEntity.GetPos();
			VInt3 selfEntityPos = bindEntity.GetPos();
			int selfEntityGrid = battleLevelProxy.PosToGrid(selfEntityPos.x,selfEntityPos.z);
			int targetEntityGrid = battleLevelProxy.PosToGrid(targetEntityPos.x,targetEntityPos.z);
			this.isMoveDownGrid = false;
			//z和x坐标相等说明是在同一纵向格子目标在后，目标如果已经被怪物挡住说明其他怪物已经下坑，这个时候需要追一格
			if (selfEntityGrid == targetEntityGrid && 
			    targetEntityPos.z - selfEntityPos.z > 500)
			{
				targetEntityGrid = battleLevelProxy.GetGridByDir(targetEntityGrid, BattleDefine.Dir.down);
				this.isMoveDownGrid = true;
			}
			// If the route grid is in the group's unlocked-grid dictionary, the target's own grid
			// is used and the chase flag is cleared.
			if (dicAllGrid.ContainsKey(targetEntityGrid))
			{
				targetEntityGrid = targetEntity.curGrid;
				isMoveDownGrid = false;
			}
				
			int routeIndex2 = battlePvpProxy.SetSingleCustomizedRoute(groupIndex, battleMonsterEntity, 
				selfEntityGrid, targetEntityGrid, out List<int> customizedRoutes2);
			// 改变路线
			if (customizedRoutes2 != null)
			{
				monsterEntityData.routeIndex = routeIndex2;
				monsterEntityData.tempRouteIndex = 1;
					
				// 设置是自定义路径行走
				monsterEntityData.isCustomizedRoute = true;
					
				var ai = (MoveAutoAi)bindEntity.GetAI(1001);
				if (ai != null)
				{
					ai.ChangeAILine(routeIndex2, bindEntity.curGrid,true);
				}
				else
				{
					RouteElement route = battleLevelProxy.GetLine(monsterEntityData.routeIndex);
					bindEntity.SetState(BattleDefine.EntityState.move_lineing, route);
					AiCreateParam param = new AiCreateParam();
					param.routeIndex = monsterEntityData.routeIndex;
					param.nodeIndex = 1;
					ai = (MoveAutoAi)AIBase.Create(AIDefine.NameToId.MoveAutoAi, bindEntity, param);
				}
				bindEntity.SetMovable(true);
			}
		}

		/// <summary>
		/// 设置攻击的时候的方向
		/// </summary>
		/// <param name="forward"></param>
		public void SetAttackForward(VInt3 forward)
		{
			atkForward = forward;
		}

		/// <summary>
		/// 获取攻击的时候的方向
		/// </summary>
		/// <returns></returns>
		public VInt3 GetAttackForward()
		{
			return atkForward;
		}
	}
}
