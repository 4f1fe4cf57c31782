/*
 * Silences and stops every hero, and every monster that is neither a boss nor a summon, in the
 * bound entity's group while active, then undoes this on cancel or destroy. Each pass borrows
 * lists from FindNpcEntityPool and FindHeroEntityPool, fills them by group index through
 * battleEntityProxy and releases them afterward. Reset does nothing, so the effect stays in place
 * across a reset.
 */
using static Game.BussinessData.DT;
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class DisableMoveAndAttackBuff : BuffBase
    {
        protected override bool OnExecute()
        {
            // The pooled lists are filled by group index and released once both passes are done.
            var monsterEntities = FindNpcEntityPool.Get();
            var heroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(bindEntity.entityData.groupIndex, monsterEntities);
            SetSilence(monsterEntities);
            battleEntityProxy.GetHeroListByGroupIndex(bindEntity.entityData.groupIndex, heroEntities);
            SetSilence(heroEntities);
            FindNpcEntityPool.Release(monsterEntities);
            FindHeroEntityPool.Release(heroEntities);
            return true;
        }

        /// <summary>
        /// Summoned monsters and bosses are left untouched; every other monster loses movement,
        /// gains silence and is passed to CheckoutBreakSkill with the silence state.
        /// </summary>
        protected void SetSilence(List<BattleNpcEntity> aryEntity)
        {
            foreach (var item in aryEntity)
            {
                switch ((BattleDefine.UnitCategoryType)item.GetConfigData().unit_category_type)
                {
                    case BattleDefine.UnitCategoryType.summon_monster:
                        break;
                    case BattleDefine.UnitCategoryType.boss:
                        break;
                    default:
                        item.SetMovable(false);
                        item.SetState(BattleDefine.EntityState.silence);
                        battleCtrl.CheckoutBreakSkill(item,BattleDefine.EntityState.silence);
                        break;
                }

            }
        }

        /// <summary>
        /// Heroes have no category exclusion; each is stopped, silenced and checked for a skill
        /// break.
        /// </summary>
        protected void SetSilence(List<BattleHeroEntity> aryEntity)
        {
            foreach (var item in aryEntity)
            {
                item.SetMovable(false);
                item.SetState(BattleDefine.EntityState.silence);
                battleCtrl.CheckoutBreakSkill(item, BattleDefine.EntityState.silence);
            }
        }


        protected override void OnCancel()
        {
            // Nothing is restored for an entity with no data or one that is no longer valid.
            if (bindEntity.entityData == null || !bindEntity.isValid)
            {
                return;
            }

            var monsterEntities = FindNpcEntityPool.Get();
            var heroEntities = FindHeroEntityPool.Get();
            battleEntityProxy.GetMonsterListByGroupIndex(bindEntity.entityData.groupIndex, monsterEntities);
            RestoreSilence(monsterEntities);
            battleEntityProxy.GetHeroListByGroupIndex(bindEntity.entityData.groupIndex, heroEntities);
            RestoreSilence(heroEntities);
            FindNpcEntityPool.Release(monsterEntities);
            FindHeroEntityPool.Release(heroEntities);
        }

        /// <summary>
        /// Uses the same category filter as SetSilence, so summons and bosses are never touched on
        /// either side; no skill check is made when restoring.
        /// </summary>
        protected void RestoreSilence(List<BattleNpcEntity> aryEntity)
        {
            foreach (var item in aryEntity)
            {
                switch ((BattleDefine.UnitCategoryType)item.GetConfigData().unit_category_type)
                {
                    case BattleDefine.UnitCategoryType.summon_monster:
                        break;
                    case BattleDefine.UnitCategoryType.boss:
                        break;
                    default:
                        item.SetMovable(true);
                        item.ClearState(BattleDefine.EntityState.silence);
                        break;
                }
            }
        }

        /// <summary>
        /// Restores movement and clears silence for each hero in the group.
        /// </summary>
        protected void RestoreSilence(List<BattleHeroEntity> aryEntity)
        {
            foreach (var item in aryEntity)
            {
                item.SetMovable(true);
                item.ClearState(BattleDefine.EntityState.silence);
            }
        }

        protected override void OnDestroy()
        {
            OnCancel();
        }

        /// <summary>
        /// Empty, so a reset keeps the silence already applied.
        /// </summary>
        protected override void OnReset()
        {
        }
    }
}
