/*
 * Reports whether a PvP battle has ended by reading the result held on the BattlePvpProxy taken
 * from the facade. OnInitialize fetches that proxy through OnLuaReload, so it must run before
 * CheckBattleResult reads the field.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game.Bussiness
{
    public class BattleResultCtrl : Controller
    {

        private BattlePvpProxy battlePvpProxy;            //战斗逻辑和战斗结果

        public BattleResultCtrl(Facade facade) : base(facade)
        {
        }

        public override void OnLuaReload()
        {
            this.battlePvpProxy = Facade.GetProxy<BattlePvpProxy>();
        }


        public override void ResetData()
        {
        }

        public override void OnInitialize ()
        {
            this.OnLuaReload ();
        }

        public BattleOverResultParam CheckBattleResult()
        {
            BattleOverResultParam param = new BattleOverResultParam();
            // A result of none means the battle is still running; any other value is passed
            // through and marks it over.
            if (this.battlePvpProxy.result == BattleDefine.BattleResult.none)
            {
                param.isOver = false;
                param.result = BattleDefine.BattleResult.none;

                return param;
            }
            else
            {
                param.isOver = true;
                param.result = this.battlePvpProxy.result;

                return param;
            }
        }

    }
}
