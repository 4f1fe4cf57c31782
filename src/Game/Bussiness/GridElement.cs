/*
 * Data records for grid cells: a cell's attributes, its parameter blocks and a direction offset.
 * GridAttrElement.Clone builds a new cell by copying the value fields, copying pos through
 * CloneUtils.Copytab and customParam through its own Clone. param is assigned as the same
 * GridAttrParam object rather than copied.
 */
using Game.Logic;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    public class GridOffsetElement
    {
        public int x;
        public int z;
        public BattleDefine.Dir dir;
        public bool angle;
    }
    /// <summary>
    /// 格子属性
    /// </summary>
    public class GridAttrElement : ICloneable
    {
        public int id;// 配置表id
        public BattleDefine.GridType type; // 格子类型
        public bool canWalk; // 能否移动
        public int logicType; // 逻辑类型
        public BattleDefine.PlaceType placeType; // 放置类型
        public GridAttrParam param; // 属性参数
        public BattleDefine.GridAddType addType = BattleDefine.GridAddType.none; // 添加类型
        public VInt3 pos; // 实体坐标
        public int height; // 实体高度
        public GridCustomParam customParam; // 自定义参数
        public FifoMap<int, BattleBaseEntity> entitys; // 实体列表
        public int placeEntityId; // 放置的实体id
        public bool isLock;
        /// <summary>
        /// The copy and the original share one param object, so a change to its targetGrid or
        /// portalTime shows in both.
        /// </summary>
        public object Clone()
        {
            GridAttrElement element = new GridAttrElement();
            element.id = id;
            element.type = type;
            element.canWalk = canWalk;
            element.logicType = logicType;
            element.placeType = placeType;
            element.param = param;
            element.pos = CloneUtils.Copytab(pos);
            element.height = height;
            // A null customParam stays null in the clone.
            if (customParam != null)
            {
                element.customParam = (GridCustomParam)customParam.Clone();
            }
            element.addType = addType;
            element.placeEntityId = placeEntityId;
            element.isLock = isLock;
            return element;
        }
    }

    /// <summary>
    /// 属性参数
    /// </summary>
    public class GridAttrParam
    {
        public int targetGrid;
        public int portalTime;
    }

    /// <summary>
    /// 自定义参数
    /// </summary>
    public class GridCustomParam : ICloneable
    {
        public bool isBlock;
        public BattleDefine.EntitySubType subType;
        public int eventId;
        public int baseId;
        public List<int> entityIds;
        /// <summary>
        /// Copies the value fields and copies entityIds through CloneUtils.Copytab. entityIds stays
        /// null when the source list is null.
        /// </summary>
        public object Clone()
        {
            var inst = new GridCustomParam();
            inst.isBlock = isBlock;
            inst.subType = subType;
            inst.eventId = eventId;
            inst.baseId = baseId;
            if (entityIds != null)
            {
                inst.entityIds = CloneUtils.Copytab(entityIds);
            }
            return inst;
        }
    }
}
