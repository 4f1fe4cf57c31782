/*
 * Wraps a game object for a timed effect. Play stores the object and, for a positive time, starts
 * a timer whose OnPlay runs the optional callback and deletes the wrapper. Deletion returns the
 * object to MapEffectManager under the pool key if one was set, otherwise destroys it, and cancels
 * any pending timer.
 */
using System;
using Game.Logic;
using UnityEngine;
using Game.BussinessData;

namespace Game.Bussiness
{
    public class EffectPlay : BaseClass
    {
        /// <summary>
        /// Shared counter; the first instance gets id 2, because GetUniqueId increments before
        /// returning.
        /// </summary>
        private static int uniqueId = 1;
        public int id = GetUniqueId();
        private GameObject gameObject;
        private TimerAction timer;
        private Action<object> callBack;
        private string poolKey;


        protected override void __delete()
        {
            if (gameObject != null)
            {
                if (!string.IsNullOrEmpty(poolKey))
                {
                    MapEffectManager.Instance.Push(poolKey, gameObject);
                    poolKey = null;
                }
                else
                {
                    UnityEngine.Object.Destroy(gameObject);
                }

                gameObject = null;
            }

            if (timer != null)
            {
                TimerManager.Instance.RemoveTimer(timer);
                timer = null;
            }

            base.__delete();
        }

        private static int GetUniqueId()
        {
            uniqueId++;
            return uniqueId;
        }

        public void SetPoolKey(string poolKey)
        {
            this.poolKey = poolKey;
        }

        /// <summary>
        /// 播放
        /// </summary>
        public void Play(GameObject obj, float time = 0, Action<object> callBack = null)
        {
            gameObject = obj;
            this.callBack = callBack;

            // With no positive time there is no timer, so the object lives until DeleteMe is
            // called elsewhere.
            if (time <= 0)
            {
                return;
            }

            timer = TimerManager.Instance.AddTimer(1, time, OnPlay, 0);
            timer.SetScale(true);
        }

        public void OnPlay(object args)
        {
            if (callBack != null)
            {
                callBack(args);
            }

            DeleteMe();
        }
    }
}
