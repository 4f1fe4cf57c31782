/*
 * Lets Lua script drive battles from C#. The class carries CustomLuaClass, and several of its
 * methods take LuaTable arguments. A single instance records the runtime platform when it is
 * built. Initialize then copies settings from the Lua Define and KvData tables, builds every
 * module facade, initializes the battle facade, caches the battle and entity proxies and builds an
 * off-screen mask camera. Most other methods pass one call on to a controller or proxy found
 * through Facade, or read and write static BattleDefine fields. Methods that use the cached
 * proxies, battleFacade or the mask camera dereference them without checks, so Initialize must run
 * before them.
 */
using Game.Asset;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;
using LuaInterface;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Facade = Game.Bussiness.Facade;

/// <summary>
/// The constructor is private, so the static Instance field is the one way to reach an object of
/// this class.
/// </summary>
[CustomLuaClass]
public class CSBattleEntrance
{
    /// <summary>
    /// This is built when the type is first touched, so the platform detection in the constructor
    /// runs before anyone can call Initialize.
    /// </summary>
    public static CSBattleEntrance Instance = new CSBattleEntrance();

    /// <summary>
    /// The Type object is cached once for the reflective BattleDefine getters and setters below.
    /// </summary>
    private static Type typeofBattleDefine = typeof(BattleDefine);

    /// <summary>
    /// Guards the one-time part of Initialize. It is set before that work starts, so a second call
    /// returns early even if it arrives while the first call is still running.
    /// </summary>
    private bool isInitialize;

    /// <summary>
    /// Created in Initialize and used directly by NotifyEvent-based helpers such as
    /// ChangeBattleDebugViewActive and ReturnHeartBeat, with no null check.
    /// </summary>
    private BattleFacade battleFacade;

    /// <summary>
    /// Fetched once in Initialize after Facade.InitModuleComplete. IsBattle, GetAllOpFrame and
    /// similar methods dereference it directly.
    /// </summary>
    private BattleProxy battleProxy;

    /// <summary>
    /// Cached entity proxy. GetEntityBattleEntityProxy, ClearAllMonster, DisableAllSkills,
    /// UpdateAllMainUISceneMat, SetEntitySilence and CheckSmartGrid all read it without a null
    /// check.
    /// </summary>
    private BattleEntityProxy battleEntityProxy;

    /// <summary>
    /// 已经初始化完成(UI加载完毕、数据创建完毕)
    /// </summary>
    /// <value><c>true</c> if is battle initialize finish; otherwise, <c>false</c>.</value>
    public bool isBattleInitializeFinish = false;

    /// <summary>
    /// Created on the first ChangeTemplateDebugViewActive call and then kept, so later calls toggle
    /// the same view.
    /// </summary>
    private BattleTemplateDebugView battleTemplateDebugView;

    /// <summary>
    /// InitImageMask builds the camera, canvas and scaler once. CreateImageMask sets maskImageRt
    /// and maskImageTransform, and DestoryImageMask clears them again.
    /// </summary>
    private Camera maskImageCamera;
    private Canvas canvasImageMask;
    private UnityEngine.UI.CanvasScaler canvasScalerImageMask;
    private GameObject maskImageCamObj;
    private RenderTexture maskImageRt;
    private Transform maskImageTransform;

    private GameContext ctx = GameContext.GetInstance();

    /// <summary>
    /// Captures the folder and the file name without its extension. For example,
    /// "Textures/Icon/Single/skill/fire.png" gives group 1 "skill" and group 2 "fire". A path with
    /// another subfolder level or another extension does not match.
    /// </summary>
    private string MatchString = "^Textures/Icon/Single/([^/]+)/([^/]+)\\.png$";

