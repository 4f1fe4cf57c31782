/*
 * Sweeps the release direction of a configured skill back and forth while the bound entity casts
 * it. On the first update of a cast, it captures the starting direction and its length, a rotated
 * copy scaled by 1000, and which way to turn based on the entity's x position. Each update
 * advances moveDistance by rotateSpeed scaled by delta, reversing at the bounds. It then shifts
 * the direction's x, rebuilds z to keep the length, writes the result into the skill's input
 * transInfo and turns the entity to face it. The pooled vectors go back to the pool in __delete.
 */
using System;
using UnityEngine;

namespace Game.Bussiness
{
  public class SkillDirectionRotateBuff : BuffBase
  {
    private int moveDistance;
    /// <summary>
    /// +1 sweeps outward and -1 sweeps back. It flips at each bound.
    /// </summary>
    private int rotateProgressDir = 1;
    /// <summary>
    /// Sign applied to the offset, chosen once from which side of x = 0 the entity is on.
    /// </summary>
    private int rotateFinalDir = 1;
    private int skillId;
    private int maxRotateDistance;
    private int rotateSpeed;
    /// <summary>
    /// Lower bound for moveDistance. It starts at 0 and is lowered when the x offset overshoots the
    /// direction length.
    /// </summary>
    private long minRotateDistance;

    private VInt2 startForward;
    private long forwardLength;
    private VInt2 thousandfoldSingleForward;

    protected override void __delete()
    {
      // These vectors came from the VInt2 pool, so they are pushed back and set to null.
      if (startForward != null)
      {
        VInt2.Push(startForward);
        startForward = null;
      }

      if (thousandfoldSingleForward != null)
      {
        VInt2.Push(thousandfoldSingleForward);
        thousandfoldSingleForward = null;
      }

      base.__delete();
    }

    public override void OnAwake()
    {
      skillId = ConfigUtils.GetParamInt(configParam, "技能ID", 0);
      maxRotateDistance = ConfigUtils.GetParamInt(configParam, "最大旋转距离", 0);
      rotateSpeed = ConfigUtils.GetParamInt(configParam, "旋转速度", 0);
      minRotateDistance = 0;
    }

    protected override bool OnExecute()
    {
      return true;
    }

    protected override void OnDestroy()
    {
    }

    protected override void OnUpdate(int delta)
    {
      // Acts only while the entity is releasing the configured skill.
      var curSkillId = bindEntity.GetStateInt(BattleDefine.EntityState.rel_skill); 
      if (curSkillId != skillId)
      {
        return;
      }

      var skill = bindEntity.GetSkillById(curSkillId);
      if (skill.skillTree == null || skill.skillTree.input == null)
      {
        return;
      }
      
      var pos = bindEntity.GetPos();
      var relTransInfo = skill.skillTree.input.transInfo;
      // startForward doubles as the first-run flag. It is reset only in __delete, so the base
      // direction is captured once for the life of the buff.
      if (startForward == null)
      {
        startForward = VInt2.Pop(relTransInfo.dirX, relTransInfo.dirZ);
        forwardLength = IntMath.Sqrt(relTransInfo.dirX * relTransInfo.dirX + relTransInfo.dirZ * relTransInfo.dirZ);
        thousandfoldSingleForward = VInt2.Pop(0, 0);
        // thousandfoldSingleForward is startForward×1000 passed through VecRotationMatrix with 1.
        // Its x difference from startForward.x×1000 is the x change per unit of distance.
        IntMath.VecRotationMatrix(startForward * 1000, 1, thousandfoldSingleForward);

        if (pos.x < 0)
        {
          rotateFinalDir = 1; //Boss在左边
        }
        else if (pos.x > 0)
        {
          rotateFinalDir = -1; //boss在右边
        }
        else if (pos.x == 0)
        {
          // Exactly at x = 0, the facing decides the turn: facing toward +x gives -1.
          if (bindEntity.GetForward().x > 0)
          {
            rotateFinalDir = -1;
          }
          else
          {
            rotateFinalDir = 1;
          }
        }
      }

      // rotateSpeed counts per 1000 units of delta. For example, speed 200 and delta 50 move the
      // sweep by 10.
      var moveDis = IntMath.Divide(rotateSpeed * delta, 1000);
      moveDistance += moveDis * rotateProgressDir;

      if (moveDistance >= maxRotateDistance)
      {
        rotateProgressDir = -rotateProgressDir; //反方向运动
      }
      else if (moveDistance < minRotateDistance)
      {
        rotateProgressDir = -rotateProgressDir; //反方向运动
      }

      long finalMoveDis = moveDistance * rotateFinalDir;
      // x offset = (x change per unit) × signed distance / 1,000,000.
      var dirXOffsetUnit = IntMath.Divide((thousandfoldSingleForward.x - startForward.x * 1000) * finalMoveDis, 1000000L);
      var newDirX = startForward.x + dirXOffsetUnit;
      var newDirZValue = forwardLength * forwardLength - newDirX * newDirX;
      // z is rebuilt from length² − x² so the direction keeps its length. Abs keeps the square
      // root valid when x overshoots.
      var newDirZ = IntMath.Sqrt(Math.Abs(newDirZValue));

      // An overshoot reverses the sweep and moves the lower bound to moveDistance −
      // maxRotateDistance.
      if (newDirZValue < 0)
      {
        rotateProgressDir = -rotateProgressDir; //反方向运动
        minRotateDistance = moveDistance - maxRotateDistance;
      }

      // Normalized back to the original length before it is written into the skill's transInfo,
      // which steers the cast.
      var newDir = VInt3.Pop((int)newDirX, 0, newDirZ).NormalizeTo((int)forwardLength);
      relTransInfo.dirX = newDir.x;
      relTransInfo.dirZ = newDir.z;

      var targetPos = VInt3.Pop(pos.x + newDir.x, pos.y + newDir.y, pos.z + newDir.z);
      bindEntity.RotateToPos(targetPos, true, (delta / 50));
    }

    protected override void OnReset()
    {
    }
  }
}
