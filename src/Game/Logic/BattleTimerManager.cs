using System;
using System.Collections.Generic;
using Game.Bussiness;

namespace Game.Logic
{
    /// <summary>
    /// Timers of the battle scene: like TimerManager, but on scaled game time and paused with the
    /// battle (SetPause). Stepped every frame through CSUpdater. A timer never runs in the frame it
    /// was added in.
    /// </summary>
    public class BattleTimerManager
    {
        public static BattleTimerManager Instance = new BattleTimerManager();

        private int uniqueId;
        private bool isPause;
        private FifoSet<BattleTimerAction> nextFrameTimerList = new FifoSet<BattleTimerAction>();
        private FifoSet<BattleTimerAction> timerList = new FifoSet<BattleTimerAction>();
        // Update's finished timers, kept between frames and emptied after each use (Update is never
        // re-entered: only CSUpdater steps it).
        private readonly List<BattleTimerAction> done = new List<BattleTimerAction>();

        private BattleTimerManager()
        {
            CSUpdater.Instance.AddUpdate(CSUpdateType.Update, Update);
        }

        public void SetPause(bool flag)
        {
            isPause = flag;
        }

        /// <summary>
        /// Calls callback every time seconds of battle time, count times (forever when count is zero
        /// or less).
        /// </summary>
        public BattleTimerAction AddTimer(int count, float time, Action<object> callback)
        {
            BattleTimerAction timer = new BattleTimerAction();
            timer.Init(count, time, callback, 0);
            timer.SetScale(true);
            timer.id = ++uniqueId;
            timer.waitNextFrame = true;
            nextFrameTimerList.PushBack(timer);
            return timer;
        }

        /// <summary>Stops the timer; its callback is not called again.</summary>
        public void RemoveTimer(BattleTimerAction timer)
        {
            if (timer == null) return;
            timer.SetCancel(true);
            if (timer.waitNextFrame)
            {
                nextFrameTimerList.Remove(timer);
            }
        }

        public void Update(float deltaTime)
        {
            if (isPause) return;
            if (timerList.Count > 0)
            {
                // done is emptied even when a callback throws.
                try
                {
                    foreach (var timer in timerList.Items())
                    {
                        if (timer.cancel || !timer.Run(deltaTime, deltaTime))
                        {
                            done.Add(timer);
                        }
                    }
                    foreach (var timer in done)
                    {
                        timerList.Remove(timer);
                    }
                }
                finally
                {
                    done.Clear();
                }
            }
            // Timers added until now start with the next frame.
            while (nextFrameTimerList.Count > 0)
            {
                var timer = nextFrameTimerList.PopHead();
                timer.waitNextFrame = false;
                timerList.PushBack(timer);
            }
        }
    }
}
