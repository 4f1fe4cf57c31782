/*
 * Restores a monster on execution. "血量上限" rescales max HP to a percentage of its total. "补血比例"
 * sets current HP to a percentage of the resulting max HP, refreshes the HP bar of a boss or
 * elite, and clears the HP-lock and reviving states.
 */
using static Game.BussinessData.DT;
using Game.Bussiness;
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class ReviveMonsterBuff : BuffBase
    {
        public override void OnAwake()
        {

        }

        protected override bool OnExecute()
        {
            if (ExistsParam("血量上限"))
            {
                // GetInt without a default is reached only after ExistsParam confirms the key.
                int maxHpPct = GetInt("血量上限");

                long addPctHp = BattleHelper.CalPctValue(bindEntity.GetTotalAttr(BattleDefine.Attr.max_hp), maxHpPct);
                bindEntity.SetAttr(BattleDefine.Attr.max_hp, addPctHp);
            }

            if (ExistsParam("补血比例"))
            {
                int addPct = GetInt("补血比例");

                // Max HP is read after any rescale above, so when both options are set the refill
                // is a percentage of the new maximum.
                long addHp = BattleHelper.CalPctValue(bindEntity.GetTotalAttr(BattleDefine.Attr.max_hp), addPct);

                bindEntity.SetAttr(BattleDefine.Attr.hp, addHp);

                if(FindEntityUtils.IsBossOrElite(bindEntity) && bindEntity.entityTop != null)
                {
                    bindEntity.entityTop.InitHp();
                    bindEntity.entityTop.RefreshHp();
                }

                // The lock and reviving states are cleared only in this branch. Without "补血比例"
                // they stay set.
                bindEntity.ClearState(EntityState.lock_hp);

                bindEntity.ClearState(EntityState.moster_reviving);
            }
          
          return true;
        }
    }
}
