using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Game.Logic;
using Game.BussinessData;
using UniRx;
using DG.Tweening;

namespace Game.Bussiness
{
    public class BattleEntityProxy : Proxy
    {
        public FifoMap<int, BattleBaseEntity> entityList = new FifoMap<int, BattleBaseEntity>();
        public FifoMap<int, BattleBaseAtkEntity> atkEntityList = new FifoMap<int, BattleBaseAtkEntity>();
        FifoMap<int, BattleBaseEntity> preEntityList = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseAtkEntity> atkPreEntityList = new FifoMap<int, BattleBaseAtkEntity>();

        FifoMap<int, BattleBaseEntity> heroEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> heroEntityList2 = new FifoMap<int, BattleBaseEntity>();

        FifoMap<int, BattleBaseEntity> monsterEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> monsterEntityList2 = new FifoMap<int, BattleBaseEntity>();

        FifoMap<int, BattleBaseAtkEntity> bTreeEntityList1 = new FifoMap<int, BattleBaseAtkEntity>();
        FifoMap<int, BattleBaseAtkEntity> bTreeEntityList2 = new FifoMap<int, BattleBaseAtkEntity>();

        FifoMap<int, BattleBaseEntity> strategyUnitEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> strategyUnitEntityList2 = new FifoMap<int, BattleBaseEntity>();

        FifoMap<int, BattleBaseEntity> summonUnitEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> summonUnitEntityList2 = new FifoMap<int, BattleBaseEntity>();

        FifoMap<int, BattleBaseEntity> dropUnitEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> dropUnitEntityList2 = new FifoMap<int, BattleBaseEntity>();

        FifoMap<int, BattleBaseEntity> heroSummonEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> heroSummonEntityList2 = new FifoMap<int, BattleBaseEntity>();

        FifoMap<int, BattleBaseEntity> guideHeroEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> guideHeroEntityList2 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> roleStrategyEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> roleStrategyEntityList2 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> eliteAndBossEntityList1 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> eliteAndBossEntityList2 = new FifoMap<int, BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> strategyMoveUnitEntityList = new FifoMap<int, BattleBaseEntity>();
        Dictionary<int, BattleBaseEntity> dicEntitys = new Dictionary<int, BattleBaseEntity>();
        PrimitiveFifoMap<BattleBaseEntity, bool> removeEntitys = new PrimitiveFifoMap<BattleBaseEntity, bool>();

        public Dictionary<int, BattleHeroEntity> heroEntityDict = new Dictionary<int, BattleHeroEntity>();

        Dictionary<int, BattleBaseAtkEntity> dicAtkEntitys = new Dictionary<int, BattleBaseAtkEntity>();
        PrimitiveFifoMap<BattleBaseAtkEntity, bool> removeAtkEntitys = new PrimitiveFifoMap<BattleBaseAtkEntity, bool>();

        Dictionary<int, List<int>> baseIdEntitys = new Dictionary<int, List<int>>();
        Dictionary<int, List<int>> baseIdPvpEntitys = new Dictionary<int, List<int>>(); //其他玩家的群模式会保存在这里

        public PrimitiveFifoMap<BTree, int> skillList = new PrimitiveFifoMap<BTree, int>();
        PrimitiveFifoMap<BTree, bool> removeSkills = new PrimitiveFifoMap<BTree, bool>();

        public FifoMap<int, BuffBase> buffList = new FifoMap<int, BuffBase>();
        public FifoMap<int, BuffBase> preBuffList = new FifoMap<int, BuffBase>();
        FifoMap<int, BuffBase> removeOrderBuffs = new FifoMap<int, BuffBase>();
        FifoMap<int, BuffBase> removeBuffList = new FifoMap<int, BuffBase>();
        public FifoMap<int, BuffBase> renderBuffList = new FifoMap<int, BuffBase>();

        public FifoMap<int, Passive> passiveList = new FifoMap<int, Passive>();
        FifoMap<int, Passive> removePassives = new FifoMap<int, Passive>();

        public List<RouteShow> routeShowList = new List<RouteShow>();

        public FifoMap<int, EventBase> eventList = new FifoMap<int, EventBase>();
        FifoMap<int, EventBase> removeEvents = new FifoMap<int, EventBase>();
        BattleChessProxy battleChessProxy;
        BattleLevelProxy battleLevelProxy;
        BattleEventCtrl battleEventCtrl;
        BattlePvpProxy battlePvpProxy;
        BattleMonsterGridCtrl battleMonsterGridCtrl;
        BattleFrameOpCtrl battleFrameOpCtrl;
        BattleAiCtrl battleAiCtrl;
        BattleProxy battleProxy;
        BattleStrategyProxy battleStrategyProxy;

        BattleFacade battleFacade;

        //用来存储需要被清理的entity
        public FifoMap<int, FifoSet<BattleBaseEntity>> inValidEntityList = new FifoMap<int, FifoSet<BattleBaseEntity>>();
        public FifoMap<int, FifoSet<BattleBaseAtkEntity>> inValidAtkEntityList = new FifoMap<int, FifoSet<BattleBaseAtkEntity>>();
        int entityUniqueId1 = 100000000;
        int entityUniqueId2 = 200000000;
        int entityUniqueId1Max = 199999999;
        int entityUniqueId2Max = 299999999;

        HashSet<int> dicNotShowMonsterSpGrid = new HashSet<int>();

        public BattleEntityProxy(Facade facade) : base(facade)
        {

            for (int i = 98; i <= 120; i++)
            {
                dicNotShowMonsterSpGrid.Add(i);
            }
        }

