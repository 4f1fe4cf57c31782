/*
 * Extends EffectBase with a bound parent: BindParent stores a Transform and OnPlay passes it to
 * SetParent. On deletion the effect object goes back to FastEffectPool under its path.
 */
using Game.Logic;
using UnityEngine;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class SimpleEffect : EffectBase
    {
        // 绑定父节点（通常会随父节点移动）
        private Transform parent;

        public SimpleEffect(int groupIndex) : base(groupIndex)
        {

        }

        protected override void OnDelete()
        {
            if (effect != null)
            {
                FastEffectPool.Instance.Push(effectPath, effect);
                effect = null;
            }
        }

        public override void OnPlay()
        {
            SetParent(parent);
        }

        public void BindParent(Transform value)
        {
            parent = value;
        }
    }
}
