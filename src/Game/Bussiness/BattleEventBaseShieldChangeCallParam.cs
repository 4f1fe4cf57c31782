/*
 * Holds a shield change for one battle event as a group index, a long difference and an optional
 * value, and Clear resets all three.
 */
namespace Game.Bussiness
{
    public class BattleEventBaseShieldChangeCallParam : BattleEventCallParam
    {
        private int _groupIndex;

        private long _diff;

        /// <summary>
        /// This field is itself long?, so value can really be null, and Clear leaves it null rather
        /// than zero.
        /// </summary>
        private long? _value;

        public override int groupIndex { get => _groupIndex; set => _groupIndex = value; }
        public override long diff { get => _diff; set => _diff = value; }
        public override long? value { get => _value; set => _value = value; }
        public override void Clear()
        {
            groupIndex = 0;

            diff = 0;

            value = null;
        }
    }
}