        public override void OnLuaReload()
        {
            battleFacade = Facade.GetFacade<BattleFacade>();
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();
            battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleFrameOpCtrl = Facade.GetCtrl<BattleFrameOpCtrl>();
            battleAiCtrl = Facade.GetCtrl<BattleAiCtrl>();
            battleProxy = Facade.GetProxy<BattleProxy>();
            battleStrategyProxy = Facade.GetProxy<BattleStrategyProxy>();

        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public int GetEntityUniqueId(int groupIndex)
        {
            if (groupIndex == 1)
            {
                entityUniqueId1++;
                if (entityUniqueId1 >= entityUniqueId1Max)
                {
                    entityUniqueId1 = 100000000;
                }
                return entityUniqueId1;
            }
            else if (groupIndex == 2)
            {
                entityUniqueId2++;
                if (entityUniqueId2 >= entityUniqueId2Max)
                {
                    entityUniqueId2 = 200000000;
                }
                return entityUniqueId2;
            }
            throw new Exception("groupIndex必须传入1或2");
        }

        public void ResetUniqueId()
        {
            entityUniqueId1 = 100000000;
            entityUniqueId2 = 200000000;
        }

        public override void ResetData()
        {
            skillList.Clear();
            removeSkills.Clear();

            foreach (var r in routeShowList)
            {
                r.DeleteMe();
            }
            routeShowList.Clear();

            heroEntityList1.Clear();
            heroEntityList2.Clear();
            monsterEntityList1.Clear();
            monsterEntityList2.Clear();
            bTreeEntityList1.Clear();
            bTreeEntityList2.Clear();
            strategyUnitEntityList1.Clear();
            strategyUnitEntityList2.Clear();
            summonUnitEntityList1.Clear();
            summonUnitEntityList2.Clear();
            dropUnitEntityList1.Clear();
            dropUnitEntityList2.Clear();
            heroSummonEntityList1.Clear();
            heroSummonEntityList2.Clear();
            guideHeroEntityList1.Clear();
            guideHeroEntityList2.Clear();
            roleStrategyEntityList1.Clear();
            roleStrategyEntityList2.Clear();

            eliteAndBossEntityList1.Clear();
            eliteAndBossEntityList2.Clear();

            strategyMoveUnitEntityList.Clear();

            removeEvents.Clear();
            foreach (var kv in passiveList.Items())
            {
                kv.Value.Remove();
            }
            passiveList.Clear();
            removePassives.Clear();

            foreach (var kv in buffList.Items())
            {
                kv.Value.Destroy();
            }
            buffList.Clear();
            foreach (var kv in preBuffList.Items())
            {
                kv.Value.Destroy();
            }
            preBuffList.Clear();

            foreach (var kv in eventList.Items())
            {
                kv.Value.Remove();
            }
            eventList.Clear();

            removeOrderBuffs.Clear();
            removeBuffList.Clear();
            renderBuffList.Clear();

            heroEntityDict.Clear();

            baseIdEntitys.Clear();
            baseIdPvpEntitys.Clear();

            foreach (var kv in inValidEntityList.Items())
            {
                kv.Value.Clear();
            }
            inValidEntityList.Clear();
            foreach (var kv in inValidAtkEntityList.Items())
            {
                kv.Value.Clear();
            }
            inValidAtkEntityList.Clear();
        }

        public void AddEntity(int id, BattleBaseEntity entity)
        {
            AddEntityInner(id, entity, false);
        }

        public void AddEntityNextFrame(int id, BattleBaseEntity entity)
        {
            AddEntityInner(id, entity, true);
        }

        private void AddEntityInner(int id, BattleBaseEntity entity, bool addNextFrame)
        {
            if (dicEntitys.ContainsKey(id))
            {
                return;
            }
            if (addNextFrame)
            {
                entity.frame = BattleDefine.logicFrame + 1;
                preEntityList.PushBack(id, entity);
            }
            else
            {
                entity.frame = BattleDefine.logicFrame;
                entityList.PushBack(id, entity);
            }
            RefactorSubList(entity);
            dicEntitys[id] = entity;

            if (entity.entityData.subType == BattleDefine.EntitySubType.place_hero)
            {
                AddHeroEntity(entity.entityData.id, entity as BattleHeroEntity);
            }

            int baseId = entity.entityData.baseId;
            if (baseId == 0)
            {
                return;
            }

            if (entity.entityData.subType == BattleDefine.EntitySubType.place_hero)
            {
                if (entity.entityData.groupIndex != battlePvpProxy.groupIndex)
                {
                    List<int> aryEntityIds;
                    if (!baseIdPvpEntitys.TryGetValue(baseId, out aryEntityIds))
                    {
                        aryEntityIds = new List<int>();
                        baseIdPvpEntitys[baseId] = aryEntityIds;
                    }
                    aryEntityIds.Add(id);
                }
                else
                {
                    List<int> aryEntityIds;
                    if (!baseIdEntitys.TryGetValue(baseId, out aryEntityIds))
                    {
                        aryEntityIds = new List<int>();
                        baseIdEntitys[baseId] = aryEntityIds;
                    }
                    aryEntityIds.Add(id);
                }
            }
        }

        public void AddAtkEntity(int id, BattleBaseAtkEntity entity)
        {
            AddAtkEntityInner(id, entity, false);
        }

        public void AddAtkEntityNextFrame(int id, BattleBaseAtkEntity entity)
        {
            AddAtkEntityInner(id, entity, true);
        }

        void AddAtkEntityInner(int id, BattleBaseAtkEntity entity, bool addNextFrame)
        {
            if (dicAtkEntitys.ContainsKey(id))
            {
                return;
            }
            if (addNextFrame)
            {
                entity.frame = BattleDefine.logicFrame;
                atkPreEntityList.PushBack(id, entity);
            }
            else
            {
                entity.frame = BattleDefine.logicFrame;
                atkEntityList.PushBack(id, entity);
            }
            dicAtkEntitys[id] = entity;

            int entityGroupIndex = entity.entityData.groupIndex;
            var list = GetAtkEntitySubList(entityGroupIndex);
            list.PushBack(entity.entityData.id, entity);
        }

        public void EnqueuePreEntityList()
        {
            foreach (var kv in preEntityList.Items())
            {
                entityList.PushBack(kv.Key, kv.Value);
            }
            preEntityList.Clear();

            foreach (var kv in atkPreEntityList.Items())
            {
                atkEntityList.PushBack(kv.Key, kv.Value);
            }
            atkPreEntityList.Clear();

            foreach (var kv in preBuffList.Items())
            {
                buffList.PushBack(kv.Key, kv.Value);
            }
            preBuffList.Clear();
        }

        public FifoMap<int, BattleBaseAtkEntity> GetAtkEntitySubList(int groupIndex)
        {
            FifoMap<int, BattleBaseAtkEntity> entityList = null;
            switch (groupIndex)
            {
                case 1:
                    entityList = bTreeEntityList1;
                    break;
                case 2:
                    entityList = bTreeEntityList2;
                    break;
            }
            return entityList;
        }

        public FifoMap<int, BattleBaseEntity> GetEntitySubList(BattleDefine.EntityType entityType, int groupIndex)
        {
            FifoMap<int, BattleBaseEntity> entityList = null;
            switch (entityType)
            {
                case BattleDefine.EntityType.hero:
                    switch (groupIndex)
                    {
                        case 1:
                            entityList = heroEntityList1;
                            break;
                        case 2:
                            entityList = heroEntityList2;
                            break;
                    }
                    break;
                case BattleDefine.EntityType.monster:
                    switch (groupIndex)
                    {
                        case 1:
                            entityList = monsterEntityList1;
                            break;
                        case 2:
                            entityList = monsterEntityList2;
                            break;
                    }
                    break;
                case BattleDefine.EntityType.strategy_unit:
                    switch (groupIndex)
                    {
                        case 1:
                            entityList = strategyUnitEntityList1;
                            break;
                        case 2:
                            entityList = strategyUnitEntityList2;
                            break;
                    }
                    break;
                case BattleDefine.EntityType.summon_unit:
                    switch (groupIndex)
                    {
                        case 1:
                            entityList = summonUnitEntityList1;
                            break;
                        case 2:
                            entityList = summonUnitEntityList2;
                            break;
                    }
                    break;
                case BattleDefine.EntityType.drop_unit:
                    switch (groupIndex)
                    {
                        case 1:
                            entityList = dropUnitEntityList1;
                            break;
                        case 2:
                            entityList = dropUnitEntityList2;
                            break;
                    }
                    break;
                case BattleDefine.EntityType.hero_summon:
                    switch (groupIndex)
                    {
                        case 1:
                            entityList = heroSummonEntityList1;
                            break;
                        case 2:
                            entityList = heroSummonEntityList2;
                            break;
                    }
                    break;
                case BattleDefine.EntityType.guide_hero:
                    switch (groupIndex)
                    {
                        case 1:
                            entityList = guideHeroEntityList1;
                            break;
                        case 2:
                            entityList = guideHeroEntityList2;
                            break;
                    }
                    break;
                case BattleDefine.EntityType.role_strategy:
                    switch (groupIndex)
                    {
                        case 1:
                            entityList = roleStrategyEntityList1;
                            break;
                        case 2:
                            entityList = roleStrategyEntityList2;
                            break;
                    }
                    break;
            }
            if (entityList == null)
            {
                entityList = new FifoMap<int, BattleBaseEntity>();
            }
            return entityList;
        }

        public void RefactorSubList(BattleBaseEntity entity)
        {
            int entityGroupIndex = entity.entityData.groupIndex;
            var list = GetEntitySubList(entity.entityData.entityType, entityGroupIndex);
            list.PushBack(entity.entityData.id, entity);

            if (FindEntityUtils.IsBossOrElite(entity))
            {
                bool fireBallToTop = false;
                if (battleProxy.IsSingleWeekChallenge())
                {
                    fireBallToTop = FindEntityUtils.IsFireBall(entity);
                }
                if (fireBallToTop)
                {
                    if (entityGroupIndex == 1)
                    {
                        eliteAndBossEntityList1.PushHead(entity.entityData.id, entity);
                    }
                    else if (entityGroupIndex == 2)
                    {
                        eliteAndBossEntityList2.PushHead(entity.entityData.id, entity);
                    }
                }
                else
                {
                    if (entityGroupIndex == 1)
                    {
                        eliteAndBossEntityList1.PushBack(entity.entityData.id, entity);
                    }
                    else if (entityGroupIndex == 2)
                    {
                        eliteAndBossEntityList2.PushBack(entity.entityData.id, entity);
                    }
                }
            }
        }
        public void CooperateRefactorSubList(BattleBaseEntity entity)
        {
            int entityGroupIndex = entity.entityData.groupIndex == battlePvpProxy.groupIndex ? battlePvpProxy.pkGroupIndex : battlePvpProxy.groupIndex;
            var list = GetEntitySubList(entity.entityData.entityType, entityGroupIndex);
            list.PushBack(entity.entityData.id, entity);
        }
        public void RemoveCooperateSubList(BattleBaseEntity entity)
        {
            int entityGroupIndex = entity.entityData.groupIndex == battlePvpProxy.groupIndex ? battlePvpProxy.pkGroupIndex : battlePvpProxy.groupIndex;
            var list = GetEntitySubList(entity.entityData.entityType, entityGroupIndex);
            list.Remove(entity.entityData.id);
        }

        public BattleBaseEntity GetEntity(int entityId)
        {
            if (entityId == 0)
            {
                return null;
            }
            BattleBaseEntity entity;
            if (!dicEntitys.TryGetValue(entityId, out entity))
            {
                return null;
            }
            return entity;
        }
        public BattleBaseAtkEntity GetAtkEntity(int entityId)
        {
            if (entityId == 0)
            {
                return null;
            }
            BattleBaseAtkEntity entity;
            if (!dicAtkEntitys.TryGetValue(entityId, out entity))
            {
                return null;
            }
            return entity;
        }

        public List<int> GetEntityIdByBaseId(int baseId, int groupIndex)
        {
            if (groupIndex != battlePvpProxy.groupIndex)
            {
                List<int> aryEntityIds;
                if (!baseIdPvpEntitys.TryGetValue(baseId, out aryEntityIds))
                {
                    return new List<int>();
                }
                else
                {
                    return aryEntityIds;
                }
            }
            else
            {
                List<int> aryEntityIds;
                if (!baseIdEntitys.TryGetValue(baseId, out aryEntityIds))
                {
                    return new List<int>();
                }
                else
                {
                    return aryEntityIds;
                }
            }
        }
        public bool ExistsHeroEntityByBaseId(int baseId, int groupIndex)
        {
            var ids = GetEntityIdByBaseId(baseId, groupIndex);
            return ids.Count > 0;
        }

        void AddHeroEntity(int unionId, BattleHeroEntity entity)
        {
#if BATTLE_DEBUG
            if (unionId == 0)
            {
                DebugUtils.LogErrorFormat("AddUnitEntity no unionId");
                return;
            }
#endif
            heroEntityDict[unionId] = entity;
        }

        public List<BattleHeroEntity> GetHeroEntityByBaseId(int baseId, int groupIndex)
        {
            var ids = GetEntityIdByBaseId(baseId, groupIndex);
            List<BattleHeroEntity> heroes = new List<BattleHeroEntity>();
            foreach (var id in ids)
            {
                heroes.Add(GetEntity(id) as BattleHeroEntity);
            }
            return heroes;
        }

        public BattleHeroEntity GetHeroByUnionId(int unionId)
        {
            BattleHeroEntity hero;
            if (!heroEntityDict.TryGetValue(unionId, out hero))
            {
                return null;
            }
            return hero;
        }

        public void RemoveHeroEntity(int unionId, int groupIndex)
        {
            var hero = GetHeroByUnionId(unionId);
            if (hero == null)
            {
                return;
            }

            heroEntityDict.Remove(unionId);
        }

        public void RemoveAtkEntity(BattleBaseAtkEntity entity, bool destroyImmediate = false)
        {
            RemoveAtkEntityById(entity.entityData.id, destroyImmediate);
        }

        void RemoveAtkEntityById(int entityId, bool destroyImmediate)
        {
            BattleBaseAtkEntity entity = atkEntityList.Get(entityId);
            if (entity == null)
            {
                PrintUtils.LogErrorFormat("RemoveAtkEntity没找到entityId，是否要移除的是BattleBaseEntity?", entityId);
                return;
            }
            if (removeAtkEntitys.Contains(entity))
            {
                return;
            }
            removeAtkEntitys.PushBack(entity, destroyImmediate);
            entity.DisableRemove(false);
        }

        public void RemoveEntity(BattleBaseEntity entity, bool destroyImmediate = true, bool isNotSp = false)
        {
            RemoveEntityById(entity.entityData.id, destroyImmediate, isNotSp);
        }

        public void RemoveEntityById(int entityId, bool destroyImmediate = true, bool isNotSp = false)
        {
            var entity = entityList.Get(entityId);
            if (entity == null)
            {
                PrintUtils.LogFormat("RemoveEntity没找到entityId，是否要移除的是BattleBaseAtkEntity?", entityId);
                return;
            }
            if (removeEntitys.Contains(entity))
            {
                return;
            }
            removeEntitys.PushBack(entity, destroyImmediate);

            var entityType = entity.entityData.entityType;
            int entityGroupIndex = entity.entityData.groupIndex;

            if (entity.entityData.baseId > 0)
            {
                battleEventCtrl.OnRemoveEntity(entityId, entity.entityData.baseId, entityType);
            }
            entity.DisableRemove(false);
            if (entity.entityData.subType == BattleDefine.EntitySubType.place_hero)
            {
                battleChessProxy.RemoveHero(entityId);
                NotifyEvent("RemoveHero", entityId);
            }
            else if (entityType == BattleDefine.EntityType.monster)
            {
                int unitCategoryType = (entity.GetConfig() as UnitInfo).unit_category_type;
                MonsterEntityData entityData = entity.entityData as MonsterEntityData;
                Vector3 pos = entity.GetRenderPos();
                battleLevelProxy.RemoveRoundUnit(entityData.round, (BattleDefine.UnitCategoryType)unitCategoryType, entityData.groupIndex, pos, entityData.notCalRoundUnit, entityData.isHeroSummon);
                battleLevelProxy.RemoveGateUnit(entityData.gateId, unitCategoryType, entityData.notCalRoundUnit, entityData.isHeroSummon);
                if (unitCategoryType != 2)
                {
                    battleLevelProxy.RemoveConfigMonsterNum(entityGroupIndex);
                    battleLevelProxy.RemoveMonsterNum(entityGroupIndex);
                }
                battleMonsterGridCtrl.ExitGrid(entity, entity.gridIndex, entityGroupIndex, entity.curGrid);
                battleEventCtrl.OnUnitExitGrid(entity.entityData.id, entity.entityData.baseId, entity.curGrid, entity.curGrid);

                if (FindEntityUtils.IsBossOrElite(entity))
                {
                    battlePvpProxy.RemoveMonsterExtraGridsByEntity(entityGroupIndex, entity.entityData.id);
                }

                if (isNotSp)
                {
                    return;
                }
                long sp = battleEventCtrl.OnKillUnitGetSp(entity.entityData);
                battleAiCtrl.AddSp(entityGroupIndex, (int)sp);
                if (battleProxy.IsPvp() || battleProxy.IsSingleMode())
                {
                    if (battlePvpProxy.IsMe(entityGroupIndex))
                    {
                        System.Action<object> callback = (obj) =>
                        {
                            battleProxy.ChangeExistSp((int)sp);
                        };
                        if (sp > 0)
                        {
                            if (!BattleDefine.isHeroSkillPreview && !dicNotShowMonsterSpGrid.Contains(entity.curGrid))
                            {
                                if (battlePvpProxy.settleGateId >= 5)
                                {
                                    NotifyEvent("PlayBounceMonsterSp", pos);
                                    callback(null);
                                }
                                else if (battleAiCtrl.GetIsOpenSelfArenaAi())
                                {
                                    BattleLockStepTimerManager.Instance.AddFrameTimerByNextFrame(1, 1500, callback);
                                }
                                else
                                {
                                    battleFacade.NotifyEvent("PlayFlyMonsterSp", pos, callback);
                                }
                            }
                            else
                            {
                                callback(null);
                            }
                        }
                        if (battleProxy.IsSingleWeekChallenge())
                        {
                            int addScore = (entity.entityData as MonsterEntityData).weekChallengeScore;
                            if (addScore > 0)
                            {
                                battleProxy.ChangeWeekChallengeScore(addScore);
                                NotifyEvent("ShowFlyWeekChallengeFireItem", pos, addScore);
                            }
                        }
                        else if (battleProxy.IsSingleTower())
                        {
                            if (FindEntityUtils.IsBoss(entity))
                            {
                                battleFacade.NotifyEvent("OnRemoveBossEntity");
                            }
                        }
                    }
                }
                else if (battleProxy.IsPve())
                {
                    battleProxy.ChangeExistSp((int)sp);
                }
            }
            else if (entityType == BattleDefine.EntityType.strategy_unit)
            {
                battleStrategyProxy.RemoveStrategyEntity(entityId);
            }
        }

        public bool IsRemoveEntity(int id)
        {
            BattleBaseEntity entity = entityList.Get(id);
            if (entity == null)
            {
                return false;
            }
            return removeEntitys.Contains(entity);
        }

        public void ClearAtkEntityData(BattleBaseAtkEntity entity)
        {
            int baseId = entity.entityData.baseId;
            int groupIndex = entity.entityData.groupIndex;
            int entityId = entity.entityData.id;
            dicAtkEntitys.Remove(entity.entityData.id);
        }

        public void ClearEntityData(BattleBaseEntity entity)
        {
            int baseId = entity.entityData.baseId;
            int groupIndex = entity.entityData.groupIndex;
            int entityId = entity.entityData.id;

            BattleDefine.EntitySubType subType = entity.entityData.subType;

            if (subType == BattleDefine.EntitySubType.place_hero)
            {
                RemoveHeroEntity(entity.entityData.id, groupIndex);
            }
            dicEntitys.Remove(entity.entityData.id);

            if (subType == BattleDefine.EntitySubType.place_hero)
            {
                List<int> aryEntityIds = null;
                if (groupIndex != battlePvpProxy.groupIndex)
                {
                    baseIdPvpEntitys.TryGetValue(baseId, out aryEntityIds);
                }
                else
                {
                    baseIdEntitys.TryGetValue(baseId, out aryEntityIds);
                }
                if (aryEntityIds == null)
                {
                    return;
                }

                int removeIndex = -1;
                for (int i = 0; i < aryEntityIds.Count; i++)
                {
                    if (aryEntityIds[i] == entityId)
                    {
                        removeIndex = i;
                        break;
                    }
                }
                if (removeIndex > -1)
                {
                    aryEntityIds.RemoveAt(removeIndex);
                }
            }
        }

        public void ClearAllEntity()
        {
            foreach (var kv in entityList.Items())
            {
                kv.Value.DeleteMe();
            }
            entityList.Clear();
            foreach (var kv in atkEntityList.Items())
            {
                kv.Value.DeleteMe();
            }
            atkEntityList.Clear();
            foreach (var kv in preEntityList.Items())
            {
                kv.Value.DeleteMe();
            }
            preEntityList.Clear();
            foreach (var kv in atkPreEntityList.Items())
            {
                kv.Value.DeleteMe();
            }
            atkPreEntityList.Clear();
            heroEntityList1.Clear();
            heroEntityList2.Clear();
            monsterEntityList1.Clear();
            monsterEntityList2.Clear();
            bTreeEntityList1.Clear();
            bTreeEntityList2.Clear();
            strategyUnitEntityList1.Clear();
            strategyUnitEntityList2.Clear();
            summonUnitEntityList1.Clear();
            summonUnitEntityList2.Clear();
            dropUnitEntityList1.Clear();
            dropUnitEntityList2.Clear();
            heroSummonEntityList1.Clear();
            heroSummonEntityList2.Clear();
            roleStrategyEntityList1.Clear();
            roleStrategyEntityList2.Clear();
            eliteAndBossEntityList1.Clear();
            eliteAndBossEntityList2.Clear();
            dicEntitys.Clear();
            dicAtkEntitys.Clear();
            removeEntitys.Clear();
            inValidAtkEntityList.Clear();
            inValidEntityList.Clear();
        }

        public bool ExistEntity(int id)
        {
            return dicEntitys.ContainsKey(id);
        }

        public bool ExistAtkEntity(int id)
        {
            return dicAtkEntitys.ContainsKey(id);
        }

        public void GetEntityListByGroupIndex<T>(BattleDefine.EntityType entityType, int groupIndex, List<T> entitys, int excludeEntityId = 0, BattleDefine.EntityGroup group = BattleDefine.EntityGroup.ignore, int num = 0, bool needVirtualHero = false, int specBaseId = 0) where T : BattleBaseEntity
        {
            FifoMap<int, BattleBaseEntity> list = GetEntitySubList(entityType, groupIndex);
            foreach (var kv in list.Items())
            {
                var baseData = kv.Value.entityData;
                int entityId = baseData.id;

                bool isExclude = false;
                if (entityType == BattleDefine.EntityType.hero)
                {
                    isExclude = kv.Value.IsState(BattleDefine.EntityState.merge_skill) || baseData.isVirtualHero || !battleChessProxy.IsVaildHero(entityId);
                    if (needVirtualHero && baseData.isVirtualHero)
                    {
                        isExclude = false;
                    }
                }
                if (excludeEntityId == 0 || excludeEntityId != entityId)
                {
                    if (group == BattleDefine.EntityGroup.ignore || kv.Value.entityData.group == group)
                    {
                        if (!isExclude)
                        {
                            if (specBaseId == 0 || specBaseId == baseData.baseId)
                            {
                                entitys.Add(kv.Value as T);
                                if (num != 0 && entitys.Count >= num)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }
            }
        }

        public int GetMonsterCountByGroupIndex(int groupIndex)
        {
            FifoMap<int, BattleBaseEntity> list = GetEntitySubList(BattleDefine.EntityType.monster, groupIndex);
            return list.Count;
        }

        public int GetEliteAndBossCountByGroupIndex(int groupIndex)
        {
            int count = 0;
            if (battleProxy.IsCooperate())
            {
                count = eliteAndBossEntityList1.Count + eliteAndBossEntityList2.Count;

            }
            else if (groupIndex == 1)
            {
                count = eliteAndBossEntityList1.Count;
            }
            else
            {
                count = eliteAndBossEntityList2.Count;
            }
            return count;
        }
        private static readonly Comparison<BattleNpcEntity> sortLessSorter = (BattleNpcEntity a, BattleNpcEntity b) =>
        {
            return AlgoUtils.SortLessThan(a.remainGridIndex, b.remainGridIndex);
        };
        public void GetMonsterListByGroupIndex<T>(int groupIndex, List<T> entitys, BattleDefine.EntityGroup group = BattleDefine.EntityGroup.ignore, int num = 0) where T : BattleBaseEntity
        {
            GetEntityListByGroupIndex(BattleDefine.EntityType.monster, groupIndex, entitys, 0, group, num);
        }
        public void GetEliteAndBossByGroupIndex(int groupIndex, List<BattleNpcEntity> entitys, int? targetNum = null)
        {
            bool isCooperate = battleProxy.IsCooperate();
            if (isCooperate && targetNum != null && targetNum != 1)
            {
                foreach (var kv in eliteAndBossEntityList1.Items())
                {
                    entitys.Add(kv.Value as BattleNpcEntity);
                }
                foreach (var kv in eliteAndBossEntityList2.Items())
                {
                    entitys.Add(kv.Value as BattleNpcEntity);
                }
            }
            else
            {
                FifoMap<int, BattleBaseEntity> list = null;
                if (groupIndex == 1)
                {
                    list = eliteAndBossEntityList1;
                }
                else
                {
                    list = eliteAndBossEntityList2;
                }
                foreach (var kv in list.Items())
                {
                    entitys.Add(kv.Value as BattleNpcEntity);
                }
                if (isCooperate && entitys.Count <= 0)
                {
                    if (groupIndex == 1)
                    {
                        list = eliteAndBossEntityList2;
                    }
                    else
                    {
                        list = eliteAndBossEntityList1;
                    }
                    foreach (var kv in list.Items())
                    {
                        entitys.Add(kv.Value as BattleNpcEntity);
                    }
                }
            }
            entitys.Sort(sortLessSorter);
        }

        public void GetHeroListByGroupIndex<T>(int groupIndex, List<T> aryEntityList, int excludeHeroEntityId = 0, bool needVirtualHero = false) where T : BattleBaseEntity
        {
            GetEntityListByGroupIndex(BattleDefine.EntityType.hero, groupIndex, aryEntityList, excludeHeroEntityId, BattleDefine.EntityGroup.ignore, 0, needVirtualHero);
        }

        public void GetStrategyListByGroupIndex(int groupIndex, List<BattleBaseEntity> aryEntityList)
        {
            FifoMap<int, BattleBaseEntity> list = GetEntitySubList(BattleDefine.EntityType.strategy_unit, groupIndex);
            foreach (var kv in list.Items())
            {
                aryEntityList.Add(kv.Value);
            }
        }

        public void GetSummonUnitListByGroupIndex(int groupIndex, List<BattleNpcEntity> aryEntityList)
        {
            GetEntityListByGroupIndex(BattleDefine.EntityType.summon_unit, groupIndex, aryEntityList);
        }

        public void GetHeroSummonListByGroupIndex(int groupIndex, List<BattleNpcEntity> aryEntityList)
        {
            GetEntityListByGroupIndex(BattleDefine.EntityType.hero_summon, groupIndex, aryEntityList);
        }

        public void GetRoleStrategyListByGroupIndex<T>(int groupIndex, List<T> aryEntityList) where T : BattleBaseEntity
        {
            FifoMap<int, BattleBaseEntity> list = GetEntitySubList(BattleDefine.EntityType.role_strategy, groupIndex);
            foreach (var kv in list.Items())
            {
                var baseData = kv.Value.entityData;
                int entityId = baseData.id;

                aryEntityList.Add(kv.Value as T);
            }
        }
        public List<BattleBaseAtkEntity> GetBTreeListByGroupIndex(int groupIndex)
        {
            var list = GetAtkEntitySubList(groupIndex);
            List<BattleBaseAtkEntity> aryEntityList = new List<BattleBaseAtkEntity>();
            foreach (var kv in list.Items())
            {
                aryEntityList.Add(kv.Value);
            }
            return aryEntityList;
        }

        public int GetOppositeGroupIndex(int groupIndex)
        {
            if (groupIndex == 1)
            {
                return 2;
            }
            return 1;
        }

        public void AddRouteShow(RouteShow routeShow)
        {
            routeShowList.Add(routeShow);
        }

        public void RemoveRouteShow(RouteShow routeShow)
        {
            int index = routeShowList.IndexOf(routeShow);
            if (index == -1)
            {
                return;
            }
            routeShowList.RemoveAt(index);
        }

        public void RemoveDiscardRouteShow()
        {
            List<int> aryRemoveIndex = new List<int>();
            for (int i = 0; i < routeShowList.Count; i++)
            {
                if (routeShowList[i].isRemove)
                {
                    aryRemoveIndex.Add(i);
                }
            }
            for (int i = aryRemoveIndex.Count; i >= 1; i--)
            {
                int removeIndex = aryRemoveIndex[i - 1];
                routeShowList[removeIndex].DeleteMe();
                routeShowList.RemoveAt(removeIndex);
            }
        }

        public void HideSkillAndBuff()
        {
            foreach (var kv in bTreeEntityList1.Items())
            {
                if (kv.Value != null && kv.Value.gameObject != null)
                {
                    kv.Value.gameObject.SetSmartActive(false);
                }
            }
            foreach (var kv in bTreeEntityList2.Items())
            {
                if (kv.Value != null && kv.Value.gameObject != null)
                {
                    kv.Value.gameObject.SetSmartActive(false);
                }
            }
            foreach (var kv in buffList.Items())
            {
                if (kv.Value.effect != null && kv.Value.effect.gameObject != null)
                {
                    kv.Value.effect.gameObject.SetSmartActive(false);
                }
            }
        }

        public void AddEvent(EventBase e)
        {
            if (battleProxy.isBattle)
            {
                e.frame = BattleDefine.logicFrame;
                eventList.PushBack(e.id, e);
            }
            else
            {
                PrintUtils.LogErrorFormat("AddEvent时不在战斗中");
            }
        }

        public EventBase GetEvent(int id)
        {
            return eventList.Get(id);
        }

        public void RemoveEvent(int id, EventBase e)
        {
            removeEvents.PushBack(id, e);
        }

        public void CancelRemoveEvent(int id)
        {
            removeEvents.Remove(id);
        }

        public void AddBuff(BuffBase buff, bool addNextFrame)
        {
            if (addNextFrame)
            {
                buff.frame = BattleDefine.logicFrame + 1;
                preBuffList.PushBack(buff.id, buff);
            }
            else
            {
                buff.frame = BattleDefine.logicFrame;
                buffList.PushBack(buff.id, buff);
            }
        }

        public void AddRenderBuff(BuffBase buff)
        {
            renderBuffList.PushBack(buff.id, buff);
        }

        public void RemoveRenderBuff(BuffBase buff)
        {
            renderBuffList.Remove(buff.id);
        }

        public void RemoveBuffById(int id)
        {
            BuffBase buff = buffList.Get(id);
            if (buff != null)
            {
                RemoveBuff(buff);
            }
        }

        public void RemoveBuff(BuffBase buff)
        {
            int buffId = buff.id;
            removeOrderBuffs.PushBack(buffId, buff);
            if (removeBuffList.Get(buffId) == null)
            {
                removeBuffList.PushBack(buffId, buff);
            }
        }

        public void CancelRemoveBuff(BuffBase buff)
        {
            int buffId = buff.id;
            removeOrderBuffs.Remove(buffId);
            removeBuffList.Remove(buffId);
        }

        public void AddPassive(Passive passive)
        {
            passive.frame = BattleDefine.logicFrame;
            passiveList.PushBack(passive.id, passive);
        }
        public void RemovePassiveById(int passiveId)
        {
            Passive passive = passiveList.Get(passiveId);
            if (passive != null)
            {
                RemovePassive(passive);
            }
        }

        public void RemovePassive(Passive passive)
        {
            removePassives.PushBack(passive.id, passive);
        }
        public void CancelRemovePassive(Passive passive)
        {
            removePassives.Remove(passive.id);
        }


        public void AddSkillTree(BTree skill)
        {
            skillList.PushBack(skill, BattleDefine.logicFrame);
        }
        public void RemoveSkillTree(BTree skill)
        {
            removeSkills.PushBack(skill, true);
        }
        public void CancelRemoveSkill(BTree skill)
        {
            removeSkills.Remove(skill);
        }

        public void ClearFrame()
        {
#if BATTLE_DEBUG
            if (BattleDefine.isCheckServerAction)
            {
                PrintUtils.Log("开始deleteme list---");
            }
#endif
            foreach (var kv in removeEvents.Items())
            {
                kv.Value.Remove();
                if (battleProxy.isBattle)
                {
                    eventList.Remove(kv.Value.id);
                }
                else
                {
                    PrintUtils.LogErrorFormat("Remove Event时不在战斗中");
                }
            }
            removeEvents.Clear();

            foreach (var kv in removePassives.Items())
            {
                kv.Value.Remove();
                passiveList.Remove(kv.Value.id);
            }
            removePassives.Clear();

            List<BuffBase> removeBuffs = new List<BuffBase>();
            foreach (var kv in removeOrderBuffs.Items())
            {
                int id = kv.Value.id;
                buffList.Remove(id);
                removeBuffs.Add(kv.Value);
            }
            for (int i = removeBuffs.Count - 1; i >= 0; i--)
            {
                var buff = removeBuffs[i];
                buff.Remove();
            }
            removeOrderBuffs.Clear();

            foreach (var kv in removeBuffList.Items())
            {
                if (kv.Value.bindEntity.entityData != null)
                {
                    battleEventCtrl.OnRemoveBuff(kv.Value.buffId, kv.Value.bindEntity.entityData.id);
                }
                else
                {
                    PrintUtils.LogErrorFormat("Fuck Buff id:{0}, buffId:{1}, buffType:{2}, entityId:{3}", kv.Value.id, kv.Value.buffId, kv.Value.config.buff_type, kv.Value.bindEntity.entityId);
                }
            }
            removeBuffList.Clear();

            foreach (var kv in removeSkills.Items())
            {
                skillList.Remove(kv.Key);
            }
            removeSkills.Clear();

            foreach (var pair in removeAtkEntitys.Items())
            {
                var entity = pair.Key;
                bool destroyImmediate = pair.Value;
                int entityId = entity.entityData.id;
                atkEntityList.Remove(entityId);
                var list = GetAtkEntitySubList(entity.entityData.groupIndex);
                list.Remove(entityId);

                ClearAtkEntityData(entity);
                if (destroyImmediate)
                {
                    entity.DeleteMe();
                }
            }

            foreach (var pair in removeEntitys.Items())
            {
                var entity = pair.Key;
                bool destroyImmediate = pair.Value;
                int entityId = entity.entityData.id;

                entityList.Remove(entityId);

                if (entity.IsHero())
                {
                    battleChessProxy.RemoveHeroGrid(entityId, entity.entityData.groupIndex);
                }
                var list = GetEntitySubList(entity.entityData.entityType, entity.entityData.groupIndex);
                list.Remove(entityId);

                if (FindEntityUtils.IsBossOrElite(entity))
                {
                    if (entity.entityData.groupIndex == 1)
                    {
                        eliteAndBossEntityList1.Remove(entity.entityData.id);
                    }
                    else if (entity.entityData.groupIndex == 2)
                    {
                        eliteAndBossEntityList2.Remove(entity.entityData.id);
                    }
                }

                if (entity.entityData.isCooperateGroup)
                {
                    int entityGroupIndex = entity.entityData.groupIndex == battlePvpProxy.groupIndex ? battlePvpProxy.pkGroupIndex : battlePvpProxy.groupIndex;
                    list = GetEntitySubList(entity.entityData.entityType, entityGroupIndex);
                    list.Remove(entityId);
                }

                ClearEntityData(entity);
                if (destroyImmediate)
                {
                    entity.DeleteMe();
                }
            }

            removeAtkEntitys.Clear();
            removeEntitys.Clear();

            var aiMgr = AIManager.Instance;
            aiMgr.OverFrame();
#if BATTLE_DEBUG
            if (BattleDefine.isCheckServerAction)
            {
                PrintUtils.Log("结束deleteme list---");
            }
#endif
        }

        public void RecordLastPos()
        {
            foreach (var kv in monsterEntityList1.Items())
            {
                BattleBaseEntity monsterEntity = kv.Value;
                if (!monsterEntity.entityData.isCooperateGroup || monsterEntity.entityData.isCooperateGroup && monsterEntity.entityData.groupIndex == 1)
                {
                    kv.Value.RecordLastPos();
                }
            }
            foreach (var kv in monsterEntityList2.Items())
            {
                BattleBaseEntity monsterEntity = kv.Value;
                if (!monsterEntity.entityData.isCooperateGroup || monsterEntity.entityData.isCooperateGroup && monsterEntity.entityData.groupIndex == 2)
                {
                    kv.Value.RecordLastPos();
                }
            }
            foreach (var kv in bTreeEntityList1.Items())
            {
                kv.Value.RecordLastPos();
            }

            foreach (var kv in bTreeEntityList1.Items())
            {
                kv.Value.RecordLastPos();
            }

            foreach (var kv in bTreeEntityList2.Items())
            {
                kv.Value.RecordLastPos();
            }

            foreach (var kv in summonUnitEntityList1.Items())
            {
                kv.Value.RecordLastPos();
            }

            foreach (var kv in summonUnitEntityList2.Items())
            {
                kv.Value.RecordLastPos();
            }

            foreach (var kv in heroSummonEntityList1.Items())
            {
                kv.Value.RecordLastPos();
            }

            foreach (var kv in heroSummonEntityList2.Items())
            {
                kv.Value.RecordLastPos();
            }
        }

        public void ResetMoveStep(bool recordLastPos)
        {
            var cur = bTreeEntityList1.First();
            while (cur != null)
            {
                var kv = cur.Value;
                if (recordLastPos)
                {
                    kv.Value.RecordLastPos();
                }
                kv.Value.ResetMoveStep();
                cur = cur.Next;
            }

            cur = bTreeEntityList2.First();
            while (cur != null)
            {
                var kv = cur.Value;
                if (recordLastPos)
                {
                    kv.Value.RecordLastPos();
                }
                kv.Value.ResetMoveStep();
                cur = cur.Next;
            }


            var monsterCur = monsterEntityList1.First();
            while (monsterCur != null)
            {
                var kv = monsterCur.Value;
                BattleBaseEntity monsterEntity = kv.Value;
                if (!monsterEntity.entityData.isCooperateGroup || monsterEntity.entityData.isCooperateGroup && monsterEntity.entityData.groupIndex == 1)
                {
                    if (recordLastPos)
                    {
                        kv.Value.RecordLastPos();
                    }
                    kv.Value.ResetMoveStep();
                }
                monsterCur = monsterCur.Next;
            }
            monsterCur = monsterEntityList2.First();
            while (monsterCur != null)
            {
                var kv = monsterCur.Value;
                BattleBaseEntity monsterEntity = kv.Value;
                if (!monsterEntity.entityData.isCooperateGroup || monsterEntity.entityData.isCooperateGroup && monsterEntity.entityData.groupIndex == 2)
                {
                    if (recordLastPos)
                    {
                        kv.Value.RecordLastPos();
                    }
                    kv.Value.ResetMoveStep();
                }
                monsterCur = monsterCur.Next;
            }

            var summonUnitCur = summonUnitEntityList1.First();
            while (summonUnitCur != null)
            {
                var kv = summonUnitCur.Value;
                BattleBaseEntity summonUnitEntity = kv.Value;
                if (recordLastPos)
                {
                    kv.Value.RecordLastPos();
                }
                kv.Value.ResetMoveStep();
                summonUnitCur = summonUnitCur.Next;
            }
            summonUnitCur = summonUnitEntityList2.First();
            while (summonUnitCur != null)
            {
                var kv = summonUnitCur.Value;
                BattleBaseEntity summonUnitEntity = kv.Value;
                if (recordLastPos)
                {
                    kv.Value.RecordLastPos();
                }
                kv.Value.ResetMoveStep();
                summonUnitCur = summonUnitCur.Next;
            }

            var heroSummonCur = heroSummonEntityList1.First();
            while (heroSummonCur != null)
            {
                var kv = heroSummonCur.Value;
                BattleBaseEntity heroSummonEntity = kv.Value;
                if (recordLastPos)
                {
                    kv.Value.RecordLastPos();
                }
                kv.Value.ResetMoveStep();
                heroSummonCur = heroSummonCur.Next;
            }
            heroSummonCur = heroSummonEntityList2.First();
            while (heroSummonCur != null)
            {
                var kv = heroSummonCur.Value;
                BattleBaseEntity heroSummonEntity = kv.Value;
                if (recordLastPos)
                {
                    kv.Value.RecordLastPos();
                }
                kv.Value.ResetMoveStep();
                heroSummonCur = heroSummonCur.Next;
            }

            var strategyUnitCur = strategyMoveUnitEntityList.First();
            while (strategyUnitCur != null)
            {
                var kv = strategyUnitCur.Value;
                BattleBaseEntity strategyUnitEntity = kv.Value;
                if (recordLastPos)
                {
                    kv.Value.RecordLastPos();
                }
                kv.Value.ResetMoveStep();
                strategyUnitCur = strategyUnitCur.Next;
            }
        }

        public void UpdateSkillLogic()
        {
            Dictionary<int, int> dicBattleStopFrame = battlePvpProxy.battleStopFrame;
            if (BattleDefine.logicFrame >= dicBattleStopFrame[1])
            {
                //stop frame 不正确可能导致服务器日志checkcode错误，所以logicFrame<stopFrame会跳过skill 调用，服务器也应该如此
                foreach (var kv in monsterEntityList1.Items())
                {
                    BattleBaseEntity monsterEntity = kv.Value;
                    if (!monsterEntity.entityData.isCooperateGroup || monsterEntity.entityData.isCooperateGroup && monsterEntity.entityData.groupIndex == 1)
                    {
                        var skills = monsterEntity.GetSkills();
                        foreach (var skill in skills)
                        {
                            skill.UpdateLogic(66);
                        }
                    }
                }
            }

            if (BattleDefine.logicFrame >= dicBattleStopFrame[2])
            {
                foreach (var kv in monsterEntityList2.Items())
                {
                    BattleBaseEntity monsterEntity = kv.Value;
                    if (!monsterEntity.entityData.isCooperateGroup || monsterEntity.entityData.isCooperateGroup && monsterEntity.entityData.groupIndex == 2)
                    {
                        var skills = monsterEntity.GetSkills();
                        foreach (var skill in skills)
                        {
                            skill.UpdateLogic(66);
                        }
                    }
                }
            }

            foreach (var kv in summonUnitEntityList1.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }
            foreach (var kv in summonUnitEntityList2.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }

            foreach (var kv in heroEntityList1.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }

            foreach (var kv in heroEntityList2.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }

            foreach (var kv in strategyUnitEntityList1.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }

            foreach (var kv in strategyUnitEntityList2.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }

            foreach (var kv in heroSummonEntityList1.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }

            foreach (var kv in heroSummonEntityList2.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }

            foreach (var kv in roleStrategyEntityList1.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }

            foreach (var kv in roleStrategyEntityList2.Items())
            {
                var skills = kv.Value.GetSkills();
                foreach (var skill in skills)
                {
                    skill.UpdateLogic(66);
                }
            }
        }

        public void AddUpdateMoveRampartUnit(BattleBaseEntity entity)
        {
            strategyMoveUnitEntityList.PushBack(entity.entityData.id, entity);
        }

        public void RemoveUpdateMoveRampartUnit(BattleBaseEntity entity)
        {
            strategyMoveUnitEntityList.Remove(entity.entityData.id);
        }

        public void AddToInvalidEntityList(BattleBaseEntity entity)
        {
            if (!BattleDefine.isGcEntityData)
            {
                return;
            }
            int frame = BattleDefine.logicFrame;
            FifoSet<BattleBaseEntity> set = inValidEntityList.Get(frame);
            if (set == null)
            {
                set = new FifoSet<BattleBaseEntity>();
                inValidEntityList.PushBack(frame, set);
            }
            set.PushBack(entity);
        }

        public void AddToInvalidAtkEntityList(BattleBaseAtkEntity entity)
        {
            if (!BattleDefine.isGcEntityData)
            {
                return;
            }
            int frame = BattleDefine.logicFrame;
            FifoSet<BattleBaseAtkEntity> set = inValidAtkEntityList.Get(frame);
            if (set == null)
            {
                set = new FifoSet<BattleBaseAtkEntity>();
                inValidAtkEntityList.PushBack(frame, set);
            }
            set.PushBack(entity);
        }

        public void OnCompleteClean()
        {
            if (!BattleDefine.isGcEntityData)
            {
                return;
            }
            int frame = BattleDefine.logicFrame;
            while (true)
            {
                var node = inValidEntityList.Head();
                if (node == null || node.Key + 480 > frame)
                {
                    break;
                }

                var set = inValidEntityList.PopHead();
                foreach (BattleBaseEntity entity in set.Items())
                {
                    if (entity.IsNoClean())
                    {
                        continue;
                    }
                    entity.OnCompleteClean();
                }
                set.Clear();
            }

            while (true)
            {
                var node = inValidAtkEntityList.Head();
                if (node == null || node.Key + 480 > frame)
                {
                    break;
                }

                var set = inValidAtkEntityList.PopHead();
                foreach (BattleBaseAtkEntity entity in set.Items())
                {
                    entity.OnCompleteClean();
                }
                set.Clear();
            }
        }
    }
}
