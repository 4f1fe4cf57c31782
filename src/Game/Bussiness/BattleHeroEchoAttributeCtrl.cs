/*
 * Applies numeric attribute ids, each with a value, to one of three targets: a single hero, a
 * summoned unit's attribute table, or a whole side identified by group index 1 or 2. OnLuaReload
 * fills three dispatch tables. SetHeroEchoAttribute, SetSummonUnitEchoAttribute and DoGlobalAction
 * look up the handler for an id, pass the value through BattleAttrChangeCtrl.GetAttrValue and call
 * the handler; ids with no handler are ignored. Handlers change entity attributes directly, create
 * passives, buffs or events, or store values in dicGroupIndexSpecAttr. That per-group store is
 * read later by the getters and by the wall-immunity, revive, damage-randomizing, debuff-extension
 * and star-roll methods. OnLuaReload must run before any entry point is used, because it resolves
 * the collaborators and builds the tables.
 */
using System;
using System.Collections.Generic;
using Game.BussinessData;
using Unity.Mathematics;

namespace Game.Bussiness
{

    /// <summary>
    /// Controller that sits between attribute sources and the battle state. It owns the per-group
    /// special-attribute store, which it mutates, and reads and writes life, shields and entities
    /// through the proxies and controllers it resolves from the Facade.
    /// </summary>
    public class BattleHeroEchoAttributeCtrl : Controller
    {
        /// <summary>
        /// Integer keys for entries in dicGroupIndexSpecAttr whose values are structured objects,
        /// such as dictionaries or WeightMinMaxElement, rather than plain counters. These keys
        /// share the same per-group dictionaries as raw config ids such as 1034, 4041, 4046 and
        /// 4054. A new constant must therefore not equal any attribute id that SetSpecAttr can
        /// write, or the two meanings would overwrite each other.
        /// </summary>
        public class dicSpecSign
        {
            // 免伤或者霸道战败的复活
            public const int rampartInvincible = 987654;
            // 最后伤害随机
            public const int finalDmgRandom = 987655;
            // BOSS概率权重
            public const int bossLotteryWeight = 987656;
            // 必暴击bonus
            public const int probCriticalHitBonus = 987657;
            // 必中bonus
            public const int probHitBonus = 987658;
            // 必出现小强
            public const int fixDog = 987659;
            // 一定概率下出现飞龙
            public const int fixDragonProb = 987660;
            // 快走金币事件
            public const int fixSpiderEvent = 987661;
            // 必出现飓风
            public const int fixTornadoEvent = 987662;
            // 额外三选一英雄格子 下个英雄 Buff Id List
            public const int freePlaceHeroExtraBuffIdData = 987663;
            // 暴击伤害随机
            public const int critDmgRandom = 987664;
            // 自动复活CD
            public const int summonDieCD = 987665;
            // 延长中毒时间
            public const int poisonOver = 987666;
            //  中毒下2倍伤害概率
            public const int poisonDoubleDmgProb = 987667;
            // 下个中毒伤害提升
            public const int nextPoisonDmgIncrease = 987668;
            // 周挑战下次
            public const int weekChallengeKill = 987669;
            // 天梯挑战下次
            public const int towerChallengeKill = 987670;
            // 小强皮肤
            public const int fixSkinDog = 987671;
            // 障碍物受伤击飞自己概率
            public const int rampartProbBeatBack = 987672;
            // 哪吒分身
            public const int nezhaSplit = 987673;
            // 概率把场上单位的元素变成随机元素
            public const int randomChangeHeroElem = 987674;
            // 修改所有扩散的随机个数
            public const int changePenetrateNum = 987675;
            // 障碍物一定概率免伤
            public const int rampartProbInvincible = 987676;
            // 上个免费三选一获得老三件套
            public const int freePlaceHeroExtraOldTresData = 987677;
            // 下个艾泽拉斯能量电视英雄可以选择某个选择福泽
            public const int magicalTvChooseRogueEvents = 987678;
            // 下个毒液事件消耗能量减免
            public const int fixVenomEvent = 987679;
            // 下个哥斯拉事件固定能量花费
            public const int fixGodzillaEvent = 987680;
            // 上个活动英雄格子可以获得活动道具活动货币
            public const int supportToGodzilla = 987681;
            // 一定段数下次哥斯拉事件固定千分比能量
            public const int fixPerGodzilla = 987682;
            // 至少4个英雄 达到5星
            public const int maxStarMerge = 987683;
            // 四合一 有2个英雄达到最高星级，下个英雄升为最高星
            public const int bdFourToOne = 987684;
        }
        // 法则更改（和原先策略对应 方便自动对照）
        private BattleAttrChangeCtrl battleAttrChangeCtrl;

        /// <summary>
        /// Collaborators resolved from the Facade in OnLuaReload. None of the handlers below work
        /// until that method has run.
        /// </summary>
        private BattleProxy           battleProxy;
        private BattlePvpProxy        battlePvpProxy;
        private BattleChessProxy      battleChessProxy;
        private BattleLevelProxy      battleLevelProxy;
        private BattleEntityProxy     battleEntityProxy;
        private BattleConfigProxy     battleConfigProxy;
        /// <summary>
        /// The six references from here down are assigned only while still null, so a second
        /// OnLuaReload keeps the instances found the first time. The four above are looked up again
        /// on every reload.
        /// </summary>
        private BattleLiveHeroDataCtrl battleLiveHeroDataCtrl;
        private BattleTowerCtrl       battleTowerCtrl;
        private BattleFrameActionCtrl battleFrameActionCtrl;
        private BattleEventCtrl       battleEventCtrl;

        /// <summary>
        /// Two-level store: the outer key is the group index and the inner key is an attribute id
        /// or a dicSpecSign constant. Only groups 1 and 2 exist, so every method that indexes it
        /// with another group index throws KeyNotFoundException. Values are boxed ints for counters
        /// and flags, and dictionaries or other objects for structured entries. Readers cast them,
        /// so storing a value of the wrong type makes the later cast throw InvalidCastException.
        /// </summary>
        public Dictionary<int, Dictionary<int, object>> dicGroupIndexSpecAttr = new Dictionary<int, Dictionary<int, object>>()
        {
            { 1 , new Dictionary<int, object>() },
            { 2 , new Dictionary<int, object>() },
        };

        /// <summary>
        /// Does no work itself; wiring happens in OnInitialize through OnLuaReload.
        /// </summary>
        public BattleHeroEchoAttributeCtrl(Facade facade) : base(facade)
        {
        }

        public override void OnInitialize()
        {
            // Initialization and reload share one path, so startup and a script reload leave the
            // dispatch tables in the same state.
            OnLuaReload();
        }

