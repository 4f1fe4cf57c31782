/*
 * Spawns a door unit for a group while the configured hero is present, and hides it when the count
 * drops to 0. OnEvent reacts to battle_hero_change for that hero only. CreateSummonDoor builds the
 * door once per group and stores it in battlePvpProxy and the entity proxy. Later calls just
 * reshow it, and every call adds the BUFFID buff. At a count of 0 the buff is removed and the
 * door's top node hidden, but the entity is kept for reuse.
 */
using System.Collections.Generic;
using Game.BussinessData;

namespace Game.Bussiness
{
    // 机制：
    // 放置相应的英雄后，在相应的位置召唤一个大门
    // 移出相应的英雄后，removebuff相应的buff，让大门消失
    public class SummonDoorEvent : EventBase
    {
        private int baseId;     // 要放置的英雄基础ID
        private int buff;   // 持有的buffId
        /// <summary>
        /// Indexed directly by group index, so the list needs an entry at every group index used.
        /// </summary>
        private List<int> groupIndexGrid;   // 各队伍召唤大门的位置

        protected override void OnLuaReload()
        {
            base.OnLuaReload();
        }

        public override void OnAwake()
        {
            baseId = GetInt("英雄ID", 0);
            buff = GetInt("BUFFID", 0);
            // Cooperate battles ignore the groupIndexGrid config.
            if (battleProxy.battleType == BattleDefine.BattleType.cooperate)
            {
                // 都是右方
                groupIndexGrid = new List<int> { 64, 64 };
            }
            else
            {
                groupIndexGrid = GetIntList("groupIndexGrid");
            }
            BattleEventParam heroChangeEventParam = new BattleEventParam()
            {
                callParam = OnEvent,
            };
            AddEvent(BattleDefine.Event.battle_hero_change, heroChangeEventParam);
        }

        // 每波上场触发，因此需要跟踪英雄的数量变化
        // 这样死后或者换阵容移除也会触发闪失
        // 创建方面就不需要管，只要buff存在就一直创建然后出现
        private long OnEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventHeroChangeCallParam param = (BattleEventHeroChangeCallParam) _param;
            PrintUtils.LogColor("SummonDoorEvent");
            // Changes of other heroes are ignored, and a null live-data entry also leaves the door
            // untouched.
            if (baseId != param.baseId)
                return 0;
            // 检查对应的英雄数量，如果有就创建，如果没有就杀掉
            var data = battleLiveHeroDataCtrl.GetHeroData(param.groupIndex, baseId);
            if (data != null)
            {
                if (data.heroCount > 0)
                    CreateSummonDoor(param.groupIndex);
                else
                {
                    BattleBaseEntity key =
                        battlePvpProxy.GetSummonDoor(param.groupIndex);
                    if (key != null)
                    {
                        BuffBase buffBase = key.GetBuffById(buff);
                        if (buffBase != null)
                            buffBase.SetRemove();
                        if(key.entityTop != null)
                            key.entityTop.transform.SetSmartActive(false);
                    }
                }
            }
            return 1;
        }

        private void CreateSummonDoor(int groupIndex)
        {
            BattleBaseEntity entity = battlePvpProxy.GetSummonDoor(groupIndex);
            if (null == entity)
            {
                // The grid is read only when the door is first built; later calls reuse the
                // existing door in place.
                int grid = groupIndexGrid[groupIndex];

                int template = GetInt("单位ID", 0);
                Game.BussinessData.UnitInfo unitInfo = battleConfigProxy.Get_UnitData_data_unit_data(template);
                SummonEntityData data = new SummonEntityData();
                data.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                data.baseId = template;
                data.group = BattleDefine.EntityGroup.friend;
                data.groupIndex = groupIndex;
                data.entityType = BattleDefine.EntityType.summon_unit;
                data.isFly = false;
                // 单位属性
                data.attr = EntityData.CreateEntityAttr();
                data.angerTime = 0; // 召唤物无法保留怒气
                data.lev = 1;
                data.rotateSpeed = unitInfo.rotate_speed;
                data.genFrame = BattleDefine.logicFrame;
                data.placeType = BattleDefine.PlaceType.floor;
                // Attributes are filled into data.attr before the entity is constructed from data.
                battleProxy.SetUnitAttr(new UnitAttrData()
                {
                    baseId = data.baseId,
                    attrDict = data.attr,
                    lev = data.lev,
                    attrCalLev = 1,
                    groupIndex = data.groupIndex
                });

                entity = new BattleNpcEntity(data);
                // nodeParam passes the grid list, the HP bonus as fixed value and as percentage,
                // and the hero base id to the door entity.
                entity.nodeParam = new Dictionary<string, DynamicValueInfo>()
                {
                    { "groupIndexGrid" , new DynamicValueInfo(groupIndexGrid)},
                    
                    { "addValue" , new DynamicValueInfo(GetInt("生命加成固定值", 0))},
                    { "addFactor" , new DynamicValueInfo(GetInt("生命加成百分比", 0))},
                    { "baseId" , new DynamicValueInfo(baseId)},
                    
                };
                entity.Create();
                TinyPos pos = battleLevelProxy.GetGridPos(grid);
                int x = pos.x;
                int z = pos.z;
                // The door is placed at the grid's x and z, at the standard offsetY height.
                entity.InitPos(x, BattleDefine.offsetY, z);
                entity.HideBone(); // 召唤的大门不用站人的
                entity.entityTop.ManualRefreshPos();
                // Registering with battlePvpProxy lets the next call find and reuse this door
                // instead of building another.
                battlePvpProxy.SetSummonDoor(groupIndex, entity);
                // 加入查询列表
                battleEntityProxy.AddEntity(data.id, entity);
            }
            else
            {
                if(entity.entityTop != null)
                    entity.entityTop.transform.SetSmartActive(true);
            }
            // Runs on both paths, so the buff is created again on every change event while the
            // hero count is above 0.
            BuffBase.Create(buff, entity);
        }
    }
}
