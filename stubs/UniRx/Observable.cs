// Stand-in for UniRx (Reactive Extensions for Unity): Observable.EveryUpdate, which pushes the
// frame count once a frame from a hidden "MainThreadDispatcher" GameObject's Update, the First
// operator and Subscribe with an action; disposing a subscription stops it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public static class Observable
    {
        /// <summary>An observable that emits 0, 1, 2, ... once per frame from the next frame on.</summary>
        public static IObservable<long> EveryUpdate()
        {
            return new EveryUpdateObservable();
        }

        /// <summary>Emits the first value that matches the predicate, then completes.</summary>
        public static IObservable<T> First<T>(this IObservable<T> source, Func<T, bool> predicate)
        {
            return new FirstObservable<T>(source, predicate);
        }

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source.Subscribe(new ActionObserver<T>(onNext));
        }

        sealed class ActionObserver<T> : IObserver<T>
        {
            readonly Action<T> onNext;
            public ActionObserver(Action<T> onNext) { this.onNext = onNext; }
            public void OnNext(T value) { if (onNext != null) onNext(value); }
            public void OnError(Exception error) { throw error; }
            public void OnCompleted() { }
        }

        sealed class Subscription : IDisposable
        {
            Action onDispose;
            public Subscription(Action onDispose) { this.onDispose = onDispose; }
            public void Dispose()
            {
                Action a = onDispose;
                onDispose = null;
                if (a != null) a();
            }
        }

        sealed class EveryUpdateObservable : IObservable<long>
        {
            public IDisposable Subscribe(IObserver<long> observer)
            {
                long frame = 0;
                Action tick = () => observer.OnNext(frame++);
                MainThreadDispatcher.Add(tick);
                return new Subscription(() => MainThreadDispatcher.Remove(tick));
            }
        }

        sealed class FirstObservable<T> : IObservable<T>
        {
            readonly IObservable<T> source;
            readonly Func<T, bool> predicate;

            public FirstObservable(IObservable<T> source, Func<T, bool> predicate)
            {
                this.source = source;
                this.predicate = predicate;
            }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                FirstObserver o = new FirstObserver(observer, predicate);
                o.upstream = source.Subscribe(o);
                if (o.finished) o.upstream.Dispose();
                return new Subscription(() => { o.finished = true; o.upstream.Dispose(); });
            }

            sealed class FirstObserver : IObserver<T>
            {
                readonly IObserver<T> downstream;
                readonly Func<T, bool> predicate;
                public IDisposable upstream;
                public bool finished;

                public FirstObserver(IObserver<T> downstream, Func<T, bool> predicate)
                {
                    this.downstream = downstream;
                    this.predicate = predicate;
                }

                public void OnNext(T value)
                {
                    if (finished || !predicate(value)) return;
                    finished = true;
                    if (upstream != null) upstream.Dispose();
                    downstream.OnNext(value);
                    downstream.OnCompleted();
                }

                public void OnError(Exception error)
                {
                    if (finished) return;
                    finished = true;
                    downstream.OnError(error);
                }

                public void OnCompleted()
                {
                    if (finished) return;
                    finished = true;
                    downstream.OnError(new InvalidOperationException("sequence contains no matching element"));
                }
            }
        }
    }

    /// <summary>The hidden behaviour whose Update drives the per-frame observables.</summary>
    public class MainThreadDispatcher : MonoBehaviour
    {
        static readonly List<Action> ticks = new List<Action>();
        static MainThreadDispatcher instance;

        internal static void Add(Action tick)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("MainThreadDispatcher");
                instance = go.AddComponent<MainThreadDispatcher>();
                DontDestroyOnLoad(go);
            }
            ticks.Add(tick);
        }

        internal static void Remove(Action tick)
        {
            ticks.Remove(tick);
        }

        void Update()
        {
            foreach (Action tick in ticks.ToArray())
            {
                if (ticks.Contains(tick)) tick();
            }
        }
    }
}
