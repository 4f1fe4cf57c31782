/*
 * A projectile effect entity that flies from its related entity toward a target point and removes
 * itself on arrival. Create runs the sequence: CreateObject builds the visual, the start point and
 * speed are resolved, PlayFlyEffect sets up the optional scale change, and the move toward the
 * target starts. After that, UpdateLogic advances the movement each tick. It stops once isRemove
 * is set, which happens when movement completes, when the followed attack entity is missing or
 * removed, or when SetRemove is called.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleFlyAtkEffectEntity : BattleBaseAtkEntity
    {
        private BattleBaseEntity relEntity;

        public BattleFlyAtkEffectEntity(SkillEntityData entityData) : base(entityData)
        {
            // Keeps a typed reference so the fly-specific fields (followId, addRate, targetPos)
            // can be read without casting each time.
            currentEntityData = (FlyAtkEffectEntityData)entityData;
        }
        
        private int poolEffectId;
        private FlyAtkEffectEntityData currentEntityData;

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        public override void Create()
        {
            // relEntity must be resolved before CreateObject, which reads its baseId.
            relEntity = battleEntityProxy.GetEntity(entityData.relId);
            followEntity = battleEntityProxy.GetAtkEntity(currentEntityData.followId);

            CreateObject();
            VInt3 startPos = relEntity.GetPos();
            VInt3 targetPos = currentEntityData.targetPos;
            GeometryEntitySkill skill = entityData.skill;
            var paramExtra = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型");
            // Only skills whose extra_param has this type value start from the skill's begin
            // position, if it has one. Other skills start at the related entity.
            if (paramExtra == "攻击衍生")
            {
                var beginPos = skill.GetBeginPos();
                if (beginPos != null)
                {
                    startPos = beginPos;
                }
            }
            // The height always comes from relEntity.posY, even when a begin position supplies x
            // and z.
            InitPos(startPos.x, relEntity.posY, startPos.z);
            
            InitRotate(startPos, targetPos);
            int speed = GetInt("moveSpeed", 0);
            // With a nonzero addRate, speed is derived from the distance. For example, addRate 500
            // gives a = 2*66 = 132, and a distance of 2640 gives b = 20*1000 = 20000. When b comes
            // out 0, the configured moveSpeed is kept.
            if (currentEntityData.addRate != 0)
            {
                int d = (targetPos - startPos).magnitude;
                int a = IntMath.Divide(1000, currentEntityData.addRate) * 66;
                int b = IntMath.Divide(d, a) * 1000;
                if (b != 0)
                {
                    speed = b;
                }
            }
            
            InitAttr("base_move_speed", speed);
            InitAttr("add_move_speed", 0);
            PlayFlyEffect();
            // With a target id, the render rotation is also steered toward targetPos while moving.
            if (entityData.targetId != 0)
            {
                MoveToLockY(targetPos, OnMoveComplete);
                isUpdateRenderRotate = true;
                renderTargetRotatePos.Set(targetPos.x, targetPos.y, targetPos.z);
            }
            else
            {
                if (targetPos != null)
                    MoveToLockY(targetPos, OnMoveComplete);
            }
        }
        
        private void CreateObject()
        {
            // The fly effect id comes from config. When isChangeByParam is set, a nonzero skill
            // parameter overrides it.
            int followEffectId = GetInt("fly_effectId", 0);

            bool isChangeByParam = GetBool("isChangeByParam");
            if (isChangeByParam)
            {
                int flyEffectId = entityData.skill.GetSkillParamsInt("flyEffectId", 0);
                if (flyEffectId != 0)
                {
                    followEffectId = flyEffectId;
                }
            }
            // The id resolved from the related entity's baseId wins. follow_effectId is only the
            // fallback, and with both 0 no bullet effect is created.
            poolEffectId = BattleUtils.GetFollowEffectIdByParam(relEntity.entityData.baseId, followEffectId);
            if (poolEffectId == 0)
            {
                poolEffectId = GetInt("follow_effectId", 0);
            }

            gameObject = null;
            
            bool isPoolCreate = false;
            if (gameObject == null)
            {
                BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
                isPoolCreate = true;
            }
            if (isPoolCreate && poolEffectId != 0)
            {
                bool followIsTop = GetBool("follow_isTop");
                int followLayer = (followIsTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3);
                string effectPath = UtilsPath.GetSkillEffect(poolEffectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(followIsTop);
                bulletEffect.SetEffectPath(effectPath, poolEffectId);
                bulletEffect.SetLayer(followLayer, false);
                if (isChangeByParam)
                {
                    // The scale parameter is an increment over 1, so 0.5 yields 1.5 on every axis
                    // and 0 leaves the default scale.
                    float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
                    if(effectScale != 0)
                    {
                        float scaleValue = effectScale + 1;
                        bulletEffect.SetScale(scaleValue, scaleValue, scaleValue);
                    }
                }
                bulletEffect.BindParent(tposeTransform);
                if (GetBool("follow_isDirectionFlip"))
                {
                    // If the owner faces +x, the effect is mirrored only for group 1. Otherwise it
                    // is mirrored when the mode is not the new PVP mode and the group is not 1.
                    int realgroupIndex = battlePvpProxy.groupIndex;
                    VInt3 forward = battleEntityProxy.GetEntity(entityData.relId).GetForward();
                    bool shouldFlip = false;
                    if (forward.x > 0)
                    {
                        shouldFlip = realgroupIndex == 1;
                    }
                    else
                    {
                        shouldFlip = !BattleDefine.isNewPvp && realgroupIndex != 1;
                    }
                    if (shouldFlip)
                    {
                        int scale = 1;
                        bulletEffect.SetScale(-scale, scale, scale);
                    }
                }
                bulletEffect.Play();
            }
        }

        private void PlayFlyEffect()
        {
            int followEffectId = GetInt("follow_effectId", 0);
            if (followEffectId == 0)
            {
                return;
            }
            // If the target is within 1000 on the horizontal plane (heights are equalized first),
            // the scale change is skipped.
            if (currentEntityData.targetId != 0)
            {
                var targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
                if (targetEntity != null)
                {
                    VInt3 pos = VInt3.PopByVInt3(targetEntity.GetPos());
                    VInt3 curPos = VInt3.PopByVInt3(GetPos());
                    curPos.y = pos.y;
                    if ((curPos - pos).magnitude <= 1000)
                    {
                        return;
                    }
                }
            }
            int targetScale = GetInt("targetScale", 0);
            if (targetScale != 0)
            {
                // The scale animation starts from 1000 and moves toward targetScale at scaleSpeed.
                curScale = 1000;
                this.targetScale = targetScale;
                scaleSpeed = GetInt("scaleSpeed", 0);
                changeScale = true;
            }
        }

        public override void UpdateLogic(int delta)
        {
            // A missing or removed followed entity ends this effect as well.
            if (followEntity == null)
            {
                isRemove = true;
            }
            if (followEntity != null && followEntity.isRemove)
            {
                isRemove = true;
            }
            // Once removal is flagged, the entity is dropped from the proxy and no further
            // movement runs.
            if (IsCancel())
            {
                return;
            }
            UpdateMoveLogic(delta);
        }

        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            // Removal itself happens on the next UpdateLogic through IsCancel, and the visual is
            // hidden immediately.
            isRemove = true;
            SetActive(false);
        }

        private bool IsCancel()
        {
            if (isRemove)
            {
                battleEntityProxy.RemoveAtkEntity(this, true);
                return true;
            }
            return false;
        }

        public override void SetRemove(bool flag, bool force = false)
        {
            // Repeating the current value is ignored, so hiding happens only on the change to
            // true.
            if (isRemove == flag)
            {
                return;
            }
            isRemove = flag;
            
            if (flag)
            {
                SetActive(false);
            }
        }
    }
}
