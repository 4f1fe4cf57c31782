/*
 * Inherits GenUnitBase unchanged, so its updates only advance waiting units.
 */
using Game.BussinessData;

namespace Game.Bussiness
{
    public class DoubleConfigGenUnit : GenUnitBase
    {
        public DoubleConfigGenUnit(GateElement gate, RoundElement roundInfo) : base(gate, roundInfo)
        {

        }
    }
}
