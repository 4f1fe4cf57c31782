using LitJson;

namespace Game.Bussiness
{
    /// <summary>
    /// 抽卡战报
    /// </summary>
    public class BattleReportLotteryData
    {
        // 卡牌类型，2：武将卡，5：君主卡
        public int type;
        // 卡牌Id
        public int id;
    }
}
