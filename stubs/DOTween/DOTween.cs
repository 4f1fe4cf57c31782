// Stand-in for DOTween's static DOTween class and its init interface: it keeps the live tweens and,
// through a hidden "[DOTween]" GameObject with a DOTweenComponent, steps them once a frame.
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static DOTweenComponent component;
        static readonly DOTweenSettings settings = new DOTweenSettings();

        internal static IDOTweenInit SetTweensCapacity(int tweenersCapacity, int sequencesCapacity)
        {
            int capacity = tweenersCapacity + sequencesCapacity;
            // Only the list's capacity grows, and never shrinks; DOTween's SetTweensCapacity sizes
            // its tween pools, which this stub lacks.
            if (capacity > tweens.Capacity) tweens.Capacity = capacity;
            return settings;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            if (component == null)
            {
                GameObject go = new GameObject("[DOTween]");
                component = go.AddComponent<DOTweenComponent>();
                Object.DontDestroyOnLoad(go);
            }
            tweens.Add(t);
            return t;
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        internal static void Step(float dt)
        {
            foreach (Tween t in tweens.ToArray()) t.Step(dt);
        }

        sealed class DOTweenSettings : IDOTweenInit
        {
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity)
            {
                return SetTweensCapacity(tweenersCapacity, sequencesCapacity);
            }
        }
    }
}
