/*
 * Singleton with a private constructor whose OnWakeUp handler returns at once without doing
 * anything.
 */
using LuaInterface;
using UnityEngine;

namespace Game.Bussiness
{
    public class SleepManager
    {

        public static SleepManager Instance = new SleepManager();

        #region 构造方法

        private SleepManager()
        {
        }

        #endregion

        public void OnWakeUp()
        {
        }
    }
}
