/*
 * Applies buffs to whatever stands on one grid: the grid this event was created on, or the bind
 * entity's grid when "目标" is "单位格子". OnAwake picks the buff list, turns on the strategy-unit glow,
 * disables the event when the grid for "格子解锁" is locked, and can restyle the platform cell.
 * OnExecute buffs a valid hero on that grid, passing fixValue as "addNum" and possibly adding a
 * passive. It can instead buff every monster or hero summon of either group that stands there.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
	/// <summary>
	/// 给格子上的单位添加BUFF
	/// </summary>
	public class GridEntityAddBuffEvent : EventBase
	{
		private bool isRemoveBindEntity = false; // 是否在关闭此事件时移除绑定的实体
		private List<int> buffIdList = null;
		/// <summary>
		/// Starts at -1 and is set in OnAwake, either to grid or to the bind entity's grid.
		/// </summary>
		private int curGrid = -1;           //目标格
		private string condition;

		protected override void __delete()
		{
			if (isRemoveBindEntity)
			{
				//移除站位符
				BuffBase.Create(210000, bindEntity);
			}
            base.__delete();
		}

		protected override void OnLuaReload()
		{
			base.OnLuaReload();
		}

		public override void OnAwake()
		{
			curGrid = grid;
			// 当前格子
            buffIdList = GetIntList("BUFFID")??new List<int>();
            //九位西点用特例，通过CSV配置无法配出
            List<int> nineBuffIds = ConfigUtils.GetParamIntList(param, "buffIdList");
            // A non-null "buffIdList" in param replaces the "BUFFID" list completely.
            if (nineBuffIds != null)
            {
                buffIdList = nineBuffIds;
            }
            isRemoveBindEntity = GetString("移除创建者") == "是"; //是否关闭时移除绑定实体，一般创建实体 也会移除实体BUFF
            //实体的格子
            if (GetString("目标") == "单位格子")
            {
	            curGrid = this.bindEntity.curGrid;
	            // Writing back to grid means the cell-skin lookup and the passive's relGrid also
	            // use the bind entity's grid.
	            grid = curGrid;
            }

            condition = GetString("条件");
            //发光表现控制
            if (condition=="格子解锁")
            {
	            // The lookup is indexed by groupIndex and then curGrid. For a locked grid, the
	            // event is disabled and its effect is hidden.
	            if (battleLevelProxy.dicGroupIndexUnlockGrid[groupIndex][curGrid])
	            {
		            //策略机制特有的，其他机制不生效
					if (bindEntity.IsStrategyUnit())
		            {
			            //英雄踩中，亮发光
						((BattleStrategyEntity) bindEntity).ShowStrategyActive();
		            }
	            }
	            else
	            {
					SetEnable(false);
					SetEffectActive(false);
	            }
            }else if (bindEntity != null && bindEntity.IsStrategyUnit())
            {
	            ((BattleStrategyEntity) bindEntity).ShowStrategyActive();
            }

            string cellSkin = GetString("格子样式");
            // The skin changes only when the name is a key in CellSkinType and a platform strategy
            // entity exists on the grid.
            if(!string.IsNullOrEmpty(cellSkin) && BattleDefine.CellSkinType.TryGetValue(cellSkin, out var skinType))
            {
				//显示格子上的状态
                BattleStrategyEntity pEntity = battleChessProxy.GetHeroPlatformStrategyEntityByGrid(grid, bindEntity.entityData.groupIndex);
	            if (pEntity!=null)
	            {
		            pEntity.ChangeCellType(skinType);
				}
            }
        }

        protected override OptResult OnExecute()
        {
			string type = GetString("单位类型");
            if (type == "英雄")
            {
                // The grid is read for bindEntity's groupIndex, so this branch needs a bind
                // entity.
                int entityID = battleLevelProxy.GetGridAttr(curGrid, bindEntity.entityData.groupIndex).placeEntityId;
                if (entityID != 0 &&battleChessProxy.IsVaildHero(entityID))
                {
                    BattleBaseEntity entity = battleEntityProxy.GetEntity(entityID);
                    //添加BUFF效果
                    foreach (var buffId in buffIdList)
                    {
                        BuffBase.Create(buffId, entity,
                            new Dictionary<string, object>() {{"targetId", entity.entityData.id},{"addNum",fixValue}});
                    }


                    //英雄，添加被动效果
                    int passiveId = ConfigUtils.GetParamInt(param, "passiveId");
                    // A passive is created only for a nonzero passiveId, with relGrid set to grid.
                    if (passiveId != 0)
                    {
                        Passive.Create(passiveId, entity,new Dictionary<string, object>() {{"relGrid", grid}});
	                }
                }
            }
			else if (type == "怪物")
            {
	            // Monsters and hero summons from sub-lists 1 and 2 are all gathered, whatever this
	            // event's groupIndex is. Those whose curGrid equals curGrid get the buffs, with no
	            // state check.
	            List<BattleBaseEntity> entityList = new List<BattleBaseEntity>();
	            foreach (var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster ,1).Items())
	            {
		            entityList.Add(node.Value);
	            }

	            foreach (var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster ,2).Items())
	            {
		            entityList.Add(node.Value);
	            }

				//影魔怪物不区分阵营
				foreach (var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,1).Items())
				{
					entityList.Add(node.Value);
				}

				foreach (var node in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon,2).Items())
				{
					entityList.Add(node.Value);
				}

				foreach (var entity in entityList)
				{
					if (entity.curGrid == curGrid )
					{
						//添加BUFF效果
						foreach (var buffId in buffIdList)
						{
							BuffBase.Create(buffId, entity);
						}
					}
				}
			}
			


            return OptResult.True;
        }
    }
}
