/*
 * Decorator whose UpdateWait adds each delta to time and returns failure until time reaches
 * waitTime, then sets state to success and returns it; with waitTime 1 and deltas of 0.4, the
 * third call succeeds.
 */
namespace Game.Bussiness
{
    public class WaitDecorator : BNodeDecorator
    {
        private float waitTime;
        private float time;

        public void Excute()
        {
        }

        public BNodeState UpdateWait(float delta)
        {
            time += delta;
            if (time < waitTime)
            {
                return BNodeState.failure;
            }
            state = BNodeState.success;

            return state;
        }
    }
}
