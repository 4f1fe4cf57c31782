/*
 * Assembles the battle module. __initFacade registers battle controllers and proxies on this
 * facade. Initialize runs the static battle helper setups, calling the facade's own OnInitialize
 * after the first group of them. DestroyAll tears down only the preload and enter controllers, and
 * LoadBattleAiBotCtrl binds the AI bot controller again on demand.
 */
namespace Game.Bussiness
{
    public class BattleFacade : Facade
    {
        /// <summary>
        /// Each BindCtrl and BindProxy call registers one type against this facade. A controller or
        /// proxy that is not listed here cannot be fetched through it.
        /// </summary>
        protected override void __initFacade()
        {
            this.BindCtrl<BattleCtrl>(this);

            this.BindCtrl<BattleEnterCtrl>(this);

            this.BindCtrl<BattleEnterMiniCtrl>(this);
            
            this.BindCtrl<BattleTickCtrl>(this);

            this.BindCtrl<BattleAiCtrl>(this);

            this.BindCtrl<BattleLockStepCtrl>(this);

            this.BindCtrl<BattleFrameActionCtrl>(this);

            this.BindCtrl<BattleHitResultCtrl>(this);

            this.BindCtrl<BattleAttrChangeCtrl>(this);

            this.BindCtrl<BattleReduceHpCtrl>(this);

            this.BindCtrl<BattleEventCtrl>(this);

            this.BindCtrl<BattleGridActionCtrl>(this);

            this.BindCtrl<BattleOverCtrl>(this);

            this.BindCtrl<BattleEffectCtrl>(this);

            this.BindCtrl<BattleErrorCtrl>(this);

            this.BindCtrl<BattlePreLoadCtrl>(this);

            this.BindCtrl<BattleProfilerCtrl>(this);

            this.BindCtrl<BattleResultCtrl>(this);

            this.BindCtrl<BattlePvpCtrl>(this);

            this.BindCtrl<BattleUnionIdGenerateCtrl>(this);

            this.BindCtrl<BattleFrameOpCtrl>(this);

            this.BindCtrl<BattleMonsterGridCtrl>(this);

            this.BindCtrl<BattleHeroSpecialAttributeCtrl>(this);

            this.BindCtrl<BattleHeroEchoAttributeCtrl>(this);

            this.BindCtrl<BattleMonsterSpecTypeCtrl>(this);
            
            this.BindCtrl<BattleMonsterCopSpecTypeCtrl>(this);

            this.BindCtrl<BattleHeroSkillPreviewCtrl>(this);

            this.BindCtrl<BattleLiveHeroDataCtrl>(this);

            this.BindCtrl<BattleAtkRangeCtrl>(this);

            this.BindCtrl<BattleRogueCtrl>(this);

            this.BindCtrl<BattleReportCtrl>(this);

            this.BindCtrl<BattlePvpRogueCtrl>(this);

            this.BindCtrl<BattleGuildChallengeCtrl>(this);

            this.BindCtrl<BattleChristmasChallengeCtrl>(this);

            this.BindCtrl<BattleTowerCtrl>(this);
            
            // This controller is bound here and again by LoadBattleAiBotCtrl.
            this.BindCtrl<BattleAiBotCtrl>(this);
            
            this.BindCtrl<BattleTemplateCtrl>(this);
            
            this.BindProxy<BattleEntityProxy>(this);

            this.BindProxy<BattleProxy>(this);

            this.BindProxy<BattleLevelProxy>(this);

            this.BindProxy<BattleConfigProxy>(this);

            this.BindProxy<BattleStrategyProxy>(this);

            this.BindProxy<BattleSceneProxy>(this);

            this.BindProxy<BattleResultProxy>(this);

            this.BindProxy<BattlePvpProxy>(this);

            this.BindProxy<BattleChessProxy>(this);

            this.BindProxy<BattleDataProxy>(this);
            
            // The backpack, task and easter egg proxies are bound here as well, so the battle
            // facade can reach them. BackpackProxy needs its Lua globals in place when it is
            // initialized.
            this.BindProxy<BackpackProxy>(this);

            this.BindProxy<TaskProxy>(this);

            this.BindProxy<EasterEggActivityProxy>(this);
        }

        /// <summary>
        /// The setups before OnInitialize run before the facade's own initialization, and the rest
        /// run after it returns. New setup code has to go on the correct side of that call.
        /// </summary>
        public void Initialize()
        {
            MultiPlayer.Instance.Initialize();
            GeometrySkillSelector.Initialize();
            GeometryFindEntity.Initialize();
            
            FilterEntity.Initialize();
            OnInitialize();
            
            MapClick.Instance.Initialize();
            BattleUtils.Initialize();
            BattleFrameOpUtils.Initialize();
            BattleHelper.Initialize();
            SkillUtils.Initialize();
            
            FindEntitySort.Initialize();
            FindEntityUtils.Initialize();
            
            Condition.Initialize();
            
            PlaceAtkRangePreview.Instance.Initialize();
            PlaceGeometryRangePreview.Instance.Initialize();
            OverMotionCamera.Instance.Initialize();
            
            BuffValueCal.Initialize();
        }

        /// <summary>
        /// Only the preload and enter controllers get DeleteMe here. Every other bound controller
        /// and proxy is left untouched.
        /// </summary>
        public void DestroyAll()
        {
            // The result is used without a null check. This relies on BattlePreLoadCtrl and
            // BattleEnterCtrl being bound in __initFacade.
            var preload = Facade.GetCtrl<BattlePreLoadCtrl>();
            preload.DeleteMe();

            var enterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
            enterCtrl.DeleteMe();
        }

        /// <summary>
        /// Binds a type that __initFacade already binds. What a second binding does depends on
        /// BindCtrl.
        /// </summary>
        public void LoadBattleAiBotCtrl()
        {
            this.BindCtrl<BattleAiBotCtrl>(this);
        }
    }
}
