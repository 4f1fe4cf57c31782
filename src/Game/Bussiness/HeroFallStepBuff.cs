/*
 * Picks heroes from the bound entity's group when the buff awakens. Once executed, it lowers each
 * picked hero's star step by one, spread across frames, and recalls heroes that are already at
 * step 1. OnAwake filters and samples the targets into aryFinalHero. OnExecute only sets startFall
 * and returns false. OnUpdate then takes up to perFrameCount heroes per tick and queues frame
 * actions. A hero in the immune state loses that state instead of being affected, both at
 * selection time and at processing time.
 */
using System.Collections.Generic;

namespace Game.Bussiness
{
    public class HeroFallStepBuff : BuffBase
    {
        private int perFrameCount = 3;
        private List<BattleBaseEntity> aryFinalHero = new List<BattleBaseEntity>();
        private bool startFall;

        public override void OnAwake()
        {
            perFrameCount = 3;
            startFall = false;
            List<BattleBaseEntity> _lstTempHero = FindEntityPool.Get();
            var heroList = FindHeroEntityPool.Get();
            battleEntityProxy.GetHeroListByGroupIndex(bindEntity.entityData.groupIndex, heroList);
            foreach (var _hero in heroList)
            {
                bool _isDie = _hero.IsState(BattleDefine.EntityState.die);
                // An immune hero is left out of the selection, and its immunity is consumed.
                if (_hero.IsState(BattleDefine.EntityState.immune))
                {
                    _hero.ClearState(BattleDefine.EntityState.immune);
                }
                else if (battleChessProxy.IsVaildHero(_hero.entityData.id) && !_isDie)
                {
                    _lstTempHero.Add(_hero);
                }
            }
            FindHeroEntityPool.Release(heroList);

            aryFinalHero.Clear();
            int count = 0;
            // "方式" sets the target count: a percentage of the eligible heroes through CalPctValue,
            // or a fixed number. A count of zero or less, including an unknown way, selects every
            // eligible hero.
            if (GetString("方式") == "百分比")
            {
                count = BattleHelper.CalPctValue(_lstTempHero.Count, GetInt("数值", 0));
            }
            else if (GetString("方式") == "固定值")
            {
                count = GetInt("数值", 0);
            }

            if (count > 0)
            {
                // Samples without replacement. For example, with 5 eligible heroes and a count of
                // 2, two distinct heroes are chosen; with a count of 8, all 5 are taken once the
                // pool runs out.
                while (_lstTempHero.Count > 0)
                {
                    int _index = BattleHelper.Random(0, _lstTempHero.Count - 1);
                    aryFinalHero.Add(_lstTempHero[_index]);
                    _lstTempHero.RemoveAt(_index);

                    if (_lstTempHero.Count <= 0 || aryFinalHero.Count == count) { break; }
                }
            }
            else
            {
                foreach (var _hero in _lstTempHero)
                {
                    aryFinalHero.Add(_hero);
                }
            }

            
            FindEntityPool.Release(_lstTempHero);
        }

        protected override bool OnExecute()
        {
            startFall = true;
            // The buff does no work here. The fall itself runs in OnUpdate once startFall is set.
            return false;
        }

        protected override void OnUpdate(int delta)
        {
            if (!startFall) { return; }
            var lstTemp = new List<BattleBaseEntity>();

            // Pops up to three heroes per tick from the end of the list. For example, 7 heroes are
            // handled over three ticks, and the buff is removed on the fourth.
            for (int i = 1; i <= perFrameCount; i++)
            {
                if (aryFinalHero.Count > 0)
                {
                    var _hero = aryFinalHero[aryFinalHero.Count - 1];
                    aryFinalHero.RemoveAt(aryFinalHero.Count - 1);
                    lstTemp.Add(_hero);
                }
            }

            foreach (BattleBaseEntity _hero in lstTemp)
            {
                // Immunity is checked again because a hero may gain it after selection.
                if (_hero.IsState(BattleDefine.EntityState.immune))
                {
                    _hero.ClearState(BattleDefine.EntityState.immune);
                    continue;
                }

                var unionId = _hero.entityData.id;
                var entityGroupIndex = _hero.entityData.groupIndex;
                var heroAttr = battleChessProxy.GetHeroAttr(unionId);
                // A hero above step 1 gets a fall to step minus one plus a matching change action.
                // A hero at step 1 is recalled from its grid instead.
                if (heroAttr.step > 1)
                {
                    var _lowStep = heroAttr.step - 1;
                    battleFrameActionCtrl.AddFallStepHero(unionId, _lowStep, entityGroupIndex);
                    battleFrameActionCtrl.AddAssignChangeHero(entityGroupIndex, unionId, ((HeroEntityData)_hero.entityData).baseId, _lowStep, 0, 0, 0, 0, false);
                }
                else
                {
                    var _grid = battleChessProxy.GetHeroGrid(unionId);
                    battleFrameActionCtrl.AddRecallHero(unionId, _grid, entityGroupIndex);
                }
            }

            // The buff removes itself only after a tick in which nothing was left to process.
            if (lstTemp.Count == 0)
            {
                SetRemove(true);
            }
        }
    }
}
