/*
 * Plain data holder for a ping-pong unit's route, round, gate, group, level and timing values,
 * with no behaviour.
 */
namespace Game.Bussiness
{
    public class PingPongUnitElement
    {
        public int tempRouteIndex;

        public int routeIndex;

        public int round;

        public int gateId;

        public int baseId;

        public int pkGroupIndex;

        public int attrCalLev;

        public int realTime;

        public int waitTime;
    }
}
