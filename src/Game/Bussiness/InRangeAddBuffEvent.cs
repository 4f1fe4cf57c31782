/*
 * Keeps configured buffs on entities of one unit type while they stand inside a geometric range.
 * The range is anchored at the selected grid or at the bound entity's position and facing. On
 * awake it captures the anchor and subscribes to enter and exit events when the event is not
 * timed. It then feeds every existing candidate entity through the enter handler. inRangeEntitys
 * records ids that already got buffs, so repeated enter events do not stack them. Exits remove
 * buffs only once the position is really outside. OnDestroy unsubscribes and, unless "销毁不移除BUFF"
 * is present, marks the buffs for removal.
 */
using System;
using System.Collections.Generic;
using Game.Logic;

namespace Game.Bussiness
{
    /// <summary>
    /// 范围类增加buff,监听范围内BuffId,不在监听另起BuffId
    /// </summary>
    public class InRangeAddBuffEvent : EventBase
    {
        //参数
        private List<int> buffIdList;
        /// <summary>
        /// Expected values are "英雄", "怪物" or "非BOSS怪物"; any other value collects no entities and
        /// matches none.
        /// </summary>
        private string unitType;
        private bool isNotClearBuff;
        //参数end

        private SkillRelTransInfo rangeTransInfo;
        /// <summary>
        /// Ids of entities that currently hold the buffs; it prevents double grants and limits exit
        /// and destroy handling to these ids.
        /// </summary>
        private PrimitiveFifoSet<int> inRangeEntitys = new PrimitiveFifoSet<int>();

        private BattleEventParam unitEnterRangeEventIter;
        private BattleEventParam unitExitRangeEventIter;

