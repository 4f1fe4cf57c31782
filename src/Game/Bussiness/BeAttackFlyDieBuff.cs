/*
 * Launches the bound entity, or a cloned platform object passed in param, along a straight
 * horizontal path while spinning it and optionally scaling it. When the path ends, the object is
 * removed. OnAwake picks the offset and records start and target positions in thousandths of
 * transform units. It also sets the diaup state and kills the entity unless it is a platform.
 * OnUpdate advances along the path. The update after the end is reached runs MoveComplete, which
 * removes the platform clone or the entity and flags the buff for removal. Pooled vectors are
 * returned in __delete.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BeAttackFlyDieBuff : BuffBase
    {
        private int maxLength;
        private int moveLength;
        private bool isPlatform;
        private bool complete = false;
        private bool isRotate = true;
        private Transform entityTransform;
        private int speed = 0;

        private VInt3 startPos;
        private VInt3 targetPos;
        private VInt3 targetDir;
        int rotateAngleY;
        int rotateAngleChangeY;
        private int renderStep;

        private int? targetScale;
        private int renderMoveLength;

        /// <summary>
        /// The pooled vectors go back to the VInt3 pool only when pooling is on. Nulling each field
        /// prevents a second push.
        /// </summary>
        protected override void __delete()
        {
            if (BattleDefine.isUseVIntPool)
            {
                if (startPos != null)
                {
                    VInt3.Push(startPos);
                    startPos = null;
                }
                if (targetPos != null)
                {
                    VInt3.Push(targetPos);
                    targetPos = null;
                }
                if (targetDir != null)
                {
                    VInt3.Push(targetDir);
                    targetDir = null;
                }
            }
            
            base.__delete();
        }

        public override void OnAwake()
        {
            // Offsets are in thousandths: x is 30 units to one side, z a random 20 to 40 units.
            int targetX = 30000;
            int targetZ = BattleHelper.Random(20000, 40000);

            int groupIndex = battlePvpProxy.groupIndex;

            int atkEntityId = ConfigUtils.GetParamInt(param, "atkEntityId", 0);
            BattleBaseEntity atkEntity = battleEntityProxy.GetEntity(atkEntityId);
            // A monster attacker sends the target along its own facing, where forward.x <= 0 flips
            // to the negative side. Any other attacker gives a coin flip.
            if (atkEntity != null && atkEntity.IsMonster())
            {
                atkEntity.GetForward();
                if (atkEntity.forward.x <= 0)
                {
                    targetX = -targetX;
                }
            }
            else
            {
                targetX = BattleHelper.ProbHalf() ? targetX : -targetX;
            }
            
            // Explicit params replace the computed offsets and the spin flag.
            if (ExistsParam("randomMovePosX"))
            {
                targetX = GetInt("randomMovePosX");
            }
            if (ExistsParam("randomMovePosZ"))
            {
                targetZ = GetInt("randomMovePosZ");
            }
            if (ExistsParam("isRotate"))
            {
                isRotate = GetBool("isRotate");
            }
            
            // Null means no scaling. In that case no render buff is registered, and OnDestroy does
            // not try to remove one.
            targetScale = ExistsParam("targetScale") ? GetInt("targetScale") : (int?)null;

            GameObject platformObject = ConfigUtils.GetParamGameObject(param, "clonePlatformObject");
            if (platformObject != null)
            {
                isPlatform = true;
                entityTransform = platformObject.transform;
                // Platform clones move at 7000 and entities at 10000, both in thousandths per 1000
                // delta units.
                speed = 7000;
            }
            else
            {
                entityTransform = bindEntity.tposeTransform;
                speed = 10000;
            }

            // The transform position is scaled by 1000 into integer thousandths. Writes later
            // multiply by 0.001f to convert back.
            Vector3 pos = entityTransform.localPosition * 1000;
            startPos = VInt3.Pop((int)pos.x, (int)pos.y, (int)pos.z);
            targetPos = VInt3.Pop(startPos.x + targetX, startPos.y, startPos.z + targetZ);
            targetDir = VInt3.Pop(targetX, 0, targetZ);
            
            // Example: an offset of (30000, 0, 30000) gives about 42426. At speed 10000 with delta
            // 33, that takes roughly 129 updates.
            maxLength = targetDir.magnitude;
            moveLength = 0; renderMoveLength = 0; rotateAngleY = 0; renderStep = 0;
            // The spin direction follows the side of x, at 30 degrees per update.
            rotateAngleChangeY = targetX < 0 ? -30 : 30;
            
            bindEntity.SetState(BattleDefine.EntityState.diaup);
            bindEntity.HideAllEffect();
            bindEntity.HideShadow();

            // Platform clones are only moved. The real entity dies and is later removed in
            // MoveComplete.
            if (!isPlatform)
            {
                bindEntity.Die();
            }

            if (targetScale != null)
            {
                battleEntityProxy.AddRenderBuff(this);
            }
        }

        protected override bool OnExecute()
        {
            return true;
        }

        protected override void OnUpdate(int delta)
        {
            // complete is set in one update, and the cleanup runs in the next.
            if (complete)
            {
                MoveComplete();
                return;
            }

            // Example: speed 10000 and delta 33 add 330 to moveLength.
            moveLength += IntMath.Divide(speed * delta, 1000);
            if (moveLength < maxLength)
            {
                // A pooled copy is normalized rather than targetDir itself. The copy is pushed
                // back at the end of this branch.
                VInt3 dir = VInt3.Pop(targetDir.x, targetDir.y, targetDir.z);
                VInt3 mPos = startPos + dir.NormalizeTo(moveLength);

                CustomUnityUtils.SetLocalPosition(entityTransform, mPos.x * 0.001f, mPos.y * 0.001f, mPos.z * 0.001f);

                if (isRotate)
                {
                    rotateAngleY += rotateAngleChangeY;
                    CustomUnityUtils.SetLocalEulerAngles(entityTransform, bindEntity.GetOffsetAngle(), rotateAngleY, 0);
                }

                if(targetScale != null)
                {
                    float ratio = moveLength * 1f / maxLength;
                    // The scale moves linearly from 1 toward targetScale. Example: targetScale 0
                    // at halfway gives 0.5.
                    float curscale = 1 - (1 - targetScale.Value) * ratio;
                    CustomUnityUtils.SetLocalScale(entityTransform, curscale, curscale, curscale);
                }

                UnityEngine.Profiling.Profiler.BeginSample("VInt3.Push");
                VInt3.Push(dir);
                UnityEngine.Profiling.Profiler.EndSample();
            }
            else
            {
                complete = true;
            }
        }

        private void OnUpdateRender(int intDelta, float frameLerp)
        {
            renderStep += intDelta;

            float time = frameLerp >= 1 ? 1 : renderStep * 1f / 66;

            time = renderStep;
            // Writes happen only while the accumulated step before this call's delta is at most
            // 66.
            if (renderStep - intDelta <= 66)
            {
                Vector3 mPos = new Vector3(startPos.x + targetDir.x * time, startPos.y, startPos.z + targetDir.z * time);
                CustomUnityUtils.SetLocalPosition(entityTransform, mPos.x * 0.001f, mPos.y * 0.001f, mPos.z * 0.001f);

                if (isRotate)
                {
                    rotateAngleY += rotateAngleChangeY;
                    CustomUnityUtils.SetLocalEulerAngles(entityTransform, bindEntity.GetOffsetAngle(), rotateAngleY, 0);
                }

                if (targetScale != null)
                {
                    float curscale = 1 + (targetScale.Value - 1) * time;
                    CustomUnityUtils.SetLocalScale(entityTransform, curscale, curscale, curscale);
                }
            }
        }

        protected override void OnDestroy()
        {
            // The clone is destroyed and its param slot cleared, so MoveComplete and OnDestroy
            // never destroy it twice.
            GameObject platformObject = ConfigUtils.GetParamGameObject(param, "clonePlatformObject");
            if (platformObject != null)
            {
                GameObject.Destroy(platformObject);
                param["clonePlatformObject"] = null;
            }

            if (targetScale != null)
            {
                battleEntityProxy.RemoveRenderBuff(this);
            }
        }

        /// <summary>
        /// Platform clones are destroyed, while real entities lose diaup and are removed from the
        /// proxy. Either way the buff is then flagged for removal.
        /// </summary>
        protected void MoveComplete()
        {
            if (isPlatform)
            {
                GameObject platformObject = ConfigUtils.GetParamGameObject(param, "clonePlatformObject");
                if (platformObject != null)
                {
                    GameObject.Destroy(platformObject);
                    param["clonePlatformObject"] = null;
                }
            }
            else
            {
                bindEntity.ClearState(BattleDefine.EntityState.diaup);
                battleEntityProxy.RemoveEntity(bindEntity);
            }

            SetRemove(true);
        }
    }
}
