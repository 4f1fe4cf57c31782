/*
 * Plays voice lines on a single non-looping AudioSource parented to the main camera, so each Play
 * replaces whatever line was playing. Volume is the global allVolume percentage, without the
 * manager's VolmeCtrlNum factor, times a random pick between the setting's min and max. When
 * pauseModel is set, it is lowered by pauseVolme. OnSleep and OnWakeUp save and restore the volume
 * through oldVolume. SetVolume also updates oldVolume.
 */
using static Game.BussinessData.SoundData;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 播放的播放器
    /// </summary>
    public class SoundPlayerVoice : BaseClass
    {
        private AudioSourceType audioType;
        public AudioSource audioSource;
        private GameObject myGameObject;
        public bool isMute;
        private SoundEffectInfo defaultSetting;
        public bool pauseModel = false;
        public float oldVolume = 1;
        public float pauseVolme = 0.2f;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SoundPlayerVoice(AudioSourceType audioType)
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
            // Voice lines play once; Reset returns this to non-looping as well.
            audioSource.loop = false;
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
        /// A null setting falls back to the default, which always plays at full configured volume.
        /// Reassigning the one source stops any line still playing.
        /// </summary>
        public void Play(AudioClip clip, SoundEffectInfo setting)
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
                // The integer Random.Range gives 1 to 100, so show_percent reads as a percent
                // chance.
                int rate = UnityEngine.Random.Range(0, 100) + 1;
                if (setting.show_percent < rate)
                {
                    return;
                }
            }

            // Unlike music and effects, voice volume leaves out
            // CSSoundManager.Instance.VolmeCtrlNum.
            float allVolume = Facade.GetCtrl<SettingCtrl>().data.allVolume * 0.01f;
            float settingVolume = UnityEngine.Random.Range(setting.sound_volme_min, setting.sound_volme_max + 1) * 0.01f * allVolume;
            // For example, a target of 0.5 with pauseModel set stores 0.5 in oldVolume and plays
            // at 0.3.
            if (pauseModel)
            {
                oldVolume = settingVolume;
                settingVolume -= pauseVolme;
            }
            audioSource.volume = settingVolume;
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
            if (audioSource != null)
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
                audioSource.loop = false;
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
        /// Saves the current volume for OnWakeUp, then caps it at 0.1; a voice already at 0.05
        /// stays at 0.05.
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
        /// Loads the clip into the source before reading its length, so the source now holds this
        /// clip.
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
        /// Looping is fixed off by Init and Reset; this method changes nothing.
        /// </summary>
        public void SetLoop(bool flag)
        {

        }
    }
}
