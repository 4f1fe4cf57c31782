/*
 * Pairs a touch listener with the event it was registered under, so TouchManager can find the
 * right listener list when removing it by id.
 */
namespace Game.Bussiness
{
    public class ListenIter
    {
        private TouchDefine.TouchEvent touchEvent;

        private TouchListenElement iter;

        public ListenIter(TouchDefine.TouchEvent touchEvent, TouchListenElement iter)
        {
            this.touchEvent = touchEvent;
            this.iter = iter;
        }

        public TouchListenElement GetIter()
        {
            return iter;
        }

        public TouchDefine.TouchEvent GetTouchEvent()
        {
            return this.touchEvent;
        }
    }
}
