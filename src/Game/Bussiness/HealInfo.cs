/*
 * Holds a count, a frame number and an entity-id-to-flag dictionary that starts empty.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class HealInfo
    {
        public int num;
        public int frame;
        public Dictionary<int,bool> dicEntitiIds = new Dictionary<int, bool>();
    }
}
