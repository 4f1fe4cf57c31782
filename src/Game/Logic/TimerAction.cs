using System;

namespace Game.Logic
{
    /// <summary>
    /// One timer of TimerManager: calls callback every time seconds, count times (forever when
    /// count is zero or less). count goes down before each call and runCount up after it, so a
    /// callback on the last of N calls sees count 0 and runCount N - 1.
    /// </summary>
    public class TimerAction
    {
        public int id;
        public int count;
        public int runCount = 0;
        public bool cancel = false;
        public bool waitNextFrame = false;
        public int createFrame;
        public object args;
        public Func<float, float, bool> Run;

        private float time;
        private float elapsed;
        private bool loop;
        private bool useScale;
        private Action<object> callback;

        public void Init(int count, float time, Action<object> callback, int frame)
        {
            this.count = count;
            this.time = time;
            this.callback = callback;
            this.loop = count <= 0;
            this.createFrame = frame;
            this.elapsed = 0f;
            this.runCount = 0;
            this.cancel = false;
            Run = Execute;
        }

        /// <summary>
        /// With true the timer counts scaled game time (it slows and pauses with Time.timeScale);
        /// by default it counts real time.
        /// </summary>
        public void SetScale(bool flag)
        {
            useScale = flag;
        }

        public void SetArgs(object args)
        {
            this.args = args;
        }

        public object GetArgs()
        {
            return args;
        }

        public void SetCancel(bool flag)
        {
            cancel = flag;
        }

        /// <summary>Starts the wait for the next call afresh.</summary>
        public void ResetNowTime()
        {
            elapsed = 0f;
        }

        /// <summary>
        /// Advances the timer; returns false once it has finished or was cancelled. The surplus of
        /// a step carries over, but at most one call happens per step.
        /// </summary>
        private bool Execute(float deltaTime, float unscaledDeltaTime)
        {
            if (cancel || callback == null)
            {
                return false;
            }
            elapsed += useScale ? deltaTime : unscaledDeltaTime;
            if (elapsed < time)
            {
                return true;
            }
            elapsed -= time;
            if (!loop)
            {
                count--;
            }
            callback(args);
            runCount++;
            if (!loop && count <= 0)
            {
                return false;
            }
            return !cancel;
        }
    }
}
