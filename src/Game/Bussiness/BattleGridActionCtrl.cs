/*
 * Holds grid-related battle flags for the current battle. OnInitialize, through OnLuaReload,
 * caches a set of controllers, proxies and the battle facade. Initialize then reads the battle
 * mode and the mission config into two flags. Initialize reads battleProxy and playerGuideCtrl, so
 * OnInitialize must run first. CheckTerminusGrid reports every grid as acceptable.
 */
using UnityEngine;
using Game.Logic;
using Game.BussinessData;
using Coffee.UIExtensions;
using DG.Tweening;
using UnityEngine.UI;

namespace Game.Bussiness
{
    using static Game.BussinessData.DT;
    public class BattleGridActionCtrl : Controller
    {
        private BattleLockStepCtrl battleLockStepCtrl;
        private BattleMonsterSpecTypeCtrl battleMonsterSpecTypeCtrl;
        private BattleAiCtrl battleAiCtrl;
        private BattleEventCtrl battleEventCtrl;
        private BattleLevelProxy battleLevelProxy;
        private BattleProxy battleProxy;
        private BattleChessProxy battleChessProxy;
        private BattleConfigProxy battleConfigProxy;
        private BattlePvpProxy battlePvpProxy;
        private BattleFrameActionCtrl battleFrameActionCtrl;
        private BattleEntityProxy battleEntityProxy;
        private BattlePvpCtrl battlePvpCtrl;
        private BattleMonsterGridCtrl battleMonsterGridCtrl;
        private BattleFacade battleFacade;
        private PlayerBaseGuideCtrl playerBaseGuideCtrl;
        private PlayerGuideCtrl playerGuideCtrl;

        /// <summary>
        /// Both flags are set only by Initialize and stay false until it runs.
        /// </summary>
        private bool isSingleMode;
        private bool isSingleMissionNoob;
        
        public BattleGridActionCtrl(Facade facade) : base(facade)
        {
        }

        /// <summary>
        /// Each ?? fetches only a reference that is still null, so a repeated reload keeps the
        /// instances that are already cached.
        /// </summary>
        public override void OnLuaReload()
        {
            battleLockStepCtrl = battleLockStepCtrl ?? Facade.GetCtrl<BattleLockStepCtrl>();
            battleMonsterSpecTypeCtrl = battleMonsterSpecTypeCtrl ?? Facade.GetCtrl<BattleMonsterSpecTypeCtrl>();
            battleAiCtrl = battleAiCtrl ?? Facade.GetCtrl<BattleAiCtrl>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleFrameActionCtrl = battleFrameActionCtrl ?? Facade.GetCtrl<BattleFrameActionCtrl>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battlePvpCtrl = battlePvpCtrl ?? Facade.GetCtrl<BattlePvpCtrl>();
            battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleFacade = battleFacade ?? Facade.GetFacade<BattleFacade>();
            playerBaseGuideCtrl = playerBaseGuideCtrl ?? Facade.GetCtrl<PlayerBaseGuideCtrl>();
            playerGuideCtrl = playerGuideCtrl ?? Facade.GetCtrl<PlayerGuideCtrl>();
        }

        public override void OnInitialize()
        {
            OnLuaReload();
        }

        public void Initialize()
        {
            var missionConfig = battleProxy.missionConfig;

            isSingleMode = battleProxy.IsSingleMode();
            // True only for a single mission outside guided play whose config exists, has
            // chapter_id 1 or 2 and has mission_type 1; chapter 3 gives false. The null test comes
            // before any field is read, so a missing config makes && stop early and yield false.
            isSingleMissionNoob = battleProxy.IsSingleMission() &&
                                  !playerGuideCtrl.IsInGuiding() &&
                                  missionConfig != null &&
                                  missionConfig.chapter_id >= 1 &&
                                  missionConfig.chapter_id <= 2 &&
                                  missionConfig.mission_type == 1;
        }
        
        /// <summary>
        /// Ignores the grid, entity and route and returns true for every call.
        /// </summary>
        public bool CheckTerminusGrid(int grid, BattleNpcEntity entity, RouteElement line)
        {
            return true;
        }
    }
}
