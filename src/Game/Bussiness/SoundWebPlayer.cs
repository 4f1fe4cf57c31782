/*
 * Plays sounds through WXAudioContext objects instead of Unity AudioSources, keeping one
 * SoundWebInfo entry per sound key. Play builds the key from sound_type and sound_id and first
 * disposes every live context that reports state 3 or 4. It then reloads and replays the entry
 * with the same key, or creates a new entry. The isDispose flag marks entries whose context has
 * been disposed, and Stop, SetVolume, Dispose and the sweep in Play skip those. There is no chance
 * roll and no min-to-max volume range.
 */
using static Game.BussinessData.SoundData;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class SoundWebInfo
    {
        public bool isDispose;
        /// <summary>
        /// Set from Logic.Utils.GetTimeInMillisecond only when Play reuses an entry; a newly
        /// created entry keeps 0.
        /// </summary>
        public long startTime;
        public WXAudioContext soundctx;

        /// <summary>
        /// Holds the "type_id" key built by Play, for example "1_42" for type 1 and id 42. Play
        /// uses it to find an entry to reuse.
        /// </summary>
        public string audioKey = "";
    }

    public class SoundWebPlayer : BaseClass
    {
        public List<SoundWebInfo> playerList = new List<SoundWebInfo>();
        private AudioSourceType audioType;
        public bool isMute;
        private bool isLoop;
        public bool pauseModel = false;
        private float oldVolume = 1;
        private float pauseVolme = 0.2f;
        private SettingCtrl settingCtrl;
        public SoundWebPlayer(AudioSourceType audioType)
        {
            if (settingCtrl == null)
            {
                settingCtrl = Facade.GetCtrl<SettingCtrl>();
            }
            this.audioType = audioType;
            Init();
        }

        protected override void __delete()
        {
            base.__delete();
        }

        private void Init()
        {

        }

        public void SetVolume(float volume)
        {
            oldVolume = volume;
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    // Only contexts that are playing and not disposed receive the new volume.
                    if (item.soundctx.IsPlaying() && !item.isDispose)
                    {
                        item.soundctx.SetVolume(volume);
                    }
                }
            }
        }
        public void SetMute(bool mute)
        {
            // This only records the flag; Play does not read it.
            isMute = mute;
        }
 
        /// <summary>
        /// Returns null for a null setting, where the Unity players use a default instead. For
        /// example, sound_volme_max 80 with allVolume 100 and VolmeCtrlNum 1 gives 0.8, or 0.6 in
        /// pauseModel.
        /// </summary>
        public SoundWebInfo Play(string soundPath, bool isLoop, SoundEffectInfo setting)
        {
            if (setting == null)
            {
                return null;
            }
            float clipVolme = setting.sound_volme_max;
            float allVolume = settingCtrl.data.allVolume * 0.01f * CSSoundManager.Instance.VolmeCtrlNum;
            float playVolume = clipVolme * 0.01f * allVolume;
            if (pauseModel)
            {
                playVolume -= pauseVolme;
            }
            string clipkey = string.Format("{0}_{1}", setting.sound_type, setting.sound_id);
            // Every live context reporting state 3 or 4 is disposed and flagged, so later passes
            // skip it.
            foreach (var playinfo in playerList)
            {
                int playerstate = playinfo.soundctx.GetState();
                if (!playinfo.isDispose)
                {
                    if (playerstate == 3 || playerstate == 4)
                    {
                        playinfo.soundctx.Dispose();
                        playinfo.isDispose = true;
                    }
                }
            }
            foreach (var playinfo in playerList)
            {

                // A matching entry has its context disposed if it is still live, then reloaded
                // from soundPath under the same key, so the sound restarts from the beginning.
                if (playinfo.audioKey == clipkey)
                {
                    if (!playinfo.isDispose)
                    {
                        playinfo.soundctx.Dispose();
                    }
                    playinfo.soundctx.Load(clipkey, soundPath, true);
                    playinfo.soundctx.SetLoop(isLoop);
                    playinfo.soundctx.SetVolume(playVolume);
                    playinfo.soundctx.Play();
                    playinfo.startTime = Logic.Utils.GetTimeInMillisecond();
                    playinfo.isDispose = false;
                    return playinfo;
                }
            }
            // No entry has this key yet, so one is created; each distinct key adds one entry to
            // playerList.
            SoundWebInfo soundInfo = new SoundWebInfo();
            WXAudioContext soundctx = new WXAudioContext();
            soundctx.Load(clipkey, soundPath, true);
            soundctx.SetLoop(isLoop);
            soundctx.SetVolume(playVolume);
            soundctx.Play();
            soundInfo.isDispose = false;
            soundInfo.soundctx = soundctx;
            soundInfo.audioKey = clipkey;
            playerList.Add(soundInfo);
            return soundInfo;
        }
        

        public void Stop()
        {
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    if (item.soundctx.IsPlaying() && !item.isDispose)
                    {
                        item.soundctx.Stop();
                    }
                }
            }
        }
        /// <summary>
        /// Disposes only contexts that are currently playing; stopped but undisposed contexts are
        /// left as they are.
        /// </summary>
        public void Dispose()
        {
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    if (item.soundctx.IsPlaying() && !item.isDispose)
                    {
                        item.soundctx.Dispose();
                        item.isDispose = true;
                    }
                  
                }
            }
        }
    }
}
