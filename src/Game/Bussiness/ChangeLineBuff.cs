/*
 * Moves a monster to a new lane in one of two configured styles. The 蜥蜴 style sends the entity
 * 20000 units along its forward direction turned ±30 degrees, clamped inside the scene borders.
 * OnUpdate then flags changeLine whenever the entity passes the border margins, and OnDestroy
 * straightens its tpose yaw and flags it again. The 蜘蛛 style moves the entity to the top border,
 * makes it unselectable and immobile, and drops it by a line move to a random depth near the
 * bottom. OnMoveComplete then starts a hold timer; when it runs out, OnUpdate restores the entity,
 * flags changeLine and removes the buff.
 */
using System;
using UnityEngine;

namespace Game.Bussiness
{
    public class ChangeLineBuff : BuffBase
    {
        bool islizard;
        bool isSpider;
        MoveBase jumpAction;
        int showAnimTime;

        public override void OnAwake()
        {
            // 方式 must be present, since Equals is called on the returned string.
            islizard = ConfigUtils.GetParamString(configParam, "方式").Equals("蜥蜴");
            isSpider = ConfigUtils.GetParamString(configParam, "方式").Equals("蜘蛛");
        }

        protected override bool OnExecute()
        {
            if (islizard)
            {
                var monsterForward = bindEntity.GetForward();
                var monsterPos = bindEntity.GetPos();
                var moveVec = 10000 * 2;
                var assingAngle = 30;
                // A 50% roll mirrors the turn, so the heading is forward rotated by +30 or −30
                // degrees.
                if (BattleHelper.ProbPctValue(50))
                {
                    assingAngle = -assingAngle;
                }

                // farPoint comes from the VInt2 pool via Pop and is returned with Push once the
                // move is issued.
                var farPoint = VInt2.Pop(monsterForward.x , monsterForward.z);
                IntMath.VecRotationMatrix(farPoint, assingAngle, farPoint);
                // The length becomes 20000 in the x/z plane, and the rotated vector's y is used as
                // the z offset.
                farPoint.NormalizeTo(moveVec);
                var pos = VInt3.Pop(monsterPos.x + farPoint.x, monsterPos.y, monsterPos.z + farPoint.y);

                // The target keeps 2000 from the left and right borders and 1600 above the bottom
                // border, with no margin at the top. Cooperative battles raise the bottom limit by
                // another 12800.
                int rightBoundPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - 2000; //右边距
                int leftBoundPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + 2000; //左边距
                int leftTopBoundPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up); //上边距
                int rightBottomeBoundPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + 1600; //下边距
                if (battleProxy.IsCooperate())
                {
                    rightBottomeBoundPos += 12800;
                }
                bool changePos = false;
                if (pos.x < leftBoundPos)
                {
                    pos.x = leftBoundPos; //如果x坐标小于设定左边界 则设置x坐标为边界位置
                    changePos = true;
                }
                else if (pos.x > rightBoundPos)
                {
                    pos.x = rightBoundPos; //如果x坐标大于设定右边界 则设置x坐标为右边界位置
                    changePos = true;
                }

                if (pos.z < rightBottomeBoundPos)
                {
                    pos.z = rightBottomeBoundPos;
                    changePos = true;
                }
                else if (pos.z > leftTopBoundPos)
                {
                    pos.z = leftTopBoundPos;
                    changePos = true;
                }
                
                // In cooperative battles, any clamping removes the buff instead of moving the
                // entity.
                if (battleProxy.IsCooperate()&&changePos)
                {
                    SetRemove(true);
                    return true;
                }
                
                var localEuler = bindEntity.tposeTransform.localEulerAngles;
                // The tpose yaw is set to half the turn, 15 or −15 degrees; OnDestroy resets it to
                // 0.
                CustomUnityUtils.SetLocalEulerAngles(bindEntity.tposeTransform,localEuler.x,assingAngle/2,localEuler.z);
                bindEntity.MoveToLockY(pos,null);
                bindEntity.RotateToPos(pos);
                VInt2.Push(farPoint);
            }

