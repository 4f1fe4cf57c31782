/*
 * Holds the references for one treasure box: idle spine loader, box transform, open, end and
 * reverse tweens, and effect objects.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BoxEffectElement
    {
        /// 待机spine
        public SpineTposeGraphicLoader spineLoader;
        /// 宝箱Node
        public Transform boxNode;
        /// 宝箱动画
        public CSLeanBase anim;
        public CSLeanBase animEnd;
        public CSLeanBase animReverse;
        public GameObject[] effects = new GameObject[5];
    }
}
