/*
 * Drives a flying attack that spawns at its caster, sits idle, and then launches toward a stored
 * target point once a watched life value falls below a configured percentage. Create builds the
 * visual, places and orients the entity, and registers OnLifeChangeEvent for base_life_change.
 * That callback clears isStopMove, starts MoveToLockY and plays the launch effect. UpdateLogic
 * runs IsCancel first, then honours isStopMove and the delayFlyTime countdown, steps the base
 * movement and turns the facing angle. OnMoveComplete shows the landing effect, reports the hit
 * and flags removal, and __delete unregisters the listener that Create added.
 */
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class BattlePersistentFlyAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Set by OnMoveComplete; it stops further UpdateMoveLogic calls and makes IsFinish true.
        /// </summary>
        private bool isMoved;
        /// <summary>
        /// Set when the caster or the locked target is missing or dead; OnMoveComplete then skips
        /// the attack event, and IsFinish reports true.
        /// </summary>
        private bool isMiss;
        //当前数据
        private PersistentFlyAtkEntityData currentEntityData;
        //生命值比
        private int lifePercent;
        /// <summary>
        /// The listener registration for base_life_change is kept so that __delete can remove the
        /// same instance.
        /// </summary>
        private BattleEventParam eventParam;

        /// <summary>
        /// True while the facing angle must still turn from beginAngle toward targetForwardAngle;
        /// it is cleared once the two match.
        /// </summary>
        private bool needUpdateChangeRotate;

        /// <summary>
        /// Caster looked up once in Create; its position gives the launch point and its forward
        /// vector decides the direction flip.
        /// </summary>
        private BattleBaseEntity relEntity;

        /// <summary>
        /// Fly effect id taken from fly_effectId, possibly replaced by skill parameter overrides in
        /// CreateObject; 0 means no bullet effect is created.
        /// </summary>
        private int poolEffectId;
        private float? effectStartLifetime;
        /// <summary>
        /// Milliseconds to wait after launch before movement begins; UpdateLogic counts it down
        /// only once isStopMove is false.
        /// </summary>
        public int delayFlyTime;
        /// <summary>
        /// Degrees added to forwardAngle per logic tick, signed toward the goal: positive when
        /// targetForwardAngle is larger, otherwise negative.
        /// </summary>
        private int changeRotationSpeed;
        private int targetForwardAngle;
        /// <summary>
        /// Holds the entity in place from Create until OnLifeChangeEvent sees the threshold
        /// crossed.
        /// </summary>
        private bool isStopMove;
        /// <summary>
        /// Target point, including any 偏移Z shift, that the launch moves to.
        /// </summary>
        private VInt3 stopMoveTargetPos;

        public BattlePersistentFlyAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            currentEntityData = entityData as PersistentFlyAtkEntityData;
            isStartHide = true;
        }

        protected override void __delete()
        {
            // eventParam stays null when Create returned early because the target was missing, so
            // nothing is unregistered in that case.
            if (eventParam != null)
            {
                battleEventCtrl.RemoveListener(BattleDefine.Event.base_life_change, eventParam);
                eventParam = null;
            }
            base.__delete();
        }

        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            // OnMoveComplete and IsCancel read currentEntityData, so they must not run after this
            // cleanup.
            currentEntityData = null;
        }
        public override void Create()
        {
            int poolId = entityData.relId;
            int typeId = entityData.skill.skillId;
            battleEventCtrl.OnAtkEntityCreate(this, poolId, typeId);
            relEntity = battleEntityProxy.GetEntity(currentEntityData.relId);


            CreateObject();

            // An absent delayFlyTime key means the entity moves on the first tick after launch.
            delayFlyTime = ExistsParam(BattleDefine.SKILL_PARAM_KEY.delayFlyTime) ? GetInt(BattleDefine.SKILL_PARAM_KEY.delayFlyTime) : 0;


            VInt3 pos = relEntity.GetPos();
            VInt3 targetPos = currentEntityData.targetPos;

            // The 偏移Z extra parameter shifts only z, and it is applied to the value returned by
            // Copytab; for example, target z 2000 with 偏移Z 500 gives 2500.
            if (entityData.skill.GetBaseConfig().extra_param.ContainsKey("偏移Z"))
            {
                int offsetZ = ConfigUtils.GetParamInt(entityData.skill.GetBaseConfig().extra_param, "偏移Z");
                targetPos = CloneUtils.Copytab(targetPos);
                targetPos.z += offsetZ;
            }

            VInt3 vInt3 = GetVInt3(BattleDefine.SKILL_PARAM_KEY.fly_offsetPos);
            // The launch offset keeps only x and z; y is forced to 0.
            VInt3 flyOffsetPos = VInt3.Pop(vInt3.x, 0, vInt3.z);
            // In cooperate battles the second group's x offset is mirrored, so an x of 300 becomes
            // -300.
            if (battleProxy.IsCooperate() && entityData.groupIndex == 2)
            {
                flyOffsetPos.x = -vInt3.x;
            }
            pos += flyOffsetPos;

            // When a locked target no longer exists, the entity is flagged for removal before it
            // is positioned, rotated or subscribed to life changes.
            if (currentEntityData.targetId != 0)
            {
                if (battleEntityProxy.GetEntity(entityData.targetId) == null)
                {
                    SetRemove(true);
                    return;
                }
            }

            //显示在施法者身上
            InitPos(pos.x, relEntity.posY, pos.z);
            //方向与目标同向
            InitRotate(pos, targetPos);
            //初始阻塞
            isStopMove = true;
            stopMoveTargetPos = targetPos;
            eventParam = new BattleEventParam();
            // The listener carries this entity's group index and routes to OnLifeChangeEvent.
            eventParam.groupIndex = entityData.groupIndex;
            eventParam.callParam = OnLifeChangeEvent;
            //监听血量变化事件
            lifePercent = currentEntityData.lifePercent;
            battleEventCtrl.AddListener(BattleDefine.Event.base_life_change, eventParam);
            needUpdateChangeRotate = GetBool(BattleDefine.SKILL_PARAM_KEY.fly_isChangeRotationForward);

            // The angle InitRotate produced toward the target becomes the goal, and the entity
            // starts at beginAngle (0 if absent); for example, it turns to a goal of 90 from a
            // start of 0.
            targetForwardAngle = forwardAngle;
            forwardAngle = GetInt("beginAngle", 0);

            //朝向计算
            changeRotationSpeed = targetForwardAngle > forwardAngle ? GetInt("rotationSpeed", 0) : -GetInt("rotationSpeed", 0);
            rotationQuat = Quaternion.AngleAxis(forwardAngle, Vector3.up);
            SetRotate();

            // The object is shown only after position and rotation are applied, since the entity
            // starts hidden.
            tposeTransform.SetActive(true);
        }

        public void CreateObject()
        {
            // Effect id priority is fly_effectId, then the skill's flyEffectId, then
            // oneFlyEffectId; each override applies only when nonzero and only under
            // isChangeByParam.
            poolEffectId = GetInt(BattleDefine.SKILL_PARAM_KEY.fly_effectId, 0);

            if (GetBool("isChangeByParam"))
            {
                var flyId = entityData.skill.GetSkillParamsInt("flyEffectId", 0);
                if (flyId != 0)
                {
                    poolEffectId = flyId;
                }
                var oneFlyId = entityData.skill.GetSkillParamsInt("oneFlyEffectId", 0);
                if (oneFlyId != 0)
                {
                    poolEffectId = oneFlyId;
                    // Clearing the skill parameter makes the oneFlyEffectId override apply only to
                    // the next entity that reads it.
                    entityData.skill.SetSkillParamsObject("oneFlyEffectId", null);
                }
            }

            bool flag = false;
            gameObject = null;
            if (gameObject == null)
            {
                // GetEmptyBound fills gameObject, transform and tposeTransform for the group, and
                // the bullet effect is attached under tposeTransform.
                BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
                flag = true;
            }

            if (flag && poolEffectId != 0)
            {
                bool isTop = GetBool(BattleDefine.SKILL_PARAM_KEY.fly_isTop, false);
                int hostingLayer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
                string effectPath = UtilsPath.GetSkillEffect(poolEffectId);

                bulletEffect = new BulletEffect(entityData.groupIndex);
                bulletEffect.SetIsTop(isTop);
                bulletEffect.SetEffectPath(effectPath, poolEffectId);
                bulletEffect.SetLayer(hostingLayer);

                if (GetBool("isChangeByParam"))
                {
                    float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
                    // The scale parameter is an increment on 1, so 0.5 gives a uniform scale of
                    // 1.5; a value of 0 leaves the scale untouched.
                    if (effectScale != 0)
                    {
                        float a = effectScale + 1;
                        bulletEffect.SetScale(a, a, a);
                    }
                }

                bulletEffect.BindParent(tposeTransform);

                // Mirrors the effect on x from the caster's facing and the viewing pvp group:
                // facing +x flips for group 1, and otherwise it flips for groups other than 1
                // unless isNewPvp is set.
                if (GetBool(BattleDefine.SKILL_PARAM_KEY.fly_isDirectionFlip))
                {
                    int pvpIndex = battlePvpProxy.groupIndex;
                    VInt3 fw = relEntity.GetForward();

                    bool flip = false;
                    if (fw.x > 0)
                    {
                        flip = pvpIndex == 1;
                    }
                    else
                    {
                        flip = !BattleDefine.isNewPvp && pvpIndex != 1;
                    }

                    if (flip)
                    {
                        // The flip rebuilds the scale from the inherited effectScale field, so it
                        // replaces any scale set just above.
                        float scale = this.effectScale != 0 ? this.effectScale + 1f : 1f;
                        
                        bulletEffect.SetScale(-scale, scale, scale);
                    }
                }

                if (effectStartLifetime.HasValue)
                {
                    bulletEffect.SetStartLifetime(effectStartLifetime.Value);
                }
                bulletEffect.Play();
            }

            if (DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("飞行攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }
        }

        /// <summary>
        /// 显示目标点特效
        /// </summary>
        public void ShowTargetPosEffect()
        {
            int groupIndex = entityData.groupIndex;
            int effectId = GetInt(BattleDefine.SKILL_PARAM_KEY.targetPos_effectId, 0);
            int soundId = GetInt(BattleDefine.SKILL_PARAM_KEY.targetPos_audioId, 0);

            // Skill parameters replace the configured effect and sound ids only when they are
            // nonzero.
            if (GetBool("isChangeByParam"))
            {
                var tempEffectId = entityData.skill.GetSkillParamsInt("targetPosEffectId", 0);
                if (tempEffectId != 0)
                {
                    effectId = tempEffectId;
                }
                var tempSoundId = entityData.skill.GetSkillParamsInt("targetPosSoundId", 0);
                if (tempSoundId != 0)
                {
                    soundId = tempSoundId;
                }
            }

            // Sound is handled before the effect id check, so a sound can play even when no effect
            // is configured.
            if (soundId != 0 && battlePvpProxy.IsPlaySound(groupIndex, soundId))
            {
                CSSoundManager.Instance.PlaySkill(soundId, false, GetBool(BattleDefine.SKILL_PARAM_KEY.isNotBreakTargetPosAudio, false), false);
            }

            if (effectId == 0)
            {
                return;
            }
            Transform effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);
            VInt3 posFrame = GetFrameTargetPos();
            bool isTop = GetBool(BattleDefine.SKILL_PARAM_KEY.targetPos_isTop, false);
            int hostingLayer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;


            string effectPath = UtilsPath.GetSkillEffect(effectId);

            SimpleEffect effect = new SimpleEffect(groupIndex);
            effect.SetEffectPath(effectPath, effectId);
            effect.SetLayer(hostingLayer);
            // Config times are in milliseconds; for example, targetPos_lastTime 1500 becomes 1.5
            // s.
            effect.SetTime(GetInt("targetPos_lastTime") * 0.001f, GetInt("targetPos_waitTime") * 0.001f);
            VInt3 vInt3 = GetVInt3("targetPos_offsetPos");
            // In a flipped battle only the z offset changes sign; positions are in thousandths, so
            // frame x 2000 plus offset 500 gives 2.5.
            int posZ = battleProxy.IsFlipBattle() ? -vInt3.z : vInt3.z;
            effect.SetPos((posFrame.x + vInt3.x) * 0.001f, (posFrame.y + vInt3.y) * 0.001f, (posFrame.z + posZ) * 0.001f);

            if (GetBool("isChangeByParam"))
            {
                float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
                // fixTargetScale, given in thousandths, overrides the skill's effectScale; for
                // example, 500 gives 0.5 and a final scale of 1.5.
                if (currentEntityData.fixTargetScale.HasValue)
                {
                    effectScale = currentEntityData.fixTargetScale.Value * 0.001f;
                }
                if (effectScale != 0)
                {
                    float a = effectScale + 1;
                    effect.SetScale(a, a, a);
                }
            }

            effect.BindParent(effectNode);
            effect.Play();
            // 设置托管,延迟到指定时间后销毁
            EffectManager.Instance.AddHostingEffect(effect);

        }

        /// <summary>
        /// 显示起飞特效
        /// </summary>
        public void ShowFlyBeginEffect()
        {
            int effectId = GetInt("showFlyBeginEffectId", 0);
            // Without showFlyBeginEffectId nothing else here runs either: there is no rampart
            // notification and no launch sound.
            if (effectId == 0)
            {
                return;
            }
            int groupIndex = entityData.groupIndex;
            Transform effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);
            VInt3 posFrame = GetFrameTargetPos();
            bool isTop = GetBool("flyBeginIsTop");
            int hostingLayer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;

            string effectPath = UtilsPath.GetSkillEffect(effectId);
            SimpleEffect effect = new SimpleEffect(groupIndex);
            effect.SetEffectPath(effectPath, effectId);
            effect.SetLayer(hostingLayer);
            effect.SetTime(GetInt("flyBeginLastTime") * 0.001f, GetInt("flyBeginWaitTime") * 0.001f);
            VInt3 vInt3 = GetVInt3("flyBeginOffsetPos");
            int posZ = battleProxy.IsFlipBattle() ? -vInt3.z : vInt3.z;
            effect.SetPos((posFrame.x + vInt3.x) * 0.001f, (posFrame.y + vInt3.y) * 0.001f, (posFrame.z + posZ) * 0.001f);
            effect.BindParent(effectNode);
            effect.Play();
            // 设置托管,延迟到指定时间后销毁
            EffectManager.Instance.AddHostingEffect(effect);
            
            // A nonzero defenseId tells the UI to show the fly-rampart item for this group.
            int defenseId = currentEntityData.defenseId;
            if (defenseId != 0)
            {
                FlyRampartSkillData flyRampartSkillData = new FlyRampartSkillData();
                flyRampartSkillData.groupIndex = groupIndex;
                flyRampartSkillData.defenseId = defenseId;
                battleFacade.NotifyEvent(BattleDefine.BATTLE_UI_NOTIFY_EVENT_KEY.ShowFlyRampartSkillItem, flyRampartSkillData);
            }
            int soundId = GetInt(BattleDefine.SKILL_PARAM_KEY.flyBeginSoundId, 0);
            if (soundId != 0)
            {
                if (battlePvpProxy.IsPlaySound(groupIndex, soundId))CSSoundManager.Instance.PlaySkill(soundId);
            }
        }
        public override void UpdateLogic(int delta)
        {
            // IsCancel runs every tick, even while waiting, so a lost caster or a dead target ends
            // the entity before launch.
            if (IsCancel())
            {
                return;
            }
            if (isStopMove)
            {
                return;
            }
            // The delay counts down in tick deltas; for example, 250 with 100 ms ticks goes 150,
            // 50, -50 over three ticks, and movement starts on the fourth.
            if(delayFlyTime > 0)
            {
                delayFlyTime -= delta;
                return;
            }
            if (!isMoved)
            {
                UpdateMoveLogic(delta);
            }
            if(needUpdateChangeRotate)
            {
                if(targetForwardAngle != forwardAngle)
                {
                    // The angle snaps when the remaining gap is smaller than one step. With goal
                    // 90 and speed 15 it goes 0, 15 … 75, reaches 90 by a full step, and the next
                    // tick finds the angles equal and clears the flag.
                    if(Unity.Mathematics.math.abs(targetForwardAngle - forwardAngle) < Unity.Mathematics.math.abs(changeRotationSpeed))
                    {
                        forwardAngle = targetForwardAngle;
                        needUpdateChangeRotate = false;
                    }
                    else
                    {
                        forwardAngle += changeRotationSpeed;
                    }
                    rotationQuat = Quaternion.AngleAxis(forwardAngle, Vector3.up);
                    SetRotate();
                }
                else
                {
                    needUpdateChangeRotate = false;
                }
            }
        }

        /// <summary>
        /// Runs as the MoveToLockY callback when the target point is reached.
        /// </summary>
        public override void OnMoveComplete(BattleBaseAtkEntity entity)
        {
            isMoved = true;
            SetActive(false);
            ShowTargetPosEffect();
            //miss不触发对象攻击后续目标点
            if (isMiss)
            {
                return;
            }

            //移动到终点,触发攻击
            battleEventCtrl.OnAtkMoveComplete(this, entityData.relId, entityData.skillId, currentEntityData.targetPos,
                entityData.targetId, false, false);

            SetRemove(true);
        }

        /// <summary>
        /// Returns true once the entity is flagged for removal, after asking the proxy to drop it;
        /// UpdateLogic then does nothing more that tick.
        /// </summary>
        private bool IsCancel()
        {
            PersistentFlyAtkEntityData entityData = currentEntityData;
            if (!isMiss)
            {
                //触发该实体的怪物死亡,预计值
                if (relEntity == null)
                {
                    isMiss = true;
                    SetRemove(true);
                }

                if (!isMiss)
                {
                    // A locked target that is missing or dead ends the flight early as a miss.
                    if (entityData.targetId != 0)
                    {
                        BattleBaseEntity target = battleEntityProxy.GetEntity(entityData.targetId);
                        if (target == null)
                        {
                            isMiss = true;
                            SetRemove(true);
                        }
                        else if (target.IsState(BattleDefine.EntityState.die))
                        {
                            //攻击对象死亡,提前结束
                            isMiss = true;
                            SetRemove(true);
                        }
                    }
                }
            }
            //攻击实体删除
            if (isRemove)
            {
                battleEntityProxy.RemoveAtkEntity(this, true);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only sets the flag and hides the entity; removal from battleEntityProxy happens in
        /// IsCancel on the next UpdateLogic. Repeated calls with the same flag are ignored.
        /// </summary>
        public override void SetRemove(bool flag, bool force = false)
        {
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

        public bool IsFinish()
        {
            return isRemove || isMiss || isMoved;
        }

        private long OnLifeChangeEvent(BattleEventCallParam param, int eventType)
        {
            // Non-positive values return 0 and never trigger the launch.
            if (param.value <= 0)
            {
                return 0;
            }
            if (isStopMove)
            {
                // The ratio is in integer percent: value 300 of max 1000 gives 30, which launches
                // when lifePercent is above 30. It fires only once because isStopMove is cleared
                // below.
                if (IntMath.Divide(param.value.Value * 100L, param.maxValue.Value) < lifePercent)
                {
                    // Announces the launch with the stored target point before movement starts.
                    battleEventCtrl.OnAtkEntityMoveBegin(this, entityData.relId, entityData.skill.skillId, stopMoveTargetPos, entityData.isEnergyAtk);

                    VInt3 targetPos = stopMoveTargetPos;
                    // With a locked target the render rotation also aims at the target point;
                    // without one the entity simply moves when a point exists.
                    if (entityData.targetId != 0)
                    {
                        MoveToLockY(targetPos, OnMoveComplete);
                        isUpdateRenderRotate = true;
                        renderTargetRotatePos.Set(targetPos.x, targetPos.y, targetPos.z);
                    }
                    else
                    {
                        if (targetPos != null)
                        {
                            MoveToLockY(targetPos, OnMoveComplete);                            
                        }
                    }
                    // Clearing isStopMove lets UpdateLogic start the delay and the movement, and
                    // it blocks any later trigger.
                    isStopMove = false;

                    //起飞特效播放
                    ShowFlyBeginEffect();
                }
            }
            // Returns 1 for every positive value, whether or not a launch happened.
            return 1;
        }
    }
}
