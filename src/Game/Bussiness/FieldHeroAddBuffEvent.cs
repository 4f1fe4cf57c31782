/*
 * Gives buffs to heroes of this event's group, with the targets picked by the "方式" setting that
 * OnAwake reads. OnAwake settles the mode: when "毒液大招" is set, a fixed venom event from
 * battleHeroEchoAttributeCtrl can replace the mode and supply a trigger probability. It then
 * caches what each mode needs, such as baseId, the virtual combo hero or the venom buff lists, and
 * buffs the current venom holders at once. OnExecute applies the buffs for the chosen mode. When
 * "条件" is "合成" it returns Ignore, and the hero_merge subscription made in OnAwake drives
 * OnHeroMergeEvent instead. The "随机一行" and "九宫格" modes only store targetGrids; OnUpdate applies
 * those buffs 2000 time units later and also keeps display buffs on the current venom holders on
 * every update.
 */
using System;
using System.Collections.Generic;
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// 给所有的英雄添加BUFF
    /// </summary>
    public class FieldHeroAddBuffEvent : EventBase
    {
        /// <summary>
        /// Hero base id compared with entityData.baseId. In "特定英雄" it comes from the roster slot at
        /// "位置ID" when that is nonzero, otherwise from "英雄ID"; in "特定英雄最高星" it comes straight from
        /// "英雄ID".
        /// </summary>
        private int baseId;
        private int progressMaxTime;     //表现计时用
        private int progressTime;        //表现计时用
        /// <summary>
        /// Grids chosen by "随机一行" or "九宫格". A non-null value means a delayed buff is pending;
        /// OnUpdate applies it and sets this back to null.
        /// </summary>
        private List<int> targetGrids;    //目标格
        /// <summary>
        /// Time added up by OnUpdate since targetGrids was set; the buffs fire once it reaches
        /// 2000.
        /// </summary>
        private int calTime;              //目标格计时
        private BattleEventParam eventParam;
        private BattleHeroEntity virtualComboHero;   //虚拟实体
        /// <summary>
        /// Step and id of the hero last buffed in "单方最高星". They are kept between executions so that
        /// the cached hero is replaced only by a valid hero with a strictly higher step.
        /// </summary>
        private int maxStar=0;//当前最高星级
        private int maxStarEntityId=0;//当前最高星级ID，用于跟踪为该单位加BUFF
        private string way;//方式
        private bool isVenomBigSkill;//毒液大招
        /// <summary>
        /// Stays 0 unless the venom event supplies "prob". A value of 0 means the second venom slot
        /// is always buffed, with no roll.
        /// </summary>
        private int triggerProb;//触发概率
        /// <summary>
        /// Loaded only for the two venom modes; the venom paths in OnAwake and OnExecute loop over
        /// it.
        /// </summary>
        private List<int> buffIds;   //双毒BUFFID
        /// <summary>
        /// Two-slot record of the venom holder ids last buffed. A non-null value is what marks this
        /// event as a venom event in OnExecute and OnUpdate.
        /// </summary>
        private List<int> curVenomTop;  //当前双毒记录
        /// <summary>
        /// Set to 2 for "最高星2名毒液" and 1 for "最高星1名毒液": the number of leading slots of GetVenomTop2
        /// that are used.
        /// </summary>
        private int venomCount = 0;//毒液数量
        private List<int> showBuffIds;   //表现BUFFID


        /// <summary>
        /// Reads the configuration and builds the per-mode state. OnExecute, OnUpdate and
        /// OnHeroMergeEvent all branch on the fields set here, so this has to run first.
        /// </summary>
        public override void OnAwake()
        {
            way = GetString("方式");
            isVenomBigSkill = ExistsParams("毒液大招");
            if(isVenomBigSkill)
            {
                // The returned object is cast to Dictionary<string, object>. Its "newWay" entry
                // replaces way before the mode dispatch below, and its "prob" entry must be a
                // boxed int for the cast to succeed.
                object venomEventObj = battleHeroEchoAttributeCtrl.GetFixVenomEvent(groupIndex);
                if(venomEventObj!=null)
                {
                    Dictionary<string, object> venomEvent = (Dictionary<string, object>)venomEventObj;
                    //该队伍有替换伴侣大招技能的专属羁绊，替换大招效果
                    if (venomEvent.TryGetValue("newWay", out var venomNewWayObj))
                    {
                        way = (string)venomNewWayObj;
                    }

                    if (venomEvent.TryGetValue("prob", out var venomProbObj))
                    {
                        triggerProb = (int)venomProbObj;
                    }
                    
                }
            }
            

            if (way == "特定英雄")
            {
                var pos = GetInt("位置ID",0);
                var heroID = GetInt("英雄ID",0);
                // A nonzero position wins over a hero id. If both are 0, baseId stays 0.
                if (pos != 0)
                {
                    //二维数组取值，以及正在的静态数据.
                    baseId = battlePvpProxy.roleHeroList[groupIndex][pos].base_id;
                } else if (heroID != 0)
                {
                    baseId = heroID;
                }
            }
            else if (way == "虚拟英雄")
            {
                var heroID = GetInt("英雄ID",0);
                //虚拟实体
                virtualComboHero = battlePvpProxy.GetComboHero(groupIndex, heroID, heroID);
            }else if (way == "单方最高星")
            {
                // Clears the highest-star cache so the first execute picks from scratch.
                maxStar = 0;
                maxStarEntityId = 0;
            }else if (way == "特定英雄最高星")
            {
                 baseId = GetInt("英雄ID",0);
            }else if (way == "最高星2名毒液" || way == "最高星1名毒液")
            {
                buffIds = GetIntList("BUFFID");
                curVenomTop = new List<int>() {0, 0};
                // The two slots in curVenomTop start at 0, which stands for no holder. Any real
                // holder id therefore differs from the record on the first comparison in
                // OnExecute.
                venomCount = (way == "最高星2名毒液") ? 2 : 1;

                showBuffIds = GetIntList("表现BUFFID");

            }
            //戴安娜
            if (curVenomTop != null && venomCount!=0)
            {
                // Buffs the current venom holders right away. GetVenomTop2 is indexed at 0 and 1,
                // so it must hold at least venomCount entries.
                var venomTop = battleDataProxy.GetVenomTop2(groupIndex);

                for (int index = 0; index < venomCount; index++)
                {
                    //是否满足新的创建条件
                    int venomId = venomTop[index];
                    bool needCreate = true;
                    int createIntervalTime = 0;//播放节奏加快
                    // Only the second slot of the venom big skill is rolled. It succeeds with
                    // triggerProb percent through BattleHelper.CalcPercent and passes 2000 as
                    // "setNeedIntervalTime"; slot 0 always uses 0. For example, with triggerProb
                    // 30 the second holder is buffed only when the roll succeeds.
                    if (isVenomBigSkill && index==1 && triggerProb!=0)
                    {
                        needCreate = BattleHelper.CalcPercent(triggerProb);
                        createIntervalTime = 2000;
                    }
                    // An id of 0 means an empty slot. curVenomTop is written only for slots that
                    // got buffs, so a slot that was skipped or failed its roll stays recorded as
                    // 0.
                    if (needCreate && venomId != 0 && battleChessProxy.IsVaildHero(venomId))
                    {
                        var entity = battleEntityProxy.GetEntity(venomId);
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, entity, new Dictionary<string, object>
                            {
                                {"setNeedIntervalTime", createIntervalTime},
                            });
                        }
                        curVenomTop[index] = venomId;
                    }
                }
            }


            // With the "合成" condition, buffs come only from hero_merge events, because OnExecute
            // ignores this condition.
            if (GetString("条件")=="合成")
            {
                eventParam = new BattleEventParam();
                eventParam.callParam = OnHeroMergeEvent;
                AddEvent(BattleDefine.Event.hero_merge, eventParam);
            }

            // Starts the roguelike tip at zero progress, greyed, when a nonzero "时间" is set.
            if (isCountRogueEarning)
            {
                var targetTime = GetInt("时间",0);
                if (targetTime != 0)
                {
                    progressMaxTime = targetTime;
                    progressTime = 0;
                    battleFacade.NotifyEvent("UpdateRogueTipsItem",  rogueId,
                        new RogueTipsItem() {progress = 0f, grey = true});
                }
            }

            if (eventId == 4000671)
            {
                // Runs only for this one eventId. It stores this event's id in
                // dicGroupbigSkillEventIds for the group, under the hero id looked up by name.
                battleDataProxy.dicGroupbigSkillEventIds[BattleDefine.dicHeroIdByName["妲己"]][groupIndex] = id;
            }
            
        }

        /// <summary>
        /// Applies one round of buffs for the configured mode and returns True. The venom modes
        /// return early and skip every other mode. Each list taken from FindHeroEntityPool is
        /// released on every return path.
        /// </summary>
        protected override OptResult OnExecute()
        {
            if (GetString("条件")=="合成")
            {
                return OptResult.Ignore;
            }
            List<BattleHeroEntity> list = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, list);
            //戴安娜
            if (curVenomTop != null)
            {
                var venomTop = battleDataProxy.GetVenomTop2(groupIndex);

                //如果是大招毒液，遍历上阵英雄
                if (isVenomBigSkill)
                {
                    // The big skill buffs the holders on every execute without comparing against
                    // curVenomTop, and it does not update curVenomTop. Here only a non-null entity
                    // is required; IsVaildHero is not checked.
                    for (int index = 0; index < venomCount; index++)
                    {
                        //是否满足新的创建条件
                        bool needCreate = true;
                        int createIntervalTime = 0;
                        if (index == 1 && triggerProb!=0)
                        {
                            needCreate = BattleHelper.CalcPercent(triggerProb);
                            createIntervalTime = 2000;
                        }

                        if (needCreate)
                        {
                           //在目标毒液身上添加产能buff
                            int venomId = venomTop[index];
                            var entity = battleEntityProxy.GetEntity(venomId);
                            if (entity != null)
                            {
                                //添加产能BUFF
                                foreach (var buffId in buffIds)
                                {
                                    BuffBase.Create(buffId, entity, new Dictionary<string, object>
                                    {
                                        {"setNeedIntervalTime", createIntervalTime},
                                    });
                                }
                            }
                        }
                    }
                }
                else if (venomTop[0] != curVenomTop[0] || venomTop[1] != curVenomTop[1])
                {
                    // Runs only when a slot changed. Heroes that hold a used slot get buffIds, and
                    // every other hero of the group has those buffs marked for removal. Both slots
                    // are compared even when venomCount is 1, so a change only in slot 1 still
                    // triggers a pass. Example: the record is {5,0}, the top is {7,5} and
                    // venomCount is 1; hero 7 is buffed, hero 5 loses the buff, and the record
                    // becomes {7,5}.
                    foreach (var entity in list)
                    {
                        // The second slot is checked only when venomCount is 2.
                        if (entity.entityData.id == venomTop[0] || (venomCount == 2 && entity.entityData.id == venomTop[1]))
                        {
                            //添加增幅BUFF
                            foreach (var buffId in buffIds)
                            {
                                BuffBase.Create(buffId, entity);
                            }
                        }
                        else
                        {
                            //移除BUFF
                            foreach (var buffId in buffIds)
                            {
                                var buff = entity.GetBuffById(buffId);
                                if (buff != null)
                                {
                                    buff.SetRemove();
                                }
                            }
                        }
                    }
                    curVenomTop[0] = venomTop[0];
                    curVenomTop[1] = venomTop[1];
                }
                // The venom path ends here, so a venom event never falls through to the other
                // modes.
                FindHeroEntityPool.Release(list);
                return OptResult.True;
            }

            if (way == "随机")
            {
                var quantity = GetInt("数量",0);
                if (list.Count > 0)
                {
                    // The returned values are used as 1-based positions in list, which is why
                    // index - 1 is read.
                    var selectIndexs = BattleHelper.GetRandomList(1, list.Count, quantity);
                    foreach (var index in selectIndexs)
                    {
                        BattleHeroEntity entity = list[index - 1];
                        //添加BUFF效果
                        foreach (var buffId in GetIntList("BUFFID"))
                        {
                            BuffBase.Create(buffId, entity,
                                new Dictionary<string, object>() {{"targetId", entity.entityData.id}});
                        }
                    }
                }
            }
            else if (way == "随机一行")
            {
                //英雄
                if (list.Count > 0)
                {
                    //行列数大多都是6x5,所以玩法上面没有太大区别,随机一行
                    List<int> existHeroRowFirstGridIDs = new List<int>();
                    //随机一行后保证改行有玩家英雄(主要是bot要保证能参照玩家位置生成自己的位置)
                    Dictionary<int, List<int>> grids = battleLevelProxy.dicGroupIndexRowLockGridList[groupIndex];

                    // Rows are gathered in order from 1 to colRow.row. A row missing from the lock
                    // grid table for this group is left out.
                    List<List<int>> rowList = new List<List<int>>();

                    var colRow = battleLevelProxy.GetColRow();
                    for (int i = 1; i <= colRow.row; i++)
                    {
                        List<int> childGrids;
                        if (grids.TryGetValue(i, out childGrids))
                        {
                            rowList.Add(childGrids);
                        }
                    }

                    //获取所有有英雄的行首格子
                    foreach (var gs in rowList)
                    {
                        foreach (var gId in gs)
                        {
                            // Only the first hero found in a row is recorded, and the row is found
                            // again by that grid id below.
                            GridAttrElement grid = battleLevelProxy.GetGridAttr(gId, groupIndex);
                            // A row qualifies when one of its grids holds an entity of type hero.
                            // The break keeps only that row's first such grid.
                            if (grid.placeEntityId != 0 &&
                                battleEntityProxy.GetEntity(grid.placeEntityId).entityData.entityType == BattleDefine.EntityType.hero)
                            {
                                existHeroRowFirstGridIDs.Add(gId);
                                break;
                            }
                        }
                    }
                    

                    // Random is 1-based and inclusive. If no row holds a hero nothing is chosen.
                    if (existHeroRowFirstGridIDs.Count == 0)
                    {
                        FindHeroEntityPool.Release(list);
                        return OptResult.True;
                    }
                    // Example: with three qualifying rows, selectIndexs is between 1 and 3. The
                    // chosen grid id is then used to find its row again in rowList through
                    // Contains.
                    var selectIndexs = BattleHelper.Random(1, existHeroRowFirstGridIDs.Count);
                    var gridIds = rowList.Find(r => r.Contains(existHeroRowFirstGridIDs[selectIndexs - 1]));

                    // Only stores the row here; OnUpdate applies the buffs to it after 2000.
                    targetGrids = gridIds;
                    calTime = 0; //目标格子的时间
                    //先显示格子特效
                    foreach (var item in effectList)
                    {
                        // Existing grid effects are deleted before a new list is made. The effect
                        // is then loaded on the grid at index 3 of the row, so the row needs at
                        // least four grids.
                        item.DeleteMe();
                    }
                    effectList = new List<SceneEffect>();
                    LoadRandGridEffect(new int[] {gridIds[3]});
                }
            }
            else if (way == "九宫格")
                {
                    // Picks one hero at random and targets its grid plus the Orientation8
                    // neighbours from GetRangeGrids. The effect goes only on the centre grid, and
                    // OnUpdate applies the buffs later.
                    if (list.Count > 0)
                    {
                        //随机选择
                        int selectIndex = BattleHelper.Random(1,list.Count);
                        //获取随机英雄所在的位置
                        int gridID = list[selectIndex-1].curGrid;
                        //获取九宫格
                        targetGrids = BattleUtils.GetRangeGrids(gridID, BattleDefine.Orientation8);
                        calTime = 0; //目标格子的时间
                        LoadRandGridEffect(new int[] {gridID});
                    }
                }
            else if (way=="特定英雄")
                    {
                        // The hero with the largest dicDragon value wins. Because the comparison
                        // is strict and maxValue starts at 0, ties keep the first hero in list,
                        // and heroes that are missing from dicDragon or have a value of 0 or less
                        // are never picked.
                        if(GetString("条件")=="龙魂最多")
                        {

                            BattleHeroEntity usedHeroEntity = null;
                            int maxValue = 0;
                            var dicDragon = battlePvpProxy.GetDicDragon();
                            foreach (var entity in list)
                            {
                                if(dicDragon.TryGetValue(entity.entityData.id,out var curValue))
                                {
                                    if(curValue > maxValue)
                                    {
                                        maxValue = curValue;
                                        usedHeroEntity = entity;
                                    }
                                }
                            }

                            //添加BUFF效果
                            if(usedHeroEntity != null)
                            {
                                foreach (var buffId in GetIntList("BUFFID"))
                                {
                                    BuffBase.Create(buffId, usedHeroEntity,
                                        new Dictionary<string, object>() {{"targetId", usedHeroEntity.entityData.id}, {"rogueId",rogueId}});
                                }
                            }
                        }
                        else
                        {
                            // Every hero of the group whose baseId matches gets the buffs, so
                            // several copies of the same hero are all buffed.
                            foreach (var entity in list)
                            {
                                if (entity.entityData.baseId == baseId)
                                {
                                    foreach (var buffId in GetIntList("BUFFID"))
                                    {
                                        BuffBase.Create(buffId, entity,
                                            new Dictionary<string, object>()
                                                {{"targetId", entity.entityData.id}, {"rogueId", rogueId}});
                                    }
                                }
                            }
                        }
                    }
                    else if (way == "全部")
                    {
                        foreach (var entity in list)
                        {
                            foreach (var buffId in GetIntList("BUFFID"))
                            {
                                BuffBase.Create(buffId, entity,
                                    new Dictionary<string, object>()
                                        {{"targetId", entity.entityData.id}, {"rogueId", rogueId}});
                            }

                        }
                    }
                    else if (way == "虚拟英雄")
                    {
                        // The buffs go to the entity cached in OnAwake, with no extra parameters.
                        foreach (var buffId in GetIntList("BUFFID"))
                        {
                            BuffBase.Create(buffId, virtualComboHero);
                        }
                    }
                    else if (way == "单方最高星")
                    {
                        // Starts from the cached highest-step hero and drops it if it is no longer
                        // valid. Any valid hero with a strictly higher step then takes over.
                        // Example: the cache holds step 2 for hero 10 and the list has hero 11 at
                        // step 3; hero 11 is buffed and the cache becomes {3, 11}. If nobody is
                        // higher, the cached hero is buffed again.
                        int curMaxStar = maxStar;
                        int curMaxStarEntityId = maxStarEntityId;
                        BattleBaseEntity curMaxStarEntity = null;
                        //判断当前是否有效
                        if (curMaxStarEntityId != 0)
                        {
                            if (!battleChessProxy.IsVaildHero(curMaxStarEntityId))
                            {
                                curMaxStarEntityId = 0;
                                curMaxStar = 0;
                            }
                            else
                            {
                                curMaxStarEntity = battleEntityProxy.GetEntity(curMaxStarEntityId);
                            }
                        }

                        foreach (var entity in list)
                        {
                            if (battleChessProxy.IsVaildHero(entity.entityData.id) && curMaxStar < entity.entityData.step)
                            {
                                curMaxStar = entity.entityData.step;
                                curMaxStarEntityId = entity.entityData.id;
                                curMaxStarEntity = entity;
                            }
                        }

                        //添加BUFF效果
                        if(curMaxStarEntity != null)
                        {
                            foreach (var buffId in GetIntList("BUFFID"))
                            {
                                BuffBase.Create(buffId, curMaxStarEntity);
                            }

                            //缓存
                            maxStar = curMaxStar;
                            // The cache is written only when a target was found, so a round with
                            // no valid hero leaves the old values in place.
                            maxStarEntityId = curMaxStarEntityId;
                        }
                    }
                    else if (way == "特定英雄最高星")
                    {
                        // Unlike "单方最高星", this keeps no cache: each execute starts at step 0 among
                        // heroes with baseId, and ties keep the first hero found.
                        int curMaxStar =0;
                        BattleBaseEntity curMaxStarEntity = null;
                        foreach (var entity in list)
                        {
                            if (entity.entityData.baseId == baseId)
                            {
                                if (battleChessProxy.IsVaildHero(entity.entityData.id) && curMaxStar < entity.entityData.step)
                                {
                                    curMaxStar = entity.entityData.step;
                                    curMaxStarEntity = entity;
                                }
                            }
                        }

                        //添加BUFF效果
                        if(curMaxStarEntity != null)
                        {
                            foreach (var buffId in GetIntList("BUFFID"))
                            {
                                BuffBase.Create(buffId, curMaxStarEntity);
                            }
                        }
                    }

            FindHeroEntityPool.Release(list);
            return OptResult.True;
        }
        

        /// <summary>
        /// Handles hero_merge events registered in OnAwake. On each merge it buffs every hero of
        /// the group, passing targetId and rogueId, and then returns 1.
        /// </summary>
        private long OnHeroMergeEvent(BattleEventCallParam _param,int eventType)
        {
            BattleEventHeroMergeCallParam param = (BattleEventHeroMergeCallParam)_param;
            
            //给存活的英雄加debuff.
            List<BattleHeroEntity> list = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(groupIndex, list);
            foreach (var entity in list)
            {
                //添加BUFF效果
                foreach (var buffId in GetIntList("BUFFID"))
                {
                    BuffBase.Create(buffId, entity,
                        new Dictionary<string, object>() {{"targetId", entity.entityData.id}, {"rogueId", rogueId}});
                }
            }

            FindHeroEntityPool.Release(list);

            // When a nonzero "时间" is set, this sends the same greyed zero-progress tip that
            // OnAwake sends.
            if (isCountRogueEarning)
            {
                var targetTime = GetInt("时间",0);
                if (targetTime != 0)
                {
                    progressMaxTime = targetTime;
                    progressTime = progressMaxTime;
                    if (progressTime > 0)
                    {
                        //计算进度值进度值
                        var value = progressTime / progressMaxTime;
                    }
                    battleFacade.NotifyEvent("UpdateRogueTipsItem",  rogueId,
                        new RogueTipsItem() {progress = 0f, grey = true});
                }
            }

            return 1;
        }

        /// <summary>
        /// On each update, it refreshes the venom display buffs and fires any pending grid buffs.
        /// It then sends the roguelike tip.
        /// </summary>
        protected override void OnUpdate(int delta)
        {
            //戴安娜表现
            if (curVenomTop != null && showBuffIds != null)
            {
                // Runs on every update with no change check. It creates the display buffs on the
                // current holders of the used slots and marks them for removal on every other hero
                // of the group.
                var venomTop = battleDataProxy.GetVenomTop2(groupIndex);
                List<BattleHeroEntity> list = FindHeroEntityPool.Get();
                battleEntityProxy.GetHeroListByGroupIndex(groupIndex, list);

                foreach (var entity in list)
                {
                    //添加表现BUFF
                    if ((venomCount == 1 && entity.entityData.id == venomTop[0]) ||
                        (venomCount == 2 &&
                         (entity.entityData.id == venomTop[0] || entity.entityData.id == venomTop[1])))
                    {
                        //添加增幅BUFF
                        foreach (var showBuffId in showBuffIds)
                        {
                            BuffBase.Create(showBuffId, entity);
                        }
                    }
                    else
                    {
                        //移除表现BUFF
                        foreach (var showBuffId in showBuffIds)
                        {
                            var buff = entity.GetBuffById(showBuffId);
                            if (buff != null)
                            {
                                buff.SetRemove();
                            }
                        }
                    }
                }

                FindHeroEntityPool.Release(list);
            }


            if (targetGrids != null)
                {
                    calTime += delta;
                    // Example: with a delta of 16 per update, the buffs fire on the 125th update,
                    // when calTime reaches 2000. Each buff id is applied to each target grid.
                    if (calTime >= 2000)
                    {
                        foreach (var bufferId in GetIntList("BUFFID"))
                        {
                            foreach (var grid in targetGrids)
                            {
                                //获取站位的英雄
                                GridAttrElement gridAttr = battleLevelProxy.GetGridAttr(grid, groupIndex);
                                // Empty grids are skipped, and only entities of type hero are
                                // buffed.
                                if (gridAttr.placeEntityId != 0)
                                {
                                    BattleBaseEntity entity = battleEntityProxy.GetEntity(gridAttr.placeEntityId);
                                    if (entity.entityData.entityType == BattleDefine.EntityType.hero)
                                    {
                                        BuffBase.Create(bufferId, entity,
                                            new Dictionary<string, object>()
                                                {{"targetId", entity.entityData.id}, {"rogueId", rogueId}});
                                    }
                                }
                            }
                        }

                        // Clearing this stops the buffs from firing again until OnExecute picks
                        // new grids.
                        targetGrids = null;
                    }
                }

            if (isCountRogueEarning && progressTime >= 0)
            {
                progressMaxTime = progressTime - delta;
                if (progressTime > 0)
                {
                    //计算进度值进度值
                    var value = progressTime / progressMaxTime;
                }
                battleFacade.NotifyEvent("UpdateRogueTipsItem",  rogueId,
                    new RogueTipsItem() {progress = 0f, grey = true});

            }
        }
        
    }
}
