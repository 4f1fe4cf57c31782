/*
 * Manages a growable pool of AudioSource components for one audio type, each on its own GameObject
 * parented to the main camera. Every play method follows the same steps: use a default setting if
 * none is given, roll show_percent as a play chance, and drop null clips. It then computes a
 * volume from the global volume setting and a random pick between sound_volme_min and
 * sound_volme_max. Next it reuses a source already holding the clip, else takes an idle source,
 * else creates one through AddNewPlayer. Volume, mute, pause and sleep calls fan out over the
 * whole pool. The isMute and oldVolume fields carry state from those calls into later plays, and
 * PlayLoop also keeps per-sound loop state in loopCounter.
 */
using static Game.BussinessData.SoundData;
using UnityEngine;
using System.Collections.Generic;

namespace Game.Bussiness
{
    /// <summary>
    /// 播放的播放器
    /// </summary>
    public class SoundPlayer : BaseClass
    {
        /// <summary>
        /// Init adds the first source, and AddNewPlayer appends further ones. Methods that read
        /// index 0 rely on Init having run.
        /// </summary>
        public List<AudioSource> playerList = new List<AudioSource>();
        private AudioSourceType audioType;
        /// <summary>
        /// This is the source created by Init. PlaySp plays only on this one.
        /// </summary>
        public AudioSource audioSource;
        /// <summary>
        /// SetMute writes this flag and applies it to every source. Each play method also copies it
        /// onto the source it starts, so sources added later pick up the current mute state.
        /// </summary>
        public bool isMute;
        private GameObject myGameObject;
        private bool isLoop;
        private SoundEffectInfo defaultSetting;
        public bool pauseModel = false;
        /// <summary>
        /// Loop bookkeeping keyed by sound id. PlayLoop creates and updates the entries.
        /// </summary>
        public Dictionary<int, SoundLoopSetting> loopCounter = new Dictionary<int, SoundLoopSetting>();
        /// <summary>
        /// Play treats this limit as a debug log only and still grows the pool past it. PlayLoop
        /// refuses to add a source once the pool reaches it.
        /// </summary>
        private int maxNum = 30;
        /// <summary>
        /// A hard limit on pool size, applied by PlayUILoop only.
        /// </summary>
        private int maxUINum = 15;
        /// <summary>
        /// Holds the volume last given to SetVolume or captured by OnSleep. OnWakeUp writes it back
        /// to every source.
        /// </summary>
        private float oldVolume = 1;
        private float pauseVolme = 0.2f;
        private SettingCtrl settingCtrl;
        /// <summary>
        /// 构造函数
        /// </summary>
        public SoundPlayer(AudioSourceType audioType)
        {
            // The settings controller is cached here. Every play method reads allVolume from it,
            // and AddNewPlayer reads audioOn.
            if (settingCtrl == null)
            {
                settingCtrl = Facade.GetCtrl<SettingCtrl>();
            }
            this.audioType = audioType;
            // Init must run before any play call, because it creates the first pooled source.
            Init();
            // This default is used when a caller passes no setting. show_percent 100 means it
            // always plays, and min and max of 100 give the full global volume.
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
            // The Unity object boolean check skips a GameObject that has already been destroyed.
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
            audioSource.mute = isMute;
            audioSource.loop = false;
            playerList.Add(audioSource);
        }
        public void SetClip(GameObject clip)
        {

        }
        public AudioClip GetClip()
        {
            if (playerList.Count > 0)
            {
                return playerList[0].clip;
            }
            return null;
        }
        /// <summary>
        /// Matching is by clip name, so only clips whose asset name is the decimal id stop; for
        /// example, id 305 stops a clip named "305".
        /// </summary>
        public void StopId(int id)
        {
            foreach (var item in playerList)
            {
                if (item != null && item.clip != null && id.ToString() == item.clip.name)
                {
                    item.Stop();
                }
            }
        }
        /// <summary>
        /// The volume is also recorded so that OnWakeUp can restore it after a sleep.
        /// </summary>
        public void SetVolume(float volume)
        {
            oldVolume = volume;
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    item.volume = volume;
                }
            }
        }
        public float GetVolume()
        {
            if (playerList.Count > 0)
            {
                return playerList[0].volume;
            }
            return 0;
        }
        public void SetMute(bool mute)
        {
            isMute = mute;
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    item.mute = mute;
                }
            }
            
        }
        /// <summary>
        /// Returns the source that was started or restarted. Returns null when the chance roll
        /// fails or the clip is null.
        /// </summary>
        public AudioSource Play(AudioClip clip, bool isLoop, SoundEffectInfo setting)
        {
            if (setting == null)
            {
                setting = defaultSetting;
            }

            // show_percent is a percent chance: 0 never plays, and 100 or more always plays.
            if (setting.show_percent == 0)
            {
                return null;
            }
            if (setting.show_percent < 100)
            {
                // The integer Random.Range excludes 100, so rate runs from 1 to 100. For example,
                // show_percent 30 plays only when rate is 1 to 30, which is 30 of the 100
                // outcomes.
                int rate = UnityEngine.Random.Range(0, 100) + 1;
                if (setting.show_percent < rate)
                {
                    return null;
                }
            }
            if (clip == null)
            {
                return null;
            }

            // allVolume is a percentage scaled by the manager's VolmeCtrlNum; for example, a
            // setting of 80 with VolmeCtrlNum 1 gives 0.8.
            float allVolume = settingCtrl.data.allVolume * 0.01f * CSSoundManager.Instance.VolmeCtrlNum;
            // A random pick in the setting's range is scaled to a fraction of allVolume. With min
            // and max both 100 and allVolume 0.8, the result is about 0.8.
            float settingVolume = UnityEngine.Random.Range(setting.sound_volme_min, setting.sound_volme_max + 1)* 0.01f * allVolume;

            // With sound_type 2, a single running copy is left alone and the clip starts again on
            // another source. Once two copies are playing, the one further along is restarted
            // instead, so repeated calls here add no third copy. Matching sources that are not
            // playing are skipped in this mode.
            bool isSoundTypeOne = setting.sound_type == 2;
            //播放的音效
            AudioSource oldPlayer = null;

            var clipName = clip.name;
            int length = playerList.Count;
            for (int i = 0; i < length; i++)
            {
                AudioSource playerItem = playerList[i];
                if (playerItem != null && playerItem.clip != null && playerItem.clip.name.Equals(clipName))
                {

                    if (isSoundTypeOne)  //是否只可以存在一个音效？
                    {
                        //播放两个相同的音效！！！
                        if (playerItem.isPlaying)
                        {
                            if (oldPlayer == null)
                            {
                                oldPlayer = playerItem;
                            }
                            else
                            {
                                // Picks whichever of the two copies has played longer; for
                                // example, with times of 0.4 s and 1.1 s, the 1.1 s copy is
                                // restarted.
                                if (oldPlayer.time < playerItem.time)
                                {
                                    oldPlayer = playerItem;
                                }
                                oldPlayer.Stop();
                                oldPlayer.volume = settingVolume;
                                oldPlayer.mute = isMute;
                                oldPlayer.loop = isLoop;
                                oldPlayer.time = 0;
                                oldPlayer.Play();
                                return oldPlayer;
                            }
                        }
                    }
                    else
                    {
                        // Every other sound type restarts the first source already holding this
                        // clip, whether it is playing or not, so the clip does not overlap itself
                        // on this path.
                        playerItem.Stop();
                        playerItem.volume = settingVolume;
                        playerItem.mute = isMute;
                        playerItem.loop = isLoop;
                        playerItem.time = 0;
                        playerItem.Play();
                        return playerItem;
                    }
                }
            }

            // No source was reused for this clip, so the first idle source takes the new clip.
            // Pitch is reset because the source may have been used at another pitch.
            for (int i = 0; i < length; i++)
            {
                AudioSource playerItem = playerList[i];
                if (playerItem != null && !playerItem.isPlaying)
                {
                    playerItem.pitch = 1;
                    playerItem.volume = settingVolume;
                    playerItem.clip = clip;
                    playerItem.time = 0;
                    playerItem.mute = isMute;
                    playerItem.loop = isLoop;
                    playerItem.Play();
                    return playerItem;
                }
            }
            // Past maxNum this method only logs in debug builds; the pool still grows.
            if (playerList.Count > maxNum && Logic.DebugUtils.IS_DEBUG)
            {
                PrintUtils.LogError("PlayerList now:" + playerList.Count.ToString() + " more then " + maxNum.ToString());
            }
            // Every pooled source is busy, so a new source is created already playing the clip.
            return AddNewPlayer(clip,settingVolume,1,isLoop);
        }
        /// <summary>
        /// Plays only on the first source and leaves out the VolmeCtrlNum factor. If that source is
        /// busy, it returns null rather than using or growing the pool.
        /// </summary>
        public AudioSource PlaySp(AudioClip clip,SoundEffectInfo setting, bool isLoop)
        {
            if (setting == null)
            {
                setting = defaultSetting;
            }
            if (setting.show_percent == 0)
            {
                return null;
            }
            if (setting.show_percent < 100)
            {
                int rate = UnityEngine.Random.Range(0, 100) + 1;
                if (setting.show_percent < rate)
                {
                    return null;
                }
            }
            if (clip == null)
            {
                return null;
            }

            float allVolume = settingCtrl.data.allVolume * 0.01f;
            float settingVolume = UnityEngine.Random.Range(setting.sound_volme_min, setting.sound_volme_max + 1) * 0.01f * allVolume;
            var player = audioSource;
            if (player!=null && !player.isPlaying)
            {
                player.pitch = 1;
                player.volume = settingVolume;
                player.clip = clip;
                player.time = 0;
                player.mute = isMute;
                player.loop = isLoop;
                player.Play();
                return player;
            }
            return null;
        }
        /// <summary>
        /// Always loops the clip and never looks for a source already holding it. Repeated calls
        /// therefore start extra copies until the pool reaches maxUINum.
        /// </summary>
        public AudioSource PlayUILoop(AudioClip clip, SoundEffectInfo setting)
        {
            if (setting == null)
            {
                setting = defaultSetting;
            }
            if (setting.show_percent == 0)
            {
                return null;
            }
            if (setting.show_percent < 100)
            {
                int rate = UnityEngine.Random.Range(0, 100) + 1;
                if (setting.show_percent < rate)
                {
                    return null;
                }
            }
            if (clip == null)
            {
                return null;
            }
            float allVolume = settingCtrl.data.allVolume * 0.01f * CSSoundManager.Instance.VolmeCtrlNum;
            float settingVolume = UnityEngine.Random.Range(setting.sound_volme_min, setting.sound_volme_max + 1) * 0.01f * allVolume;

            int length = playerList.Count;
            for (int i = 0; i < length; i++)
            {
                AudioSource playerItem = playerList[i];
                if (playerItem != null && !playerItem.isPlaying)
                {
                    playerItem.pitch = 1;
                    playerItem.volume = settingVolume;
                    playerItem.mute = isMute;
                    playerItem.clip = clip;
                    playerItem.loop = true;
                    playerItem.time = 0;
                    playerItem.Play();
                    return playerItem;
                }
            }
            // For example, with maxUINum at 15 and 15 busy sources, the method logs an error and
            // returns null.
            if (playerList.Count < maxUINum)
            {
                return AddNewPlayer(clip,settingVolume,1,true);
            }
            PrintUtils.LogError("PlayerList more then " + maxUINum.ToString());
            return null;
        }
        /// <summary>
        /// Like Play, but it always loops and records the chosen source and a request count in the
        /// loopCounter entry for soundId.
        /// </summary>
        public AudioSource PlayLoop(AudioClip clip,SoundEffectInfo setting,int soundId)
        {
            if (setting == null)
            {
                setting = defaultSetting;
            }
            if (setting.show_percent == 0)
            {
                return null;
            }
            if (setting.show_percent < 100)
            {
                int rate = UnityEngine.Random.Range(0, 100) + 1;
                if (setting.show_percent < rate)
                {
                    return null;
                }
            }
            if (clip == null)
            {
                return null;
            }
            float allVolume = settingCtrl.data.allVolume * 0.01f * CSSoundManager.Instance.VolmeCtrlNum;
            float settingVolume = UnityEngine.Random.Range(setting.sound_volme_min, setting.sound_volme_max + 1)* 0.01f * allVolume;
            SoundLoopSetting loopSetting;
            // One entry is created per soundId and kept afterwards; each later call resets its
            // fields.
            if (!loopCounter.TryGetValue(soundId,out loopSetting))
            {
                loopSetting = new SoundLoopSetting();
                loopSetting.counter = 0;
                loopSetting.mode = LoopCountMode.Normal;
                loopSetting.exitTime = 0;
                loopSetting.player = null;
                loopCounter.Add(soundId, loopSetting);
            }

            var clipName = clip.name;
            int length = playerList.Count;
            for (int i = 0; i < length; i++)
            {
                AudioSource playerItem = playerList[i];
                if (playerItem != null && playerItem.clip != null && playerItem.clip.name.Equals(clipName))
                {
                    // counter tracks overlapping requests: a call while the clip is already
                    // playing increments it, and otherwise it resets to 1. For example, three
                    // calls in a row while the clip plays give 1, 2 and 3.
                    if (playerItem.isPlaying)
                    {
                        loopSetting.counter++;
                    }
                    else
                    {
                        loopSetting.counter = 1;
                    }
                    // Every restart returns mode to Normal and exitTime to 0.
                    loopSetting.mode = LoopCountMode.Normal;
                    loopSetting.exitTime = 0;
                    loopSetting.player = playerItem;
                    playerItem.Stop();
                    playerItem.volume = settingVolume;
                    playerItem.mute = isMute;
                    playerItem.loop = true;
                    playerItem.time = 0;
                    playerItem.Play();
                    return playerItem;
                }
            }
            for (int i = 0; i < length; i++)
            {
                AudioSource playerItem = playerList[i];
                if (playerItem != null && !playerItem.isPlaying)
                {
                    loopSetting.counter = 1;
                    loopSetting.mode = LoopCountMode.Normal;
                    loopSetting.exitTime = 0;
                    loopSetting.player = playerItem;
                    playerItem.pitch = 1;
                    playerItem.volume = settingVolume;
                    playerItem.clip = clip;
                    playerItem.mute = isMute;
                    playerItem.loop = true;
                    playerItem.time = 0;
                    playerItem.Play();
                    return playerItem;
                }
            }
            // Unlike Play, this method stops growing the pool at maxNum and returns null.
            if (playerList.Count < maxNum)
            {
                var newPlayer = AddNewPlayer(clip,settingVolume,1,true);
                loopSetting.counter = 1;
                loopSetting.mode = LoopCountMode.Normal;
                loopSetting.exitTime = 0;
                loopSetting.player = newPlayer;
                return newPlayer;
            }
            PrintUtils.LogError("PlayerList more then " + maxNum.ToString());
            return null;
        }
        /// <summary>
        /// 增添新播放器
        /// </summary>
        private AudioSource AddNewPlayer(AudioClip clip, float settingVolume, float settingPitch, bool isLoop)
        {
            bool isPlay = settingCtrl.data.audioOn == 1;

            GameObject newGameObject = new GameObject("SoundPlayer" + audioType.ToString());
            newGameObject.transform.SetParent(Logic.GameContext.GetInstance().MainCamera.transform);
            newGameObject.transform.localPosition = Vector3.zero;
            AudioSource newPlayer = newGameObject.AddComponent<AudioSource>();
            newPlayer.panStereo = 0;
            newPlayer.volume = settingVolume;
            newPlayer.playOnAwake = false;
            newPlayer.mute = isMute;
            newPlayer.loop = isLoop;
            newPlayer.pitch = 1;
            newPlayer.clip = clip;
            newPlayer.time = 0;
            newPlayer.Play();
            playerList.Add(newPlayer);
            return newPlayer;
        }

        /// <summary>
        /// Returns true as soon as any pooled source is playing.
        /// </summary>
        public bool isPlaying()
        {
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    if (item.isPlaying)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void Pause()
        {

            foreach (var item in playerList)
            {
                if (item != null)
                {
                    item.Pause();
                }
            }
        }
        public void UnPause()
        {
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    item.UnPause();
                }
            }

        }
        public void Stop()
        {
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    item.Stop();
                }
            }
        }
        /// <summary>
        /// Sets every source to a fixed volume of 0.5, looping only for BGM. oldVolume is left as
        /// it was, so a later OnWakeUp restores the earlier value.
        /// </summary>
        public void Reset()
        {
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    item.playOnAwake = false;
                    item.volume = 0.5f;
                    if (audioType == AudioSourceType.BGM)
                    {
                        item.loop = true;
                    }
                    else
                    {
                        item.loop = false;
                    }
                }
            }

        }
        public void OnWakeUp()
        {
            foreach (var item in playerList)
            {
                if (item != null)
                {
                    item.volume = oldVolume;
                }
            }
        }
        /// <summary>
        /// The first source's volume is saved as the one restore value for the whole pool, then
        /// louder sources are capped at 0.1. For example, volumes 0.8 and 0.05 become 0.1 and 0.05,
        /// and OnWakeUp later sets both to 0.8.
        /// </summary>
        public void OnSleep()
        {
            // This line expects the pool to hold a live source at index 0.
            oldVolume = playerList[0].volume;
            foreach (var item in playerList)
            {
                if (item != null && item.volume > 0.1f)
                {
                    item.volume = 0.1f;
                }
            }
        }

        /// <summary>
        /// The length is read directly from the clip; the pool is not touched.
        /// </summary>
        public float GetTime(AudioClip clip)
        {
            return clip.length;
        }

        /// <summary>
        /// 是否背景音静音？
        /// </summary>
        /// <returns></returns>
        public bool IsBgmMute()
        {
            return isMute;
        }

        public void SetLoop(bool flag)
        {
            isLoop = flag;
        }
    }
}
