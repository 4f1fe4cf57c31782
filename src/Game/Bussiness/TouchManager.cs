/*
 * Turns mouse or finger input into begin, move, moveed and cancel events and passes them to
 * listeners registered per event and touch slot. CSUpdater runs Update every frame. On iPhone and
 * Android each touch uses the slot of its fingerId; elsewhere the left mouse button uses slot 0. A
 * slot reports move on each frame in which it is down and has moved, and moveed once on the first
 * later frame without a move. SetRemove queues a listener's removal until the current dispatch
 * ends.
 */
namespace Game.Bussiness
{
    using System.Collections.Generic;
    using System;
    using UnityEngine;
    using Game.Logic;

    public class TouchManager
    {
        public static TouchManager Instance = new TouchManager();

        /// <summary>
        /// Twenty slots are created up front; fingerIds outside 0 to 19 are ignored.
        /// </summary>
        private List<TouchData> touchList;

        /// <summary>
        /// Maps each listener id to its element and event, so RemoveListen knows which list to
        /// search.
        /// </summary>
        private Dictionary<int, ListenIter> listenIters;

        private Dictionary<TouchDefine.TouchEvent, List<TouchListenElement>> listens;

        /// <summary>
        /// Ids queued by SetRemove; they are removed after the next dispatch completes.
        /// </summary>
        private List<int> removeIdList;

        /// <summary>
        /// Static, so ids start at 1 and are never reused.
        /// </summary>
        private static int uniqueId = 0;

        private TouchManager()
        {
            this.touchList = new List<TouchData>(20);
            this.listenIters = new Dictionary<int, ListenIter>();
            this.listens = new Dictionary<TouchDefine.TouchEvent, List<TouchListenElement>>
            {
                { TouchDefine.TouchEvent.begin, new List<TouchListenElement>() },
                { TouchDefine.TouchEvent.move, new List<TouchListenElement>() },
                { TouchDefine.TouchEvent.moveed, new List<TouchListenElement>() },
                { TouchDefine.TouchEvent.cancel, new List<TouchListenElement>() },
            };
            this.removeIdList = new List<int>();
            CSUpdater.Instance.AddUpdate(CSUpdateType.Update, Update);

            for (int i = 0; i < 20; i++)
            {
                touchList.Add(new TouchData());
            }
        }

        /// <summary>
        /// Exceptions are caught so input handling resumes on the next frame. On web only the
        /// message is logged; elsewhere the full exception is logged as well. An exception thrown
        /// by a listener also leaves the queued removals pending until the next dispatch.
        /// </summary>
        public void Update(float time)
        {
            try
            {
                MouseTouch();
                FingerTouch();
            }
            catch (Exception e)
            {
                if (BaseUtils.IsWeb())
                {
                    Debug.LogError("TouchManager Update报错[" + e.Message + "]");
                }
                else
                {
                    PrintUtils.LogError("TouchManager Update报错[" + e.Message + "]");
                    Debug.LogException(e);
                }

            }
        }

        /// <summary>
        /// On the release frame after a drag, cancel fires first and moveed follows in the same
        /// call, because isDown is already false when the move check runs. The press frame stores
        /// the current position, so it never reports a move.
        /// </summary>
        private void MouseTouch()
        {
            if(!IsMouse())
            {
                return;
            }

            TouchData data = this.touchList[0];
            if (Input.GetMouseButtonDown(0))
            {
                data.SetIsDown(true);
                data.SetLastPos(Input.mousePosition);
                NoticeListen(TouchDefine.TouchEvent.begin, 0, data.GetLastPos());
            }
            else if (Input.GetMouseButtonUp(0))
            {
                data.SetIsDown(false);
                NoticeListen(TouchDefine.TouchEvent.cancel, 0, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }

            // The comparison is in 2D; the z value of the mouse position is dropped.
            if (data.GetIsDown() && data.GetLastPos() != new Vector2(Input.mousePosition.x, Input.mousePosition.y))
            {
                data.SetLastPos(Input.mousePosition);
                data.SetNoticeMoveed(true);
                NoticeListen(TouchDefine.TouchEvent.move, 0, data.GetLastPos());
            }
            else
            {
                if (data.GetNoticeMoveed())
                {
                    data.SetNoticeMoveed(false);
                    NoticeListen(TouchDefine.TouchEvent.moveed, 0, data.GetLastPos());
                }

            }
        }

        private void FingerTouch()
        {
            if (IsMouse())
            {
                return;
            }
            int touchCount = Input.touchCount;
            if (touchCount <= 0)
            {
                return;
            }
            for (int i = 0; i < touchCount; i++)
            {
                FingerTouchIndex(i);
            }
        }
        /// <summary>
        /// Follows the same event rules as the mouse path, keyed by fingerId rather than the
        /// touch's index in this frame's list, so a finger keeps its slot while other fingers lift.
        /// </summary>
        private void FingerTouchIndex(int index)
        {
            var touch = Input.GetTouch(index);
            int fingerId = touch.fingerId;
            TouchData data = null;
            if (this.touchList.Count > fingerId && fingerId >= 0)
            {
                data = this.touchList[fingerId];
            }

            if (data == null)
            {
                return;
            }

            if (touch.phase == TouchPhase.Began)
            {
                data.SetIsDown(true);
                data.SetLastPos(touch.position);
                NoticeListen(TouchDefine.TouchEvent.begin, fingerId, data.GetLastPos());
            }
            else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                // Ended and Canceled both clear the down state.
                data.SetIsDown(false);
                NoticeListen(TouchDefine.TouchEvent.cancel, fingerId, touch.position);
            }

            if (data.GetIsDown() && data.GetLastPos() != touch.position)
            {
                data.SetLastPos(touch.position);
                data.SetNoticeMoveed(true);
                NoticeListen(TouchDefine.TouchEvent.move, fingerId, data.GetLastPos());
            }
            else
            {
                if (data.GetNoticeMoveed())
                {
                    data.SetNoticeMoveed(false);
                    NoticeListen(TouchDefine.TouchEvent.moveed, fingerId, data.GetLastPos());
                }
            }
        }

