/*
 * Swaps two units instead of merging them. OnAwake hides both the last-grid and the selected-grid
 * units, asks battleFrameActionCtrl to exchange their grids, and releases the merge skill at the
 * last-grid unit. For base id 40003 with the TriggerSkillBefore nature it may also fire skill
 * 40307 and schedule a delayed removal. UpdateLogic either counts that delay down and then removes
 * the selected-grid unit, or kills the selected-grid unit on the next tick.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Mathematics;

namespace Game.Bussiness
{
	/*
	 * 高地作战分身单位互换后自删除AI
	*/
	public class HighlandUnitOppositeMoveDestroySelfAi : AIBase
    {
	    //合成时要释放的技能id
	    private int mergeSkillId;
	    //延迟删除时间
	    private int delayRemoveTime;
	    //是否延迟删除
	    private bool delayDestroy;
	    
        public override void OnAwake()
	    {
		    mergeSkillId = param.mergeSkillId;
		    AssertExUtils.IsTrue(mergeSkillId>0,"必须传入合成时要释放的技能id");
		    // Both units are looked up before the grid exchange. A missing unit is skipped when
		    // hiding, but the ids are still passed to ExchangeGrid.
		    var selfEntity = battleEntityProxy.GetEntity(param.lastGridUnionHeroId);
		    var otherEntity = battleEntityProxy.GetEntity(param.selectGridUnionHeroId);
		    if (selfEntity != null)
		    {
			    selfEntity.SetActive(false);
		    }

		    if (otherEntity != null)
		    {
			    otherEntity.SetActive(false);
		    }
		    
		    battleFrameActionCtrl.ExchangeGrid(param.lastGrid, param.selectGrid, 
			    param.lastGridUnionHeroId,param.selectGridUnionHeroId,param.groupIndex);
		    
		    // If the merge skill is missing, an error is logged and the extra-skill path is
		    // skipped, so delayDestroy stays false and UpdateLogic kills the selected-grid unit.
		    var relSkill = bindEntity.GetSkillById(mergeSkillId);
		    if (relSkill == null)
		    {
			    PrintUtils.LogErrorFormat("英雄[BaseId:{0}]不存在技能[SkillId:{1}]", bindEntity.entityData.baseId,mergeSkillId);
			    return;
		    }
		    List<int> targets = new List<int>();
		    targets.Add(param.lastGridUnionHeroId);
		    relSkill.Release(targets);
		    delayRemoveTime = 0;
		    int groupIndex = bindEntity.entityData.groupIndex;
		    int baseId = bindEntity.entityData.baseId;
		    // Only this base id with the TriggerSkillBefore nature can fire the extra skill and
		    // delay the removal.
		    if (baseId == 40003)
		    {
			    if (battleChessProxy.HasNatureByBaseId(groupIndex, baseId, HeroEnum.Nature.TriggerSkillBefore))
			    {
				    int skillId = 40307;
				    GeometryEntitySkill skill = bindEntity.GetSkillById(skillId);
				    if (skill != null)
				    {
					    int targetNum = skill.GetTargetNum();
					    FindData findDataOut = FindDataPool.Get();
					    findDataOut.rangeParam = skill.GetAtkRange();
					    findDataOut.baseConfig = skill.GetBaseConfig();
					    findDataOut.levConfig = skill.GetConfig();
					    findDataOut.SetEntity(bindEntity);
					    findDataOut.dmgRange = skill.GetDmgRange();
					    findDataOut.skill = skill;
					    findDataOut.targetNum = targetNum;
					    List<int> targetEntitys = GeometrySkillSelector.SkillFirstFindEntity(findDataOut);
					    // When targets are found, the unit becomes unselectable and hidden, and
					    // the skill starts from the last-grid unit's position.
					    if (targetEntitys.Count > 0)
					    {
						    bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);
						    ((BattleHeroEntity)bindEntity).HideOnMerge();
						    VInt3 otherUnionEntityPos = selfEntity.GetPos();
						    skill.SetBeginPos(new VInt3(otherUnionEntityPos.x,otherUnionEntityPos.y,otherUnionEntityPos.z));
						    skill.Release(targetEntitys);
						    // The delay is counted down by delta; for example, at delta 100 it
						    // ends on the 80th tick.
						    delayRemoveTime = 8000;
						    delayDestroy = true;
					    }
				    }
			    }
		    }
	    }

        public override void UpdateLogic(int delta)
	    {
		    if (delayDestroy)
		    {
			    delayRemoveTime -= delta;
			    if (delayRemoveTime <= 0)
			    {
				    // Clears the unselectable state set in OnAwake, then removes the selected-grid
				    // unit.
				    bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);
				    BattleBaseEntity otherUnionEntity = battleEntityProxy.GetEntity(param.selectGridUnionHeroId);
				    battleEntityProxy.RemoveEntity(otherUnionEntity);
				    return;
			    }
		    }
		    else
		    {
			    // Without a delayed removal, each tick kills the selected-grid unit.
			    DestroySelf();
		    }
	    }
	    
	    /*
		 * 销毁自己
		 */
	    private void DestroySelf()
	    {
		    // Resolves the selected-grid unit by id and kills it only if it still exists.
		    int unionId = param.selectGridUnionHeroId;
		    BattleBaseEntity battleEntity = battleEntityProxy.GetEntity(unionId);
		    if (battleEntity != null)
		    {
			    battleEntity.Die();
		    }
	    }
    }
}
