/*
 * Moves a skill's aim point from oldTargetPos toward newTargetPos over time and writes each
 * intermediate point into the skill's behaviour-tree input. OnAwake reads the speed and both
 * points and puts the entity into the change_skill_target state. Each OnUpdate advances the point,
 * rewrites input.transInfo, and marks the buff for removal once the point arrives. OnDestroy
 * clears the state unless the entity reports another matching buff.
 */
namespace Game.Bussiness
{
    using Game.Bussiness;
    using DG.Tweening;
    using System;
    using UnityEngine;
    using Vector3 = global::VInt3;

    public class ChangeSkillTargetBuff : BuffBase
    {
        private int speed;
        /// <summary>
        /// Distance covered so far. It grows by speed * delta on every update.
        /// </summary>
        private int moveDistance;
        private global::VInt3 oldTargetPos;
        private global::VInt3 newTargetPos;

        public override void OnAwake()
        {
            speed = ConfigUtils.GetParamInt(configParam, "速度", 0);
            // The start and end points come from the runtime param, while the speed comes from
            // configParam.
            oldTargetPos = ConfigUtils.GetParamVInt3(param, "oldTargetPos");
            newTargetPos = ConfigUtils.GetParamVInt3(param, "newTargetPos");
            moveDistance = 0;
            bindEntity.SetState(BattleDefine.EntityState.change_skill_target, null);
        }

        protected override bool OnExecute()
        {
            return true;
        }

        protected override void OnUpdate(int delta)
        {
            var input = (BTreeInput)ConfigUtils.GetParamObject(param, "input");
            moveDistance += speed * delta;
            int deltaX = newTargetPos.x - oldTargetPos.x;
            int deltaZ = newTargetPos.z - oldTargetPos.z;
            // Planar distance from integer square root. The y difference is ignored.
            int distance = IntMath.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
            global::VInt3 targetPos;
            // Arrival check. It also covers a zero distance, which keeps the divisions below from
            // dividing by zero.
            if (moveDistance >= distance)
            {
                targetPos = newTargetPos;
                this.SetRemove(true);
            }
            else
            {
                int differX = deltaX;
                int differZ = deltaZ;
                // Linear interpolation: offset = delta * moved / distance. For example, from
                // (0,_,0) to (300,_,400) the distance is 500, and after moving 200 the offsets are
                // X 300*200/500 = 120 and Z 400*200/500 = 160.
                int deltaMoveDistanceX = IntMath.Divide(Math.Abs(differX) * moveDistance, distance);
                int deltaMoveDistanceZ = IntMath.Divide(differZ * moveDistance, distance);
                // X is scaled by distance from its magnitude, with its sign following the direction. The
                // original comment: if the difference is below 0, negate the increment.
                if (differX < 0)
                {
                    // 如果差值小于0，则对增量取反
                    deltaMoveDistanceX = -deltaMoveDistanceX;
                }
                // The point keeps the old target's height.
                targetPos = Vector3.Pop(oldTargetPos.x + deltaMoveDistanceX, oldTargetPos.y, oldTargetPos.z + deltaMoveDistanceZ);
            }
            var playerPos = bindEntity.GetPos();
            // Direction from the entity to the current point, flattened to the XZ plane before
            // normalizing.
            var bashRelTargetDir = Vector3.Pop(targetPos.x - playerPos.x, 0, targetPos.z - playerPos.z);
            bashRelTargetDir.Normalize();

            SkillRelTransInfo transInfo = new SkillRelTransInfo
            {
                posX = targetPos.x,
                posY = targetPos.y,
                posZ = targetPos.z,
                dirX = bashRelTargetDir.x,
                dirZ = bashRelTargetDir.z,
                targetPos = targetPos,
            };
            input.transInfo = transInfo;


            // Only skills whose geometry_rel_dir_type is 0 turn the entity toward the moving
            // point.
            if (input.skill.GetBaseConfig().geometry_rel_dir_type == 0)
            {
                bindEntity.RotateToPos(targetPos, false, 0f);
            }
        }

        protected override void OnDestroy()
        {
            // When bindEntity reports another buff matching this buffId and buff_type, the state
            // is left set for it.
            if (bindEntity.ExistSameTypeBuff(this.buffId, this.config.buff_type)) return;
            bindEntity.ClearState(BattleDefine.EntityState.change_skill_target);
        }


    }



}