        public override void OnAwake()
        {
            buffIdList = GetIntList("BUFFID");
            unitType = GetString("单位类型");
            isNotClearBuff = ExistsParams("销毁不移除BUFF");

            //基于召唤者方向位置计算的范围技能
            if (GetString("目标") == "选中格子")
            {
                // A selected-grid anchor uses the grid's position with zero direction.
                var posGrid = battleLevelProxy.GetGridPosByXYZ(grid);
                rangeTransInfo.posX = posGrid.x;
                rangeTransInfo.posY = posGrid.y;
                rangeTransInfo.posZ = posGrid.z;
                rangeTransInfo.dirX = 0;
                rangeTransInfo.dirZ = 0;
            }
            else
            {
                var pos = bindEntity.GetPos();
                var dir = bindEntity.GetForward();
                rangeTransInfo.posX = pos.x;
                rangeTransInfo.posY = pos.y;
                rangeTransInfo.posZ = pos.z;
                rangeTransInfo.dirX = dir.x;
                rangeTransInfo.dirZ = dir.z;
            }



            //永久生效
            if (!IsTimeout())
            {
                unitEnterRangeEventIter = new BattleEventParam();
                unitEnterRangeEventIter.callParam = OnUnitEnterRange;
                battleEventCtrl.AddListener(BattleDefine.Event.unit_enter_range, unitEnterRangeEventIter);
                unitExitRangeEventIter = new BattleEventParam();
                unitExitRangeEventIter.callParam = OnUnitExitRange;
                battleEventCtrl.AddListener(BattleDefine.Event.unit_exit_range, unitExitRangeEventIter);
            };

            // For monster types the list also holds hero_summon entities of both groups. The enter
            // handler's type check then filters those out, since it requires EntityType.monster.
            var list = new List<BattleBaseEntity>();
            if (unitType == "英雄")
            {
                foreach (var iter in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero, 1).Items())
                {
                    list.Add(iter.Value);
                }
                foreach (var iter in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero, 2).Items())
                {
                    list.Add(iter.Value);
                }
            }
            else if (unitType == "怪物" || unitType == "非BOSS怪物")
            {
                foreach (var iter in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 1).Items())
                {
                    list.Add(iter.Value);
                }
                foreach (var iter in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 2).Items())
                {
                    list.Add(iter.Value);
                }
                foreach (var iter in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 1).Items())
                {
                    list.Add(iter.Value);
                }
                foreach (var iter in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 2).Items())
                {
                    list.Add(iter.Value);
                }
            }
            //方便兼容bouns更改加位置后再处理范围，把已经在范围内的实体加入到列表
            foreach (var iter in list)
            {
                // Reuses the enter handler with a synthetic param, so entities already inside the
                // range are buffed without waiting for an event.
                OnUnitEnterRange(new BattleEventUnitEnterRangeCallParam() { id = iter.entityData.id }, BattleDefine.Event.unit_enter_range);
            }
        }

        protected override OptResult OnExecute()
        {
            return OptResult.True;
        }

        long OnUnitEnterRange(BattleEventCallParam _param, int eventType)
        {
            BattleEventUnitEnterRangeCallParam param = (BattleEventUnitEnterRangeCallParam)_param;
            int id = param.id;
            BattleNpcEntity entity = (BattleNpcEntity)battleEntityProxy.GetEntity(id);
            BattleDefine.EntityType entityType = entity.entityData.entityType;
            var typeUnitCategroy = entity.GetConfigData().unit_category_type;
            // For "非BOSS怪物", monsters whose unit_category_type is 4 are excluded.
            bool isMatch = (unitType == "英雄" && entityType == BattleDefine.EntityType.hero)
                        || (unitType == "怪物" && entityType == BattleDefine.EntityType.monster)
                        || (unitType == "非BOSS怪物" && entityType == BattleDefine.EntityType.monster && typeUnitCategroy != 4);
            if (!isMatch)
            {
                return 0;
            }
            // An id already tracked returns 0 without adding buffs again.
            if (inRangeEntitys.Contains(id))
            {
                return 0;
            }
            VInt3 pos = entity.GetPos();
            // A matched entity outside the range returns 1 but is not tracked, so a later enter
            // event can still buff it.
            if (GeometryFindEntity.IsInRange(pos, ranges, rangeTransInfo))
            {
                inRangeEntitys.PushBack(id);
                if (buffIdList != null)
                {
                    foreach (var _buffId in buffIdList)
                    {
                        // Each buff gets the grid value in its creation dictionary.
                        BuffBase.Create(_buffId, entity, new Dictionary<string, object>() { { "grid", grid } });
                    }
                }
            }
            return 1;
        }

        long OnUnitExitRange(BattleEventCallParam _param, int eventType)
        {
            BattleEventUnitExitRangeCallParam param = (BattleEventUnitExitRangeCallParam)_param;
            int id = param.id;
            // Untracked ids are ignored, so exits never touch entities this event did not buff.
            if (!inRangeEntitys.Contains(id))
            {
                return 0;
            }
            BattleBaseEntity entity = battleEntityProxy.GetEntity(id);
            VInt3 pos = entity.GetPos();
            // The exit event alone does not untrack; the position is rechecked and removal happens
            // only when it is outside the range.
            if (!GeometryFindEntity.IsInRange(pos, ranges, rangeTransInfo))
            {
                inRangeEntitys.Remove(id);
                if (buffIdList != null)
                {
                    foreach (var _buffId in buffIdList)
                    {
                        var buff = entity.GetBuffById(_buffId);
                        if (buff != null)
                        {
                            buff.SetRemove(true);
                        }
                    }
                }
            }
            return 1;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            if (unitEnterRangeEventIter != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_enter_range, unitEnterRangeEventIter);
                unitEnterRangeEventIter = null;
            }
            if (unitExitRangeEventIter != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.unit_exit_range, unitExitRangeEventIter);
                unitExitRangeEventIter = null;
            }
            // Only ids still tracked at destroy time lose their buffs, and only while their entity
            // still resolves.
            if (!isNotClearBuff)
            {
                foreach (var id in inRangeEntitys.Items())
                {
                    var entity = battleEntityProxy.GetEntity(id);
                    if (entity != null && buffIdList != null)
                    {
                        foreach (var _buffId in buffIdList)
                        {
                            var buff = entity.GetBuffById(_buffId);
                            if (buff != null)
                            {
                                buff.SetRemove(true);
                            }
                        }
                    }
                }
            }
        }
    }
}
