/*
 * Moves the bound entity along a Bezier curve through the begin, center and target positions. Each
 * update adds speed to a progress value capped at 1000 and sets the frame target to the curve
 * point. With speed 250, four updates reach 1000 and the fifth calls MoveComplete.
 */
using UnityEngine;

namespace Game.Bussiness
{
public class ParabolaMove : MoveBase
{
    VInt3 beginPos;
    VInt3 centerPos;
    VInt3 targetPos;
    int rate = 0;
    int speed;
    int hegiht;
    int maxTime;
    int elapsedTime = 0;

    protected override void __delete()
    {
        base.__delete();
    }

    public override void OnAwake()
    {
        speed = param.speed;
        beginPos = param.beginPos;
        centerPos = param.centerPos;
        targetPos = param.targetPos;
    }

    public override void OnUpdate(int delta)
    {
        if (rate >= 1000)
        {
            MoveComplete();
            return;
        }

        rate += speed;
        if (rate > 1000)
            rate = 1000;
        if (beginPos != null && centerPos != null && targetPos != null)
        {
            int x, y, z;
            BattleUtils.GetBezierCurveNextPos(rate, beginPos, centerPos, targetPos, out x, out y, out z);
            bindEntity.frameTargetPos.Set(x, y, z);
        }
    }
}
} // namespace Game.Bussiness
