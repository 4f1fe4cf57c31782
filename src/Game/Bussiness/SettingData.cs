/*
 * Plain holder for player settings, with defaults: volumes 100, on-flags 1, fps 1, quality 2, the
 * other switches 0 and adaptScreenRate 0.5. The constructor runs InitKey, which builds one storage
 * key string per setting from a shared prefix. The save and load methods have empty bodies, and
 * LoadCustomAll only calls InitCustomKey.
 */
using UnityEngine;
namespace Game.Bussiness
{
    public class SettingData
    {
        /// <summary>
        /// On-flags are ints; SettingCtrl treats adaptScreenOn as on only when it equals 1.
        /// </summary>
        public int allVolumeOn = 1;
        public int allVolume = 100;

        public int audioOn = 1;
        public int audio = 100;

        public int musicOn = 1;
        public int music = 100;

        public int voiceOn = 1;
        public int voice = 100;

        public int fps = 1;
        public int quality = 2;
        public int battleFloodOn = 0;
        public int msaaOn = 0;
        public int adaptScreenOn = 0;
        /// <summary>
        /// areaCode has no matching key field below.
        /// </summary>
        public int areaCode = 0;
        public float adaptScreenRate = 0.5f;

        /// <summary>
        /// Assigned only by InitKey, so they are non-null after construction.
        /// </summary>
        public string keyAllVolume;
        public string keyAudio;
        public string keyMusic;
        public string keyVoice;
        public string keyAllVolumeOn;
        public string keyAudioOn;
        public string keyMusicOn;
        public string keyVoiceOn;
        public string keyFPS;
        public string keyQuality;
        public string keyBattleFlood;
        public string keyMsaa;
        public string keyAdaptScreen;
        public string keyAdaptScreenRate;

        
        public SettingData()
        {
            InitKey();
        }

        public void InitKey()
        {
            // Each key is this prefix plus an underscore and a name, for example "TDSetting_FPS".
            string hash = "TDSetting";
                keyAllVolume = hash + "_AllVolume";
                keyAudio = hash + "_Audio";
                keyMusic = hash + "_Music";
                keyVoice = hash + "_Voice";
                keyAllVolumeOn = hash + "_AllVolumeOn";
                keyAudioOn = hash + "_AudioOn";
                keyMusicOn = hash + "_MusicOn";
                keyVoiceOn = hash + "_VoiceOn";
                keyFPS = hash + "_FPS";
                keyQuality = hash + "_Quality";
                keyBattleFlood = hash + "_BattleFlood";
                keyMsaa = hash + "_Msaa";
                keyAdaptScreen = hash + "_AdaptScreen";
                keyAdaptScreenRate = hash + "_AdaptScreenRate";
        }

        /// <summary>
        /// 初始化自定义Key
        /// </summary>
        public void InitCustomKey()
        {
        
        }
        

        /// <summary>
        /// 保存
        /// </summary>
        public void SaveAll()
        {
        }

        /// <summary>
        /// 加载
        /// </summary>
        public void LoadAll()
        {
        }

        /// <summary>
        /// 保存自定义设置
        /// </summary>
        public void SaveCustomAll()
        {
        
        }


        /// <summary>
        /// 加载个人设置
        /// </summary>
        public void LoadCustomAll()
        {
            InitCustomKey();
        }
    }
}
