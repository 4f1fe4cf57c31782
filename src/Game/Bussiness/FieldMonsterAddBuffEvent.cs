/*
 * Applies the "BUFFID" buffs to the group's monsters each time the event executes, skipping dead
 * monsters and those flagged isHeroSummon. The id list is read once in OnAwake, and the pooled
 * list is released before returning.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// 给所有的怪物添加BUFF
    /// </summary>
    public class FieldMonsterAddBuffEvent : EventBase
    {
        private List<int> buffIds;
        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnAwake()
        {
            // Read once here; every OnExecute reuses it.
            buffIds = GetIntList("BUFFID");
        }
        
        protected override OptResult OnExecute()
        {
            List<BattleNpcEntity> list = FindNpcEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(groupIndex, list);
            foreach (var entity in list)
            {
                if (entity.IsState(BattleDefine.EntityState.die) || entity.entityData.isHeroSummon)
                {
                    continue;
                }
                //添加BUFF效果
                foreach (var buffId in buffIds)
                {
                    BuffBase.Create(buffId, entity);
                }
            }

            FindNpcEntityPool.Release(list);
            return OptResult.True;
        }
        

    }
}
