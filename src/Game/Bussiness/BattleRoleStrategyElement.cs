/*
 * Plain data holder that pairs a strategy role entity with the battle events it produced.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleRoleStrategyElement
    {
        public BattleRoleStrategyEntity entity;
        //这个实体产生的战斗事件
        public StrategyPvpEvent events;
    }
}
