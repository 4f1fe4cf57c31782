/*
 * Opens a timed buff window when a boss or elite of the configured 单位类型 is created for this group
 * and 怪物类型 is 精英或BOSS. Opening the window restarts the countdown at BUFF时长. With 英雄ID set to 全体,
 * it also buffs every hero of the group for the full time. When 放置添加 is 是, heroes placed while the
 * window is open get the same buffs lasting only the time left. OnUpdate closes the window when
 * the countdown reaches zero.
 */
using System.Collections.Generic;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class UnitCreateEvent : EventBase
    {
        /// <summary>
        /// True while the buff window is open.
        /// </summary>
        private bool running; // 是否正在计算中
        
        private int totalTime; // BUFF时长
        /// <summary>
        /// Time left in the window, counted down in OnUpdate.
        /// </summary>
        private int time;
        private List<int> buffIds;
        private string heroId; //英雄Id
        
        public override void OnAwake()
        {
            running = false;
            totalTime = GetInt("BUFF时长");
            time = totalTime;
            buffIds = GetIntList("BUFFID");
            // A missing BUFFID becomes an empty list, so the buff loops add nothing.
            if (buffIds == null)
            {
                buffIds = new List<int>();
            }
            
            heroId = GetString("英雄ID");
            
            BattleEventParam param = new BattleEventParam();
            param.groupIndex = groupIndex;
            // The 单位类型 text is mapped to an entity type for the listener.
            param.entityType = BattleDefine.ConfigEntityType[GetString("单位类型")];
            param.callParam = OnCreateUnit;
            AddEvent(BattleDefine.Event.create_unit, param);

            if (GetString("放置添加") == "是")
            {
                BattleEventParam param1 = new BattleEventParam();
                param1.groupIndex = groupIndex;
                param1.callParam = OnPlaceHeroEvent;
                AddEvent(BattleDefine.Event.place_hero, param1);
            }
        }

        protected override void OnDestroy()
        {
        }
        
        protected override void OnUpdate(int delta)
        {
            if (running)
            {
                time -= delta;
                // The countdown is clamped to 0 and the window closes, so OnPlaceHeroEvent stops
                // adding buffs.
                if (time <= 0)
                {
                    time = 0;
                    running = false;
                }
            }
        }

        private long OnCreateUnit(BattleEventCallParam param, int eventType)
        {
            //处理触发条件
            bool boo = false;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.id);
            // Without 怪物类型, or with any other value, nothing happens.
            if (configParam.TryGetValue("怪物类型", out var monsterType)
                && monsterType.GetString() == "精英或BOSS" && FindEntityUtils.IsBossOrElite(entity))
            {
                boo = true;
            }

            
            if (boo)
            {
                // Each match restarts the window even if it is already open, and even when 英雄ID is
                // not 全体.
                running = true;
                time = totalTime;
                if (heroId == "全体")
                {
                    List<BattleHeroEntity> heroList = FindHeroEntityPool.Get();
                    battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heroList, 0, false);
                    foreach (var hero in heroList)
                    {
                        foreach (var buffId in buffIds)
                        {
                            BuffBase.Create(buffId, hero, new Dictionary<string, object>()
                            {
                                ["targetId"] = hero.entityData.id,
                                ["lastTime"] = time, // BUFF持续时间
                            });
                        }
                    }
                    FindHeroEntityPool.Release(heroList);
                }
            }

            return 0;
        }


        private long OnPlaceHeroEvent(BattleEventCallParam param, int eventType)
        {
            if (!running)
                return 0;
            int id = param.id;
            BattleBaseEntity entity = battleEntityProxy.GetEntity(id);
            if (entity != null)
            {
                foreach (var buffId in buffIds)
                {
                    // lastTime is the time left, so with BUFF时长 10000 a hero placed 4000 after the
                    // window opened gets lastTime 6000.
                    BuffBase.Create(buffId, entity, new Dictionary<string, object>()
                    {
                        ["targetId"] = entity.entityData.id,
                        ["lastTime"] = time, // BUFF持续时间
                    });
                }
            }

            return 0;
        }
    }
}
