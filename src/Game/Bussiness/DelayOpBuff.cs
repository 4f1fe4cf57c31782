/*
 * Runs one configured battle operation on the bound entity, chosen by the "方式" key in OnExecute:
 * cloning, star raises or drops, hero swaps, merges, adding or removing buffs, opening or dropping
 * chests, king life loss and several special modes. OnAwake marks the entity with delay_op, may
 * play a scene effect and reads an optional secondary "操作" action. OnUpdate fires that action
 * once, when the gap between needIntervalTime and intervalTime falls to the "操作时长" value.
 * OnDestroy clears delay_op and undoes states that some modes set. GetBuffData resolves the buff
 * ids and special-attribute values that several modes pass to the frame-action controller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.BussinessData;
using static Game.BussinessData.DT;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Game.Bussiness
{
    //延迟执行buff
    public class DelayOpBuff : BuffBase
    {
        /// <summary>
        /// Secondary action name from "操作"; null or empty turns the OnUpdate step off.
        /// </summary>
        private string action;
        /// <summary>
        /// From "操作时长": the action fires once needIntervalTime minus intervalTime is at or below
        /// this value.
        /// </summary>
        private int actionTime;
        /// <summary>
        /// Latch that keeps the secondary action to at most one run per buff instance.
        /// </summary>
        private bool isDoAction = false;

        public override void OnAwake()
        {
            // Without a bound entity the buff flags itself for removal and skips all setup.
            if (bindEntity == null)
            {
                SetRemove(true);
                return;
            }
            // delay_op stays set until OnDestroy clears it.
            bindEntity.SetState(BattleDefine.EntityState.delay_op);
            var renderPos = bindEntity.GetRenderPos();
            // A nonzero "场景特效ID" plays that effect at the entity's render position for its group.
            // When "特效缩放" is "实体", the effect is scaled on all three axes by the entity's
            // effectScale before EffectManager hosts it.
            if (GetInt("场景特效ID") != 0)
            {
                var effect = new SceneEffect(bindEntity.entityData.groupIndex);
                effect.Play(renderPos, GetInt("场景特效ID"));
                if (GetString("特效缩放") == "实体")
                {
                    float scale = bindEntity.effectScale;
                    effect.SetScale(scale, scale, scale);
                }
                EffectManager.Instance.AddHostingEffect(effect);
            }
            action = GetString("操作");
            actionTime = GetInt("操作时长");
        }

        protected override void OnUpdate(int delta)
        {
            // Example: needIntervalTime 3000 and actionTime 500 fire the action on the first
            // update where intervalTime is 2500 or more; isDoAction then blocks any repeat.
            if (!string.IsNullOrEmpty(action) && !isDoAction && (needIntervalTime - intervalTime <= actionTime))
            {
                if (action == "播放动作")
                {
                    // 播放动作 is refused for entities where IsRoleStrategy is true: an error is
                    // logged and the buff is removed instead.
                    if (bindEntity.IsRoleStrategy())
                    {
                        PrintUtils.LogErrorFormat("为啥主角会用buff播动作[buffId:{0}]", buffId);
                        SetRemove(true);
                        return;
                    }
                    else
                    {
                        // Animation name and duration come from the "播放动作" and "播放动作时间" keys.
                        bindEntity.ChangeAnimByBuff(GetString("播放动作"), GetInt("播放动作时间"));
                    }
                }
                else if (action == "添加Buff")
                {
                    // Creates the "操作BUFFID" buff on the same entity with no attach params.
                    Create(GetInt("操作BUFFID"), bindEntity, null, true);
                }
                isDoAction = true;
            }
        }

        protected override bool OnExecute()
        {
            // step and groupIndex are read from the bound entity before the mode dispatch, and
            // every path through this method returns true.
            int step = bindEntity.entityData.step;
            int groupIndex = bindEntity.entityData.groupIndex;
            string mode = GetString("方式");
            if (mode == "复制") 
            {
                // 复制 needs the selected hero in this group's role attributes; without it the buff
                // removes itself and nothing is cloned.
                int selectHeroId = ConfigUtils.GetParamInt(param, "selectHeroId");
                if (battleProxy.GetGroupIndexRoleAttr(groupIndex, selectHeroId) == null)
                {
                    SetRemove(true);
                    return true;
                }

                // Only the first value of BUFFID and of BUFFID2 is used. Both go to GetBuffData as
                // a two-element array, so calcBuffId2 ends up holding the BUFFID2 value.
                int buffId = ConfigUtils.GetParamIntArray(configParam, "BUFFID")[0];
                int buffId2 = ConfigUtils.GetParamIntArray(configParam, "BUFFID2")[0];

                var calcBuffIds = new int[2] {buffId, buffId2};
                GetBuffData(calcBuffIds, out int calcBuffId, out int calcBuffSpecialType, out int calcBuffSpecialValue, out int calcBuffId2);

                // The source union id, hero id and step for the clone come from the runtime param
                // dictionary, not from configParam.
                battleFrameActionCtrl.CloneTarget(ConfigUtils.GetParamInt(param, "lastGridHeroUnionId"), selectHeroId, ConfigUtils.GetParamInt(param, "selectHeroStep"), groupIndex, calcBuffId, calcBuffSpecialType, calcBuffSpecialValue, calcBuffId2);

            }
            else if (mode == "锁血")
            {
                // 锁血 only sets lock_hp; OnDestroy clears it only when "移除重置" exists.
                bindEntity.SetState(BattleDefine.EntityState.lock_hp);
            }
            else if (mode == "提高星级")
            {
                // The hero to upgrade is the one named by param targetId, while the cap check
                // below uses step, which was read from the bound entity.
                BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "targetId"));
                var paramBuffs = ConfigUtils.GetParamIntArray(configParam, "BUFFID").ToArray();
                // The first value of chess constant 11 serves as the star cap. When step already
                // equals it, nothing is queued.
                int step_limit = battleConfigProxy.Get_BattleData_data_chess_const(11).GetArrayInt()[0];
                if (step == step_limit)
                {
                    return true;
                }
                
                int addStepValue = 0;
                // 星级权重 holds [amount, weight] pairs, and a weighted draw picks the amount; without
                // that key the fixed "数值" is used.
                List<List<int>> _2dWeightList = GetInt2DList("星级权重");
                if (_2dWeightList != null)
                {
                    List<WeightElement> weightList = new List<WeightElement>();
                    foreach (var item in _2dWeightList)
                    {
                        weightList.Add(new WeightElement() { id = item[0], weight = item[1] });
                    }
                    addStepValue = BattleHelper.RandByWeight(weightList).id;
                }
                else
                {
                    addStepValue = GetInt("数值");
                }
                // Example: step 3 with a drawn amount of 2 gives 5, which the cap of 4 clamps to
                // 4.
                int targetStep = step + addStepValue;
                if (targetStep > step_limit)
                {
                    targetStep = step_limit;
                }          
                GetBuffData(paramBuffs, out int buffId1, out int buffSpecialType, out int buffSpecialValue, out int buffId2);
                // The target's own baseId is passed with the new step, so the hero stays the same
                // and only its star changes.
                battleFrameActionCtrl.AddAssignChangeHero(groupIndex, targetEntity.entityData.id, ((BattleHeroEntity)targetEntity).GetEntityData().baseId, targetStep, buffId1, buffSpecialType, buffSpecialValue, buffId2, true);
            }
            else if (mode == "任意合成")
            {
                // 任意合成 keeps all buff values at 0 unless BUFFID exists. The merge goes from step
                // to step + 1 between the param entityId and targetId entities.
                int buffId = 0;
                int buffSpecialType = 0;
                int buffSpecialValue = 0;
                int buffId2 = 0;
                if (ConfigUtils.ExistsParam(configParam, "BUFFID"))
                {
                    var paramBuffIds = ConfigUtils.GetParamIntArray(configParam, "BUFFID").ToArray();
                    GetBuffData(paramBuffIds, out buffId, out buffSpecialType, out buffSpecialValue, out buffId2);
                }
                battleFrameActionCtrl.TriggerMergeSkill(ConfigUtils.GetParamInt(param, "targetId"), groupIndex, step, step + 1, ConfigUtils.GetParamInt(param, "entityId"), buffId, buffSpecialType, buffSpecialValue);


                // During a guide, the grids of both merged entities are passed to the guide event
                // "BattleEndGuideMergeGrid".
                if (playerGuideCtrl.IsInGuiding())
                {
                    int startGridId = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "entityId")).curGrid;
                    int targetGridId = battleEntityProxy.GetEntity(ConfigUtils.GetParamInt(param, "targetId")).curGrid;
                    playerGuideEventCtrl.Trigger("BattleEndGuideMergeGrid", startGridId, targetGridId);
                }
            }
            else if (mode == "随机星级变换")
            {
                // Weights are indexed by star value: with 星级下限 1 and 星级上限 3, positions 1, 2 and 3
                // of 星级权重 are read. The array must therefore reach index 星级上限.
                int randStepMin = GetInt("星级下限");
                int randStepMax = GetInt("星级上限");
                List<int> stepWeights = ConfigUtils.GetParamIntArray(configParam, "星级权重");
                List<WeightElement> stepWeightList = new List<WeightElement>();
                for (int k = randStepMin; k <= randStepMax; k++)
                {
                    int weight = stepWeights[k];
                    WeightElement elment = new WeightElement();
                    elment.id = k;
                    elment.weight = weight;
                    stepWeightList.Add(elment);
                }
                int curRandStep = BattleHelper.RandByWeight(stepWeightList).id;
                var paramBuffs = ConfigUtils.GetParamIntArray(param, "BUFFID").ToArray();
                GetBuffData(paramBuffs, out int buffId1, out int buffSpecialType, out int buffSpecialValue, out int buffId2);
                battleFrameActionCtrl.AddRandomChangeHero(bindEntity.entityData.id, curRandStep, bindEntity.curGrid, groupIndex, BattleDefine.HeroSource.Change, buffId1, buffSpecialType, buffSpecialValue, buffId2);
            }
            else if (mode == "高一星变换")
            {
                // 高一星变换 removes the buff without changing anything when step + 1 exceeds 星级上限; for
                // example, step 3 with a limit of 3 stops here.
                int step_limit = GetInt("星级上限");
                int nextStep = step + 1;
                if (nextStep > step_limit)
                {
                    SetRemove(true);
                    return true;
                }
                var paramBuffs = ConfigUtils.GetParamIntArray(configParam, "BUFFID").ToArray();
                GetBuffData(paramBuffs, out int buffId1, out int buffSpecialType, out int buffSpecialValue, out int buffId2);
                bool isAssginChange = false;
                // A "概率" of 0 always takes the random-change path. Otherwise ProbPctValue decides
                // between a swap to a named hero and a random change.
                int prop = GetInt("概率");
                if (prop != 0)
                {
                    isAssginChange = BattleHelper.ProbPctValue(prop);
                }
                if (isAssginChange)
                {
                    var entityBaseId = ((BattleHeroEntity)bindEntity).GetEntityData().baseId;
                    List<int> heroIdList = null;
                    // The pool is the entered list when the group matches
                    // battlePvpProxy.groupIndex, and the opponent pk list otherwise.
                    if (groupIndex == battlePvpProxy.groupIndex)
                    {
                        heroIdList = CloneUtils.Copytab(battleProxy.enterRoleList);
                    }
                    else
                    {
                        heroIdList = CloneUtils.Copytab(battlePvpProxy.pkRoleList);
                    }
                    // Only the first entry equal to the entity's baseId is removed, so the draw is
                    // among other heroes unless that baseId appears twice.
                    for (int i = 0; i < heroIdList.Count; i++)
                    {
                        if (heroIdList[i] == entityBaseId)
                        {
                            heroIdList.RemoveAt(i);
                            break;
                        }
                    }
                    // The drawn value is used as a 1-based position, hence the index - 1 lookup.
                    int index = BattleHelper.Random(1, heroIdList.Count);
                    int targetHeroId = heroIdList[index - 1];
                    battleFrameActionCtrl.AddAssignChangeHero(groupIndex, bindEntity.entityData.id, targetHeroId, nextStep, buffId1, buffSpecialType, buffSpecialValue, buffId2, false);
                }
                else
                {
                    battleFrameActionCtrl.AddRandomChangeHero(bindEntity.entityData.id, nextStep, bindEntity.curGrid, groupIndex, BattleDefine.HeroSource.Change, buffId1, buffSpecialType, buffSpecialValue, buffId2);
                }
            }
            else if (mode == "低一星变换")
            {
                // From step 1 the lower step would be 0, so the hero is recalled from its grid
                // instead of being changed.
                int nextStep = step - 1;
                if (nextStep <= 0)
                {
                    battleFrameActionCtrl.AddRecallHero(bindEntity.entityData.id, bindEntity.curGrid, groupIndex);
                    return true;
                }
                var paramBuffs = ConfigUtils.GetParamIntArray(configParam, "BUFFID").ToArray();
                GetBuffData(paramBuffs, out int buffId1, out int buffSpecialType, out int buffSpecialValue, out int buffId2);
                battleFrameActionCtrl.AddRandomChangeHero(bindEntity.entityData.id, nextStep, bindEntity.curGrid, groupIndex, BattleDefine.HeroSource.Change, buffId1, buffSpecialType, buffSpecialValue, buffId2);
            }
            else if (mode == "添加Buff")
            {
                // The new buff gets the bound entity's id under the "entityId" attach param.
                int buffID = GetInt("BUFFID");
                Dictionary<string, object> attachParams = new Dictionary<string, object>();
                attachParams.Add("entityId", bindEntity.entityData.id);
                BuffBase.Create(buffID, bindEntity, attachParams, true);
            }
            else if (mode == "删除Buff")
            {
                // Flags each listed BUFFIDS buff that the entity currently has; ids it does not
                // have are skipped.
                List<int> ids = GetIntList("BUFFIDS");
                foreach (var id in ids)
                {
                    var buff = bindEntity.GetBuffById(id);
                    if (buff != null)
                    {
                        buff.SetRemove(true);
                    }
                }
            }
            else if (mode == "开格子")
            {
                var paramBuffs = ConfigUtils.GetParamIntArray(configParam, "BUFFID").ToArray();
                // BUFFID is indexed by the entity's step, so at step 2 the third id is created.
                Create(paramBuffs[step], bindEntity, null, true);
            }
            else if (mode == "自爆哥")
            {
                // 自爆哥 sets the run-animation override, sets base_move_speed to 3000 and marks the
                // skill from 技能ID as releasable. The entity must own that skill.
                bindEntity.entityData.changeAnimRun = "true";
                bindEntity.SetAttr("base_move_speed", 3000);
                int skillId = GetInt("技能ID");
                var skill = bindEntity.GetSkillById(skillId);
                skill.SetCanRel(true);
            }
            else if (mode == "变其他英雄")
            {
                // 变其他英雄 swaps the hero for another roster hero at the same step and passes no buff
                // data.
                int entityBaseId = ((BattleHeroEntity)bindEntity).GetEntityData().baseId;
                List<int> heroIdList = null;
                if (groupIndex == battlePvpProxy.groupIndex)
                {
                    heroIdList = CloneUtils.Copytab(battleProxy.enterRoleList);
                }
                else
                {
                    heroIdList = CloneUtils.Copytab(battlePvpProxy.pkRoleList);
                }
                for (int i = 0; i < heroIdList.Count; i++)
                {
                    if (heroIdList[i] == entityBaseId)
                    {
                        heroIdList.RemoveAt(i);
                        break;
                    }
                }
                int index = BattleHelper.Random(1, heroIdList.Count);
                int targetHeroId = heroIdList[index - 1];
                battleFrameActionCtrl.AddAssignChangeHero(groupIndex, bindEntity.entityData.id, targetHeroId, bindEntity.entityData.step, 0, 0, 0, 0, true);
            }
            else if (mode == "开宝箱")
            {
                // 开宝箱 asserts that the chest records a boss or elite monster, then removes the
                // chest entity and opens the big lottery. In cooperative battles the lottery opens
                // for groups 1 and 2.
                var data = ((BattleStrategyEntity)bindEntity).GetEntityData();
                bool hasMonster = data.monsterType == BattleDefine.EntityType.monster;
                bool isBoss = hasMonster && data.monsterCategoryType == BattleDefine.UnitCategoryType.boss;
                bool isJingJing = hasMonster && data.monsterCategoryType == BattleDefine.UnitCategoryType.elite;
                AssertExUtils.IsTrue(isBoss || isJingJing, "必须要么是boss，要么是精英"); 
                bindEntity.HideEffect();
                bindEntity.Die();
                bindEntity.SetActive(false);
                CSSoundManager.Instance.Play(321);
                int monsterId = data.monsterId;
                if (battleProxy.IsCooperate())
                {
                    battleRogueCtrl.ShowBigLottery(1, isBoss, monsterId);
                    battleRogueCtrl.ShowBigLottery(2, isBoss, monsterId);
                }
                else
                {
                    battleRogueCtrl.ShowBigLottery(data.groupIndex, isBoss, monsterId);
                }               
            }
            else if (mode == "国王扣血")
            {
                // Rounds are 1-based, and rounds past the end of the list reuse its last value.
                // Example: with the list [2, 4, 6], round 2 costs 4 and round 5 costs 6.
                int currRound = ConfigUtils.GetParamInt(param, "round");
                List<int> reduceHpList = DT.BattleData.data_chess_const[207].GetArrayArrayInt()[0];
                int reduceHp = 0;
                if (currRound <= reduceHpList.Count)
                {
                    reduceHp = reduceHpList[currRound - 1];
                }
                else
                {
                    reduceHp = reduceHpList[reduceHpList.Count - 1];
                }
                PrintUtils.LogColorFormat("国王扣血[round.{0}][reduceHp.{1}]", currRound, reduceHp);
                // The amount is negated so that ChangeLife lowers the group's life.
                battlePvpCtrl.ChangeLife(bindEntity.entityData.groupIndex, reduceHp * -1);
            }
            else if (mode == "掉宝箱")
            {
                int dropId = GetInt("宝箱ID");
                // The box lands in the entity's row, capped at 12, and in column 2 or 6, chosen at
                // random.
                int row = battleLevelProxy.GetGridRow(bindEntity.curGrid);
                if (row > 12)
                {
                    row = 12;
                }
                int col = 2;
                if (BattleHelper.Random(1, 2) == 2)
                {
                    col = 6;
                }
                int grid = battleLevelProxy.ColRowToGrid(col, row);
                battlePvpProxy.canDropBigBox = false;
                BattleStrategyEntity dropBoxEntity = battleCtrl.CreateStrategy<BattleStrategyEntity>(dropId, grid, null, null, groupIndex);
                // The box joins the friend group and stores the dying entity's id, type and
                // category. 开宝箱 reads these values later to decide between boss and elite.
                // bindEntity must be a BattleNpcEntity.
                dropBoxEntity.entityData.group = BattleDefine.EntityGroup.friend;
                dropBoxEntity.GetEntityData().monsterId = bindEntity.entityData.id;
                dropBoxEntity.GetEntityData().monsterType = bindEntity.entityData.entityType;
                dropBoxEntity.GetEntityData().monsterCategoryType = (BattleDefine.UnitCategoryType)((BattleNpcEntity)bindEntity).GetConfigData().unit_category_type;
                battleChessProxy.AppendBarrierStrategy(groupIndex, dropBoxEntity);
                // The drop animation starts at the chest bone's offset from the entity's render
                // position and ends at the box's render position.
                var pos = bindEntity.GetRenderPos();
                var module = bindEntity.GetBone(BattleDefine.BoneNameToType.chest);
                pos += module.localPosition;
                if (dropId == 70011) //上古宝箱
                {
                    MapEffect.Instance.ShowBoxDrop(2, dropBoxEntity.entityData.id, pos, dropBoxEntity.GetRenderPos());
                }
                else
                {         
                    MapEffect.Instance.ShowBoxDrop(1, dropBoxEntity.entityData.id, pos, dropBoxEntity.GetRenderPos());
                }
            }
            else if (GetString("方式") == "炸弹车")
            {
                // 炸弹车 locks HP, stops movement, plays the stand animation and blocks attack
                // selection. OnDestroy reverses these steps and adds the BUFFIDS buffs.
                bindEntity.SetState(BattleDefine.EntityState.lock_hp);
                bindEntity.SetMovable(false);
                bindEntity.PlayAnim("stand");
                bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);           
                MultiGenUnitQueue.Instance.OnCarEntityDie((BattleNpcEntity)bindEntity, true);
            }
            else if (GetString("方式") == "随机英雄提高星级")
            {
                // Draws a star value from the 星级权重 pairs; without that key the value stays 0.
                int randomHeroStep = 0;
                var _2dWeightList = GetInt2DList("星级权重");
                if (_2dWeightList != null)
                {
                    List<WeightElement> weightList = new List<WeightElement>();
                    foreach (var item in _2dWeightList)
                    {
                        weightList.Add(new WeightElement() { id = item[0], weight = item[1] });
                    }
                    randomHeroStep = BattleHelper.RandByWeight(weightList).id;
                }
                int appointCareer = 0;
                // Without 英雄职业, appointCareer stays 0 and only matches heroes whose config career
                // is 0.
                if (ExistsParam("英雄职业"))
                {
                    appointCareer = HeroEnum.ConfigCareerName[GetString("英雄职业")];
                }

                var array = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, array);
                BattleHeroEntity _milestoneEntity = null;
                Dictionary<int, BattleHeroEntity> different_HeroStepEntity = new Dictionary<int, BattleHeroEntity>();
                int step_limit = battleConfigProxy.Get_BattleData_data_chess_const(11).GetArrayInt()[0];
                //找匹配合志的精灵
                for (var i = 0; i < array.Count; i++)
                {
                    var _heroEntity = array[i];
                    // The first hero with a matching career at the drawn star wins. For other
                    // stars, the first hero seen at each star is kept as a fallback.
                    if (appointCareer == _heroEntity.GetConfigData().career)
                    {
                        if (_heroEntity.entityData.step == randomHeroStep)
                        {
                            _milestoneEntity = _heroEntity;//找到的目标Hero对象
                            break;
                        }
                        else
                        {
                            if (!different_HeroStepEntity.ContainsKey(_heroEntity.entityData.step))
                            {
                                different_HeroStepEntity[_heroEntity.entityData.step] = _heroEntity;//找到的目标Hero对象
                            }
                        }
                    }
                }
                FindHeroEntityPool.Release(array);
                //没找到可以提高一星的精灵，使用不是随机生成的合志等级的精灵
                if (_milestoneEntity == null)
                {
                    // Falls back to the first entry the dictionary enumerates and uses that hero's
                    // star as the base.
                    foreach (var keyValue in different_HeroStepEntity)
                    {
                        randomHeroStep = keyValue.Key;
                        _milestoneEntity = keyValue.Value;
                        break;
                    }
                    //都没有的话直接返回
                    if (_milestoneEntity == null)
                    {
                        return true;
                    }
                }
                // Example: base star 2 with 数值 1 gives 3. Anything above the chess constant 11 cap
                // creates nothing.
                randomHeroStep = randomHeroStep + GetInt("数值");
                if (randomHeroStep > step_limit)
                {
                    return true;
                }
                // Only the first BUFFID is created. It carries the target id, new star and baseId
                // in a local dictionary that is separate from the buff's own param.
                int targetCalcBuffId = GetIntList("BUFFID")[0];
                Dictionary<string, object> param = new Dictionary<string, object>();
                param["isUpHeroStep"] = true;
                param["isImmediateRelease"] = true;
                param["targetId"] = _milestoneEntity.entityData.id;
                param["targetStep"] = randomHeroStep;
                param["baseId"] = _milestoneEntity.entityData.baseId;
                BuffBase.Create(targetCalcBuffId, bindEntity, param, false);
            }
            else if (GetString("方式") == "概率变幻精灵")
            {
                int prop = GetInt("概率");
                // The mode triggers only when 概率 is nonzero, is at least the RandomHero(1, 100)
                // roll, and the entity's step is below 4; each BUFFID buff is then created.
                if (prop != 0 && prop >= BattleHelper.RandomHero(1, 100) && bindEntity.entityData.step < 4)
                {
                    foreach(int id in GetIntList("BUFFID"))
                    {
                        var attachParams = new Dictionary<string, object>();
                        attachParams["entityId"] = bindEntity.entityData.id;
                        BuffBase.Create(id, bindEntity, attachParams, false);
                    }
                    // The first-angel guide runs once. A single, non-tower battle triggers it,
                    // stores a per-player pref and clears isFirstAngel.
                    if (battleFrameActionCtrl.isFirstAngel && battleProxy.IsSingle()
                        && !battleProxy.IsSingleTower())
                    {
                        //引导效果
                        Facade.GetCtrl<PlayerBattleGuideCtrl>().AngelMergeGuide();
                        WxGameHelper.SetPrefsInt(BaseUtils.GetSelfId() + "_firstAngel", 1);
                        battleFrameActionCtrl.isFirstAngel = false;
                    }
                }
            }
            else if (GetString("方式") == "毒液猫爪")
            {
                ((BattleHeroEntity)bindEntity).ShowVenomBDHand(true);
            }
            else if (GetString("方式") == "概率变红莲哥斯拉")
            {
                int prob = GetInt("概率");
                // Each group's entry holds: [0] step-1 attempts, [1] step-2 attempts, [2] and [3]
                // whether a step-1 or step-2 hero has already turned red.
                var redGogzillaInfo = battleDataProxy.dicGroupIndexPlaceRedGodzilla[bindEntity.entityData.groupIndex];
                // Until a red hero appears at that step, attempts 1 and 2 use 33 and attempt 3
                // uses 100 in place of 概率; later attempts keep 概率. Example: a third step-1 attempt
                // with [2] false gets 100.
                if (step == 1)
                {
                    redGogzillaInfo[0] = (int)redGogzillaInfo[0] + 1;
                    if (!(bool)redGogzillaInfo[2])
                    {
                        if ((int)redGogzillaInfo[0] < 3)
                        {
                            prob = 33;
                        }
                        else if ((int)redGogzillaInfo[0] == 3)
                        {
                            prob = 100;
                        }
                    }
                }
                else if (step == 2)
                {
                    redGogzillaInfo[1] = (int)redGogzillaInfo[1] + 1;
                    if (!(bool)redGogzillaInfo[3])
                    {
                        if ((int)redGogzillaInfo[1] < 3)
                        {
                            prob = 33;
                        }
                        else if ((int)redGogzillaInfo[1] == 3)
                        {
                            prob = 100;
                        }
                    }
                }
              
                // On success the hero is flagged as red and the flag for its step is set, which
                // ends the 33/100 override for that step.
                if (prob >= BattleHelper.RandomHero(1, 100))
                {
                    ((BattleHeroEntity)bindEntity).GetEntityData().isRedGodzilla = true;
                    if (step == 1)
                    {
                        redGogzillaInfo[2] = true;
                    }
                    else if (step == 2)
                    {
                        redGogzillaInfo[3] = true;
                    }

                    foreach (int id in GetIntList("BUFFID"))
                    {
                        var attachParams = new Dictionary<string, object>();
                        attachParams["entityId"] = bindEntity.entityData.id;
                        BuffBase.Create(id, bindEntity, attachParams, false);
                    }
                }
            }
            else if (GetString("方式") == "怪物复活")
            {            
                // 怪物复活 sets moster_reviving; OnDestroy clears it only under "移除重置".
                bindEntity.SetState(BattleDefine.EntityState.moster_reviving);
            }
            return true;
        }

        protected override void OnDestroy()
        {
            // Undoes the 炸弹车 setup and adds the BUFFIDS buffs, passing the entity's id as
            // entityId.
            if (GetString("方式") == "炸弹车")
            {
                bindEntity.ClearState(BattleDefine.EntityState.lock_hp);
                bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);
                bindEntity.SetMovable(true);
                foreach (int buffId in GetIntList("BUFFIDS"))
                {
                    var attachParams = new Dictionary<string, object>();
                    attachParams["entityId"] = bindEntity.entityData.id;
                    BuffBase.Create(buffId, bindEntity, attachParams, true);
                }
            }
            if (bindEntity != null)
                bindEntity.ClearState(BattleDefine.EntityState.delay_op);
            // "移除重置" clears lock_hp, and for 怪物复活 also moster_reviving. It then resets the
            // animation override fields that modes such as 自爆哥 set.
            if (ExistsParam("移除重置"))
            {
                bindEntity.ClearState(BattleDefine.EntityState.lock_hp);
                if (GetString("方式") == "怪物复活")
                {
                    bindEntity.ClearState(BattleDefine.EntityState.moster_reviving);
                }

                bindEntity.entityData.changeAnimRun = null;
                bindEntity.entityData.changeAnimTime = 0;
            }
        }
        /// <summary>
        /// All outputs start at 0, and a null array leaves them all at 0. The array needs at least
        /// one element: buffId2 is filled only when the length is exactly 2. buffId1 is then looked
        /// up in the special attributes of the param entityId entity, or of the bound entity when
        /// that id is 0. Example: [101, 202] with an attribute targeting 101 with way 1 and value
        /// 20 gives 101, 1, 20, 202. If several attributes target 101, the last one wins.
        /// </summary>
        protected void GetBuffData(int[] paramBuffIds, out int buffId1, out int buffSpecialType, out int buffSpecialValue, out int buffId2)
        {
            buffId1 = 0;
            buffSpecialType = 0;
            buffSpecialValue = 0;
            buffId2 = 0;
            int entityId = ConfigUtils.GetParamInt(param, "entityId");
            var entity = entityId != 0 ? battleEntityProxy.GetEntity(entityId) : bindEntity;
            if (paramBuffIds != null)
            {
                buffId1 = paramBuffIds[0];
                if (paramBuffIds.Length == 2)
                {
                    buffId2 = paramBuffIds[1];
                }
                if (buffId1 != 0 && entity.entityData.specialAttr != null)
                {
                    foreach (var skillAttr in entity.entityData.specialAttr)
                    {
                        var target = skillAttr.target;
                        foreach (int targetObj in target)
                        {
                            if (targetObj == buffId1)
                            {
                                buffSpecialType = skillAttr.way;
                                buffSpecialValue = skillAttr.value;
                            }
                        }

                    }
                }
            }
        }
    }
}
