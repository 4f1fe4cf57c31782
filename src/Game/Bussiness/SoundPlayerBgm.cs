/*
 * Plays background music on a single looping AudioSource parented to the main camera, with fades
 * delegated to CSSoundManager.AddBgmVolmeSetting. Play rolls the chance and computes a target
 * volume. If the outgoing track's setting has a fade-out time, Play stores the new clip and
 * setting in tmpClip and tmpSetting and requests a ramp from the current volume to 0.
 * OutTimeCallBack, passed as the completion handler, later starts the stored clip. A fade-in
 * starts the source at 0 and requests a ramp up to the target. When pauseModel is set, the target
 * is lowered by pauseVolme and the undimmed value is kept in oldVolume.
 */
using static Game.BussinessData.SoundData;
using UnityEngine;

namespace Game.Bussiness
{
    public class SoundPlayerBgm : BaseClass
    {
        private AudioSourceType audioType;
        public AudioSource audioSource;
        private GameObject myGameObject;
        public bool isMute;
        private SoundEffectInfo defaultSetting;

        /// <summary>
        /// These two fields are set only while a fade-out is pending. OutTimeCallBack reads them
        /// and then clears them.
        /// </summary>
        private SoundEffectInfo tmpSetting; //! 临时保存的音效配置
        private AudioClip tmpClip; //! 临时保存的音频文件

        public bool pauseModel = false;
        /// <summary>
        /// Restore value for OnWakeUp. In pauseModel it also holds the undimmed target volume.
        /// </summary>
        public float oldVolume = 1;
        public float pauseVolme = 0.2f;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SoundPlayerBgm(AudioSourceType audioType)
        {
            this.audioType = audioType;
            Init();
            defaultSetting = new SoundEffectInfo();
            defaultSetting.id = 0;
            defaultSetting.sound_id = 0;
            defaultSetting.sound_type = 0;
            defaultSetting.show_percent = 100;
            defaultSetting.sound_in_time = 0;
            defaultSetting.sound_out_time = 0;
            defaultSetting.sound_volme_min = 100;
            defaultSetting.sound_volme_max = 100;

        }

        protected override void __delete()
        {
            if (myGameObject)
            {
                UnityEngine.Object.DestroyImmediate(myGameObject);
            }
            base.__delete();
        }

