/*
 * Plays one sound at a time through a WXAudioContext: each Play stops and disposes the previous
 * context, then loads a new one. The volume comes from the sound's setting, scaled by the global
 * volume settings, with a fixed reduction in pause mode.
 */
namespace Game.Bussiness
{
    using UnityEngine;
    using Game.Logic;
    using static Game.BussinessData.SoundData;

    public class SoundWebSingePlayer : BaseClass
    {
        public WXAudioContext audioSource = null;

        /// <summary>
        /// The last volume set or computed; in pause mode Play stores the unreduced volume here.
        /// </summary>
        public float oldVolume = 1f;
        public float pauseVolme = 0.2f;

        private AudioSourceType audioType;

        public bool isMute = false;

        public bool pauseModel = false;
        public SoundWebSingePlayer(AudioSourceType audioType)
        {
            this.audioType = audioType;
        }

        protected override void __delete()
        {
            base.__delete();
        }

        public void SetVolume(float volume)
        {
            oldVolume = volume;
            if (audioSource != null)
            {
                audioSource.SetVolume(volume);
            }
        }

        /// <summary>
        /// Only records the flag; the current context's volume is not changed here.
        /// </summary>
        public void SetMute(bool mute)
        {
            isMute = mute;

        }

        /// <summary>
        /// A null setting returns before anything is stopped, so the previous sound keeps playing.
        /// </summary>
        public void Play(string soundPath, bool isLoop, SoundEffectInfo setting, SoundEffectInfo oldsetting = null)
        {
            if (setting == null)
            {
                return;
            }
            if (audioSource != null)
            {
                audioSource.Stop();
                audioSource.Dispose();
            }
            audioSource = new WXAudioContext();
            audioSource.Load((setting.sound_type + "_" + setting.sound_id), soundPath, false);
            float raw = setting.sound_volme_max;
            float all = Facade.GetCtrl<SettingCtrl>().data.allVolume * 0.01f * CSSoundManager.Instance.VolmeCtrlNum;
            // Example: sound_volme_max 80, allVolume 50 and VolmeCtrlNum 1 give 0.8 × 0.5 = 0.4.
            float volume = raw * 0.01f * all;
            // The reduction is subtracted rather than scaled, so the 0.4 from the example plays at
            // 0.4 - 0.2 = 0.2.
            if (pauseModel)
            {
                oldVolume = volume;
                volume = volume - pauseVolme;
            }


            audioSource.SetLoop(isLoop);
            audioSource.SetVolume(volume);
            audioSource.SetStartTime(0);
            audioSource.Play();
        }

        /// <summary>
        /// False when no context has been created yet.
        /// </summary>
        public bool isPlaying()
        {
            return audioSource != null && audioSource.IsPlaying();
        }
        public void Stop()
        {
            if (audioSource != null)
            {
                audioSource.Stop();
            }
        }

        public void Dispose()
        {
            if (audioSource != null)
            {
                audioSource.Dispose();
            }
        }
    }
}
