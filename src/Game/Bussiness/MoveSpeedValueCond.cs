/*
 * Polls the bound entity's total move speed on every update and completes the condition while it
 * compares true against a threshold. The threshold is a fixed value or a percentage of the base
 * move speed. Values stay long here rather than being cast to int.
 */
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    //移速到达指定值
    public class MoveSpeedValueCond : PassiveCondBase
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
            long moveSpeed = bindPassive.bindEntity.GetTotalAttr(BattleDefine.Attr.move_speed);
            long param = 0;
            string methodType = GetString("方式");
            string compare = GetString("判断");
            int num = GetInt("数值", 0);
            if (methodType == "百分比")
            {
                param = BattleHelper.CalPctValue(bindPassive.bindEntity.GetBaseAttr(BattleDefine.Attr.move_speed), num);
            }
            else if (methodType == "固定值")
            {
                param = num;
            }
            // An unknown "方式", a 数值 of 0, or a percentage result of 0 leaves param at 0, and no
            // comparison is made.
            if (param == 0)
            {
                return;
            }

            // A "判断" value outside the five listed operators leaves isMatch false.
            bool isMatch = false;
            if (compare == "大于")
            {
                isMatch = moveSpeed > param;
            }
            else if (compare == "小于")
            {
                isMatch = moveSpeed < param;
            }
            else if (compare == "等于")
            {
                isMatch = moveSpeed == param;
            }
            else if (compare == "大于等于")
            {
                isMatch = moveSpeed >= param;
            }
            else if (compare == "小于等于")
            {
                isMatch = moveSpeed <= param;
            }
            if (isMatch)
            {
                Passive.EmptyPassiveCondCallParam2.Clear();
                CondComplete(Passive.EmptyPassiveCondCallParam2);
            }
        }
    }
}
