namespace Game.Bussiness
{
    /// <summary>
    /// 转盘单个元素：子类型为神器
    /// </summary>
    public class RoguePoolElement : WeightElement, System.ICloneable
    {
        /// <summary>
        /// key值 神器ID
        /// </summary>
        public int rogueId;
        /// <summary>
        /// key值 神器在BattleDataCache.roguePool的下标
        /// </summary>
        public int index;
        /// <summary>
        /// 神器下标
        /// </summary>
        public int rogueIndex;

        /// <summary>
        /// Used together with isHeroRogue to tie the artifact to a hero.
        /// </summary>
        public int heroId;
        /// <summary>
        /// 英雄神器
        /// </summary>
        public bool isHeroRogue;

        /// <summary>
        /// 深拷贝：直接复制目标
        /// </summary>
        public object Clone()
        {
            // Copies the base WeightElement fields too (id, weight, hitIndex), so a clone keeps
            // its weight and hit state in the pool.
            return new RoguePoolElement
            {
                rogueId = rogueId,
                index = index,
                rogueIndex = rogueIndex,
                heroId = heroId,
                isHeroRogue = isHeroRogue,

                id = id,
                weight = weight,
                hitIndex = hitIndex
            };
        }
    }
}
