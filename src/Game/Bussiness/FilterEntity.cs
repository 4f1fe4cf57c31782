/*
 * Decides which battle entities a skill's target filters reject. Each SkillTargetFilterInfo names
 * a filter type in its 过滤 field. IsFilter looks that name up in a handler table filled by the
 * static constructor and runs the handler, where true means the entity is filtered out.
 * FilterEntitys prunes a list in place with these checks, and IsFilterEntity applies the same test
 * to a single entity id. Initialize must run before IsFilterEntity or the same-row filter is used,
 * because both read proxies that it caches in static fields.
 */
using Game.BussinessData;
using System;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class FilterEntity
    {
        /// <summary>
        /// Fetches each proxy only while its field is still null, so repeated calls keep the first
        /// references. IsFilterEntity needs battleEntityProxy and CheckSameRow needs
        /// battleLevelProxy.
        /// </summary>
        public static void Initialize()
        {
            if (battleEntityProxy == null)
                battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();

            if (battleLevelProxy == null)
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();

            if (battlePvpCtrl == null)
                battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
        }

        /// <summary>
        /// 过滤出满足要求的实体。从entitys中移除不满足要求的实体。
        /// </summary>
        /// <param name="entitys"></param>
        public static void FilterEntitys(List<BattleBaseEntity> entitys, SkillTargetFilterInfo[] targetFilter)
        {
            // With no filters every entity is kept and the list is left untouched.
            if (targetFilter == null || targetFilter.Length == 0)
                return;

            // Indices are collected first instead of removing during the loop, because removing
            // while walking forward would shift later elements and skip some of them.
            List<int> removeIndex = new List<int>();
            for (int i = 0; i < entitys.Count; i++)
            {
                BattleBaseEntity entity = entitys[i];
                foreach (SkillTargetFilterInfo param in targetFilter)
                {
                    // One rejecting filter is enough to remove the entity, and the break stops its
                    // index from being recorded twice.
                    if (IsFilter(entity,param,null))
                    {
                        removeIndex.Add(i);
                        break;
                    }
                }
            }
            // Indices were recorded in ascending order, so walking backwards removes higher
            // positions first and keeps lower indices valid. With matches at 1 and 3 in a list of
            // five, 3 goes first and then 1, which leaves the original elements 0, 2 and 4.
            for (int i = removeIndex.Count; i >= 1; i--)
            {
                entitys.RemoveAt(removeIndex[i - 1]);
            }

        }

        /// <summary>
        /// 是否过滤掉实体。
        /// </summary>
        /// <param name="entityId"></param>
        /// <param name="targetFilter"></param>
        /// <returns></returns>
        public static bool IsFilterEntity(int entityId, List<SkillTargetFilterInfo> targetFilter)
        {
            // Same rule as FilterEntitys: an empty or null filter list keeps the entity.
            if (targetFilter == null ||  targetFilter.Count == 0)
                return false;

            // Looked up through the proxy cached by Initialize, and the handlers receive whatever
            // GetEntity returns for this id.
            BattleBaseEntity entity = battleEntityProxy.GetEntity(entityId);

            foreach (SkillTargetFilterInfo param in targetFilter)
            {
                if (IsFilter(entity, param, null))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 是否满足过滤条件。
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="param"></param>
        /// <returns></returns>
        public static bool IsFilter(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            // A filter type with no registered handler returns false, so the entity is kept. A
            // null 过滤 makes the Dictionary lookup throw ArgumentNullException.
            string filterType = param.过滤;
            if (!filterHandleDict.TryGetValue(filterType, out Func<BattleBaseEntity, SkillTargetFilterInfo, IEntityAble, bool> handle))
                return false;

            return handle.Invoke(entity, param, relEntity);
        }

        //-----------------------------------过滤处理器
        static Dictionary<string, Func<BattleBaseEntity, SkillTargetFilterInfo, IEntityAble, bool>>  filterHandleDict = new Dictionary<string, Func<BattleBaseEntity, SkillTargetFilterInfo, IEntityAble, bool>>();
        static BattleEntityProxy battleEntityProxy;
        static BattleLevelProxy battleLevelProxy;
        static BattlePvpCtrl battlePvpCtrl;

        /// <summary>
        /// Runs once before the class is first used, so the table is ready even if Initialize never
        /// runs. Each key is the text expected in 过滤, and because the indexer is used, a repeated
        /// key would replace the earlier handler without error.
        /// </summary>
        static FilterEntity()
        {
            filterHandleDict["存在Buff"] = ExistBuff;
            filterHandleDict["满血"] = MaxHp;
            filterHandleDict["指定单位ID"] = FixedUnitId;
            filterHandleDict["排除单位ID"] = NotFixedUnitId;
            filterHandleDict["排除实体ID"] = NotEntityId;
            filterHandleDict["存在Buff种类"] = ExistBuffClassify;
            filterHandleDict["不存在中毒效果"] = NotExistPoison;
            filterHandleDict["不存在眩晕效果"] = NotExistDizziness;
            filterHandleDict["存在眩晕效果"] = ExistDizziness;
            filterHandleDict["格子一致"] = IsSameGrid;
            filterHandleDict["怪物类型"] = CheckMonsterType;
            filterHandleDict["血量"] = CheckHp;
            filterHandleDict["目标在同一行"] = CheckSameRow;
        }

        /// <summary>
        /// Rejects entities that carry buff BuffID. A non-zero 层数 also demands at least that many
        /// stacks: 层数 3 with overlayNum 2 gives false and keeps the entity, while 层数 0 ignores
        /// stacks.
        /// </summary>
        static bool ExistBuff(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            int buffID = param.BuffID;
            BuffBase buff = entity.GetBuffById(buffID);
            if (param.层数 != 0 && buff != null)
            {
                return buff.overlayNum >= param.层数;
            }
            return buff != null;
        }

        /// <summary>
        /// Uses total attributes for both values, so an entity whose hp has reached or passed
        /// max_hp is rejected.
        /// </summary>
        static bool MaxHp(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            long maxHpValue = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            long hpValue = entity.GetTotalAttr(BattleDefine.Attr.hp);
            return hpValue >= maxHpValue;
        }

        /// <summary>
        /// Rejects every entity whose baseId differs from 单位ID, so only units of that id survive;
        /// NotFixedUnitId below is its exact inverse.
        /// </summary>
        static bool FixedUnitId(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            int filterID = param.单位ID;
            return entity.entityData.baseId != filterID;
        }

        static bool NotFixedUnitId(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            int filterID = param.单位ID;
            return entity.entityData.baseId == filterID;
        }

        /// <summary>
        /// Compares the per-instance id rather than baseId, so it rejects one specific entity
        /// rather than every unit of a kind.
        /// </summary>
        static bool NotEntityId(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            int filterId = param.实体ID;
            return entity.entityData.id == filterId;
        }

        /// <summary>
        /// Scans every buff without stopping early, and the result is true if any buff's config
        /// classify equals 种类 as an exact string.
        /// </summary>
        static bool ExistBuffClassify(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            string classify = param.种类;
            bool exist = false;
            foreach (var item in entity.buffList.Items())
            {
                if (item.Value.config.classify == classify)
                    exist = true;
            }
            return exist;
        }

        /// <summary>
        /// Rejects entities without the poison sign buff, so only poisoned entities remain.
        /// </summary>
        static bool NotExistPoison(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            if (entity.ExistSignBuff(BuffDefine.SpecType.poison))
            {
                return false;
            }
            return true;
        }

        static bool NotExistDizziness(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            if (entity.ExistSignBuff(BuffDefine.SpecType.dizziness))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads entity state rather than the dizziness sign buff that NotExistDizziness tests, so
        /// these two handlers look at different data.
        /// </summary>
        static bool ExistDizziness(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            return entity.IsState(BattleDefine.EntityState.dizziness);
        }

        static bool IsSameGrid(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            // Needs a related entity; if either side is null the result is false and the entity is
            // kept.
            return relEntity != null && entity != null && entity.curGrid == relEntity.curGrid;
        }

        /// <summary>
        /// 是否是符合的类型。
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="param"></param>
        /// <param name="relEntity"></param>
        /// <returns></returns>
        static bool CheckMonsterType(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            string type = param.类型;
            // Only these two type strings are recognised, and any other value returns false, which
            // keeps every entity.
            if(type == "精英和BOSS")
            {
                return FindEntityUtils.IsBossOrElite(entity);
            }
            else if(type == "飞行怪")
            {
                return FindEntityUtils.IsFlyMonster(entity);
            }
            return false;
        }

        /// <summary>
        /// 检查血量。
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="param"></param>
        /// <param name="relEntity"></param>
        /// <returns></returns>
        static bool CheckHp(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            int val = param.数值;
            long hp = entity.GetAttr(BattleDefine.Attr.hp);
            long checkVal = val;
            // 数值 is an absolute hp threshold unless 方式 is "百分比", in which case CalPctValue derives
            // the threshold from max_hp. This handler reads GetAttr, unlike the GetTotalAttr used
            // by MaxHp.
            if(param.方式 == "百分比")
            {
                checkVal = BattleHelper.CalPctValue(entity.GetAttr(BattleDefine.Attr.max_hp), val);
            }
            bool matched = false;
            // Example: 数值 500, 判断 "小于" and hp 300 give true, so the entity is rejected; a 判断
            // outside these five leaves matched false.
            if (param.判断 == "大于")
            {
                matched = hp > checkVal;
            }
            else if (param.判断 == "小于")
            {
                matched = hp < checkVal;
            }
            else if (param.判断 == "等于")
            {
                matched = hp == checkVal;
            }
            else if(param.判断 == "大于等于")
            {
                matched = hp >= checkVal;
            }
            else if (param.判断 == "小于等于")
            {
                matched = hp <= checkVal;
            }
            return matched;
        }

        /// <summary>
        /// 检查是否在同一行。
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="param"></param>
        /// <param name="relEntity"></param>
        /// <returns></returns>
        static bool CheckSameRow(BattleBaseEntity entity, SkillTargetFilterInfo param, IEntityAble relEntity)
        {
            // Without a related entity there is no reference row, so the entity is kept. Otherwise
            // both grids are mapped to rows through battleLevelProxy, which Initialize must have
            // set.
            if (relEntity == null)
                return false;
            int row = battleLevelProxy.GetGridRow(entity.curGrid);
            int mainRow = battleLevelProxy.GetGridRow(relEntity.curGrid);
            return row == mainRow;
        }
    }
}
