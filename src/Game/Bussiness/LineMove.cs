/*
 * Moves the bound entity along a straight line by a fixed step per update, optionally scaling it
 * on the way. OnAwake copies the create parameters and measures the whole line once. Each OnUpdate
 * then steps toward the target or snaps onto it, and completion is reported on the call after
 * arrival or once elapsed time reaches the limit.
 */
using UnityEngine;

namespace Game.Bussiness
{
//直线移动
public class LineMove : MoveBase
{
    VInt3 targetPos;
    int speed;
    bool complete;
    int moveTime;
    int maxTime;
    int maxLen;
    float startScale;
    float endScale;
    float heightChangeScale;
    bool isChangeScale;

    public override void OnAwake()
    {
        moveTime = 0;
        maxTime = param.time;
        speed = param.speed;
        startScale = param.startScale;
        endScale = param.endScale;
        heightChangeScale = param.heightChangeScale;
        isChangeScale = startScale != endScale || heightChangeScale != 0;
        InitPos();
    }

    void InitPos()
    {
        if (param.targetPos != null)
        {
            targetPos = param.targetPos;
        }
        else if (param.targetGrid != 0)
        {
            targetPos = battleLevelProxy.GetGridPosByXYZ(param.targetGrid);
        }

        VInt3 sub = targetPos - bindEntity.lastPos;
        // maxLen is measured once from the starting position and is the denominator for scale
        // progress.
        maxLen = sub.magnitude;
    }

    public override void OnUpdate(int delta)
    {
        if (complete || moveTime >= maxTime)
        {
            MoveComplete();
            return;
        }

        moveTime += delta;
        VInt3 bindPos = bindEntity.lastPos;
        VInt3 normalizeToVector3 = targetPos - bindPos;
        int dist = normalizeToVector3.magnitude;
        // Step length ignores delta: for speed 3000, 3000 * 66 / 1000 gives 198 per update.
        int addDist = IntMath.Divide(speed * 66, 1000);
        if (addDist < dist)
        {
            VInt3 target = bindPos + normalizeToVector3.NormalizeTo(addDist);
            bindEntity.SetFrameTargetPos(target.x, target.y, target.z);
            bindEntity.UpdateGrid();
            bindEntity.UpdateRange();
            if (isChangeScale)
            {
                // Fraction of the whole line covered after this step.
                float len = 1 - (float) (dist - addDist) / maxLen;
                // A linear blend plus a tent term that is 0 at both ends and peaks at len 0.5.
                // With maxLen 1000, dist 600 and addDist 100, len is 0.5, so start 1, end 1 and
                // bump 0.5 give 1.5, stored as 1500.
                float value = startScale * (1 - len) + endScale * len + (1 - Mathf.Abs((len - 0.5f) * 2)) * heightChangeScale;
                bindEntity.SetScale((int) (value * 1000), null);
            }
        }
        else
        {
            // Snapping sets endScale exactly instead of a blended value.
            bindEntity.SetFrameTargetPos(targetPos.x, targetPos.y, targetPos.z);
            bindEntity.UpdateGrid();
            bindEntity.UpdateRange();
            if (isChangeScale)
            {
                bindEntity.SetScale((int) (endScale * 1000), null);
            }

            complete = true;
        }
    }
}
} // namespace Game.Bussiness
