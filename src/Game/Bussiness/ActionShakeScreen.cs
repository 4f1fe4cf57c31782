/*
 * A behaviour-tree action that reads the time and amplitude parameters into fields when it starts
 * and returns success on its first update; nothing else is done with those values.
 */
using UnityEngine;
using Game.Logic;

namespace Game.Bussiness
{
    // 屏幕抖动
    public class ActionShakeScreen : BNodeAction
    {
        private CSLeanBase animShake;
        private float time;
        private float amplitude;
        private Vector3 posCamera;

        public override void OnAwake()
        {
        }

        protected override void OnStart()
        {
            time = GetInt("time");
            amplitude = GetInt("amplitude");
        }

        protected override BNodeState OnUpdate(int delta)
        {
            return BNodeState.success;
        }

        public override void OnReset()
        {
        }
    }
}
