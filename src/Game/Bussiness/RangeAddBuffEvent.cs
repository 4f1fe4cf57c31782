/*
 * Adds the configured buffs to every hero, or to every monster and hero summon, standing inside
 * the event's range when it executes. OnAwake fixes the range centre once: the bound entity's grid
 * when 目标 is 单位格子, otherwise grid 0, converted to a world position. OnExecute gathers candidates
 * from groups 1 and 2, tests each position against the inherited ranges around that centre, and
 * creates one buff per id on each hit.
 */
using System.Collections.Generic;


namespace Game.Bussiness
{
    public class RangeAddBuffEvent : EventBase
    {
        private List<int> buffIdList;
        private string unitType;
        private SkillRelTransInfo rangeTransInfo = new SkillRelTransInfo();
        private int curGrid;

        public override void OnAwake()
        {
            // A missing BUFFID leaves an empty list, so execution adds nothing.
            buffIdList = GetIntList("BUFFID") ?? new List<int>();
            unitType = GetString("单位类型");

            if (GetString("目标") == "单位格子")
            {
                // Captured at awake time; later movement of the bound entity does not move the
                // range.
                curGrid = bindEntity.curGrid;
            }

            var vect = battleLevelProxy.GetGridPosByVint3(curGrid);
            rangeTransInfo.posX = vect.x;
            rangeTransInfo.posY = vect.y;
            rangeTransInfo.posZ = vect.z;
        }

        protected override OptResult OnExecute()
        {
            // A fresh list on each execution; any 单位类型 other than 英雄 or 怪物 leaves it empty.
            List<BattleBaseEntity> battleBaseEntities = new List<BattleBaseEntity>();
            if (unitType == "英雄")
            {
                foreach (var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero, 1).Items())
                {
                    battleBaseEntities.Add(kv.Value);
                }
                foreach (var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero, 2).Items())
                {
                    battleBaseEntities.Add(kv.Value);
                }
            }
            else if (unitType == "怪物")
            {
                foreach (var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 1).Items())
                {
                    battleBaseEntities.Add(kv.Value);
                }
                foreach (var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, 2).Items())
                {
                    battleBaseEntities.Add(kv.Value);
                }
                // 怪物 also takes in both groups' hero summons.
                foreach (var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 1).Items())
                {
                    battleBaseEntities.Add(kv.Value);
                }
                foreach (var kv in battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.hero_summon, 2).Items())
                {
                    battleBaseEntities.Add(kv.Value);
                }
            }
            foreach (var entity in battleBaseEntities)
            {
                if (GeometryFindEntity.IsInRange(entity.GetPos(), ranges, rangeTransInfo))
                {
                    foreach (var buffId in buffIdList)
                    {
                        var addBuff = BuffBase.Create(buffId, entity);
                    }
                }
            }
            // Returns True even when no entity was in range.
            return OptResult.True;
        }

    }
}
