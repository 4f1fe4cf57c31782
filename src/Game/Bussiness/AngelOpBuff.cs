/*
 * Works only in the "概率刷新CD" mode. On awake it copies "概率" into the hero's angelResetProb, and on
 * destroy it sets that field back to null. Destruction also flags the "移除BuffID" buffs for
 * removal.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class AngelOpBuff : BuffBase
    {

        public override void OnAwake()
        {
          // The bound entity is cast to BattleHeroEntity, so this mode needs a hero.
          if (GetString("方式") == "概率刷新CD")
          {
            ((BattleHeroEntity)bindEntity).GetEntityData().angelResetProb = GetInt("概率");
            }
        }

        protected override void OnDestroy()
        {
            var removeBuffIds = GetIntList("移除BuffID");
            if (removeBuffIds != null)
            {
                foreach (var item in removeBuffIds)
                {
                    // Listed ids that the entity does not currently carry are skipped.
                    BuffBase buff = bindEntity.GetBuffById(item);
                    if (buff != null)
                    {
                        buff.SetRemove(true);
                    }
                }
            }

            if (GetString("方式") == "概率刷新CD")
            {
                ((BattleHeroEntity)bindEntity).GetEntityData().angelResetProb = null;
            }
        }
    }
}
