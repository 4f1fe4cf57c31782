/*
 * Queues a CreateOppositeUnitFrameAction for every living non-boss monster in the bound entity's
 * group, so units are created later by battleFrameActionCtrl rather than here. Each action copies
 * the monster's base id, route, grid, group, step, level and monster skill level, and attaches
 * this buff's "BUFFID" parameter. The pooled monster list is released after the loop, and
 * execution always reports success.
 */
namespace Game.Bussiness
{
    public class CloneAllMonsterBuff : BuffBase
    {
        public override void OnAwake()
        {
        }

        protected override bool OnExecute()
        {
            int groupIndex = bindEntity.entityData.groupIndex;

            var monsterList = FindNpcEntityPool.Get();
            // The list is borrowed from FindNpcEntityPool and must go back through Release once
            // iteration ends.
            battleEntityProxy.GetMonsterListByGroupIndex(groupIndex, monsterList);

            foreach (var entity in monsterList)
            {
                bool _isDie = entity.IsState(BattleDefine.EntityState.die);
                // Bosses and dead monsters are skipped.
                if (entity.GetConfigData().unit_category_type != (int)BattleDefine.UnitCategoryType.boss && !_isDie)
                {
                    // Level and attack scaling use a fixed factor of 50 and a fix value of 0
                    // instead of buff parameters.
                    int _relatedLevFactor = 50;
                    int _relatedLevFixValue = 0;
                    int _relatedLevAtkFactor = 50;
                    int _relatedLevAtkFixValue = 0;
                    var _createOppositeUnitAction = new CreateOppositeUnitFrameAction();
                    _createOppositeUnitAction.round = battlePvpProxy.round;
                    _createOppositeUnitAction.gateId = battlePvpProxy.curGateId;
                    _createOppositeUnitAction.baseId = entity.entityData.baseId;
                    var lineId = entity.entityData.routeIndex;
                    _createOppositeUnitAction.lineId = lineId;
                    _createOppositeUnitAction.groupIndex = entity.entityData.groupIndex;
                    // The monster's current grid is converted to a grid index along its own route
                    // line.
                    _createOppositeUnitAction.gridIndex = battleLevelProxy.GetLineGridIndex(lineId, entity.curGrid);
                    _createOppositeUnitAction.hasTransmitEffect = true;
                    _createOppositeUnitAction.relatedLevFactor = _relatedLevFactor;
                    _createOppositeUnitAction.relatedLevFixValue = _relatedLevFixValue;
                    _createOppositeUnitAction.step = entity.entityData.step;
                    _createOppositeUnitAction.level = entity.entityData.lev;
                    // This cast requires that every entity returned by GetMonsterListByGroupIndex
                    // carries MonsterEntityData.
                    _createOppositeUnitAction.monsterSkillLev = ((MonsterEntityData)entity.entityData).monsterSkillLev;
                    _createOppositeUnitAction.relatedLevAtkFactor = _relatedLevAtkFactor;
                    _createOppositeUnitAction.relatedLevAtkFixValue = _relatedLevAtkFixValue;
                    _createOppositeUnitAction.relatedLevAtkFactor = _relatedLevAtkFactor;
                    _createOppositeUnitAction.buffId = ConfigUtils.GetParamInt(configParam, "BUFFID");
                    battleFrameActionCtrl.AddCreateOppositeUnit(_createOppositeUnitAction);
                }
            }
            FindNpcEntityPool.Release(monsterList);
            return true;
        }

        protected override void OnDestroy()
        {

        }
    }
}
