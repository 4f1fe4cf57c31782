/*
 * Plays and manages background music, UI, special, skill and voice sounds. Each request goes
 * either to browser-side web players (Define.USE_WEB_AUDIO) or to Unity AudioSource-based players,
 * and BGM alone can go to a web player through Define.USE_WEB_BGM. Sound metadata from
 * DT.SoundData is indexed by sound id at construction. Short sounds are throttled per id by
 * play_idle, capped by concurrent counts, resolved to clips in bundle folders chosen by id range,
 * cached, and answered with a queue id that SetSingleVolme, SetSpeed, Stop and StopSkill later use
 * to find the source. BGM and voice clips load asynchronously through SoundLoader and are
 * reference-counted in AssetMgrProxy. An Update registered with CSUpdater runs BGM fades, lowers
 * other sounds while a voice plays, and fades out exiting looped skill sounds.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Game.BussinessData;
using DT = Game.BussinessData.DT;
using SoundEffectInfo = Game.BussinessData.SoundData.SoundEffectInfo;
using Game.Asset;
using Game.Logic;
using LuaInterface;

namespace Game.Bussiness
{
    [CustomLuaClass]
    public class CSSoundManager : BaseClass
    {
        /// <summary>
        /// Callers, including Lua through the class attribute, reach the manager through this
        /// single static instance. The constructor runs during type initialization, so
        /// GameContext's main camera and DT.SoundData must already be usable when the type is first
        /// touched.
        /// </summary>
        public static CSSoundManager Instance = new CSSoundManager();

        /// <summary>
        /// Keyed by sound_id and filled from data_effect, then data_effect_sub. An id present in
        /// both tables ends up with the data_effect_sub entry.
        /// </summary>
        Dictionary<int, SoundEffectInfo> soundDic = new Dictionary<int, SoundEffectInfo>();

        /// <summary>
        /// Last accepted play time, in milliseconds, per skill sound id. CheckSoundRepeat reads and
        /// updates it to throttle PlaySkill.
        /// </summary>
        Dictionary<int, long> skillDict = new Dictionary<int,long>();

        /// <summary>
        /// Last accepted play time, in milliseconds, per UI sound id. CheckSoundRepeatUI uses it to
        /// throttle Play only; PlayUILoop and PlaySp skip the throttle.
        /// </summary>
        Dictionary<int, long> uiDict = new Dictionary<int, long>();

        /// <summary>
        /// Clip cache shared by Play, PlayUILoop and PlaySp. Only non-null clips are stored, so an
        /// id whose clip was not found is looked up again on the next call.
        /// </summary>
        Dictionary<int,AudioClip> uiClipList = new Dictionary<int,AudioClip>();

        /// <summary>
        /// Clip cache for PlaySkill. As with the UI cache, only clips that CheckSkillPath actually
        /// found are added.
        /// </summary>
        Dictionary<int,AudioClip> skillClipList = new Dictionary<int,AudioClip>();

        /// <summary>
        /// Bundle folders that GetSafeClip reads sub-objects from, named by the sound id.
        /// CheckUIPath picks one of these UI folders by id range.
        /// </summary>
        string uiPath = "sound$ui.folder";

        string uiPath1 = "sound$ui1.folder";
        string uiPath2 = "sound$ui2.folder";
        string uiPath3 = "sound$ui3.folder";
        string uiPath4 = "sound$ui4.folder";
        string uiPath5 = "sound$ui5.folder";
        string uiPath6 = "sound$ui6.folder";
        string uiPath7 = "sound$ui7.folder";

        string uiPathsub = "sound$uisub.folder";

        /// <summary>
        /// Skill bundle folders, chosen by id range in CheckSkillPath.
        /// </summary>
        string skillPath = "sound$skill.folder";

        string skillPath1 = "sound$skill1.folder";

        string skillPath2 = "sound$skill2.folder";
        string skillPath3 = "sound$skill3.folder";
        string skillPath4 = "sound$skill4.folder";
        string skillPath5 = "sound$skill5.folder";
        
        /// <summary>
        /// Id most recently requested through PlayBGM, set before its clip finishes loading, so a
        /// second request for the same id during loading is ignored. StopBGM resets it to 0.
        /// </summary>
        private int BGM_Id = 0;

        /// <summary>
        /// Id to resume when music is re-enabled through SetMusicIsCan(true). PlayBGM records it
        /// even while the BGM channel is muted.
        /// </summary>
        private int MuteBgm_Id = 0;

        /// <summary>
        /// Fade state that Update advances on the Unity path; isok true means no fade is running.
        /// AddBgmVolmeSetting arms it.
        /// </summary>
        SoundSetting BgmSetting = null;

        private GameContext gameContext = GameContext.GetInstance();

        /// <summary>
        /// Pending BGM load. A new PlayBGM or StopBGM deletes it before doing anything else, so
        /// only the latest request keeps a live loader.
        /// </summary>
        SoundLoader bgmLoader;

        /// <summary>
        /// True from the moment a BGM load is requested until its completion callback runs.
        /// loadTime holds Time.time at that request.
        /// </summary>
        bool bgmLoading = false;

        float loadTime = 0;

        /// <summary>
        /// Pending voice load. voiceLoading makes IsVoicePlaying report true while the clip is
        /// still loading on the Unity path.
        /// </summary>
        SoundLoader voiceLoader;

        bool voiceLoading = false;

        /// <summary>
        /// Unity-path channel players. Each channel has its own player, so mute, volume and pause
        /// flags apply per channel; skill loops and UI loops are kept apart from one-shot players.
        /// </summary>
        private SoundPlayerBgm bgmPlayer;

        private SoundPlayer uiPlayer;

        private SoundPlayer uiLoopPlayer;

        private SoundPlayer spPlayer;

        private SoundPlayer skillPlayer;

        private SoundPlayer skillLoopPlayer;

        private SoundPlayerVoice voicePlayer;

        /// <summary>
        /// Web-path players. All four exist when USE_WEB_AUDIO is set. Only bgmWebPlayer also
        /// exists on the Unity path, and only when USE_WEB_BGM is set.
        /// </summary>
        private SoundWebSingePlayer bgmWebPlayer = null;

        private SoundWebSingePlayer voiceWebPlayer = null;

        private SoundWebPlayer uiWebPlayer = null;

        private SoundWebPlayer skillWebPlayer = null;

        /// <summary>
        /// Maps queue ids handed out by Play, PlayUILoop, PlaySp and PlaySkill to the AudioSource
        /// that player returned.
        /// </summary>
        private Dictionary<long,AudioSource> dictAudio = new Dictionary<long, AudioSource>();

        /// <summary>
        /// Web counterpart of dictAudio, mapping queue ids to the SoundWebInfo a web player
        /// returned.
        /// </summary>
        private Dictionary<long, SoundWebInfo> dictAudioWeb = new Dictionary<long, SoundWebInfo>(); 
        
        /// <summary>
        /// Play, PlayUILoop, PlaySp and PlaySkill return NULL_PLAYER until something sets this
        /// true. PlayBGM and PlayVoice do not check it.
        /// </summary>
        public bool isInitSound = false;

        /// <summary>
        /// Returned when nothing was played. SetSpeed, SetSingleVolme, Stop and StopSkill return at
        /// once when given it.
        /// </summary>
        public static long NULL_PLAYER = -1;

        /// <summary>
        /// Last queue id handed out, shared by every channel and by both id dictionaries.
        /// </summary>
        public static long QueueId = 0;    

        /// <summary>
        /// Id whose BGM clip reference count is currently held, or 0 when none. It changes only on
        /// load completion or StopBGM, unlike BGM_Id, which changes at request time.
        /// </summary>
        private int playingSoundIdBgm;

        /// <summary>
        /// Id whose voice clip reference count is currently held, or 0 when none.
        /// </summary>
        private int playingSoundIdVoice;

        /// <summary>
        /// CheckSoundRepeat lets this skill id through on every call, without the play_idle
        /// throttle.
        /// </summary>
        private int ForcePlaySoundId1 = 8002814;

        /// <summary>
        /// Volume factor currently applied to other sounds because a voice is playing: VolmeDownPre
        /// while one plays, 1 otherwise. The restore step divides by it to undo the earlier
        /// multiply.
        /// </summary>
        public float VolmeCtrlNum = 1;

        /// <summary>
        /// Both are looked up lazily on the first PlayBGM and reused afterwards.
        /// </summary>
        private BattleProxy battleProxy;

        private BattleHeroSkillPreviewCtrl battleHeroSkillPreviewCtrl;

        static public long GetQueueId()
        {
            // At Int64.MaxValue the counter wraps to 0 before the increment, so the next id is 1.
            // Handed-out ids therefore start at 1 and never equal 0 or NULL_PLAYER (-1).
            if (QueueId >= Int64.MaxValue) {
                QueueId = 0;
            }
            ++QueueId;
            return QueueId;
        }

        /// <summary>
        /// True while a playing voice has lowered the other volumes. It makes Update apply the drop
        /// once per voice and the restore once.
        /// </summary>
        bool VolmeDown = false;

        /// <summary>
        /// Multiplier used to lower other sounds during a voice. With 0.5, a BGM at 0.8 drops to
        /// 0.4 and is divided back to 0.8 when the voice ends.
        /// </summary>
        private float VolmeDownPre = 0.5f;

        /// <summary>
        /// Indexed by settingData.areaCode and inserted after "Voice" in reference-count paths.
        /// Index 1 gives "Sound/VoiceTW/123.ogg", while indices 0 and 4 give "Sound/Voice/123.ogg".
        /// </summary>
        public static string[] areaCode = {"", "TW", "HK", "EN", ""};

        /// <summary>
        /// Play refuses a new UI sound once this many UI sources are already playing. PlayUILoop
        /// and PlaySp do not check this limit.
        /// </summary>
        private int maxUIPlayer = 3;

        /// <summary>
        /// PlaySkill refuses a new hit sound once this many sources on the chosen skill player are
        /// already playing. The check applies only when isHitSound is true and isLoop is false.
        /// </summary>
        private int maxHitSkill = 3;

        /// <summary>
        /// Default fade-out length, in seconds, for StopSkill. Update also divides by it to get the
        /// fade ratio of an exiting loop.
        /// </summary>
        private float LoopSkillExitTime = 0.5f;

        /// <summary>
        /// voiceTime is the millisecond timestamp of the last accepted PlayVoice. voiceNextTime is
        /// a window in seconds from config, multiplied by 1000 wherever it is compared.
        /// </summary>
        long voiceTime = 0;
        long voiceNextTime = 0;
        CSSoundManager()
        {
            // Update is registered for the lifetime of the process; the registration is what
            // drives fades, voice-driven volume lowering and loop exits.
            CSUpdater.Instance.AddUpdate(CSUpdateType.Update, Update);
            // Unity AudioSources are heard only through an AudioListener. One is added to the main
            // camera only if it lacks one, and only on the Unity path.
            if (Define.USE_WEB_AUDIO == false && GameContext.GetInstance().MainCamera.gameObject.GetComponent<AudioListener>() == null)
            {   
                GameContext.GetInstance().MainCamera.gameObject.AddComponent<AudioListener>();
            }
            
            
            foreach (var DictionaryEntry in DT.SoundData.data_effect)
            {
                SoundEffectInfo info = DictionaryEntry.Value;
                soundDic[info.sound_id] = info;
            }
            // The sub table is optional. Its entries are applied after data_effect, so they
            // replace entries with the same id.
            if (DT.SoundData.data_effect_sub != null) {
                foreach (var DictionaryEntry in DT.SoundData.data_effect_sub)
                {
                    SoundEffectInfo info = DictionaryEntry.Value;
                    soundDic[info.sound_id] = info;
                }
            }
            // Exactly one set of players is built, depending on the mode; every other method
            // branches on the same flags to pick the matching set.
            if (Define.USE_WEB_AUDIO == true)
            {
                BgmSetting = new SoundSetting();
                bgmWebPlayer = new SoundWebSingePlayer(AudioSourceType.BGM);
                voiceWebPlayer = new SoundWebSingePlayer(AudioSourceType.VOICE);
                uiWebPlayer = new SoundWebPlayer(AudioSourceType.UI);
                skillWebPlayer = new SoundWebPlayer(AudioSourceType.SKILL);
            }
            else
            {
                BgmSetting = new SoundSetting();
                bgmPlayer = new SoundPlayerBgm(AudioSourceType.BGM);
                skillPlayer = new SoundPlayer(AudioSourceType.SKILL);
                uiPlayer = new SoundPlayer(AudioSourceType.UI);
                voicePlayer = new SoundPlayerVoice(AudioSourceType.VOICE);
                spPlayer = new SoundPlayer(AudioSourceType.SP);
                skillLoopPlayer = new SoundPlayer(AudioSourceType.SKILLLOOP);
                uiLoopPlayer = new SoundPlayer(AudioSourceType.UILOOP);
                if (Define.USE_WEB_BGM == true)
                {
                    bgmWebPlayer = new SoundWebSingePlayer(AudioSourceType.BGM);
                }

                // BgmSetting starts idle (isok true) and bound to the BGM source, so Update does
                // nothing until AddBgmVolmeSetting arms a fade.
                BgmSetting.start_volme = 0;
                BgmSetting.end_volme = 0;
                BgmSetting.time = 0;
                BgmSetting.audioSource = bgmPlayer.audioSource;
                BgmSetting.now_time = 0;
                BgmSetting.isok = true;
                BgmSetting.callback = null;
            }
            // Only the first element of the voice_keep_time array is used, taken as seconds.
            voiceNextTime = DT.SoundData.data_const["voice_keep_time"].GetArrayInt()[0];
        }

        protected override void __delete()
        {
            // Releases the players created by the constructor, following the same USE_WEB_AUDIO
            // and USE_WEB_BGM branches.
            if (Define.USE_WEB_AUDIO == true)
            {
                bgmWebPlayer.DeleteMe();
                skillWebPlayer.DeleteMe();
                uiWebPlayer.DeleteMe();
                voiceWebPlayer.DeleteMe();
            }
            else
            {
                BgmSetting = null;
                bgmPlayer.DeleteMe();
                skillPlayer.DeleteMe();
                uiPlayer.DeleteMe();
                voicePlayer.DeleteMe();
                spPlayer.DeleteMe();
                skillLoopPlayer.DeleteMe();
                uiLoopPlayer.DeleteMe();
                if (Define.USE_WEB_BGM == true)
                {
                    bgmWebPlayer.DeleteMe();
                }
            }
            base.__delete();
        }

        bool CheckSoundRepeat(int id)
        {   
            // Returns true when the skill id may play now, stamping the time; otherwise returns
            // false. The first call for an id always passes. Later calls pass only after more than
            // play_idle milliseconds, or 300 ms when the id has no info. With play_idle 200 and a
            // last play at 1000, a call at 1150 returns false and leaves the stamp at 1000; a call
            // at 1250 passes and stores 1250.
            if (id == ForcePlaySoundId1) {
                return true;
            }
            
            long oldTime;
            if (skillDict.TryGetValue(id, out oldTime)) {
                long currTime = Utils.GetTimeInMillisecond();
                SoundEffectInfo info;
                 
                bool bGetIdle = soundDic.TryGetValue(id, out info);
                long idle = 300;
                if (bGetIdle) {
                    idle = info.play_idle;
                }
                if (currTime - oldTime > idle) {
                    skillDict[id] = currTime;
                    return true;
                }
            } else {
                skillDict.Add(id, Utils.GetTimeInMillisecond());
                return true;
            }
            
            return false;
        }

        bool CheckSoundRepeatUI(int id)
        {   
            // Same throttle as CheckSoundRepeat for UI ids, but with a 100 ms default and no id
            // that is exempt.
            long oldTime;
            if (uiDict.TryGetValue(id, out oldTime)) {
                long currTime = Utils.GetTimeInMillisecond();
                SoundEffectInfo info;
                 
                bool bGetIdle = soundDic.TryGetValue(id, out info);
                long idle = 100;
                if (bGetIdle) {
                    idle = info.play_idle;
                }
                if (currTime - oldTime > idle) {
                    uiDict[id] = currTime;
                    return true;
                } 
            } else {
                uiDict.Add(id, Utils.GetTimeInMillisecond());
                return true;
            }
 
            return false;
        }

        //获得当前播放的背景音乐
        public int GetPlayingBgmId()
        {
            // Because BGM_Id is set at request time, this returns the requested id even while its
            // clip is still loading, and 0 after StopBGM.
            return BGM_Id;
        }

        //播放背景音乐，支持渐变音量
        public void PlayBGM(int soundId,float? volume = null)
        {
            //战斗中 背景音乐仅播放战斗背景音乐中的音乐
            if (battleProxy == null)
            {
                // The proxy and controller are fetched once and cached. If either is still null,
                // the battle filter below is skipped and any id may play.
                battleProxy = Facade.GetProxy<BattleProxy>();
            }
            //技能预览中 不受限制
            if (battleHeroSkillPreviewCtrl == null)
            {
                battleHeroSkillPreviewCtrl = Facade.GetCtrl<BattleHeroSkillPreviewCtrl>();
            }
            if (battleProxy != null && battleHeroSkillPreviewCtrl != null)
            {
                bool previewState = battleHeroSkillPreviewCtrl.IsRunning();
                // During a battle, unless a skill preview is running, only ids listed as sound_id
                // in data_battle_scene_config may play. Other ids return without touching BGM_Id
                // or MuteBgm_Id.
                if (battleProxy.IsBattle() && !previewState)
                {
                    bool canplay = false;

                    foreach (var DictionaryEntry in DT.SceneData.data_battle_scene_config)
                    {
                        if (DictionaryEntry.Value.sound_id == soundId)
                        {
                            canplay = true;
                            break;
                        }
                    }

                    //是战斗的音效我放行
                    if (!canplay)
                    {
                        return;
                    }
                }
            }
            
            if (Define.USE_WEB_AUDIO == true || Define.USE_WEB_BGM == true)
            {
                // While muted, the id is only remembered, so SetMusicIsCan(true) can start it
                // later.
                if (bgmWebPlayer.isMute == true)
                {
                    MuteBgm_Id = soundId;
                    return;
                }
                // A repeat request for the current id does nothing. Replaying the same track needs
                // StopBGM first, which resets BGM_Id to 0.
                if (BGM_Id == soundId)
                {
                    return;
                }
                SoundEffectInfo info;
                // An id without sound info plays nothing, yet it is still recorded as the current
                // BGM below.
                if (soundDic.TryGetValue(soundId, out info))
                {
                    string url = gameContext.GetRemoteUrl(string.Format("sound$bgm${0}.mp3", soundId)); 
                    bgmWebPlayer.Play(url, true, info);
                }
                BGM_Id = soundId;
                MuteBgm_Id = soundId;
            }
            else
            {
                //是屏蔽模式不处理
                if (bgmPlayer.isMute == true)
                {
                    MuteBgm_Id = soundId;
                    return;
                }
                //如果无新的音乐上线相同不作处理
                if (BGM_Id == soundId)
                {
                    return;
                }
                //加载中的先把旧的资源解除掉
                if (bgmLoader != null)
                {
                    // The previous loader is deleted before a new one is created, so rapid
                    // requests leave only the newest loader alive.
                    bgmLoader.DeleteMe();
                    bgmLoader = null;
                }
                // The completion callback clears the loading flag and passes along the volume
                // override captured from this call.
                Action<int, AudioClip> loadSucces = (int a, AudioClip clip)=> {
                bgmLoading = false;
                OnBgmLoadCompleted(a, clip, volume);
            };
                bgmLoading = true;
                loadTime = Time.time;
                // The ids are set before loading starts, so a request for the same id during the
                // load hits the duplicate check above.
                BGM_Id = soundId;
                MuteBgm_Id = soundId;
                bgmLoader = new SoundLoader(soundId, loadSucces, AudioSourceType.BGM);
            }
        }
        //音乐加载完成后实际播放音乐
        void OnBgmLoadCompleted(int soundId, AudioClip clip, float? volume)
        {
            // When another BGM holds a reference, that reference is released and both infos are
            // passed to bgmPlayer.Play. If either id lacks info, nothing plays, but the reference
            // bookkeeping below still runs.
            if (playingSoundIdBgm > 0) {
                string path = String.Format("Sound/Bgm/{0}.ogg", playingSoundIdBgm);
                AssetMgrProxy.Instance.DecreaseReferenceCount(path);
      
                SoundEffectInfo info;
                SoundEffectInfo currInfo;
                bool bInfo = soundDic.TryGetValue(soundId, out info);
                bool bCurrInfo = soundDic.TryGetValue(playingSoundIdBgm, out currInfo);
                if (bInfo && bCurrInfo) {
                    bgmPlayer.Play(clip, true, info, currInfo);
                }
            } else {
                SoundEffectInfo info;
                if (soundDic.TryGetValue(soundId, out info))
                {
                    bgmPlayer.Play(clip, true, info, null);
                }
            }
            // An explicit volume is applied after Play, so it replaces whatever volume
            // bgmPlayer.Play set.
            if (volume != null)
            {
                bgmPlayer.audioSource.volume = (float)(volume);
            }

            // The new clip's reference is taken and recorded in playingSoundIdBgm, so the next
            // completion or StopBGM releases exactly this path.
            AssetMgrProxy.Instance.IncreaseReferenceCount(String.Format("Sound/Bgm/{0}.ogg", soundId));
            playingSoundIdBgm = soundId;
        }

        //停止背景音乐播放
        public void StopBGM()
        {
            if (Define.USE_WEB_AUDIO == true || Define.USE_WEB_BGM == true)
            {
                // Web BGM is stopped and disposed, and both ids are cleared. MuteBgm_Id is kept so
                // a later re-enable can resume it.
                bgmWebPlayer.Stop();
                bgmWebPlayer.Dispose();
                playingSoundIdBgm = 0;
                BGM_Id = 0;
            }
            else
            {
                //停止加载中的音乐
                if (bgmLoader != null)
                {
                    // A load still in flight is deleted first, so its clip is never played after
                    // the stop.
                    bgmLoader.DeleteMe();
                    bgmLoader = null;
                }
                //不在播放则不再操作
                if (playingSoundIdBgm > 0)
                {
                    // The reference is released only if a clip actually finished loading; a
                    // request that never completed holds none.
                    string path = string.Format("Sound/Bgm/{0}.ogg", playingSoundIdBgm);
                    AssetMgrProxy.Instance.DecreaseReferenceCount(path);
                }
                bgmPlayer.Stop();
                playingSoundIdBgm = 0;
                BGM_Id = 0;
            }
        }

        // 因为part.folder清理问题偶尔会挂掉音效，先降级处理掉
        private AudioClip GetSafeClip(string path, int soundId) {
            
            AudioClip aduioClip = null; 
            // Returns null unless the folder asset is already present in AssetPool; nothing is
            // loaded here. Callers treat null as "skip this sound".
            if (AssetPool.HasAsset(PathManager.GetInstance().FileNameToPath(path)))
            {
                aduioClip = (AudioClip)AssetManager.GetSubObjectByPhysicalPath(path, soundId.ToString());
            }
                
            return aduioClip;
        }

        AudioClip CheckUIPath(int soundId)
        {
            AudioClip aduioClip = null;
            // Every int matches exactly one branch, and ids at or below 223, negatives included,
            // use uiPath. For example, 300 goes to uiPath1, 1400 to uiPath5 and 7001 to uiPathsub.
            if (soundId <= 223)
            {
                aduioClip = GetSafeClip(uiPath, soundId);
            }
            else if (soundId > 223 && soundId <= 320)
            {
                aduioClip = GetSafeClip(uiPath1, soundId); 
            }
            else if (soundId > 320 && soundId <= 361)
            {
                aduioClip = GetSafeClip(uiPath2, soundId); 
            }
            else if (soundId > 361 && soundId <= 1331)
            {
                aduioClip = GetSafeClip(uiPath3, soundId); 
            }
            else if (soundId > 1331 && soundId <= 1372)
            {
                aduioClip = GetSafeClip(uiPath4, soundId); 
            }
            else if (soundId > 1372 && soundId <= 1400)
            {
                aduioClip = GetSafeClip(uiPath5, soundId); 
            }
            else if (soundId > 1400 && soundId <= 1440)
            {
                aduioClip = GetSafeClip(uiPath6, soundId); 
            }
            else if (soundId > 1440 && soundId <= 7000)
            {
                aduioClip = GetSafeClip(uiPath7, soundId); 
            }
            else if (soundId > 7000)
            {
                aduioClip = GetSafeClip(uiPathsub, soundId); 
            }
            return aduioClip;
        }

        AudioClip CheckSkillPath(int soundId)
        {
            AudioClip aduioClip = null;
            // Every int matches exactly one branch. For example, 21101 goes to skillPath1, 8003000
            // to skillPath3 and 30000000 to skillPath5.
            if (soundId <= 21100)
            {  
                aduioClip = GetSafeClip(skillPath, soundId);
            }
            else if (soundId > 21100 && soundId <= 5000804)
            {   
                aduioClip = GetSafeClip(skillPath1, soundId);
            }
            else if (soundId > 5000804 && soundId <= 8002703)
            {   
                aduioClip = GetSafeClip(skillPath2, soundId);
            }
            else if (soundId > 8002703 && soundId <= 8003220)
            {
                aduioClip = GetSafeClip(skillPath3, soundId); 
            }
            else if (soundId > 8003220 && soundId <= 29990000)
            {
                aduioClip = GetSafeClip(skillPath4, soundId); 
            }
            else if (soundId > 29990000)
            {
                aduioClip = GetSafeClip(skillPath5, soundId);
            }
            return aduioClip;
        }

        //播放一次性的短音
        public long Play(int soundId, bool isLoop = false)
        {
            // Checks run in order: initialized, non-zero id, repeat throttle, mute, known info,
            // concurrency cap, clip found. Because CheckSoundRepeatUI runs before the mute and cap
            // checks, a call rejected by those checks still starts the id's idle window. On
            // success, the new source is stored under a fresh queue id and that id is returned.
            if (!isInitSound)
            {
                return NULL_PLAYER;
            }
            if (soundId == 0)
            {
                return NULL_PLAYER;
            }

            if (!CheckSoundRepeatUI(soundId)) {
                return NULL_PLAYER;
            }

            if (Define.USE_WEB_AUDIO == true)
            {
                if (uiWebPlayer.isMute == true)
                {
                    return NULL_PLAYER;
                }
                SoundWebInfo audioSource = null;
                SoundEffectInfo info;
                if (!soundDic.TryGetValue(soundId, out info))
                {
                    return NULL_PLAYER;
                }

                //花括号防作用域冲突
                {
                    // Counts sources that are still playing and rejects as soon as the count
                    // reaches maxUIPlayer. With three already playing, the call returns
                    // NULL_PLAYER; with two, it plays a third.
                    int count = 0;
                    for (int i = 0; i < uiWebPlayer.playerList.Count; i++)
                    {
                        if (uiWebPlayer.playerList[i] != null
                            && uiWebPlayer.playerList[i].soundctx.IsPlaying())
                        {
                            count++;
                            if (count >= maxUIPlayer)
                            {
                                return NULL_PLAYER;
                            }
                        }
                    }
                }
                string url = gameContext.GetRemoteUrl(string.Format("sound$ui${0}.mp3", soundId));
                audioSource = uiWebPlayer.Play(url, isLoop, info);
                long id = GetQueueId();
                dictAudioWeb.Add(id, audioSource);
                return id;
            }
            else
            {
                if (uiPlayer.isMute == true)
                {
                    return NULL_PLAYER;
                }

                AudioSource audioSource = null;
                SoundEffectInfo info;
                if (!soundDic.TryGetValue(soundId, out info))
                {
                    return NULL_PLAYER;
                }

                //花括号防作用域冲突
                {
                    int count = 0;
                    for (int i = 0; i < uiPlayer.playerList.Count; i++)
                    {
                        if (uiPlayer.playerList[i] != null
                            && uiPlayer.playerList[i].isPlaying)
                        {
                            count++;
                            if (count >= maxUIPlayer)
                            {
                                return NULL_PLAYER;
                            }
                        }
                    } 
                }
                
                AudioClip clip;
                // A cache miss searches the bundle folders, and only a clip that was found is
                // cached.
                if (!uiClipList.TryGetValue(soundId, out clip)) {
                    clip = CheckUIPath(soundId);
                    if (clip == null)
                    {
                        return NULL_PLAYER;
                    }
                    uiClipList.Add(soundId, clip);
                }
                // The returned AudioSource is stored under the new id, so Stop or SetSingleVolme
                // can find it later.
                audioSource = uiPlayer.Play(clip, isLoop, info);
                long id = GetQueueId();
                dictAudio.Add(id, audioSource);
                return id;
            }
        }

        // 播放UI的循环音效（之前没有UI的循环音效/以前循环skill音效收放逻辑局限/独立出去做特殊处理）
        public long PlayUILoop(int soundId)
        {
            // Plays a looping UI sound without the repeat throttle or the concurrency cap. On the
            // web path it shares uiWebPlayer and its mute flag; on the Unity path it uses
            // uiLoopPlayer. Stop the returned id to end the loop.
            if (!isInitSound)
            {
                return NULL_PLAYER;
            }
            if (soundId == 0)
            {
                return NULL_PLAYER;
            }

            if (Define.USE_WEB_AUDIO == true)
            {
                if (uiWebPlayer.isMute == true)
                {
                    return NULL_PLAYER;
                }
                SoundWebInfo audioSource = null;
                SoundEffectInfo info;
                if (!soundDic.TryGetValue(soundId, out info))
                {
                    return NULL_PLAYER;
                }


                string url = gameContext.GetRemoteUrl(string.Format("sound$ui${0}.mp3", soundId));
                audioSource = uiWebPlayer.Play(url, true, info);
                long id = GetQueueId();
                dictAudioWeb.Add(id, audioSource);
                return id;
            }
            else
            {
                if (uiLoopPlayer.isMute == true)
                {
                    return NULL_PLAYER;
                }

                AudioSource audioSource = null;
                SoundEffectInfo info;
                if (!soundDic.TryGetValue(soundId, out info))
                {
                    return NULL_PLAYER;
                }
                
                AudioClip clip;
                // Shares the UI clip cache with Play and PlaySp.
                if (!uiClipList.TryGetValue(soundId, out clip))
                {
                    clip = CheckUIPath(soundId);
                    if (clip == null)
                    {
                        return NULL_PLAYER;
                    }
                    uiClipList.Add(soundId, clip);
                }
                audioSource = uiLoopPlayer.PlayUILoop(clip, info);
                long id = GetQueueId();
                dictAudio.Add(id, audioSource);
                return id;
            }
        }

        //重复拨放要抛弃之前的队列音效
        public long PlaySp(int soundId, bool isLoop = false)
        {
            // Like Play but without the repeat throttle or the cap. The web path reuses
            // uiWebPlayer and its mute flag. The Unity path uses spPlayer, whose PlaySp decides
            // how an earlier sound on that player is handled.
            if (!isInitSound)
            {
                return NULL_PLAYER;
            }
            if (soundId == 0)
            {
                return NULL_PLAYER;
            }

            if (Define.USE_WEB_AUDIO == true)
            {
                if (uiWebPlayer.isMute == true)
                {
                    return NULL_PLAYER;
                }
                SoundWebInfo audioSource = null;
                SoundEffectInfo info;
                if (!soundDic.TryGetValue(soundId, out info))
                {
                    return NULL_PLAYER;
                }

                string url = gameContext.GetRemoteUrl(string.Format("sound$ui${0}.mp3", soundId));
                audioSource = uiWebPlayer.Play(url, isLoop, info);
                long id = GetQueueId();
                dictAudioWeb.Add(id, audioSource);
                return id;
            }
            else
            {
                if (spPlayer.isMute == true)
                {
                    return NULL_PLAYER;
                }

                AudioSource audioSource = null;
                SoundEffectInfo info;
                if (!soundDic.TryGetValue(soundId, out info))
                {
                    return NULL_PLAYER;
                }

                AudioClip clip;
                if (!uiClipList.TryGetValue(soundId, out clip)) {
                    clip = CheckUIPath(soundId);
                    if (clip == null)
                    {
                        return NULL_PLAYER;
                    }
                    uiClipList.Add(soundId, clip);
                }
                audioSource = spPlayer.PlaySp(clip, info, isLoop);
                long id = GetQueueId();
                dictAudio.Add(id, audioSource);
                return id;
            }
        }
        
        public void SetSpeed(long inPlayerId,float speed)
        {
            // Only Unity sources are affected. Setting AudioSource.pitch changes both pitch and
            // playback speed, and web sounds ignore the call.
            if (inPlayerId == NULL_PLAYER)
            {
                return;
            }
            if (Define.USE_WEB_AUDIO == false)
            {
                AudioSource audioSource;
                if (dictAudio.TryGetValue(inPlayerId, out audioSource)) {
                    audioSource.pitch = speed;
                }
            }
        }

        //播放技能音效，可循环
        public long PlaySkill(int soundId, bool isLoop = false, bool uncheck = false, bool isHitSound = false)
        {
            // Throttled by CheckSoundRepeat, which runs before the mute and pause checks, so a
            // rejected call still starts the idle window.
            if (!isInitSound)
            {
                return NULL_PLAYER;
            }
            if (soundId == 0)
            {
                return NULL_PLAYER;
            }
            if (!CheckSoundRepeat(soundId)) {
                return NULL_PLAYER;
            }
            if (Define.USE_WEB_AUDIO == true)
            {
                if (skillWebPlayer.isMute == true)
                {
                    return NULL_PLAYER;
                }
                if (skillWebPlayer.pauseModel == true)
                {
                    return NULL_PLAYER;
                }
                SoundWebInfo audioSource = null;
                SoundEffectInfo info;
                if (!soundDic.TryGetValue(soundId, out info))
                {
                    return NULL_PLAYER;
                }

                if (isHitSound == true && isLoop == false)
                {
                    int count = 0;
                    for (int i = 0; i < skillWebPlayer.playerList.Count; i++)
                    {
                        if (skillWebPlayer.playerList[i] != null
                            && skillWebPlayer.playerList[i].soundctx.IsPlaying())
                        {
                            count++;
                            if (count >= maxHitSkill)
                            {
                                return NULL_PLAYER;
                            }
                        }
                    }
                }

                string url = gameContext.GetRemoteUrl(string.Format("sound$skill${0}.mp3", soundId));
                audioSource = skillWebPlayer.Play(url, isLoop, info);
                long id = GetQueueId();
                dictAudioWeb.Add(id, audioSource);
                return id;
            }
            else
            {
                // Looping skill sounds go to skillLoopPlayer and one-shots to skillPlayer. Mute,
                // pause and the hit cap are all checked on the chosen player.
                SoundPlayer player = isLoop ? skillLoopPlayer : skillPlayer;
                if (player.isMute == true)
                {
                    return NULL_PLAYER;
                }
                // While SetPauseVolmeModel has pause mode on, new skill sounds are refused rather
                // than queued.
                if (player.pauseModel == true)
                {
                    return NULL_PLAYER;
                }
                AudioSource audioSource = null;
                SoundEffectInfo info;
                if (!soundDic.TryGetValue(soundId, out info))
                {
                    return NULL_PLAYER;
                }

                // Only one-shot hit sounds are capped; loops and non-hit sounds play no matter how
                // many are active.
                if (isHitSound == true && isLoop == false)
                {
                    int count = 0;
                    for (int i = 0; i < player.playerList.Count; i++)
                    {
                        if (player.playerList[i] != null 
                            && player.playerList[i].isPlaying)
                        {
                            count++;
                            if (count >= maxHitSkill)
                            {
                                return NULL_PLAYER;
                            }
                        }
                    }
                }

                AudioClip clip;
                if (!skillClipList.TryGetValue(soundId, out clip)) {
                    clip = CheckSkillPath(soundId);
                    if (clip == null)
                    {
                        return NULL_PLAYER;
                    }
                    skillClipList.Add(soundId, clip);
                }
                if (isLoop)
                {
                    // Loops are started with their sound id, which keys the per-id loopCounter
                    // entry that StopSkill later counts down.
                    audioSource = player.PlayLoop(clip, info, soundId);
                }
                else
                {
                    audioSource = player.Play(clip, false, info);
                }

                long id = GetQueueId();
                dictAudio.Add(id, audioSource);
                return id;
            }
        }

        //设置音量
        public void SetSingleVolme(long inPlayerId,float volume)
        {
            // Sets the volume of a single sound found by its queue id. An unknown id, including
            // one from the other mode's dictionary, does nothing.
            if (inPlayerId == NULL_PLAYER)
            {
                return;
            }
            if (Define.USE_WEB_AUDIO == true)
            {
                SoundWebInfo audioSource;
                
                if (dictAudioWeb.TryGetValue(inPlayerId, out audioSource)) {
                    audioSource.soundctx.SetVolume(volume);
                }
            }
            else
            {
                AudioSource audioSource;
                if (dictAudio.TryGetValue(inPlayerId, out audioSource)) {
                    audioSource.volume = volume;
                }
            } 
        }

        //同时仅播放单个角色语音，后续语音不可打断
        void OnVoiceLoadCompleted(int soundId, AudioClip clip)
        {
            // A failed load is ignored, and the reference for the previously playing voice stays
            // held.
            if (clip == null)
            {
                return;
            }

            // The setting data is fetched from SettingCtrl on first use and cached; its areaCode
            // selects the voice folder suffix.
            if (settingData == null)
            {
                settingData = Facade.GetCtrl<SettingCtrl>().data;
            }
            string area = areaCode[settingData.areaCode];
            //语音释放上个剩余资源
            if (playingSoundIdVoice > 0) {
                // Releases the previous voice using the current area suffix, so the path matches
                // the one it was counted under only if the area setting has not changed since.
                string path = string.Format("Sound/Voice{0}/{1}.ogg", area, playingSoundIdVoice);
                AssetMgrProxy.Instance.DecreaseReferenceCount(path);
            }

            SoundEffectInfo info;
            // Without info nothing plays and playingSoundIdVoice becomes 0, so the reference
            // released above is not released again later.
            if (soundDic.TryGetValue(soundId, out info))
            {
                this.voicePlayer.Play(clip, info);
                AssetMgrProxy.Instance.IncreaseReferenceCount(String.Format("Sound/Voice{0}/{1}.ogg", area, soundId));
                playingSoundIdVoice = soundId;
            }
            else
            {
                playingSoundIdVoice = 0;
            }
        }

        public void PlayVoice(int soundId, bool isForce = false)
        {
            // Voices are skipped entirely when BaseUtils.IsEu() is true.
            if (soundId == 0) {
                return; 
            }

            //欧洲的Voice静音
            if (BaseUtils.IsEu())
            {
                return;
            }

            if (Define.USE_WEB_AUDIO == true)
            {
                if (voiceWebPlayer.isMute == true)
                {
                    return;
                }
                //连续播放旧的挂掉(语音需要平稳播放不能切割其他的声效)
                long timenow = Utils.GetTimeInMillisecond();
                // A new voice is rejected while the previous accepted one is within the keep
                // window. With voiceNextTime 3 and voiceTime 10000, a call at 12500 ms is rejected
                // (2500 <= 3000), while one at 13001 passes. voiceTime moves only on acceptance.
                if (timenow - voiceTime <= voiceNextTime * 1000)
                {
                    return;
                }
                // On the web path the window restarts even when the id turns out to have no info
                // and nothing plays.
                voiceTime = timenow;
                SoundEffectInfo info;
                if (soundDic.TryGetValue(soundId, out info))
                {
                    string url = gameContext.GetRemoteUrl(string.Format("sound$voice${0}.mp3", soundId));
                    voiceWebPlayer.Play(url, false, info);
                }
            }
            else
            {
                if (voicePlayer.isMute == true)
                {
                    return;
                }

                //连续播放旧的挂掉(语音需要平稳播放不能切割其他的声效)
                long timenow = Utils.GetTimeInMillisecond();
                if (timenow - voiceTime <= voiceNextTime * 1000)
                {
                    return;
                }
                voiceTime = timenow;
                // A voice still loading is abandoned in favor of this one; playback itself happens
                // in OnVoiceLoadCompleted.
                if (voiceLoader != null)
                {
                    voiceLoader.DeleteMe();
                    voiceLoader = null;
                }
                //读取成功执行
                Action<int, AudioClip> loadSucces = (int a, AudioClip clip) => {
                    voiceLoading = false;
                    OnVoiceLoadCompleted(a, clip);
                };
                voiceLoading = true;
                voiceLoader = new SoundLoader(soundId, loadSucces, AudioSourceType.VOICE);
            }
        }

        public bool IsVoicePlaying()
        {
            // Within the keep window after an accepted PlayVoice this returns true whether or not
            // audio is actually playing. After the window it reports loading or real playback.
            long timenow = Utils.GetTimeInMillisecond();
            if (timenow - voiceTime <= voiceNextTime * 1000)
            {
                return true;
            }
            if (Define.USE_WEB_AUDIO == true)
            {
                WXAudioContext audioSource = voiceWebPlayer.audioSource;
                if (audioSource == null)
                {
                    return false;
                }
                return audioSource.IsPlaying();
            }
            else
            {
                if (voiceLoading == true) {
                    return true;
                }
                AudioSource audioSource = voicePlayer.audioSource;
                if (audioSource == null)
                {
                    return false;
                }
                return audioSource.isPlaying;
            }
        }
        
        public void Stop(long inPlayerId, int soundId)
        {
            if (inPlayerId == NULL_PLAYER)
            {
                return;
            }
            // Web sounds are disposed and flagged isDispose, so the pause and volume loops skip
            // them afterwards.
            if (Define.USE_WEB_AUDIO == true)
            {
                SoundWebInfo audioSource;
                
                if (dictAudioWeb.TryGetValue(inPlayerId, out audioSource)) {
                    audioSource.soundctx.Dispose();
                    audioSource.isDispose = true;
                }
            }
            else
            {
                AudioSource audioSource;
                if (dictAudio.TryGetValue(inPlayerId, out audioSource))
                {
                    // Uses Unity's overloaded bool test, which is false for a destroyed source as
                    // well as null. Clearing loop before Stop keeps the source from being treated
                    // as a loop afterwards.
                    if (audioSource)
                    {
                        audioSource.loop = false;
                        audioSource.Stop();
                    }
                    
                }
            }
        }

        /// <summary>
        /// Web sounds stop at once. On the Unity path, a looped id with a loopCounter entry is
        /// counted down and faded out only when the count reaches 0; ids without an entry stop
        /// immediately.
        /// </summary>
        public void StopSkill(long inPlayerId, int soundId, float exitTime)
        {
            if (inPlayerId == NULL_PLAYER)
            {
                return;
            }
            if (Define.USE_WEB_AUDIO == true)
            {
                Stop(inPlayerId, soundId);
            }
            else
            {
                AudioSource audioSource;
                if (dictAudio.TryGetValue(inPlayerId, out audioSource))
                {
                    SoundLoopSetting loopSetting;
                    if(skillLoopPlayer.loopCounter.TryGetValue(soundId, out loopSetting))
                    {
                        int currCounter = loopSetting.counter;
                        //减了之后是0说明不用再播放了
                        if (currCounter > 0)
                        {
                            --currCounter;
                        }
                        else
                        {
                            currCounter = 0;
                        }
                        loopSetting.counter = currCounter;
                        if (currCounter == 0)
                        {
                            //不用继续播放了表示要停止
                            loopSetting.mode = LoopCountMode.Exiting;                      
                            // Update fades the loop from this saved volume down to 0 and stops it
                            // when exitTime runs out.
                            loopSetting.exitTime = exitTime;
                            loopSetting.volume = audioSource.volume;
                        }
                    }
                    else
                    {
                        Stop(inPlayerId, soundId);
                    }
                }
            }
        }

        public void StopSkill(long inPlayerId, int soundId)
        {
            // Uses the default LoopSkillExitTime fade of 0.5 s.
            StopSkill(inPlayerId, soundId, LoopSkillExitTime);
        }

        public void ClearAllSound()
        {
            // Stops only skill sounds; UI, voice and BGM keep playing.
            if (Define.USE_WEB_AUDIO == true)
            {
                for (int i = 0; i < skillWebPlayer.playerList.Count; i++)
                {
                    skillWebPlayer.playerList[i].soundctx.Dispose();
                    skillWebPlayer.playerList[i].isDispose = true;
                }
            }
            else
            {
                for (int i = 0; i < skillPlayer.playerList.Count; i++)
                {
                    AudioSource audio = skillPlayer.playerList[i];
                    if (audio != null)
                    {
                        audio.Stop();
                    }
                }
                for (int i = 0; i < skillLoopPlayer.playerList.Count; i++)
                {
                    AudioSource audio = skillLoopPlayer.playerList[i];
                    if (audio != null)
                    {
                        audio.loop = false;
                        audio.Stop();
                    } 
                } 
                // Clearing the counters drops any pending exit fades, since Update walks only the
                // entries left in loopCounter.
                skillLoopPlayer.loopCounter.Clear();
            }
        }

        public void SetAllValue(float value)
        {
            // Sets the effect channels only; BGM volume is set separately through SetAllSound.
            if (Define.USE_WEB_AUDIO == true)
            {
                uiWebPlayer.SetVolume(value);
                voiceWebPlayer.SetVolume(value);
                skillWebPlayer.SetVolume(value);
            }
            else
            {
                uiPlayer.SetVolume(value);
                voicePlayer.SetVolume(value);
                skillPlayer.SetVolume(value);
                spPlayer.SetVolume(value);
                uiLoopPlayer.SetVolume(value);
                skillLoopPlayer.SetVolume(value);
            }
        }

        public void SetAllSound(float value)
        {
            SoundEffectInfo info;
            // The BGM volume is the configured percentage times value. On the Unity path a random
            // whole percentage in [min, max] is drawn, with + 1 because the int Random.Range
            // excludes its upper bound. With min 60, max 80 and value 0.5, the result lies between
            // 0.30 and 0.40. An unknown BGM uses 1 × value.
            bool ok = soundDic.TryGetValue(BGM_Id, out info);
            float bgmVolume = 1;
            if (ok)
            {
                if (Define.USE_WEB_AUDIO == true)
                {
                    bgmVolume = info.sound_volme_max * 0.01f;
                }
                else
                {
                    bgmVolume = UnityEngine.Random.Range(info.sound_volme_min, info.sound_volme_max + 1) * 0.01f;
                }
            }

            float setting = bgmVolume * value;

            if (Define.USE_WEB_AUDIO == true || Define.USE_WEB_BGM == true)
            {
                bgmWebPlayer.SetVolume(setting); 
            }
            else
            {
                bgmPlayer.SetVolume(setting);
            }
        }

        public void SetMusicIsCan(bool bo)
        {
            // The mute flag is changed before stopping or replaying. Otherwise PlayBGM would see
            // the channel still muted and only record the id.
            if (Define.USE_WEB_AUDIO == true || Define.USE_WEB_BGM == true)
            {
                bgmWebPlayer.SetMute(!bo); 
            }
            else
            {
                bgmPlayer.SetMute(!bo);
            }
            if (bo == false)
            {
                // StopBGM resets BGM_Id to 0, so the later PlayBGM(MuteBgm_Id) is not dropped as a
                // repeat of the same id.
                StopBGM();
            }
            else
            {
                PlayBGM(MuteBgm_Id);
            }
        }

        public void SetAudioIsCan(bool bo)
        {
            // Mutes or unmutes every non-BGM channel. Disabling also stops what is currently
            // playing; enabling resumes nothing.
            if (Define.USE_WEB_AUDIO == true)
            {
                uiWebPlayer.SetMute(!bo);
                skillWebPlayer.SetMute(!bo);
                voiceWebPlayer.SetMute(!bo);
                if (bo == false)
                {
                    uiWebPlayer.Stop();
                    skillWebPlayer.Stop();
                    voiceWebPlayer.Stop();
                    voiceWebPlayer.Dispose();
                    uiWebPlayer.Dispose();
                    skillWebPlayer.Dispose();
                }
            }
            else
            {
                uiPlayer.SetMute(!bo);
                uiLoopPlayer.SetMute(!bo);
                skillPlayer.SetMute(!bo);
                spPlayer.SetMute(!bo);
                skillLoopPlayer.SetMute(!bo);
                voicePlayer.SetMute(!bo);
                if (bo == false)
                {
                    uiPlayer.Stop();
                    uiLoopPlayer.Stop();
                    skillPlayer.Stop();
                    spPlayer.Stop();
                    skillLoopPlayer.Stop();
                    voicePlayer.Stop();
                }
            } 
        }

        public void AddBgmVolmeSetting(float startVolme, float endVolme, float time, Action callback)
        {
            // Arms a linear BGM fade that Update runs on the Unity path. From 0.2 to 0.8 over 0.3
            // s with 0.1 s frames, the volume steps to 0.4, 0.6 and 0.8, and then the callback
            // fires once.
            BgmSetting.start_volme = startVolme;
            BgmSetting.end_volme  = endVolme;
            BgmSetting.time = time;
            BgmSetting.now_time = 0;
            BgmSetting.isok = false;
            BgmSetting.callback = callback;
        }

        /// <summary>
        /// Pause mode lowers BGM by pauseVolme and pauses skill sounds. Leaving it resumes them and
        /// fades BGM back to the saved volume over 0.3 s, or restores web BGM to it at once. The pauseModel flag keeps repeat calls
        /// from stacking the drop or overwriting oldVolume.
        /// </summary>
        public void SetPauseVolmeModel(bool isOpen)
        {
            if (Define.USE_WEB_AUDIO == true || Define.USE_WEB_BGM == true)
            {
                if (isOpen == true)
                {
                    if (bgmWebPlayer.pauseModel == false)
                    {
                        bgmWebPlayer.pauseModel = true;
                        // The current volume is saved before the pause drop, so leaving pause mode
                        // restores the level from just before it started.
                        bgmWebPlayer.oldVolume = bgmWebPlayer.audioSource.GetVolume();
                        bgmWebPlayer.audioSource.SetVolume(bgmWebPlayer.oldVolume - bgmWebPlayer.pauseVolme);

                        // Only live web skill sounds are paused. Setting pauseModel on
                        // skillWebPlayer also makes PlaySkill refuse new ones until pause mode
                        // ends.
                        for (int i = 0; i < skillWebPlayer.playerList.Count; i++)
                        {
                            var audio = skillWebPlayer.playerList[i];
                            if (audio != null 
                                && audio.isDispose == false)
                            {
                                audio.soundctx.Pause();
                            }
                        }
                        skillWebPlayer.pauseModel = true;
                    }
                }
                else
                {
                    if (bgmWebPlayer.pauseModel == true)
                    {
                        for (int i = 0; i < skillWebPlayer.playerList.Count; i++)
                        {
                            var audio = skillWebPlayer.playerList[i];
                            if (audio != null
                                && audio.isDispose == false)
                            {
                                audio.soundctx.Play();
                            }
                        } 
                        skillWebPlayer.pauseModel = false;

                        bgmWebPlayer.pauseModel = false;
                        bgmWebPlayer.audioSource.SetVolume(bgmWebPlayer.oldVolume);
                    }
                }
            }
            else
            {
                if (isOpen == true)
                {
                    if (bgmPlayer.pauseModel == false)
                    {
                        bgmPlayer.pauseModel = true;
                        bgmPlayer.oldVolume = bgmPlayer.audioSource.volume;
                        bgmPlayer.audioSource.volume = bgmPlayer.oldVolume - bgmPlayer.pauseVolme;
                        // Both one-shot and looped skill players are paused, while UI and voice
                        // sources keep playing.
                        for (int i = 0; i < skillPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = skillPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.Pause();
                            }
                        }
                        skillPlayer.pauseModel = true;
                        for (int i = 0; i < skillLoopPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = skillLoopPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.Pause();
                            }
                        }
                        skillLoopPlayer.pauseModel = true;
                    }
                }
                else
                {
                    if (bgmPlayer.pauseModel == true)
                    {
                        for (int i = 0; i < skillPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = skillPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.UnPause();
                            }
                        }
                        skillPlayer.pauseModel = false;

                        for (int i = 0; i < skillLoopPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = skillLoopPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.UnPause();
                            }
                        }
                        skillLoopPlayer.pauseModel = false;

                        bgmPlayer.pauseModel = false;
                        // Fades from the current volume, which may have been changed meanwhile,
                        // back to oldVolume over 0.3 s through Update.
                        AddBgmVolmeSetting(bgmPlayer.audioSource.volume, bgmPlayer.oldVolume, 0.3f, null);
                    }
                }
            } 
        }
        public void SetSkillIsCan(bool bo)
        {
            // Acts only while the global audioOn setting is 1; otherwise the skill mute flags stay
            // unchanged. Current skill sounds are stopped whichever value bo has.
            if (Facade.GetCtrl<SettingCtrl>().data.audioOn == 1)
            { 
                if (Define.USE_WEB_AUDIO == true)
                {
                    skillWebPlayer.SetMute(!bo);
                    skillWebPlayer.Stop();
                    skillWebPlayer.Dispose();
                }
                else
                {
                    skillPlayer.SetMute(!bo);
                    skillLoopPlayer.SetMute(!bo);
                    skillPlayer.Stop();
                    skillLoopPlayer.Stop();
                }
            }
        }

        public void Update(float deltatime)
        {
            // Frames with zero delta do nothing, so fades, volume lowering and loop exits do not
            // advance.
            if (deltatime == 0)
            {
                return;
            }

            // Any exception is logged here and not passed on to CSUpdater.
            try {
                //产生bgm自动降低
                if (Define.USE_WEB_AUDIO == true)
                {
                    // The drop is applied once when a voice starts playing. BGM, UI and skill web
                    // sounds are multiplied by VolmeDownPre, so with 0.5 a 0.8 source becomes 0.4.
                    if (VolmeDown == false 
                        && voiceWebPlayer.audioSource != null 
                        && voiceWebPlayer.audioSource.IsPlaying())
                    {
                        VolmeDown = true;
                        VolmeCtrlNum = VolmeDownPre;
                        bgmWebPlayer.audioSource.SetVolume(bgmWebPlayer.audioSource.GetVolume() * VolmeCtrlNum);

                        for (int i = 0; i < uiWebPlayer.playerList.Count; i++)
                        {
                            SoundWebInfo audioWebInfo = uiWebPlayer.playerList[i];
                            if (audioWebInfo != null && 
                                audioWebInfo.isDispose == false)
                            {
                                var soundctx = audioWebInfo.soundctx;
                                soundctx.SetVolume(soundctx.GetVolume() * VolmeCtrlNum);
                            }
                        }
                        for (int i = 0; i < skillWebPlayer.playerList.Count; i++)
                        {
                            SoundWebInfo audioWebInfo = skillWebPlayer.playerList[i];
                            if (audioWebInfo != null &&
                                audioWebInfo.isDispose == false)
                            {
                                var soundctx = audioWebInfo.soundctx;
                                soundctx.SetVolume(soundctx.GetVolume() * VolmeCtrlNum);
                            }
                        }
                    }
                    //语音播放完成
                    if (VolmeDown == true 
                        && voiceWebPlayer.audioSource != null
                        && !voiceWebPlayer.audioSource.IsPlaying())
                    {
                        VolmeDown = false;
                        bgmWebPlayer.audioSource.SetVolume(bgmWebPlayer.audioSource.GetVolume() / VolmeCtrlNum);

                        for (int i = 0; i < uiWebPlayer.playerList.Count; i++)
                        {
                            SoundWebInfo audioWebInfo = uiWebPlayer.playerList[i];
                            if (audioWebInfo != null &&
                                audioWebInfo.isDispose == false)
                            {
                                var soundctx = audioWebInfo.soundctx;
                                soundctx.SetVolume(soundctx.GetVolume() / VolmeCtrlNum);
                            }
                        }
                        for (int i = 0; i < skillWebPlayer.playerList.Count; i++)
                        {
                            SoundWebInfo audioWebInfo = skillWebPlayer.playerList[i];
                            if (audioWebInfo != null &&
                                audioWebInfo.isDispose == false)
                            {
                                var soundctx = audioWebInfo.soundctx;
                                soundctx.SetVolume(soundctx.GetVolume() / VolmeCtrlNum);
                            }
                        }

                        VolmeCtrlNum = 1;
                        
                    }
                }
                else
                {
                    // Linear fade: now_time grows by deltatime but is clamped to time. The volume
                    // is start + (end − start) × now_time / time, and isok turns true once
                    // now_time reaches time.
                    if (BgmSetting != null && BgmSetting.audioSource != null && BgmSetting.isok == false)
                    {
                        var bgmSetting = BgmSetting;
                        float AllJuli = (bgmSetting.end_volme - bgmSetting.start_volme);
                        bgmSetting.now_time = Mathf.Min(bgmSetting.now_time + deltatime, bgmSetting.time);
                        float juli = AllJuli * bgmSetting.now_time / bgmSetting.time;
                        if (bgmSetting.audioSource != null)
                        {
                            bgmSetting.audioSource.volume = bgmSetting.start_volme + juli;
                        }
                        bgmSetting.isok = bgmSetting.now_time >= bgmSetting.time;
                        if (bgmSetting.isok && bgmSetting.callback != null)
                        {
                            bgmSetting.callback();
                        }
                    }

                    //产生bgm自动降低（注意bgm品控配置会产生高低不对等所以全部下1）
                    if (VolmeDown == false && voicePlayer.audioSource != null && voicePlayer.audioSource.isPlaying)
                    {
                        // The Unity-path drop covers BGM (web BGM when USE_WEB_BGM), uiPlayer,
                        // skillPlayer and skillLoopPlayer; spPlayer and uiLoopPlayer are left as
                        // they are.
                        VolmeDown = true;
                        VolmeCtrlNum = VolmeDownPre;
                        if (Define.USE_WEB_BGM == true)
                        {
                            bgmWebPlayer.audioSource.SetVolume(bgmWebPlayer.audioSource.GetVolume() * VolmeCtrlNum);
                        }
                        else
                        {
                            bgmPlayer.audioSource.volume = bgmPlayer.audioSource.volume * VolmeCtrlNum;
                        }
                        
                        for (int i = 0; i < uiPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = uiPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.volume = audio.volume * VolmeCtrlNum;
                            }
                        } 
                        for (int i = 0; i < skillPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = skillPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.volume = audio.volume * VolmeCtrlNum;
                            }
                        }
                        for (int i = 0; i < skillLoopPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = skillLoopPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.volume = audio.volume * VolmeCtrlNum;
                            }
                        }
                    }
                    //语音播放完成
                    if (VolmeDown == true && voicePlayer.audioSource != null && !voicePlayer.audioSource.isPlaying)
                    {
                        // Restores by dividing by the factor applied at the start of the voice,
                        // then resets the factor to 1.
                        VolmeDown = false;
                        if (Define.USE_WEB_BGM == true)
                        {
                            bgmWebPlayer.audioSource.SetVolume(bgmWebPlayer.audioSource.GetVolume() / VolmeCtrlNum);
                        }
                        else
                        {
                            bgmPlayer.audioSource.volume = bgmPlayer.audioSource.volume / VolmeCtrlNum;
                        }

                        for (int i = 0; i < uiPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = uiPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.volume = audio.volume / VolmeCtrlNum;
                            }
                        }
                        for (int i = 0; i < skillPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = skillPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.volume = audio.volume / VolmeCtrlNum;
                            }
                        }
                        for (int i = 0; i < skillLoopPlayer.playerList.Count; i++)
                        {
                            AudioSource audio = skillLoopPlayer.playerList[i];
                            if (audio != null)
                            {
                                audio.volume = audio.volume / VolmeCtrlNum;
                            }
                        }
                        VolmeCtrlNum = 1;
                    }

                    // Exiting loops fade out by the ratio exitTime / LoopSkillExitTime. With the
                    // default 0.5 s and a saved volume of 0.8, after 0.2 s exitTime is 0.3 and the
                    // volume is 0.48. At or below 0, the loop is silenced, stopped and set back to
                    // Normal.
                    foreach (var DictionaryEntry in skillLoopPlayer.loopCounter)
                    {
                        SoundLoopSetting loopSetting = DictionaryEntry.Value;
                        if (loopSetting != null )
                        {
                            if (loopSetting.player != null && loopSetting.mode == LoopCountMode.Exiting)
                            {
                                loopSetting.exitTime -= deltatime;
                                if (loopSetting.exitTime > 0)
                                {
                                    float volume = loopSetting.exitTime / LoopSkillExitTime;
                                    loopSetting.player.volume = loopSetting.volume * volume;
                                }
                                else
                                {
                                    //停止播放
                                    loopSetting.exitTime = 0;
                                    loopSetting.mode = LoopCountMode.Normal;
                                    loopSetting.player.volume = 0;
                                    loopSetting.player.loop = false;
                                    loopSetting.player.Stop();
                                }
                            }
                            
                        }
                    }
                }
            } catch (Exception ex) {
                UnityEngine.Debug.LogError("CSSoundManager Update报错[" + ex.Message + "]");  
                UnityEngine.Debug.LogException(ex);
            }
        }
        #region 配置
        /// <summary>
        /// Filled from SettingCtrl on the first completed voice load; its areaCode indexes areaCode
        /// to build voice reference-count paths.
        /// </summary>
        public SettingData settingData;
        #endregion
    }

    

}