    private CSBattleEntrance()
    {
        // Only these seven platforms are copied into KvData.platform; on any other platform the
        // field keeps whatever value it already had.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            KvData.platform = RuntimePlatform.WindowsEditor;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            KvData.platform = RuntimePlatform.Android;
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            KvData.platform = RuntimePlatform.WindowsPlayer;
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            KvData.platform = RuntimePlatform.IPhonePlayer;
        }
        else if (Application.platform == RuntimePlatform.OSXEditor)
        {
            KvData.platform = RuntimePlatform.OSXEditor;
        }
        else if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            KvData.platform = RuntimePlatform.OSXPlayer;
        }
        else if (Application.platform == RuntimePlatform.WebGLPlayer)
        {
            KvData.platform = RuntimePlatform.WebGLPlayer;
        }
    }

    #region CSBattleEntrance进出战斗相关接口------------------------------------------------------------------------------------------------------

    /// <summary>
    /// 初始化CSBattleEntrance
    /// </summary>
    public void Initialize()
    {
        PrintUtils.Log("CSBattleEntrance Initialize");
        // Finish:安卓蒙皮权重设置为4导致的花屏，修改为2。（支持所有角色10蒙皮/格子超出面片）
        QualitySettings.skinWeights = SkinWeights.TwoBones;
        // The skin-weight setting above runs on every call. Everything below runs once per
        // process.
        if (this.isInitialize == true)
        {
            return;
        }
        this.isInitialize = true;
        // PrintUtils calls this delegate when it logs, so each log line shows
        // BattleDefine.logicFrame at that moment rather than the frame at startup.
        PrintUtils.getLogicFrame = delegate ()
        {
            return BattleDefine.logicFrame;
        };

        // DT is initialized first. Its tables are read later by GetMissionNpcList,
        // GetGuildChallengeNpcList and the ParseTable methods.
        DT.Initialize();

        CSModuleManager.Instance.Activate();

        // Needs the Lua state to already hold Define and KvData tables. If it fails, the error is
        // logged and Initialize carries on with whatever values were copied before the failure.
        this.BindLuaGlobal();

        // Proxy和Ctrl会自动加入Facade

        // Arena模块
        // Charge模块
        // Common模块
        // Cooperate模块
        // Dungeon模块
        // Hero模块
        // Login模块
        // MainUI模块
        new ArenaFacade();
        new ChargeFacade();
        new CommonFacade();
        new CooperateFacade();
        new DungeonFacade();
        new HeroFacade();
        new LoginFacade();
        new MainUIFacade();
        // 战斗时使用到的
        new ChatFacade();
        new MissionFacade();
        new PlayerGuideFacade();
        new SettingFacade();
        new TalentFacade();
        new TerritoryFacade();
        new TowerFacade();
        new SpriteIconManager();

        // Kept in a field for the NotifyEvent calls made by this class. It is built after the
        // other facades and initialized only after InitModuleComplete.
        this.battleFacade = new BattleFacade();

        // Runs after every facade above has been constructed, and before battleFacade.Initialize
        // and the proxy lookups below.
        Facade.InitModuleComplete();

        this.battleFacade.Initialize();

        // The null checks make these lookups happen once; the proxies stay cached for the life of
        // the singleton.
        if (this.battleProxy == null)
        {
            this.battleProxy = Facade.GetProxy<BattleProxy>();
        }

        if (this.battleEntityProxy == null)
        {
            this.battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
        }

        // Set before InitImageMask, so the flag reads true even if building the mask camera
        // throws.
        this.isBattleInitializeFinish = true;

        // InitImageMask reads ctx.CanvasContainer's Canvas, so the game's canvas container must
        // exist by this point.
        this.InitImageMask();
    }

    /// <summary>
    /// LuaCSBridge.cs有一个GetAllScript()方法
    /// 使用CustomBindLuaClassAttribute特性来控制哪些类不向Lua导出（默认Public、protected类型都会导出）
    /// </summary>
    private void BindLuaGlobal()
    {
        // The start time is taken so the final log can report how many milliseconds the whole copy
        // took.
        long started = Utils.GetTimeInMillisecond();
        try
        {
            // The cast throws if the Lua global is not a table. For values, Convert.ToBoolean,
            // ToSingle and ToInt32 give false or 0 for a null object, so an entry that reads back
            // as null becomes false or 0 rather than throwing.
            LuaTable definetable = (LuaTable)GameContext.GetInstance().LuaState["Define"];

            Define.IS_ICEWORLD = Convert.ToBoolean(definetable["IS_ICEWORLD"]);
            // InvariantCulture makes string values such as "1.5" parse with a dot decimal
            // separator, whatever the device locale.
            Define.WIDTH = Convert.ToSingle(definetable["WIDTH"], CultureInfo.InvariantCulture);
            Define.HEIGHT = Convert.ToSingle(definetable["HEIGHT"], CultureInfo.InvariantCulture);
            Define.ADAPTER_HEIGHT = Convert.ToSingle(definetable["ADAPTER_HEIGHT"], CultureInfo.InvariantCulture);
            Define.USE_WEB_AUDIO = Convert.ToBoolean(definetable["USE_WEB_AUDIO"]);
            Define.USE_WEB_BGM = Convert.ToBoolean(definetable["USE_WEB_BGM"]);
            Define.USE_NOFLIPNPC = Convert.ToBoolean(definetable["USE_NOFLIPNPC"]);
            Define.USE_SINGLE_SPINE_ANIM = Convert.ToBoolean(definetable["USE_SINGLE_SPINE_ANIM"]);
            Define.USE_BATTLESPINE_POOL = Convert.ToBoolean(definetable["USE_BATTLESPINE_POOL"]);
            Define.USE_RUNTIME_LEVELGATE = Convert.ToBoolean(definetable["USE_RUNTIME_LEVELGATE"]);

            LuaTable kvdatatable = (LuaTable)GameContext.GetInstance().LuaState["KvData"];

            KvData.screenWidth = Convert.ToInt32(kvdatatable["screenWidth"]);
            KvData.screenHeight = Convert.ToInt32(kvdatatable["screenHeight"]);
            KvData.isEmulator = Convert.ToBoolean(kvdatatable["isEmulator"]);
            KvData.supportNotch = Convert.ToBoolean(kvdatatable["supportNotch"]);
            KvData.notchHeight = Convert.ToInt32(kvdatatable["notchHeight"]);
            KvData.canShowBattleGm = Convert.ToBoolean(kvdatatable["canShowBattleGm"]);
            KvData.DefaultWeaponId = Convert.ToInt32(kvdatatable["DefaultWeaponId"]);
            KvData.DefaultBattleWeaponId = Convert.ToInt32(kvdatatable["DefaultBattleWeaponId"]);
            KvData.WebIos = Convert.ToBoolean(kvdatatable["WebIos"]);


            // Only this key is checked for null. When it is absent,
            // BattleDefine.isDoubleCheckCoopFinish keeps its current value and an error is logged,
            // instead of quietly becoming false.
            if (kvdatatable["isDoubleCheckCoopFinish"] != null)
            {
                BattleDefine.isDoubleCheckCoopFinish = Convert.ToBoolean(kvdatatable["isDoubleCheckCoopFinish"]);
            }
            else
            {
                Debug.LogErrorFormat("需要检查Lua的BattleDefine是否有isDoubleCheckCoopFinish");
            }
            // This is the elapsed time in milliseconds, printed at the end of the log line
            // together with the notch and screen values just copied.
            long endTime = Utils.GetTimeInMillisecond() - started;
            Debug.LogFormat("是否支持刘海.{0},刘海高度.{1},屏幕宽度.{2},高度.{3},画布width.{4},height.{5},WebIos:{6},elapseTime:{7}", 
                KvData.supportNotch, KvData.notchHeight,
                KvData.screenWidth, KvData.screenHeight,
                Define.SCREEN_WIDTH, Define.SCREEN_HEIGHT, KvData.WebIos, endTime);
        }
        catch (Exception e)
        {
            // Any exception stops the remaining assignments. Fields already copied keep their new
            // values and the exception is not rethrown.
            Debug.LogException(e);
            Debug.LogErrorFormat("BindLuaGlobal时发生错误[{0}]", e.Message);
        }
    }

    /// <summary>
    /// 构建EntityInfo的信息
    /// </summary>
    public void BuildEntityInfo(string info)
    {

        // The string goes to EntityInfoManager unchanged. What it parses is read later through
        // EntityInfoAllLoading, IsSpine, GetEntityInfo and GetMainUIScene.
        EntityInfoManager.Instance.Parse(info);
    }

    /// <summary>
    /// 在战斗预加载完成后，如果中途取消了此次战斗，则取消预加载（目前只有在模型载入时才可以取消）
    /// </summary>
    public void CancelOperate()
    {
    }

    /// <summary>
    /// 只读取当前关卡相关信息
    /// </summary>
    public void LoadCache()
    {
        // Each preload wrapper below looks up BattlePreLoadCtrl through Facade on every call
        // rather than caching it.
        Facade.GetCtrl<BattlePreLoadCtrl>().LoadCache();
    }

    /// <summary>
    /// 检查资源下载和加载情况是否都完成
    /// </summary>
    /// <returns><c>true</c>, if all completed was checked, <c>false</c> otherwise.</returns>
    public bool CheckAllCompleted()
    {
        return Facade.GetCtrl<BattlePreLoadCtrl>().CheckAllCompleted();
    }

    /// <summary>
    /// 检测资源是否下载完成
    /// </summary>
    /// <returns><c>true</c> if this instance check download completed; otherwise, <c>false</c>.</returns>
    public bool CheckDownloadCompleted()
    {
        return Facade.GetCtrl<BattlePreLoadCtrl>().CheckDownloadCompleted();
    }


    /// <summary>
    /// 获取载入进度
    /// </summary>
    public float GetLoadingProgress()
    {
        return Facade.GetCtrl<BattlePreLoadCtrl>().GetLoadingProgress();
    }

    /// <summary>
    /// 获取载入进度是否完成
    /// </summary>
    public bool GetLoadingProgressIsComplete()
    {
        // This reads the controller's isComplete field directly, while the other progress wrappers
        // call methods.
        return Facade.GetCtrl<BattlePreLoadCtrl>().isComplete;
    }

    /// <summary>
    /// 获取下载进度
    /// </summary>
    public float GetDownloadProgress()
    {
        return Facade.GetCtrl<BattlePreLoadCtrl>().GetDownloadProgress();
    }

    /// <summary>
    /// 显示战斗技能预览
    /// </summary>
	public void ShowBattleSkillPreview()
    {
        Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().ShowBattleSkillPreview();
    }

    /// <returns>The battle skill preview stand monster id.</returns>
    public int GetBattleSkillPreviewStandMonsterID()
    {
        return Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().GetStandMonsterID();
    }

    /// <summary>
    /// 获取实体
    /// </summary>
    public BattleBaseEntity GetEntityBattleEntityProxy(int entityId)
    {
        // Uses the cached entity proxy, so it throws before Initialize has run. What comes back
        // for an unknown id is decided by BattleEntityProxy.GetEntity.
        return this.battleEntityProxy.GetEntity(entityId);
    }

    /// <summary>
    /// These reflective helpers reach static BattleDefine fields by name, so Lua can read or set
    /// them without a dedicated method. The name has to match a static field on BattleDefine.
    /// </summary>
    public bool HasBattleDefineVar(string name)
    {
        return ClassUtils.HasStaticFieldValue(typeofBattleDefine, name);
    }

    public void SetBattleDefineInt(string name, int value)
    {
        ClassUtils.SetStaticFieldValue(typeofBattleDefine, name, value);
    }

    public void SetBattleDefineBool(string name, bool value)
    {
        ClassUtils.SetStaticFieldValue(typeofBattleDefine, name, value);
    }

    public Transform GetBattleDefineTransform(string name)
    {
        return (Transform)ClassUtils.GetStaticFieldValue(typeofBattleDefine, name);
    }

    public Camera GetBattleDefineCamera(string name)
    {
        return (Camera)ClassUtils.GetStaticFieldValue(typeofBattleDefine, name);
    }

    /// <summary>
    /// Unboxing to bool or int throws InvalidCastException if the field holds another type, and
    /// NullReferenceException if the field value is null.
    /// </summary>
    public bool GetBattleDefineBool(string name)
    {
        return (bool)ClassUtils.GetStaticFieldValue(typeofBattleDefine, name);
    }

    public int GetBattleDefineInt(string name)
    {
        return (int)ClassUtils.GetStaticFieldValue(typeofBattleDefine, name);
    }

    public Texture GetMainUIScene(int index)
    {
        return EntityInfoManager.Instance.GetMainUIScene(index);
    }

    /// <summary>
    /// 移除关卡BOSS
    /// </summary>
	public void RemoveLevelBoss()
    {
        Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().RemoveLevelBoss();
    }

    /// <summary>
    /// 将关卡BOSS召唤到场上
    /// </summary>
	public void SummonLevelBoss()
    {
        Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().SummonLevelBoss();
    }

    /// <summary>
    /// 已经创建（召唤）BOSS
    /// </summary>
    public bool HasBossOrEliteCreated()
    {
        return Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().HasBossOrEliteCreated();
    }

    /// <summary>
    /// 停止技能预览
    /// </summary>
    public void SkillPreviewStop()
    {
        Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().Stop();
    }

    /// <summary>
    /// 隐藏站桩怪物
    /// </summary>
	public void HideStandMonster()
    {
        Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().HideStandMonster();
    }

    public bool IsRunning()
    {
        return Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().IsRunning();
    }

    /// <summary>
    /// 重置英雄,解决英雄大小不对
    /// </summary>
    public void ResetTroop(bool needReParseData)
    {
        Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().ResetTroop(needReParseData);
    }

    /// <summary>
    /// 技能预览开始
    /// </summary>
    public void SkillPreviewStart()
    {
        Facade.GetCtrl<BattleHeroSkillPreviewCtrl>().Start();
    }

    /// <summary>
    /// 第一次战斗（新手引导）
    /// </summary>
    public void SetIsFirstUiBattle(bool isFrist)
    {
        BattleDefine.isFirstUiBattle = isFrist;
    }

    /// <summary>
    /// 是否英雄技能预览
    /// </summary>
    public bool IsHeroSkillPreview()
    {
        return BattleDefine.isHeroSkillPreview;
    }

    /// <summary>
    /// 预加载怪物是否完成
    /// </summary>
    /// <returns><c>true</c> if this instance is pre create monster completed; otherwise, <c>false</c>.</returns>
    public bool IsPreCreateMonsterCompleted()
    {
        // The BattleFacade event handler is expected to write "status" into the dictionary. If
        // nothing handles the event, the result is whatever ConfigUtils.GetParamBool returns for a
        // missing key.
        Dictionary<string, object> ret = new Dictionary<string, object>();
        Facade.GetFacade<BattleFacade>().NotifyEvent("IsPreCreateMonsterCompleted", ret);
        return ConfigUtils.GetParamBool(ret, "status");
    }

    /// <summary>
    /// MainUI战斗初始化是否完成
    /// </summary>
    public bool IsMainuiBattleEnterComplete()
    {
        return BattleDefine.isMainuiBattleEnterComplete;
    }

    /// <summary>
    /// 获取关卡怪物列表
    /// </summary>
    public List<int> GetMissionNpcList(int missionId)
    {
        // Builds a list of distinct monster ids for every gate of the mission. Ids missing from
        // unit data are skipped, and so are categories other than 1 and 4.
        LevelGateInfo[] levelGateData = Facade.GetProxy<BattleConfigProxy>().GetLevelGateData(missionId);
        Dictionary<int, bool> npcRepeat = new Dictionary<int, bool>();
        List<int> npcList = new List<int>();

        foreach (LevelGateInfo gateInfo in levelGateData)
        {
            if (gateInfo.npc_list != null)
            {
                foreach (int[] npcInfo in gateInfo.npc_list)
                {
                    // 怪物id
                    int npcId = npcInfo[0];

                    UnitInfo unitInfo;
                    if (DT.UnitData.data_unit_data.TryGetValue(npcId, out unitInfo))
                    {
                        bool hasValue;
                        bool hasRepeat = npcRepeat.TryGetValue(npcId, out hasValue);

                        // Category 1 ids are appended and category 4 ids are inserted at the
                        // front, so the category 4 ids end up first in reverse encounter order.
                        // For example, the sequence 101(type 1), 202(type 4), 101, 303(type 4),
                        // 404(type 2) gives [303, 202, 101].
                        if (!hasRepeat && unitInfo.unit_category_type == 1)
                        {
                            npcRepeat.Add(npcId, true);
                            npcList.Add(npcId);
                        }
                        else if (!hasRepeat && unitInfo.unit_category_type == 4)
                        {
                            npcRepeat.Add(npcId, true);
                            npcList.Insert(0, npcId);
                        }
                    }
                }
            }
        }
        return npcList;
    }

    /// <summary>
    /// 每关卡第一次进战斗小心心先待机，不能跑动，引导触发后跑动，检查选英雄和
    /// 编制英雄时先禁用技能，不需要再加英雄id的判定
    /// </summary>
    public void DisableAllSkills()
    {
        // The list is borrowed from a pool and handed back after the loop. Only heroes in group
        // player_1 are affected, whichever group the local player is in.
        List<BattleHeroEntity> entitys = FindHeroEntityPool.Get();
        this.battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(BattleDefine.GroupIndex.player_1, entitys);
        foreach (BattleHeroEntity entity in entitys)
        {
            entity.DisableAllSkills();
        }
        FindHeroEntityPool.Release(entitys);
    }

    /// <summary>
    /// 地图Enter开关
    /// </summary>
    public void CameraShowEffectSceneIn()
    {
        CameraUtils.ShowEffectSceneIn();
    }

    /// <summary>
    /// 调整地图Z轴偏移
    /// </summary>
    public void CheckCameraZ(bool flag)
    {
        CameraUtils.CheckCameraZ(flag);
    }

    /// <summary>
    /// 地图Z轴偏移开关
    /// </summary>
    public float GetEntityCameraZ()
    {
        return CameraUtils.GetEntityCameraZ();
    }

    /// <summary>
    /// 获取战斗相机
    /// </summary>
	public Camera GetEntityCamera()
    {
        return BattleDefine.entityCamera;
    }

    /// <summary>
    /// 获取屏幕相机的正交值
    /// </summary>
    public float GetCameraScreenOrthographicSize()
    {
        return CameraUtils.GetScreenOrthographicSize();
    }

    /// <summary>
    /// 设置所有相机的正交值
    /// </summary>
    public void SetCameraAllOrthographicSize(float value)
    {
        CameraUtils.SetAllOrthographicSize(value);
    }

    /// <summary>
    /// 获取战斗UI主Canvas
    /// </summary>
    public UnityEngine.Canvas GetBattleCanvas()
    {
        // Calls GetComponent on every call, and needs BattleDefine.battleCanvas to be assigned.
        return BattleDefine.battleCanvas.GetComponent<UnityEngine.Canvas>();
    }

    /// <summary>
    /// 开始MainUI上的单位移动
    /// </summary>
    public void StartMainUIUnitMove()
    {
        Facade.GetCtrl<BattlePvpCtrl>().StartMainUIUnitMove();
    }

    /// <summary>
    /// 清除所有怪物
    /// </summary>
    public void ClearAllMonster()
    {
        // Monsters from both player_1 and player_2 are first copied into a separate list. This way
        // the FifoMaps are not being enumerated while Die runs on their entries.
        List<BattleBaseEntity> entityList = new List<BattleBaseEntity>();
        FifoMap<int, BattleBaseEntity> m_dictEntitySelf =
                this.battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, BattleDefine.GroupIndex.player_1);
        FifoMap<int, BattleBaseEntity> m_dictEntityEnemy =
                this.battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, BattleDefine.GroupIndex.player_2);
        foreach (FifoMap<int, BattleBaseEntity>.Node item in m_dictEntitySelf.Items())
        {
            entityList.Add(item.Value);
        }
        foreach (FifoMap<int, BattleBaseEntity>.Node item in m_dictEntityEnemy.Items())
        {
            entityList.Add(item.Value);
        }

        // Each monster is deactivated before Die is called on it.
        foreach (BattleBaseEntity item in entityList)
        {
            item.SetActive(false);
            item.Die();
        }
    }

    /// <summary>
    /// PVE（小怪，Boss）强制胜利
    /// </summary>
    public void ForceOverBattle()
    {
        Facade.GetCtrl<BattleOverCtrl>().ForceOverBattle();
    }

    public void SetRunType(int runType)
    {
        // The int is cast straight to the enum, so a number outside the defined RunType values is
        // stored as it is.
        BattleDefine.RUN_TYPE = (BattleDefine.RunType)runType;
    }

    /// <summary>
    /// 进入pve/pvp战斗
    /// </summary>
	public void EnterBattle(string str16502Json)
    {
        // Lua passes JSON text. It is parsed into an Sc16502 object here before BattleEnterCtrl
        // sees it.
        Sc16502 data = DT.ParseSc16502FromJson(str16502Json);
        Facade.GetCtrl<BattleEnterCtrl>().EnterBattle(data);
    }

    /// <summary>
    /// 结算战斗
    /// </summary>
    /// <param name="str16510Json">Str16510 json.</param>
    public void SettleBattleResult(string str16510Json)
    {
        Sc16510 data = DT.ParseSc16510FromJson(str16510Json);
        // Both the parsed object and the original JSON string go to the proxy, with the third
        // argument fixed to false.
        Facade.GetProxy<BattlePvpProxy>().SettleBattleResult(data, str16510Json, false);
    }

    /// <summary>
    /// 协战人赢后查询是否未进入房间
    /// </summary>
    public void CheckCooperateEnter(int battleEnterMaxTime)
    {
        Facade.GetProxy<BattlePvpProxy>().CheckCooperateEnter(battleEnterMaxTime);
    }

    /// <summary>
    /// 战斗中的致命错误,包括Lua脚本异常断言，加载资源出错等
    /// </summary>
    public void BattleFatalError(string error)
    {
        Facade.GetCtrl<BattleErrorCtrl>().BattleFatalError(error, BattleDefine.ErrorReson.Exception);
    }

    /// <summary>
    /// 使用模板战斗
    /// </summary>
    /// <returns><c>true</c>, if use template battle was ised, <c>false</c> otherwise.</returns>
    public bool IsTemplateBattle()
    {
        return Facade.GetCtrl<BattleTemplateCtrl>().isUseTemplateBattle;
    }

    /// <summary>
    /// 技能配置所有模型载入完成,是否已经加载完成
    /// </summary>
    public bool EntityInfoAllLoading()
    {
        return EntityInfoManager.Instance.allLoading;
    }

    /// <summary>
    /// 获取模型的数据
    /// </summary>
    public bool IsSpine(int modelId)
    {
        return EntityInfoManager.Instance.IsSpine(modelId);
    }

    /// <summary>
    /// 获取模型的数据
    /// </summary>
	public EntityInfo GetEntityInfo(int modelId)
    {
        EntityInfo entityInfo;
        if (EntityInfoManager.Instance.dict.TryGetValue(modelId, out entityInfo))
        {
            return entityInfo;
        }
        return null;
    }

    /// <summary>
    /// 缓存
    /// </summary>
	public void CacheSpineAtlas(EntityInfo eneityInfo)
    {
        EntityInfoManager.Instance.CacheSpineAtlas(eneityInfo);
    }

    #endregion

    #region Lua和C#交互接口

    /// <summary>
    /// 更新MainUI的材质
    /// </summary>
	public void UpdateAllMainUISceneMat()
    {
        // Nothing happens while the player's group index equals BattleDefine.GROUP_ZERO. Otherwise
        // every monster-type entity in that group has its main UI scene material refreshed.
        int groupIndex = Facade.GetProxy<BattlePvpProxy>().groupIndex;
        if (groupIndex != BattleDefine.GROUP_ZERO)
        {
            FifoMap<int, BattleBaseEntity> m_dictHero =
                this.battleEntityProxy.GetEntitySubList(BattleDefine.EntityType.monster, groupIndex);
            foreach (FifoMap<int, BattleBaseEntity>.Node item in m_dictHero.Items())
            {
                BattleBaseEntity hero = item.Value;
                // Entities with no tpose are skipped. A tpose that is not a UnitTpose throws
                // InvalidCastException at the cast.
                if (hero != null && hero.tpose != null)
                {
                    ((UnitTpose)hero.tpose).UpdateMainUISceneMat();
                }
            }
        }
    }

    /// <summary>
    /// 获取武魂皮肤信息
    /// </summary>
    public string[] GetHeroUISkinsInfo(int spineId, int index)
    {
        Dictionary<int, string[]> valuePair;
        // This is a two-level lookup, first by spine id and then by index; a miss at either level
        // returns null.
        if (BattleDefine.HeroUISkinsInfo.TryGetValue(spineId, out valuePair))
        {
            string[] array;
            if (valuePair.TryGetValue(index, out array))
            {
                return array;
            }
            return null;
        }
        return null;
    }

    /// <summary>
    /// 获取武魂装备信息
    /// </summary>
    public Dictionary<int, int> GetHeroEquipInfo(int spineId)
    {
        Dictionary<int, int> array;
        if (BattleDefine.HeroEquipInfo.TryGetValue(spineId, out array))
        {
            return array;
        }
        return null;
    }

    /// <summary>
    /// 投放随机增益
    /// </summary>
    public void RefreshSingleRandomRogue(int assignHeroId, bool useOldTreasureRefresh)
    {
        Facade.GetCtrl<BattleRogueCtrl>().RefreshSingleRandomRogue(assignHeroId, useOldTreasureRefresh);
    }

    /// <summary>
    /// 桥接16511
    /// </summary>
    public void Recv16511(LuaTable data)
    {
        Facade.GetProxy<BattlePvpProxy>().Recv16511(data);
    }

    /// <summary>
    /// 桥接16515
    /// </summary>
    public void Recv16515(LuaTable data)
    {
        Facade.GetProxy<BattlePvpProxy>().Recv16515(data);
    }

    /// <summary>
    /// 桥接16507
    /// </summary>
    public void Recv16507(LuaTable data)
    {
        Facade.GetProxy<BattlePvpProxy>().Recv16507(data);
    }

    /// <summary>
    /// 桥接16508
    /// </summary>
    public void Recv16508(LuaTable data, LuaTable opList)
    {
        Facade.GetProxy<BattlePvpProxy>().Recv16508(data, opList);
    }

    /// <summary>
    /// 桥接16499
    /// </summary>
	public void Recv16499(LuaTable data)
    {
        Facade.GetProxy<BattlePvpProxy>().Recv16499(data);
    }

    #endregion

    #region 可能暂时不会使用到的
    /// <summary>
    /// 同步时间
    /// </summary>
    public void SyncTime(long clientTime, long serverTime)
    {
        BaseUtils.CLIENT_TIME = clientTime;
        BaseUtils.SERVER_TIME = serverTime;
    }

    #endregion
    #region 战斗Debug相关--------------------
    /// <summary>
    /// 切换DebugView的打开关闭
    /// </summary>
	public void ChangeBattleDebugViewActive()
    {
        this.battleFacade.NotifyEvent("ChangeBattleDebugViewActive");
    }

    /// <summary>
    /// 切换模板战斗Debug界面
    /// </summary>
	public void ChangeTemplateDebugViewActive()
    {
        // The view is created the first time and then toggled. Each time it opens, the full
        // template list is also requested from BattleTemplateCtrl.
        if (this.battleTemplateDebugView == null)
        {
            this.battleTemplateDebugView = new BattleTemplateDebugView();
        }
        if (this.battleTemplateDebugView.Active())
        {
            this.battleTemplateDebugView.Hide();
        }
        else
        {
            this.battleTemplateDebugView.Show(null);
            Facade.GetCtrl<BattleTemplateCtrl>().RequestAllTemplate();
        }
    }

    /// <summary>
    /// 每一帧的暂停
    /// </summary>
    public void FramePause()
    {
        // Passes the opposite of the current framePause flag. When framePause is true the battle
        // is resumed, and otherwise it is paused.
        if (BattleDefine.framePause == true)
        {
            Facade.GetCtrl<BattlePvpCtrl>().PauseBattle(false);
        }
        else
        {
            Facade.GetCtrl<BattlePvpCtrl>().PauseBattle(true);
        }
        // The log reads framePause after PauseBattle returns, so it shows any value PauseBattle
        // has just written.
        PrintUtils.LogColorFormat("BattleDefine.framePause:{0}", BattleDefine.framePause);
    }
    #endregion
    #region 测试战斗--------------------
    /// <summary>
    /// 解析lua的表
    /// </summary>
    public void ParseTableByLua()
    {
        //解析
        _ = DT.LevelShortGateData;
        // Each discard reads a DT property only for the effect of reading it; the order of these
        // lines is the order in which the tables are touched.
        _ = DT.BattleData;
        _ = DT.ChatFaceData;
        _ = DT.SoundData;
        _ = DT.UnitData;
        _ = DT.SpineData;
        _ = DT.MainuiData;
        _ = DT.PlayerGuideData;

        //纯净的技能初始数据 将关键数据加密
        BattleDefine.pureSkillData = new Dictionary<int, Dictionary<string, int>>();
        // A new factor is drawn on each call, and every stored skill field is multiplied by it.
        // For example, cooling_time 30 with factor 7 is stored as 210, and dividing by
        // pureSkillDataEncrypt gives 30 again. The integer multiply is unchecked, so a product
        // beyond int range wraps around.
        BattleDefine.pureSkillDataEncrypt = BaseUtils.MathRandom(1, 1000);
        foreach (var pair in DT.SkillData.data_skill_lev)
        {
            int skillID = pair.Key;
            var skillLev = pair.Value;
            Dictionary<string, int> dict = new Dictionary<string, int>();
            dict["init_cooling_time"] = skillLev.cooling_time * BattleDefine.pureSkillDataEncrypt;
            dict["init_interval_time"] = skillLev.interval_time * BattleDefine.pureSkillDataEncrypt;
            dict["init_append_crit"] = skillLev.append_crit * BattleDefine.pureSkillDataEncrypt;
            dict["init_dmg_factor"] = skillLev.dmg_factor * BattleDefine.pureSkillDataEncrypt;
            dict["init_dmg_append"] = skillLev.dmg_append * BattleDefine.pureSkillDataEncrypt;
            dict["init_final_dmg_append"] = skillLev.final_dmg_append * BattleDefine.pureSkillDataEncrypt;
            dict["init_target_num"] = skillLev.target_num * BattleDefine.pureSkillDataEncrypt;
            dict["init_atk_num"] = skillLev.atk_num * BattleDefine.pureSkillDataEncrypt;
            dict["init_bullet_num"] = skillLev.bullet_num * BattleDefine.pureSkillDataEncrypt;
            dict["init_geometry_atk_range"] = skillLev.geometry_atk_range.radius * BattleDefine.pureSkillDataEncrypt;
            dict["init_geometry_dmg_range"] = skillLev.geometry_dmg_range.radius * BattleDefine.pureSkillDataEncrypt;

            BattleDefine.pureSkillData[skillID] = dict;
        }
        PrintUtils.LogTable("BattleDefine.pureSkillData", BattleDefine.pureSkillData);
        PrintUtils.LogTable("BattleDefine.pureSkillDataEncrypt", BattleDefine.pureSkillDataEncrypt);

        //纯净的棋子/诸侯数据 保存可能用作为常量的数据 跟英雄的 要加密
        BattleDefine.battleChessEncryptData = new Dictionary<int, DynamicValueInfo>();
        // Chess constants get their own factor, drawn independently of the skill and hero factors.
        BattleDefine.battleDataEncrypt = BaseUtils.MathRandom(1, 1000);
        // Each of these keys must exist in data_chess_const. A missing key throws
        // KeyNotFoundException and stops the rest of this method, hero data included.
        List<int> targetDynamic = new List<int>();
        targetDynamic.Add(107);
        targetDynamic.Add(206);
        targetDynamic.Add(204);
        targetDynamic.Add(201);
        targetDynamic.Add(402);
        targetDynamic.Add(401);
        targetDynamic.Add(502);
        targetDynamic.Add(501);
        targetDynamic.Add(602);
        targetDynamic.Add(601);
        targetDynamic.Add(702);
        targetDynamic.Add(701);
        targetDynamic.Add(108);
        targetDynamic.Add(20);
        // Only two shapes are stored. For a nested int array, just the first inner list is scaled;
        // for an int array, just its first element. For example, [[3,5],[7]] with factor 10
        // becomes [30,50]. A constant of any other shape leaves no entry.
        foreach (int index in targetDynamic)
        {
            DynamicValueInfo info = Game.Bussiness.CloneUtils.Copytab(DT.BattleData.data_chess_const[index]);
            if (info.IsArrayArrayInt())
            {
                List<int> ids = info.GetArrayArrayInt()[0];
                for (int i = 0; i < ids.Count; ++i)
                    ids[i] *= BattleDefine.battleDataEncrypt;
                BattleDefine.battleChessEncryptData[index] = new DynamicValueInfo(ids);
            }
            else if (info.IsArrayInt())
            {
                int id = info.GetArrayInt()[0];
                id *= BattleDefine.battleDataEncrypt;
                BattleDefine.battleChessEncryptData[index] = new DynamicValueInfo(id);
            }
        }
        PrintUtils.LogTable("BattleDefine.battleChessEncryptData", BattleDefine.battleChessEncryptData);
        PrintUtils.LogTable("BattleDefine.battleDataEncrypt", BattleDefine.battleDataEncrypt);

        //纯净的英雄数据 保存可能用作为常量的数据 跟常量和诸侯 的要加密
        BattleDefine.pureHeroData = new Dictionary<int, Dictionary<string, DynamicValueInfo>>();
        // For heroes, only hero_dmg_rate is multiplied by the factor. For example, rate 120 with
        // factor 4 is stored as 480.
        BattleDefine.pureHeroDataEncrypt = BaseUtils.MathRandom(1, 1000);
        foreach (var pair in DT.HeroData.data_get_base)
        {
            int spineID = pair.Key;
            var spine = pair.Value;
            Dictionary<string, DynamicValueInfo> dict = new Dictionary<string, DynamicValueInfo>();
            dict["init_hero_dmg_rate"] = new DynamicValueInfo(spine.hero_dmg_rate * BattleDefine.pureHeroDataEncrypt);
            List<List<int>> starAtkFactor = new List<List<int>>();
            foreach (var val in spine.star_atk_factor)
            {
                starAtkFactor.Add(val.ToList());
            }
            // The star attack factors are stored without scaling, each row turned into its own
            // List<int> by ToList.
            dict["init_star_atk_factor"] = new DynamicValueInfo(starAtkFactor);
            BattleDefine.pureHeroData[spineID] = dict;
        }
        PrintUtils.LogTable("BattleDefine.pureHeroData", BattleDefine.pureHeroData);
        PrintUtils.LogTable("BattleDefine.pureHeroDataEncrypt", BattleDefine.pureHeroDataEncrypt);
    }

    /// <summary>
    /// 根据Lua指定解析表
    /// </summary>
    public void ParseTableByCustomIndex(int index)
    {
        // Indexes 1 to 6 each touch one table; any other value does nothing.
        switch (index)
        {
            case 1:
                //被被动技能上下文用到，会导致A被动上下文在B被动里面执行，所以将被动的放在单独解析
                var tmData1 = DT.PassiveData;
                break;
            case 2:
                // Case 2 first clears PassiveData through the named DT function, then loads scene
                // JSON.
                DT.CleanDataByFuncName("ClearDataTable", "PassiveData");
                DT.LoadJsonByFunc("ParseScene");
                break;
            case 3:
                var tmData3 = DT.LevelData;
                break;
            case 4:
                var tmData4 = DT.LevelEventData;
                break;
            case 5:
                var tmData5 = DT.BuffData;
                break;
            case 6:
                var tmData6 = DT.SkillData;
                break;
        }
    }
    #endregion

    #region 战斗相关接口

    /// <summary>
    /// 获取所有的帧操作
    /// </summary>
    public BattleFrame[] GetAllOpFrame(out int frameCount)
    {
        // ToArray returns a new array, so frames added to op later do not show up in it;
        // frameCount equals the length of the returned array.
        List<BattleFrame> op = this.battleProxy.op;
        BattleFrame[] array = op.ToArray();
        if (array != null)
        {
            frameCount = op.Count;
            return array;
        }
        else
        {
            frameCount = 0;
            return array;
        }
    }

    /// <summary>
    /// 是否处于战斗状态
    /// </summary>
    public bool IsBattle()
    {
        return this.battleProxy.IsBattle();
    }

    /// <summary>
    /// 是否正在打斗
    /// </summary>
    public bool IsBattleing()
    {
        return this.battleProxy.IsBattleing();
    }

    /// <summary>
    /// 是否已经开始战斗
    /// </summary>
    public bool IsBeginBattle()
    {
        return this.battleProxy.isBeginBattle;
    }

    /// <summary>
    /// 是否单人战斗
    /// </summary>
    public bool IsSingleMode()
    {
        return this.battleProxy.IsSingleMode();
    }

    /// <summary>
    /// 是否结算战斗
    /// </summary>
    public bool IsBattleOver()
    {
        return this.battleProxy.isBattleOver;
    }

    /// <summary>
    /// 是否协战
    /// </summary>
    /// <returns><c>true</c>, if cooperate was ised, <c>false</c> otherwise.</returns>
    public bool IsCooperate()
    {
        return this.battleProxy.IsCooperate();
    }

    /// <summary>
    /// 发送战斗结算
    /// </summary>
    public void SendOver()
    {
        Facade.GetProxy<BattlePvpProxy>().SendOver();
    }

    /// <summary>
    /// 结算的控制转移到C#层，战斗立马结算时调用，主要判断协战战斗是否进入下一波，进入则不清空
    /// </summary>
    public void CleanOverCtrl()
    {
        // Both of the over controller's timers are stopped together.
        Facade.GetCtrl<BattleOverCtrl>().StopOverTimeout();
        Facade.GetCtrl<BattleOverCtrl>().StopCheckFinishTimer();
    }

    /// <summary>
    /// 跳过战斗结算动画
    /// </summary>
    public void ResetUICamera()
    {
        Facade.GetCtrl<BattleOverCtrl>().ResetUICamera();
    }

    /// <summary>
    /// 结算战斗
    /// </summary>
    public void OverBattle(bool flag)
    {
        Facade.GetCtrl<BattleOverCtrl>().OverBattle(flag, null);
    }

    /// <summary>
    /// 关闭掉线战斗界面
    /// </summary>
    public void CloseBattleNetworkFailureView()
    {
        Facade.GetCtrl<BattlePvpCtrl>().CloseBattleNetworkFailureView();
    }

    /// <summary>
    /// 获取战斗结算结果
    /// </summary>
    public string GetBattleResultData()
    {
        // Serializes the controller's result object with Newtonsoft.Json; a null object comes back
        // as the text "null".
        return Newtonsoft.Json.JsonConvert.SerializeObject(Facade.GetCtrl<BattleOverCtrl>().battleResultData);
    }

    /// <summary>
    /// 获取战斗结果
    /// </summary>
    public int GetBattleResult()
    {
        return (int)Facade.GetProxy<BattleProxy>().battleResult;
    }

    /// <summary>
    /// 关闭结算界面
    /// </summary>
    public void CloseBattleResultWindow(string windowName)
    {
        Facade.GetCtrl<BattleOverCtrl>().CloseBattleResultWindow(null, windowName);
    }

    /// <summary>
    /// 反馈前端心跳响应
    /// </summary>
    public void ReturnHeartBeat()
    {
        // The heartbeat event is forwarded only while the proxy reports an active fight; at other
        // times the call does nothing.
        if (this.battleProxy.IsBattleing())
        {
            this.battleFacade.NotifyEvent("ReturnHeartBeat");
        }
    }

    /// <summary>
    /// 同步B端数据给C#
    /// </summary>
    public void SyncRoleInfo()
    {
        RoleManager.Instance.SyncRoleInfo();
    }

    /// <summary>
    /// lua结算界面隐藏检查，检查出现ReadBattleOver为false从C#读数据，略过等待倒计时
    /// </summary>
    public void CheckBaltteResultData()
    {
        // The finish-check timer is stopped before the result data is checked.
        Facade.GetCtrl<BattleOverCtrl>().StopCheckFinishTimer();
        Facade.GetCtrl<BattleOverCtrl>().CheckBaltteResultData();
    }

    /// <summary>
    /// 获取玩家英雄增益数量
    /// </summary>
    public int GetHeroRogueCount(int groupIndex, int mvpId)
    {
        return MultiPlayerOp.Instance.GetHeroRogueCount(groupIndex, mvpId);
    }

    public int GetPlaceHeroCount(int groupIndex)
    {
        return MultiPlayerOp.Instance.GetPlaceHeroCount(groupIndex);
    }

    /// <summary>
    /// 通过baseId 查找 英雄的id
    /// </summary>
    /// <returns>The hero identifier by base identifier.</returns>
    /// <param name="heroBaseId">Hero base identifier.</param>
    public int GetHeroIdByBaseId(int heroBaseId)
    {
        return Facade.GetProxy<BattleProxy>().GetHeroIdByBaseId(heroBaseId);
    }

    public void OnEnterMainUIFirst()
    {

    }

    public void OnEnterMainUI()
    {

    }

    public void OnEnterLoginWindow()
    {

    }

    /// <summary>
    /// 设置调试参数
    /// </summary>
    public void SetDebugParams(bool isDebug, bool isSaveDebugStack)
    {
        DebugUtils.IS_DEBUG = isDebug;
        DebugUtils.SAVE_DEBUG_STACK = isSaveDebugStack;
    }


    /// <summary>
    /// 已经下发战斗种子，界面已经切换
    /// </summary>
	public bool HasMiscSeed()
    {
        return Facade.GetCtrl<BattleEnterCtrl>().HasMiscSeed();
    }

    /// <summary>
    /// 启动 战斗引导中检查是否引导出来的操作
    /// </summary>
    public void StartOnCheckBattle()
    {
        Facade.GetCtrl<PlayerGuideCtrl>().StartOnCheckBattle();
    }

    /// <summary>
    /// 设置为引导中
    /// </summary>
    public void SetBattleGuideInGuiding()
    {
        Facade.GetCtrl<PlayerBattleGuideCtrl>().SetInGuiding();
    }

    /// <summary>
    /// 处理战斗中杀怪检查的引导事件
    /// </summary>
    public void OnKillMonsterDoneEvent()
    {
        Facade.GetCtrl<PlayerBattleGuideCtrl>().OnKillMonsterDoneEvent();
    }

    /// <summary>
    /// 玩家我的Group
    /// </summary>
    /// <returns>The group index.</returns>
	public int GetMeGroupIndex()
    {
        return Facade.GetProxy<BattlePvpProxy>().groupIndex;
    }

    /// <summary>
    /// 玩家对手Group
    /// </summary>
    public int GetPkGroupIndex()
    {
        return Facade.GetProxy<BattlePvpProxy>().pkGroupIndex;
    }

    /// <summary>
    /// 是否在增益三选1中
    /// </summary>
    public bool IsShowingRogueView()
    {
        // The dictionary is seeded with false. If no handler sets "flag", the method returns false
        // and the indexer does not throw.
        Dictionary<string, bool> ret = new Dictionary<string, bool>();
        ret["flag"] = false;
        Facade.GetFacade<BattleFacade>().NotifyEvent("IsShowingRogueView", ret);
        return ret["flag"];
    }

    /// <summary>
    /// 获取当前技能点数量
    /// </summary>
    public int GetExistSp()
    {
        return Facade.GetProxy<BattleProxy>().GetExistSp();
    }

    /// <summary>
    /// 引导战斗中的扣除技能点
    /// </summary>
    public void SetExistSp(int sp)
    {
        Facade.GetProxy<BattleProxy>().SetExistSp(sp);
    }

    /// <summary>
    /// 将关卡表的grid转换成x 以及z 传回lua
    /// </summary>
    public void GetGridPos(int grid, out int x, out int z)
    {
        // 引导的需求
        TinyPos tinyPos = Facade.GetProxy<BattleLevelProxy>().GetGridPos(grid);
        x = tinyPos.x;
        z = tinyPos.z;
    }

    /// <summary>
    /// 世界坐标转屏幕坐标
    /// </summary>
    public Vector3 WorldToScreenPoint(int grid, int y)
    {
        // 引导的需求
        TinyPos tinyPos = Facade.GetProxy<BattleLevelProxy>().GetGridPos(grid);
        int x = tinyPos.x;
        int z = tinyPos.z;
        // Grid positions are integers in thousandths of a world unit. For example, x=1500, y=0,
        // z=-2000 maps to (1.5, 0, -2.0) before the entity camera projects it.
        return BattleDefine.entityCamera.WorldToScreenPoint(new Vector3(x * 0.001f, y * 0.001f, z * 0.001f));
    }

    /// <summary>
    /// 执行增益
    /// </summary>
    /// <param name="fourHeroBaseId"></param>
    public void AddSingleRogue(int groupIndex, int fourHeroBaseId)
    {
        SingleRogueFrameAction sra = BattleFrameActionData.GetSingleRogue(groupIndex, fourHeroBaseId);
        // The action is queued 8 logic frames ahead. For example, at logicFrame 100 it is
        // scheduled for frame 108.
        Facade.GetCtrl<BattleFrameActionCtrl>().AddLocalFrameAction(BattleDefine.logicFrame + 8, sra, false);
    }

    /// <summary>
    /// 设置表现引导中
    /// </summary>
    /// <param name="flag"></param>
    public void SetGuidePause(bool flag)
    {
        Facade.GetCtrl<BattleCtrl>().SetGuidePause(flag);
    }

    /// <summary>
    /// 开始/暂停AI线程
    /// </summary>
    /// <param name="flag"></param>
    public void SetAICtrlEnabled(bool flag)
    {
        Facade.GetCtrl<BattleAiCtrl>().SetEnabled(flag);
    }

    /// <summary>
    /// 新手引导设置禁止所有怪物移动
    /// </summary>
    /// <param name="flag"></param>
    public void SetMonsterGuideMove(bool flag)
    {
        // Any exception from the guide controller is logged twice and then swallowed, so a Lua
        // caller never sees it.
        try
        {
            Facade.GetCtrl<PlayerGuideCtrl>().SetMonsterGuideMove(flag);
        }
        catch (Exception e)
        {
            PrintUtils.LogError("SetMonsterGuideMove error:" + e.Message);
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// 检查掉线定时器,玩家未恢复或者已恢复
    /// </summary>
    public void CheckNetworkFailureTimer(bool flag)
    {
        // false starts the disconnect timer and true removes it.
        if (flag == false)
        {
            Facade.GetCtrl<BattlePvpCtrl>().StartNetworkFailureTimer();
        }
        else
        {
            Facade.GetCtrl<BattlePvpCtrl>().RemoveNetworkFailureTimer();
        }
    }

    /// <summary>
    /// 获取特殊节点
    /// </summary>
    /// <param name="uiName">UI名</param>
    /// <param name="nodePath">节点名路径必须/分割，因为在json中解析不出</param>
    public RectTransform GetUINode(string uiName, string nodePath)
    {
        return Facade.GetCtrl<PlayerGuideUINodeCtrl>().GetUINode(uiName, nodePath);
    }

    /// <summary>
    /// 获取roleAttr.baseData.base_id
    /// </summary>
    /// <returns>The role attr base identifier.</returns>
    public int GetRoleAttrBaseId(int heroId)
    {

        // The role attribute returned for the hero id is dereferenced directly, so an id with no
        // attribute throws NullReferenceException.
        return Facade.GetProxy<BattleProxy>().GetRoleAttr(heroId).baseData.base_id;
    }

    /// <summary>
    /// 技能能量加猛值好了之后的设置沉默
    /// </summary>
    public void SetEntitySilence(int entityId)
    {
        // An unknown entity id does nothing. The silence state is set before CheckoutBreakSkill,
        // so the controller already sees the entity as silenced.
        BattleBaseEntity entity = this.battleEntityProxy.GetEntity(entityId);

        // 复用原来的SilentState其实没有作用的，加上状态名称是用于后续猛技能增加永久沉默/沉默流程更容易区分
        if (entity != null)
        {
            entity.SetState(BattleDefine.EntityState.silence);
            Facade.GetCtrl<BattleCtrl>().CheckoutBreakSkill(entity, BattleDefine.EntityState.silence);
        }
    }

    /// <summary>
    /// 根据baseid和step这两个条件来从已放置的雇佣兵（包括已死亡）中寻找2名雇佣兵,如果能找到，将该2格子从小到大排序返回，并返回true,找不到返回false
    /// </summary>
    /// <param name="smartCheckHeroBaseId">英雄baseId</param>
    /// <param name="smartCheckStep">英雄街位</param>
    /// <param name="startGrid">开始格子id</param>
    /// <param name="endGrid">结束格子id</param>
    public bool CheckSmartGrid(int smartCheckHeroBaseId, int smartCheckStep, out int startGrid, out int endGrid)
    {
        // Looks through the local player's group for heroes that IsVaildHero accepts and that
        // match both the base id and the step. It stops at the second match.
        List<BattleHeroEntity> heros = FindHeroEntityPool.Get();
        int groupIndex = Facade.GetProxy<BattlePvpProxy>().groupIndex;
        this.battleEntityProxy.GetHeroListByGroupIndex<BattleHeroEntity>(groupIndex, heros);

        int findBaseId = smartCheckHeroBaseId;
        int findStep = smartCheckStep;
        List<int> intList = FindListIntPool.Get();
        // List order decides which two are taken. For example, matches at grids 17, 5 and 9 in
        // that order give 17 and 5, and grid 9 is never looked at.
        foreach (BattleHeroEntity hero in heros)
        {
            if (Facade.GetProxy<BattleChessProxy>().IsVaildHero(hero.entityData.id) &&
               hero.entityData.baseId == findBaseId && hero.entityData.step == findStep)
            {
                intList.Add(hero.curGrid);
                if (intList.Count == 2)
                {
                    break;
                }
            }
        }
        FindHeroEntityPool.Release(heros);

        // The outputs start at 0, so with fewer than two matches the caller gets 0, 0 and false.
        startGrid = 0;
        endGrid = 0;
        bool hasFound = false;
        // 如果找不到的话,不做任何事情
        if (intList.Count == 2)
        {
            // The two grids are sorted with AlgoUtils.SortLessThan; startGrid receives the first
            // after sorting and endGrid the second.
            intList.Sort(new Comparison<int>(AlgoUtils.SortLessThan));
            startGrid = intList[0];
            endGrid = intList[1];
            hasFound = true;
        }
        else
        {
            hasFound = false;
        }
        FindListIntPool.Release(intList);

        return hasFound;
    }

    /// <summary>
    /// 获取录像的点击碰撞器
    /// </summary>
    public BoxCollider GetColliderNode()
    {
        return BattleDefine.colliderNode;
    }

    /// <summary>
    /// 获取录像的点击位置
    /// </summary>
    public Vector3 GetColliderPos()
    {
        return BattleDefine.colliderPos;
    }

    /// <summary>
    /// 获取战斗结果界面播放的动画
    /// </summary>
    public AnimationClip GetViewAnimClip(int type)
    {
        // Only 0 selects the open clip; any other value, negative numbers included, selects the
        // close clip.
        if (type == 0)
        {
            return BattleDefine.AnimOpenClip;
        }
        else
        {
            return BattleDefine.AnimCloseClip;
        }
    }

    public int PosToGrid(int x, int z)
    {
        return Facade.GetProxy<BattleLevelProxy>().PosToGrid(x, z);
    }

    /// <summary>
    /// 更新设置的信息,手机震动等数据
    /// </summary>
    public void UpdateSettingInfo(int[] setting)
    {
        Facade.GetCtrl<SettingCtrl>().UpdateSettingInfo(setting);
    }

    /// <summary>
    /// 刷新操作界面
    /// </summary>
    public void RefreshOpView()
    {
        Facade.GetFacade<BattleFacade>().NotifyEvent("RefreshOpView");
    }

    /// <summary>
    /// 获取武魂的模型Id
    /// </summary>
    public void GetHeroResourceData(int heroBaseId, bool isMaxStep, out int modelId, out int skinId, out int animId)
    {
        // Combines the hero's config base data with the role attribute found for the same base id,
        // and returns model, skin and animation ids through out parameters.
        BattleUtils.GetHeroResourceData(Facade.GetProxy<BattleConfigProxy>().Get_HeroData_data_get_base(heroBaseId),
            this.battleProxy.GetRoleAttrByBaseId(heroBaseId), isMaxStep, out modelId, out skinId, out animId);
    }

    /// <summary>
    /// 点击确定后的回调
    /// </summary>
    public void FireConfirmSubmit()
    {
        Game.Bussiness.NoticeManager.Instance.InvokeConfirmSubmit();
    }

    /// <summary>
    /// 点击取消后的回调
    /// </summary>
    public void FireConfirmCancel()
    {
        Game.Bussiness.NoticeManager.Instance.InvokeConfirmCancel();
    }

    /// <summary>
    /// 通过消息框主动关闭当前界面
    /// </summary>
    public void CloseConfrimTips()
    {
        Game.Bussiness.NoticeManager.Instance.CloseConfrimTips();
    }

    /// <summary>
    /// 通过C#累积的时间,和Lua还有不同, Lua时间用来辅助时间,C#时间用来做战斗逻辑时间
    /// </summary>
    public int GetAccumulatedTime()
    {
        return Facade.GetCtrl<BattleLockStepCtrl>().GetAccumulatedTime();
    }

    /// <summary>
    /// 设置预加载战斗基础资源
    /// </summary>
    public void SetPreloadBassRes(GameObject baseRes)
    {
        BattleDefine.baseRes = baseRes;
    }

    /// <summary>
    /// 获取当前挑战的BossID
    /// </summary>
    public int GetBattleGuildChallengeBossId()
    {
        return Facade.GetCtrl<BattleGuildChallengeCtrl>().bossId;
    }

    /// <summary>
    /// 获取公会小怪
    /// </summary>
    public List<int> GetGuildChallengeNpcList(int levelId)
    {
        List<int> npcList = new List<int>();
        // Unlike GetMissionNpcList, this keeps duplicate ids and every unit category, in gate
        // order.
        foreach (LevelGateInfo gateInfo in Facade.GetProxy<BattleConfigProxy>().GetLevelGateData(levelId))
        {
            if (gateInfo.npc_list != null)
            {
                foreach (int[] npcInfo in gateInfo.npc_list)
                {
                    // 怪物id
                    int npcId = npcInfo[0];
                    npcList.Add(npcId);
                }
            }
        }
        return npcList;
    }

    /// <summary>
    /// 获取公会战伤害
    /// </summary>
    public long GetGuildChallengeDmgCount()
    {
        return Facade.GetProxy<BattleResultProxy>().GetGuildChallengeDmgCount();
    }

    /// <summary>
    /// 获取当前的公会挑战关卡
    /// </summary>
    public int GetGuildChallengeCurrentLevel()
    {
        return Facade.GetCtrl<BattleGuildChallengeCtrl>().currentLevel;
    }

    /// <summary>
    /// 获取当前战斗结算的关卡ID
    /// </summary>
    public int GetSettleGateId()
    {
        return Facade.GetProxy<BattlePvpProxy>().settleGateId;
    }

    /// <summary>
    /// 结算的时候统计总伤害
    /// </summary>
    public long GetTotalDmg()
    {
        return Facade.GetProxy<BattleResultProxy>().totalDmg;
    }


    public int GetIntBattleValue(string className, string variableName)
    {
        return 0;
    }

    public long GetLongBattleValue(string className, string variableName)
    {
        return 0;
    }

    public string GetStringBattleValue(string className, string variableName)
    {
        return "";
    }

    public List<int> GetIntListBattleValue(string className, string variableName)
    {
        return new List<int>();
    }

    /// <summary>
    /// Each typed wrapper calls NotifyEvent with its own argument type, so the matching overload is
    /// chosen at compile time.
    /// </summary>
    public void NotifyEvent(string eventName)
    {
        Facade.GetFacade<BattleFacade>().NotifyEvent(eventName);
    }

    public void NotifyEventBool(string eventName, bool flag)
    {
        Facade.GetFacade<BattleFacade>().NotifyEvent(eventName, flag);
    }

    public void NotifyEventInt(string eventName, int val)
    {
        Facade.GetFacade<BattleFacade>().NotifyEvent(eventName, val);
    }

    public void NotifyEventString(string eventName, string val)
    {
        Facade.GetFacade<BattleFacade>().NotifyEvent(eventName, val);
    }

    public LuaTable GetUseRogueCountTable(int groupIndex)
    {
        return MultiPlayerOp.Instance.GetUseRogueCountTable(groupIndex);
    }

    /// <summary>
    /// 获取技能icon的sprite
    /// </summary>
    public Sprite GetIconSprite(string path)
    {
        // A path that does not match the pattern returns null without loading anything.
        Match match = Regex.Match(path, MatchString);
        if (match.Success)
        {
            string folderName = match.Groups[1].Value;  // 目录名称
            string fileName = match.Groups[2].Value;    // 图集名字

            Dictionary<string, Sprite> spDict = null;
            // A folder that is already cached is answered from the dictionary. A file name missing
            // from it returns null, and the assets are not loaded again.
            if (SpriteIconManager.Instance.dictSprite.TryGetValue(folderName, out spDict))
            {
                Sprite sp;
                if (spDict.TryGetValue(fileName, out sp))
                {
                    return sp;
                }
                return null;
            }
            else
            {
                // The last dependent physical path is used as the source of the sprites. An empty
                // dependency array throws at that index.
                string[] depPaths = AssetManager.GetDependentPhysicalPaths(path);
                List<UnityEngine.Object> objList = AssetManager.GetObjectListByPhysicalPath(depPaths[depPaths.Length - 1]);

                Dictionary<string, Sprite> addDict = new Dictionary<string, Sprite>();

                UnityEngine.Object obj;
                Sprite addSprite = null;

                int objListLength = objList.Count;

                for (int i = 0; i < objListLength; ++i)
                {
                    obj = objList[i];
                    // The exact type is compared, so objects of a Sprite subclass are not
                    // collected.
                    if (obj.GetType() == typeof(Sprite))
                    {
                        addDict.Add(obj.name, (Sprite)obj);
                        if (string.Equals(obj.name, fileName))
                        {
                            addSprite = (Sprite)obj;
                        }
                    }
                }
                // All sprites from the folder are cached under its name, even when the requested
                // file was not among them. Two sprites with the same name make Add throw before
                // this line is reached.
                SpriteIconManager.Instance.dictSprite.Add(folderName, addDict);
                return addSprite;
            }
        }
        return null;
    }

    public void OnLowMemory(bool unloadAssets)
    {
        AssetUnloadManager.Instance.OnLowMemory(unloadAssets);
    }


    public void UpdateTMPAlpha(Transform trans, float alpha)
    {
        // Does nothing when the transform has no TextMeshProUGUI.
        TextMeshProUGUI textMeshPro = trans.GetComponent<TextMeshProUGUI>();
        if (textMeshPro)
        {
            textMeshPro.alpha = alpha;
        }
    }

    public void UpdateTMPFontColor(Transform trans, UnityEngine.Color fontColor, string text, UnityEngine.Color inlineColor,
        float inlineWidth, UnityEngine.Color shadowColor, float shadowWidth, float blur)
    {
        TextMeshProUGUI textMeshPro = trans.GetComponent<TextMeshProUGUI>();
        if (textMeshPro)
        {
            // TextMeshPro's fontMaterial gives this text its own material instance, so the shader
            // values below change only this text object.
            Material material = textMeshPro.fontMaterial;
            textMeshPro.color = fontColor;
            textMeshPro.text = text;
            material.renderQueue = 2950;
            material.SetColor("_InlineColor", inlineColor);
            material.SetFloat("_InlineWidth", inlineWidth);
            material.SetColor("_ShadowColor", shadowColor);
            material.SetFloat("_ShadowWidth", shadowWidth);
            material.SetFloat("_Blur", blur);
            textMeshPro.fontMaterial = material;
        }
    }

    public int GetRoleStrategyId()
    {
        return Facade.GetCtrl<BattleEnterCtrl>().roleStrategyId;
    }

    public void SetGcEntityDataFlag(bool flag)
    {
        BattleDefine.isGcEntityData = flag;
    }

    public int GetLogicFrame()
    {
        // This comes from BattlePvpProxy.frame, not from BattleDefine.logicFrame, which is the
        // value the logging delegate reads.
        return Facade.GetProxy<BattlePvpProxy>().frame;
    }

    public void FireRedPointCallback(string cbKey, int value)
    {
        RedPointManager.Instance.FireRedPointCallback(cbKey, value);
    }

    /// <summary>
    /// 删除断点续玩的文件
    /// </summary>
    public void DeleteLocalFrameFile()
    {
        BattleFrameOpUtils.DeleteLocalFrameFile();
    }

    /// <summary>
    /// 启动断点续玩的文件续玩
    /// </summary>
    public void EnableUseRead()
    {
        BattleFrameOpUtils.EnableUseRead();
    }

    public void ShowBattleChatMsg(LuaTable chatData)
    {
        Facade.GetFacade<BattleFacade>().NotifyEvent("ShowBattleChatMsg", chatData);
    }

    public void SetEnableBattleChatFace(bool flag)
    {
        BattleDefine.isEnableBattleChatFace = flag;
    }

    public void SetEnableReportCooperateBattle(bool flag)
    {
        BattleDefine.isEnableReportCooperateBattle = flag;
    }

    private void InitImageMask()
    {
        // The camera object survives scene loads and sits 100 units along x. It clears to a solid
        // colour and renders only customLayer20, so it captures just the mask UI that is parented
        // under its canvas.
        this.maskImageCamObj = new GameObject("MaskCamera");
        GameObject.DontDestroyOnLoad(this.maskImageCamObj);
        Transform camTransform = this.maskImageCamObj.transform;

        this.maskImageCamera = this.maskImageCamObj.AddComponent<Camera>();
        this.maskImageCamera.clearFlags = CameraClearFlags.SolidColor;
        this.maskImageCamera.orthographic = true;
        this.maskImageCamera.nearClipPlane = -15f;
        this.maskImageCamera.farClipPlane = 1000f;
        this.maskImageCamera.orthographicSize = 1.871345f;
        this.maskImageCamera.cullingMask = 1 << KvData.Layer.customLayer20;

        CustomUnityUtils.SetLocalPosition(camTransform, 100f, 0, 0);

        GameObject canvasObj = new GameObject("Canvas");
        Transform canvasImgTrans = canvasObj.transform;
        canvasImgTrans.SetParent(camTransform, false);
        CustomUnityUtils.SetLocalPosition(canvasImgTrans, 0, 0, 0);

        this.canvasImageMask = canvasObj.AddComponent<Canvas>();
        BaseUtils.ChangeLayers(canvasObj, KvData.Layer.customLayer20);

        this.canvasImageMask.renderMode = RenderMode.ScreenSpaceCamera;
        this.canvasImageMask.worldCamera = this.maskImageCamera;
        this.canvasImageMask.planeDistance = 1;
        this.canvasImageMask.pixelPerfect = true;
        // Copies the additional shader channels of the game's main canvas, so UI shaders needing
        // extra vertex channels behave the same in the mask.
        this.canvasImageMask.additionalShaderChannels = this.ctx.CanvasContainer.GetComponent<Canvas>().additionalShaderChannels;

        // The scaler's reference resolution starts at 512 by 512. CreateImageMask replaces it with
        // each mask's own size.
        this.canvasScalerImageMask = canvasObj.AddComponent<CanvasScaler>();
        this.canvasScalerImageMask.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
        this.canvasScalerImageMask.referenceResolution = new Vector2(512, 512);
        this.canvasScalerImageMask.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
        this.canvasScalerImageMask.referencePixelsPerUnit = 1;// ui为100，相片栏不参与ui缩放
    }


    /// <summary>
    /// 获取截图出来的节点
    /// </summary>
    /// <returns>The mask image transform.</returns>
    public Transform GetMaskImageTransform()
    {
        return this.maskImageTransform;
    }

    /// <summary>
    /// 创建遮罩节点，以及4个flag节点（战斗屏幕中无处不在的东西）
    /// </summary>
    /// <param name="maskTransform">遮罩节点，和showTransform一样</param>
    /// <param name="showTransform">放在UI的节点，要有RawImage，将该对象放在模糊shader节点</param>
    public void CreateImageMask(Transform maskTransform, Transform showTransform)
    {
        // The mask's sizeDelta is used both as the scaler's reference resolution and as the
        // render-texture size. For example, a 400×300 node gives a 400×300 texture, and fractional
        // sizes are truncated by the int casts.
        Vector2 uiResolution = maskTransform.GetComponent<RectTransform>().sizeDelta;
        RawImage showRawImage = showTransform.GetComponent<RawImage>();
        // The RawImage is checked before any state changes, so a missing RawImage leaves the
        // current mask and texture as they were.
        if (showRawImage == null)
        {
            PrintUtils.LogError("根节点要挂上RawImage插件");
            return;
        }

        this.canvasScalerImageMask.referenceResolution = uiResolution;
        // Any earlier temporary texture is handed back before a new one is taken, so only one is
        // held at a time.
        if (this.maskImageRt != null)
        {
            RenderTexture.ReleaseTemporary(this.maskImageRt);
        }

        maskTransform.SetParent(this.canvasImageMask.transform, false);
        this.maskImageTransform = maskTransform;
        BaseUtils.ChangeLayers(maskTransform.gameObject, KvData.Layer.customLayer20);
        CustomUnityUtils.SetLocalPosition(maskTransform, 0, 0, 0);

        this.maskImageRt = RenderTexture.GetTemporary((int)uiResolution.x, (int)uiResolution.y, 0);
        this.maskImageCamera.targetTexture = this.maskImageRt;

        // The RawImage shows what the mask camera renders into the temporary texture.
        showRawImage.texture = this.maskImageRt;
    }

    /// <summary>
    /// 删除遮罩节点，以及4个flag节点（战斗屏幕中无处不在的东西）
    /// </summary>
    public void DestoryImageMask()
    {
        // GameObject.Destroy takes effect at the end of the frame. The field is cleared right away
        // so GetMaskImageTransform returns null.
        if (this.maskImageTransform != null)
        {
            GameObject.Destroy(this.maskImageTransform.gameObject);
            this.maskImageTransform = null;
        }
        // Detaches the camera from the texture before the texture is released.
        this.maskImageCamera.targetTexture = null;
        RenderTexture.ReleaseTemporary(this.maskImageRt);
        this.maskImageRt = null;
    }

    /// <summary>
    /// 战斗中进行随机增益
    /// </summary>
    public void RefreshMultipleRandomRogue(bool isPrivilege)
    {
        Facade.GetCtrl<BattleRogueCtrl>().RefreshMultipleRandomRogue(isPrivilege);
    }

    public void SetUseWxTcp(bool flag)
    {
    }

    /// <summary>
    /// 重置操作面板里面的战斗中立绘
    /// </summary>
    public void ResetOpView()
    {
        // Notifies only while KvData.checkConnectInOpView is true; that flag is set through
        // CheckConnectInOpView.
        if (KvData.checkConnectInOpView)
        {
            Facade.GetFacade<BattleFacade>().NotifyEvent("ResetOpView");
        }
    }

    /// <summary>
    /// 在操作面板中检查当前是不是存活状态
    /// </summary>
    /// <param name="flag"></param>
    public void CheckConnectInOpView(bool flag)
    {
        KvData.checkConnectInOpView = flag;
    }

    public bool IsSingleGuildChallenge()
    {
        return Facade.GetProxy<BattleProxy>().IsSingleGuildChallenge();
    }

    public void BeginReplayBattle(LuaTable opList)
    {
        Facade.GetProxy<BattlePvpProxy>().BeginReplayBattle(opList);
    }

    public bool IsCrossPvp()
    {
        return this.battleProxy.IsCrossPvp();
    }

    /// <summary>
    /// 获取圣诞节挑战分数
    /// </summary>
    public long GetChristmasChallengeScore()
    {
        return Facade.GetCtrl<BattleChristmasChallengeCtrl>().GetChristmasChallengeScore();
    }

    /// <summary>
    /// 打开打印圣诞日志配置
    /// </summary>
    public void SetChristmasOpenDebugLog()
    {
        Facade.GetCtrl<BattleChristmasChallengeCtrl>().SetOpenDebugLog();
    }

    /// <summary>
    /// 由lua重新赋值
    /// </summary>
    /// <param name="adaptScreenOn"></param>
    /// <param name="ADAPTER_HEIGHT"></param>
    public void UpdateSettingData(int adaptScreenOn, int ADAPTER_HEIGHT)
    {
        // The int height is stored into Define.ADAPTER_HEIGHT, replacing the value copied from Lua
        // during BindLuaGlobal.
        Facade.GetCtrl<SettingCtrl>().data.adaptScreenOn = adaptScreenOn;
        Define.ADAPTER_HEIGHT = ADAPTER_HEIGHT;
    }
    #endregion
}