        private void Init()
        {
            myGameObject = new GameObject("SoundPlayer" + audioType.ToString());
            myGameObject.transform.SetParent(Logic.GameContext.GetInstance().MainCamera.transform);
            myGameObject.transform.localPosition = Vector3.zero;
            audioSource = myGameObject.AddComponent<AudioSource>();
            audioSource.panStereo = 0;
            audioSource.time = 0;
            audioSource.playOnAwake = false;
            audioSource.volume = 1;
            // This source loops by default, and Reset sets it back to looping.
            audioSource.loop = true;
        }
        public void SetClip(GameObject clip)
        {

        }
        public AudioClip GetClip()
        {
            return audioSource.clip;
        }
        public void StopId(int id)
        {
            if (audioSource != null && audioSource.clip != null && id.ToString() == audioSource.clip.name)
            {
                audioSource.Stop();
            }
        }
        public void SetVolume(float volume)
        {
            oldVolume = volume;
            if (audioSource != null)
            {
                audioSource.volume = volume;
            }
        }
        public float GetVolume()
        {
            return audioSource.volume;
        }
        public void SetMute(bool mute)
        {
            isMute = mute;
            if (audioSource != null)
            {
                audioSource.mute = mute;
            }
        }
        /// <summary>
        /// Called once the fade-out requested by Play completes. It expects tmpSetting and tmpClip
        /// to have been stored by that call. The volume is recomputed at this moment with a fresh
        /// random pick and the current global settings.
        /// </summary>
        public void OutTimeCallBack()
        {
            SoundEffectInfo setting = tmpSetting;
            AudioClip clip = tmpClip;
            float allVolume = Facade.GetCtrl<SettingCtrl>().data.allVolume * 0.01f * CSSoundManager.Instance.VolmeCtrlNum;
            var settingVolume = Random.Range(setting.sound_volme_min, setting.sound_volme_max + 1) * 0.01f * allVolume;
            // For example, a target of 0.8 with pauseModel set stores 0.8 in oldVolume and plays
            // at 0.6.
            if (pauseModel)
            {
                oldVolume = settingVolume;
                settingVolume -= pauseVolme;
            }
            if (setting.sound_in_time <= 0)
            {
                audioSource.volume = settingVolume;
            }
            else
            {
                // The source starts silent, and 0, the target and sound_in_time are passed on so
                // the manager can raise the volume.
                audioSource.volume = 0;
                CSSoundManager.Instance.AddBgmVolmeSetting(0, settingVolume, setting.sound_in_time, null);
            }
            audioSource.pitch = 1;
            audioSource.clip = clip;
            audioSource.time = 0;
            audioSource.Play();

            tmpSetting = null;
            tmpClip = null;
        }
        /// <summary>
        /// oldsetting describes the track being replaced, and only its sound_out_time is read. A
        /// zero or missing fade-out switches tracks immediately.
        /// </summary>
        public void Play(AudioClip clip, bool isLoop, SoundEffectInfo setting, SoundEffectInfo oldsetting)
        {
            if (setting == null)
            {
                setting = defaultSetting;
            }
            if (setting.show_percent == 0)
            {
                return;
            }
            if (setting.show_percent < 100)
            {
                int rate = UnityEngine.Random.Range(0, 100) + 1;
                if (setting.show_percent < rate)
                {
                    return;
                }
            }

            float allVolume = Facade.GetCtrl<SettingCtrl>().data.allVolume * 0.01f * CSSoundManager.Instance.VolmeCtrlNum;
            float settingVolume = UnityEngine.Random.Range(setting.sound_volme_min, setting.sound_volme_max + 1) * 0.01f * allVolume;
            if (pauseModel)
            {
                oldVolume = settingVolume;
                settingVolume -= pauseVolme;
            }
            if (oldsetting != null && oldsetting.sound_out_time > 0)
            {
                tmpSetting = setting;
                tmpClip = clip;
                // Nothing new starts yet. The ramp begins at the current volume, and
                // OutTimeCallBack starts the stored clip afterwards, so the volume computed above
                // is discarded.
                CSSoundManager.Instance.AddBgmVolmeSetting(audioSource.volume, 0, oldsetting.sound_out_time,OutTimeCallBack);
                return;
            }
            // With no fade-in, the target volume is applied at once.
            if (setting.sound_in_time <= 0)
            {
                audioSource.volume = settingVolume;
            }
            else
            {
                audioSource.volume = 0;
                CSSoundManager.Instance.AddBgmVolmeSetting(0, settingVolume, setting.sound_in_time, null);
            }
            audioSource.pitch = 1;
            audioSource.clip = clip;
            audioSource.time = 0;
            audioSource.Play();
        }

        public bool isPlaying()
        {

            return audioSource.isPlaying;

        }

        public void Pause()
        {
            if(audioSource != null)
            {
                audioSource.Pause();
            }
        }
        public void UnPause()
        {
            if (audioSource != null)
            {
                audioSource.UnPause();
            }
        }
        public void Stop()
        {
            if (audioSource != null)
            {
                audioSource.Stop();
            }
        }
        public void Reset()
        {
            if (audioSource != null)
            {
                audioSource.playOnAwake = false;
                audioSource.volume = 1;
                audioSource.loop = true;
            }
        }
        public void OnWakeUp()
        {
            if (audioSource != null)
            {
                audioSource.volume = oldVolume;
            }
        }
        /// <summary>
        /// Saves the current volume for OnWakeUp, then caps the volume at 0.1.
        /// </summary>
        public void OnSleep()
        {
            if (audioSource != null)
            {
                oldVolume = audioSource.volume;
                if (audioSource.volume > 0.1f)
                {
                    audioSource.volume = 0.1f;
                }
            }
        }

        /// <summary>
        /// Assigning the clip to the source changes what a later Play or UnPause would use. The
        /// length is read only after that assignment.
        /// </summary>
        public float GetTime(AudioClip clip)
        {
            audioSource.clip = clip;
            return audioSource.clip.length;
        }

        /// <summary>
        /// 是否背景音静音？
        /// </summary>
        /// <returns></returns>
        public bool IsBgmMute()
        {
            return isMute;
        }

        /// <summary>
        /// Looping is set by Init and Reset; this method changes nothing.
        /// </summary>
        public void SetLoop(bool flag)
        {

        }
    }
}
