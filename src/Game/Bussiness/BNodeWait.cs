
/*
 * Decorator that adds each tick's delta to timeCount and returns running until the total reaches
 * waitTime, then success; Awake sets both to zero.
 */
namespace Game.Bussiness
{
    //等待
    public class BNodeWait : BNodeDecorator
    {
        private float waitTime;
        private float timeCount;

        private void Awake()
        {
            this.waitTime = 0;
            this.timeCount = 0;
        }

        protected override BNodeState OnUpdate(int delta)
        {
            this.timeCount += delta;
            if (this.timeCount < this.waitTime)
            {
                return BNodeState.running;
            }
            else
            {
                return BNodeState.success;
            }
        }
    }
}
