/*
 * Loads one background-music or voice clip by numeric id and hands it to a callback. The
 * constructor builds the asset path from the audio type, starts a one-element batch load, and
 * registers LoadCompleted as the completion listener. Voice paths also depend on the area-code
 * setting. LoadCompleted pops the clip out of the loader, passes it with the id to the callback,
 * then deletes the loader. __delete performs the same cleanup if the object is torn down before
 * the load finishes. Any other audio type logs an error and starts no load.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 音频加载器
    /// </summary>
    public class SoundLoader : BaseClass
    {
        private int soundId; //! 音效ID
        private Action<int,AudioClip> callback; //! 回调函数
        private string soundPath; // 音频路径
        private List<AssetBatchElement> resources;
        private Action loadCompleted;
        private AssetBatchLoader assetLoader;
        /// <summary>
        /// The field initializer runs before the constructor body, so settings are read once here;
        /// the constructor reads them again only if this read produced null.
        /// </summary>
        private SettingData settingData = Facade.GetCtrl<SettingCtrl>().data;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SoundLoader(int soundId, Action<int, AudioClip> callback,AudioSourceType audioType)
        {
            if (settingData == null)
            {
               settingData = Facade.GetCtrl<SettingCtrl>().data;
            }

            this.soundId = soundId;
            this.callback = callback;
            if (audioType == AudioSourceType.BGM)
            {
                // For example, BGM id 12 gives "Sound/Bgm/12.ogg".
                soundPath = string.Format("Sound/Bgm/{0}.ogg",soundId);
            }
            else if (audioType == AudioSourceType.VOICE)
            {
                // The saved area code is mapped through CSSoundManager.areaCode to a folder
                // suffix, so the same voice id resolves to a different folder for each area
                // setting.
                string zhou = CSSoundManager.areaCode[settingData.areaCode];
                soundPath = string.Format("Sound/Voice{0}/{1}.ogg",zhou,soundId);
            }
            else
            {
                PrintUtils.LogError("非BGM和Voice选择其他加载方式");
                // Returning here leaves resources and assetLoader null, so no load starts and the
                // callback is never invoked.
                return;
            }
            
            resources = new List<AssetBatchElement>
            { 
                new AssetBatchElement{path = soundPath, type = AssetType.Object}
            };
            
            loadCompleted = LoadCompleted;
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(loadCompleted);
            assetLoader.LoadAll(resources);

        }
        
        /// <summary>
        /// If the load is still pending, the loader is deleted here. After a finished load,
        /// LoadCompleted has already nulled it, so this step does nothing.
        /// </summary>
        protected override void __delete()
        {
            if (assetLoader != null)
            {
                assetLoader.DeleteMe();
                assetLoader = null;
            }
            base.__delete();
        }
     
        /// <summary>
        /// 加载完成
        /// </summary>
        private void LoadCompleted()
        {
            if (callback != null)
            {
                // The clip is taken back out of the loader by the same path used to request it.
                // The "as" cast means a non-clip asset reaches the callback as null.
                AudioClip clip = assetLoader.Pop(soundPath, null, false) as AudioClip;
                callback(soundId,clip);
            }
            if (assetLoader != null)
            {
                assetLoader.DeleteMe();
                assetLoader = null;
            }
        }
    }
}
