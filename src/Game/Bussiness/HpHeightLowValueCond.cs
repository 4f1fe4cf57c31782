/*
 * Compares the bound entity's current hp with a threshold from the "数值" param on each tick, and
 * completes the passive when the comparison picked by "判断" holds. With "方式" set to "百分比" the
 * threshold is a percent of max hp; otherwise it is the flat value. With a "小于" or "小于等于"
 * comparison and "前置致死" set to "是", it also listens for the entity's pre_ready_die event. That
 * lets the passive still complete before death if the tick comparison has not yet succeeded.
 */
using static Game.Bussiness.BattleDefine;

namespace Game.Bussiness
{
    public class HpHeightLowValueCond : PassiveCondBase
    {
        /// <summary>
        /// Set the first time a comparison succeeds and never cleared (OnReset is empty). After
        /// that, OnZeroHP no longer completes.
        /// </summary>
        private bool isTrigger;
        private BattleEventParam eventParam;
        public override void OnAwake()
        {
            // count is the next step to reach in "每次等于" mode, so the first fire needs one full
            // step of hp lost.
            count = 1;
            if (GetString("判断") == "小于" || GetString("判断") == "小于等于")
            {
                if (GetString("前置致死") == "是")
                {
                    eventParam = new BattleEventParam
                    {
                        entityId = bindPassive.bindEntity.entityData.id,
                        callParam = OnZeroHP
                    };
                    battleEventCtrl.AddListener(BattleDefine.Event.pre_ready_die, eventParam);
                }
            }
        }
        public override void OnDestroy()
        {
            if (eventParam != null)
            {
                // Nulling after removal keeps a second OnDestroy call from removing the listener
                // again.
                battleEventCtrl.RemoveListener(BattleDefine.Event.pre_ready_die, eventParam);
                eventParam = null;
            }
        }
        public override void OnReset()
        {
        }

        public override void OnUpdate(int delta)
        {
            int value = GetInt("数值");
            long num = bindPassive.bindEntity.GetAttr(Attr.hp);
            long compareValue = value;
            // hp holds max hp only in percent mode; otherwise it stays 0 and compareValue is the
            // raw "数值".
            long hp = 0L;
            if (GetString("方式") == "百分比")
            {
                hp = bindPassive.bindEntity.GetAttr(Attr.max_hp);
                compareValue = BattleHelper.CalPctValue(hp, value);
            }
            var cond = GetString("判断");
            if (cond == "每次等于")
            {
                // Fires once per step of hp lost, at most one step per tick. Example with max hp
                // 1000 and compareValue 100: hp 880 gives 120 ≥ 100, so it fires and count becomes
                // 2; the next fire needs 200 lost, at hp 800 or less.
                if ((hp - num) >= count * compareValue)
                {
                    ++count;
                    Passive.EmptyPassiveCondCallParam2.Clear();
                    CondComplete(Passive.EmptyPassiveCondCallParam2);
                }
            }
            else
            {
                bool check = false;
                if (cond == "大于")
                {
                    check = num > compareValue;
                }
                else if (cond == "小于")
                {
                    check = num < compareValue;
                }
                else if (cond == "等于")
                {
                    check = num == compareValue;
                }
                else if (cond == "大于等于")
                {
                    check = num >= compareValue;
                }
                else if (cond == "小于等于")
                {
                    check = num <= compareValue;
                }
                // An unrecognised "判断" leaves check false, so nothing fires.
                if (check)
                {
                    isTrigger = true;
                    Passive.EmptyPassiveCondCallParam2.Clear();
                    CondComplete(Passive.EmptyPassiveCondCallParam2);
                }
            }
        }

        /// <summary>
        /// Pre-death callback: completes only if the tick comparison has never succeeded, and
        /// always returns 1 to the event controller.
        /// </summary>
        private long OnZeroHP(BattleEventCallParam param, int eventType)
        {
            if (!isTrigger)
            {
                Passive.EmptyPassiveCondCallParam2.Clear();
                CondComplete(Passive.EmptyPassiveCondCallParam2);
            }
            return 1;
        }
    }
}
