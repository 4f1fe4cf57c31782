namespace Game.Bussiness
{
    public static class HeroStepDefine
    {
        /// <summary>Hero step values compared with an entity's relStep.</summary>
        // The tree holds no ids for these; values must be matched to the config tables' ids.
        public enum Step
        {
            OneMove,
            TwoMove,
        }
    }
}
