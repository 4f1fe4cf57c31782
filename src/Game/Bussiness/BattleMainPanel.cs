/*
 * Runs the battle-screen UI: it loads the main battle prefab and a shared sprite atlas, and
 * publishes templates, sprites, fonts and fly-text managers into static BattleDefine fields for
 * other battle code to use. It also creates the per-mode sub-views, refreshes them on a frame
 * schedule from Update and on the logic tick from UpdateLogic. OnCacheObject resolves node
 * references that OnCreate needs, because OnAdaptAnomalousScreen moves those nodes. OnShow keeps
 * the panel and its run node hidden: EnterComplete reveals the panel and lays out buttons for the
 * current battle type, and PvpBattleClick reveals the run node when the battle starts. Bound
 * events draw or close attack-range previews, and OnHide releases the camera animation, the
 * looping sound and the previews.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game;
using Game.Bussiness;
using System.Collections.Generic;
using Game.Asset;
using Game.Logic;
using Game.BussinessData;
using static Game.BussinessData.DT;
using Spine.Unity;
using LuaInterface;
using Unity.Mathematics;
using UnityEngine.Events;

namespace Game.Bussiness
{
    /// <summary>
    /// Holds the battle HUD. Most of its node fields are filled in OnCacheObject and its sub-view
    /// fields in OnCreate, so methods that use them depend on those two having run.
    /// </summary>
    public class BattleMainPanel : BaseView
    {
        /// <summary>
        /// Handle of the looping sound started for the single gold-dungeon mode. NULL_PLAYER means
        /// no loop is playing; PvpBattleClick and OnHide test it so the loop starts at most once
        /// per battle and is stopped when the panel hides.
        /// </summary>
        private long singleGoldDungeonSoundPlayer = CSSoundManager.NULL_PLAYER;
        //普通图集资源
        private const string commonBattleTex = "Single/Atlas/Texture/CommonBattleTex.png";


        /// <summary>
        /// Debug button and debug node, found in OnCacheObject. OnShow toggles them by build, GM
        /// and platform flags.
        /// </summary>
        public RectTransform btnDebug;
        public RectTransform debugNode;


        /// <summary>
        /// Container for in-battle controls. OnShow hides it, and PvpBattleClick shows it when the
        /// battle begins, unless the battle is being watched.
        /// </summary>
        private GameObject battleRunNode;
        private RectTransform battleBaseNode;
        private RectTransform battleBaseTypeNode;
        /// <summary>
        /// Per-mode top bars under battle_base_node/type_node. OnAdaptAnomalousScreen pushes
        /// several of them down by a screen-dependent amount.
        /// </summary>
        private RectTransform one2oneTimeNode;
        private RectTransform cooperateTimeNode;
        private RectTransform cooperateRoundNode;
        private RectTransform cooperateRewardNode;
        private RectTransform challengeBossTopNode;
        private RectTransform singleTopNode;
        private RectTransform goldTopNode;
        private RectTransform guildChallengeTopNode;
        private RectTransform unionNodeTopNode;
        private RectTransform pvpNodeTopNode;
        /// <summary>
        /// Looked up at the same path as pvpEnemyNode, so both fields reference the same
        /// RectTransform. The wide-screen branch of OnAdaptAnomalousScreen moves it through
        /// pvpEnemyNode, and the narrow branch moves it through this field.
        /// </summary>
        private RectTransform pvpEnemyNodeNode;
        private RectTransform towerTopNode;
        private RectTransform christmasTopNode;
        private RectTransform topEffectNode;
        private RectTransform entityTipsNode;

        private RectTransform replaceHeroNode;
        private RectTransform replaceHeroBgNode;
        private RectTransform propNode;
        private RectTransform faceNode;
        private RectTransform lockGridNode;
        private RectTransform dmgCountNode;
        private RectTransform heroNodeParent;
        private RectTransform btnSwitchAutoOpen;
        private RectTransform pvpEnemyNode;
        /// <summary>
        /// Pause buttons for each single-player sub-mode. AdjustButtonLayout uses the one that
        /// matches the current mode as the world-space anchor for the damage-count button and the
        /// rogue counter.
        /// </summary>
        private RectTransform btnSinglePause;
        private RectTransform btnGoldPause;
        private RectTransform btnGiveUp;
        private RectTransform btnGuildChallengePause;
        private RectTransform btnWeekChallengePause;
        private RectTransform btnChristmasChallengePause;
        /// <summary>
        /// Icon and rogue-counter nodes taken from the union top bar. AdjustButtonLayout relocates
        /// them next to the mode's anchor button in every layout branch.
        /// </summary>
        private RectTransform entityTipsIconNode;
        private RectTransform rogueCountItemNode;
        /// <summary>
        /// Damage-count button. In each battle type it is moved relative to a reference button, and
        /// other buttons are then stacked below it.
        /// </summary>
        private RectTransform btnDmgCount;
        private RectTransform cooperateHead1;
        private RectTransform pigIconNode;
        private RectTransform btnTowerPause;
        private RectTransform btnHideFlyText;
        private RectTransform btnTowerHideFlyText;
        private RectTransform btnTowerDesc;
        private RectTransform btnTowerBoss;
        private RectTransform lizardIconNode;
        private RectTransform btnPvpHideFlyText;
        private RectTransform btnCooperateHideFlyText;
        private RectTransform btnStarFireRank;


        /// <summary>
        /// Sub-views created by CreateViewExtend in OnCreate. Update and UpdateLogic call them
        /// without null checks, so neither may run before OnCreate.
        /// </summary>
        public FlyingTextView flyingTextView;
        private BattlePlaceNewView battlePlaceView;
        public BattleDebugView battleDebugView;
        private BattleDebugActionView battleDebugActionView;
        private BattleUnionView battleUnionView;
        public BattleCommonView battleCommonView;
        private BattlePrepareView battlePrepareView;
        public BattlePvpView battlePvpView;
        private BattleCooperateView battleCooperateView;
        private BattleSingleView battleSingleView;
        private BattleGoldDungeonView battleGoldDungeonView;
        private BattleChatFaceView battleChatFaceView;
        private BattleHeroView battleHeroView;
        private BattleNoobTipsView battleNoobTipsView;
        public BattleFlyItemView battleFlyItemView;
        private BattleDmgCountView battleDmgCountView;
        private BattleLockGridView battleLockGridView;
        private BattleGuildChallengeView battleGuildChallengeView;
        private BattleWeekChallengeView battleWeekChallengeView;
        private BattleTowerView battleTowerView;
        private BattleChristmasChallengeView battleChristmasChallengeView;
        public BattleLoadingView battleLoadingView;
        public BattleRogueSelectView battleRogueSelectView;
        private BattleRogueShowView battleRogueShowView;
        private BattlePauseView battlePauseView;
        public BattleOpView battleOpView;
        private BattleFetterHeroView battleFetterHeroView;
        private BattleMonsterAttrView battleMonsterAttrView;
        private BattleManualGenUnitView battleManualGenUnitView;
        private BattleDebugInfoView battleDebugInfoView;
        private BattleHelpOpenGridView battleHelpOpenGridView;
        private BattleRogueDebugView battleRogueDebugView;
        private BattleLotteryBigView battleLotteryBigView;
        private BattleLotterySmallView battleLotterySmallView;
        private BattleGridNodeView battleGrideNodeView;
        private BattlePvpRogueShowView battlePvpRogueShowView;
        /// <summary>
        /// Camera animation handle. OnHide, ClearShakeAnim and _PunchPositionCallBack each destroy
        /// it only when non-null and then set it to null, so calling any of them again does
        /// nothing.
        /// </summary>
        private CSLeanBase cameraAnim;
        /// <summary>
        /// Reset to 0 on every OnHide.
        /// </summary>
        private int hitState = 0;

        /// <summary>
        /// Declares the panel prefab plus extra assets to be loaded with it, parents the panel to
        /// the canvas root, and resolves the controller and proxies once so event handlers can use
        /// the fields directly.
        /// </summary>
        public BattleMainPanel()
        {
            // 指定自适应模式
            SetAdaptMode(UIDefine.AdaptMode.limit);
            // 指定UI激活重播机制
            SetActiveType(UIDefine.ActiveType.hide);
            // 指定资源
            SetAsset("Prefabs/UI/battle/battle_main_panel.prefab", AssetType.Prefab);
            // Registers the common battle atlas as a dependency. OnCreate then raises its
            // reference count and copies each of its sprites into BattleDefine.CommonUITex.
            AddObjectAsset(commonBattleTex, AssetType.Asset);
            AddObjectAsset("Prefabs/UI/battle/battle_face_node.prefab", AssetType.Prefab);
            AddObjectAsset("Prefabs/Common/animation/prefab/guide_finger_click.prefab", AssetType.Prefab);
            AddObjectAsset("Single/Atlas/BigBg/pvp_bg.png", AssetType.Prefab);


            // Attaches the panel to the root UI canvas.
            SetParent(UIDefine.canvasRoot);

            // 初始化连接
            battleCtrl = Facade.GetCtrl<BattleCtrl>();
            // 数据层
            battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
            battleLevelProxy = Facade.GetProxy<BattleLevelProxy>();

            // Resolves the config proxy that ShowAtkRange uses for the cooperate summon-range
            // lookup.
            if (battleConfigProxy == null)
            {
                battleConfigProxy = Facade.GetProxy<BattleConfigProxy>();
            }
        }

        // 数据初始化
        protected override void OnSetViewType()
        {
            // 指定窗体类型
            SetViewType(UIDefine.ViewType.Panel);
            // 指定模块类型
            SetModuleName("Battle");
        }

        // 缓冲数据
        protected override void OnCacheObject()
        {
            // Publishes the entity top-bar templates into static BattleDefine fields so that
            // entity code can clone them. Because the fields are static, the last panel to run
            // this supplies the templates.
            BattleDefine.heroEntityTopObject = CustomUnityUtils.FindNodeGameObject(transform, "template/hero_entity_top");
            BattleDefine.monsterEntityTopObject = CustomUnityUtils.FindNodeGameObject(transform, "template/monster_entity_top");
            BattleDefine.monsterEntitySmallTopObject = CustomUnityUtils.FindNodeGameObject(transform, "template/monster_entity_small_top");
            BattleDefine.monsterEntityDebugTopObject = CustomUnityUtils.FindNodeGameObject(transform, "template/monster_entity_debug_top");
            BattleDefine.monsterEntitySimpleTopObject = CustomUnityUtils.FindNodeGameObject(transform, "template/monster_entity_simple_top");
            BattleDefine.monsterEntityEliteTop = CustomUnityUtils.FindNodeGameObject(transform, "template/monster_entity_elite_top");
            BattleDefine.monsterEntityBossTop = CustomUnityUtils.FindNodeGameObject(transform, "template/monster_entity_boss_top");
            BattleDefine.strategyEntityTopObject = CustomUnityUtils.FindNodeGameObject(transform, "template/strategy_entity_top");
            BattleDefine.propEntityTopObject = CustomUnityUtils.FindNodeGameObject(transform, "template/prop_entity_top");
            // Parents under which the spawned entity top bars are placed.
            BattleDefine.entityTopParent1 = Find("entity_top_node1");
            BattleDefine.entityTopParent2 = Find("entity_top_node2");

            // Resolves node references by path relative to the panel root. These paths must match
            // the prefab hierarchy for the layout methods below to work.
            btnDebug = FindRectTransform("btn_debug");
            debugNode = FindRectTransform("debug_node");
            battleRunNode = CustomUnityUtils.FindNodeGameObject(transform, "battle_run_node");
            battleBaseNode = FindRectTransform("battle_base_node");
            battleBaseTypeNode = FindRectTransform("battle_base_node/type_node");
            one2oneTimeNode = FindRectTransform("battle_base_node/type_node/one2one_node/time_node");
            cooperateTimeNode = FindRectTransform("battle_base_node/type_node/cooperate_node/time_node");
            cooperateRoundNode = FindRectTransform("battle_base_node/type_node/cooperate_node/round_node");
            cooperateRewardNode = FindRectTransform("battle_base_node/type_node/cooperate_node/reward_node");
            challengeBossTopNode = FindRectTransform("battle_base_node/type_node/challenge_boss_node/top");
            singleTopNode = FindRectTransform("battle_base_node/type_node/single_node/top");
            goldTopNode = FindRectTransform("battle_base_node/type_node/gold_node/top");
            guildChallengeTopNode = FindRectTransform("battle_base_node/type_node/guild_challenge_node/top");
            unionNodeTopNode = FindRectTransform("battle_base_node/type_node/union_node/top");
            pvpNodeTopNode = FindRectTransform("battle_base_node/type_node/pvp_node/top");
            pvpEnemyNodeNode= FindRectTransform("battle_base_node/type_node/pvp_node/top/enemy_node");
            towerTopNode = FindRectTransform("battle_base_node/type_node/tower_node/top");
            christmasTopNode = FindRectTransform("battle_base_node/type_node/christmas_challenge_node/top");
            topEffectNode = FindRectTransform("battle_base_node/top_effect_node");
            entityTipsNode = FindRectTransform("battle_base_node/entity_tips_node");

            // Nodes under the run container. They only become visible once the battle starts and
            // battleRunNode is shown.
            replaceHeroNode = FindRectTransform("battle_run_node/replace_hero_node");
            replaceHeroBgNode = FindRectTransform("battle_run_node/replace_hero_node/bg_node");
            propNode = FindRectTransform("battle_run_node/prop_node");
            faceNode = FindRectTransform("battle_run_node/face_node");
            lockGridNode = FindRectTransform("battle_run_node/lock_grid_node");
            dmgCountNode = FindRectTransform("battle_run_node/dmg_count_node");
            heroNodeParent = FindRectTransform("battle_run_node/hero_node_parent");

            // Same path as pvpEnemyNodeNode.
            pvpEnemyNode = FindRectTransform("battle_base_node/type_node/pvp_node/top/enemy_node");

            // One pause button per single-player sub-mode. They are used only as position anchors
            // in AdjustButtonLayout.
            btnSinglePause = FindRectTransform("battle_base_node/type_node/single_node/top/btn_pause");
            btnGoldPause = FindRectTransform("battle_base_node/type_node/gold_node/top/btn_pause");
            btnGiveUp = FindRectTransform("battle_base_node/type_node/pvp_node/top/btn_give_up");
            btnGuildChallengePause = FindRectTransform("battle_base_node/type_node/guild_challenge_node/top/btn_pause");
            btnWeekChallengePause = FindRectTransform("battle_base_node/type_node/week_challenge_node/top/btn_pause");
            btnTowerPause = FindRectTransform("battle_base_node/type_node/tower_node/top/btn_pause");
            btnChristmasChallengePause = FindRectTransform("battle_base_node/type_node/christmas_challenge_node/top/btn_pause");
            entityTipsIconNode = FindRectTransform("battle_base_node/type_node/union_node/top/icon_node");
            rogueCountItemNode = FindRectTransform("battle_base_node/type_node/union_node/top/rogue_count_items");
            btnDmgCount = FindRectTransform("battle_run_node/dmg_count_node/btn_dmg_count");
            cooperateHead1 = FindRectTransform("battle_base_node/type_node/cooperate_node/head1");

            // PvP icons that AdjustButtonLayout moves to the give-up button's position and then to
            // a fixed x of 311.
            pigIconNode = FindRectTransform("battle_base_node/type_node/pvp_node/pig_icon_node");
            lizardIconNode = FindRectTransform("battle_base_node/type_node/pvp_node/lizard_icon_node");
            // Hide-fly-text buttons for pvp, cooperate and tower. Each is stacked a fixed distance
            // below the damage-count button.
            btnPvpHideFlyText = FindRectTransform("battle_base_node/type_node/pvp_node/top/btn_hide_fly_text");
            btnCooperateHideFlyText = FindRectTransform("battle_base_node/type_node/cooperate_node/btn_hide_fly_text");
            btnTowerHideFlyText = FindRectTransform("battle_base_node/type_node/tower_node/top/btn_hide_fly_text");
            btnTowerDesc = FindRectTransform("battle_base_node/type_node/tower_node/top/btn_desc");
            btnTowerBoss = FindRectTransform("battle_base_node/type_node/tower_node/top/btn_boss");
            // Star-fire rank button. AdjustButtonLayout hides it for every battle type and shows
            // it again only in cooperate, when the cooperate proxy allows it.
            btnStarFireRank = FindRectTransform("battle_run_node/btn_star_fire_rank");
        }

        protected override void OnBindListener()
        {
            // The click opens a text tip built in OnStarFireRankClicked.
            ToLuaShortcut.SetClick(CustomUnityUtils.GetButtonComponent(btnStarFireRank), OnStarFireRankClicked);

        }

        // 初始化
        protected override void OnCreate()
        {
            // Registers this instance as the global battle main panel before any sub-view is
            // created, so that sub-views can reach it through BattleDefine.
            BattleDefine.mainPanel = this;
            BattleDefine.flyTextParent = FindRectTransform("fly_text_node");
            BattleDefine.flyTextTopParent = FindRectTransform("fly_text_top_node");
            // With the special fly-text layer enabled, the fly-text canvas is switched off and the
            // whole subtree is moved to CustomLayer3, so the text is drawn by whatever renders
            // that layer instead of by this canvas.
            if (BattleDefine.isFlyTextSpecLayer)
            {
                BattleDefine.flyTextParent.GetComponent<Canvas>().enabled = false;
                BaseUtils.ChangeLayersRecursively(BattleDefine.flyTextParent, "CustomLayer3");
            }
            // Holds an extra reference on the atlas so its sprites stay loaded while CommonUITex
            // keeps pointers to them.
            AssetMgrProxy.Instance.IncreaseReferenceCount(commonBattleTex);
            List<string> spriteNames = AssetManager.GetSubObjectNames(commonBattleTex);
            int spritecount = spriteNames.Count;
            // Copies every sub-sprite of the atlas into CommonUITex under its own name. Indexer
            // assignment overwrites an existing key instead of throwing, so running this again on
            // another OnCreate only replaces the entries.
            for (int i = 0; i < spritecount; i++)
            {
                string spriteName = spriteNames[i];
                object spriteObj = AssetManager.GetSubObject(typeof(Sprite), commonBattleTex, spriteName);
                BattleDefine.CommonUITex[spriteName] = (Sprite)spriteObj;
            }

            // Template nodes whose SpriteRenderers are filled with atlas sprites below. Each
            // CommonUITex lookup below indexes by key, so a sprite name missing from the atlas
            // throws KeyNotFoundException.
            Transform star07 = Find("template/hero_entity_top/star_node/star");
            Transform normalMonster01 = Find("template/monster_entity_simple_top/hp_node/normal_hp_node");
            Transform normalHero = Find("template/hero_entity_top/progress_node");
            Transform normalEmyHero = Find("template/hero_entity_top/hp_node/normal_hp_node");
            Transform nomalstrategy = Find("template/strategy_entity_top/hp_node/normal_hp_node");
            Transform prop = Find("template/prop_entity_top/hp_node/normal_hp_node");

            // Star tiers on the hero template: stars 1 to 3 use newstar1, stars 4 to 6 use
            // newstar2, and star 7 uses star3. The light child gets the white sprite.
            SetSpriteInfo(star07, "light", BattleDefine.CommonUITex["white"]);
            SetSpriteInfo(star07, "Star1", BattleDefine.CommonUITex["newstar1"]);
            SetSpriteInfo(star07, "Star2", BattleDefine.CommonUITex["newstar1"]);
            SetSpriteInfo(star07, "Star3", BattleDefine.CommonUITex["newstar1"]);
            SetSpriteInfo(star07, "Star4", BattleDefine.CommonUITex["newstar2"]);
            SetSpriteInfo(star07, "Star5", BattleDefine.CommonUITex["newstar2"]);
            SetSpriteInfo(star07, "Star6", BattleDefine.CommonUITex["newstar2"]);
            SetSpriteInfo(star07, "Star7", BattleDefine.CommonUITex["star3"]);

            // HP-bar sprites per template. The simple monster bar uses hp1 and the hero progress
            // bar uses hp3; the enemy-hero, strategy and prop bars use hp4. The hero templates use
            // the hpbg1 background and the rest use hpbg, and all of them share the shield sprite.
            SetSpriteInfo(normalMonster01, "img_bg", BattleDefine.CommonUITex["hpbg"]);
            SetSpriteInfo(normalMonster01, "img_shield", BattleDefine.CommonUITex["shield"]);
            SetSpriteInfo(normalMonster01, "img_hp", BattleDefine.CommonUITex["hp1"]);
            SetSpriteInfo(normalHero, "img_bg", BattleDefine.CommonUITex["hpbg1"]);
            SetSpriteInfo(normalHero, "img_shield", BattleDefine.CommonUITex["shield"]);
            SetSpriteInfo(normalHero, "img_progress", BattleDefine.CommonUITex["hp3"]);
            SetSpriteInfo(normalEmyHero, "img_bg", BattleDefine.CommonUITex["hpbg1"]);
            SetSpriteInfo(normalEmyHero, "img_shield", BattleDefine.CommonUITex["shield"]);
            SetSpriteInfo(normalEmyHero, "img_hp", BattleDefine.CommonUITex["hp4"]);
            SetSpriteInfo(nomalstrategy, "img_bg", BattleDefine.CommonUITex["hpbg"]);
            SetSpriteInfo(nomalstrategy, "img_shield", BattleDefine.CommonUITex["shield"]);
            SetSpriteInfo(nomalstrategy, "img_hp", BattleDefine.CommonUITex["hp4"]);
            SetSpriteInfo(prop, "img_bg", BattleDefine.CommonUITex["hpbg"]);
            SetSpriteInfo(prop, "img_shield", BattleDefine.CommonUITex["shield"]);
            SetSpriteInfo(prop, "img_hp", BattleDefine.CommonUITex["hp4"]);

            // 飘血 模板对象
            BattleDefine.consumeSpItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/consume_sp");
            // Fly-text templates, one per kind of floating number, published for the fly-text code
            // to clone.
            BattleDefine.obtainSpItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/obtain_sp");
            BattleDefine.healItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/heal");
            BattleDefine.baseDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/base_dmg");
            BattleDefine.poisonDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/poison_dmg");
            BattleDefine.critDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/crit_dmg");
            BattleDefine.redDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/red_dmg");
            BattleDefine.poisonCritDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/poison_crit_dmg");
            BattleDefine.absorbItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/absorb");
            BattleDefine.killDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/kill_dmg");
            BattleDefine.iceDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/ice_dmg");
            BattleDefine.iceCritDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/ice_crit_dmg");
            BattleDefine.dodgeDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/dodge_dmg");
            BattleDefine.immuneDmgItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/immune_dmg");

            // 扣寿命
            Transform levelLifeRootNode = BattleDefine.baseRes.transform.Find("font");
            Font levelDmgFont = levelLifeRootNode.Find("battle_station_dmg").GetComponent<Text>().font;
            Font levelHealFont = levelLifeRootNode.Find("battle_station_heal").GetComponent<Text>().font;
            Font levelWordFont = levelLifeRootNode.Find("battle_word").GetComponent<Text>().font;
            Font levelDmgEnemyFont = levelLifeRootNode.Find("battle_station_dmg_emy").GetComponent<Text>().font;
            Font levelHealEnemyFont = levelLifeRootNode.Find("battle_station_heal_emy").GetComponent<Text>().font;
            Font levelWordEnemyFont = levelLifeRootNode.Find("battle_word_emy").GetComponent<Text>().font;
            // The UI camera is passed as both camera arguments of each fly-text manager created
            // below.
            Camera uiCamera = CameraUtils.GetUICamera();

            // Six fly-text managers are created: life loss, life gain and immune text for the own
            // side, and the same three for the enemy, each with the matching font.
            BattleDefine.levelLifeMgrTrans = FindRectTransform(this.transform, "level_life_mgr");
            BattleDefine.levelLifeMgr = FlyTextBuilder.InitManager(BattleDefine.levelLifeMgrTrans, uiCamera, uiCamera);
            BattleDefine.levelLifeMgr.font = levelDmgFont;

            // The add-life managers are resolved with transform.Find as plain Transforms, while
            // the others use FindRectTransform.
            BattleDefine.levelAddLifeMgrTrans = this.transform.Find("level_add_life_mgr");
            BattleDefine.levelAddLifeMgr = FlyTextBuilder.InitManager(BattleDefine.levelAddLifeMgrTrans, uiCamera, uiCamera);
            BattleDefine.levelAddLifeMgr.font = levelHealFont;

            BattleDefine.levelLifeImmuneMgrTrans = FindRectTransform(this.transform, "level_life_immune_mgr");
            BattleDefine.levelLifeImmuneMgr = FlyTextBuilder.InitManager(BattleDefine.levelLifeImmuneMgrTrans, uiCamera, uiCamera);
            BattleDefine.levelLifeImmuneMgr.font = levelWordFont;

            BattleDefine.enemyLevelLifeMgrTrans = FindRectTransform(this.transform, "enemy_level_life_mgr");
            BattleDefine.enemyLevelLifeMgr = FlyTextBuilder.InitManager(BattleDefine.enemyLevelLifeMgrTrans, uiCamera, uiCamera);
            BattleDefine.enemyLevelLifeMgr.font = levelDmgEnemyFont;

            BattleDefine.enemyLevelAddLifeMgrTrans = this.transform.Find("enemy_level_add_life_mgr");
            BattleDefine.enemyLevelAddLifeMgr = FlyTextBuilder.InitManager(BattleDefine.enemyLevelAddLifeMgrTrans, uiCamera, uiCamera);
            BattleDefine.enemyLevelAddLifeMgr.font = levelHealEnemyFont;

            BattleDefine.enemyLevelLifeImmuneMgrTrans = FindRectTransform(this.transform, "enemy_level_life_immune_mgr");
            BattleDefine.enemyLevelLifeImmuneMgr = FlyTextBuilder.InitManager(BattleDefine.enemyLevelLifeImmuneMgrTrans, uiCamera, uiCamera);
            BattleDefine.enemyLevelLifeImmuneMgr.font = levelWordEnemyFont;


            // Anchor nodes for the two PvP end-of-battle dialogs.
            BattleDefine.pvpEndDialogNode1 = FindRectTransform(this.transform, "pvp_end_dialog_node1");
            BattleDefine.pvpEndDialogNode2 = FindRectTransform(this.transform, "pvp_end_dialog_node2");

            BattleDefine.levelLifeItem = CustomUnityUtils.FindNodeGameObject(transform, "template/fly_text/level_life");

            // Creates every sub-view. Each one is assigned to its field here and nowhere else in
            // this class.
            flyingTextView = CreateViewExtend<FlyingTextView>();
            battlePlaceView = CreateViewExtend<BattlePlaceNewView>();
            battleDebugView = CreateViewExtend<BattleDebugView>();
            battleDebugActionView = CreateViewExtend<BattleDebugActionView>();
            battleUnionView = CreateViewExtend<BattleUnionView>();
            battleCommonView = CreateViewExtend<BattleCommonView>();
            battlePrepareView = CreateViewExtend<BattlePrepareView>();
            battlePvpView = CreateViewExtend<BattlePvpView>();
            battleCooperateView = CreateViewExtend<BattleCooperateView>();
            battleSingleView = CreateViewExtend<BattleSingleView>();
            battleGoldDungeonView = CreateViewExtend<BattleGoldDungeonView>();
            battleChatFaceView = CreateViewExtend<BattleChatFaceView>();
            battleHeroView = CreateViewExtend<BattleHeroView>();
            battleNoobTipsView = CreateViewExtend<BattleNoobTipsView>();
            battleFlyItemView = CreateViewExtend<BattleFlyItemView>();
            battleDmgCountView = CreateViewExtend<BattleDmgCountView>();
            battleLockGridView = CreateViewExtend<BattleLockGridView>();
            battleGuildChallengeView = CreateViewExtend<BattleGuildChallengeView>();
            battleLoadingView = CreateViewExtend<BattleLoadingView>();
            battleRogueSelectView = CreateViewExtend<BattleRogueSelectView>();
            battleRogueShowView = CreateViewExtend<BattleRogueShowView>();
            battlePauseView = CreateViewExtend<BattlePauseView>();
            battleOpView = CreateViewExtend<BattleOpView>();
            battleWeekChallengeView = CreateViewExtend<BattleWeekChallengeView>();
            battleTowerView = CreateViewExtend<BattleTowerView>();
            battleChristmasChallengeView = CreateViewExtend<BattleChristmasChallengeView>();
            battleFetterHeroView = CreateViewExtend<BattleFetterHeroView>();
            battleMonsterAttrView = CreateViewExtend<BattleMonsterAttrView>();
            battleManualGenUnitView = CreateViewExtend<BattleManualGenUnitView>();
            battleDebugInfoView = CreateViewExtend<BattleDebugInfoView>();
            battleHelpOpenGridView = CreateViewExtend<BattleHelpOpenGridView>();
            battleRogueDebugView = CreateViewExtend<BattleRogueDebugView>();
            battleLotteryBigView = CreateViewExtend<BattleLotteryBigView>();
            battleLotterySmallView = CreateViewExtend<BattleLotterySmallView>();
            battleGrideNodeView = CreateViewExtend<BattleGridNodeView>();
            battlePvpRogueShowView = CreateViewExtend<BattlePvpRogueShowView>();

            // Must run after OnCacheObject, because it moves nodes that OnCacheObject resolved.
            OnAdaptAnomalousScreen();

            // Runs last, so the enter controller only hears about the panel after all globals and
            // sub-views exist.
            Facade.GetCtrl<BattleEnterCtrl>().OnMainPanelLoaded();
        }






        // 窗体打开时
        protected override void OnShow(object arg = null)
        {
            // Keeps the panel inactive until the EnterComplete event, and keeps the run node
            // hidden until PvpBattleClick.
            ToLuaShortcut.SetSmartActive(this.gameObject, false);
            battleRunNode.SetActive(false);
            Facade.GetCtrl<PlayerGuideUINodeCtrl>().RegisterPanel(this);
            // The debug node shows for debug builds, GM access or web builds. The debug button
            // also requires debug or GM, and it is never shown on PC. Example: a GM user on PC
            // gets the node but not the button.
            bool isShowDebugNode = DebugUtils.IS_DEBUG || Facade.GetProxy<MainUIProxy>().IsOpenGm() || BaseUtils.IsWeb();
            ToLuaShortcut.SetSmartActive(debugNode, isShowDebugNode);

            bool isSHowBtnDebug = (DebugUtils.IS_DEBUG || Facade.GetProxy<MainUIProxy>().IsOpenGm()) && (!BaseUtils.IsPc());
            ToLuaShortcut.SetSmartActive(btnDebug, isSHowBtnDebug);
            // Reports this panel as the current view. OnHide removes the same entry by the same
            // name.
            Facade.GetProxy<MainuiStatusReportProxy>().AddCurStatusShowView(nameof(BattleMainPanel));
        }

        // 窗体关闭时
        protected override void OnHide()
        {
            // Asks listeners to switch node layers with argument 1 as the panel closes.
            NotifyEvent("SwitchNodeLayer", 1);
            // Destroys any running camera animation so it does not keep playing after the panel is
            // gone.
            if (cameraAnim != null)
            {
                cameraAnim.Destroy();
                cameraAnim = null;
            }
            hitState = 0;

            // Resets the watermark position and closes both kinds of attack-range preview that the
            // bound events may have opened.
            WindowManager.Instance.SetWatermarkPosition(0);
            CloseHeroAtkRangePreview();
            PlaceGeometryRangePreview.PreviewClose(BattleDefine.AtkPreviewType.ClickHero);


            // Stops the gold-dungeon loop with the same sound id that PvpBattleClick used to start
            // it. The handle is then reset so the next battle can start a new loop.
            if (singleGoldDungeonSoundPlayer != CSSoundManager.NULL_PLAYER)
            {
                CSSoundManager.Instance.Stop(singleGoldDungeonSoundPlayer, 361);
                singleGoldDungeonSoundPlayer = CSSoundManager.NULL_PLAYER;
            }
            Facade.GetProxy<MainuiStatusReportProxy>().RemoveCurStatusShowView(nameof(BattleMainPanel));
        }

        // 初始化事件绑定
        protected override void OnBindEvent()
        {
            // Binds handlers by method. The generic arguments must match what senders pass; for
            // example, ShowAtkRange takes five values, in the order shown.
            BindEvent(PvpBattleClick);
            BindEvent(EnterComplete);
            BindEvent<int>(ShowHpReduceEffect);
            BindEvent(ShowEmenyHalfHpReduceEffect);
            BindEvent<BattleDefine.AtkPreviewType, BattleHeroEntity, int, int, int>(ShowAtkRange);
            BindEvent<RangeInfo, int>(ShowAtkRangeByRange);
            BindEvent(CloseHeroAtkRangePreview);
            BindEvent(ClearShakeAnim);
            BindEvent(ShakePrepareView);
        }

        /// <summary>
        /// Sets the sprite of the SpriteRenderer on the named child of the given node.
        /// </summary>
        private void SetSpriteInfo(Transform transform, string nodeName, Sprite sprite)
        {

            LogicUtils.SetSpriteRenderer(transform, nodeName, sprite);

        }

        private void SetTextMeshFont(GameObject gameObject, Font font)
        {
            CustomUnityUtils.SetGameObjectTextMeshFont(gameObject, font);
        }

        /// <summary>
        /// Resolved in the constructor. These fields are used by the event handlers and the layout
        /// code.
        /// </summary>
        BattleCtrl battleCtrl;
        BattlePvpProxy battlePvpProxy;
        BattleLevelProxy battleLevelProxy;
        BattleConfigProxy battleConfigProxy;


        /// <summary>
        /// Per-frame refresh. Three views update every frame; the rest are throttled by
        /// KvData.frameCount and receive delta multiplied by the skipped frame count, which assumes
        /// a steady frame time.
        /// </summary>
        public void Update(float delta, float frameLerp)
        {
            // Skips work when the panel's GameObject is gone.
            if (this.gameObject == null)
                return;

            // Sub-views refresh only while a battle is active.
            if (!BaseView.battleProxy.IsBattle())
                return;

            battleFetterHeroView.Refresh();
            battleMonsterAttrView.Refresh(delta);
            battleGrideNodeView.Refresh();

            // Because this is an else-if, frames divisible by both 8 and 15 refresh only
            // battleOpView. For example, on frame 120 the fifteen-frame group is skipped, so it
            // runs on frames 15, 30, ..., 105 and then 135.
            if (KvData.frameCount % 8 == 0)
            {
                battleOpView.Refresh(delta * 8);
            }
            else if (KvData.frameCount % 15 == 0)
            {
                // Scales delta to cover the 15 frames since the last group refresh. For example,
                // 0.016 becomes 0.24.
                delta *= 15;
                battlePvpView.Refresh(delta);
                battleCommonView.Refresh(delta);
                battleDmgCountView.RefreshHeroDmg(delta);
                battleLockGridView.Refresh(delta);
                battleUnionView.Refresh(delta);
                battleSingleView.Refresh(delta);
                battleHeroView.Refresh(delta);
                battlePvpRogueShowView.Refresh(delta);


            }
        }
        /// <summary>
        /// Fixed-step logic tick with an integer delta. Unlike Update, it does not check whether a
        /// battle is running.
        /// </summary>
        public void UpdateLogic(int delta)
        {
            battleFlyItemView.UpdateLogic(delta);
            battleOpView.UpdateLogic(delta);
            battleNoobTipsView.Refresh(delta);
            battleWeekChallengeView.UpdateLogic(delta);
        }


        #region events

        /// <summary>
        /// Runs when the battle starts. It cancels any pending placement operation, shifts fly
        /// text, marks the battle as begun and fires the BattleEnter guide trigger with the level
        /// id and the battle type.
        /// </summary>
        void PvpBattleClick()
        {
            battleCtrl.CancelOperate();
            CameraUtils.SetFlyTextOffsetY(-38.593758f);
            BaseView.battleProxy.isBeginBattle = true;
            Facade.GetCtrl<PlayerGuideEventCtrl>().Trigger("BattleEnter", BaseView.battleProxy.levelId, (int)BaseView.battleProxy.battleType);
            // While watching a battle, the run node stays hidden.
            if (!BattleDefine.isWatchBattle)
            {
                ToLuaShortcut.SetSmartActive(battleRunNode, true);
            }
            // Starts the looping sound only for the single gold dungeon, and only when none is
            // playing, so repeated start events do not stack loops.
            if (BaseView.battleProxy.IsSingleGoldDungeon() && singleGoldDungeonSoundPlayer == CSSoundManager.NULL_PLAYER)
            {
                singleGoldDungeonSoundPlayer = CSSoundManager.Instance.PlaySp(361, true);
            }
        }

        /// <summary>
        /// Reveals the panel hidden in OnShow, asks the enemy display to refresh, and then places
        /// the mode-specific buttons.
        /// </summary>
        void EnterComplete()
        {
            ToLuaShortcut.SetSmartActive(gameObject, true);

            NotifyEvent("RefreshEnemy");
            AdjustButtonLayout();
        }

        void ShowHpReduceEffect(int isMyGrid)
        {
        }

        void ShowEmenyHalfHpReduceEffect()
        {
        }



        /// <summary>
        /// Destroys and clears the camera animation if one exists.
        /// </summary>
        void ClearShakeAnim()
        {
            if (cameraAnim != null) //清理摄像机的动画
            {
                cameraAnim.Destroy();
                cameraAnim = null;
            }
        }

        /// <summary>
        /// Same cleanup as ClearShakeAnim.
        /// </summary>
        void _PunchPositionCallBack()
        {
            if (cameraAnim != null) //清理摄像机的动画
            {
                cameraAnim.Destroy();
                cameraAnim = null;
            }
        }

        void ShakePrepareView()
        {
            int iterCount = BaseUtils.MathRandom(360000, 420000);
            int timeDel = BaseUtils.MathRandom(5, 11);
            TimerManager.Instance.AddTimer(0, timeDel, (obj) =>
            {
                double sum = 0;
                double fc = Math.PI / 180;
                for (int i = 1; i <= iterCount; i++)
                {
                    double t = BaseUtils.MathRandom(0, 360) * fc;
                    sum += math.sin(t) + math.cos(t) + math.tan(t);

                    int x1 = BaseUtils.MathRandom(2, 10);
                    int x2 = BaseUtils.MathRandom(1, 10);
                    sum += math.pow(x1, x2) + math.log(x1 * x2);

                    int x3 = BaseUtils.MathRandom(1, 10000);
                    sum += math.sqrt(x3) + math.pow(x3, 0.5);

                    for (int j = 1; j <= 10; j++)
                    {
                        sum += BaseUtils.MathRandom(1, 1000);
                    }
                }
            }, 0);
        }
        /// <summary>
        /// Applies the shared safe-area adaptation. If the adapt setting is off, the RectTransform
        /// offsets are zeroed so the panel stretches exactly to its anchors.
        /// </summary>
        void OnAdaptAnomalousScreen()
        {
            UIUtils.AdapterAnomalousScreen(this, this.transform);
            bool isAdaptSettingOn = Facade.GetCtrl<SettingCtrl>().IsAdaptSettingOn();
            if (!isAdaptSettingOn)
            {
                Vector2 offsetMin = Vector2.zero;
                Vector2 offsetMax = Vector2.zero;
                RectTransform rt = this.transform.GetComponent<RectTransform>();
                rt.offsetMin = offsetMin;
                rt.offsetMax = offsetMax;
            }


            // On wide screens, offset is the notch height when a notch is supported, otherwise 0.
            // bottomNodeOffset is 1600 minus SCREEN_HEIGHT. Cooperate-style nodes move down by
            // max(offset, 120 - bottomNodeOffset) and the others by max(offset, 60 -
            // bottomNodeOffset). Example: SCREEN_HEIGHT 1500 with no notch gives bottomNodeOffset
            // 100, so those nodes move by 20 and 0.
            if (BaseUtils.IsWideScreen())
            {
                int offset = 0;
                if (KvData.supportNotch)
                {
                    offset = KvData.notchHeight;
                }
                int cooperateOffset = 120;
                int otherOffset = 60;
                float bottomNodeOffset = (1600 - Define.SCREEN_HEIGHT);
                float cooperateAjustValue = Math.Max(offset, (cooperateOffset - bottomNodeOffset));
                float otherAjustValue = math.max(offset, (otherOffset - bottomNodeOffset));
                heroNodeParent.anchoredPosition = new Vector3(heroNodeParent.anchoredPosition.x, heroNodeParent.anchoredPosition.y - cooperateAjustValue, 0);
                singleTopNode.anchoredPosition = new Vector3(singleTopNode.anchoredPosition.x, singleTopNode.anchoredPosition.y - cooperateAjustValue, 0);
                guildChallengeTopNode.anchoredPosition = new Vector3(guildChallengeTopNode.anchoredPosition.x, guildChallengeTopNode.anchoredPosition.y - otherAjustValue, 0);
                christmasTopNode.anchoredPosition = new Vector3(christmasTopNode.anchoredPosition.x, christmasTopNode.anchoredPosition.y - otherAjustValue, 0);
                goldTopNode.anchoredPosition = new Vector3(goldTopNode.anchoredPosition.x, goldTopNode.anchoredPosition.y - otherAjustValue, 0);
                unionNodeTopNode.anchoredPosition = new Vector3(unionNodeTopNode.anchoredPosition.x, unionNodeTopNode.anchoredPosition.y - cooperateAjustValue, 0);
                dmgCountNode.anchoredPosition = new Vector3(dmgCountNode.anchoredPosition.x, dmgCountNode.anchoredPosition.y - cooperateAjustValue, 0);
                // The PvP top bar moves down by the raw notch offset, and its enemy node moves
                // back up by the same amount, so the enemy node keeps its on-screen position.
                pvpNodeTopNode.anchoredPosition = new Vector3(pvpNodeTopNode.anchoredPosition.x, pvpNodeTopNode.anchoredPosition.y - offset, 0);
                pvpEnemyNode.anchoredPosition = new Vector3(pvpEnemyNode.anchoredPosition.x, pvpEnemyNode.anchoredPosition.y + offset, 0);
                towerTopNode.anchoredPosition = new Vector3(towerTopNode.anchoredPosition.x, towerTopNode.anchoredPosition.y - cooperateAjustValue, 0);


            }
            else
            {
                // On other screens every listed node moves a fixed 20 units, and the PvP enemy
                // node moves up instead of down. The PvP and tower top bars are not moved here.
                int y = 20;
                heroNodeParent.anchoredPosition = new Vector3(heroNodeParent.anchoredPosition.x, heroNodeParent.anchoredPosition.y - y, 0);
                singleTopNode.anchoredPosition = new Vector3(singleTopNode.anchoredPosition.x, singleTopNode.anchoredPosition.y - y, 0);
                guildChallengeTopNode.anchoredPosition = new Vector3(guildChallengeTopNode.anchoredPosition.x, guildChallengeTopNode.anchoredPosition.y - y, 0);
                christmasTopNode.anchoredPosition = new Vector3(christmasTopNode.anchoredPosition.x, christmasTopNode.anchoredPosition.y - y, 0);
                goldTopNode.anchoredPosition = new Vector3(goldTopNode.anchoredPosition.x, goldTopNode.anchoredPosition.y - y, 0);
                unionNodeTopNode.anchoredPosition = new Vector3(unionNodeTopNode.anchoredPosition.x, unionNodeTopNode.anchoredPosition.y - y, 0);
                dmgCountNode.anchoredPosition = new Vector3(dmgCountNode.anchoredPosition.x, dmgCountNode.anchoredPosition.y - y, 0);
                pvpEnemyNodeNode.anchoredPosition = new Vector3(pvpEnemyNodeNode.anchoredPosition.x, pvpEnemyNodeNode.anchoredPosition.y + y, 0);
            }
        }

        /// <summary>
        /// Returns the GameObject at the given child path, or null when no node exists there.
        /// </summary>
        GameObject GetPlayerGuideObjs(string name)
        {
            Transform guideTrans = Find(name);
            if (guideTrans != null)
                return guideTrans.gameObject;
            return null;
        }


        /// <summary>
        /// Shows the attack-range preview for a hero on a grid. The range is taken from the hero
        /// config, then from the live skill, then from the skill's level-1 config, and a cooperate
        /// summon range can override it. The result is drawn as a circle, an aabb box or a derived
        /// circle or sector, depending on the range type.
        /// </summary>
        void ShowAtkRange(BattleDefine.AtkPreviewType previewType, BattleHeroEntity heroEntity, int heroBaseId, int curGrid, int groupIndex)
        {
            // A groupIndex of 0 means the caller did not choose a side, so the current PvP group
            // is used.
            if(groupIndex==0)
            {
                groupIndex = battlePvpProxy.groupIndex;
            }
            // 获取 heroEntity 英雄实体 和 heroBaseId 默认英雄： 优先使用 实体的基础id
            HeroInfo heroInfo = null;
            RangeInfo rangeInfo = null;
            // When a live entity exists, its config wins and heroBaseId is overwritten with the
            // config id. Otherwise the base-id table supplies the config.
            if (heroEntity != null)
            {
                heroInfo = heroEntity.GetConfigData();
                heroBaseId = heroInfo.id;
                rangeInfo = heroInfo.geometry_range;
            }
            else
            {
                heroInfo = DT.HeroData.data_get_base[heroBaseId];
                rangeInfo = heroInfo.geometry_range;
            }

            // Without a usable geometry range, a skill list is chosen by battle type: pvp_skills
            // for pvp, pve_skills for cooperate, rouge_skills for single, and pvp_skills for any
            // other type. The first entry is read, so an empty list fails here.
            if (rangeInfo == null || (rangeInfo.type == RangeDefine.RangeType.none && rangeInfo.range == null))
            {
                int skillId = 0;
                if (BaseView.battleProxy.battleType == BattleDefine.BattleType.pvp)
                {
                    skillId = heroInfo.pvp_skills[0];
                }
                else if (BaseView.battleProxy.battleType == BattleDefine.BattleType.cooperate)
                {
                    skillId = heroInfo.pve_skills[0];
                }
                else if (BaseView.battleProxy.battleType == BattleDefine.BattleType.single)
                {
                    skillId = heroInfo.rouge_skills[0];
                }
                else
                {
                    skillId = heroInfo.pvp_skills[0];
                }

                // A live skill's current range is preferred. If there is none, the level-1 config
                // row is keyed by Define.ConfigKey(skillId, 1).
                if (heroEntity != null)
                {
                    GeometryEntitySkill skill = heroEntity.GetSkillById(skillId);
                    if (skill != null)
                    {
                        rangeInfo = skill.GetAtkRange();
                    }
                }
                // 1级默认数据
                if (rangeInfo == null)
                    rangeInfo = Facade.GetProxy<BattleConfigProxy>().Get_SkillData_data_skill_lev(Define.ConfigKey(skillId, 1)).geometry_atk_range;

            }

            //如果是合作模式，做特殊处理
            if(BaseView.battleProxy.battleType== BattleDefine.BattleType.cooperate)
            {
                int summonHeroId = 0;
                if (heroInfo.id == 30008)
                {
                    summonHeroId = 95002;
                }
                else if(heroInfo.id == 30005)
                {
                    summonHeroId = 95011;
                }
    
                if(summonHeroId!=0)
                {
                    rangeInfo = battleConfigProxy.GetUnitHeroSummonData(groupIndex, summonHeroId, 1).cop_summon_geometry_range;
                }
            }


            // Returns without showing anything when every source left the range empty.
            if (rangeInfo == null || (rangeInfo.type == RangeDefine.RangeType.none && rangeInfo.range == null))
            {
                return; // 攻击范围为空时，无范围可显示,直接退出
            }

            // 显示范围
            if (rangeInfo.type == RangeDefine.RangeType.circle)
            {
                // A circle range is drawn directly around the current grid.
                PlaceGeometryRangePreview.ShowNewGeometryRange(previewType, curGrid, rangeInfo);
            }
            else if (rangeInfo.type == RangeDefine.RangeType.fixed_grid)
            {
                // For a fixed-grid range, the first listed grid is the reference. refRow counts
                // listed grids in the reference's row and refCol counts those in its column.
                // Example: if 10, 11 and 12 share a row and 10 and 18 share a column, the box is 3
                // grid widths by 2 grid heights.
                int refCurGrid = rangeInfo.range.GetArrayInt()[0];
                int refCurRow = battleLevelProxy.GetGridRow(refCurGrid);
                int refCurCol = battleLevelProxy.GetGridCol(refCurGrid);
                int refCol = 0;
                int refRow = 0;
                foreach (int index in rangeInfo.range.GetArrayInt())
                {
                    if (battleLevelProxy.GetGridRow(index) == refCurRow)
                        refRow++;
                    if (battleLevelProxy.GetGridCol(index) == refCurCol)
                        refCol++;
                }
                RangeInfo aabbInfo = new RangeInfo();
                aabbInfo.type = RangeDefine.RangeType.aabb;
                aabbInfo.width = refRow * battleLevelProxy.gridInfo.gridWidth;
                aabbInfo.height = refCol * battleLevelProxy.gridInfo.gridHeight;

                int xValueModify = 0;
                int flagValueModify = 0;
                int gridFatherValueModify = 0;

                // Cooperate and other modes use different constants: z shift -600 or 100, stride
                // 12 or 8, and base grid 235 or 117. These are the same strides used in the
                // grid-list branch below.
                if (BaseView.battleProxy.battleType == BattleDefine.BattleType.cooperate)
                {
                    xValueModify = -600;
                    flagValueModify = 12;
                    gridFatherValueModify = 235;
                }
                else
                {
                    xValueModify = 100;
                    flagValueModify = 8;
                    gridFatherValueModify = 117;
                }

                // Moves the base grid back by ceil(refCol / 2) strides. Example outside cooperate:
                // refCol 3 gives ceil(1.5) = 2, so 117 - 2 * 8 = 101.
                gridFatherValueModify = gridFatherValueModify - (int)Math.Ceiling(refCol / 2.0f) * flagValueModify;

                VInt3 posOriGridFather = battleLevelProxy.GetGridPosByXYZ(gridFatherValueModify);

                int posOriGridFatherX = posOriGridFather.x;
                int posOriGridFatherY = posOriGridFather.y;
                int posOriGridFatherZ = posOriGridFather.z;

                posOriGridFatherZ += xValueModify;
                // The box is drawn at that grid's position with z shifted by xValueModify, not at
                // the hero's own grid.
                VInt3 dataPos = VInt3.Pop(posOriGridFatherX, posOriGridFatherY, posOriGridFatherZ);
                PlaceGeometryRangePreview.ShowPosGeometryRange(previewType, dataPos, aabbInfo);





            }
            else
            {

                bool pvpPartner = BaseView.battleProxy.IsPvp();


                // Converts the range's (col, row) offset pairs into grid ids around the hero's
                // cell.
                ColRow colRow = battleLevelProxy.GetGridColRow(curGrid);
                List<int> offsetGridCol = new List<int>();

                int col = colRow.col;
                int row = colRow.row;

                Dictionary<int, bool> previewGrids = new Dictionary<int, bool>();

                int[][] properties = new int[rangeInfo.range.GetArrayArrayInt().Count][];
                for (int i = 0; i < properties.Length; i++)
                {
                    List<int> item = rangeInfo.range.GetArrayArrayInt()[i];
                    properties[i] = item.ToArray();
                }
                offsetGridCol = battleLevelProxy.OffsetToGirdList(col, row, properties);

                VInt2 vint2 = battleLevelProxy.GetGridPosVint2(curGrid);

                int valueX = 0;

                // Only grids inside the battle area for this group count. Of those, only grids
                // whose id differs from curGrid by a multiple of the stride (12 in cooperate, 8
                // otherwise) are measured, and valueX keeps the largest distance. Example: with
                // curGrid 20 and stride 8, grids 12 and 4 are measured and grid 21 is skipped.
                foreach (int i in offsetGridCol)
                {
                    if (BattleUtils.IsBattleGrid(i, groupIndex))
                    {
                        previewGrids[i] = true;
                        int flagValue = 0;
                        if (BaseView.battleProxy.IsCooperate())
                        {
                            flagValue = 12;
                        }
                        else
                        {
                            flagValue = 8;
                        }

                        if ((i - curGrid) % flagValue != 0)
                        {
                            continue;
                        }
                        VInt2 girdPos = battleLevelProxy.GetGridPosVint2(i);

                        VInt2 diffInt2 = vint2 - girdPos;
                        if (diffInt2.magnitude > valueX)
                        {
                            valueX = diffInt2.magnitude;
                        }
                    }
                }



                // Adds a fixed 800 to the farthest measured distance to get the preview radius.
                valueX += 800;
                RangeInfo radiusT = new RangeInfo();


                // The base id comes from the entity when one is given. One hero id gets a
                // 90-degree sector with offset 1000; all others get a circle of the same radius.
                if ((heroEntity != null ? heroEntity.entityData.baseId : heroBaseId) == 10004)
                {
                    radiusT.type = RangeDefine.RangeType.sector;
                    radiusT.radius = valueX;
                    radiusT.offset = 1000;
                    radiusT.angle = 90;
                }
                else
                {
                    radiusT.type = RangeDefine.RangeType.circle;
                    radiusT.radius = valueX;
                }
                PlaceGeometryRangePreview.ShowNewGeometryRange(previewType, curGrid, radiusT);

            }
        }

        /// <summary>
        /// Previews an explicit range around a grid by turning its offset pairs into grid ids and
        /// passing the kept grids to the placement preview.
        /// </summary>
        void ShowAtkRangeByRange(RangeInfo rangeData, int curGrid)
        {
            ColRow colRow = battleLevelProxy.GetGridColRow(curGrid);
            List<int> offsetGridCol = new List<int>();

            int col = colRow.col;
            int row = colRow.row;

            Dictionary<int, bool> previewGrids = new Dictionary<int, bool>();
            // ToArray makes new arrays, so the negation below does not change rangeData itself.
            int[][] properties = new int[rangeData.range.GetArrayArrayInt().Count][];
            for (int i = 0; i < properties.Length; i++)
            {
                List<int> item = rangeData.range.GetArrayArrayInt()[i];
                properties[i] = item.ToArray();
            }

            // For group 2, both offsets of every pair are negated, which mirrors the pattern
            // through the hero's cell. Example: [1, 2] becomes [-1, -2].
            if (battlePvpProxy.groupIndex == 2)
            {
                for (int i = 0; i < properties.Length; i++)
                {
                    int[] item = properties[i];
                    item[0] = item[0] * -1;
                    item[1] = item[1] * -1;
                    properties[i] = item;
                }
            }


            offsetGridCol = battleLevelProxy.OffsetToGirdList(col, row, properties);

            for (int i = 0; i < offsetGridCol.Count; i++)
            {
                int grid = offsetGridCol[i];

                if (BattleUtils.IsBattleGrid(grid, 1))//1是强制值，表示攻击范围以1为主
                {
                    previewGrids[grid] = true;
                }
            }

            // The dictionary holds only grids that passed the battle-grid check; the range data is
            // passed along unchanged.
            BattleDefine.placeAtkRangePreview.Preview(previewGrids, rangeData);
        }



        /// <summary>
        /// Closes the hero range preview if one has been created.
        /// </summary>
        void CloseHeroAtkRangePreview()
        {
            if (BattleDefine.heroAtkRangePreview != null)
            {
                BattleDefine.heroAtkRangePreview.PreviewClose();
            }
        }
        /// <summary>
        /// Places the mode-specific buttons. Each placement copies a reference button's world
        /// position and then shifts the anchored position by a fixed amount, so the result depends
        /// on the reference button and not on where the node was before. Finally it notifies
        /// RefreshRogueShow for every battle type.
        /// </summary>
        void AdjustButtonLayout()
        {
            // Hidden here first; only the cooperate branch can show it again.
            ToLuaShortcut.SetSmartActive(btnStarFireRank, false);

            if (BaseView.battleProxy.IsPvp())
            {
                // Both buttons start at the give-up button, because the hide-fly-text button
                // copies the damage button's position before the damage button moves. The damage
                // button ends 214 below the give-up button and the hide-fly-text button 321 below
                // it.
                btnDmgCount.position = btnGiveUp.position;
                btnPvpHideFlyText.position = btnDmgCount.position;
                CustomUnityUtils.SetAnchoredPositionY(btnDmgCount, btnDmgCount.anchoredPosition.y - 214);
                CustomUnityUtils.SetAnchoredPositionY(btnPvpHideFlyText, btnPvpHideFlyText.anchoredPosition.y - 321);

                // The pig and lizard icons share the give-up button's position and then get x 311.
                pigIconNode.position = btnGiveUp.position;
                lizardIconNode.position = btnGiveUp.position;
                CustomUnityUtils.SetAnchoredPositionX(pigIconNode, 311f);
                CustomUnityUtils.SetAnchoredPositionX(lizardIconNode, 311f);

                // The tips icon is placed 112 below the pig icon. The rogue counter's y is then
                // set to 345 below the tips icon, and its x is left as is.
                entityTipsIconNode.position = pigIconNode.position;
                CustomUnityUtils.SetAnchoredPositionY(entityTipsIconNode, entityTipsIconNode.anchoredPosition.y - 112f);
                CustomUnityUtils.SetAnchoredPositionY(rogueCountItemNode, entityTipsIconNode.anchoredPosition.y - 345);


                NotifyEvent("AdjustPvpTipsNodePosition");
                NotifyEvent("AdjustEntityTipsNodePosition");

            }
            else if (BaseView.battleProxy.IsSingle())
            {
                // Picks the pause button for the current single-player sub-mode, with the plain
                // single pause as the default.
                Transform pauseBtn = null;
                if (BaseView.battleProxy.IsSingleGoldDungeon())
                {
                    pauseBtn = btnGoldPause;
                }
                else if (BaseView.battleProxy.IsSingleGuildChallenge())
                {
                    pauseBtn = btnGuildChallengePause;
                }
                else if (BaseView.battleProxy.IsSingleWeekChallenge())
                {
                    pauseBtn = btnWeekChallengePause;
                }
                else if (BaseView.battleProxy.IsSingleTower())
                {
                    pauseBtn = btnTowerPause;
                }
                else if (BaseView.battleProxy.IsSingleChristmasChallenge())
                {
                    pauseBtn = btnChristmasChallengePause;
                }
                else
                {
                    pauseBtn = btnSinglePause;
                }
                btnDmgCount.position = pauseBtn.position;

                // For gold, guild and christmas modes, the damage button sits 204 below the pause
                // button when 2x speed is open or the mode is christmas, and otherwise 114 below.
                // Week challenge always uses 114.
                if (BaseView.battleProxy.IsSingleGoldDungeon() || BaseView.battleProxy.IsSingleGuildChallenge() || BaseView.battleProxy.IsSingleChristmasChallenge())
                {
                    if (Facade.GetProxy<ChargeProxy>().IsOpenSpeed2X() || BaseView.battleProxy.IsSingleChristmasChallenge())
                    {
                        CustomUnityUtils.SetAnchoredPositionY(btnDmgCount, btnDmgCount.anchoredPosition.y - 204);
                    }
                    else
                    {
                        CustomUnityUtils.SetAnchoredPositionY(btnDmgCount, btnDmgCount.anchoredPosition.y - 204 + 90);
                    }
                }
                else if (BaseView.battleProxy.IsSingleWeekChallenge())
                {
                    CustomUnityUtils.SetAnchoredPositionY(btnDmgCount, btnDmgCount.anchoredPosition.y - 204 + 90);
                }
                else
                {   
                    // In tower mode, the damage button is 204 below the pause button. The
                    // hide-fly-text, description and boss buttons copy its moved position and then
                    // drop a further 107, 214 and 321.
                    if (BaseView.battleProxy.IsSingleTower()){
                        CustomUnityUtils.SetAnchoredPositionY(btnDmgCount, btnDmgCount.anchoredPosition.y - 204);
                        btnTowerHideFlyText.position = btnDmgCount.position;
                        btnTowerDesc.position = btnDmgCount.position;
                        btnTowerBoss.position = btnDmgCount.position;
                        CustomUnityUtils.SetAnchoredPositionY(btnTowerHideFlyText, btnTowerHideFlyText.anchoredPosition.y - 107);
                        CustomUnityUtils.SetAnchoredPositionY(btnTowerDesc, btnTowerDesc.anchoredPosition.y - 214);
                        CustomUnityUtils.SetAnchoredPositionY(btnTowerBoss, btnTowerBoss.anchoredPosition.y - 321);
                    }else{
                        CustomUnityUtils.SetAnchoredPositionY(btnDmgCount, btnDmgCount.anchoredPosition.y - 204);
                    }
                }



                // The first time monster tips are shown, the tips icon goes to the pause button
                // with x 311 and the rogue counter goes 365 below it, and the icon's world
                // position is sent to the speed-up node.
                bool isFirstShow = battleCtrl.CheckShowMonsterTips();
                if (isFirstShow)
                {
                    entityTipsIconNode.position = pauseBtn.position;
                    entityTipsIconNode.anchoredPosition = new Vector2(311f, entityTipsIconNode.anchoredPosition.y);
                    CustomUnityUtils.SetAnchoredPositionY(rogueCountItemNode, entityTipsIconNode.anchoredPosition.y - 365);
                    NotifyEvent("AdjustMonsterSpeedupNodePosition", entityTipsIconNode.position);
                }
                else
                {
                    // The rogue counter keeps its own x and moves to 249 below the pause button.
                    // In week challenge it moves a further 130 from there, ending 379 below.
                    Vector2 rogueCountItemCurPos = rogueCountItemNode.anchoredPosition;
                    rogueCountItemNode.position = pauseBtn.position;
                    CustomUnityUtils.SetAnchoredPosition(rogueCountItemNode, rogueCountItemCurPos.x, rogueCountItemNode.anchoredPosition.y - 249);

                    if (BaseView.battleProxy.IsSingleWeekChallenge())
                    {
                        CustomUnityUtils.SetAnchoredPosition(rogueCountItemNode, rogueCountItemCurPos.x, rogueCountItemNode.anchoredPosition.y - 249 + 119);
                    }
                }
                NotifyEvent("AdjustEntityTipsNodePosition");


            }
            else if (BaseView.battleProxy.IsCooperate())
            {
                // The cooperate offset on wide screens is a quarter of (1600 - SCREEN_HEIGHT) plus
                // 20, and 20 elsewhere. Example: SCREEN_HEIGHT 1400 gives 50 + 20 = 70.
                float tempPos = 0;
                if (BaseUtils.IsWideScreen())
                {
                    tempPos = (1600 - Define.SCREEN_HEIGHT) / 4 + 20;
                }
                else
                {
                    tempPos = 20;
                }


                // The damage button keeps its own x and takes a y of 201 below the first cooperate
                // head, lifted by tempPos. The hide-fly-text button then sits a further 107 below.
                Vector2 tempV2 = btnDmgCount.anchoredPosition;
                btnDmgCount.position = cooperateHead1.position;
                CustomUnityUtils.SetAnchoredPosition(btnDmgCount, tempV2.x, btnDmgCount.anchoredPosition.y - 201 + tempPos);
                btnCooperateHideFlyText.position = btnDmgCount.position;
                CustomUnityUtils.SetAnchoredPositionY(btnCooperateHideFlyText, btnCooperateHideFlyText.anchoredPosition.y - 107);



                // The rogue counter likewise keeps its x and goes 450 below the head, plus
                // tempPos.
                Vector2 tempV2RougeCountItemNode = rogueCountItemNode.anchoredPosition;
                rogueCountItemNode.position = cooperateHead1.position;
                CustomUnityUtils.SetAnchoredPosition(rogueCountItemNode, tempV2RougeCountItemNode.x, rogueCountItemNode.anchoredPosition.y - 450 + tempPos);


                // 星火榜按钮
                bool isShowNode = Facade.GetProxy<CooperateProxy>().GetCanShowStarFireRankBtn();

                ToLuaShortcut.SetSmartActive(btnStarFireRank, isShowNode);
            }

            // Runs for every battle type, including types that match none of the branches above,
            // and passes the current PvP group.
            NotifyEvent("RefreshRogueShow", battlePvpProxy.groupIndex);
        }

        /// <summary>
        /// Builds a Lua table describing a text tip: localized description, zero position, a local
        /// offset of (15, 100, 0), text-preferred sizing, line spacing and height. The table is
        /// then passed to TipsManager.ShowText.
        /// </summary>
        private void OnStarFireRankClicked()
        {
            LuaTable infoTable = GameContext.GetInstance().LuaState.NewTable(0, 0);
            infoTable["desc"] = T.TI18N("合作模式装备掉率提升至下一层，合作伙伴同享");
            infoTable["pos"] = Vector3.zero;
            LuaTable offsetTable = GameContext.GetInstance().LuaState.NewTable(0, 0);
            offsetTable["x"] = 15;
            offsetTable["y"] = 100;
            offsetTable["z"] = 0;
            infoTable["offsetLocalPos"] = offsetTable;
            infoTable["isPreferByText"] = true;
            infoTable["lineSpacing"] = 1.0f;
            infoTable["height"] = -40;
            TipsManager.Instance.ShowText(infoTable);
        }
        #endregion

    }
}
