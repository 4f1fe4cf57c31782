/*
 * Tracks battle entities under their entity id in two collections: a FifoMap, walked when
 * answering queries, and a Dictionary, used to check membership. GetStrategyEntity returns the
 * live entities that match a group and defense id. AddStrategyEntity and RemoveStrategyEntity keep
 * both collections in step, and ResetData empties both.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class StrategyEntityElement
    {
        public long id;
        public BattleBaseEntity entity;
        public int angerTime;
        public int useCount;
        public int defenseId;
        public int groupIndex;
    }
    public class BattleStrategyProxy : Proxy
    {
        public BattleStrategyProxy(Facade facade) : base(facade)
        {
        }
        public override void OnLuaReload()
        {
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }
        public Logic.FifoMap<int, StrategyEntityElement> strategyEntitys = new Logic.FifoMap<int, StrategyEntityElement>();
        Dictionary<long, StrategyEntityElement> strategyEntityDict = new Dictionary<long, StrategyEntityElement>();
        public override void ResetData()
        {
            strategyEntitys.Clear();
            strategyEntityDict.Clear();
        }
        public void AddStrategyEntity(BattleBaseEntity entity)
        {
            // defenseId and groupIndex are copied from entityData at registration, so later
            // queries match these copies. angerTime and useCount start at 0.
            StrategyEntityElement strategyElement = new StrategyEntityElement()
            {
                id = entity.entityData.id,
                entity = entity,
                angerTime = 0,
                useCount = 0,
                defenseId = entity.entityData.defenseId,
                groupIndex = entity.entityData.groupIndex,
            };
            strategyEntitys.PushBack(entity.entityData.id, strategyElement);
            // The dictionary indexer replaces any entry already stored under the same id.
            strategyEntityDict[entity.entityData.id] = strategyElement;
        }
        public void UpdateLogic(int delta)
        {
        }
        /// <summary>
        /// Returns false for null, and otherwise true only for the two listed baseId values.
        /// </summary>
        public bool IsBossBox(BattleBaseEntity entity)
        {
            if (entity == null)
            {
                return false;
            }
            return entity.entityData.baseId == 70011 ||
                entity.entityData.baseId == 70012;
        }
        /// <summary>
        /// Removes the entry only when the id is present in both collections. An id missing from
        /// either leaves both untouched.
        /// </summary>
        public void RemoveStrategyEntity(int entityId)
        {
            StrategyEntityElement strategyElement = strategyEntitys.Get(entityId);
            if (strategyElement == null)
            {
                return;
            }
            if (!strategyEntityDict.ContainsKey(entityId))
            {
                return;
            }
            strategyEntitys.Remove(entityId);
            strategyEntityDict.Remove(entityId);
        }
        /// <summary>
        /// Filters on the copied groupIndex and defenseId and skips entities flagged isRemove.
        /// Returns a new list each call, empty when nothing matches.
        /// </summary>
        public List<BattleBaseEntity> GetStrategyEntity(int groupIndex, int defenseId)
        {
            List<BattleBaseEntity> resultList = new List<BattleBaseEntity>();
            foreach (var node in strategyEntitys.Items())
            {
                var value = node.Value;
                if (value.groupIndex == groupIndex && value.defenseId == defenseId && !value.entity.entityData.isRemove)
                {
                    resultList.Add(value.entity);
                }
            }
            return resultList;
        }
    }
}
