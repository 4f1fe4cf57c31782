/*
 * Plain data holder pairing a start position with a strategy skill damage type; it has no
 * behaviour.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattlePvpStrategySkillParam
    {
        public VInt3 startPos;
        public BattleDefine.PvpStrategySkillType damageType;
    }
}
