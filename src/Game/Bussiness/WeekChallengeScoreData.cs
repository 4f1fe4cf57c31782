/*
 * Records a weekly challenge score, its step and the inputs to deductions.
 */
namespace Game.Bussiness
{
    public class WeekChallengeScoreData
    {
        public int score;
        public int step;
        
        //扣分情况
        public int dmgScore;
        public int hpRatio;
        public int timeRatio;
    }
}
