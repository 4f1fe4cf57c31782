/*
 * Base for strategy events bound to an entity. StrategyInit loads the strategy unit config,
 * ListenerBeHit lets hits wear the entity down until the event removes itself, and Use forwards to
 * the OnUse hook for subclasses.
 */
using UnityEngine;
using static Game.BussinessData.DT;
using Game.BussinessData;

namespace Game.Bussiness
{
    /// <summary>
    /// DevEntity相关的事件
    /// </summary>
    public class StrategyBase : EventBase
    {
        public int strategyId;
        public StrategyUnitInfo strategyConfig;

        public override void BindEntity(BattleBaseEntity entity)
        {
            bindEntity = entity;
        }

        protected virtual void EntityDestroy()
        {
            SetRemove(true);
        }

        public virtual void StrategyInit(int id)
        {
            strategyId = id;
            strategyConfig = battleConfigProxy.Get_StrategyUnit_data_strategy_unit(id);
        }

        public virtual void OnInitComponent()
        {
        }

        /// <summary>
        /// Registered directly on battleEventCtrl with the entity id rather than through AddEvent,
        /// so it is not kept in events and RemoveEvent does not remove it.
        /// </summary>
        protected virtual void ListenerBeHit()
        {
            if (bindEntity != null)
            {
                var eventParam = new BattleEventParam();
                eventParam.entityId = bindEntity.entityData.id;
                eventParam.callParam = OnBeHit;
                battleEventCtrl.AddListener(BattleDefine.Event.strategy_be_hit, eventParam);
            }
        }

        protected long OnBeHit(BattleEventCallParam param, int eventType)
        {
            // Each hit costs exactly 1 hp; for example, an entity with hp 3 is removed on the
            // third hit.
            bindEntity.ChangeHp(-1);
            if (bindEntity.GetAttr(BattleDefine.Attr.hp) <= 0)
            {
                SetRemove(true);
            }
            return 1;
        }

        public virtual void Use()
        {
            OnUse();
        }

        protected virtual void OnUse()
        {
        }
    }
}
