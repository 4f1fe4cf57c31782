/*
 * Runs game-logic timers that are advanced by an explicit delta on each Update rather than by
 * wall-clock time. A new timer first waits in nextFrameTimerList and joins timerList only on an
 * Update whose logic frame differs from the one it was created in. timerDict indexes timers by id
 * in both stages. Each Update purges flagged timers, promotes waiting ones, then runs every active
 * timer. A timer whose Run returns false is only flagged, so timerList is changed only by the
 * purge and promote steps.
 */
namespace Game.Bussiness
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Game.Logic;
    using Game.BussinessData;

    public class BattleLockStepTimerManager
    {
        /// <summary>
        /// Single shared instance; the private constructor keeps every caller on the same timer set
        /// and id counter.
        /// </summary>
        public static BattleLockStepTimerManager Instance = new BattleLockStepTimerManager();

        private BattleLockStepTimerManager() { }
        private int uniqueId;

        /// <summary>
        /// While paused, Update returns at once, so nothing is purged, promoted or run, and the
        /// deltas passed during the pause are dropped rather than accumulated by any timer.
        /// </summary>
        public void SetPause(bool flag)
        {
            this.isPause = flag;
        }

        private bool isPause;

        /// <summary>
        /// Same as AddTimerByNextFrame. time is scaled in Execute, so a time of 1000 waits for 66
        /// units of delta.
        /// </summary>
        public LockStepTimerAction AddTimer(int count, int time, Action<System.Object> callback, int timerId = 0)
        {
            return AddTimerByNextFrame(count, time, callback, timerId);
        }

        /// <summary>
        /// If a nonzero timerId is already registered, the existing timer is returned unchanged and
        /// the new count, time and callback are ignored; a timerId of 0 always creates a fresh
        /// timer. The new timer does not run until a later logic frame (see CanAddNextFrameTimer).
        /// </summary>
        public LockStepTimerAction AddTimerByNextFrame(int count, int time, Action<System.Object> callback, int timerId = 0)
        {
            var timerAction = GetTimer(timerId);
            if (timerAction != null)
            {
                return timerAction;
            }

            timerAction = CreateTimer(count, time, callback, timerId);
            timerAction.waitNextFrame = true;
            nextFrameTimerList.PushBack(timerAction);
            this.timerDict[timerAction.id] = timerAction;
            return timerAction;
        }

        /// <summary>
        /// Differs from AddTimerByNextFrame only in creating the timer with isFrameTime set, so
        /// Execute compares the accumulated delta against time directly, without scaling.
        /// </summary>
        public LockStepTimerAction AddFrameTimerByNextFrame(int count, int time, Action<System.Object> callback,
            int timerId = 0)
        {
            var timerAction = GetTimer(timerId);
            if (timerAction != null)
            {
                return timerAction;
            }

            timerAction = CreateTimer(count, time, callback, timerId, true);
            timerAction.waitNextFrame = true;
            nextFrameTimerList.PushBack(timerAction);
            this.timerDict[timerAction.id] = timerAction;
            return timerAction;
        }

        /// <summary>
        /// Ids of running timers flagged by RemoveTimer; RemoveDiscardTimer drops them from
        /// timerList and timerDict on the next Update.
        /// </summary>
        private Dictionary<int, bool> removeTimerDict = new Dictionary<int, bool>();
        /// <summary>
        /// Timers created but not yet promoted; each has waitNextFrame set.
        /// </summary>
        private FifoSet<LockStepTimerAction> nextFrameTimerList = new FifoSet<LockStepTimerAction>();
        private FifoSet<LockStepTimerAction> timerList = new FifoSet<LockStepTimerAction>();
        /// <summary>
        /// Every registered timer by id, whether waiting or running, until it is purged or removed
        /// while still waiting.
        /// </summary>
        private Dictionary<int, LockStepTimerAction> timerDict = new Dictionary<int, LockStepTimerAction>();

        /// <summary>
        /// An id of 0 never matches, because 0 means an auto-assigned id at creation. A running
        /// timer flagged by RemoveTimer stays in timerDict until the next Update purges it, so its
        /// id still returns the cancelled instance, and AddTimer with that id returns it too.
        /// </summary>
        public LockStepTimerAction GetTimer(int timerId)
        {
            if (timerId == 0) return null;
            if (!timerDict.ContainsKey(timerId)) return null;
            return timerDict[timerId];
        }

        private LockStepTimerAction CreateTimer(int count, int time, Action<System.Object> callback, int timerId = 0,
            bool isFrameTime = false)
        {
            LockStepTimerAction lockStepTimerAction = new LockStepTimerAction();
            lockStepTimerAction.Init(count, time, callback, isFrameTime);
            // A nonzero timerId is used as given; otherwise ids come from the counter.
            lockStepTimerAction.id = timerId != 0 ? timerId : GetUniqueId();
            return lockStepTimerAction;
        }


        /// <summary>
        /// A waiting timer is dropped from both collections at once. A running timer is only
        /// cancelled and flagged, so RunTimer skips it and the next Update removes it. Flagging the
        /// same id twice does no harm because the dictionary indexer just overwrites.
        /// </summary>
        public void RemoveTimer(LockStepTimerAction timer)
        {
            if (timer == null) return;
            if (RemoveNextFrameTimer(timer)) return;

            if (!timerDict.ContainsKey(timer.id)) return;

            if (timer.waitNextFrame) return;

            timer.SetCancel(true);
            removeTimerDict[timer.id] = true;
        }

        /// <summary>
        /// Returns true only for a registered timer still in its waiting stage, after removing it
        /// from nextFrameTimerList and timerDict; running timers are left alone.
        /// </summary>
        public bool RemoveNextFrameTimer(LockStepTimerAction timer)
        {
            if (!timerDict.ContainsKey(timer.id)) return false;

            if (!timer.waitNextFrame) return false;

            nextFrameTimerList.Remove(timer);
            timerDict.Remove(timer.id);
            return true;
        }

        /// <summary>
        /// Matches are gathered first because RemoveTimer can delete waiting timers from timerDict,
        /// which would break the foreach over it. group defaults to 0, so group 0 also catches
        /// every timer whose group was never set.
        /// </summary>
        public void RemoveTimerByGroup(int group)
        {
            List<LockStepTimerAction> removeList = new List<LockStepTimerAction>();

            foreach (var kv in timerDict)
            {
                if (kv.Value.group == group)
                {
                    removeList.Add(kv.Value);
                }
            }

            foreach (var v in removeList)
            {
                RemoveTimer(v);
            }
        }

        /// <summary>
        /// Collects flagged timers first and removes them after the walk, so timerList is not
        /// changed while its Items() are being enumerated.
        /// </summary>
        public void RemoveDiscardTimer()
        {
            if (timerList.Count <= 0) return;

            List<LockStepTimerAction> removeList = new List<LockStepTimerAction>();

            foreach (var v in timerList.Items())
            {
                if (CheckoutRemove(v))
                {
                    removeList.Add(v);
                }
            }

            foreach (var v in removeList)
            {
                timerList.Remove(v);
            }
        }

        /// <summary>
        /// Consumes the removal flag: a flagged timer loses its flag and its timerDict entry, and
        /// true tells the caller to drop it from timerList.
        /// </summary>
        private bool CheckoutRemove(LockStepTimerAction timer)
        {
            if (!removeTimerDict.ContainsKey(timer.id)) return false;
            removeTimerDict.Remove(timer.id);
            timerDict.Remove(timer.id);
            return true;
        }

        /// <summary>
        /// Copies timerDict first for the same reason as RemoveTimerByGroup. Waiting timers go at
        /// once; running ones are only flagged and disappear on the next unpaused Update.
        /// </summary>
        public void RemoveAllTimer()
        {
            List<LockStepTimerAction> removeList = new List<LockStepTimerAction>();
            foreach (var kv in timerDict)
            {
                removeList.Add(kv.Value);
            }

            foreach (var v in removeList)
            {
                RemoveTimer(v);
            }
        }

        /// <summary>
        /// The order matters: purging before promotion keeps flagged timers out of the run, and
        /// timers promoted here run in this same call with this delta.
        /// </summary>
        public void Update(int delta)
        {
            if (isPause)
            {
                return;
            }
            RemoveDiscardTimer();
            AddNextFrameTimer();
            if (timerList.Count <= 0) return;
            foreach (var v in timerList.Items())
            {
                RunTimer(v, delta);
            }
        }

        /// <summary>
        /// A false result from Run flags the timer for removal through RemoveTimer. Run returns
        /// false when the count runs out, the timer is cancelled or it has no callback.
        /// </summary>
        private void RunTimer(LockStepTimerAction timer, int delta)
        {
            if (timer.cancel) return;
            if (timer.Run == null) return;
            if (timer.Run(delta)) return;
            RemoveTimer(timer);
        }

        /// <summary>
        /// Timers that cannot be promoted yet stay queued for a later Update.
        /// </summary>
        private void AddNextFrameTimer()
        {
            if (nextFrameTimerList.Count <= 0) return;
            List<LockStepTimerAction> runList = new List<LockStepTimerAction>();
            // Reads the current logic frame once so every waiting timer is judged against the same
            // frame.
            int nowFrame = BattleDefine.logicFrame;
            foreach (var v in nextFrameTimerList.Items())
            {
                if (CanAddNextFrameTimer(v, nowFrame))
                {
                    runList.Add(v);
                }
            }

            foreach (var v in runList)
            {
                nextFrameTimerList.Remove(v);
            }
        }

        /// <summary>
        /// Despite the name, this both tests and promotes. A timer created in the current logic
        /// frame stays waiting; otherwise it is appended to timerList and leaves the waiting stage.
        /// For example, a timer made during frame 5 is skipped by any Update still at frame 5 and
        /// promoted by the first Update at another frame.
        /// </summary>
        private bool CanAddNextFrameTimer(LockStepTimerAction timer, int nowFrame)
        {
            if (timer.createFrame == nowFrame) return false;
            timer.ResetNowTime();
            timerList.PushBack(timer);
            timer.waitNextFrame = false;
            return true;
        }

        /// <summary>
        /// Ids start at 1 and rise by one per auto-assigned timer, which leaves 0 free to mean no
        /// id.
        /// </summary>
        private int GetUniqueId()
        {
            uniqueId++;
            return uniqueId;
        }
    }

    /// <summary>
    /// One timer: Execute accumulates delta and fires the callback with args each time the
    /// accumulated amount reaches the threshold.
    /// </summary>
    public class LockStepTimerAction
    {
        public int id;
        /// <summary>
        /// Delta accumulated since the last firing; any amount past the threshold carries into the
        /// next call.
        /// </summary>
        private int leftTime;
        public int count;
        private int time;
        private bool isFrameTime;
        /// <summary>
        /// Set to Execute by Init; the manager calls it with each Update's delta and removes the
        /// timer once it returns false.
        /// </summary>
        public Func<int, bool> Run;
        private Action<object> callback;
        public object args;
        private bool loop;
        private int nowFrame;
        /// <summary>
        /// Logic frame at Init; the manager will not promote the timer during that same frame.
        /// </summary>
        public int createFrame;
        public int runCount = 0;
        public bool cancel = false;

        /// <summary>
        /// Only read by RemoveTimerByGroup in the manager.
        /// </summary>
        public int group = 0;

        public bool waitNextFrame = false;

        /// <summary>
        /// A count of 0 or less makes the timer loop forever; a positive count is the number of
        /// firings. Init does not reset leftTime or runCount, so both start from their field
        /// defaults on a new instance.
        /// </summary>
        public void Init(int count, int time, Action<object> callback, bool isFrameTime = false)
        {
            this.count = count;
            this.time = time;
            this.isFrameTime = isFrameTime;
            this.callback = callback;

            Run = this.Execute;

            this.loop = count <= 0;

            this.nowFrame = BattleDefine.logicFrame;
            this.createFrame = BattleDefine.logicFrame;
            cancel = false;
        }

        public void SetArgs(object args)
        {
            this.args = args;
        }

        public object GetArgs()
        {
            return this.args;
        }

        public void ResetNowTime()
        {
            this.nowFrame = BattleDefine.logicFrame;
        }

        public void SetCancel(bool flag)
        {
            cancel = flag;
        }
        /// <summary>
        /// Returns true to stay alive and false to be removed. It fires at most once per call: with
        /// a t of 66, deltas of 150 and then 10 fire on both calls, carrying 84 and then 28
        /// forward.
        /// </summary>
        private bool Execute(int delta)
        {
            if (cancel || callback == null)
            {
                return false;
            }

            leftTime += delta;
            // Frame timers use time as is; other timers scale it with integer division. A time of
            // 1000 gives 66, 500 gives 33, and anything below 16 gives 0, which fires on every
            // call.
            int t = this.isFrameTime ? time : ((time * 66) / 1000);
            if (leftTime < t)
            {
                return true;
            }
            leftTime -= t;


            if (!loop)
            {
                // Count is spent before the callback runs, so the callback sees the number of
                // firings left after this one.
                this.count--;
            }

            callback(args);
            this.runCount++;
            // A count of 1 fires once and then returns false; a looping timer stops only through
            // cancel.
            if (!loop && this.count <= 0)
            {
                return false;
            }
            return true;
        }
    }
}
