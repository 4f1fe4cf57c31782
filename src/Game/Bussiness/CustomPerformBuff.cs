/*
 * When the "方式" mode is "妲己尾巴", shows the hero's fox tail on execute. If "移除还原" is configured, it
 * hides the tail again on removal. Non-hero entities are left untouched.
 */
namespace Game.Bussiness
{
    public class CustomPerformBuff : BuffBase
    {
        private string way;

        public override void OnAwake()
        {
            way = GetString("方式");
        }

        protected override bool OnExecute()
        {
            if (way == "妲己尾巴" && bindEntity.IsHero())
            {
                ((BattleHeroEntity)bindEntity).ShowFoxBDTail(true);
            }
            return true;
        }

        protected override void OnDestroy()
        {
            if (ExistsParam("移除还原"))
            {
                if (way == "妲己尾巴" && bindEntity.IsHero())
                {
                    ((BattleHeroEntity)bindEntity).ShowFoxBDTail(false);
                }
            }
        }
    }
}
