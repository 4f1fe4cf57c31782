/*
 * An effect that returns its instance to FastEffectPool when deleted and, when played, reparents
 * under whatever transform BindParent last stored, or null if BindParent was never called.
 */
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class BulletEffect : EffectBase
    {
        private Transform parent;
        public BulletEffect(int groupIndex) : base(groupIndex)
        {
            isBulletEffect = true;
        }

        protected override void OnDelete()
        {
            if (this.effect != null)
            {
                // Clearing effect after the push keeps a second delete from pushing the same
                // instance again.
                FastEffectPool.Instance.Push(this.effectPath, this.effect);
                this.effect = null;
            }
        }

        public override void OnPlay()
        {
            SetParent(parent);
        }

        public void BindParent(Transform value)
        {
            this.parent = value;
        }
    }
}
