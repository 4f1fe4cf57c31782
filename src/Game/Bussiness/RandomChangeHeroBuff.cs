/*
 * Triggers a hero change through the hit skills of valid heroes in the bound entity's group,
 * spreading the work across frames. OnAwake collects the targets into aryFinalHero and consumes
 * immunity instead of selecting immune heroes. OnUpdate pops up to perFrameCount heroes per tick
 * and calls battleFrameActionCtrl.TriggerHitSkill with changeHero set and nextBuffId attached. The
 * buff removes itself once a tick yields no attackable hero.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class RandomChangeHeroBuff : BuffBase
    {
        private List<BattleBaseEntity> aryFinalHero = new List<BattleBaseEntity>();
        private int perFrameCount = 3;
        private int nextBuffId;

        public override void OnAwake()
        {
            int _count = ConfigUtils.GetParamInt(configParam, "数量", 0);
            nextBuffId = ConfigUtils.GetParamInt(configParam, "BUFFID", 0);

            var _lstTempHero = FindHeroEntityPool.Get();
            var _lstEnemyHero = FindHeroEntityPool.Get();

            battleEntityProxy.GetHeroListByGroupIndex(bindEntity.entityData.groupIndex, _lstEnemyHero);
            foreach (var _hero in _lstEnemyHero)
            {
                if (_hero.IsState(BattleDefine.EntityState.immune))
                {
                    _hero.ClearState(BattleDefine.EntityState.immune);
                    continue;
                }

                if (battleChessProxy.IsVaildHero(_hero.entityData.id))
                {
                    // A "数量" of 0 or -1 means no limit. A positive value keeps the first valid
                    // heroes in list order; for example, 2 keeps the first two.
                    if (_count == 0 || _count == -1 || _lstTempHero.Count < _count)
                    {
                        _lstTempHero.Add(_hero);
                    }
                }
            }
            FindHeroEntityPool.Release(_lstEnemyHero);

            aryFinalHero.Clear();
            // Only -1 shuffles the order through RandomHero. Any other value keeps the list order.
            if (_count == -1)
            {
                while (_lstTempHero.Count > 0)
                {
                    int _index = BattleHelper.RandomHero(0, _lstTempHero.Count - 1);
                    aryFinalHero.Add(_lstTempHero[_index]);
                    _lstTempHero.RemoveAt(_index);

                    if (_lstTempHero.Count <= 0) { break; }
                }
            }
            else
            {
                foreach (var _hero in _lstTempHero)
                {
                    aryFinalHero.Add(_hero);
                }
            }

            FindHeroEntityPool.Release(_lstTempHero);
        }

        protected override void OnUpdate(int delta)
        {
            var lstTemp = FindEntityPool.Get();

            for (int i = 1; i <= perFrameCount; i++)
            {
                if (aryFinalHero.Count > 0)
                {
                    var _hero = aryFinalHero[aryFinalHero.Count - 1];
                    aryFinalHero.RemoveAt(aryFinalHero.Count - 1);
                    // Heroes that can no longer be attacked are dropped, but they still use up a
                    // slot in this tick's quota of three.
                    if (_hero.CanBeAttack())
                    {
                        lstTemp.Add(_hero);
                    }
                }
            }

            foreach (BattleBaseEntity _hero in lstTemp)
            {
                var unionId = _hero.entityData.id;
                var heroAttr = battleChessProxy.GetHeroAttr(unionId);
                var grid = battleChessProxy.GetHeroGrid(unionId);
                var _triggerHitSkillParam = new TriggerHitSkillParam() { changeHero = true, tipTime = 100, buffId = nextBuffId };
                // The cast to BattleHeroEntity requires that every selected entity is a hero
                // entity.
                battleFrameActionCtrl.TriggerHitSkill(unionId, grid, _hero.entityData.groupIndex, ((BattleHeroEntity)_hero).GetConfigData().hit_skills, heroAttr.step, _triggerHitSkillParam);
            }
            if (lstTemp.Count == 0)
            {
                SetRemove(true);
            }
            FindEntityPool.Release(lstTemp);
        }
    }
}
