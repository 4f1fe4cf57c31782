/*
 * Keeps an ordered in-list and out-list of battle entities keyed by entity id for each of four
 * buff special types (poison, slowDown, firing, vulnerability). It also keeps a per-row counter
 * table for rows 1 to 24. PutIntoWar adds an entity to every in-list, OnHit moves it for one type
 * to the back of the out-list, OnDispel moves it back to the head of the in-list, and OnMonsterDie
 * drops it from all lists. GetSpecMonsterList and GetSpecMonsterCount read only the out-lists.
 * Initialize must run first, because it creates the maps and rows; Clear empties them but keeps
 * the keys.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;

// 战斗中 光头强机制 火棍 光头强机制用
namespace Game.Bussiness
{
    /// <summary>
    /// Controller whose only dependency is BattleAtkRangeCtrl, used for fixed-range skill lookups.
    /// </summary>
    public class BattleMonsterCopSpecTypeCtrl : Controller
    {
        private BattleAtkRangeCtrl battleAtkRangeCtrl;

        public BattleMonsterCopSpecTypeCtrl(Facade facade) : base(facade)
        {
        }

        /// <summary>
        /// Fetched only while the field is null, so a reload keeps the existing reference.
        /// </summary>
        public override void OnLuaReload()
        {
            if(this.battleAtkRangeCtrl == null)
                this.battleAtkRangeCtrl = Facade.GetCtrl<BattleAtkRangeCtrl>();
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// 行数计数 key：行数（1-24），value：有相应特殊状态的行数
        /// </summary>
        private Dictionary<int, Dictionary<BuffDefine.SpecType, int>> rowCount = new Dictionary<int, Dictionary<BuffDefine.SpecType, int>>();

        /// <summary>
        /// 战场中的目标 key：状态 value：名单
        /// </summary>
        private Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>> specInGroup = new Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>>();

        /// <summary>
        /// 战斗外 key：状态 value：名单
        /// </summary>
        private Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>> specOutGroup = new Dictionary<BuffDefine.SpecType, FifoMap<int, BattleBaseEntity>>();

        /// <summary>
        /// When true, every move of an entity between lists is logged as an error.
        /// </summary>
        private bool isDebug = false;
        /// <summary>
        /// When true, adding an id that the target list already holds is logged and skipped rather
        /// than pushed.
        /// </summary>
        private bool isCheck = true;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // Rows 1..24 each get a fresh table with all four types at zero. These same four types
            // are the only keys in both group maps, so no other SpecType value is tracked.
            rowCount.Clear();
            for (int i = 1; i <= 24; i++)
            {
                Dictionary<BuffDefine.SpecType, int> dic = new Dictionary<BuffDefine.SpecType, int>();
                dic[BuffDefine.SpecType.poison] = 0;
                dic[BuffDefine.SpecType.slowDown] = 0;
                dic[BuffDefine.SpecType.firing] = 0;
                dic[BuffDefine.SpecType.vulnerability] = 0;
                rowCount[i] = dic;
            }

            specInGroup.Clear();
            specInGroup[BuffDefine.SpecType.poison] = new FifoMap<int, BattleBaseEntity>();
            specInGroup[BuffDefine.SpecType.slowDown] = new FifoMap<int, BattleBaseEntity>();
            specInGroup[BuffDefine.SpecType.firing] = new FifoMap<int, BattleBaseEntity>();
            specInGroup[BuffDefine.SpecType.vulnerability] = new FifoMap<int, BattleBaseEntity>();

            specOutGroup.Clear();
            specOutGroup[BuffDefine.SpecType.poison] = new FifoMap<int, BattleBaseEntity>();
            specOutGroup[BuffDefine.SpecType.slowDown] = new FifoMap<int, BattleBaseEntity>();
            specOutGroup[BuffDefine.SpecType.firing] = new FifoMap<int, BattleBaseEntity>();
            specOutGroup[BuffDefine.SpecType.vulnerability] = new FifoMap<int, BattleBaseEntity>();
        }

        public void ChangeRowCount(int row, BuffDefine.SpecType specType, int value, int groupIndex)
        {
            // Adds value, which may be negative, to the row's count. row must be 1..24 and
            // specType one of the four keys, since plain indexers are used; groupIndex plays no
            // part.
            Dictionary<BuffDefine.SpecType, int> dic = rowCount[row];
            int count = dic[specType];
            dic[specType] = count + value;
        }

        /// <summary>
        /// 目标进入战场
        /// </summary>
        public void PutIntoWar(BattleBaseEntity entity)
        {
            // The entity is appended to the in-list of every tracked type. With isCheck, a list
            // that already holds its id is skipped, and the other lists still receive it.
            foreach (var de in this.specInGroup)
            {
                var specInMap = de.Value;
                bool doAdd = true;
                if (isCheck && specInMap.Contains(entity.entityData.id))
                {
                    PrintUtils.LogColorFormat("BattleMonsterCopSpecTypeCtrl,不应该重复PutIntoWar[{0}]", entity.entityData.id);
                    doAdd = false;
                }
                if (doAdd)
                {
                    if (isDebug)
                    {
                        PrintUtils.LogErrorFormat("PutIntoWar.[{0}]", entity.entityData.id);
                    }

                    specInMap.PushBack(entity.entityData.id, entity);
                }
            }
        }

        /// <summary>
        /// 目标死亡
        /// </summary>
        /// <param name="entity"></param>
        public void OnMonsterDie(BattleBaseEntity entity)
        {
            // The id is removed from every in-list and out-list, whichever ones hold it.
            foreach (var de in this.specInGroup)
            {
                var specType = de.Key;
                var specInMap = de.Value;
                if (isDebug)
                {
                    if (specInMap.Contains(entity.entityData.id))
                    {
                        PrintUtils.LogErrorFormat("SpecType[{0}],Id[{1}]死亡出InMap", specType, entity.entityData.id);
                    }
                }
                specInMap.Remove(entity.entityData.id);
            }
            foreach (var de in this.specOutGroup)
            {
                var specType = de.Key;
                var specOutMap = de.Value;
                if (isDebug)
                {
                    if (specOutMap.Contains(entity.entityData.id))
                    {
                        PrintUtils.LogErrorFormat("SpecType[{0}],Id[{1}]死亡出OutMap", specType, entity.entityData.id);
                    }
                }
                specOutMap.Remove(entity.entityData.id);
            }
        }

        /// <summary>
        /// 驱散
        /// </summary>
        /// <param name="specType"></param>
        /// <param name="entity"></param>
        public void OnDispel(BuffDefine.SpecType specType, BattleBaseEntity entity)
        {
            FifoMap<int, BattleBaseEntity> specOutMap;
            // A type that is not tracked is ignored.
            if (!this.specOutGroup.TryGetValue(specType, out specOutMap))
            {
                return;
            }
            if (isDebug)
            {
                if (specOutMap.Contains(entity.entityData.id))
                {
                    PrintUtils.LogErrorFormat("OnDispel,SpecType[{0}],Id[{1}]移除出OutMap", specType, entity.entityData.id);
                }
            }
            specOutMap.Remove(entity.entityData.id);


            // A dead entity only leaves the out-list and is not put back in the in-list.
            if (!entity.IsState(BattleDefine.EntityState.die))
            {
                var specInMap = this.specInGroup[specType];
                // An id already in the in-list is not added again.
                if (isCheck && specInMap.Contains(entity.entityData.id))
                {
                    PrintUtils.LogColorFormat("OnDispel,SpecType[{0}],Id[{1}]为啥会在InMap", specType, entity.entityData.id);
                    return;
                }
                if (isDebug)
                {
                    PrintUtils.LogErrorFormat("OnDispel,SpecType[{0}],Id[{1}]加入InMap", specType, entity.entityData.id);
                }
                // Dispelled entities go to the head of the in-list, ahead of entries already
                // there.
                specInMap.PushHead(entity.entityData.id, entity);
            }
        }

        /// <summary>
        /// 被打
        /// </summary>
        /// <param name="specType"></param>
        /// <param name="entity"></param>
        public void OnHit(BuffDefine.SpecType specType, BattleBaseEntity entity)
        {
            FifoMap<int, BattleBaseEntity> specInMap;
            // A type that is not tracked is ignored.
            if (!this.specInGroup.TryGetValue(specType, out specInMap))
            {
                return;
            }
            if (isDebug)
            {
                if (specInMap.Contains(entity.entityData.id))
                {
                    PrintUtils.LogErrorFormat("OnHit,SpecType[{0}],Id[{1}]移除出InMap", specType, entity.entityData.id);
                }
            }
            // The id leaves this type's in-list; a live entity is appended to the out-list, so the
            // out-list keeps the order in which entities were hit.
            specInMap.Remove(entity.entityData.id);
            if (!entity.IsState(BattleDefine.EntityState.die))
            {
                var specOutMap = this.specOutGroup[specType];
                if (isCheck && specOutMap.Contains(entity.entityData.id))
                {
                    PrintUtils.LogColorFormat("OnHit,SpecType[{0}],Id[{1}]为啥会在OutMap", specType, entity.entityData.id);
                    return;
                }
                if (isDebug)
                {
                    PrintUtils.LogErrorFormat("OnHit,SpecType[{0}],Id[{1}]加入OutMap", specType, entity.entityData.id);
                }
                specOutMap.PushBack(entity.entityData.id, entity);
            }
        }

        /// <summary>
        /// Walks the out-list of specType in its order and keeps entities that
        /// FindEntityUtils.IsCanSelect allows for attack. Only when relEntity is given, skillId is
        /// non-zero and the range type is Fixed are attack grids fetched; an entity must then also
        /// stand on a grid mapped to 1. targetNum does not limit the result.
        /// </summary>
        public List<BattleBaseEntity> GetSpecMonsterList(BuffDefine.SpecType specType, int groupIndex, int targetNum, BattleBaseEntity relEntity, RangeInfo rangeParam, int skillId)
        {
            Dictionary<int, int> grids = null;
            if (relEntity != null && skillId != 0 && rangeParam.type == RangeDefine.RangeType.Fixed)
            {
                grids = this.battleAtkRangeCtrl.GetEntityAtkData(groupIndex, relEntity.curGrid, skillId, relEntity.entityData.step, rangeParam).dicGrids;
            }

            List<BattleBaseEntity> result = new List<BattleBaseEntity>();
            foreach (var kv in this.specOutGroup[specType].Items())
            {
                bool isInSkillRange = true;
                if (grids != null)
                {
                    isInSkillRange = grids[kv.Value.curGrid] == 1;
                }    

                if (FindEntityUtils.IsCanSelect(kv.Value, FindEntityDefine.OperateType.atk) && isInSkillRange)
                {
                    result.Add(kv.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Counts every out-list entry for the type without the selectability or range filters of
        /// GetSpecMonsterList; groupIndex plays no part.
        /// </summary>
        public int GetSpecMonsterCount(BuffDefine.SpecType specType, int groupIndex)
        {
            return specOutGroup[specType].Count;
        }

        /// <summary>
        /// Empties all lists and zeroes all counts while keeping the keys. It reads rowCount[i]
        /// with the indexer, so Initialize must already have created rows 1..24.
        /// </summary>
        public void Clear()
        {
            foreach (var de in this.specInGroup)
            {
                var specInMap = de.Value;
                specInMap.Clear();
            }
            foreach (var de in this.specOutGroup)
            {
                var specOutMap = de.Value;
                specOutMap.Clear();
            }
            for (int i = 1; i <= 24; i++)
            {
                Dictionary<BuffDefine.SpecType, int> dic = rowCount[i];
                dic[BuffDefine.SpecType.poison] = 0;
                dic[BuffDefine.SpecType.slowDown] = 0;
                dic[BuffDefine.SpecType.firing] = 0;
                dic[BuffDefine.SpecType.vulnerability] = 0;
                rowCount[i] = dic;
            }
        }

        //重置数据
        public override void ResetData()
        {
            Clear();
        }


        /// <summary>
        /// Collects the map's ids in iteration order and logs them as a table.
        /// </summary>
        private void PrintMap(FifoMap<int, BattleBaseEntity> map)
        {
            List<int> list = new List<int>();
            foreach (var kv in map.Items())
            {
                list.Add(kv.Value.entityData.id);
            }
            PrintUtils.LogTable("PrintMap", list);
        }


        /// <summary>
        /// Produces one segment per type, in the order poison, slowDown, firing, vulnerability,
        /// e.g. "|specType.poison,In Map[3,5,],Out Map[],". Every id is followed by a comma,
        /// including the last.
        /// </summary>
        public string Dump()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            System.Action<BuffDefine.SpecType> action = (specType) =>
            {
                sb.AppendFormat("|specType.{0},", specType);
                var specInMap = this.specInGroup[specType];
                sb.Append("In Map[");
                foreach (var kv in specInMap.Items())
                {
                    sb.Append(kv.Value.entityData.id);
                    sb.Append(",");
                }
                sb.Append("],");
                var specOutMap = this.specOutGroup[specType];
                sb.Append("Out Map[");
                foreach (var kv in specOutMap.Items())
                {
                    sb.Append(kv.Value.entityData.id);
                    sb.Append(",");
                }
                sb.Append("],");
            };
            action(BuffDefine.SpecType.poison);
            action(BuffDefine.SpecType.slowDown);
            action(BuffDefine.SpecType.firing);
            action(BuffDefine.SpecType.vulnerability);
            return sb.ToString();
        }
    }
}
