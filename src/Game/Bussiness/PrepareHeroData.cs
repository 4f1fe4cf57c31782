/*
 * Pairs a hero id with a step value, both plain ints.
 */
namespace Game.Bussiness
{
    public class PrepareHeroData
    {
        public int heroId;
        public int step;
    }
}
