namespace Game.Bussiness
{
    public static class HeroStepDefine
    {
        /// <summary>Hero step values compared with an entity's relStep.</summary>
        // These values are placeholders; they must be matched to the config tables' ids.
        public enum Step
        {
            OneMove,
            TwoMove,
        }
    }
}
