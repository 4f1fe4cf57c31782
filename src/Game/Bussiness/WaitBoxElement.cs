/*
 * Holds an item id, a wait time and a group index as public int fields, visible only inside its
 * assembly.
 */
namespace Game.Bussiness
{
    internal class WaitBoxElement
    {
        public int itemId;
        public int waitTime;
        public int groupIndex;
    }
}
