/*
 * Data holders: a hero id with its rogue use records, and a count per lottery category.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class BigLotteryRogueElement
    {
        public int heroId;
        public List<RogueUseElement> rogue;
    }
    
    
    public class BigLotteryCategroyElement
    {
        public BattleDefine.LotteryCategory type;
        public int count;
    }
}
