/*
 * Holds the per-battle state of the client's chess battle: the battle type read from level config,
 * entered heroes and their attribute data, mana (sp) values, the draw-cost and buy-price
 * sequences, and the week challenge score. A battle is normally prepared by InitPreData, which
 * stores the start message and calls SetLevelConfig and SetEditorConfig to fix battleType and
 * battleSubType. InitData then picks starting mana and cost tables by type, and InitHero registers
 * the player's heroes. SetHeroAttr, SetUnitAttr and SetRoleStrategyAttr fill entity attribute
 * dictionaries, storing values multiplied by a per-dictionary factor that is kept under the key
 * "encryptMultNum". Mana, scores and cost tables are likewise stored multiplied by a random factor
 * and divided back on read, and OnLuaReload binds the sibling proxies and the Lua-side BattleProxy
 * instance that ResetData calls into.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;
using LuaInterface;
using Unity.Mathematics;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    /// <summary>
    /// Most methods read collaborator fields such as battlePvpProxy and battleConfigProxy, which
    /// stay null until OnLuaReload has run; OnInitialize runs it.
    /// </summary>
    public class BattleProxy : Proxy
    {
        /// <summary>
        /// Not assigned in this class; IsBattle returns it, and IsBattleing requires it together
        /// with isBeginBattle.
        /// </summary>
        public bool isBattle;

        public bool isBeginBattle;
        public static AssetBatchLoader rootLoader;


        // 现存法力值
        public int existSp;
        /// <summary>
        /// Masking factor for existSp: existSp holds the real mana times this factor. SetExistSp
        /// sets it to a random value from 1 to 999 and GetExistSp divides by it. It starts at 1 so
        /// that a default existSp of 0 reads back as 0.
        /// </summary>
        public int existSpEncrypt = 1;

        // 抽卡法力值
        public int nextDrawSp;
        /// <summary>
        /// Masking factor for nextDrawSp, handled by SetNextDrawSp and GetNextDrawSp in the same
        /// way as existSpEncrypt.
        /// </summary>
        public int nextDrawSpEncrypt = 1;

        //抽卡法力包括号内的数值
        public int nextDrawAddValue;
        public int nextDrawAddValueEncrypt = 1;

        /// <summary>
        /// One-based position in drawSpSequenceData. InitData reads entry currentDrawCount - 1, and
        /// AddNextDrawSp increments the count before reading. ResetData sets it back to 1.
        /// </summary>
        public int currentDrawCount = 1;

        // 已抽卡法力
        private List<int> drawSpSequenceData = BattleData.data_chess_const[20].GetArrayArrayInt()[0];
        /// <summary>
        /// Each entry of drawSpSequenceData is multiplied by this factor once InitData has masked
        /// the list, and AddNextDrawSp divides by it. The value 1 matches the unmasked list read
        /// from constant row 20 in the field initializer.
        /// </summary>
        private int drawSpSequenceDataEncrypt = 1;

        // 当次免费抽卡数量
        private int freeDrawNum;

        // 当次购买法力值次数
        private List<int> buyRogueSequenceData;
        /// <summary>
        /// Factor by which InitData multiplies every entry of buyRogueSequenceData; the price
        /// getters divide by it.
        /// </summary>
        private int buyRogueSequenceDataEncrypt = 1;
        /// <summary>
        /// One-based count for the price tables. GetBuyRoguePrice reads entry buyRogueCount - 1,
        /// AddRogueBuyCount advances it, and InitData sets it back to 1.
        /// </summary>
        public int buyRogueCount = 1;

        //操作md5
        public string opMd5;

        #region 配置
        //关卡配置
        public LevelInfo config;

        public MissionInfo missionConfig;

        public SceneInfo editorConfig;
        #endregion

        /// <summary>
        /// The presence of a key is the flag that IsBattleState tests. The stored value is the
        /// caller's parameter, or boxed true when that parameter is null.
        /// </summary>
        private Dictionary<BattleDefine.BattleState, object> battleStates = new Dictionary<BattleDefine.BattleState, object>();
        // 布阵需要替换的资源
        public Dictionary<int, int> dicMonsterReplaceResource = new Dictionary<int, int>();

        #region pve养成数据
        // 英雄
        public Dictionary<int, BattleHeroAttr> enterRoleAttr = new Dictionary<int, BattleHeroAttr>();
        // 上阵英雄ID列表
        public List<int> enterRoleList = new List<int>();
        // 替补英雄
        public Dictionary<int, BattleHeroAttr> enterRoleSubAttr = new Dictionary<int, BattleHeroAttr>();
        // 替补英雄ID列表
        public List<int> enterRoleSubList = new List<int>();
        // 进入战斗的英雄baseId对应HeroId
        public Dictionary<int, int> dicEnterRoleBaseId = new Dictionary<int, int>();

        // 游戏操作列表
        public List<BattleFrame> op = new List<BattleFrame>();


        /// <summary>
        /// Filled from enterData.mission[0] in SetLevelConfig.
        /// </summary>
        public ScMissionLevel battleMissionData;
        /// <summary>
        /// Filled from enterData.mission[1] in SetLevelConfig. InitData reads its chapter_id in
        /// non-cross pvp to choose monsterAllResist.
        /// </summary>
        public ScMissionLevel currentMaxMissionData;

        /// <summary>
        /// Set from the extra_args entry with key 3 when the battle is an EasterEgg cooperate
        /// battle; otherwise SetLevelConfig sets it to 0.
        /// </summary>
        public long battleEggItemId;

        /// <summary>
        /// Set from the extra_args entry with key 4 in the same EasterEgg cooperate case, and to 0
        /// otherwise.
        /// </summary>
        public long battleEggDifficult;

        // 随机种子
        public int miscSeed;
        #endregion
        #region 战斗信息

        /// <summary>
        /// 战斗id
        /// </summary>
        public int levelId;

        /// <summary>
        /// 战斗类型
        /// </summary>
        public BattleDefine.BattleType battleType;

        /// <summary>
        /// 战斗子类型
        /// </summary>
        public BattleDefine.BattleSubType battleSubType;

        /// <summary>
        /// 战斗时间
        /// </summary>
        public int battleLastTime;

        /// <summary>
        /// 战斗结果
        /// </summary>
        public BattleDefine.BattleResult battleResult;
        /// <summary>
        /// 0 unless SetLevelConfig matches the level id against one of its fixed ranges, which set
        /// it to 1 or 2; ResetData sets it back to 0.
        /// </summary>
        public int copCrazyState;

        /// <summary>
        /// 战斗开始协议的数据
        /// </summary>
        public Sc16502 enterData;

        /// <summary>
        /// 战斗结束的数据
        /// </summary>
        public Sc16510 resultData;
        public string strResultData;

        // 是否结束
        public bool overAniming = false;

        // 是否已经结束
        public bool isBattleOver = false;



        // 当前波次
        public int curRound;
        /// <summary>
        /// Written by SetRunError, read by GetRunError, and cleared by ResetData.
        /// </summary>
        private bool runError = false;
        public int killMonsterCount = 0;
        public int killBossCount = 0;
        public bool hideFaceNode;
        private bool isFlipBattle = false;

        //显示怪物信息界面
        public bool isShowMonsterDetail;

        //最后一场战斗结算
        public Sc16510 lastBattleResult;

        //上阵英雄统帅助力
        private Dictionary<int, List<PrepareHeroData>> dicPrepareHeroData = new Dictionary<int, List<PrepareHeroData>>();

        //猎魔者章节怪物魔抗数据
        public int monsterAllResist = 0;

        /// <summary>
        /// SetLevelConfig sets it to 1 for every level.
        /// </summary>
        public int pvpMonsterPhyFix;
        #endregion

        #region Lua Ctrl

        /// <summary>
        /// These collaborators are filled by OnLuaReload. None of them is set in the constructor,
        /// so they are unusable before initialization.
        /// </summary>
        private BattleEntityProxy battleEntityProxy;
        private BattleChessProxy battleChessProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleMonsterGridCtrl battleMonsterGridCtrl;
        private BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        private BattleRogueCtrl battleRogueCtrl;
        private BattlePvpCtrl battlePvpCtrl;
        private BattleHeroSkillPreviewCtrl battleHeroSkillPreviewCtrl;
        private BattleConfigProxy battleConfigProxy;
        private PlayerGuideCtrl playerGuideCtrl;
        private PlayerGuideEventCtrl playerGuideEventCtrl;

        private BattleAttrChangeCtrl battleAttrChangeCtrl;
        private BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;

        private BattleEventCtrl battleEventCtrl;
        private BattleFrameActionCtrl battleFrameActionCtrl;
        private BattleLevelProxy battleLevelProxy;
        private BattleLockStepCtrl battleLockStepCtrl;
        private BattleResultProxy battleResultProxy;
        private BattleTowerCtrl battleTowerCtrl;
        private BattleReportCtrl battleReportCtrl;
        private BattleDataProxy battleDataProxy;
        /// <summary>
        /// Lua instance returned by the Lua Facade.GetProxy for the BattleProxy class. It is passed
        /// as the self argument of every Lua call made here.
        /// </summary>
        private LuaTable ctrlFuncTable;
        /// <summary>
        /// Global Lua table named BattleProxy; the Lua methods ResetData and GetSkillLevUpInfo are
        /// looked up on it.
        /// </summary>
        private LuaTable ctrlClassTable;
        /// <summary>
        /// Process-wide GameContext, used here only to reach the Lua state.
        /// </summary>
        private Game.Logic.GameContext ctx = Game.Logic.GameContext.GetInstance();
        #endregion

        #region 周挑战
        private int weekChallengeBaseScore;
        // 生命值倍率换算积分比例
        private int weekChallengeHpMultipleScoreRatio;
        // 时间倍率换算积分比例
        private int weekChallengeTimeMultipleScoreRatio;

        // 阶段伤害积分
        public List<int> weekChallengeStepScore;

        /// <summary>
        /// Copied in InitData from WeeklyChallengeData for the current levelId, only for week
        /// challenge battles. ResetData clears it.
        /// </summary>
        public List<int[]> dicWeekChallengeGatePermillageDmgScore = new List<int[]>();

        // 挑战分数
        public int weekChallengeScore;
        /// <summary>
        /// Masking factor for weekChallengeScore; GetWeekChallengeScore divides by it.
        /// </summary>
        public int weekChallengeScoreEncrypt = 1;
        #endregion
        #region pvp buff
        /// <summary>
        /// ResetData restores this to 100.
        /// </summary>
        public int pvpUnitHpRate = 100;
        #endregion
        private Dictionary<int, int> dicHeroStepAttackRatio = new Dictionary<int, int>();

        /// <summary>
        /// Loads the week challenge constants from the constant rows 703 to 706. It also loads an
        /// unmasked default buy-price table from row 107; InitData replaces that table with a
        /// masked copy.
        /// </summary>
        public BattleProxy(Facade facade) : base(facade)
        {
            weekChallengeBaseScore = BattleData.data_chess_const[703].GetArrayInt()[0];
            weekChallengeHpMultipleScoreRatio = BattleData.data_chess_const[704].GetArrayInt()[0];
            weekChallengeTimeMultipleScoreRatio = BattleData.data_chess_const[705].GetArrayInt()[0];
            weekChallengeStepScore = BattleData.data_chess_const[706].GetArrayArrayInt()[0];
            buyRogueSequenceData = BattleData.data_chess_const[107].GetArrayArrayInt()[0];
        }

        /// <summary>
        /// Resolves collaborators from the Facade. The first group is reassigned on every call,
        /// while the group behind the null checks keeps the instance it got on the first call.
        /// After that it binds the Lua side.
        /// </summary>
        public override void OnLuaReload()
        {

            battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            battleChessProxy = Facade.GetProxy<BattleChessProxy>();
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            battleMonsterGridCtrl = Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleMonsterSpecTypeCtrl = Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleRogueCtrl = Facade.GetCtrl<BattleRogueCtrl>();
            battlePvpCtrl = Facade.GetCtrl<BattlePvpCtrl>();
            battleHeroSkillPreviewCtrl = Facade.GetCtrl<BattleHeroSkillPreviewCtrl>();
            battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            playerGuideCtrl = Facade.GetCtrl<PlayerGuideCtrl>();
            playerGuideEventCtrl = Facade.GetCtrl<PlayerGuideEventCtrl>();

            battleAttrChangeCtrl = Facade.GetCtrl<BattleAttrChangeCtrl>();
            battleHeroEchoAttributeCtrl = Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();

            battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();
            battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();

            if (battleLevelProxy == null)
            {
                battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();
            }
            if (battleLockStepCtrl == null)
            {
                battleLockStepCtrl = Facade.GetCtrl<BattleLockStepCtrl>();
            }
            if (battleResultProxy == null)
            {
                battleResultProxy = Facade.GetProxy<BattleResultProxy>();
            }

            if (battleTowerCtrl == null)
            {
                battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
            }
            if (battleReportCtrl == null)
            {
                battleReportCtrl = Facade.GetCtrl<BattleReportCtrl>();
            }
            if (battleDataProxy == null)
            {
                battleDataProxy = Facade.GetProxy<BattleDataProxy>();
            }
            // Calls the Lua Facade.GetProxy with the BattleProxy class table to obtain the Lua
            // instance. Both tables must exist in the Lua state, or the casts and calls fail.
            LuaFunction getProxyLuaFunction = ((LuaTable)ctx.LuaState["Facade"]).GetLuaFunction("GetProxy");
            ctrlClassTable = (LuaTable)ctx.LuaState["BattleProxy"];
            ctrlFuncTable = getProxyLuaFunction.Invoke<LuaTable, LuaTable>(ctrlClassTable);

        }
        public override void OnInitialize()
        {
            OnLuaReload();
        }

        /// <summary>
        /// Returns the per-battle fields to their defaults and then resets the Lua side. It does
        /// not reset battleType, battleSubType, levelId, isBattle, the cost sequences or
        /// buyRogueCount; InitPreData and InitData set those before the next battle.
        /// </summary>
        public override void ResetData()
        {
            isFlipBattle = false;

            currentDrawCount = 1;
            // Each masked value is reset together with its factor (0 and 1), so that its getter
            // reads 0.
            existSp = 0;
            existSpEncrypt = 1;
            nextDrawSp = 0;
            nextDrawSpEncrypt = 1;
            nextDrawAddValue = 0;
            nextDrawAddValueEncrypt = 1;
            freeDrawNum = 0;
            config = null;
            missionConfig = null;
            editorConfig = null;
            battleMissionData = null;
            currentMaxMissionData = null;
            miscSeed = 0;
            dicMonsterReplaceResource.Clear();
            enterRoleAttr.Clear();
            enterRoleList.Clear();
            enterRoleSubAttr.Clear();
            enterRoleSubList.Clear();
            dicEnterRoleBaseId.Clear();
            op.Clear();
            enterData = null;
            pvpUnitHpRate = 100;
            battleStates.Clear();
            battleLastTime = 0;
            battleResult = BattleDefine.BattleResult.none;
            copCrazyState = 0;

            isBattleOver = false;
            curRound = 0;
            runError = false;
            killMonsterCount = 0;
            killBossCount = 0;

            dicPrepareHeroData.Clear();
            dicWeekChallengeGatePermillageDmgScore.Clear();

            weekChallengeScore = 0;
            weekChallengeScoreEncrypt = 1;

            monsterAllResist = 0;

            // Requires ctrlClassTable and ctrlFuncTable, so OnLuaReload must already have run.
            ResetDataLua();

        }

        /// <summary>
        /// 战斗是否已经结束
        /// </summary>
        /// <returns></returns>
        public bool IsBattleOver()
        {
            return isBattleOver;
        }

        public void SetBattleState(BattleDefine.BattleState state, object param)
        {
            // The state is only a flag; a null param is stored as true so that the dictionary
            // holds a value for it.
            battleStates[state] = param == null ? true : param;
        }
        public void ClearBattleState(BattleDefine.BattleState state)
        {
            battleStates.Remove(state);
        }
        public bool IsBattleState(BattleDefine.BattleState state)
        {
            return battleStates.ContainsKey(state);
        }

        public bool IsBattle()
        {
            return isBattle;
        }

        public bool IsBattleing()
        {
            // True only once the battle is both set up (isBattle) and begun (isBeginBattle).
            return isBattle && isBeginBattle;
        }

        /// <summary>
        /// 是pvp
        /// </summary>
        /// <returns></returns>
        public bool IsPvp()
        {
            return battleType == BattleDefine.BattleType.pvp;
        }
        public bool IsArenaPvp()
        {
            return battleType == BattleDefine.BattleType.pvp && battleSubType == BattleDefine.BattleSubType.arenaPvp;
        }

        public bool IsGuildPvp()
        {
            return battleType == BattleDefine.BattleType.pvp && battleSubType == BattleDefine.BattleSubType.guildPvp;
        }
        public bool IsMinePvp()
        {
            return battleType == BattleDefine.BattleType.pvp && battleSubType == BattleDefine.BattleSubType.minePvp;
        }
        public bool IsCrossPvp()
        {
            // Cross pvp covers two subtypes: crossGradePvp and crossOfficialPvp.
            return battleType == BattleDefine.BattleType.pvp && (battleSubType == BattleDefine.BattleSubType.crossGradePvp || battleSubType == BattleDefine.BattleSubType.crossOfficialPvp);
        }
        /// <summary>
        /// 单人模式，例如打怪推图
        /// </summary>
        /// <returns></returns>
        public bool IsSingleMode()
        {
            // Same test as IsSingle.
            return battleType == BattleDefine.BattleType.single;
        }

        public bool IsSingle()
        {
            return battleType == BattleDefine.BattleType.single;
        }

        public bool IsCooperate()
        {
            return battleType == BattleDefine.BattleType.cooperate;
        }

        public bool IsPve()
        {
            // Same test as IsCooperate: every cooperate battle counts as pve.
            return battleType == BattleDefine.BattleType.cooperate;
        }

        /// <summary>
        /// 奇葩勇士副本
        /// </summary>
        /// <returns></returns>
        public bool IsEasterEggCooperate()
        {
            // EasterEgg is a cooperate subtype, so IsCooperate is also true here; InitData checks
            // this case first for that reason.
            return battleType == BattleDefine.BattleType.cooperate &&
            battleSubType == BattleDefine.BattleSubType.EasterEgg;
        }

        public bool IsSingleMission()
        {
            return battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.mission;
        }

        public bool IsSingleTrain()
        {
            return battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.train;
        }

        public bool IsSingleGoldDungeon()
        {
            return battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.goldDungeon;
        }

        public bool IsSingleGuildChallenge()
        {
            return battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.guildChallenge;
        }

        public bool IsSingleChristmasChallenge()
        {
            return battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.christmasChallenge;
        }

        public bool IsSingleWeekChallenge()
        {
            return battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.weekChallenge;
        }
        public bool IsSingleTower()
        {
            return battleType == BattleDefine.BattleType.single && battleSubType == BattleDefine.BattleSubType.tower;
        }

        public void SetRunError(bool flag)
        {
            runError = flag;
        }

        public bool GetRunError()
        {
            return runError;
        }

        /// <summary>
        /// 检测UUID
        /// </summary>
        public bool CheckUuid(string uuid)
        {
            return true;
        }

        /// <summary>
        /// 获得角色的模块数据
        /// </summary>
        public BattleHeroAttr GetRoleAttr(int id)
        {
            // Searches the entered heroes first and then the substitutes; it returns null when the
            // id is in neither dictionary.
            BattleHeroAttr roleAttr = null;
            bool isEnter = enterRoleAttr.TryGetValue(id, out roleAttr);
            if (!isEnter)
            {
                isEnter = enterRoleSubAttr.TryGetValue(id, out roleAttr);
            }
            if (!isEnter)
            {
                return null;
            }

            return roleAttr;
        }

        /// <summary>
        /// Maps a base id to a hero id through dicEnterRoleBaseId, which InitHero fills, and then
        /// looks that hero up. It returns null for a base id the player did not bring.
        /// </summary>
        public BattleHeroAttr GetRoleAttrByBaseId(int baseId)
        {
            int heroId;
            bool isMe = dicEnterRoleBaseId.TryGetValue(baseId, out heroId);
            if (isMe)
            {
                return GetRoleAttr(heroId);
            }
            return null;
        }
        public BattleHeroAttr GetGroupIndexRoleAttr(int groupIndex, int id)
        {
            // The player's own group is served from this proxy's dictionaries; any other group is
            // served by battlePvpProxy.
            if (battlePvpProxy.IsMe(groupIndex))
            {
                return GetRoleAttr(id);
            }
            return battlePvpProxy.GetRoleAttr(id);
        }
        public BattleHeroAttr GetGroupIndexRoleAttrByBaseId(int groupIndex, int baseId)
        {
            if (battlePvpProxy.IsMe(groupIndex))
            {
                return GetRoleAttrByBaseId(baseId);
            }
            return battlePvpProxy.GetRoleAttrByBaseId(baseId);
        }


        /// <summary>
        /// Returns 0 when the base id is unknown, because TryGetValue leaves the out value at its
        /// default.
        /// </summary>
        public int GetHeroIdByBaseId(int baseId)
        {
            int heroId;
            dicEnterRoleBaseId.TryGetValue(baseId, out heroId);
            return heroId;
        }
        /// <summary>
        /// 变更现存法力值
        /// </summary>
        /// <param name="value"></param>
        public void ChangeExistSp(int value)
        {

            // Unmasks, adds and re-masks. For example, a real value of 10 stored as 370 with
            // factor 37 becomes 15 stored under a fresh factor, such as 15 × 412 = 6180.
            SetExistSp(GetExistSp() + value);

        }
        /// <summary>
        /// 左上角法魂
        /// </summary>
        /// <param name="value"></param>
        public void SetExistSp(int value)
        {
            // A fresh factor on every set means that equal values are stored differently each
            // time. The product value × factor must fit in an int, and the factor can be as large
            // as 999.
            this.existSpEncrypt = UnityEngine.Random.Range(1, 1000);
            this.existSp = value * this.existSpEncrypt;

            // The player guide is notified of the unmasked mana only while a guide is running.
            if (playerGuideCtrl.IsInGuiding())
            {
                playerGuideEventCtrl.Trigger("BattleSpChanged", GetExistSp());
            }

        }

        public int GetExistSp()
        {
            return this.existSp / this.existSpEncrypt;
        }

        /// <summary>
        /// 抽卡法魂
        /// </summary>
        /// <param name="value"></param>
        public void SetNextDrawSp(int value)
        {
            this.nextDrawSpEncrypt = UnityEngine.Random.Range(1, 1000);
            this.nextDrawSp = value * this.nextDrawSpEncrypt;
        }
        public int GetNextDrawSp()
        {
            return nextDrawSp / nextDrawSpEncrypt;
        }

        /// <summary>
        /// 下一次抽卡增加法魂
        /// </summary>
        public void AddNextDrawSp()
        {
            // The count is advanced before the lookup; once it passes the end of the sequence, the
            // last entry is reused. For example, with 3 entries, count 4 reads entry 2. The entry
            // is divided by drawSpSequenceDataEncrypt to recover the real cost, which
            // SetNextDrawSp then masks with its own factor.
            currentDrawCount++;
            int num = 0;
            if (currentDrawCount > drawSpSequenceData.Count)
            {
                num = drawSpSequenceData[drawSpSequenceData.Count - 1];
            }

            else
            {
                num = drawSpSequenceData[currentDrawCount - 1];
            }
            num = num / drawSpSequenceDataEncrypt;
            SetNextDrawSp(num);
        }


        /// <summary>
        /// 更改免费抽卡数量
        /// </summary>
        public void ChangeFreeDrawNum(int num)
        {
            // Unmasked counter; num may be negative, and no lower bound is applied here.
            this.freeDrawNum += num;
        }

        /// <summary>
        /// 免费抽卡数量
        /// </summary>
        public int GetFreeDrawNum()
        {
            return freeDrawNum;
        }

        /// <summary>
        /// 增加法魂购买次数
        /// </summary>
        public void AddRogueBuyCount()
        {
            buyRogueCount++;
        }

        /// <summary>
        /// 获取购买法魂价格
        /// </summary>
        public int GetBuyRoguePrice()
        {
            // Reads entry buyRogueCount - 1, and uses the last entry once the count reaches the
            // table length. For example, with 4 prices, counts 4 and 6 both read entry 3. The
            // stored price is divided by the factor that InitData applied.
            int price = 0;
            if (buyRogueCount >= buyRogueSequenceData.Count)
            {
                price = buyRogueSequenceData[buyRogueSequenceData.Count - 1];
            }
            else
            {
                price = buyRogueSequenceData[buyRogueCount - 1];
            }
            price = price / buyRogueSequenceDataEncrypt;
            return price;
        }

        /// <summary>
        /// 获取上次购买法魂价格
        /// </summary>
        public int GetLastBuyRoguePrice()
        {
            // Price of the purchase just before the current count. It returns 0 while
            // buyRogueCount is 1 (no purchase yet), and otherwise reads entry buyRogueCount - 2,
            // falling back to the last entry when that runs past the table.
            int buyRogueCountLast = buyRogueCount - 1;
            int price = 0;
            if (buyRogueCountLast > buyRogueSequenceData.Count)
            {
                price = buyRogueSequenceData[buyRogueSequenceData.Count - 1];
            }
            else if (buyRogueCountLast > 0)
            {
                price = buyRogueSequenceData[buyRogueCountLast - 1];
            }
            if (price != 0)
            {
                price = price / buyRogueSequenceDataEncrypt;
                return price;
            }
            return 0;
        }

        #region 周挑战
        public void ChangeWeekChallengeScore(int value)
        {
            // Once battlePvpProxy reports a result, the score is frozen and further changes are
            // ignored.
            if (battlePvpProxy.result != BattleDefine.BattleResult.none)
            {
                return;
            }
            // Unmasks the current score, adds value, and re-masks with a new factor from
            // BaseUtils.MathRandom(1, 1000).
            var score = GetWeekChallengeScore();
            weekChallengeScoreEncrypt = BaseUtils.MathRandom(1, 1000);
            weekChallengeScore = (score + value) * weekChallengeScoreEncrypt;
        }
        public void SetWeekChallengeScore(int value)
        {
            if (battlePvpProxy.result != BattleDefine.BattleResult.none)
            {
                return;
            }
            weekChallengeScoreEncrypt = BaseUtils.MathRandom(1, 1000);
            weekChallengeScore = value * weekChallengeScoreEncrypt;
        }

        public int GetWeekChallengeScore()
        {
            // Divides the masked score by its factor in float and floors the result. For example,
            // a stored 12000 with factor 40 gives 300.
            return Mathf.FloorToInt((float)weekChallengeScore / weekChallengeScoreEncrypt);
        }
        #endregion

        /// <summary>
        /// 初始化战斗开始数据
        /// </summary>
        public void InitData()
        {
            // Branches on battleType and battleSubType, so SetLevelConfig (through InitPreData)
            // must run first. Each branch chooses the starting mana and the draw-cost sequence
            // from its own pair of constant rows.
            battleLastTime = 0;
            battleResult = BattleDefine.BattleResult.none;
            isBattleOver = false;


            if (IsPvp())
            {
                SetExistSp(BattleData.data_chess_const[204].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[201].GetArrayArrayInt()[0];
            }
            else if (IsEasterEggCooperate())
            {
                SetExistSp(BattleData.data_chess_const[901].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[401].GetArrayArrayInt()[0];
            }
            else if (IsCooperate())
            {
                SetExistSp(BattleData.data_chess_const[402].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[401].GetArrayArrayInt()[0];
            }
            #region 日常副本
            else if (IsSingleGoldDungeon())
            {
                SetExistSp(BattleData.data_chess_const[502].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[501].GetArrayArrayInt()[0];
            }
            else if (IsSingleGuildChallenge())
            {
                SetExistSp(BattleData.data_chess_const[602].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[601].GetArrayArrayInt()[0];
            }
            #endregion
            else if (IsSingleWeekChallenge())
            {
                SetExistSp(BattleData.data_chess_const[702].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[701].GetArrayArrayInt()[0];
            }
            else if (IsSingleTower())
            {
                SetExistSp(BattleData.data_chess_const[802].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[801].GetArrayArrayInt()[0];
            }
            else if (IsSingleChristmasChallenge())
            {               
                SetExistSp(BattleData.data_chess_const[1002].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[1001].GetArrayArrayInt()[0];
            }
            else
            {
                SetExistSp(BattleData.data_chess_const[108].GetArrayInt()[0]);
                drawSpSequenceData = BattleData.data_chess_const[20].GetArrayArrayInt()[0];
            }
            // The first draw cost comes from the still-unmasked table at currentDrawCount - 1,
            // which ResetData has set to 1. That is why this read comes before the masking loop
            // below.
            SetNextDrawSp(drawSpSequenceData[currentDrawCount - 1]);

            // The default buy-price table comes from row 107; tower battles replace it with row
            // 804.
            buyRogueSequenceData = BattleData.data_chess_const[107].GetArrayArrayInt()[0];

            //修改法魂购买门槛
            if (IsSingleTower())
            {
                buyRogueSequenceData = BattleData.data_chess_const[804].GetArrayArrayInt()[0];
            }

            buyRogueCount = 1;

            // 随机一个乘法系数n，client以及server计算上乘以n，通信的数据也乘个n。
            // 这样如果被其他人简单的函数断点，没法直接获取数值
            drawSpSequenceDataEncrypt = UnityEngine.Random.Range(1, 1000);
            // 复制一个新的持久对象
            // 为了阻止修改原来的drawSpSequenceData底层数据
            drawSpSequenceData = CloneUtils.Copytab(drawSpSequenceData);
            // Multiplies every entry by the new factor. For example, with factor 250, entries [2,
            // 3, 5] become [500, 750, 1250], and AddNextDrawSp divides them back.
            for (int i = 0; i < drawSpSequenceData.Count; i++)
            {
                drawSpSequenceData[i] = drawSpSequenceData[i] * drawSpSequenceDataEncrypt;
            }

            // 同上
            buyRogueSequenceDataEncrypt = UnityEngine.Random.Range(1, 1000);
            buyRogueSequenceData = CloneUtils.Copytab(buyRogueSequenceData);
            for (int i = 0; i < buyRogueSequenceData.Count; i++)
            {
                buyRogueSequenceData[i] = buyRogueSequenceData[i] * buyRogueSequenceDataEncrypt;
            }

            if (IsSingleWeekChallenge())
            {
                dicWeekChallengeGatePermillageDmgScore = CloneUtils.Copytab<int[]>(WeeklyChallengeData.data_get_level_fire_drop[this.levelId]);
            }

            // Picks the first [min, max, resist] row whose chapter range contains the player's
            // highest chapter. For example, with rows [1,5,100] and [6,10,200], chapter 7 gives
            // 200. If no row matches, the earlier value stays in place. SetUnitAttr then writes it
            // to each unit's all_resist.
            if (IsPvp() && !IsCrossPvp())
            {
                List<List<int>> monsterAllResistData = BattleData.data_chess_const[213].GetArrayArrayArrayInt()[0];
                PrintUtils.LogTable("monsterAllResistData", monsterAllResistData);
                var chapter = currentMaxMissionData.chapter_id;
                foreach (var r in monsterAllResistData)
                {
                    if (chapter >= r[0] && chapter <= r[1])
                    {
                        monsterAllResist = r[2];
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化英雄数据
        /// </summary>

        public void InitHero(List<ScArenaHeroInfo> heroList)
        {
            // 创建英雄行为数据对象
            for (int i = 0; i < heroList.Count; i++)
            {
                // Builds one BattleHeroAttr for each server hero, taking the static hero config by
                // base id, and registers it as an entered hero.
                ScArenaHeroInfo heroData = heroList[i];
                HeroInfo heroConfig = battleConfigProxy.Get_HeroData_data_get_base(heroData.base_id);

                BattleHeroAttr singleAttr = new BattleHeroAttr();
                singleAttr.baseId = heroData.base_id;
                singleAttr.baseData = heroData;
                singleAttr.skillLevs = new Dictionary<int, int>();
                singleAttr.step = 0;
                singleAttr.config = heroConfig;
                singleAttr.nature = (HeroEnum.Nature)heroConfig.character;
                singleAttr.canUpgradeSkills = new List<ScSkillBase>();

                // 技能开启顺序配置检查
                if (BattleDefine.isHeroSkillPreview)
                {
                    // In skill preview mode, the server skill list is replaced by level-1 entries
                    // for each skill in the config's main_ui_skills.
                    List<ScSkillBase> skillList = new List<ScSkillBase>();
                    foreach (int skillId in heroConfig.main_ui_skills)
                    {
                        skillList.Add(new ScSkillBase { skill_id = skillId, skill_lev = 1 });
                    }
                    heroData.skills = skillList;
                }
                // Maps priority to skill id for skills whose rel_type is not 1, and asserts that
                // no two such skills share a priority. Skills with rel_type 1 are not checked.
                Dictionary<int, int> skillOrderCheck = new Dictionary<int, int>();
                foreach (ScSkillBase skill in heroData.skills)
                {
                    SkillInfo skillInfo = battleConfigProxy.Get_SkillData_data_skill_base(skill.skill_id);
                    AssertExUtils.IsNotNull(skillInfo, "技能配置不存在[技能.{0}]", skill.skill_id);
                    // Skills of skill_type 3 are collected as upgradable. Every skill, whatever
                    // its type, records its level in skillLevs.
                    if (skillInfo.skill_type == 3)
                    {
                        singleAttr.canUpgradeSkills.Add(skill);
                    }
                    if (skillInfo.rel_type != 1)
                    {
                        int exist;
                        AssertExUtils.IsTrue(!skillOrderCheck.TryGetValue(skillInfo.priority, out exist), "英雄存在相同优先级技能[英雄ID:{0}][技能ID:{1},{2}]", heroData.base_id, skill.skill_id, exist);
                        skillOrderCheck[skillInfo.priority] = skill.skill_id;
                    }
                    singleAttr.skillLevs[skill.skill_id] = skill.skill_lev;
                }

                // 数据混淆翻倍
                if (heroData.encryptMultNum == 0)
                {
                    // An encryptMultNum of 0 marks attributes that are not yet masked, so a
                    // heroData seen a second time is not multiplied again. Each attribute id must
                    // be known to KvData.AttrIdToName, or the assertion fires.
                    heroData.encryptMultNum = UnityEngine.Random.Range(1, 1000);
                    foreach (var attr in heroData.attr)
                    {
                        string attrName;
                        AssertExUtils.IsTrue(KvData.AttrIdToName.TryGetValue(attr.name, out attrName), "不存在的属性类型[属性ID:{0}]", attr.name);
                        attr.val = attr.val * heroData.encryptMultNum;
                    }
                }

                singleAttr.canReplace = true;


                // A repeated hero id overwrites its dictionary entries but is appended to
                // enterRoleList again. enterRoleList keeps the server order, which GetHeroIndex
                // relies on.
                enterRoleAttr[heroData.id] = singleAttr;
                enterRoleList.Add(heroData.id);
                dicEnterRoleBaseId[heroData.base_id] = heroData.id;

                battleReportCtrl.ReportInitHeroAttr(battlePvpProxy.groupIndex, heroData);
            }
        }
        /// <summary>
        /// Rebuilds a hero entity's attribute dictionary from its server panel data. The dictionary
        /// keeps its own factor under the key "encryptMultNum", created at random if absent. Unless
        /// only the star step changes, the add, mult, final-mult and ten-thousandth attributes are
        /// zeroed first. Base-mult attributes are only created when missing, so their existing
        /// values survive.
        /// </summary>
        public void SetHeroAttr(int heroId, HeroEntityData entityData, bool isChangeStep = false)
        {
            var attrDict = entityData.attr;
            var specAttr = entityData.specialAttr;
            var groupIndex = entityData.groupIndex;
            var step = entityData.step;
            BattleHeroAttr roleAttr = battlePvpProxy.IsMe(groupIndex) ? GetRoleAttr(heroId) : battlePvpProxy.GetRoleAttr(heroId);
            AssertExUtils.IsNotNull(roleAttr, "无法通过heroId[{0}]groupIndex[{1}]获取数据", heroId, groupIndex);
            ScArenaHeroInfo baseData = roleAttr.baseData;
            int baseId = roleAttr.baseData.base_id;
            HeroInfo heroConfig = battleConfigProxy.Get_HeroData_data_get_base(baseId);

            long encryptMultNum;
            if (!attrDict.TryGetValue("encryptMultNum", out encryptMultNum))
            {
                encryptMultNum = UnityEngine.Random.Range(1, 1000);
                attrDict["encryptMultNum"] = encryptMultNum;
            }
            if (!isChangeStep)
            {
                // 属性全部重置
                foreach (var k in BattleDefine.AddAttrName.Dict)
                {
                    attrDict[k.Value] = 0;
                }
                foreach (var k in BattleDefine.MultAttrName.Dict)
                {
                    attrDict[k.Value] = 0;
                }
                foreach (var k in BattleDefine.FinalMultAttrName.Dict)
                {
                    attrDict[k.Value] = 0;
                }
                foreach (var k in BattleDefine.GetBaseMulAttrName)
                {
                    if (!attrDict.ContainsKey(k))
                    {
                        attrDict[k] = 0;
                    }
                }
                foreach (var k in BattleDefine.GetTenThousandthAttrName)
                {
                    attrDict[k.Key] = 0;
                }
            }

            // Unmasks each panel value with the server data's factor and re-masks it with the
            // dictionary's factor. For example, 3500 with factor 7 gives 500, which becomes 150000
            // under factor 300. This requires baseData.encryptMultNum to be nonzero, as InitHero
            // ensures.
            foreach (ScBaseAttr attr in baseData.attr)
            {
                string attrName;
                AssertExUtils.IsTrue(KvData.AttrIdToName.TryGetValue(attr.name, out attrName), "不存在的面板属性类型[属性ID:{0}]", attr.name);
                long tvalue = attr.val / baseData.encryptMultNum;
                attrDict[attrName] = tvalue * encryptMultNum;
                string baseAttrName;
                if (BattleDefine.BaseAttrName.Dict.TryGetValue(attrName, out baseAttrName))
                {
                    attrDict[baseAttrName] = tvalue * encryptMultNum;
                }

                // Attack speed also gets mult_atk_speed, set to the star ratio's offset from the
                // neutral 100. For example, a ratio of 120 stores 20 × factor.
                if (attrName == BattleDefine.Attr.atk_speed)
                {
                    int ratio = GetHeroStepAttackSpeedRatio(baseData.base_id, step) - 100;
                    attrDict["mult_" + attrName] = ratio * encryptMultNum;
                }
            }
            // Copies spec_attr by position, overwriting existing slots and appending the rest. Any
            // slots beyond spec_attr's length are left as they were.
            for (int i = 0; i < roleAttr.baseData.spec_attr.Count; i++)
            {
                var sa = roleAttr.baseData.spec_attr[i];
                if (i <= specAttr.Count - 1)
                {
                    specAttr[i] = sa;
                }
                else
                {
                    specAttr.Add(sa);
                }
            }

            #region 类型为生命的百分比
            // max_hp is taken from the first star_hp row whose first element equals the step. If
            // no row matches, the panel max_hp set above remains.
            foreach (var statStep in heroConfig.star_hp)
            {
                if (statStep[0] == step)
                {
                    attrDict[BattleDefine.Attr.max_hp] = statStep[1] * encryptMultNum;
                    break;
                }
            }
            // Current hp starts equal to max_hp; both values are already masked by the same
            // factor.
            attrDict[BattleDefine.Attr.hp] = attrDict[BattleDefine.Attr.max_hp];

            attrDict["base_move_speed"] = 0;
            #endregion
        }

        public void SetHeroEchoAttr(BattleHeroEntity heroEntity, int groupIndex)
        {
            // Applies every echo attribute recorded for the group to this hero; the group must be
            // present in dicGroupIndexEchoAttrList.
            foreach (var n in battlePvpProxy.dicGroupIndexEchoAttrList[groupIndex])
            {
                int attrName = n.name;
                int attrValue = n.val;
                battleHeroEchoAttributeCtrl.SetHeroEchoAttribute(attrName, attrValue, heroEntity);
            }
        }
        /// <summary>
        /// Computes the attributes of a monster or hero summon from its unit config and level
        /// template. Max hp is accumulated in totalBaseAttr across the loop, adjusted by hooks and
        /// echo attributes, and written after the loop. The other attributes are written as they
        /// are computed. Every stored value is multiplied by the dictionary's factor.
        /// </summary>
        public void SetUnitAttr(UnitAttrData param)
        {
            int baseId = param.baseId;
            EntityAttrDataInfo attrDict = param.attrDict;
            int lev = param.lev;
            int groupIndex = param.groupIndex;
            bool isHeroSummon = param.isHeroSummon;
            int multValue = param.multValue;
            int step = param.step;
            int parentEntityId = param.parentEntityId;
            // A gateId of 0 in the parameters means the current battlePvpProxy.gateId.
            int gateId = param.gateId == 0 ? battlePvpProxy.gateId : param.gateId;
            long addCrystalGolemHp = param.addCrystalGolemHp;
            long addCrystalGolemAtk = param.addCrystalGolemAtk;

            UnitInfo unitConfig = battleConfigProxy.Get_UnitData_data_unit_data(baseId);
            int unitLevConfigKey = Define.ConfigKey(unitConfig.template_id, lev);
            UnitLevTemplateInfo unitLevLevel = battleConfigProxy.Get_UnitData_data_unit_lev_template_data(unitLevConfigKey);
            AssertExUtils.IsNotNull(unitLevLevel, "单位不存在等级配置[单位ID.{0}][模板ID.{1}][等级.{2}]", baseId, unitConfig.template_id, lev);
            UnitHeroSummonInfo unitHeroSummonData = isHeroSummon ? battleConfigProxy.GetUnitHeroSummonData(groupIndex, baseId, step) : null;

            // Unlike heroes, a unit dictionary without a factor gets 1 rather than a random one.
            long encryptMultNum;
            if (!attrDict.TryGetValue("encryptMultNum", out encryptMultNum))
            {
                encryptMultNum = 1;
                attrDict["encryptMultNum"] = encryptMultNum;
            }

            // A factor of 0 in the parameters means a neutral 1.0.
            float hpFactor = param.hpFactor != 0 ? param.hpFactor : 1.0f;
            float phyFactor = param.phyFactor != 0 ? param.phyFactor : 1.0f;

            long monsterHpRatio = 0;
            long monsterAtkRatio = 0;
            // In cooperate, pvp and week challenge battles, the group hp and attack ratios are
            // applied later as per-mille bonuses added on top. In other battles they act here as
            // per-mille multipliers. For example, a ratio of 1200 turns a base of 100 into 120
            // here, but into 100 + 120 = 220 in the later step. Summons skip the early step.
            bool isSinglePvpCoopMonster = IsCooperate() || IsPvp() || IsSingleWeekChallenge();
            if (!isHeroSummon && !isSinglePvpCoopMonster)
            {
                monsterHpRatio = this.battlePvpProxy.dicGroupIndexMonsterHpRatio[groupIndex];
                monsterAtkRatio = this.battlePvpProxy.dicGroupIndexMonsterAtkRatio[groupIndex];
            }

            // Per-mille multipliers where 1000 is neutral. Tower battles scale them by the level
            // buff data and by the relative layer's hp_ratio. For example, buffInfo[0] = 1500
            // makes hp 1.5 times as large.
            long realityPraise = 1000;// 现实的赞
            long realityAttackJudge = 1000;//现实的砸

            if (IsSingleTower())
            {
                var buffInfo = battleTowerCtrl.levelMonsterAttrData;
                if (buffInfo != null)
                {
                    realityPraise = global::IntMath.Divide((realityPraise * buffInfo[0]), 1000);
                    realityAttackJudge = global::IntMath.Divide((realityAttackJudge * buffInfo[1]), 1000);
                }

                var relativeLayer = battleTowerCtrl.GetRelativeLayerConfig(gateId);
                if (relativeLayer != null)
                {
                    realityPraise = global::IntMath.Divide((realityPraise * relativeLayer.hp_ratio), 1000);
                }

            }

            // Max hp is accumulated as (baseValue × multValue / 100) + addValue, with multValue
            // 100 as neutral. A positive multValue in the parameters replaces it.
            var totalBaseAttr = new AttrHpData { baseValue = 0, addValue = 0, multValue = 100 };
            if (multValue != 0 && multValue > 0)
            {
                totalBaseAttr.multValue = multValue;
            }

            foreach (var m in KvData.AttrIdToName)
            {
                string attr = m.Value;
                // Every known attribute starts from the unit's level template value, and some are
                // then replaced below.
                long baseValue = unitLevLevel.GetIntValue(attr);

                if (attr == BattleDefine.Attr.max_hp)
                {
                    // test estimates the magnitude of the hp after the ratios, in order to choose
                    // largeScaling. Products under 1e13 are scaled by 1000, under 1e14 by 100,
                    // under 1e15 by 10, and larger ones are not scaled. The hp is carried at that
                    // larger scale through the per-mille divisions and divided back at the end.
                    // This keeps more digits for small values while keeping large ones within
                    // long. For example, test = 5e12 gives 1000.
                    long test = (long)(baseValue * unitConfig.hp_factor * hpFactor);
                    if (monsterHpRatio != 0)
                    {
                        test = test * monsterHpRatio;
                    }
                    if (realityPraise != 1000)
                    {
                        test = test * realityPraise;
                    }
                    int largeScaling = 1;
                    if (test < 10000000000000)
                    {
                        largeScaling = 1000;
                    }
                    else if (test < 100000000000000)
                    {
                        largeScaling = 100;
                    }
                    else if (test < 1000000000000000)
                    {
                        largeScaling = 10;
                    }

                    if (largeScaling != 1)
                    {
                        baseValue = (long)(baseValue * unitConfig.hp_factor * hpFactor * largeScaling);
                    }
                    else
                    {
                        baseValue = (long)(baseValue * unitConfig.hp_factor * hpFactor);
                    }

                    if (monsterHpRatio != 0)
                    {
                        baseValue = (global::IntMath.Divide(baseValue * monsterHpRatio, 1000));
                    }

                    if (realityPraise != 1000)
                    {
                        baseValue = global::IntMath.Divide(baseValue * realityPraise, 1000);
                    }
                    else
                    {
                        baseValue = global::IntMath.Divide(baseValue, 1);
                    }
                    if (largeScaling != 1)
                    {
                        baseValue = global::IntMath.Divide(baseValue, largeScaling);
                    }

                }
                else if (attr == BattleDefine.Attr.phy_atk)
                {
                    // Attack comes from unitConfig.phy_atk rather than the level template, and is
                    // carried at ×1000 through the ratios. For example, phy_atk 20 with phyFactor
                    // 1.5 gives 30000, which becomes 30 after the final division by 1000.
                    baseValue = (long)(unitConfig.phy_atk * phyFactor * 1000);

                    if (monsterAtkRatio != 0)
                    {
                        baseValue = (global::IntMath.Divide(baseValue * monsterAtkRatio, 1000));
                    }

                    baseValue = (global::IntMath.Divide(baseValue * realityAttackJudge, 1000));
                    baseValue = global::IntMath.Divide(baseValue, 1000);

                }
                else if (attr == BattleDefine.Attr.move_speed)
                {
                    baseValue = (long)(baseValue * unitConfig.move_factor);
                }
                else if (attr == BattleDefine.Attr.atk_speed)
                {
                    baseValue = unitConfig.atk_speed;
                }
                else
                {
                    // Other attributes can be replaced by a monster trait whose key is the
                    // attribute id as a string.
                    string attrIdKey = m.Key.ToString();
                    if (unitConfig.monster_traits.ContainsKey(attrIdKey))
                    {
                        baseValue = unitConfig.monster_traits[attrIdKey];
                    }
                }

                // Max hp is not written in this loop; it goes into totalBaseAttr.baseValue and is
                // finished after the loop.
                if (attr == BattleDefine.Attr.max_hp)
                {
                    if (isHeroSummon)
                    {
                        BattleBaseEntity parentEntity = battleEntityProxy.GetEntity(parentEntityId);
                        if (parentEntity != null)
                        {
                            long parentPhyAtk = parentEntity.GetTotalAttr(BattleDefine.Attr.phy_atk);
                            // A summon with a living parent gets hp_base_value plus the parent's
                            // total attack × hp_ratio / 1000. For example, 500 + 2000 × 300 / 1000
                            // = 1100. Crystal golem hp is then added to it.
                            totalBaseAttr.baseValue = unitHeroSummonData.hp_base_value + (global::IntMath.Divide(parentPhyAtk * unitHeroSummonData.hp_ratio, 1000));
                        }
                        else
                        {
                            totalBaseAttr.baseValue = baseValue;
                        }
                        totalBaseAttr.baseValue = totalBaseAttr.baseValue + addCrystalGolemHp;

                        int baseId2 = parentEntity != null ? parentEntity.entityData.baseId : 0;
                        BattleHeroAttr roleAttr = parentEntity != null ? GetGroupIndexRoleAttrByBaseId(groupIndex, baseId2) : null;
                        if (roleAttr != null)
                        {
                            int hp = 100;
                            int test = 100;
                            int additional = 0;
                            // The parent's special attributes adjust summon hp. Ways 7 and 10 add
                            // to one percentage and way 82 to a second, both starting at 100, and
                            // way 8 adds a flat amount. Way 10 reads its value from args at step -
                            // 1, so step must be at least 1.
                            foreach (var spec in parentEntity != null ? parentEntity.entityData.specialAttr : roleAttr.baseData.spec_attr)
                            {
                                if (spec.way == 7)
                                {
                                    hp += spec.value;
                                }
                                else if (spec.way == 82)
                                {
                                    test += spec.value;
                                }
                                else if (spec.way == 8)
                                {
                                    additional += spec.value;
                                }
                                else if (spec.way == 10)
                                {
                                    hp += spec.args[step - 1];
                                }
                            }
                            // Both percentages are applied together. For example, 1100 × 120 × 110
                            // / 10000 = 1452, plus the flat additional.
                            totalBaseAttr.baseValue = (global::IntMath.Divide(totalBaseAttr.baseValue * hp * test, 10000) + additional);
                        }
                    }
                    else
                    {
                        totalBaseAttr.baseValue = baseValue;
                    }
                    // The event hook may replace the base hp for this unit's category, group and
                    // summon flag.
                    totalBaseAttr.baseValue = battleEventCtrl.OnSetMonsterBaseAttr(attr, baseId, totalBaseAttr.baseValue, (BattleDefine.UnitCategoryType)unitConfig.unit_category_type, groupIndex, isHeroSummon);
                }
                else
                {
                    if (baseValue == 0)
                    {
                        baseValue = 0;
                    }
                    // Every non-hp attribute passes through the same base-attribute hook before it
                    // is stored.
                    baseValue = battleEventCtrl.OnSetMonsterBaseAttr(attr, baseId, baseValue, (BattleDefine.UnitCategoryType)unitConfig.unit_category_type, groupIndex, isHeroSummon);

                    if (attr == BattleDefine.Attr.phy_atk)
                    {
                        if (isSinglePvpCoopMonster)
                        {
                            monsterAtkRatio = this.battlePvpProxy.dicGroupIndexMonsterAtkRatio[groupIndex];
                            if (monsterAtkRatio != 0)
                            {
                                // Cooperate, pvp and week challenge monsters get the attack ratio
                                // as an added per-mille bonus. For example, 100 with ratio 200
                                // becomes 120.
                                baseValue = baseValue + (global::IntMath.Divide(baseValue * monsterAtkRatio, 1000));
                            }
                        }
                        baseValue = baseValue + addCrystalGolemAtk;
                        attrDict["base_" + BattleDefine.Attr.phy_atk] = baseValue * encryptMultNum;
                    }
                    else if (attr == BattleDefine.Attr.atk_speed)
                    {
                        if (this.IsPvp())
                        {
                            // Unit attack speed is doubled in pvp before it is stored.
                            baseValue = baseValue * 2;
                        }
                        // Attack, attack speed and move speed are stored under their base_ names;
                        // the other attributes are stored under their own names.
                        attrDict["base_" + BattleDefine.Attr.atk_speed] = baseValue * encryptMultNum;
                    }
                    else if (attr == BattleDefine.Attr.move_speed)
                    {
                        attrDict["base_" + BattleDefine.Attr.move_speed] = baseValue * encryptMultNum;
                    }
                    else
                    {
                        attrDict[attr] = baseValue * encryptMultNum;
                    }
                }
            }

            {
                // The extra-attribute hook and, for summons, the group's echo attributes may
                // change totalBaseAttr before hp is finalized.
                battleAttrChangeCtrl.OnChangeMonsterExtraAttr((BattleDefine.UnitCategoryType)unitConfig.unit_category_type, attrDict, param, totalBaseAttr);
                if (isHeroSummon)
                {
                    foreach (var n in battlePvpProxy.dicGroupIndexEchoAttrList[groupIndex])
                    {
                        int attrName = n.name;
                        int attrValue = n.val;
                        battleHeroEchoAttributeCtrl.SetSummonUnitEchoAttribute(attrName, attrValue, attrDict, totalBaseAttr);
                    }
                }
                long result = 0;
                if (totalBaseAttr.multValue != 100)
                {
                    // For example, base 1000, mult 150 and add 50 give 1000 × 150 / 100 + 50 =
                    // 1550.
                    result = (global::IntMath.Divide(totalBaseAttr.baseValue * totalBaseAttr.multValue, 100) + totalBaseAttr.addValue);
                }
                else
                {
                    result = totalBaseAttr.baseValue + totalBaseAttr.addValue;
                }

                result = battleEventCtrl.OnSetMonsterTotalAttr(BattleDefine.Attr.max_hp, baseId, result, (BattleDefine.UnitCategoryType)unitConfig.unit_category_type, groupIndex, isHeroSummon);

                if (isHeroSummon)
                {
                    BattleBaseEntity parentEntity = this.battleEntityProxy.GetEntity(parentEntityId);
                    if (parentEntity != null)
                    {
                        var parentEntityData = parentEntity.entityData as HeroEntityData;
                        if (parentEntityData != null && parentEntityData.summonHpRatio != 0)
                        {
                            // A summon's hp is scaled by its parent hero's summonHpRatio when that
                            // ratio is nonzero.
                            result = BattleHelper.CalPctValue(result, parentEntityData.summonHpRatio);
                        }
                    }
                }
                else
                {
                    if (isSinglePvpCoopMonster)
                    {
                        monsterHpRatio = this.battlePvpProxy.dicGroupIndexMonsterHpRatio[groupIndex];
                        if (monsterHpRatio != 0)
                        {
                            // In cooperate, pvp and week challenge battles, the group hp ratio is
                            // added as a per-mille bonus. For example, 1000 with ratio 100 becomes
                            // 1100.
                            result = result + (global::IntMath.Divide(result * monsterHpRatio, 1000));
                        }
                    }
                }

                if (addCrystalGolemAtk != 0 || addCrystalGolemHp != 0)
                {
                    // Units with crystal golem bonuses gain hp from the group's star light
                    // percent. The multiplier is entry 0 of constant row 148 in single missions,
                    // and entry 1 otherwise.
                    List<int> crystalGolem = BattleData.data_chess_const[148].GetArrayArrayInt()[0];
                    int starReward = 0;
                    if (IsSingleMission())
                    {
                        starReward = crystalGolem[0];
                    }
                    else
                    {
                        starReward = crystalGolem[1];
                    }

                    int addHp = battleDataProxy.GetStarLightPercent(groupIndex);
                    // For example, starReward 50, percent 20 and result 1000 give 50 × 20 × 1000 /
                    // 100000 = 10, so the result becomes 1010.
                    result = (global::IntMath.Divide(starReward * addHp * result, 100000)) + result;
                    if (baseId == 97008)
                    {
                        // For base id 97008, the result is replaced by addCrystalGolemHp alone.
                        result = addCrystalGolemHp;
                    }
                }

                // max_hp, hp and init_max_hp all receive the same masked value.
                attrDict[BattleDefine.Attr.max_hp] = result * encryptMultNum;

                attrDict[BattleDefine.Attr.hp] = attrDict[BattleDefine.Attr.max_hp];
                attrDict[BattleDefine.Attr.init_max_hp] = attrDict[BattleDefine.Attr.max_hp];
                // monsterAllResist comes from InitData's chapter table; a value of 0 leaves
                // all_resist untouched.
                if (monsterAllResist != 0)
                {
                    attrDict[BattleDefine.Attr.all_resist] = monsterAllResist * encryptMultNum;
                }
            }
        }

        /// <summary>
        /// Resets a strategy role's attribute dictionary to fixed values, leaving every attribute
        /// at 0 except those set below. A missing factor is created at random, as for heroes.
        /// </summary>
        public void SetRoleStrategyAttr(EntityAttrDataInfo attrDict, int groupIndex)
        {

            long encryptMultNum;
            if (!attrDict.TryGetValue("encryptMultNum", out encryptMultNum))
            {
                encryptMultNum = UnityEngine.Random.Range(1, 1000);
                attrDict["encryptMultNum"] = encryptMultNum;
            }
            foreach (var attrName in BattleDefine.GetBaseMulAttrName)
            {
                attrDict[attrName] = 0;
            }
            foreach (var attr in BattleDefine.GetTenThousandthAttrName)
            {
                attrDict[attr.Key] = 0;
            }
            foreach (var k in BattleDefine.BaseAttrName.Dict)
            {
                string v = k.Key;
                string baseAttrName = k.Value;
                if (v == BattleDefine.Attr.phy_atk)
                {
                    attrDict[v] = 0;
                    attrDict[baseAttrName] = 0;
                }
                else if (v == BattleDefine.Attr.atk_speed)
                {
                    // Attack speed, and its base entry, is set to 1000, masked.
                    attrDict[v] = 1 * 1000 * encryptMultNum;
                    attrDict[baseAttrName] = 1 * 1000 * encryptMultNum;
                }
                else
                {
                    attrDict[baseAttrName] = 0;
                }
            }

            foreach (var k in BattleDefine.AddAttrName.Dict)
            {
                string addAttrName = k.Value;
                attrDict[addAttrName] = 0;
            }

            foreach (var k in BattleDefine.MultAttrName.Dict)
            {
                string multAttrName = k.Value;
                attrDict[multAttrName] = 0;
            }

            foreach (var k in BattleDefine.FinalMultAttrName.Dict)
            {
                attrDict[k.Value] = 0;
            }

            // Max HP is 1, masked like the other attributes, and HP copies it.
            attrDict[BattleDefine.Attr.max_hp] = 1 * encryptMultNum;
            attrDict[BattleDefine.Attr.hp] = attrDict[BattleDefine.Attr.max_hp];

            //BOSS伤害、物理伤害增加，由避难所 / 灵石提供
            attrDict[BattleDefine.Attr.fix_boss_dmg] = 0;
            attrDict[BattleDefine.Attr.fix_boss_phy] = 0;

            attrDict["base_move_speed"] = 0;
        }

        public void InitPreData(Sc16502 data)
        {
            // enterData must be stored first, because SetLevelConfig reads its mission list and
            // extra arguments.
            enterData = data;
            levelId = data.level_id;
            miscSeed = (int)data.misc_seed;

            // 初始化战斗data
            SetLevelConfig();
            // 初始化战斗editor
            SetEditorConfig();
        }
        /// <summary>
        /// config
        /// </summary>
        public void SetLevelConfig()
        {
            // Asserts that the level exists, then sets the battle type and subtype from it. The
            // raw level type is also passed to CSBattleDefine.
            LevelInfo levelConfig = battleConfigProxy.Get_LevelData_data_level_data(levelId);
            AssertExUtils.IsNotNull(levelConfig, "[策划的问题]关卡配置缺失(level_data)[关卡id.{0}]", levelId);
            config = levelConfig;
            battleType = (BattleDefine.BattleType)levelConfig.level_type;
            CSBattleDefine.SetBattleType(levelConfig.level_type);

            battleSubType = (BattleDefine.BattleSubType)levelConfig.level_sub_type;
            dicMonsterReplaceResource = new Dictionary<int, int>();
            // Each replace entry is a [from, to] pair of resource ids; for a repeated from id, the
            // later pair wins.
            foreach (int[] replaceData in levelConfig.monster_replace_resource)
            {
                dicMonsterReplaceResource[replaceData[0]] = replaceData[1];
            }

            MissionInfo missionInfo;
            // missionConfig is set only for single battles that have mission data; ResetData nulls
            // it otherwise.
            if (IsSingle() && MissionData.data_mission_data.TryGetValue(levelConfig.id, out missionInfo))
            {
                missionConfig = missionInfo;
            }
            pvpMonsterPhyFix = 1;
            // 读取战斗起始目标数据
            battleMissionData = enterData.mission[0];
            currentMaxMissionData = enterData.mission[1];
            battleEggItemId = 0;
            battleEggDifficult = 0;
            if (IsPve())
            {
                if (IsEasterEggCooperate())
                {
                    // Only extra_args keys 3 and 4 are read; other keys are ignored.
                    foreach (var e in enterData.extra_args)
                    {
                        if (e.key == 3)
                        {
                            battleEggItemId = e.val;
                        }
                        else if (e.key == 4)
                        {
                            battleEggDifficult = e.val;
                        }
                    }
                    PrintUtils.LogErrorFormat("battleEggItemId {0} {1}", battleEggItemId, battleEggDifficult);
                    // copCrazyState is chosen by fixed level id ranges in each branch; a level
                    // outside the ranges keeps the value 0 set by ResetData.
                    if (this.levelId >= 430101 && levelId <= 430112)
                    {
                        copCrazyState = 1;
                    }
                }
                else
                {
                    // Non-EasterEgg cooperate levels are looked up in the cooperate level table,
                    // and the result is passed to CooperateProxy.GetCoopDungeonType.
                    var dungeonType = DungeonData.data_get_cooperate_level[levelId];
                    var ctrl = Facade.GetProxy<CooperateProxy>();
                    ctrl.GetCoopDungeonType(dungeonType);
                    if (this.levelId >= 320108 && levelId <= 320121)
                    {
                        copCrazyState = 1;
                    }
                    else if (this.levelId >= 320201 && levelId <= 320299)
                    {
                        copCrazyState = 2;
                    }
                }
            }
        }

        public void SetEditorConfig()
        {
            // The local config shadows the field. The editor key is "scene_" followed by the
            // level's editor_id, so editor_id 12 gives "scene_12", and the assertion fires if that
            // scene is missing.
            LevelInfo config = battleConfigProxy.Get_LevelData_data_level_data(this.levelId);
            editorConfig = battleConfigProxy.Get_SceneEditor("scene_" + config.editor_id);
            AssertExUtils.IsNotNull(editorConfig, "地编配置不存在[ID:{0}]", config.editor_id);
        }

        public int GetHeroStepAttackRatio(BattleHeroEntity heroEntity)
        {
            int ratio = 100;
            int step = heroEntity.entityData.step;
            HeroInfo heroConfig = heroEntity.GetConfigData();
            // Reads the star attack factor by position rather than by matching the step. For
            // example, step 3 reads row 2's second value. It returns 100 when the table has fewer
            // rows than step.
            if (heroConfig.star_atk_factor.Length >= step)
            {
                ratio = heroConfig.star_atk_factor[step - 1][1];
            }
            return ratio;
        }

        public int GetHeroStepAttackSpeedRatio(int baseId, int step)
        {
            int ratio = 100;
            HeroInfo heroConfig = battleConfigProxy.Get_HeroData_data_get_base(baseId);
            // Unlike GetHeroStepAttackRatio, this matches the row whose first element equals the
            // step, and returns 100 when there is none.
            foreach (int[] starRatio in heroConfig.star_atk_speed_factor)
            {
                if (starRatio[0] == step)
                {
                    ratio = starRatio[1];
                    break;
                }
            }
            return ratio;
        }

        /// <summary>
        /// 游戏时间
        /// </summary>
        public int GetTime()
        {
            // Multiplies the current logic frame count by a fixed 66 per frame.
            return BattleDefine.logicFrame * 66;
        }

        public int GetHeroIndex(int baseId)
        {
            int index = 0;
            // Returns the position in enterRoleList of the first hero with this base id. It
            // returns 0 when none matches, which cannot be told apart from the first position.
            // Every listed id must resolve through GetRoleAttr.
            for (int i = 0; i < enterRoleList.Count; i++)
            {
                int heroId = enterRoleList[i];
                BattleHeroAttr singleAttr = GetRoleAttr(heroId);
                if (baseId == singleAttr.baseData.base_id)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }
        public string DumpHero()
        {
            StringBuilder sb = new StringBuilder();

            // Produces a single-line text such as "MyHero [baseId:1,heroId:2],[roleName:x],", with
            // the role name only when battlePvpProxy knows the account.
            sb.Append("MyHero ");
            foreach (var roleInfo in dicEnterRoleBaseId)
            {
                var baseId = roleInfo.Key;
                var heroId = roleInfo.Value;
                sb.AppendFormat("[baseId:{0},heroId:{1}],", baseId, heroId);
            }

            ScArenaRoleInfo role = battlePvpProxy.GetRoleInfo(battlePvpProxy.accountId);
            if (role != null)
            {
                sb.AppendFormat("[roleName:{0}],", role.name);
            }

            return sb.ToString();
        }
        public bool IsFlipBattle()
        {
            return false;
        }

        /// <summary>
        /// 判断是否是翻转后的对方实体
        /// </summary>
        /// <param name="entityGroupIndex"></param>
        /// <returns></returns>
        public bool IsPvpFlipEntity(int entityGroupIndex)
        {
            // In pvp, any entity outside the player's own group counts as a flipped opponent
            // entity; outside pvp the result is always false.
            return this.IsPvp() && !(entityGroupIndex == battlePvpProxy.groupIndex);
        }

        #region 上阵统帅
        // 助阵英雄的备战数据
        public void ChangePrepareHeroData(int groupIndex, int heroId, int step, int changeNum)
        {
            // Only the player's own group keeps a queue, one per hero id.
            if (!battlePvpProxy.IsMe(groupIndex)) return;

            List<PrepareHeroData> list;
            if (!dicPrepareHeroData.TryGetValue(heroId, out list))
            {
                list = new List<PrepareHeroData>();
                this.dicPrepareHeroData[heroId] = list;
            }

            // A positive change queues that many copies at the given step, and notifies once.
            if (changeNum > 0)
            {
                for (int i = 1; i <= changeNum; i++)
                {
                    list.Add(new PrepareHeroData() { heroId = heroId, step = step });
                }
                NotifyEvent("UpdateHeroTipsItem", heroId);
            }
            else if (changeNum < 0)
            {
                // A negative change tries to place up to |changeNum| queued copies in order, each
                // on a random free grid through a place-role frame operation. A copy stays queued
                // when no grid is free, and a tip is shown instead.
                for (int i = 1; i <= math.abs(changeNum); i++)
                {
                    if (list.Count > 0)
                    {
                        var data = list[0];

                        int pos = battleFrameActionCtrl.GetRandomAvailablePlaceGrid(groupIndex);
                        if (pos != 0)
                        {
                            list.RemoveAt(0);
                            var placeRoleIntegrateFrameAction = BattleFrameActionData.GetPlaceRoleIntegrateData(pos, data.heroId, groupIndex, true, BattleDefine.HeroSource.Draw, data.step, 0, false);
                            battlePvpProxy.SendMyHeroOp(placeRoleIntegrateFrameAction);

                            NotifyEvent("UpdateHeroTipsItem", data.heroId);
                        }
                        else
                        {
                            NoticeManager.Instance.FloatTipsByString(T.TI18N("暂无空格子可上阵"));
                        }
                    }
                }
            }
        }
        #endregion
        #region 奇葩副本
        /// <summary>
        /// 计算城墙长度，如果从前排为第一排，从前往后的排序递增
        /// </summary>
        public int GetRampartLength(int grid)
        {
            var row = battleLevelProxy.GetGridRow(grid);
            var rampartLength = 0;

            if (IsCooperate())
            {
                // Cooperate boards count from 21 and the others from 15. For example, row 3 gives
                // 18 in cooperate and 12 otherwise.
                rampartLength = 21 - row;
            }
            else
            {
                rampartLength = 15 - row;
            }

            return rampartLength;
        }
        #endregion


        public void ResetDataLua()
        {
            // Calls the Lua ResetData with the Lua instance as self.
            ctrlClassTable.GetLuaFunction("ResetData").Call<LuaTable>(ctrlFuncTable);
        }

        public SkillLevUpInfo GetSkillLevUpInfo(int id)
        {
            // Lua returns a text of the form "name|desc|dmgSkillId|coolingSkillId", for example
            // "A|B|101|102". The last two fields must parse as int, and fewer than four fields
            // makes the indexing throw.
            string levUpTxt = ctrlClassTable.GetLuaFunction("GetSkillLevUpInfo").Invoke<LuaTable, int, string>(ctrlFuncTable, id);
            string[] arr1 = levUpTxt.Split("|");
            SkillLevUpInfo result = new SkillLevUpInfo();
            result.name = arr1[0];
            result.desc = arr1[1];
            result.logic_dmg_skill_id = System.Convert.ToInt32(arr1[2]);
            result.logic_cooling_skill_id = System.Convert.ToInt32(arr1[3]);
            return result;
        }
        public bool IsRemnantEntity(BattleBaseEntity entity)
        {
            if (IsSingleMission())
            {
                // In single missions, an elite farther than 3 from the rampart counts as remnant
                // when it is the only monster left in its group.
                if (FindEntityUtils.IsElite(entity) && entity.rampartLength > 3 && battleEntityProxy.GetMonsterCountByGroupIndex(entity.entityData.groupIndex) == 1)
                {//单人关卡的剩余单位
                    return true;
                }
            }
            else if (IsCooperate())
            {
                // In cooperate battles, any unit farther than 6 counts as remnant once its group
                // has fewer than 10 monsters. Every other battle type returns false.
                if (entity.rampartLength > 6 && battleEntityProxy.GetMonsterCountByGroupIndex(entity.entityData.groupIndex) < 10)
                {//协同关卡的剩余单位
                    return true;
                }
            }

            return false;
        }
    }
}
