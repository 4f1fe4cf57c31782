/*
 * Carries only a group index for one battle event, and Clear sets it back to zero.
 */
namespace Game.Bussiness
{
    public class BattleEventDragonChangeCallParam : BattleEventCallParam
    {
        private int _groupIndex;

        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }

        public override void Clear()
        {
            groupIndex = 0;
        }

    }
}
