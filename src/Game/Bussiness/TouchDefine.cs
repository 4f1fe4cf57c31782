/*
 * Names the four kinds of touch event that TouchManager dispatches to listeners.
 */
namespace Game.Bussiness
{
    public class TouchDefine
    {
        public enum TouchEvent
        {
            begin = 1,
            move = 2,
            moveed = 3,
            cancel = 4,
        }
    }
}
