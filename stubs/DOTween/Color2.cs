// Stand-in for DOTween's Color2: a pair of colours tweened together (a line's start and end colour).
using UnityEngine;

namespace DG.Tweening
{
    public struct Color2
    {
        public Color ca;
        public Color cb;

        public Color2(Color ca, Color cb)
        {
            this.ca = ca;
            this.cb = cb;
        }

        public static Color2 Lerp(Color2 a, Color2 b, float t)
        {
            return new Color2(Color.LerpUnclamped(a.ca, b.ca, t), Color.LerpUnclamped(a.cb, b.cb, t));
        }
    }
}
