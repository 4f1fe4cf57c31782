/*
 * Base classes for the node kinds. BNodeAction gives every action node static references to the
 * battle proxies and controllers, fetched from Facade. The composite, condition and decorator
 * bases add nothing to BNode and exist only as categories that concrete nodes derive from.
 */
using Game.Bussiness;

namespace Game.Bussiness
{
    public class BNodeAction : BNode
    {
        protected BTreeInput input;

        protected BattleBaseEntity relEntity;

        /// <summary>
        /// Static, so one set of references is shared by every action node instance.
        /// </summary>
        protected static BattleChessProxy battleChessProxy;
        protected static BattleEntityProxy battleEntityProxy;
        protected static BattleConfigProxy battleConfigProxy;
        protected static BattleLevelProxy battleLevelProxy;
        protected static BattleProxy battleProxy;
        protected static BattleEventCtrl battleEventCtrl;
        protected static BattleAtkRangeCtrl battleAtkRangeCtrl;
        protected static BattleHitResultCtrl battleHitResultCtrl;
        protected static BattleEffectCtrl battleEffectCtrl;
        protected static BattlePvpProxy battlePvpProxy;
        protected static BattleMonsterGridCtrl battleMonsterGridCtrl;
        protected static BattleHeroEchoAttributeCtrl battleHeroEchoAttributeCtrl;
        protected static BattleDataProxy battleDataProxy;

        /// <summary>
        /// Each construction runs the lookup, but the ?? operator only fills references that are
        /// still null. In practice the first action node fetches them and later ones reuse them.
        /// </summary>
        public BNodeAction()
        {
            OnLuaReload();
        }

        /// <summary>
        /// Virtual so that derived actions can fetch further references in the same way.
        /// </summary>
        protected virtual void OnLuaReload()
        {
            battleProxy = battleProxy ?? Facade.GetProxy<BattleProxy>();
            battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
            battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
            battleConfigProxy = battleConfigProxy ?? Facade.GetProxy<BattleConfigProxy>();
            battleLevelProxy = battleLevelProxy ?? Facade.GetProxy<BattleLevelProxy>();
            battleEventCtrl = battleEventCtrl ?? Facade.GetCtrl<BattleEventCtrl>();
            battleAtkRangeCtrl = battleAtkRangeCtrl ?? Facade.GetCtrl<BattleAtkRangeCtrl>();
            battleHitResultCtrl = battleHitResultCtrl ?? Facade.GetCtrl<BattleHitResultCtrl>();
            battleEffectCtrl = battleEffectCtrl ?? Facade.GetCtrl<BattleEffectCtrl>();
            battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
            battleMonsterGridCtrl = battleMonsterGridCtrl ?? Facade.GetCtrl<BattleMonsterGridCtrl>();
            battleHeroEchoAttributeCtrl = battleHeroEchoAttributeCtrl ?? Facade.GetCtrl<BattleHeroEchoAttributeCtrl>();
            battleDataProxy = battleDataProxy ?? Facade.GetProxy<BattleDataProxy>();
        }
    }
    public class BNodeComposite : BNode
    {

    }
    public class BNodeCondition : BNode
    {

    }
    public class BNodeDecorator : BNode
    {

    }
}
