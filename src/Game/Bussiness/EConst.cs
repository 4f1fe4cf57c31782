namespace Game.Bussiness
{
    /// <summary>Data type names of robot report data (BattleDefine.RobotReportDataType).</summary>
    // These values are placeholders; they must be matched to the config tables' ids.
    public static class EConst
    {
        public const string ROBOT_REPORT_DATA_TYPE_HERO_ID = "ROBOT_REPORT_DATA_TYPE_HERO_ID";
        public const string ROBOT_REPORT_DATA_TYPE_HERO_LEVEL = "ROBOT_REPORT_DATA_TYPE_HERO_LEVEL";
        public const string ROBOT_REPORT_DATA_TYPE_HERO_STAR_LEVEL = "ROBOT_REPORT_DATA_TYPE_HERO_STAR_LEVEL";
        public const string ROBOT_REPORT_DATA_TYPE_BASIC_ATTRIBUTES = "ROBOT_REPORT_DATA_TYPE_BASIC_ATTRIBUTES";
        public const string ROBOT_REPORT_DATA_TYPE_MAGIC_SHIELD = "ROBOT_REPORT_DATA_TYPE_MAGIC_SHIELD";
    }
}
