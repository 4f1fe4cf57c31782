/*
 * Reads a merge hero id, a target hero id and a probability, and registers them as extra merge
 * probability for this event's group; groupIndex must be non-zero.
 */
namespace Game.Bussiness
{
    /// <summary>
    /// 给合成英雄有某有概率合成指定用户没有的英雄
    /// </summary>
    public class ChangeHeroMergeProbEvent : EventBase
    {
        protected override OptResult OnExecute()
        {
            AssertExUtils.IsTrue(groupIndex != 0, "ChangeHeroMergeProbEvent必须传入groupIndex");
            int heroId = GetInt("合成英雄ID", 0);
            int destHeroId = GetInt("目标英雄ID", 0);
            int prob = GetInt("概率", 0);
            battleFrameActionCtrl.AddHeroMergeExtraProb(heroId, destHeroId, prob, groupIndex);
            return OptResult.True;
        }
    }
}
