/*
 * An AI whose OnAwake override is empty, adding nothing of its own.
 */
namespace Game.Bussiness
{
    public class MoveRouteAi : AIBase
    {
        public override void OnAwake()
        {

        }
    }
}
