/*
 * Drives a summoned mount using geometric range checks from the mount's position and facing.
 * UpdateLogic waits during skill release and stops the mount when its target is inside the 1500
 * separation circle. It calls RecoverMove when the target is missing, unselectable or outside the
 * 2000 circle. It then releases the chosen skill if the target is in range, or always for skill
 * 50502. RecoverMove falls back to the nearest rampart, stops when none is found or the target is
 * already in range, and otherwise routes toward the target's grid through MoveAutoAi.
 */
using System.Collections.Generic;
using Game.BussinessData;
using UnityEngine;

namespace Game.Bussiness
{
	/// <summary>
	/// 坐骑的AI
	/// </summary>
	public class MountUnitAi : AIBase
	{
		private int targetEntityId;
		
		// 主技能
		private GeometryEntitySkill mainSkill;
		
		// 分离技能范围
		private RangeInfo separateRange = new RangeInfo()
		{
			type = RangeDefine.RangeType.circle,
			radius = 1500
		};
		
		// 召唤对应技能范围
		private SkillRelTransInfo summonTransInfo = new SkillRelTransInfo();
		
		// 移动寻找目标的范围
		private RangeInfo circleRange = new RangeInfo()
		{
			type = RangeDefine.RangeType.circle,
			radius = 2000
		};
		
		// 是否需要替换目标
		private bool needChange;

		public override void OnAwake()
		{
			var config = ((BattleNpcEntity)bindEntity).heroSummonUnitConfig;
			int mainSkillId = config.main_skill_id;
			mainSkill = bindEntity.GetSkillById(mainSkillId);
		}

		public override void UpdateLogic(int delta)
		{
			//技能释放期间就不能再释放技能
			if (bindEntity.IsState(BattleDefine.EntityState.rel_skill))
			{
				return;
			}
			
			// Recomputed every tick: true only when the current target exists but can no longer be
			// attack-selected.
			needChange = false;
			BattleBaseEntity targetEntity = null;
			if (targetEntityId != 0)
			{
				targetEntity = battleEntityProxy.GetEntity(targetEntityId);
				needChange = targetEntity != null && !FindEntityUtils.IsCanSelect(targetEntity, FindEntityDefine.OperateType.atk);
			}
			
			//已经移动的话需要确认当前目标是否超出了自己的分离距离
			if (!TargetNotInRange(targetEntity, separateRange))
			{
				bindEntity.PlayAnim("stand");
				bindEntity.SetMovable(false);
			}

			bool targetInRange = true;
			if (targetEntity == null || needChange || TargetNotInRange(targetEntity, null))
			{
				// An unselectable target is passed as null so that RecoverMove picks the nearest
				// rampart instead.
				RecoverMove(needChange ? null : targetEntity);
				targetInRange = false;
			}

			GeometrySkillFindResult skillFindResult = GeometrySkillSelector.GetRelSkill(bindEntity, 0,targetEntityId, false);
			GeometryEntitySkill relSkill = skillFindResult.skill;
			List<int> targets = skillFindResult.entitys;
			if (relSkill != null)
			{
				// Skill 50502 is released even when the target is out of range.
				if (targetInRange ||relSkill.skillId == 50502 )
				{
					relSkill.Release(targets);
				}
			}
			
		}
		
		/// <summary>
		/// Returns true for an unselectable target and false when there is no main skill. Otherwise
		/// it tests the target's position against the given range, or against the 2000 circle when
		/// no range is given, centred on the mount along its forward direction.
		/// </summary>
		private bool TargetNotInRange(BattleBaseEntity targetEntity, RangeInfo rangeParam)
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
			
			if (rangeParam == null)
			{
				rangeParam = circleRange;
			}
			
			VInt3 targetEntityPos = targetEntity.GetPos();
			VInt3 selfEntityPos = bindEntity.GetPos();
			VInt3 selfEntityForward = bindEntity.GetForward();
			summonTransInfo.posX = selfEntityPos.x;
			summonTransInfo.posY = selfEntityPos.y;
			summonTransInfo.posZ = selfEntityPos.z;
			summonTransInfo.dirX = selfEntityForward.x;
			summonTransInfo.dirZ = selfEntityForward.z;
			return !GeometryFindEntity.IsInRange(targetEntityPos, rangeParam, summonTransInfo);
		}
		
		/// <summary>
		/// 恢复移动
		/// </summary>
		/// <param name="targetEntity"></param>
		public void RecoverMove(BattleBaseEntity targetEntity)
		{
			BattleNpcEntity battleMonsterEntity = (BattleNpcEntity) bindEntity;
			MonsterEntityData monsterEntityData = battleMonsterEntity.GetEntityData();
			if (targetEntity == null)
			{
				// Uses the nearest rampart when no target was passed.
				targetEntity = battleMonsterGridCtrl.FindRampartSelfLatelyDis(bindEntity,false);
			}

			if (targetEntity == null)
			{
				bindEntity.PlayAnim("stand");
				bindEntity.SetMovable(false);
				return;
			}

			// 如果还没有走到就切换目标了，会出现抽搐的问题,双方持续攻击不谈条件
			targetEntityId = targetEntity.entityData.id;
			if (!TargetNotInRange(targetEntity, null))
			{
				bindEntity.PlayAnim("stand");
				bindEntity.SetMovable(false);
				return;
			}
			
			// The route runs from the mount's grid to the target's grid, and it is applied only
			// when customizedRoutes is non-null.
			int routeIndex = battlePvpProxy.SetSingleCustomizedRoute(monsterEntityData.groupIndex, battleMonsterEntity, 
				bindEntity.curGrid, targetEntity.curGrid, out List<int> customizedRoutes);

			if (customizedRoutes != null)
			{
				monsterEntityData.routeIndex = routeIndex;
				monsterEntityData.tempRouteIndex = 1;
				
				// 设置是自定义路径行走
				monsterEntityData.isCustomizedRoute = true;
				
				// An existing MoveAutoAi (id 1001) has its line changed; otherwise the route state
				// is set and a new MoveAutoAi starts at node 1.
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
		}
	}
	
	/// <summary>
	/// 移动到特定格子
	/// </summary>
	public class TargetNodeGridParam
	{
		public int targetGrid;
		public int moveIndex;
	}
}