        public override void OnLuaReload()
        {
            // Reassigned on every reload, unlike the null-guarded fields below.
            this.battleAttrChangeCtrl = Facade.GetCtrl<BattleAttrChangeCtrl>();

            this.battleProxy          = Facade.GetProxy<BattleProxy>();
            this.battlePvpProxy       = Facade.GetProxy<BattlePvpProxy>();
            this.battleChessProxy     = Facade.GetProxy<BattleChessProxy>();
            this.battleLevelProxy     = Facade.GetProxy<BattleLevelProxy>();

            if (this.battleEntityProxy == null) this.battleEntityProxy = Facade.GetProxy<BattleEntityProxy>();
            if (this.battleConfigProxy == null) this.battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            if (this.battleLiveHeroDataCtrl == null) this.battleLiveHeroDataCtrl = Facade.GetCtrl<BattleLiveHeroDataCtrl>();
            if (this.battleTowerCtrl == null) this.battleTowerCtrl = Facade.GetCtrl<BattleTowerCtrl>();
            if (this.battleFrameActionCtrl == null) this.battleFrameActionCtrl = Facade.GetCtrl<BattleFrameActionCtrl>();
            if (this.battleEventCtrl == null) this.battleEventCtrl = Facade.GetCtrl<BattleEventCtrl>();

            // Only heroHandles is emptied before it is rebuilt. summonUnitHandles and
            // globalHandles are overwritten key by key, so a reload replaces existing entries
            // there but never drops any.
            this.heroHandles.Clear();
            // Ids routed to ChangeHeroAttribute. That handler finds an attribute name in one of
            // the four name tables, then filters or rescales the value by battle mode, career,
            // step or range before adding it.
            this.heroHandles[1015] = this.ChangeHeroAttribute;

            this.heroHandles[1016] = this.ChangeHeroAttribute;

            this.heroHandles[1026] = this.ChangeHeroAttribute;

            this.heroHandles[1027] = this.ChangeHeroAttribute;

            this.heroHandles[1028] = this.ChangeHeroAttribute;

            this.heroHandles[1023] = this.ChangeHeroAttribute;

            this.heroHandles[1024] = this.ChangeHeroAttribute;

            this.heroHandles[1054] = this.ChangeHeroAttribute;

            this.heroHandles[1076] = this.ChangeHeroAttribute;

            this.heroHandles[1077] = this.ChangeHeroAttribute;

            this.heroHandles[1078] = this.ChangeHeroAttribute;

            this.heroHandles[1079] = this.ChangeHeroAttribute;

            this.heroHandles[1080] = this.ChangeHeroAttribute;

            this.heroHandles[1081] = this.ChangeHeroAttribute;

            this.heroHandles[1082] = this.ChangeHeroAttribute;

            this.heroHandles[4003] = this.ChangeHeroAttribute;

            this.heroHandles[4004] = this.ChangeHeroAttribute;

            this.heroHandles[4005] = this.ChangeHeroAttribute;

            this.heroHandles[4006] = this.ChangeHeroAttribute;

            this.heroHandles[4007] = this.ChangeHeroAttribute;

            this.heroHandles[4008] = this.ChangeHeroAttribute;

            this.heroHandles[4009] = this.ChangeHeroAttribute;

            this.heroHandles[4010] = this.ChangeHeroAttribute;

            this.heroHandles[4011] = this.ChangeHeroAttribute;

            this.heroHandles[4012] = this.ChangeHeroAttribute;

            this.heroHandles[4014] = this.ChangeHeroAttribute;

            this.heroHandles[4015] = this.ChangeHeroAttribute;

            this.heroHandles[4035] = this.ChangeHeroAttribute;

            this.heroHandles[4050] = this.ChangeHeroAttribute;

            this.heroHandles[4096] = this.ChangeHeroAttribute;

            this.heroHandles[4097] = this.ChangeHeroAttribute;

            this.heroHandles[4098] = this.ChangeHeroAttribute;

            this.heroHandles[4100] = this.ChangeHeroAttribute;

            this.heroHandles[4102] = this.ChangeHeroAttribute;

            this.heroHandles[4103] = this.ChangeHeroAttribute;

            this.heroHandles[4104] = this.ChangeHeroAttribute;

            this.heroHandles[4122] = this.ChangeHeroAttribute;

            this.heroHandles[4123] = this.ChangeHeroAttribute;

            this.heroHandles[4124] = this.ChangeHeroAttribute;

            this.heroHandles[4125] = this.ChangeHeroAttribute;

            this.heroHandles[4136] = this.ChangeHeroAttribute;

            this.heroHandles[4140] = this.ChangeHeroAttribute;

            this.heroHandles[4145] = this.ChangeHeroAttribute;
            this.heroHandles[4165] = this.ChangeHeroAttribute;

            this.heroHandles[4083] = this.ChangeHeroAttribute;

            // Ids that attach a passive to the hero. 4013, 4072, 4073 and 4076 are also registered
            // in globalHandles under RoleAddPassive. The hero path and the group path are separate
            // tables, so one id can act on both a hero and a side's role entity.
            this.heroHandles[4013] = this.HeroAddPassive;

            this.heroHandles[4070] = this.HeroAddPassive;

            this.heroHandles[4071] = this.HeroAddPassive;

            this.heroHandles[4072] = this.HeroAddPassive;

            this.heroHandles[4073] = this.HeroAddPassive;

            this.heroHandles[4075] = this.HeroAddPassive;

            this.heroHandles[4076] = this.HeroAddPassive;

            this.heroHandles[4078] = this.HeroAddPassive;

            this.heroHandles[4082] = this.HeroAddPassive;

            this.heroHandles[1029] = this.HeroAddPassive;

            this.heroHandles[4092] = this.HeroAddPassive;

            this.heroHandles[4093] = this.HeroAddPassive;
            // HeroAddBuff indexes attrIdToBuffId directly, so each id registered here needs an
            // entry in that table or the call throws.
            this.heroHandles[4026] = this.HeroAddBuff;

            this.heroHandles[4027] = this.HeroAddBuff;
            // Converts the value into config for buff 220001 on the hero.
            this.heroHandles[1012] = this.ChangeHeroDmgIncreaseByReduceSpeed;
            // Ids that append a ScSpecAttr entry to the hero's special attributes, gated by the
            // hero's career for some of them.
            this.heroHandles[4017] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4018] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4019] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4020] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4021] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4043] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4044] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4055] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4056] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4059] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4079] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4080] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4081] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4085] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4087] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4099] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4090] = this.ChangeHeroSpecAttribute;
            this.heroHandles[4101] = this.ChangeHeroSpecAttribute;

            // The summon table works on an attribute dictionary and an AttrHpData, not on an
            // entity. 1006 and 1007 touch only the HP add and mult parts.
            this.summonUnitHandles[1006] = this.ChangeSummonUnitHp;

            this.summonUnitHandles[1007] = this.ChangeSummonUnitHp;

            // Summon ids whose names come from the shared name tables. ChangeSummonUnitAttribute
            // scales the value before adding it.
            this.summonUnitHandles[1008] = this.ChangeSummonUnitAttribute;

            this.summonUnitHandles[1009] = this.ChangeSummonUnitAttribute;

            this.summonUnitHandles[1010] = this.ChangeSummonUnitAttribute;

            this.summonUnitHandles[1011] = this.ChangeSummonUnitAttribute;
            this.summonUnitHandles[1013] = this.ChangeSummonUnitAttribute;

            // Group-level handlers take the value as object. DoGlobalAction passes an int, so it
            // arrives boxed and the handlers unbox it with (int).
            this.globalHandles[1017] = this.ChangeStationHp;

            this.globalHandles[1018] = this.ChangeStationHpRecover;

            this.globalHandles[1019] = this.ChangeGoldAddSpeed;
            this.globalHandles[1020] = this.ChangeStartGold;

            this.globalHandles[4072] = this.RoleAddPassive;

            this.globalHandles[4073] = this.RoleAddPassive;

            this.globalHandles[4013] = this.RoleAddPassive;

            this.globalHandles[4076] = this.RoleAddPassive;
            // Ids that spawn battle events. Each id except 1031 needs an entry in attrIdToEventId.
            // 1031 carries the event id itself in its value.
            this.globalHandles[4036] = this.CreateEvent;

            this.globalHandles[4049] = this.CreateEvent;

            this.globalHandles[4051] = this.CreateEvent;

            this.globalHandles[4052] = this.CreateEvent;

            this.globalHandles[4053] = this.CreateEvent;

            this.globalHandles[1031] = this.CreateEvent;

            this.globalHandles[4057] = this.CreateEvent;

            this.globalHandles[4058] = this.CreateEvent;

            this.globalHandles[4077] = this.CreateEvent;

            this.globalHandles[4088] = this.CreateEvent;

            this.globalHandles[4150] = this.CreateEvent;

            this.globalHandles[4089] = this.CreateEvent;

            this.globalHandles[4091] = this.CreateEvent;
            this.globalHandles[4166] = this.CreateEvent;

            this.globalHandles[4141] = this.CreateEvent;

            this.globalHandles[4143] = this.CreateEvent;

            this.globalHandles[4144] = this.CreateEvent;

            this.globalHandles[4146] = this.CreateEvent;

            this.globalHandles[4147] = this.CreateEvent;

            this.globalHandles[4105] = this.CreateEvent;

            this.globalHandles[4106] = this.CreateEvent;

            this.globalHandles[4107] = this.CreateEvent;

            this.globalHandles[4108] = this.CreateEvent;

            this.globalHandles[4109] = this.CreateEvent;

            this.globalHandles[4110] = this.CreateEvent;

            this.globalHandles[4111] = this.CreateEvent;

            this.globalHandles[4112] = this.CreateEvent;

            this.globalHandles[4113] = this.CreateEvent;

            this.globalHandles[4114] = this.CreateEvent;

            this.globalHandles[4115] = this.CreateEvent;

            this.globalHandles[4116] = this.CreateEvent;

            this.globalHandles[4117] = this.CreateEvent;

            this.globalHandles[4118] = this.CreateEvent;

            this.globalHandles[4119] = this.CreateEvent;

            this.globalHandles[4120] = this.CreateEvent;

            this.globalHandles[4121] = this.CreateEvent;

            this.globalHandles[4126] = this.CreateEvent;
            this.globalHandles[4127] = this.CreateEvent;
            // Rampart ids. ChangeRampartAttr reads only dicAttrIdToName, so each id here must have
            // a name there or it is silently skipped.
            this.globalHandles[4022] = this.ChangeRampartAttr;

            this.globalHandles[4023] = this.ChangeRampartAttr;

            this.globalHandles[4024] = this.ChangeRampartAttr;

            this.globalHandles[4025] = this.ChangeRampartAttr;

            this.globalHandles[4134] = this.ChangeRampartAttr;

            this.globalHandles[4135] = this.ChangeRampartAttr;

            this.globalHandles[4137] = this.ChangeRampartAttr;

            this.globalHandles[4138] = this.ChangeRampartAttr;
            this.globalHandles[4139] = this.ChangeRampartAttr;

            // 116 changes the side's damage by sign; 4164 adds a skill-cooldown special attribute
            // to the role entity.
            this.globalHandles[116]  = this.ChangeRoleAttr;
            this.globalHandles[4164] = this.ChangeRoleAttr;
            
            // Ids whose value is stored as-is in the per-group store for other systems to query
            // later. These are the entries that IsExistSpecAttr, GetSpecAttr and the immunity and
            // duration methods read.
            this.globalHandles[1034] = this.SetSpecAttr;
            this.globalHandles[4028] = this.SetSpecAttr;
            this.globalHandles[4029] = this.SetSpecAttr;
            this.globalHandles[4031] = this.SetSpecAttr;
            this.globalHandles[4032] = this.SetSpecAttr;
            this.globalHandles[4033] = this.SetSpecAttr;
            this.globalHandles[4034] = this.SetSpecAttr;
            this.globalHandles[4037] = this.SetSpecAttr;
            this.globalHandles[4066] = this.SetSpecAttr;
            this.globalHandles[4067] = this.SetSpecAttr;
            this.globalHandles[4068] = this.SetSpecAttr;

            this.globalHandles[4038] = this.SetSpecAttr;

            this.globalHandles[4039] = this.SetSpecAttr;

            this.globalHandles[4040] = this.SetSpecAttr;

            this.globalHandles[4041] = this.SetSpecAttr;

            this.globalHandles[4042] = this.SetSpecAttr;

            this.globalHandles[4045] = this.SetSpecAttr;

            this.globalHandles[4046] = this.SetSpecAttr;

            this.globalHandles[4047] = this.SetSpecAttr;
            this.globalHandles[4048] = this.SetSpecAttr;
            this.globalHandles[4054] = this.SetSpecAttr;
            this.globalHandles[4060] = this.SetSpecAttr;
            this.globalHandles[4061] = this.SetSpecAttr;

            this.globalHandles[4062] = this.SetSpecAttr;

            this.globalHandles[4063] = this.SetSpecAttr;

            this.globalHandles[4064] = this.SetSpecAttr;

            this.globalHandles[4065] = this.SetSpecAttr;
            this.globalHandles[4066] = this.SetSpecAttr;
            this.globalHandles[4067] = this.SetSpecAttr;
            this.globalHandles[4068] = this.SetSpecAttr;
            this.globalHandles[4074] = this.SetSpecAttr;
            this.globalHandles[4084] = this.SetSpecAttr;
            this.globalHandles[4086] = this.SetSpecAttr;
            this.globalHandles[4129] = this.SetSpecAttr;
            this.globalHandles[4130] = this.SetSpecAttr;
            this.globalHandles[4131] = this.SetSpecAttr;
            this.globalHandles[4132] = this.SetSpecAttr;
            this.globalHandles[4133] = this.SetSpecAttr;
            this.globalHandles[4142] = this.SetSpecAttr;
            this.globalHandles[4148] = this.SetSpecAttr;
            this.globalHandles[4151] = this.SetSpecAttr;
            this.globalHandles[4152] = this.SetSpecAttr;
            this.globalHandles[4155] = this.SetSpecAttr;
            this.globalHandles[4156] = this.SetSpecAttr;
            this.globalHandles[4157] = this.SetSpecAttr;
            this.globalHandles[4158] = this.SetSpecAttr;
            this.globalHandles[4159] = this.SetSpecAttr;
            this.globalHandles[4160] = this.SetSpecAttr;
            this.globalHandles[4161] = this.SetSpecAttr;
            this.globalHandles[4162] = this.SetSpecAttr;
            this.globalHandles[4163] = this.SetSpecAttr;
            // The last registration; after this the three tables are complete for this reload.
            this.globalHandles[9000] = this.SetSpecAttr;
        }



        /// <summary>
        /// Empty; all setup is in OnLuaReload and all clearing in ResetData.
        /// </summary>
        public void InitData() { }

        public override void ResetData()
        {
            // Replaces the store with a fresh pair of empty group dictionaries instead of clearing
            // the old ones. A reference obtained earlier through GetDicGroupIndexSpecAttr keeps
            // pointing at the old contents.
            this.dicGroupIndexSpecAttr = new Dictionary<int, Dictionary<int, object>>()
            {
                { 1, new Dictionary<int, object>() },
                { 2, new Dictionary<int, object>() },
            };
        }

        /// <summary>
        /// Hero handlers keyed by attribute id, each called as (attrId, converted value, hero).
        /// </summary>
        private Dictionary<int, Action<int, int, BattleHeroEntity>> heroHandles = new Dictionary<int, Action<int, int, BattleHeroEntity>>();
        /// <summary>
        /// Entry point for hero-level attributes. The value is passed through GetAttrValue only
        /// when a handler exists, so an unregistered id costs one lookup and changes nothing.
        /// </summary>
        public void SetHeroEchoAttribute(int attrId, int attrValue, BattleHeroEntity heroEntity)
        {
            if (this.heroHandles.TryGetValue(attrId, out Action<int, int, BattleHeroEntity> action))
            {
                attrValue = this.battleAttrChangeCtrl.GetAttrValue(attrId, attrValue);
                action(attrId, attrValue, heroEntity);
            }
        }

        /// <summary>
        /// Summon handlers keyed by attribute id. They receive the summon's attribute dictionary
        /// and HP data so they can adjust stats before the unit exists as an entity.
        /// </summary>
        private Dictionary<int, Action<int, int, EntityAttrDataInfo, AttrHpData>> summonUnitHandles = new Dictionary<int, Action<int, int, EntityAttrDataInfo, AttrHpData>>();
        /// <summary>
        /// Same lookup-then-convert flow as SetSeroEchoAttribute, applied to a summon's attribute
        /// dictionary and HP data instead of an entity.
        /// </summary>
        public void SetSummonUnitEchoAttribute(int attrId, int attrValue, EntityAttrDataInfo attrDict, AttrHpData attrHpData)
        {
            if (this.summonUnitHandles.TryGetValue(attrId, out Action<int, int, EntityAttrDataInfo, AttrHpData> action))
            {
                attrValue = this.battleAttrChangeCtrl.GetAttrValue(attrId, attrValue);
                action(attrId, attrValue, attrDict, attrHpData);
            }
        }


        /// <summary>
        /// Group-level handlers keyed by attribute id, called as (attrId, boxed value, group
        /// index).
        /// </summary>
        private Dictionary<int, Action<int, object, int>> globalHandles = new Dictionary<int, Action<int, object, int>>();
        /// <summary>
        /// Entry point for side-wide attributes. groupIndex selects which side's proxies, role
        /// entity or store slot the handler touches.
        /// </summary>
        public void DoGlobalAction(int attrId, int attrValue, int groupIndex)
        {
            // 4001 skips both the table and GetAttrValue. Its raw value goes to
            // ChangeStationShield with isTogether false, so only the side chosen by groupIndex
            // gains shield.
            if (attrId == 4001)
            {
                this.ChangeStationShield(attrId, attrValue, groupIndex);
                return;
            }

            // Conversion happens before dispatch, so every table handler sees the converted value,
            // not the raw one.
            if (this.globalHandles.TryGetValue(attrId, out Action<int, object, int> action))
            {
                attrValue = this.battleAttrChangeCtrl.GetAttrValue(attrId, attrValue);
                action(attrId, attrValue, groupIndex);
            }
        }

        /// <summary>
        /// General attribute names, the lowest-priority source in ChangeHeroAttribute and
        /// ChangeSummonUnitAttribute and the only source in ChangeRampartAttr. 4050's string is
        /// never used as a name, because its branch returns before SetAttr; the entry only lets the
        /// id pass the not-found check. 4140, 4103 and the crit ids use plain string names instead
        /// of BattleDefine constants.
        /// </summary>
        private Dictionary<int, string> dicAttrIdToName = new Dictionary<int, string>()
        {
            { 1005, BattleDefine.Attr.dmg_increase },
            { 1015, BattleDefine.Attr.dmg_increase },
            { 1016, BattleDefine.Attr.dmg_increase },
            { 1026, BattleDefine.Attr.battle_type_dmg_increase },
            { 1027, BattleDefine.Attr.battle_type_dmg_increase },
            { 1028, BattleDefine.Attr.battle_type_dmg_increase },
            { 1082, BattleDefine.Attr.battle_type_dmg_increase },
            { 4035, BattleDefine.Attr.dmg_increase },
            { 4050, "true" },
            { 4136, BattleDefine.Attr.boss_dmg_increase },
            { 4140, "add_fix_boss_phy" },
            { 4145, BattleDefine.Attr.not_restrain_dmg_increase },
            { 4165, BattleDefine.Attr.atk_full_hp_crit },
            { 4103, "add_fix_dmg" },
            { 4104, "add_fix_dmg" },
            { 4122, "add_crit_dmg" },
            { 4123, "add_crit_dmg" },
            { 4124, "add_crit_dmg" },
            { 4125, "add_crit_dmg" },
            { 1008, BattleDefine.Attr.crit_resist },
            { 1009, BattleDefine.Attr.crit_dmg_resist },
            { 1011, BattleDefine.Attr.dmg_reduce },
            { 1013, BattleDefine.Attr.reduce_move_speed_resist },
            { 4083, BattleDefine.Attr.dmg_increase },
            { 4008, BattleDefine.Attr.archer_dmg_increase },
            { 4009, BattleDefine.Attr.warrior_dmg_increase },
            { 4010, BattleDefine.Attr.summon_dmg_increase },
            { 4011, BattleDefine.Attr.controller_dmg_increase },
            { 4012, BattleDefine.Attr.support_dmg_increase },
            { 4014, BattleDefine.Attr.mage_dmg_increase },
            { 4015, BattleDefine.Attr.warlock_dmg_increase },
            { 4022, BattleDefine.Attr.rampart_fix_dmg },
            { 4023, BattleDefine.Attr.rampart_beat_back },
            { 4024, BattleDefine.Attr.melee_dmg_reduce },
            { 4025, BattleDefine.Attr.remote_dmg_reduce },
            { 4134, BattleDefine.Attr.melee_dmg_reduce_permil },
            { 4135, BattleDefine.Attr.remote_dmg_reduce_permil },
            { 4137, BattleDefine.Attr.fly_dmg_reduce_permil },
            { 4138, BattleDefine.Attr.meat_shield_dmg_reduce_permil },
            { 4139, BattleDefine.Attr.high_speed_dmg_reduce_permil },
            { 4149, BattleDefine.Attr.rampart_dmg_reduce_permil },
            { 4153, BattleDefine.Attr.rampart_prob_immune_atk },
            { 4154, BattleDefine.Attr.rampart_prob_invincible },
            { 1076, BattleDefine.Attr.crit_dmg_ratio },
            { 1078, BattleDefine.Attr.total_dmg_amplify },
            { 1079, BattleDefine.Attr.total_dmg_amplify },
            { 1081, BattleDefine.Attr.total_dmg_amplify },
        };

        /// <summary>
        /// Highest-priority names. 4103 and 4104 also appear in dicAttrIdToName, but this table
        /// wins, so those ids add to base_phy_atk.
        /// </summary>
        private Dictionary<int, string> dicBaseAttrIdToName = new Dictionary<int, string>()
        {
            { 1023, "base_phy_atk" },
            { 1024, "base_phy_atk" },
            { 4003, "base_phy_atk" },
            { 4004, "base_phy_atk" },
            { 4005, "base_phy_atk" },
            { 4006, "base_phy_atk" },
            { 4007, "base_phy_atk" },
            { 4096, "base_phy_atk" },
            { 4097, "base_phy_atk" },
            { 4098, "base_phy_atk" },
            { 4100, "base_phy_atk" },
            { 4102, "base_phy_atk" },
            { 4103, "base_phy_atk" },
            { 4104, "base_phy_atk" },
            { 1080, "base_phy_atk" },
        };

        /// <summary>
        /// Second priority after the base table.
        /// </summary>
        private Dictionary<int, string> dicAddAttrIdToName = new Dictionary<int, string>()
        {
            { 1004, "add_crit_dmg" },
        };

        /// <summary>
        /// Third priority; only consulted when neither the base nor the add table has the id.
        /// </summary>
        private Dictionary<int, string> dicMultAttrIdToName = new Dictionary<int, string>()
        {
            { 1001, "mult_phy_atk" },
            { 1002, "mult_atk_speed" },
            { 1010, "mult_move_speed" },
        };

        /// <summary>
        /// Used as a set through ContainsKey; the bool values are never read. In cooperative mode
        /// SetSpecAttr stores these ids on both groups as the maximum of both groups' values and
        /// the new one, instead of overwriting one group.
        /// </summary>
        private Dictionary<int, bool> copHighAttrId = new Dictionary<int, bool>()
        {
            { 4155, true },
            { 4156, true },
            { 4157, true },
            { 4158, true },
            { 4159, true },
            { 4160, true },
        };

        /// <summary>
        /// Appends one ScSpecAttr to the hero's entity data when the id's condition holds. For 4079
        /// and 4087 the entry gets a "way" looked up by name, a fixed target id and the value. For
        /// every other id, way is the attribute id itself and there is no target. Each call adds
        /// another entry, so repeated calls stack.
        /// </summary>
        private void ChangeHeroSpecAttribute(int attrId, int attrValue, BattleHeroEntity heroEntity)
        {
            HeroInfo heroConfigData = heroEntity.GetConfigData();
            bool isValid = false;
            ScSpecAttr sca = null;
            // The career checks compare against fixed career numbers from the hero config. Both
            // 4087 and any id not listed here pass for every hero.
            if (attrId == 4021)
            {
                isValid = heroConfigData.career == 5;
            }
            else if (attrId == 4020)
            {
                isValid = heroConfigData.career == 6;
            }
            else if (attrId == 4018 || attrId == 4080)
            {
                isValid = heroConfigData.career == 2;
            }
            else if (attrId == 4017)
            {
                isValid = heroConfigData.career == 4;
            }
            else if (attrId == 4019)
            {
                isValid = heroConfigData.career == 3;
            }
            else if (attrId == 4079)
            {
                isValid = heroConfigData.career == 1;
                int way  = BattleHeroSpecialAttributeCtrl.NameToId["上场添加buff"];
                // Fixed target id for this effect; the hero must also have career 1, or nothing is
                // added.
                int[] target = { 1002 };
                sca = new ScSpecAttr()
                {
                    way = way,
                    target = target,
                    value = attrValue
                };
            }
            else if (attrId == 4087)
            {
                isValid = true;
                int way  = BattleHeroSpecialAttributeCtrl.NameToId["上场添加buff"];
                // Unlike 4079, this effect has no career restriction.
                int[] target = { 7000127 };
                sca = new ScSpecAttr()
                {
                    way = way,
                    target = target,
                    value = attrValue
                };
            }
            else
            {
                isValid = true;
            }
            if (isValid)
            {
                // Still null for all ids except 4079 and 4087, which built their own entry with a
                // target.
                if (sca == null)
                {
                    sca = new ScSpecAttr()
                    {
                        way = attrId,
                        value = attrValue
                    };
                }
                // Adds to the list rather than replacing, so the same id applied twice leaves two
                // entries.
                heroEntity.GetEntityData().specialAttr.Add(sca);
            }
        }

        /// <summary>
        /// Resolves one attribute name by priority (base, then add, then mult, then general), runs
        /// an id-specific filter that may return early or replace attrValue, then adds the result
        /// to the hero's current value. For example, an attribute at 200 with a value of 50 becomes
        /// 250. Because it adds, applying the same id again stacks.
        /// </summary>
        private void ChangeHeroAttribute(int attrId, int attrValue, BattleHeroEntity heroEntity)
        {
            // All four tables are checked up front so the priority choice below can use the
            // results.
            bool exist = this.dicAttrIdToName.TryGetValue(attrId, out string attrName);
            bool existBase = this.dicBaseAttrIdToName.TryGetValue(attrId, out string attrBaseName);
            bool existAdd = this.dicAddAttrIdToName.TryGetValue(attrId, out string attrAddName);
            bool existMult = this.dicMultAttrIdToName.TryGetValue(attrId, out string attrMultName);
            // An id found in none of the four tables has no attribute name, so nothing is
            // changed.
            if (!exist && !existBase && !existAdd && !existMult)
            {
                return;
            }
            HeroInfo heroConfigData = heroEntity.GetConfigData();
            // The range description is compared against literal config strings, so a typo in the
            // config string disables 1015 and 1016 silently.
            string attrType     = heroConfigData.atk_range_desc;
            string finalAttrName = null;
            if (existBase)
            {
                finalAttrName = attrBaseName;
            }
            else if (existAdd)
            {
                finalAttrName = attrAddName;
            }
            else if (existMult)
            {
                finalAttrName = attrMultName;
            }
            else
            {
                finalAttrName = attrName;
            }

            // 攻击力只对近战(一格)有效
            if (attrId == 1015)
            {
                if (attrType != "一格")
                {
                    return;
                }
                // 麒麟攻击力只对远程攻击有效
            }
            else if (attrId == 1016)
            {
                // 1016 is the opposite of 1015: it skips melee heroes and heroes that do not
                // attack.
                if (attrType == "一格" || attrType == "不攻击")
                {
                    return;
                }
            }
            else if (attrId == 1023 || attrId == 1024)
            {
                //1V1回合制生效
                if ((attrId == 1023 && this.battleProxy.IsPvp()) || (attrId == 1024 && this.battleProxy.IsSingle()))
                {
                    attrValue = IntMath.Divide(heroConfigData.base_phy_atk[1] * attrValue, 100);
                }
                else
                {
                    return;
                }
            }
            else if (attrId == 1026 || attrId == 4103)
            {//上阵后全体英雄伤害提高（仅在竞技场生效，跨服除外）
                // Arena only; the cross-server PVP check below excludes that mode even though it
                // passes IsPvp.
                if (!this.battleProxy.IsPvp())
                    return;
                if (this.battleProxy.IsCrossPvp()) return;
            }
            else if (attrId == 1027 || attrId == 4104)
            {//上阵后全体英雄伤害提高（仅在征战生效）
                // Active only in the single mission mode.
                if (!this.battleProxy.IsSingleMission()) return;
            }
            else if (attrId == 1028 || attrId == 4136 || attrId == 4140)
            {//上阵后全体英雄伤害提高（仅在联谊boss生效）
                // Active only in the single guild challenge.
                if (!this.battleProxy.IsSingleGuildChallenge()) return;
            }
            else if (attrId == 4003 || attrId == 4004 || attrId == 4005 || attrId == 4006 || attrId == 4007 || attrId == 1080)
            {
                // Each of 4003 to 4007 requires one main_attr_type value; 1080 accepts any. The
                // flat value is replaced by CalPerMilValue of the hero's current base attack and
                // the value, so the bonus grows with existing attack instead of being fixed. A
                // hero whose type does not match its id returns with no change.
                int careerType = heroConfigData.main_attr_type;
                if (attrId == 4003 && careerType == 3)
                {//战骑属性的物攻英雄伤害提高
                    attrValue = BattleHelper.CalPerMilValue((int)heroEntity.GetAttr(finalAttrName), attrValue);
                }
                else if (attrId == 4004 && careerType == 1)
                {//战法属性的物攻英雄伤害提高
                    attrValue = BattleHelper.CalPerMilValue((int)heroEntity.GetAttr(finalAttrName), attrValue);
                }
                else if (attrId == 4005 && careerType == 2)
                {//游侠属性的物攻英雄伤害提高
                    attrValue = BattleHelper.CalPerMilValue((int)heroEntity.GetAttr(finalAttrName), attrValue);
                }
                else if (attrId == 4006 && careerType == 4)
                {//死灵属性的物攻英雄伤害提高
                    attrValue = BattleHelper.CalPerMilValue((int)heroEntity.GetAttr(finalAttrName), attrValue);
                }
                else if (attrId == 4007 && careerType == 0)
                {//兽魂属性的物攻英雄伤害提高
                    attrValue = BattleHelper.CalPerMilValue((int)heroEntity.GetAttr(finalAttrName), attrValue);
                }
                else if (attrId == 1080)
                {
                    // Same scaling as above but without a type check. GetAttr's result is passed
                    // without the int cast and the result is cast afterwards.
                    attrValue = ((int)BattleHelper.CalPerMilValue(heroEntity.GetAttr(finalAttrName), attrValue));
                }
                else
                {
                    return;
                }
            }
            else if (attrId == 4035)
            {
                // Scales with the hero's step: step 1 gets nothing, and step 3 with a value of 40
                // gets 40 * (3 - 1) = 80.
                if (heroEntity.entityData.step == 1)
                {
                    return;
                }
                attrValue *= (heroEntity.entityData.step - 1);
            }
            else if (attrId == 4050)
            {//n个英雄上阵，恢复障碍物mn的生命值（异界无效）
                // Heals the side's rampart at step 4 only, through RecoverRampartHp. It always
                // returns, so the hero's own attributes never change for 4050.
                if (heroEntity.entityData.step == 4)
                {
                    this.RecoverRampartHp(heroEntity.entityData.groupIndex, attrValue);
                }
                return;
            }
            else if (attrId == 4096 || attrId == 4122)
            {//己方上阵n个法法系英雄，让所有法法系英雄的递增伤害提升m%
                // Each of these pairs filters on one career number; heroes of other careers return
                // unchanged.
                if (heroConfigData.career != 4) return;
            }
            else if (attrId == 4097 || attrId == 4123)
            {//己方上阵n个游侠系英雄，让所有游侠系英雄的递增伤害提升m%
                if (heroConfigData.career != 2) return;
            }
            else if (attrId == 4100 || attrId == 4124)
            {//己方n个剑斗士系上场，让所有剑斗士系英雄伤害+m%
                if (heroConfigData.career != 1) return;
            }
            else if (attrId == 4098 || attrId == 4083)
            {//己方上场n个奶系英雄，让所有奶系英雄的递增伤害提升m%｜全体英雄的递增伤害提高n%
                if (heroConfigData.career != 6) return;
            }
            else if (attrId == 4102 || attrId == 4125)
            {//己方n个狂剑系上场，让所有狂剑系英雄挡掉的伤害提高m%
                if (heroConfigData.career != 7) return;
            }
            else if (attrId == 1078)
            {//上阵敌方英雄时，每上阵一个敌方英雄，增加友方1种特定英雄的伤害
                // Active only in single missions.
                if (!this.battleProxy.IsSingleMission()) return;
            }
            else if (attrId == 1079)
            {//己方每上阵N个英雄，英雄伤害提高M%,到达三星=10个英雄。金币只存在了英雄实体上
                // Active only in the single gold dungeon.
                if (!this.battleProxy.IsSingleGoldDungeon()) return;
            }
            else if (attrId == 1081 || attrId == 1082)
            { //跨服每上场一个星将或普通英雄，伤害提高M%
                // Active only in cross-server PVP.
                if (!this.battleProxy.IsCrossPvp()) return;
            }
            // Reads and writes the same resolved name, so the change lands on exactly one
            // attribute.
            heroEntity.SetAttr(finalAttrName, heroEntity.GetAttr(finalAttrName) + attrValue);
        }

        /// <summary>
        /// Maps the id to a passive id and a parameter dictionary holding the value. The passive is
        /// then either stored as special-attribute data or created at once, depending on the hero's
        /// career. 4092 and 4093 need step 3 or higher, 4078 needs career 4 and 1029 needs the
        /// single guild challenge; an id whose condition fails falls through with passiveId still
        /// 0.
        /// </summary>
        private void HeroAddPassive(int attrId, int attrValue, BattleHeroEntity heroEntity)
        {
            int passiveId = 0;
            Dictionary<string, object> passiveParamDict = null;
            HeroInfo heroConfigData = heroEntity.GetConfigData();
            if (attrId == 4013)
            {//每添加N个宝石增加一个值，值可以是基础、固定、千分
                passiveId = 700011;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4070)
            {//对相邻格传送上场攻击文本
                passiveId = 700014;
                passiveParamDict = new Dictionary<string, object>{ {"传送概率", attrValue} };
            }
            else if (attrId == 4071)
            {//对方升级添加
                passiveId = 700015;
                passiveParamDict = new Dictionary<string, object>{ {"概率", attrValue} };
            }
            else if (attrId == 4092 && heroEntity.entityData.step >= 3)
            {//进阶升星英雄上场，将敌方一个英雄相邻格传送我方空格
                passiveId = 700023;
                passiveParamDict = new Dictionary<string, object>{ {"传送概率", attrValue} };
            }
            else if (attrId == 4093 && heroEntity.entityData.step >= 3)
            {//进阶升星英雄，将敌方一个英雄传送我方随机格
                passiveId = 700024;
                passiveParamDict = new Dictionary<string, object>{ {"概率", attrValue} };
            }
            else if (attrId == 4072)
            {//攻击到英雄 n%概率增加m的伤害
                passiveId = 700016;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4073)
            {//攻击触发增加远程概率 每添加N个宝石增加一个值,值可以是基础、固定、千分
                passiveId = 700017;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4076)
            {//每添加N个宝石增加一个值 出场恢复生命值
                passiveId = 700019;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4078 && heroConfigData.career == 4)
            {//出场恢复生命值
                passiveId = 700020;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4082)
            {//N%概率攻击时让吸血效果提高M%
                passiveId = 700021;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4075)
            {//即将死亡的时候 恢复生命值
                passiveId = 700018;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 1029 && this.battleProxy.IsSingleGuildChallenge())
            {//上阵后激活随机被动技
                // 1029's value is itself a passive id. Values from 700030 to 700036 are shifted by
                // 10000, so 700032 becomes 710032, and any other value is used as is. No parameter
                // dictionary is built, so the passive receives null parameters.
                if (attrValue >= 700030 && attrValue <= 700036)
                {
                    passiveId = attrValue + 10000;
                }
                else
                {
                    passiveId = attrValue;
                }
            }

            // Covers ids whose extra condition failed as well as registered ids missing from the
            // chain.
            if (passiveId == 0)
            {
                return;
            }
            // 作为战法类被动效果属性存储
            if (heroConfigData.career == 6)//奶妈
            {
                int way = 0;
                ScSpecAttr sca = new ScSpecAttr()
                {
                    way = way,
                    value = passiveId
                };
                sca.dicArgs = new Dictionary<string, object>();
                sca.dicArgs.Add("passiveParam", passiveParamDict);
                heroEntity.entityData.specialAttr.Add(sca);
            }
            else
            {
                // 加入解析字典表
                if (passiveId != 0)
                {
                    Passive.Create(passiveId, heroEntity, passiveParamDict);
                }
            }
        }

        /// <summary>
        /// Group-level version of HeroAddPassive for the four shared ids. It attaches the passive
        /// to the side's role strategy entity with the same passive ids and "fixGemVal" key. The
        /// value goes into the parameters still boxed, as it arrived.
        /// </summary>
        private void RoleAddPassive(int attrId, object attrValue, int groupIndex)
        {
            BattleRoleStrategyEntity battleRoleStrategyEntity = this.battleChessProxy.GetRoleStrategyEntity(groupIndex);
            int passiveId = 0;
            Dictionary<string, object> passiveParamDict = null;
            if (attrId == 4013)
            {//每添加N个宝石增加一个值，值可以是基础、固定、千分
                passiveId = 700011;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4072)
            {//攻击到英雄 n%概率增加m的伤害
                passiveId = 700016;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4073)
            {//攻击触发增加远程概率 每添加N个宝石增加一个值,值可以是基础、固定、千分
                passiveId = 700017;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }
            else if (attrId == 4076)
            {//出场恢复生命值 每添加N个宝石增加一个值
                passiveId = 700019;
                passiveParamDict = new Dictionary<string, object>{ {"fixGemVal", attrValue} };
            }

            // A registered id outside the four branches leaves passiveId at 0 and does nothing.
            if (passiveId == 0)
            {
                return;
            }
            // 加入解析字典表
            Passive.Create(passiveId, battleRoleStrategyEntity, passiveParamDict);
        }

        /// <summary>
        /// Creates the buff mapped from the id and passes the value under "addNum". The dictionary
        /// indexer throws KeyNotFoundException for an id without an entry in attrIdToBuffId.
        /// </summary>
        private void HeroAddBuff(int attrId, int attrValue, BattleHeroEntity heroEntity)
        {
            BuffBase.Create(this.attrIdToBuffId[attrId], heroEntity, new Dictionary<string, object>() { {"addNum", attrValue} });
        }

        /// <summary>
        /// 1006 raises the flat HP addition and 1007 the multiplier part by the value. Neither
        /// touches attrDict.
        /// </summary>
        private void ChangeSummonUnitHp(int attrId, int attrValue, EntityAttrDataInfo attrDict, AttrHpData attrHpData)
        {
            if (attrId == 1006)
            {//召唤生物 生物生命值和攻击力增加n%
                attrHpData.addValue = attrHpData.addValue + attrValue;
            }
            else if (attrId == 1007)
            {
                attrHpData.multValue = attrHpData.multValue + attrValue;
            }
        }
        // 召唤物一次性修改属性
        private void ChangeSummonUnitAttribute(int attrId, int attrValue, EntityAttrDataInfo attrDict, AttrHpData attrHpData)
        {
            // （n或百分比，准备加）
            bool exist = this.dicAttrIdToName.TryGetValue(attrId, out string attrName);
            // Uses the same four-table name priority as ChangeHeroAttribute, but writes into the
            // summon's attribute dictionary instead of an entity.
            bool existBase = this.dicBaseAttrIdToName.TryGetValue(attrId, out string attrBaseName);
            bool existAdd = this.dicAddAttrIdToName.TryGetValue(attrId, out string attrAddName);
            bool existMult = this.dicMultAttrIdToName.TryGetValue(attrId, out string attrMultName);
            if (!exist && !existBase && !existAdd && !existMult)
            {
                return;
            }
            // Logs every id that resolves to a name, together with all candidate names, before any
            // change.
            PrintUtils.LogColorFormat("attrId {0} attrName {1} attrBaseName {2} attrAddName {3} attrMultName {4} attrValue {5}",
            attrId, attrName, attrBaseName, attrAddName, attrMultName, attrValue);

            string finalAttrName = null;
            if (existBase)
            {
                finalAttrName = attrBaseName;
            }
            else if (existAdd)
            {
                finalAttrName = attrAddName;
            }
            else if (existMult)
            {
                finalAttrName = attrMultName;
            }
            else
            {
                finalAttrName = attrName;
            }

            // Stored values in attrDict are scaled by the factor kept under "encryptMultNum", so
            // the raw value is multiplied by it before use. With a factor of 1000 and a value of
            // 5, 5000 is added.
            long encryptMultNum = attrDict["encryptMultNum"];
            if (attrDict.ContainsKey(finalAttrName))
            {
                // An existing attribute is increased by the scaled value, so repeated ids stack.
                attrDict[finalAttrName] = attrDict[finalAttrName] + attrValue * encryptMultNum;
            }
            else
            {
                // When the resolved name is absent, the entry is created under the general-table
                // name rather than the resolved one, holding just the scaled value.
                attrDict[attrName] = attrValue * encryptMultNum;
            }
        }


        // 攻速每降低N%，.则我方英雄伤害永久提高x%。
        private void ChangeHeroDmgIncreaseByReduceSpeed(int attrId, int attrValue, BattleHeroEntity heroEntity)
        {
            // The value is not passed at creation; it is written into the buff's "数值" parameter
            // afterwards on the returned buff.
            BuffBase buff = BuffBase.Create(220001, heroEntity);
            buff.configParam["数值"] = new DynamicValueInfo(attrValue);
        }

        // 修改国王血量
        private void ChangeStationHp(int attrId, object attrValue, int groupIndex)
        {
            // Raises max life by the value and then sets current life to the new max, so the
            // side's station is also fully healed. Max 1000 with +200 leaves both max and current
            // at 1200. isInit false marks this as a mid-battle change.
            if (this.battlePvpProxy.IsMe(groupIndex)) {
                var num = this.battlePvpProxy.GetSelfMaxLife() + (int)attrValue;
                this.battlePvpProxy.SetSelfMaxLife(num);
                this.battlePvpProxy.SetSelfLife(num, isInit: false);
            }
            else {
                var num = this.battlePvpProxy.GetEnemyMaxLife() + (int)attrValue;
                this.battlePvpProxy.SetEnemyMaxLife(num);
                this.battlePvpProxy.SetEnemyLife(num, isInit: false);
            }
        }

        // 修改国王血量千分比
        public void ChangeStationPerMilHp(int attrId, object attrValue, int groupIndex)
        {
            // Per-mille version of ChangeStationHp. The increase is CalPerMilValue of the current
            // max life, and current life is again set to the new max. No dispatch table here
            // points to it; callers reach it through its public signature.
            if (this.battlePvpProxy.IsMe(groupIndex)) {
                var num = this.battlePvpProxy.GetSelfMaxLife(); num += BattleHelper.CalPerMilValue(num, (int)attrValue);

                this.battlePvpProxy.SetSelfMaxLife(num);
                this.battlePvpProxy.SetSelfLife(num, isInit: false);
            } else {
                var num = this.battlePvpProxy.GetEnemyMaxLife(); num += BattleHelper.CalPerMilValue(num, (int)attrValue);

                this.battlePvpProxy.SetEnemyMaxLife(num);
                this.battlePvpProxy.SetEnemyLife(num, isInit: false);
            }
        }

        // 增加国王护盾
        public void ChangeStationShield(int attrId, long attrValue, int groupIndex, bool isTogether = false)
        {
            // With isTogether both sides get the same shield change and groupIndex is ignored.
            if (isTogether) { // PVE时，4001 不区分阵营
                this.battlePvpProxy.ChangeSelfShield(attrValue);
                this.battlePvpProxy.ChangeEnemyShield(attrValue);
                return;
            }
            // Otherwise only the side groupIndex resolves to through IsMe is changed.
            if (this.battlePvpProxy.IsMe(groupIndex))
            {
                this.battlePvpProxy.ChangeSelfShield(attrValue);
            }
            else
            {
                this.battlePvpProxy.ChangeEnemyShield(attrValue);
            }
        }

        // 增加国王护盾千分比
        public void ChangeStationPerMilShield(int attrId, object attrValue, int groupIndex)
        {
            // Grows the chosen side's shield by CalPerMilValue of its current shield; a side with
            // zero shield stays at zero.
            if (this.battlePvpProxy.IsMe(groupIndex)) {
                var num = this.battlePvpProxy.GetSelfShield(); num += BattleHelper.CalPerMilValue(num, (int)attrValue);

                this.battlePvpProxy.SetSelfShield(num);
            } else {
                var num = this.battlePvpProxy.GetEnemyShield(); num += BattleHelper.CalPerMilValue(num, (int)attrValue);

                this.battlePvpProxy.SetEnemyShield(num);
            }
        }

        // b上阵后，国王每回合恢复x血（己方一次添加多个叠加)
        private void ChangeStationHpRecover(int attrId, object attrValue, int groupIndex)
        {
            // The value and group are passed to buff 220002 on the side's role entity. Each call
            // creates a new buff, so several sources stack as separate buffs.
            BattleRoleStrategyEntity battleRoleStrategyEntity = this.battleChessProxy.GetRoleStrategyEntity(groupIndex);
            // 添加buff
            BuffBase.Create(220002, battleRoleStrategyEntity, new Dictionary<string, object>() {
                {"groupIndex",  groupIndex},
                {"value", attrValue}
            });
        }

        // 如果时间过了一半 添加buff
        private void ChangeGoldAddSpeed(int attrId, object attrValue, int groupIndex)
        {
            // Buff 220003 gets a fixed "数值" of 1, and the attribute value becomes its interval
            // time, so a larger value means a longer interval.
            BattleRoleStrategyEntity battleRoleStrategyEntity = this.battleChessProxy.GetRoleStrategyEntity(groupIndex);
            BuffBase buff = BuffBase.Create(220003, battleRoleStrategyEntity);
            buff.configParam["数值"] = new DynamicValueInfo(1);
            buff.tempNeedIntervalTime = (int)attrValue;
        }

        // 增加开始金币数（玩家角度）
        private void ChangeStartGold(int attrId, object attrValue, int groupIndex)
        {
            // Only the local side's starting resource is changed; a call for the enemy group does
            // nothing.
            if (this.battlePvpProxy.IsMe(groupIndex))
            {
                this.battleProxy.ChangeExistSp((int)attrValue);
            }
        }

        // 战斗开始时候锤子初始能量
        private void ChangeStartHammerEnergy(int attrId, object attrValue, int groupIndex)
        {
            // Adds the value to the hammer energy of the given group through the level proxy.
            this.battleLevelProxy.ChangeHammerEnergy(groupIndex, (int)attrValue);
        }


        // 杀敌国BOSS回血XX%(PVE模式)
        private void RecoverStationHpByPveKillBoss(int attrId, object attrValue, int groupIndex)
        {
            // Stores the value in the PVP proxy's per-group argument dictionary under a named key,
            // overwriting any earlier value for that group.
            this.battlePvpProxy.dicGroupIndexSpecArg[groupIndex]["PVE杀BOSS国王回血"]  = (int)attrValue;
        }


        // 增减障碍物的某个属性
        public void ChangeRampartAttr(int attrId, object attrValue, int groupIndex)
        {
            // （n或百分比，准备加）
            bool exist = this.dicAttrIdToName.TryGetValue(attrId, out string attrName);
            // Ids without a general name, such as those only in the base table, are ignored.
            if (!exist) return;

            int finalGroupIndex = groupIndex;
            // In cooperative mode all changes go to group 1's ramparts. For 4022, 4024 and 4025
            // the rampart keeps the larger of its current value and the new one instead of adding.
            // Current 30 with a new 20 stays 30, while a new 40 becomes 40, so several sources do
            // not stack.
            if (this.battleProxy.IsCooperate())
            {
                finalGroupIndex = 1;
                if (attrId == 4022 || attrId == 4024 || attrId == 4025)
                {
                    // 障碍物默认不计算直接伤害 所以这里不用写
                    List<BattleBaseEntity> rampartEntitys = this.battleChessProxy.GetRealRampartStrategyEntitys(finalGroupIndex);
                    foreach(var rampartEntity in rampartEntitys)
                    {
                        long oldValue = rampartEntity.GetAttr(attrName);
                        if ((int)attrValue > oldValue)
                        {
                            rampartEntity.SetAttr(attrName, (int)attrValue);
                        }
                    }
                    return;
                }
            }

            // 全部加
            List<BattleBaseEntity> rampartEntitys1 = this.battleChessProxy.GetRealRampartStrategyEntitys(finalGroupIndex);
            // Every other case adds the value to each rampart, so repeated calls stack.
            foreach(var rampartEntity in rampartEntitys1)
            {
                rampartEntity.SetAttr(attrName, rampartEntity.GetAttr(attrName) + (int)attrValue);
            }
        }

        // 战队增加n%伤害
        private void ChangeRoleAttr(int attrId, object attrValue, int groupIndex)
        {
            BattleRoleStrategyEntity battleRoleStrategyEntity = this.battleChessProxy.GetRoleStrategyEntity(groupIndex);
            // The sign chooses the attribute: a positive value goes to dmg_increase, and zero or
            // negative to dmg_reduce. The value itself is passed unchanged, sign included.
            if (attrId == 116)
            {
                string attrType = null;
                if ((int)attrValue > 0)
                {
                    attrType = BattleDefine.Attr.dmg_increase;
                }
                else
                {
                    attrType = BattleDefine.Attr.dmg_reduce;
                }
                battleRoleStrategyEntity.ChangeAttr(attrType, (int)attrValue, BattleDefine.AttrType.None);
            }
            // 改变年无双本技能冷却时间 修改 spec上
            else if (attrId == 4164)
            {
                // Adds a cooldown-ratio special attribute aimed at skill 60052 to the role entity.
                // The "way" is looked up by name in BattleHeroSpecialAttributeCtrl.NameToId.
                ScSpecAttr sca = new ScSpecAttr()
                {
                    way = BattleHeroSpecialAttributeCtrl.NameToId["修改技能冷却时间千分比"],
                    target = new int[]{ 60052 },
                    value = (int)attrValue
                };
                battleRoleStrategyEntity.entityData.specialAttr.Add(sca);
            }
        }

        /// <summary>
        /// Buff ids for HeroAddBuff, keyed by attribute id.
        /// </summary>
        private Dictionary<int, int> attrIdToBuffId = new Dictionary<int, int>()
        {
            { 4026, 1000 },
            { 4027, 1001 }
        };
        /// <summary>
        /// Event ids for CreateEvent, keyed by attribute id. 1031 is intentionally absent because
        /// its value supplies the event id.
        /// </summary>
        private Dictionary<int, int> attrIdToEventId = new Dictionary<int, int>()
        {
            { 4036, 1000 },
            { 4049, 1010 },
            { 4051, 1001 },
            { 4052, 1002 },
            { 4053, 1003 },
            { 4057, 1011 },
            { 4058, 1012 },
            { 4077, 1014 },
            { 4088, 1015 },
            { 4150, 1038 },

            { 4089, 1030 },
            { 4091, 1033 },
            // 埃及英雄可学习技能
            { 4141, 1211 },
            { 4143, 1212 },
            { 4144, 1213 },
            { 4146, 1214 },
            { 4147, 1215 },
            { 4105, 1080 },
            { 4106, 1081 },
            { 4107, 1082 },
            { 4108, 1083 },
            { 4109, 1084 },
            { 4110, 1085 },
            { 4111, 1086 },
            { 4112, 1087 },
            { 4113, 1088 },
            { 4114, 1089 },
            { 4115, 1090 },
            { 4116, 1091 },
            { 4117, 1092 },
            { 4118, 1093 },
            { 4119, 1094 },
            { 4120, 1095 },
            { 4121, 1096 },
            { 4126, 1097 },
            { 4127, 1098 },

            { 4166, 1039 },
        };

        // 创建事件
        private void CreateEvent(int attrId, object attrValue, int groupIndex)
        {
            // 4166 is dropped outside single missions. The check runs before the mapping is used,
            // so even a mapped id returns early.
            bool exist = this.attrIdToEventId.TryGetValue(attrId, out int eventId);
            if(attrId == 4166 && !this.battleProxy.IsSingleMission()){
                return;
            }
            if (exist)
            {
                // Mapped events receive the group and the value cast to int as "fixValue".
                EventBase.Create(eventId, new Dictionary<string, object>(){
                    {"groupIndex",  groupIndex},
                    {"fixValue", (int)attrValue}
                });
                return;
            }
            // 直接传event id
            else if (attrId == 1031)
            {
                // The value itself is the event id, and only the group is passed as a parameter.
                EventBase.Create((int)attrValue, new Dictionary<string, object>(){
                    {"groupIndex",  groupIndex},
                });
            }
        }


        /// <summary>
        /// 改变
        /// </summary>
        public void ChangeSpecAttr(int attrId, int groupIndex, int changeValue)
        {
            // Adds a delta to an int entry and treats a missing entry as 0. Absent plus 3 gives 3,
            // and a later -1 gives 2. The value is cast to int, so it must only be used on ids
            // that hold ints.
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId, out object atrrValueObject);
            int oldValue = exist ? (int)atrrValueObject : 0;
            this.dicGroupIndexSpecAttr[groupIndex][attrId] = oldValue + changeValue;
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void SetSpecAttr(int attrId, object attrValue, int groupIndex)
        {
            // Overwrites the stored value. Two cooperative-mode cases differ: ids in copHighAttrId
            // keep the highest value seen on either group, and 4054 is copied to the partner
            // group.
            bool isCop = this.battleProxy.IsCooperate();
            if (this.copHighAttrId.ContainsKey(attrId) && isCop)
            {
                bool exist1 = this.dicGroupIndexSpecAttr[1].TryGetValue(attrId, out object atrrValueObject1);
                var oldValue1 = exist1 ? (int)atrrValueObject1 : 0;
                bool exist2 = this.dicGroupIndexSpecAttr[2].TryGetValue(attrId, out object atrrValueObject2);
                var oldValue2 = exist2 ? (int)atrrValueObject2 : 0;
                // Group 1 at 300, group 2 absent and a new value of 200 give 300 on both groups. A
                // lower value never replaces a higher one.
                var oldValue = Math.Max(Math.Max(oldValue1,oldValue2),(int)attrValue);
                this.dicGroupIndexSpecAttr[1][attrId] = oldValue;
                this.dicGroupIndexSpecAttr[2][attrId] = oldValue;
            }
            else
            {
                var tempDict = this.dicGroupIndexSpecAttr[groupIndex];
                // Plain overwrite: a second call for the same id replaces the first value rather
                // than adding to it.
                tempDict[attrId] = attrValue;
                // 联谊妖灵联手模式 激活所有英雄
                if (attrId == 4054 && isCop)
                {
                    // Copied to the opposite group only when that group has no 4054 yet, so a
                    // value already set there is kept.
                    int oppositeGroupIndex = this.battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                    var oppositeDict = this.dicGroupIndexSpecAttr[oppositeGroupIndex];
                    if (!oppositeDict.ContainsKey(attrId))
                    {
                        oppositeDict[attrId] = attrValue;
                    }
                }
            }

        }

        /// <summary>
        /// 存在
        /// </summary>
        public bool IsExistSpecAttr(int attrId, int groupIndex)
        {
            // Counts only positive int values as present, so an entry reduced to 0, such as
            // exhausted immunity charges, reads as absent.
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId, out object atrrValueObject);
            return exist && (int)atrrValueObject > 0;
        }


        /// <summary>
        /// 获取
        /// </summary>
        public Dictionary<int, Dictionary<int, object>> GetDicGroupIndexSpecAttr()
        {
            // Returns the live dictionary, so a caller's changes affect this controller's state
            // until the next ResetData replaces it.
            return this.dicGroupIndexSpecAttr;
        }


        /// <summary>
        /// 获取
        /// </summary>
        public int GetSpecAttr(int attrId, int groupIndex)
        {
            // A missing entry reads as 0. A present entry must hold an int or the cast throws.
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId, out object atrrValueObject);
            if (!exist)
            {
                return 0;
            }
            return (int) atrrValueObject;
        }

        /// <summary>
        /// 获取
        /// </summary>
        public Dictionary<string, object> GetSpecAttrDic(int attrId, int groupIndex)
        {
            // Returns null when absent and casts the stored object to a string-keyed dictionary
            // otherwise.
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }

        public Dictionary<int ,int> GetBossLotteryWeight(int groupIndex)
        {
            // Unlike the other getters, a missing entry returns a new empty dictionary. Changes
            // the caller makes to that empty result are not stored.
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.bossLotteryWeight, out object atrrValueObject);
            if (!exist)
            {
                return new Dictionary<int ,int>();
            }
            return (Dictionary<int ,int>) atrrValueObject;
        }
        /// <summary>
        /// This and the following getters share one pattern: they return null when the key is
        /// absent and otherwise cast the stored object to the declared type. Callers must check for
        /// null, and the value stored under the key must match the cast.
        /// </summary>
        public Dictionary<string, int> GetProbCriticalHitBonus(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.probCriticalHitBonus, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, int>) atrrValueObject;
        }
        public Dictionary<string, int> GetProbHitBonus(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.probHitBonus, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, int>) atrrValueObject;
        }
        public Dictionary<string, int> GetFixDog(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.fixDog, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, int>) atrrValueObject;
        }
        public Dictionary<string, int> GetSkinDog(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.fixSkinDog, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, int>) atrrValueObject;
        }

        public Dictionary<string, int> GetFixDragonProb(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.fixDragonProb, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, int>) atrrValueObject;
        }
        /// <summary>
        /// The stored shape here is nested: a string-keyed dictionary whose values map ints to
        /// lists of IntMixArray.
        /// </summary>
        public Dictionary<string, Dictionary<int, List<IntMixArray>>> GetFixSpiderEvent(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.fixSpiderEvent, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, Dictionary<int, List<IntMixArray>>>) atrrValueObject;
        }
        public Dictionary<string, int> GetFixTornadoEvent(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.fixTornadoEvent, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, int>) atrrValueObject;
        }

        /// <summary>
        /// Returns the raw object without a cast, leaving the type to the caller.
        /// </summary>
        public object GetFixVenomEvent(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.fixVenomEvent, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return atrrValueObject;
        }

        public Dictionary<string, object> GetFixGodzillaEvent(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.fixGodzillaEvent, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }

            return (Dictionary<string, object>) atrrValueObject;
        }

        public Dictionary<string, object> GetSupportToGodzilla(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.supportToGodzilla, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }

        public Dictionary<string, object> GetFixPerGodzilla(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.fixPerGodzilla, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }



        public Dictionary<string, object> GetFreePlaceHeroExtraBuffIdData(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.freePlaceHeroExtraBuffIdData, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }

        /// <summary>
        /// Removing the entry makes the next GetFreePlaceHeroExtraBuffIdData call return null,
        /// which lets a caller consume the data once.
        /// </summary>
        public void ClearFreePlaceHeroExtraBuffIdData(int groupIndex)
        {
            if (this.dicGroupIndexSpecAttr[groupIndex].ContainsKey(dicSpecSign.freePlaceHeroExtraBuffIdData))
            {
                this.dicGroupIndexSpecAttr[groupIndex].Remove(dicSpecSign.freePlaceHeroExtraBuffIdData);
            }
        }

        public Dictionary<string, object> GetFreePlaceHeroExtraOldTresData(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.freePlaceHeroExtraOldTresData, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }

        /// <summary>
        /// Same consume-once removal for the old-treasure data.
        /// </summary>
        public void ClearFreePlaceHeroExtraOldTresData(int groupIndex)
        {
            if (this.dicGroupIndexSpecAttr[groupIndex].ContainsKey(dicSpecSign.freePlaceHeroExtraOldTresData))
            {
                this.dicGroupIndexSpecAttr[groupIndex].Remove(dicSpecSign.freePlaceHeroExtraOldTresData);
            }
        }
        public Dictionary<string, object> GetSummonDieCD(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.summonDieCD, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }
        public Dictionary<string, object> GetPoisonOver(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.poisonOver, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }
        public Dictionary<string, object> GetPoisonDoubleDmgProb(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.poisonDoubleDmgProb, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }
        public Dictionary<string, object> GetNextPoisonDmgIncrease(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.nextPoisonDmgIncrease, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }
        public Dictionary<string, object> GetWeekChallengeKill(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.weekChallengeKill, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }
        public Dictionary<string, object> GetTowerChallengeKill(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.towerChallengeKill, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }
        public Dictionary<string, object> GetRampartProbBeatBack(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.rampartProbBeatBack, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }
        public Dictionary<string, object> GetSkillRandomChangeHeroElem(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.randomChangeHeroElem, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }

        public Dictionary<string, object> GetMgicalTvChooseRogueEvents(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.magicalTvChooseRogueEvents, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return (Dictionary<string, object>) atrrValueObject;
        }
        /// <summary>
        /// Removes the entry so the next call to its getter returns null.
        /// </summary>
        public void ClearMgicalTvChooseRogueEvents(int groupIndex)
        {
            if (this.dicGroupIndexSpecAttr[groupIndex].ContainsKey(dicSpecSign.magicalTvChooseRogueEvents))
            {
                this.dicGroupIndexSpecAttr[groupIndex].Remove(dicSpecSign.magicalTvChooseRogueEvents);
            }
        }

        // 最大星级合并
        public object GetMaxStarMerge(int groupIndex)
        {
            // Returns the raw stored object, or null when absent.
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.maxStarMerge, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return atrrValueObject;
        }

        /// <summary>
        /// Dictionary.Remove returns false on a missing key without throwing, so this needs no
        /// existence check.
        /// </summary>
        public void ClearMaxStarMerge(int groupIndex)
        {
            this.dicGroupIndexSpecAttr[groupIndex].Remove(dicSpecSign.maxStarMerge);
        }

        /// <summary>
        /// Raw object getter like GetMaxStarMerge; no clear method exists for this key here.
        /// </summary>
        public object GetBdFourToOne(int groupIndex)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.bdFourToOne, out object atrrValueObject);
            if (!exist)
            {
                return null;
            }
            return atrrValueObject;
        }

        /// <summary>
        /// Decides whether a hit on a side's wall is absorbed. First it spends count-based immunity
        /// charges stored under 1034. If no charge is left, it checks the frame-based invincibility
        /// window stored under rampartInvincible. It returns true when the hit is absorbed and sets
        /// battleWorldValue to the display value for immunity or invincibility; otherwise
        /// battleWorldValue is 0.
        /// </summary>
        public bool HandleWallDamageImmunity(
            BattleBaseEntity atkEntity,
            int groupIndex,
            int skillId,
            out int battleWorldValue)
        {
            // 免伤次数
            int attrId = 1034;
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId, out object atrrValueObject);
            int oldValue = exist ? (int)atrrValueObject : 0;
            battleWorldValue = 0;
            bool isHandleWallImmunity = false;
            // A stored count of 0 falls through to the invincibility check, just like a missing
            // entry.
            if (exist && oldValue > 0)
            {
                // By default a hit spends one charge. Fireball and boss attackers use the first
                // values of two data_chess_const entries instead. For a boss, a skill whose
                // extra_param has "扣免疫次数" overrides that again.
                int needReduce = 1;  // 要扣除的次数
                if (atkEntity != null)
                {
                    if (FindEntityUtils.IsFireBall(atkEntity))
                    {
                        // 扣除次数减去火枪攻击特效免疫次数
                        needReduce = DT.BattleData.data_chess_const[133].GetArrayInt()[0];
                    }
                    else if (FindEntityUtils.IsBoss(atkEntity))
                    {
                        // 扣除次数减去boss 免疫次数
                        needReduce = DT.BattleData.data_chess_const[132].GetArrayInt()[0];
                        SkillInfo skillData = this.battleConfigProxy.Get_SkillData_data_skill_base(skillId);
                        // 有被动配置免疫次数（诅咒者怒火）
                        if (skillData != null && skillData.extra_param.ContainsKey("扣免疫次数"))
                        {
                            needReduce = ConfigUtils.GetParamInt(skillData.extra_param, "扣免疫次数");
                        }
                    }
                }
                // Clamped at zero: with 2 charges and a boss cost of 3, the count becomes 0, not
                // -1, and this hit is still absorbed.
                oldValue -= needReduce;
                if (oldValue < 0)
                {
                    oldValue = 0;
                }
                this.dicGroupIndexSpecAttr[groupIndex][attrId] = oldValue;
                // 联谊队伍
                if (this.battleProxy.IsCooperate())
                {
                    // Cooperative partners share one pool of charges, so the opposite group is set
                    // to the same remaining count.
                    int oppositeGroupIndex = this.battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                    this.dicGroupIndexSpecAttr[oppositeGroupIndex][attrId] = oldValue;
                }
                // 天梯挑战
                else if (this.battleProxy.IsSingleTower())
                {
                    // In the single tower the same deduction is also applied to inherited value
                    // 100003. It starts at 0 if missing and has no clamp, so it can go negative.
                    if (!this.battleTowerCtrl.towerInheritData.TryGetValue(100003, out DynamicValueInfo eventValueInfo))
                    {
                        eventValueInfo = new DynamicValueInfo(0);
                    }
                    int oldEventValue = eventValueInfo.GetInt();
                    oldEventValue -= needReduce;
                    eventValueInfo.SetInt(oldEventValue);
                    this.battleTowerCtrl.towerInheritData[100003] = eventValueInfo;
                }
                // Notifies listeners that life display data changed after a charge is spent.
                NotifyEvent("RefreshLife");
                battleWorldValue = BattleDefine.BattleWordValue["免伤"];
                isHandleWallImmunity = true;
            }
            else
            {
                // 无敌
                int attrId1 = dicSpecSign.rampartInvincible;
                bool exist1 = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId1, out object atrrValueObject1);
                int invincibleFrame = exist1 ? (int)atrrValueObject1 : 0;
                // While the current logic frame has not passed the stored end frame, the hit is
                // absorbed as invincible.
                if (exist1 && BattleDefine.logicFrame <= invincibleFrame)
                {
                    battleWorldValue = BattleDefine.BattleWordValue["无敌"];
                    isHandleWallImmunity = true;
                }
                else if (exist1 && BattleDefine.logicFrame > invincibleFrame)
                {
                    // After the window ends, both the window and the 4054 revive entry are
                    // removed. Invincible needs 4054, so a group can revive through it only once
                    // until 4054 is set again.
                    this.dicGroupIndexSpecAttr[groupIndex].Remove(attrId1);
                    this.dicGroupIndexSpecAttr[groupIndex].Remove(4054);
                }
            }
            return isHandleWallImmunity;
        }

        /// <summary>
        /// Starts an invincibility window that ends invincibleTime / 66 logic frames after the
        /// current frame. In cooperative mode the same end frame is written to both groups.
        /// </summary>
        public void SetInvincibleFrame(int groupIndex, int invincibleTime)
        {
            int attrId=  dicSpecSign.rampartInvincible;
            // invincibleTime is divided by 66 to turn a duration into a frame count for comparison
            // with BattleDefine.logicFrame.
            int invincibleFrame = BattleDefine.logicFrame + IntMath.Divide(invincibleTime, 66);  // 障碍物无敌结束帧数
            this.dicGroupIndexSpecAttr[groupIndex][attrId] = invincibleFrame;
            if (this.battleProxy.IsCooperate())
            {
                int oppositeGroupIndex = this.battleEntityProxy.GetOppositeGroupIndex(groupIndex);
                this.dicGroupIndexSpecAttr[oppositeGroupIndex][attrId] = invincibleFrame;
            }
        }

        /// <summary>
        /// Revive hook for a side's life. If an invincibility entry exists, whether active or
        /// expired but not yet removed, hp is returned unchanged. Otherwise a group with 4054 whose
        /// hp has reached 0 or below gets new hp from CalPctValue of its max life and the stored
        /// value, capped at 3600. A 3000-duration invincibility window starts at the same time.
        /// isDie is set to false and returned so.
        /// </summary>
        public long Invincible(int groupIndex, long hp, out bool isDie)
        {
            int attrId1 = dicSpecSign.rampartInvincible;
            isDie = false;
            if (this.dicGroupIndexSpecAttr[groupIndex].ContainsKey(attrId1))
            {
                return hp;
            }

            // Without 4054 or while hp is still positive, nothing changes.
            int attrId = 4054;
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId, out object atrrValueObject);
            if (!exist || hp > 0)
            {
                return hp;
            }
            int value = (int)atrrValueObject;
            long resultHp = BattleHelper.CalPctValue(this.battlePvpProxy.GetMaxLife(groupIndex), value);

            int invincibleTime = 3000;  // 障碍物无敌时间
            int invincibleFrame = BattleDefine.logicFrame + IntMath.Divide(invincibleTime, 66);  // 障碍物无敌结束帧数
            // Unlike SetInvincibleFrame, only this group's window is set here, even in cooperative
            // mode.
            this.dicGroupIndexSpecAttr[groupIndex][attrId1] = invincibleFrame;

            // math here is Unity.Mathematics, so min works on the two long values.
            return math.min(resultHp, 3600L);
        }

        /// <summary>
        /// Returns a crit damage factor. The default is 1000; when the stored entry's "career"
        /// equals a non-zero career argument, it returns a random number between the stored "min"
        /// and "max" instead. Career 0 always gets the default.
        /// </summary>
        public long CritDmgRandom(int groupIndex, int career)
        {
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.critDmgRandom, out object atrrValueObject);
            if (exist)
            {
                Dictionary<string, object> atrrValueDict = (Dictionary<string, object>)atrrValueObject;
                int  scCareer         = ConfigUtils.GetParamInt(atrrValueDict, "career", 0);
                if (career != 0 && scCareer == career)
                {
                    return BattleHelper.Random(ConfigUtils.GetParamInt(atrrValueDict, "min", 0), ConfigUtils.GetParamInt(atrrValueDict, "max", 0));
                }
            }
            return 1000;
        }

        /// <summary>
        /// Scales a final damage value by a random per-mille factor drawn from the stored
        /// WeightMinMaxElement; without an entry the value is returned unchanged. A non-zero
        /// defenseId caps the range at 1200 and passes the roll through FixStrategyAttr before it
        /// is applied.
        /// </summary>
        public long FinalDmgRandom(int groupIndex, long resultValue, int defenseId = 0, bool isDmgDebug = false)
        {
            // 对伤害浮动 的浮动配置
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(dicSpecSign.finalDmgRandom, out object atrrValueObject);
            if (exist)
            {
                WeightMinMaxElement weightMMElement = (WeightMinMaxElement)atrrValueObject;
                int max = weightMMElement.max;
                if (defenseId != 0)
                {
                    max = 1200;
                }
                int randomNum = BattleHelper.Random(weightMMElement.min, max);

                // 军团战世界树伤害浮动修改逻辑
                if (defenseId != 0)
                {
                    randomNum = this.battleLiveHeroDataCtrl.FixStrategyAttr((int)GuildBattleSpecEffect.FinalDmg, randomNum);
                }

                // The roll is applied with CalPerMilValue to the incoming damage.
                resultValue = BattleHelper.CalPerMilValue(resultValue, randomNum);

                // Debug logging only; it writes through the error channel and does not affect the
                // result.
                if (isDmgDebug)
                {
                    PrintUtils.LogErrorFormat("最终伤害随机浮动 {0} resultValue {1}", randomNum, resultValue);
                }
            }

            return resultValue;
        }

        /// <summary>
        /// Lengthens a buff's duration using per-group settings and the bound entity's control-time
        /// attribute. Every extension is computed from the original lastTime, so they add up
        /// without compounding. 4041 applies to any buff except the inspire type, 4045 to poison
        /// and firing buffs, and 4086 to poison buffs only.
        /// </summary>
        public void HandleDebuffDurationExtension(BuffBase buff)
        {
            // 4041 减益持续时间
            // 4045 中毒持续时间加长
            // 4086 中毒持续时间加长
            // change_control_time 
            bool exist = this.dicGroupIndexSpecAttr[buff.groupIndex].TryGetValue(4041, out object atrrValueObject);
            int lastTime = buff.lastTime;
            BuffDefine.SpecType specType = (BuffDefine.SpecType)buff.config.spec_type;
            int extendTime = 0;
            int value = exist ? (int)atrrValueObject: 0;
            // A zero or negative stored value adds nothing.
            if (exist && value > 0 && specType != Bussiness.BuffDefine.SpecType.inspire)
            {
                extendTime += BattleHelper.CalPctValue(lastTime, value);
            }
            
            bool exist1 = this.dicGroupIndexSpecAttr[buff.groupIndex].TryGetValue(4045, out object atrrValueObject1);
            int value1 = exist1 ? (int)atrrValueObject1 : 0;
            // xx毒或者火焰buff
            if (exist1 && value1 > 0)
            {
                // A poison buff can receive both the 4045 and the 4086 extensions.
                if (buff.IsConfigPoison() || specType == BuffDefine.SpecType.firing)
                {
                    extendTime += BattleHelper.CalPctValue(lastTime, value1);
                }
            }
            
            bool exist2 = this.dicGroupIndexSpecAttr[buff.groupIndex].TryGetValue(4086, out object atrrValueObject2);
            int value2 = exist2 ? (int)atrrValueObject2 : 0;
            if (exist2 && value2 > 0)
            {
                if (buff.IsConfigPoison())
                {
                    extendTime += BattleHelper.CalPctValue(lastTime, value2);
                }
            }

            // 绑定实体
            if(buff.bindEntity != null)
            {
                // 属性修改控制时间
                long change_control_time = buff.bindEntity.GetTotalAttr(BattleDefine.Attr.change_control_time);
                if(change_control_time > 0)
                {
                    // Slow, freeze, dizziness, paralysis and charm buffs get a longer duration in
                    // proportion to the attribute.
                    switch(specType)
                    {
                        case BuffDefine.SpecType.slowDown:
                        case BuffDefine.SpecType.frozen:
                        case BuffDefine.SpecType.dizziness:
                        case BuffDefine.SpecType.paralysis:
                        case BuffDefine.SpecType.charm:
                            extendTime += (int)BattleHelper.CalPctValue(lastTime, change_control_time);
                            break;
                    }

                    // Knock-up and knockback buffs keep their duration; their "数值" parameter is
                    // scaled up instead.
                    if(buff.IsConfigDiaup() || buff.IsConfigKnockback())
                    {
                        int param=ConfigUtils.GetParamInt(buff.configParam, "数值");
                        ConfigUtils.SetParamInt(buff.configParam, "数值", param + (int)BattleHelper.CalPctValue(param, change_control_time));
                    }
                }
            }
            // Both duration fields are set to the extended value together.
            buff.lastTime = lastTime + extendTime;
            buff.realLastTime = buff.lastTime;
        }

        // 增加出现高星
        public int FixHeroStar(int groupIndex, int step, int addProb)
        {
            // Rolls whether a new hero appears at step 2 instead of the given step. A roll of
            // RandomHero(1, 100) at or below the threshold returns 2. The threshold is the stored
            // 4048 value plus addProb when that value is positive and allowed; otherwise addProb
            // alone is used. With stored 10 and addProb 5, the threshold is 15. The stored value
            // itself is never updated here.
            int attrId = 4048;
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId, out object atrrValueObject);
            int oldValue = exist ? (int)atrrValueObject : 0;
            bool exceedFour = true;
            // In single missions the stored bonus counts only once settleGateId reaches 4; other
            // modes always allow it.
            if (this.battleProxy.IsSingleMission())
            {
                exceedFour = this.battlePvpProxy.settleGateId >= 4;
            }

            if (exist && oldValue > 0 && exceedFour)
            {
                oldValue += addProb;
                if (oldValue >= BattleHelper.RandomHero(1, 100))
                {
                    return 2;
                }
            }
            else if (addProb > 0)
            {
                oldValue = addProb;
                if (oldValue >= BattleHelper.RandomHero(1, 100))
                {
                    return 2;
                }
            }
            return step;
        }

        /// <summary>
        /// Runs once per group after battle entry. A chance roll from 4074 may add one free draw to
        /// 4046. If any free draws are left, one single draw is used now through UseSingleRogue;
        /// the rest stay stored.
        /// </summary>
        public void AfterEnterBattle()
        {
            for (int groupIndex = 1; groupIndex <= 2; groupIndex++)
            {
                // 战斗开始时 免费抽卡次数
                int attrId1 = 4046;
                // Convert.ToInt32 is used here instead of a cast, so any convertible stored value
                // is accepted.
                var attrValue1 = this.dicGroupIndexSpecAttr[groupIndex].ContainsKey(attrId1) ? Convert.ToInt32(this.dicGroupIndexSpecAttr[groupIndex][attrId1]) : 0;
                // 自动免费选秀概率
                int attrId2 = 4074;
                var attrValue2 = this.dicGroupIndexSpecAttr[groupIndex].ContainsKey(attrId2) ? Convert.ToInt32(this.dicGroupIndexSpecAttr[groupIndex][attrId2]) : 0;
                // ProbPctValue decides the extra draw; the new count is written back before
                // UseSingleRogue reads it.
                if (attrValue2 > 0)
                {
                    if (BattleHelper.ProbPctValue(attrValue2))
                    {
                        attrValue1 += 1;
                        this.dicGroupIndexSpecAttr[groupIndex][attrId1] = attrValue1;
                    }
                }
                if (attrValue1 > 0)
                {
                    UseSingleRogue(groupIndex);
                }

            }
        }

        /// <summary>
        /// Schedules a single draw frame action four logic frames ahead and lowers the 4046 count
        /// by one. There is no lower bound, so calling it with no draws left stores -1.
        /// </summary>
        public void UseSingleRogue(int groupIndex)
        {
            int attrId = 4046;
            bool exist = this.dicGroupIndexSpecAttr[groupIndex].TryGetValue(attrId, out object atrrValueObject);
            int oldValue = exist ? (int)atrrValueObject : 0;

            SingleRogueFrameAction singleRogueFrameAction = BattleFrameActionData.GetSingleRogue(groupIndex);
            this.battleFrameActionCtrl.AddLocalFrameAction(BattleDefine.logicFrame + 4, singleRogueFrameAction);
            this.dicGroupIndexSpecAttr[groupIndex][attrId] = oldValue - 1;
        }


        /// <summary>
        /// Heals a side's rampart by a percentage of max life. A positive value is first passed to
        /// battleEventCtrl.OnIncreaseHp with the role entity's id, and its result becomes the
        /// percentage. In cooperative mode the amount comes from the local side's max life, is
        /// applied once through CopChangeRampartLife and shows the effect for both groups.
        /// Otherwise only the chosen side heals.
        /// </summary>
        public void RecoverRampartHp(int groupIndex, int attrValue)
        {
            if (attrValue > 0)
            {
                BattleRoleStrategyEntity battleRoleStrategyEntity = this.battleChessProxy.GetRoleStrategyEntity(groupIndex);
                attrValue = (int)this.battleEventCtrl.OnIncreaseHp(0, battleRoleStrategyEntity.entityData.id, attrValue);
            }
            // 联谊加到2个国王
            if (this.battleProxy.IsCooperate())
            {
                long selfMaxLife = BattleHelper.CalPctValue(this.battlePvpProxy.GetSelfMaxLife(), attrValue);
                this.battlePvpProxy.CopChangeRampartLife(selfMaxLife);
                for (int _groupIndex = 1; _groupIndex <= 2; _groupIndex++)
                {
                    this.ShowEffect(_groupIndex);
                }
            }
            else
            {
                long maxLife = 0;
                if (this.battlePvpProxy.IsMe(groupIndex))
                {
                    maxLife = this.battlePvpProxy.GetSelfMaxLife();
                    // The second argument false is passed on to the life change for both sides the
                    // same way.
                    this.battlePvpProxy.ChangeSelfLife(BattleHelper.CalPctValue(maxLife, attrValue), false);
                }
                else
                {
                    maxLife = this.battlePvpProxy.GetEnemyMaxLife();
                    this.battlePvpProxy.ChangeEnemyLife(BattleHelper.CalPctValue(maxLife, attrValue), false);
                }

                this.ShowEffect(groupIndex);
            }
        }
        // 播特效
        private void ShowEffect(int _groupIndex)
        {
            // Plays effect 910141 bound to the side's role entity, then registers it on that
            // entity.
            int effectId = 910141;
            BattleRoleStrategyEntity battleRoleStrategyEntity = this.battleChessProxy.GetRoleStrategyEntity(_groupIndex);
            UnitEffect unitEffect = new UnitEffect(_groupIndex);
            unitEffect.SetConfig(effectId);
            unitEffect.BindEntity(battleRoleStrategyEntity, false);
            unitEffect.Play();
            battleRoleStrategyEntity.AddEffect(unitEffect);
        }
    }
}
