/*
 * One registered touch listener: the touch slot it listens to, its callback, and a param passed
 * back on each call. index is public so ChangeListenIndex can retarget the listener in place.
 */
namespace Game.Bussiness
{
    using System;
    using UnityEngine;

    public class TouchListenElement
    {
        public int index;

        public Action<int, object, Vector2> callback;

        public object param;

        public TouchListenElement()
        {
        }

        public TouchListenElement(int index, Action<int, object, Vector2> callback, object param)
        {
            this.index = index;
            this.callback = callback;
            this.param = param;
        }

        public void CallBack(int index, object param, Vector2 lastPos)
        {
            callback(index, param, lastPos);
        }
    }
}
