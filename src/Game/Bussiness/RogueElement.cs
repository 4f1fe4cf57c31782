/*
 * Plain data record for one rogue entry with its values and flags, holding no logic.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class RogueElement
    {
        public bool isCountRogueEarning;
        public int rogueId;
        public int value;
        public List<int> aryValue;
        public bool calWeight;
        public int career;
    }
}
