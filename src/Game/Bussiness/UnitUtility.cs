namespace Game.Bussiness
{
    public static class UnitUtility
    {
        /// <summary>Base ids of rampart-strategy units with their own animation handling.</summary>
        public static class SpecialUnitId
        {
            // 80001: BattleCtrl keeps this unit's own facing, as the left tower does.
            public const int leftTower = 80001;
            // Last of the show-time table that lists leftTower, 80002, 80003, 80004, spring.
            public const int spring = 80005;
        }
    }
}
