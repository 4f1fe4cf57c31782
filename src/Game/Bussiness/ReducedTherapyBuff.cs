/*
 * Rewrites heals on the bound entity by handling its increase_hp event. OnAwake registers
 * OnIncreaseHp, which replaces any heal above 1 with either the fixed "数值" or that percentage of
 * the heal, and counts an execution each time. Heals of 1 or less pass through unchanged, and an
 * unrecognised "方式" turns the heal into 0.
 */
namespace Game.Bussiness
{
    public class ReducedTherapyBuff : BuffBase
    {
        private int increaseValue;

        public override void OnAwake()
        {
            increaseValue = GetInt("数值", 0);

            var _param = new BattleEventParam();
            _param.entityId = bindEntity.entityData.id;
            _param.callParam = OnIncreaseHp;
            AddEvent(BattleDefine.Event.increase_hp, _param);
        }

        public long OnIncreaseHp(BattleEventCallParam _param, int eventType)
        {
            var _eventParam = (BattleEventIncreaseHpCallParam)_param;
            if (_eventParam.increaseHp <= 1)
                return _eventParam.increaseHp;

            long _res = 0;
            if (GetString("方式") == "固定值")
            {
                _res = increaseValue;
            }
            else if (GetString("方式") == "百分比")
            {
                _res = BattleHelper.CalPctValue(_eventParam.increaseHp, increaseValue);
            }
            AddExecNum();
            return _res;
        }
    }
}
