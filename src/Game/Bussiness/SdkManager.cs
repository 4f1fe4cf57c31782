/*
 * Exposes SDK entry points that do no work here: the void methods return at once, RunSdk and
 * IsEmulator return false and GetAppName returns null. The uid, timestamp and token fields are
 * plain public storage with no logic attached in this class.
 */
using Game.Logic;
using LuaInterface;
using UnityEngine;

namespace Game.Bussiness
{
    public class SdkManager
    {
        public static SdkManager Instance = new SdkManager();
        public string uid;
        public long timestamp;
        public string token;

        #region 构造方法

        private SdkManager()
        {
        }

        #endregion

        public bool RunSdk()
        {
            return false;
        }

        public void ChangeAccount()
        {

        }

        public void ShowLoginView()
        {

        }

        public void OnShowLoginWindow()
        {

        }

        public void SendSelectServerExtEvent(int zoneId, string platform)
        {

        }

        public void RestartApplication()
        {
        }

        public string GetAppName()
        {
            return null;
        }

        public void OnPreloadCompleted()
        {
        }

        public bool IsEmulator()
        {
            return false;
        }
    }
}
