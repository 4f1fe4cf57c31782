/*
 * Polls the bound entity's total attack speed on every update and compares it against a threshold.
 * The threshold is either a fixed value or a percentage of the base attack speed. There is no
 * event listener, so the condition completes on each update for as long as the comparison holds.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    //攻速到达指定值
    public class AtkSpeedValueCond : PassiveCondBase
    {
        public override void OnAwake()
        {

        }

        public override void OnDestroy()
        {

        }

        //循环检测，注意优化
        public override void OnUpdate(int delta)
        {
            // The total attribute is cast to int before comparing, and so is the base value used
            // for the percent threshold.
            int atkSpeed = (int)bindPassive.bindEntity.GetTotalAttr(BattleDefine.Attr.atk_speed);
            int param = 0;
            string methodType = GetString("方式");
            string compare = GetString("判断");
            int num = GetInt("数值", 0);
            // In percent mode the threshold is that share of the base attack speed; an unknown
            // mode leaves it at 0, and the check is skipped.
            if (methodType == "百分比")
            {
                param = BattleHelper.CalPctValue((int)bindPassive.bindEntity.GetBaseAttr(BattleDefine.Attr.atk_speed), num);
            }
            else if (methodType == "固定值")
            {
                param = num;
            }
            if (param == 0)
            {
                return;
            }

            // A "判断" value other than the five listed operators leaves isMatch false, so nothing
            // fires.
            bool isMatch = false;
            if (compare == "大于")
            {
                isMatch = atkSpeed > param;
            }
            else if (compare == "小于")
            {
                isMatch = atkSpeed < param;
            }
            else if (compare == "等于")
            {
                isMatch = atkSpeed == param;
            }
            else if (compare == "大于等于")
            {
                isMatch = atkSpeed >= param;
            }
            else if (compare == "小于等于")
            {
                isMatch = atkSpeed <= param;
            }
            if (isMatch)
            {
                // The shared empty call parameter is cleared before reuse, since the delay and
                // move-speed conditions also pass this same object to CondComplete.
                Passive.EmptyPassiveCondCallParam2.Clear();
                CondComplete(Passive.EmptyPassiveCondCallParam2);
            }
        }
    }
}