        /// <summary>
        /// Maps -1 to slot 0, as AddListen does.
        /// </summary>
        private Vector2 GetPos(int index)
        {
            if (index == -1)
            {
                index = 0;
            }
            return this.touchList[index].GetLastPos();
        }

        /// <summary>
        /// Mouse mode covers every platform except iPhone and Android, judged from KvData.platform.
        /// </summary>
        public bool IsMouse()
        {
            if (KvData.platform == RuntimePlatform.IPhonePlayer || KvData.platform == RuntimePlatform.Android)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Listeners are called from the end backwards, and only those whose index matches the
        /// slot. A listener added during a callback lands past the starting point, so it is not
        /// called in this dispatch. Ids queued by SetRemove are removed after every dispatch,
        /// whatever the event.
        /// </summary>
        private void NoticeListen(TouchDefine.TouchEvent touchEvent, int index, Vector2 lastPos)
        {
            if (!listens.TryGetValue(touchEvent, out var listensForType))
            {
                return;
            }

            for (var i = listensForType.Count - 1; i >= 0; i--)
            {
                var l = listensForType[i];
                if (l.index == index)
                {
                    l.CallBack(index, l.param, lastPos);
                }
            }

            foreach (int id in removeIdList)
            {
                RemoveListen(id);
            }

            this.removeIdList.Clear();
        }

        /// <summary>
        /// -1 is treated as slot 0. Each call adds a new element, even for the same callback, and
        /// the returned id is the handle for RemoveListen, SetRemove and ChangeListenIndex.
        /// </summary>
        public int AddListen(TouchDefine.TouchEvent touchEvent, Action<int, object, Vector2> callback, object param, int index)
        {
            if (index == -1)
            {
                index = 0;
            }
            this.listens[touchEvent].Add(new TouchListenElement(index, callback, param));
            var count = this.listens[touchEvent].Count;
            TouchListenElement iter = this.listens[touchEvent][count - 1];
            var uid = GetUniqueId();
            if (listenIters.ContainsKey(uid))
            {
                listenIters[uid] = new ListenIter(touchEvent, iter);
            }
            else
            {
                listenIters.Add(uid, new ListenIter(touchEvent, iter));
            }
            return uid;
        }

        /// <summary>
        /// This works because the element stored in listenIters is the same object held in the
        /// listener list.
        /// </summary>
        private void ChangeListenIndex(int id, int index)
        {
            if (listenIters.TryGetValue(id, out var iter))
            {
                iter.GetIter().index = index;
            }
        }

        /// <summary>
        /// Removes that exact element by reference; an unknown or already removed id does nothing.
        /// </summary>
        public void RemoveListen(int id)
        {
            if (listenIters.TryGetValue(id, out var iter))
            {
                if (listens.ContainsKey(iter.GetTouchEvent()))
                {
                    listens[iter.GetTouchEvent()].Remove(iter.GetIter());
                }

                listenIters.Remove(id);
            }
        }

        /// <summary>
        /// Queues the id instead of removing the listener at once, so it can be used inside a
        /// callback without changing the list being walked. Unknown ids are not queued, and a
        /// repeated id does no harm because the second removal finds nothing.
        /// </summary>
        public void SetRemove(int id)
        {
            if (listenIters.TryGetValue(id, out var iter))
            {
                removeIdList.Add(id);
            }
        }

        private int GetUniqueId()
        {
            uniqueId++;
            return uniqueId;
        }
    }
}
