using System;
using System.Collections.Generic;

namespace Game.Logic
{
    /// <summary>
    /// Timers on real or game time (see TimerAction.SetScale), stepped by Update once a frame by
    /// the host behaviour. A timer never runs in the Update that is already going on when it is
    /// added; AddTimerByNextFrame also skips the frame it was added in.
    /// </summary>
    public class TimerManager
    {
        public static TimerManager Instance = new TimerManager();

        private TimerManager() { }

        private int uniqueId;
        private int frame;
        private bool isPause;

        private FifoSet<TimerAction> nextFrameTimerList = new FifoSet<TimerAction>();
        private FifoSet<TimerAction> timerList = new FifoSet<TimerAction>();
        private Dictionary<int, TimerAction> timerDict = new Dictionary<int, TimerAction>();
        // Update's work lists, kept between frames and emptied after each use (Update is never
        // re-entered: only the host behaviour steps it).
        private readonly List<TimerAction> ready = new List<TimerAction>();
        private readonly List<TimerAction> done = new List<TimerAction>();

        public void SetPause(bool flag)
        {
            isPause = flag;
        }

        public TimerAction GetTimer(int timerId)
        {
            TimerAction timer;
            if (timerId == 0 || !timerDict.TryGetValue(timerId, out timer)) return null;
            return timer;
        }

        /// <summary>
        /// Calls callback every time seconds, count times (forever when count is zero or less). A
        /// nonzero timerId that is already registered returns that timer unchanged.
        /// </summary>
        public TimerAction AddTimer(int count, float time, Action<object> callback, int timerId = 0)
        {
            return Add(count, time, callback, timerId, frame - 1);
        }

        public TimerAction AddTimerByNextFrame(int count, float time, Action<object> callback, int timerId = 0)
        {
            return Add(count, time, callback, timerId, frame);
        }

        private TimerAction Add(int count, float time, Action<object> callback, int timerId, int createFrame)
        {
            var timer = GetTimer(timerId);
            if (timer != null)
            {
                return timer;
            }
            timer = new TimerAction();
            timer.Init(count, time, callback, createFrame);
            timer.id = timerId != 0 ? timerId : ++uniqueId;
            timer.waitNextFrame = true;
            nextFrameTimerList.PushBack(timer);
            timerDict[timer.id] = timer;
            return timer;
        }

        /// <summary>Stops the timer; its callback is not called again.</summary>
        public void RemoveTimer(TimerAction timer)
        {
            if (timer == null) return;
            timer.SetCancel(true);
            TimerAction known;
            if (timerDict.TryGetValue(timer.id, out known) && known == timer)
            {
                timerDict.Remove(timer.id);
            }
            if (timer.waitNextFrame)
            {
                nextFrameTimerList.Remove(timer);
            }
        }

        public void RemoveAllTimer()
        {
            foreach (var timer in new List<TimerAction>(timerDict.Values))
            {
                RemoveTimer(timer);
            }
        }

        /// <summary>
        /// One frame: takes in the timers that wait for it, runs the others with the frame's
        /// scaled and real time, then drops the finished and cancelled ones.
        /// </summary>
        public void Update(float deltaTime, float unscaledDeltaTime)
        {
            if (!isPause)
            {
                if (nextFrameTimerList.Count > 0)
                {
                    foreach (var timer in nextFrameTimerList.Items())
                    {
                        if (timer.createFrame < frame) ready.Add(timer);
                    }
                    foreach (var timer in ready)
                    {
                        nextFrameTimerList.Remove(timer);
                        timer.waitNextFrame = false;
                        timer.ResetNowTime();
                        timerList.PushBack(timer);
                    }
                    ready.Clear();
                }
                if (timerList.Count > 0)
                {
                    // A timer added by a callback goes to nextFrameTimerList, never to timerList,
                    // so the walk is safe. done is emptied even when a callback throws.
                    try
                    {
                        foreach (var timer in timerList.Items())
                        {
                            if (timer.cancel || timer.Run == null || !timer.Run(deltaTime, unscaledDeltaTime))
                            {
                                done.Add(timer);
                            }
                        }
                        foreach (var timer in done)
                        {
                            timerList.Remove(timer);
                            RemoveTimer(timer);
                        }
                    }
                    finally
                    {
                        done.Clear();
                    }
                }
            }
            frame++;
        }
    }
}
