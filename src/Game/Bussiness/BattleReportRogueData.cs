/*
 * Plain data record of one general in a battle report, with ids, icon and count.
 */
using LitJson;

namespace Game.Bussiness
{
    public class BattleReportRogueData
    {
        public int unionId; // 将军unionId
        public int heroId;  // 将军id
        public int iconId;  // 将军形象iconId
        public int num;     // 战斗中存在的将军
        public int rogueId; // 鬼队id
    }
}
