/*
 * Holds InitLine's result: the line to follow, its route index and the starting grid index on that
 * line.
 */
using static Game.Bussiness.BattleDefine;
using UnityEngine;

namespace Game.Bussiness
{
    public class InitLineParma
    {
        public int lineId;
        public int routeIndex;
        public int gridIndex;
    }
}
