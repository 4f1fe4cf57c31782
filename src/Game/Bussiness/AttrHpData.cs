/*
 * Holds one health value as a long base plus two int adjustments.
 */
namespace Game.Bussiness
{
    public class AttrHpData
    {
        public long baseValue;
        public int addValue;
        public int multValue;
    }
}
