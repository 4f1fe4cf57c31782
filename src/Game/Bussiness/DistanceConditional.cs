/*
 * isFinish always returns true, Excute and Update are empty virtual hooks, and Awake sets index to
 * zero.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class DistanceConditional : BaseClass
    {
        private int index;

        private void Awake()
        {
            this.index = 0;
        }

        protected virtual void Excute()
        {

        }

        protected virtual void Update(float delta)
        {

        }

        public bool isFinish()
        {
            return true;
        }
    }
}