            if (isSpider)
            {
                bindEntity.PlayAnim("stand");
                var minDis = ConfigUtils.GetParamInt(configParam, "距离城墙距离最小", 3200);
                var maxDis = ConfigUtils.GetParamInt(configParam, "距离城墙距离最大", 9600);
                var nowPos = bindEntity.GetPos();
                var topY = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
                // The landing z is random between bottom+min and bottom+min+max. With the
                // defaults, that is bottom+3200 to bottom+12800.
                var bottomY = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + minDis;
                var bottomY1 = bottomY + maxDis;
                var jumpMethod = ConfigUtils.GetParamString(configParam, "动作");
                if (!string.IsNullOrEmpty(jumpMethod))
                {
                    bindEntity.ChangeAnimByBuff(jumpMethod,ConfigUtils.GetParamInt(configParam, "时间", 0));
                    bindEntity.loadedAnimName = jumpMethod;
                }
                bindEntity.SetState(BattleDefine.EntityState.disable_be_atk_select);
                bindEntity.SetMovable(false);
                // The entity is placed at the top border before the fall, and its grid is
                // initialised for that position.
                bindEntity.InitPos(nowPos.x,nowPos.y,topY);
                bindEntity.InitGrid();
                var setBottomY = BattleHelper.Random(bottomY, bottomY1);
                var targetPos = VInt3.Pop(nowPos.x,nowPos.y,setBottomY);
                var judgeY = topY - setBottomY;
                // The speed works out to the vertical distance judgeY (×1000 ÷ 1000), paired with
                // a time of 1000.
                var param = new MoveBaseCreateParam()
                {
                    targetPos = targetPos,
                    time = 1000,
                    speed = IntMath.Divide(judgeY * 1000, 1000),
                    startScale = 1,
                    endScale = 1,
                };
                jumpAction = MoveBase.Create(MoveBaseType.line, bindEntity, param);
                jumpAction.onComplete = OnMoveComplete;
            }
            return true;
        }

        protected override void OnUpdate(int delta)
        {
            if (islizard)
            {
                var nowPos = bindEntity.GetPos();
                // These checks use 1600 margins on the left, right and bottom, smaller than the
                // 2000 side margins used when choosing the target.
                var pos1 = BuffBase.battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right) - 1600;
                var pos2 = BuffBase.battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left) + 1600;
                var pos3 = BuffBase.battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
                var pos4 = BuffBase.battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + 1600;
                var changeLine = false;
                if (nowPos.x < pos2)
                {
                    changeLine = true;
                }
                else if (nowPos.x > pos1)
                {
                    changeLine = true;
                }

                if (nowPos.z < pos4)
                {
                    changeLine = true;
                }
                else if (nowPos.z > pos3)
                {
                    changeLine = true;
                }

                // This buff only ever sets changeLine to true, never back to false.
                if (changeLine)
                {
                    ((BattleNpcEntity) bindEntity).changeLine = true;
                }
            }

            if (isSpider)
            {
                // The jump is driven by this buff's update; once it is finished, showAnimTime
                // counts down instead.
                if (jumpAction != null)
                {
                    jumpAction.Update(delta);
                }
                else
                {
                    if (showAnimTime > 0)
                    {
                        showAnimTime -= delta;
                        if (showAnimTime <= 0)
                        {
                            bindEntity.ClearState(BattleDefine.EntityState.disable_be_atk_select);
                            bindEntity.SetMovable(true);
                            ((BattleNpcEntity) bindEntity).changeLine = true;
                            bindEntity.UpdateGrid();
                            bindEntity.UpdateRange();
                            SetRemove(true);
                        }
                    }
                }
            }
        }

        protected override void OnDestroy()
        {
            if (islizard)
            {
                // 归正tpose姿态
                if (bindEntity.tposeTransform)
                {
                    var localEuler = bindEntity.tposeTransform.localEulerAngles;
                    CustomUnityUtils.SetLocalEulerAngles(bindEntity.tposeTransform, localEuler.x, 0, localEuler.z);
                }

                // 加入待修改路点
                ((BattleNpcEntity) bindEntity).changeLine = true;
            }
        }
        
        protected void OnMoveComplete(BattleBaseEntity entity = null)
        {
            if (isSpider)
            {
                if (jumpAction != null)
                {
                    jumpAction.DeleteMe();
                    jumpAction = null;
                }
                // The hold time is 时间 but at least 1, so the countdown branch in OnUpdate always
                // runs after landing.
                showAnimTime = Math.Max(ConfigUtils.GetParamInt(configParam, "时间", 0), 1);
            }
        }
    }
}
