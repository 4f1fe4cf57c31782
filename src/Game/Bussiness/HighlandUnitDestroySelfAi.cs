/*
 * Runs a hero's merge skill at the selected-grid unit, then kills the unit with
 * lastGridUnionHeroId once the skill has finished. OnAwake reads the merge skill id from param.
 * For base id 40003 with the TriggerSkillBefore nature, OnAwake may also fire skill 40307 and
 * start a delayed removal. UpdateLogic then follows one of two paths, chosen by the delayDestroy,
 * delayRemoveTime and isSkillReleased fields that OnAwake sets: it either counts the delay down,
 * or releases the merge skill once and waits for the rel_skill state to clear.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
	/*
	 * 高地作战分身单位自删除AI
	*/
	public class HighlandUnitDestroySelfAi : AIBase
    {
		//合成时要释放的技能id
	    private int mergeSkillId;
	    //合成技能是否已经释放
	    private bool isSkillReleased;
	    //已经完成的技能
	    private bool isSkillCompleted;
	    //合成技能
	    private GeometryEntitySkill relSkill;
	    //延迟删除时间
	    private int delayRemoveTime;
	    //是否延迟删除
	    private bool delayDestroy;
	    
        public override void OnAwake()
	    {
		    // The merge skill id comes from the creation param and is asserted to be positive;
		    // UpdateLogic later looks the skill up by this id.
		    mergeSkillId = param.mergeSkillId;
		    AssertExUtils.IsTrue(mergeSkillId>0,"必须传入合成时要释放的技能id");
		    isSkillReleased = false;
		    isSkillCompleted = false;
		    delayRemoveTime = 0;
		    int groupIndex = bindEntity.entityData.groupIndex;
		    int baseId = bindEntity.entityData.baseId;
		    // Only this base id with the TriggerSkillBefore nature takes the pre-merge skill path;
		    // for every other hero delayDestroy stays false and only the merge skill runs.
		    if (baseId == 40003)
		    {
			    if (battleChessProxy.HasNatureByBaseId(groupIndex, baseId, HeroEnum.Nature.TriggerSkillBefore))
			    {
				    int skillId = 40307;
				    GeometryEntitySkill skill = bindEntity.GetSkillById(skillId);
				    if (skill != null)
				    {
					    int targetNum = skill.GetTargetNum();
					    // The FindData is filled from the skill's range, configs, damage range and
					    // target count so that SkillFirstFindEntity searches targets as this skill
					    // would.
					    FindData findDataOut = FindDataPool.Get();
					    findDataOut.rangeParam = skill.GetAtkRange();
					    findDataOut.baseConfig = skill.GetBaseConfig();
					    findDataOut.levConfig = skill.GetConfig();
					    findDataOut.SetEntity(bindEntity);
					    findDataOut.dmgRange = skill.GetDmgRange();
					    findDataOut.skill = skill;
					    findDataOut.targetNum = targetNum;
					    List<int> targetEntitys = GeometrySkillSelector.SkillFirstFindEntity(findDataOut);
					    // Nothing changes unless at least one target is found; otherwise the
					    // normal merge path in UpdateLogic runs.
					    if (targetEntitys.Count > 0)
					    {
						    bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);
						    ((BattleHeroEntity)bindEntity).HideOnMerge();
						    BattleBaseEntity otherUnionEntity = battleEntityProxy.GetEntity(param.selectGridUnionHeroId);
						    // The skill starts from the selected-grid unit's position, or from
						    // this unit's own position when that entity is not found.
						    VInt3 otherUnionEntityPos = (otherUnionEntity ?? bindEntity).GetPos();
						    skill.SetBeginPos(new VInt3(otherUnionEntityPos.x,otherUnionEntityPos.y,otherUnionEntityPos.z));
						    skill.Release(targetEntitys);
						    // The delay is counted down by delta in UpdateLogic; for example, at
						    // delta 33 it reaches zero or below after 243 ticks (243 × 33 = 8019).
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
				    // Clears the unselectable state set in OnAwake before removing the last-grid
				    // unit.
				    bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);
				    BattleBaseEntity otherUnionEntity = battleEntityProxy.GetEntity(param.lastGridUnionHeroId);
				    battleEntityProxy.RemoveEntity(otherUnionEntity);
				    return;
			    }
		    }
		    // Once the merge skill is released, the unit waits for rel_skill to clear before
		    // dying. This is skipped while a delayed removal is pending, so that removal is
		    // handled by the branch above.
		    if (isSkillReleased)
		    {
			    if (!bindEntity.IsState(BattleDefine.EntityState.rel_skill) && !delayDestroy)
			    {
				    DestroySelf();
			    }
			    return;
		    }
		    
		    //技能释放期间就不能再释放技能
		    if (bindEntity.IsState(BattleDefine.EntityState.rel_skill))
		    {
			    return;
		    }
		    // The merge skill is aimed only at the selected-grid unit. Setting isSkillReleased
		    // right after means this runs on a single tick.
		    relSkill = bindEntity.GetSkillById(mergeSkillId);
		    List<int> targets = new List<int>();
		    targets.Add(param.selectGridUnionHeroId);
		    relSkill.Release(targets);
		    isSkillReleased = true;
	    }
	    
	    /*
		 * 销毁自己
		 */
	    public void DestroySelf()
	    {
		    // Kills the entity stored as lastGridUnionHeroId rather than the bound entity; if that
		    // id no longer resolves, nothing happens.
		    int unionId = param.lastGridUnionHeroId;
		    BattleBaseEntity battleEntity = battleEntityProxy.GetEntity(unionId);
		    if (battleEntity != null)
		    {
			    battleEntity.Die();
		    }
	    }
    }
}
