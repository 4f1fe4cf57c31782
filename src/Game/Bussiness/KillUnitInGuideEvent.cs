/*
 * Counts kills of monsters whose unit_category_type equals the configured "UnitCategoryType". Each
 * time the count reaches "数量", it fires the guide trigger "BattleKillDone" with group, type and
 * target count, then starts counting again from zero. playerGuideEventCtrl is filled on Lua
 * reload. ResetMonsterCount can swap the target and notify a refresh.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 监听杀死的目标中有否指定类型怪物
    /// </summary>
    public class KillUnitInGuideEvent : EventBase
    {
        private Dictionary<int, int> dicKillMonsterCount = new Dictionary<int, int>();
        private int currentCount;
        private int maxCount;
        private int monsterSubType;
        private PlayerGuideEventCtrl playerGuideEventCtrl;


        protected override void OnLuaReload()
        {
            base.OnLuaReload();
            // Keeps an existing controller and fetches one from Facade only when the field is
            // still null.
            playerGuideEventCtrl = playerGuideEventCtrl ?? Facade.GetCtrl<PlayerGuideEventCtrl>();
        }

        public override void OnAwake()
        {
            dicKillMonsterCount[1] = 0;
            dicKillMonsterCount[2] = 0;
            id = GetInt("Id", 0);
            currentCount = 0;
            maxCount = GetInt("数量", 0);
            monsterSubType = GetInt("UnitCategoryType", 0);
            BattleEventParam iter = new BattleEventParam();
            iter.callParam = OnEvent;
            AddEvent(BattleDefine.Event.kill_unit, iter);
        }

        protected long OnEvent(BattleEventCallParam _param, int eventType)
        {
            BattleEventKillUnitCallParam param = (BattleEventKillUnitCallParam)_param;

            BattleBaseEntity entity = battleEntityProxy.GetEntity(param.targetId.GetValueOrDefault());
            if (entity == null)
            {
                return 0;
            }
            bool isMatch = false;
            // Only monster entities can match; heroes, summons and other types are ignored and
            // return 0.
            if (entity.entityData.entityType == BattleDefine.EntityType.monster)
            {
                var monster = (BattleNpcEntity)entity;
                var configData = monster.GetConfigData();
                isMatch = configData.unit_category_type == monsterSubType;
            }
            if (!isMatch)
            {
                return 0;
            }

            ++currentCount;
            // The test is equality. With 数量 3, the third matching kill fires and resets to 0, so
            // the sixth fires again. With 数量 0 it never fires, because the count is at least 1
            // here.
            if (currentCount == maxCount)
            {
                int groupIndex = entity.entityData.groupIndex;
                PrintUtils.LogColorFormat("KillUnitInGuideEvent满足条件了[groupIndex.{0}][monsterSubType.{1}][maxCount.{2}]", groupIndex, monsterSubType, maxCount);
                playerGuideEventCtrl.Trigger("BattleKillDone", groupIndex, monsterSubType, maxCount);
                currentCount = 0;
            }

            return 1;
        }

        /// <summary>
        /// Sets a new target, zeroes the count and notifies "RefreshGuideKillMonster" with 0 and
        /// the new target.
        /// </summary>
        protected void ResetMonsterCount(int maxCount)
        {
            this.maxCount = maxCount;
            currentCount = 0;
            battleFacade.NotifyEvent("RefreshGuideKillMonster", currentCount, maxCount);
        }
    }
}
