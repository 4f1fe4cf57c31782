/*
 * Holds the state of one touch slot between frames: whether it is pressed, its last reported
 * position, and whether a reported move still awaits its moveed event. TouchManager keeps twenty
 * of these, indexed by finger id, and slot 0 also serves the mouse.
 */
namespace Game.Bussiness
{
    using UnityEngine;

    public class TouchData
    {
        private bool isDown;

        private Vector2 lastPos;

        private bool noticeMoveed;

        public TouchData()
        {
            isDown = false;
            lastPos = Vector2.zero;
            noticeMoveed = false;
        }

        public Vector2 GetLastPos()
        {
            return lastPos;
        }

        public bool GetIsDown()
        {
            return isDown;
        }

        public bool GetNoticeMoveed()
        {
            return noticeMoveed;
        }

        public void SetLastPos(Vector2 lastPos)
        {
            this.lastPos = lastPos;
        }

        public void SetIsDown(bool isDown)
        {
            this.isDown = isDown;
        }

        public void SetNoticeMoveed(bool noticeMoveed)
        {
            this.noticeMoveed = noticeMoveed;
        }
    }
}
