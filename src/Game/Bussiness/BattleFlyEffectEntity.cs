/*
 * Shows a flying skill effect that travels from the caster toward a target and, on arrival,
 * reports the hit and removes itself. Create builds an empty bound with an optional pooled effect,
 * places it at the caster's forward offset and starts the move toward targetPos. Each UpdateLogic
 * tick first forwards a pending arrival to the battle event controller. It then stops through
 * IsCancel once the entity is removed or has arrived; otherwise it reveals the effect on its first
 * live tick, re-aims at the current position of targetId if one is set, and advances the move.
 * OnMoveComplete only sets flags, so the hit event and the removal both happen on the following
 * tick.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleFlyEffectEntity : BattleBaseAtkEntity
    {
        FlyEffectEntityData currentEntityData;
        private int curRate = 0;
        /// <summary>
        /// Read from the skill config in Create; when set, each retarget also writes the target's
        /// position into transInfo.
        /// </summary>
        bool isUpdateTransinfo;
        int poolEffectId;
        /// <summary>
        /// Set by OnMoveComplete and consumed once by UpdateLogic, so the arrival event fires a
        /// single time.
        /// </summary>
        bool isMoveComplete = false;
        /// <summary>
        /// Stays true after arrival; it stops retargeting and movement and makes IsCancel remove
        /// the entity.
        /// </summary>
        bool isMoved = false;

        public BattleFlyEffectEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = entityData as FlyEffectEntityData;
            // The effect stays hidden until the first UpdateLogic tick that gets past IsCancel, so
            // it is not drawn before logic has run.
            isStartHide = true;
        }

        protected override void __delete()
        {
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            currentEntityData = null;
        }

        /// <summary>
        /// fromEntity is looked up by relId, the caster's id. Its posY gives the start height,
        /// while X and Z come from the forward bullet offset; only the X and Z of flyOffsetPos are
        /// used.
        /// </summary>
        public override void Create()
        {
            CreateObject();
            //由于要刷新他的高度，需要先拿高度
            var fromEntity = battleEntityProxy.GetEntity(currentEntityData.relId);
            isUpdateTransinfo = GetBool("isUpdateTransinfo");
            //从技能释放者的XZ攻击
            var tempFromPos = fromEntity.GetPos();
            VInt3 orinFormPos = VInt3.Pop(tempFromPos.x, tempFromPos.y, tempFromPos.z);
            var tempToPos = currentEntityData.targetPos;
            var flyOffsetPosInt = GetVInt3("flyOffsetPos");
            var flyOffsetPos = VInt3.Pop(flyOffsetPosInt.x, 0, flyOffsetPosInt.z);

            VInt3 fromPos = BattleUtils.GetEntityFowardBulletOffsetPos(fromEntity, orinFormPos, flyOffsetPos);

            //设置他的世界高度
            //初始位置
            InitPos(fromPos.x, fromEntity.posY, fromPos.z);
            //初始化旋转方向
            InitRotate(fromPos, tempToPos);
            //移动到目的XZ的技能释放者
            MoveToLockY(tempToPos, OnMoveComplete);

            // Rendering turns toward targetPos while logic moves there.
            isUpdateRenderRotate = true;
            renderTargetRotatePos.Set(tempToPos.x, tempToPos.y, tempToPos.z);
        }

        private void CreateObject()
        {
            // The effect id comes from the flyEffectId config param; with isChangeByParam, a
            // non-zero skill param of the same name overrides it. An id of 0 still creates the
            // bound object but no effect.
            poolEffectId = GetInt("flyEffectId", 0);
            if (GetBool("isChangeByParam"))
            {
                int skillEffectId = currentEntityData.skill.GetSkillParamsInt("flyEffectId");
                if (skillEffectId != 0)
                {
                    poolEffectId = skillEffectId;
                }
            }
            BattleUtils.GetEmptyBound(entityData.groupIndex, out var resObject, out var objectTransform, out var tpose);
            this.gameObject = resObject;
            this.transform = objectTransform;
            tposeTransform = tpose;
            if (poolEffectId != 0)
            {
                bool isTop = GetBool("flyIsTop");
                // flyIsTop selects customLayer5 over customLayer3.
                var effectLayer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                //特效
                string skillEffectUrl = UtilsPath.GetSkillEffect(poolEffectId);
                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(GetBool("flyIsTop"));
                bulletEffect.SetEffectPath(skillEffectUrl, poolEffectId);
                bulletEffect.SetLayer(effectLayer, false);
                if (GetBool("isChangeByParam"))
                {
                    float scale = currentEntityData.skill.GetSkillParamsFloat("effectScale");
                    // A zero effectScale leaves the scale alone; any other value is added to 1, so
                    // 0.5 gives a uniform scale of 1.5.
                    if (scale != 0)
                    {
                        float upScale = scale + 1f;
                        bulletEffect.SetScale(upScale, upScale, upScale);
                    }
                }
                // Parenting to tpose means that hiding tpose below also hides the effect.
                bulletEffect.BindParent(tpose);
                bulletEffect.Play();
            }
            if (isStartHide)
            {
                tpose.SetActive(false);
            }
            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("飞行特效攻击实体.[释放ID.{0}][id.{1}]", currentEntityData.relId, currentEntityData.id);
            }
        }

        public override void UpdateLogic(int delta)
        {
            VInt3 nowPos = GetPos();
            //刷新是否特效飞行到目标点
            if (isMoveComplete)
            {
                // Arrival is reported before IsCancel runs, because IsCancel returns early once
                // isMoved is set and the event would otherwise be skipped.
                isMoveComplete = false;
                battleEventCtrl.OnAtkEntityMoveComplete(this,
                    entityData.relId,
                    entityData.skill.skillId,
                    nowPos, null);
            }
            // Returns early, after removing the entity from the proxy, when it was removed or has
            // arrived.
            if (IsCancel())
            {
                return;
            }
            //检查特效是否隐藏
            if (isStartHide)
            {
                isStartHide = false;
                tposeTransform.SetActive(true);
            }
            //检查主目标是否有更新
            if (!isMoved && entityData.targetId != 0)
            {
                //转变为从技能释放者移动到目标者的位置
                var target = battleEntityProxy.GetEntity(entityData.targetId);
                // While not arrived, a live target is re-read every tick and the move is re-issued
                // with its X and Z, so the effect follows a moving target; if the target is gone,
                // the previous destination is kept.
                if (target != null)
                {
                    var tempPos = target.GetPos();
                    int tx = tempPos.x;
                    int ty = tempPos.y;
                    int tz = tempPos.z;

                    MoveToXZ(tx, tz, OnMoveComplete);

                    isUpdateRenderRotate = true;
                    renderTargetRotatePos.Set(tx, ty, tz);

                    if (isUpdateTransinfo)
                    {
                        entityData.transInfo.posX = tx;
                        entityData.transInfo.posY = ty;
                        entityData.transInfo.posZ = tz;
                    }
                }
            }
            if (!isMoved)
            {
                UpdateMoveLogic(delta);
            }
        }

        //当特效表示达移动完成，表示飞行命中了
        public override void OnMoveComplete(BattleBaseAtkEntity obj = null)
        {
            // These flags are only read on the next UpdateLogic. SetRemove already hides the
            // entity, and SetActive(false) hides it again for the case where it was already
            // flagged for removal and SetRemove returned early.
            isMoveComplete = true;
            isMoved = true;
            SetRemove(true);
            SetActive(false);
        }

        private bool IsCancel()
        {
            // Returns false only while the entity is neither removed nor arrived; otherwise it
            // calls RemoveAtkEntity on every call.
            if (!isRemove && !isMoved)
            {
                return false;
            }
            battleEntityProxy.RemoveAtkEntity(this, true);
            return true;
        }

        public override void SetRemove(bool flag, bool force = false)
        {
            // Repeated calls with the same flag do nothing; force is ignored, and clearing the
            // flag does not show the entity again.
            if (isRemove == flag)
            {
                return;
            }
            isRemove = flag;
            if (flag)
            {
                //隐藏
                SetActive(false);
            }
        }
    }
}
