/*
 * Places extra heroes for the bound entity's group on randomly chosen free grids by queuing
 * PlaceRoleIntegrate frame actions. "英雄ID" picks the mode: a specific hero, -1 for repeated draws
 * from the whole roster, or otherwise a single random draw, which "不为自身" restricts to heroes other
 * than the entity's own. When the board has no free grid, OnFetchSelectHero refunds "返回" energy
 * instead of placing. OnUpdate can show a countdown, and the final OnDestroy clears it and creates
 * the "结束BUFFID" buffs.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using static Game.BussinessData.DT;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    public class DrawHeroBuff : BuffBase
    {
        /// <summary>
        /// True when the bound entity's group is the local player's; in that case refunded energy
        /// is also added to the displayed sp.
        /// </summary>
        private bool isMe = false;
        /// <summary>
        /// Set when "显示进度" returns non-null; it drives the countdown in OnUpdate and its reset in
        /// OnDestroy.
        /// </summary>
        private bool isShowCountDown = false;

        public override void OnAwake()
        {
            // Without a bound entity the buff removes itself.
            if (bindEntity == null)
            {
                SetRemove(true);
                return;
            }
            isMe = battlePvpProxy.IsMe(bindEntity.entityData.groupIndex);
            isShowCountDown = GetString("显示进度") != null;
        }

        protected override void OnUpdate(int delta)
        {
            // Shows the remaining interval fraction and the remaining executions. Example: a ratio
            // of 0.25 with maxExecuteNum 3 and execNum 1 shows 0.75 and 2.
            if (isShowCountDown && bindEntity.entityTop != null)
            {
                ((HeroEntityTopView)bindEntity.entityTop).ShowCountDown(1f - this.GetInterValTimeRatio(), this.maxExecuteNum - execNum);
            }
        }
        protected override bool OnExecute()
        {
            var entiytData = bindEntity.entityData as HeroEntityData;
            int groupIndex = bindEntity.entityData.groupIndex; 
            List<int> idList = null;
            // The draw pool is the entered list for the local group and the opponent pk list for
            // the other group.
            if (groupIndex == battlePvpProxy.groupIndex)
            {
                idList = battleProxy.enterRoleList;
            }
            else
            {
                idList = battlePvpProxy.pkRoleList;
            }
            // When lastStep is set the draw uses lastStep - 1, otherwise one below the current
            // step; the result is at least 1, e.g. step 3 gives 2.
            int heroStep = entiytData.lastStep;
            if (heroStep == 0)
            {
                heroStep = bindEntity.entityData.step - 1;
            }
            else
            {
                heroStep = heroStep - 1;
            }
            heroStep = Mathf.Max(heroStep, 1);
            int fightHeroId = 0;
            var heroId = GetInt("英雄ID");
            string mode = GetString("方式");
            if (heroId != 0 && heroId != -1) //指定
            {
                // The configured id is mapped to this group's hero id, and 0 means no match, which
                // logs and stops. The hero is then placed a random number of times within the "数量"
                // range, at step 0 unless "星级" overrides it.
                if (groupIndex == battlePvpProxy.groupIndex)
                {
                    fightHeroId = battleProxy.GetHeroIdByBaseId(heroId);
                }
                else
                {
                    fightHeroId = battlePvpProxy.GetHeroIdByBaseId(heroId);
                }

                if (fightHeroId == 0)
                {
                    PrintUtils.LogError("不知道为啥抽不到");
                    return true;
                }
                var numberArray = ConfigUtils.GetParamIntArray(configParam, "数量");
                int number = BattleHelper.Random(numberArray[0], numberArray[1]);
                for (int i = 0; i < number; i++)
                {
                    this.OnFetchSelectHero(fightHeroId, groupIndex, 0, 0);
                }
            }
            else if (heroId != 0 && heroId == -1) //精灵无上限抽
            {
                // Each placement draws from the whole pool on its own, so the same hero can be
                // placed more than once.
                var numberArray = ConfigUtils.GetParamIntArray(configParam, "数量");
                int number = BattleHelper.Random(numberArray[0], numberArray[1]);
                for (int i = 0; i < number; i++)
                {
                    int index = BattleHelper.Random(0, idList.Count);
                    fightHeroId = idList[index];
                    if (fightHeroId == 0)
                    {
                        PrintUtils.LogError("不知道为啥抽不到");
                        return true;
                    }
                    this.OnFetchSelectHero(fightHeroId, groupIndex, 0, 0);
                }
            }
            else  //随机
            {
                if (!string.IsNullOrEmpty(mode) && mode == "不为自身")
                {
                    // The entity's own hero id is looked up so that the loop below can redraw
                    // until a different hero comes up.
                    var baseId = bindEntity.entityData.baseId;
                    if (groupIndex == battlePvpProxy.groupIndex)
                    {
                        fightHeroId = battleProxy.GetHeroIdByBaseId(baseId);
                    }
                    else
                    {
                        fightHeroId = battlePvpProxy.GetHeroIdByBaseId(baseId);
                    }
                    // With at most one hero in the pool no other hero can come up and the loop
                    // below would not end, so the draw stops here.
                    if (idList.Count <= 1)
                    {
                        PrintUtils.LogError("多带几个英雄吧");
                        return true;
                    }
                    int index;
                    int fightHeroIdTemp;
                    do
                    {
                        index = BattleHelper.Random(0, idList.Count - 1);
                        fightHeroIdTemp = idList[index];
                    } while (fightHeroIdTemp == fightHeroId);
                    
                    fightHeroId = fightHeroIdTemp;

                    // With 触发技能, the skill is added at the entity's step if missing. The skill
                    // currently held in rel_skill is broken, and the new skill is marked
                    // releasable.
                    int calcTriggerSkill = GetInt("触发技能");
                    if (calcTriggerSkill != 0)
                    {
                        int skillId = calcTriggerSkill;
                        int skillStep = bindEntity.entityData.step;
                        var geometrySkill = bindEntity.GetSkillById(skillId);
                        if (geometrySkill == null)
                        {
                            geometrySkill = new GeometryEntitySkill(skillId, skillStep, bindEntity);
                            bindEntity.AddSkill(geometrySkill);
                            bindEntity.SortSkills();
                        }
                        //解决临时技能未执行问题,直接让当临时技能  
                        int relSkillId = bindEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                        var oldSkill = bindEntity.GetSkillById(relSkillId);
                        if (oldSkill != null)
                        {
                            oldSkill.RelBreak();
                        }
                        geometrySkill.SetCanRel(true);
                    }

                    // In this branch heroStep is passed as initLev and "BUFFID" as the buff id.
                    return OnFetchSelectHero(fightHeroId, groupIndex, heroStep, GetInt("BUFFID"));
                }
                else
                {
                    // Default case: one random pool hero placed at heroStep, with no buff.
                    int index = BattleHelper.Random(0, idList.Count);

                    fightHeroId = idList[index];
                    if (fightHeroId == 0)
                    {
                        PrintUtils.LogError("不知道为啥抽不到");
                        return true;
                    }

                    OnFetchSelectHero(fightHeroId, groupIndex, heroStep, 0);
                }
            }
            return true;
        }


        private void EffectCallback(GameObject effect, object param)
        {
            // Writes the refunded amount as "+N" into the loaded effect's texiao/TextMesh node;
            // for example, 5 shows "+5".
            var stepAdd = (int)param;
            string content = "+" + stepAdd.ToString();
            CustomUnityUtils.SetTextMesh(effect.transform, "texiao/TextMesh", content);
        }

        /// <summary>
        /// 强制抽卡
        /// </summary>
        protected bool OnFetchSelectHero(int heroId, int groupIndex, int initLev, int buffId)
        {
            battleProxy.GetGroupIndexRoleAttr(groupIndex, heroId);
            // Grid 0 means no free place. The "返回" energy then goes to the group's AI sp, and also
            // to the local sp when isMe is set. "特效ID", if present, shows the amount, and false is
            // returned without placing.
            var targetGird = GetRandomAvailablePlaceGrid(groupIndex);
            PrintUtils.LogFormat("获取到的目标格子[{0}]",targetGird);
            if (targetGird == 0)
            {
                int addEnergyValue = GetInt("返回");
                if (addEnergyValue != 0)
                {
                    battleAiCtrl.AddSp(bindEntity.entityData.groupIndex, addEnergyValue);
                    if (isMe)
                    {
                        battleProxy.ChangeExistSp(addEnergyValue);
                    }
                    int fxId = GetInt("特效ID");
                    if (fxId != 0)
                    {
                        var pos = bindEntity.GetRenderPos();
                        var effect = new SceneEffect(bindEntity.entityData.groupIndex);
                        effect.SetLoadedCallback(EffectCallback, addEnergyValue);
                        effect.Play(pos, fxId);
                        EffectManager.Instance.AddHostingEffect(effect);
                    }
                }
                return false;
            }
            int step = initLev;
            // "星级" [min, max] replaces initLev with a random step in that range.
            var randStepList = ConfigUtils.GetParamIntArray(configParam, "星级");
            if (randStepList != null)
            {
                step = BattleHelper.Random(randStepList[0], randStepList[1]);
            }
            int buffSpecialType = 0;
            int buffSpecialValue = 0;
            var entityId = ConfigUtils.GetParamInt(param, "entityId");
            var entity = entityId != 0 ? battleEntityProxy.GetEntity(entityId) : bindEntity;
            var entityData = entity.entityData as HeroEntityData;
            // Same lookup as DelayOpBuff.GetBuffData: the last special attribute whose targets
            // include buffId sets both the type and the value.
            if (buffId != 0 && entityData.specialAttr != null)
            {
                foreach (var skillAttr in entityData.specialAttr)
                {
                    var target = skillAttr.target;
                    foreach (int targetObj in target)
                    {
                        if (targetObj == buffId)
                        {
                            buffSpecialType = skillAttr.way;
                            buffSpecialValue = skillAttr.value;
                        }
                    }

                }
            }
            // The placement is queued as a frame action marked as placed during battle.
            var placeRoleIntegrateFrameAction = new PlaceRoleIntegrateFrameAction();
            placeRoleIntegrateFrameAction.groupIndex = groupIndex;
            placeRoleIntegrateFrameAction.heroId = heroId;
            placeRoleIntegrateFrameAction.grid = targetGird;
            placeRoleIntegrateFrameAction.isPlaceBattleing = true;
            placeRoleIntegrateFrameAction.step = step;
            placeRoleIntegrateFrameAction.drawSource = 4;
            placeRoleIntegrateFrameAction.buffId = buffId;
            placeRoleIntegrateFrameAction.buffSpecialType = buffSpecialType;
            placeRoleIntegrateFrameAction.buffSpecialValue = buffSpecialValue;
            battleFrameActionCtrl.PlaceRoleIntegrate(placeRoleIntegrateFrameAction);
            return true;
        }

        /// <summary>
        /// 跟当前可用可上阵格子列表的随机一个格子
        /// </summary>
        protected int GetRandomAvailablePlaceGrid(int groupIndex)
        {
            // Returns one random free grid of the group, or 0 when none is free; callers treat 0
            // as a full board.
            var availableGridList = battleLevelProxy.GetAvailablePlaceGrid(groupIndex);
            if (availableGridList.Count > 0)
            {
                int index = BattleHelper.RandomHero(0, availableGridList.Count);
                return availableGridList[index];
            }
            else
            {
                return 0;
            }
        }

        protected override void OnDestroy()
        {
            // Only after the final execution: the countdown is cleared and each 结束BUFFID buff is
            // created with no params.
            if (IsMaxExecNum()) //最后一次执行
            {
                if (isShowCountDown && bindEntity.entityTop != null)
                {
                    ((HeroEntityTopView)bindEntity.entityTop).ShowCountDown(0f, 0);
                }
                List<int> prefabIds = ConfigUtils.GetParamIntArray(configParam, "结束BUFFID");
                if (prefabIds != null)
                {
                    foreach (int id in prefabIds)
                    {
                        Create(id, bindEntity, null, false);
                    }
                }


            }

        }
    }
}
