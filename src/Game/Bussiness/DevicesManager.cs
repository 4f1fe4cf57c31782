/*
 * Keeps two process-wide singletons that read the running platform once, when they are first
 * created. DevicesManager flags low-memory devices and answers level checks against its stored
 * performance level. FPSManager chooses UI and battle frame-rate caps for the platform when it is
 * constructed. It then writes one of them to Application.targetFrameRate, depending on the current
 * mode, whenever UI or battle is entered. Switching mode applies the matching UI cap at once,
 * while the battle cap is only set by OnEnterBattle.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class DevicesManager
    {
        /// <summary>
        /// Created eagerly when the class is first used, so platform and memory are read at that
        /// moment.
        /// </summary>
        public static DevicesManager Instance = new DevicesManager();
        private KvData.DeviceLevel devicesPerformanLevel = KvData.DeviceLevel.high;


        public bool isLowMemory;

        bool isiOS, isAndroid;
        private DevicesManager()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                isiOS = true;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                isAndroid = true;
            }
            // systemMemorySize is in megabytes, so 4096 or less counts as low memory; a 3072 MB
            // phone sets the flag, while a 6144 MB one does not.
            isLowMemory = SystemInfo.systemMemorySize <= 4096;

        }

        //判断
        public bool IsLevel(KvData.DeviceLevel level)
        {
            // Compares against the stored level, which starts at high.
            return devicesPerformanLevel == level;
        }
    }

    public class FPSManager
    {
        public static FPSManager Instance = new FPSManager();

        bool isIOS,isAndroid;
        FpsMode fpsMode;

        int topSpeedUIFPS, powerSaveUIFPS;
        int topSpeedBattleFPS, powerSaveBattleFPS;
        /// <summary>
        /// Counted down in milliseconds by Update.
        /// </summary>
        double highFPSLaunchTime;
        private FPSManager()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                isIOS = true;
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                isAndroid = true;
            }
            // Starts in top speed, so the topSpeed caps apply until a mode switch.
            fpsMode = FpsMode.TopSpeed;

            InitFPS();
        }

        //不同平台初始化FPS配置
        void InitFPS()
        {
            // iOS is tested before the web check, so an iPhone build takes this branch.
            if (isIOS)
            {
                topSpeedUIFPS = 60;
                powerSaveUIFPS = 30;
                topSpeedBattleFPS = 60;
                powerSaveBattleFPS = 30;                
            }
            else if (BaseUtils.IsWeb())
            {
                // All four caps are 60, so the mode makes no difference on web.
                topSpeedUIFPS = 60;
                powerSaveUIFPS = 60;
                topSpeedBattleFPS = 60;
                powerSaveBattleFPS = 60;
            }
            else
            {//android
                // UI stays at 45 in both modes; only battle differs, 60 in top speed against 45 in
                // power save.
                topSpeedUIFPS = 45;
                powerSaveUIFPS = 45;
                topSpeedBattleFPS = 60;
                powerSaveBattleFPS = 45;
            }

        }
        void ChangeTopSpeedMode()
        {
            fpsMode = FpsMode.TopSpeed;
            // Reapplies the UI cap right away, so the new mode takes effect without waiting for
            // the next UI entry.
            OnEnterUI();
        }

        void ChangePowerSaveMode()
        {
            fpsMode = FpsMode.PowerSave;
            OnEnterUI();
        }
        //进入UI
        void OnEnterUI()
        {
            //cross platform
            if (fpsMode == FpsMode.PowerSave) 
            { 
                Application.targetFrameRate = powerSaveUIFPS; 
            }
            else
            {
                Application.targetFrameRate = topSpeedUIFPS;

            }
        }

        //进入战斗
        public void OnEnterBattle()
        {
            if (fpsMode == FpsMode.PowerSave)
            {

                Application.targetFrameRate = powerSaveBattleFPS;

            }
            else
            {

                Application.targetFrameRate = topSpeedBattleFPS;

            }
        }

        //高帧率战斗
        public void HighBattleFPS()
        {

        }

        //普通战斗帧率
        public void NormalBattleFPS()            
        {

        }

        public void Update(float delta)
        {
            if(highFPSLaunchTime > 0)
            {
                // Delta is scaled by 1000, so a 0.016 second frame removes 16 from the remaining
                // time.
                highFPSLaunchTime-=delta * 1000;
            }
        }
    }
}
