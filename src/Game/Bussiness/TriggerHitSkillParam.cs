/*
 * Groups flags, ids, times and values as public mutable fields with no logic and no Clear method.
 * A new instance starts with every bool false and every int zero.
 */
namespace Game.Bussiness
{
    public class TriggerHitSkillParam
    {
        public bool changeHero;

        public int tipTime;

        public bool fallStep;
        public int step;

        public int buffId;
        public int buffSpecialType;
        public int buffSpecialValue;

        public bool recallHero;

        public bool notShowEffect;

        public int hideTime;
        public bool isIgnoreSelf;

        public int buffId2;

        public int heroId;
    }
}
