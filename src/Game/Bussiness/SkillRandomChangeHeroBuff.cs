/*
 * Cycles the bound hero's displayed model through the other heroes of its troop while active, then
 * triggers the actual hero change through hit skills when the buff is destroyed. OnAwake stores
 * the entity data and group, prepares the rotation list through BeginRandomChangeTpose, creates
 * the optional "特效BUFFID" buff and sets the random_change_hero state. OnUpdate(float) advances a
 * timer, and UpdateRandomChangeTpose swaps the model to the next troop hero. OnDestroy stops the
 * cycle, calls BuffExecute and removes the effect buff. It clears the state only when no other
 * buff of the same type remains.
 */
using System.Collections.Generic;
using BattleDefine = Game.Bussiness.BattleDefine;
using BuffDefine = Game.Bussiness.BuffDefine;
using static Game.BussinessData.DT;
using UnityEngine;

namespace Game.Bussiness
{
    public class SkillRandomChangeHeroBuff : BuffBase
    {
        private bool showEffect;
        private EntityData entityData;

        private int changeTposeInterval;
        private int curChangeTposeInterval;
        /// <summary>
        /// Holds 0 before the first swap, a 1-based position into troopHeroList afterwards, and -1
        /// after destroy to stop the cycle.
        /// </summary>
        private int randomShowIndex;

        private List<int> troopHeroList;

        public override void OnAwake()
        {
            showEffect = false;
            entityData = bindEntity.entityData;
            groupIndex = entityData.groupIndex;

            BeginRandomChangeTpose();

            if (ExistsParam("特效BUFFID") && bindEntity != null)
            {
                BuffBase.Create(GetInt("特效BUFFID", 0), bindEntity, null, false);
            }

            bindEntity.SetState(BattleDefine.EntityState.random_change_hero, null);
        }

        protected override void __delete()
        {
            entityData = null;
            base.__delete();
        }


        public void BeginRandomChangeTpose()
        {
            changeTposeInterval = 132;
            curChangeTposeInterval = changeTposeInterval;

            randomShowIndex = 0;
            List<int> _troopHeroList = null;
            // Uses the own side's entry list when the group matches battlePvpProxy.groupIndex,
            // otherwise the opponent's pk list.
            if (groupIndex == battlePvpProxy.groupIndex)
            {
                _troopHeroList = battleProxy.enterRoleList;
            }
            else
            {
                _troopHeroList = battlePvpProxy.pkRoleList;
            }
            // Works on a copy, so removing the hero's own id leaves the proxy's list unchanged.
            troopHeroList = new List<int>(_troopHeroList);
            // The own id is removed only when the troop has more than one hero, so a single-hero
            // troop cycles through itself.
            if (troopHeroList.Count > 1)
            {
                var heroId = ((BattleHeroEntity)bindEntity).GetHeroId();
                for (int i = 0; i < troopHeroList.Count; i++)
                {
                    if (troopHeroList[i] == heroId)
                    {
                        troopHeroList.RemoveAt(i);
                        break;
                    }
                }
            }

            bindEntity.HideAllEffect();
            bindEntity.isHideAllEffect = false;
        }

        public void OnUpdate(float delta)
        {
            // The timer runs only while randomShowIndex is not negative, so setting it to -1 halts
            // the model swaps.
            if (randomShowIndex >= 0)
            {
                curChangeTposeInterval += (int)delta;
                // The remainder carries over after each swap. For example, with an interval of
                // 132, 100 plus 100 gives 200, so one swap happens and 68 is left. Because the
                // counter starts at the interval, the first positive delta swaps at once.
                if (curChangeTposeInterval > changeTposeInterval)
                {
                    curChangeTposeInterval -= changeTposeInterval;
                    UpdateRandomChangeTpose();
                }
            }
        }

        public void UpdateRandomChangeTpose()
        {
            // While the model is not loaded, no swap happens and the index does not advance, so
            // the next interval tries again.
            if (bindEntity.tpose.IsLoaded())
            {
                ++randomShowIndex;
                // The index wraps around; with 3 heroes it runs 1, 2, 3, 1 and so on.
                if (randomShowIndex > troopHeroList.Count)
                {
                    randomShowIndex = 1;
                }
                var npcbaseid = troopHeroList[randomShowIndex - 1];
                var baseData = battleConfigProxy.Get_HeroData_data_get_base(npcbaseid);
                AssertExUtils.IsNotNull(bindEntity.GetConfig(), "英雄配置不存在[{0}]", npcbaseid);
                List<int> chess_hero_start_step = BattleData.data_chess_const[11].GetArrayInt();
                // The max-step display applies at the troop start step read from
                // data_chess_const[11], for base id 30036 at step 2, or when isNBDog is set.
                bool showMaxStep = entityData.step == chess_hero_start_step[0] || npcbaseid == 30036 && entityData.step == 2 || ((HeroEntityData)entityData).isNBDog;

                var roleAttr = battleProxy.GetGroupIndexRoleAttrByBaseId(groupIndex, npcbaseid);
                int resId;
                int headId;
                int headBorderId;
                BattleUtils.GetHeroResourceData(baseData, roleAttr, showMaxStep, out resId, out headId, out headBorderId);
                bindEntity.ChangeTpose(resId, headId, headBorderId, 0);
            }
        }

        public void BuffExecute()
        {
            var heroAttr = battleChessProxy.GetHeroAttr(entityData.id);
            var _grid = battleChessProxy.GetHeroGrid(entityData.id);
            var _buffId = GetInt("BuffID", 0);
            var _buffId2 = GetInt("BuffID2", 0);

            // The hit skills come from the bound hero's own config. isIgnoreSelf and heroId are
            // passed along with both buff ids.
            int[] _hitSkill = ((HeroEntityData)entityData).config.hit_skills;

            var _triggerHitSkillParam = new TriggerHitSkillParam()
            {
                changeHero = true,
                tipTime = 100,
                buffId = _buffId,
                buffId2 = _buffId2,
                heroId = entityData.baseId,
                isIgnoreSelf = true,
            };
            battleFrameActionCtrl.TriggerHitSkill(entityData.id, _grid, groupIndex, _hitSkill, heroAttr.step, _triggerHitSkillParam);
        }

        protected override void OnDestroy()
        {
            // The cycle is stopped and the list dropped before the change is triggered, so no
            // further swap runs against it.
            randomShowIndex = -1;
            troopHeroList = null;
            BuffExecute();
            if (configParam.ContainsKey("特效BUFFID") && bindEntity != null)
            {
                BuffBase _phantomHideBuff = bindEntity.GetBuffById(GetInt("特效BUFFID", 0));
                if (_phantomHideBuff != null)
                {
                    _phantomHideBuff.SetRemove(true);
                }
            }
            // The random_change_hero state is cleared only when no other buff of the same
            // buff_type is still on the entity.
            if (!bindEntity.ExistSameTypeBuff(buffId, config.buff_type))
            {
                bindEntity.ClearState(BattleDefine.EntityState.random_change_hero);
            }
        }
    }
}
