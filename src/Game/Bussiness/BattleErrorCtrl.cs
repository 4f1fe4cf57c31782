/*
 * Handles a fatal battle error. It stops the enter check, writes the memory collector's file and
 * stops recording on a Windows player. It then force-ends the battle with the given reason, closes
 * the battle result window and shows a floating tip.
 */
using Game.Bussiness;

namespace Game.Bussiness
{
    public class BattleErrorCtrl : Controller { 
        public BattleErrorCtrl(Facade facade) : base(facade)
        {

        }

        public override void OnLuaReload() 
        {
        }
        // 给逻辑点降低 OnInitialize 的耗时
        public override void OnInitialize() {
            OnLuaReload();
        }

        public override void ResetData() { 
        }

        public void BattleFatalError(string msg = null, BattleDefine.ErrorReson reson = BattleDefine.ErrorReson.Exception) {
            Facade.GetCtrl<BattleEnterCtrl>().StopCheckEnterBattle();
            MemoryCollector.Instance.WriteFile();
            if (BaseUtils.IsWindowsPlayer()) {
                RecordManager.GetInstance().StopRecording();
            }
            Facade.GetCtrl<BattleOverCtrl>().ForceOverBattle(reson);

            // 意思就是弹窗关闭 且战斗场景连同战斗进行中窗口一起关闭
            CSBattleEntrance.Instance.CloseBattleResultWindow("CoopMainWindow");

            // A null or empty msg falls back to this default tip.
            string tips = "战斗异常，请查看日志";
            if (!string.IsNullOrEmpty(msg)) {
                tips = msg;
            }

            NoticeManager.Instance.FloatTipsByString(tips);


        }


    }

}
