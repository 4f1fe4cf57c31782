/*
 * Serializable style for one fly text; FlyTextMesh samples its three curves into one row of the
 * curve texture.
 */
using UnityEngine;
using LuaInterface;
using System;
namespace ElteVex.FlyText
{
    [Serializable, CustomLuaClass]
    public class FlyTextSetting
    {
        public AnimationCurve moveCurve;
        public AnimationCurve scaleCurve;
        public AnimationCurve alphaCurve;
        public int characterSpacing;
        public bool follow;
    }
}
