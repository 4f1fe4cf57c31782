/*
 * Runs a pull-and-devour attack as a timed state machine. Create plays a stretched effect from
 * this entity to the target, gives the target buff 4050091, and fixes the pull vector and
 * distance. UpdateLogic then walks stick (200 ms), pull (250 ms) and devour (1300 ms). On leaving
 * stick it creates buff 4050092 carrying the pull data. On leaving pull it plays the devour
 * animation on the skill's derived fly entity. When devour ends it re-releases skill 40509 from
 * the releaser and flags removal. The next tick finishes the target and removes this entity.
 * Create must run before UpdateLogic, because it sets the state, timers, relEntity and pull
 * vector.
 */
using System.Collections.Generic;
using Game.Bussiness;

namespace Game.Bussiness
{
    public class BattlePullUnitAtkEntity : BattleBaseAtkEntity
    {
        private enum PullState
        {
            stick = 1, //抓住 不动 刚被拉
            pull, //拉扯
            devour, //吞吃
        }

        public SkillRelTransParam inputParams;

        //技能配置中的实体数据
        private PullUnitEntityData currentEntityData = null;
        /// <summary>
        /// Releasing entity, looked up once in Create and reused when devour ends to re-release
        /// skill 40509.
        /// </summary>
        private BattleBaseEntity relEntity;
        private int effectId = 0; // 特效id
        /// <summary>
        /// Starts at -1 and becomes 1 when the target lies at a smaller x than the start position;
        /// it is passed to PlayVenomAnim.
        /// </summary>
        private int animFlip = 0; // 动画播放方向
        private VInt3 lineAttackForward; // 线性攻击面向
        private int distance = 0; // 拉扯距离
        private PullState pullState;
        /// <summary>
        /// Millisecond countdown shared by the stick and pull phases; attackTimeCount is used only
        /// for devour.
        /// </summary>
        int timeCount = 0; // 计时
        int attackTimeCount = 0; // 吞吃的计时

        public BattlePullUnitAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            // The `as` cast yields null for any other data type, and Create reads beginPos from it
            // without a check.
            currentEntityData = entityData as PullUnitEntityData;

            isRemove = false;
        }

        protected override void __delete()
        {
            base.__delete();
        }

        public override void Create()
        {
            //创建模型
            CreateObject();

            VInt3 curPos = currentEntityData.beginPos;
            InitPos(curPos.x, curPos.y, curPos.z);

            relEntity = battleEntityProxy.GetEntity(entityData.relId);
            BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);

            PlayEffect(this, targetEntity);

            BuffBase.Create(4050091, targetEntity);

            VInt3 targetPos = targetEntity.GetPos();
            animFlip = -1;
            // The pull point sits 1200 units from beginPos toward the target's side. For example,
            // beginPos.x 5000 and target x 2000 give a pull point at x 3800 and animFlip 1.
            if (targetPos.x < curPos.x) // 单位在右侧
            {
                animFlip = 1;
                curPos.x = curPos.x - 1200;
            }
            else
            {
                curPos.x = curPos.x + 1200;
            }

            // The vector points from the target to the pull point. Its length uses only x and z,
            // so height differences do not lengthen the pull; with equal z in the example above,
            // distance is 1800.
            lineAttackForward = curPos - targetPos;
            distance = IntMath.Sqrt(lineAttackForward.x * lineAttackForward.x + lineAttackForward.z * lineAttackForward.z);

            // The first pull starts only after this 200 ms stick wait.
            pullState = PullState.stick;
            timeCount = 200;
            attackTimeCount = 0;

            PrintUtils.LogColorFormat("拉扯单位攻击实体 {0}", entityData.id);
        }

        //创建模型
        private void CreateObject()
        {
            BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);

            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                gameObject.name = string.Format("拉扯单位攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
            }
        }

        // 播放特效
        private void PlayEffect(BattlePullUnitAtkEntity bindEntity, BattleBaseEntity targetEntity)
        {
            // Effect settings come from the entity's key-value config; offsets and lengths are
            // stored in thousandths and converted by 0.001 below.
            effectId = GetInt("effectId", 0);
            bool isTop = GetBool("isTop");
            int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3; //最上层和最下层
            string abPath = UtilsPath.GetSkillEffect(effectId);

            int groupIndex = entityData.groupIndex;

            var unitEffect = new UnitEffect(groupIndex);
            unitEffect.BindStaticEntity(bindEntity); //绑定自身实体
            unitEffect.SetIsTop(isTop); //配置中是否上层
            unitEffect.SetIsBottom(GetBool("isBottom")); //配置中是否下层
            unitEffect.SetEffectPath(abPath, effectId); //设置资源路经
            unitEffect.BindStaticTargetEntity(targetEntity); //绑定目标实体

            //设置缩放信息
            float scaleX = 1, scaleY = 1, scaleZ = 1;

            //设置偏移信息
            VInt3 offsetPos = GetVInt3("offsetPos");
            float x = offsetPos.x * 0.001f;
            float y = offsetPos.y * 0.001f;
            float z = offsetPos.z * 0.001f;

            // The z offset is mirrored in a flipped battle, or for a PVP-flipped group whose
            // effect bone is the forward bone, so the effect leaves from the visible front.
            if (battleProxy.IsFlipBattle())
            {
                z = -z;
            }
            else if (battleProxy.IsPvpFlipEntity(groupIndex) && GetInt("boneType", 0) == (int)BattleDefine.BoneNameToType.forward)
            {
                //对敌的怪物 正面攻击时 后面红方使用蓝方的表现 所以这里要纠正特效发射的位置
                z = -z;
            }

            unitEffect.SetPos(x, y, z); //设置位置

            //配置中是否需要转向
            if (GetBool("isRotate") == true)
            {
                // Yaw is computed on the XZ plane from this entity toward the target. A zero
                // direction falls back to +z so LookRotation never receives a zero vector, and
                // flipped PVP groups turn a further 180 degrees.
                System.Action<object> updateRotate = (obj) =>
                {
                    UnityEngine.Vector3 forward = new UnityEngine.Vector3(0f, 0f, 1f);
                    VInt3 selfPos = unitEffect.staticEntity.GetPos();
                    VInt3 lookPos = unitEffect.staticTargetEntity.GetPos();
                    forward.x = lookPos.x - selfPos.x;
                    forward.z = lookPos.z - selfPos.z;
                    if (forward.x == 0f && forward.z == 0f)
                    {
                        forward.z = 1f;
                    }

                    float angleY = UnityEngine.Quaternion.LookRotation(forward).eulerAngles.y;
                    if (battleProxy.IsPvpFlipEntity(groupIndex))
                    {
                        angleY += 180f;
                    }

                    unitEffect.SetRotate(null, angleY, null);
                };

                // Runs once immediately so the first frame is already aimed, and is also passed to
                // unitEffect.AddTimer.
                updateRotate(null);
                unitEffect.AddTimer(0, 0, updateRotate);
            }

            //计算发射器与目标的距离比例
            VInt3 beginPos = unitEffect.staticEntity.GetPos();

            VInt3 direction = unitEffect.staticTargetEntity.GetPos() - beginPos;
            int distance = IntMath.Sqrt(direction.x * direction.x + direction.z * direction.z);
            // The effect is stretched along z by horizontal distance over 3300. A 6600-unit gap
            // gives a z scale of 2.0.
            unitEffect.SetScale(1, 1, distance / 3300.0f);

            //是否需要用技能参数改变缩放
            if (GetBool("isChangeByParam") == true)
            {
                //获取技能参数的特效缩放值
                float effectScaleX = entityData.skill.GetSkillParamsFloat("effectScaleX");
                float effectScaleY = entityData.skill.GetSkillParamsFloat("effectScaleY");
                float effectScaleZ = entityData.skill.GetSkillParamsFloat("effectScaleZ");

                //获取技能参数的特效等比例缩放值
                float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");

                //计算最终的结果
                if (effectScaleX != 0)
                {
                    scaleX += effectScaleX;
                }

                if (effectScaleY != 0)
                {
                    scaleY += effectScaleY;
                }

                if (effectScaleZ != 0)
                {
                    scaleZ += effectScaleZ;
                }

                // Parameters add to the base of 1 rather than multiply. For example, effectScale
                // 0.5 with effectScaleZ 0.2 gives (1.5, 1.5, 1.7).
                if (effectScale != 0)
                {
                    scaleX += effectScale;
                    scaleY += effectScale;
                    scaleZ += effectScale;
                }

                //不等于1说明有需要变化的 设置下
                if (scaleX != 1 || scaleY != 1 || scaleZ != 1)
                {
                    // This call comes after the distance-based SetScale, so when any axis differs
                    // from 1 these values are the last scale set; if every parameter is 0, the
                    // distance stretch stands.
                    unitEffect.SetScale(scaleX, scaleY, scaleZ);
                }
            }


            //设置特效骨骼信息
            unitEffect.SetBone(GetInt("boneType", 0), GetBool("isBreakBone"));

            //设置特效的显示时间
            int timeWaitDestroy = 0;
            int timeShow = GetInt("effectLength", 0);
            // The wait-before-destroy time is fixed at 0; only effectLength, in milliseconds, sets
            // how long the effect shows.
            unitEffect.SetTime(timeShow * 0.001f, timeWaitDestroy * 0.001f);

            //设置层级关系
            unitEffect.SetLayer(layer);

            //绑定到实体
            unitEffect.BindEntity(bindEntity);
            // The effect is registered on this entity as well as bound to it.
            bindEntity.AddEffect(unitEffect);

            //播放
            unitEffect.Play();
        }

        public override void UpdateLogic(int delta)
        {
            //如果可以移除 就判定下 如果不是死了 强制判死
            if (isRemove == true)
            {
                // Cleanup runs one tick after devour sets isRemove. If the target still exists,
                // buff 4050091 is flagged for removal and buff 210000 is created on it, and an
                // error is logged with its hp.
                BattleBaseEntity targetEnt = battleEntityProxy.GetEntity(entityData.targetId);
                if (targetEnt != null)
                {
                    var hp = targetEnt.GetAttr(BattleDefine.Attr.hp);
                    PrintUtils.LogErrorFormat("怪物变小了，还没死，强制死亡 baseId {0} curHp {1}", targetEnt.entityData.baseId, hp);

                    var hugeBuffLife = targetEnt.GetBuffById(4050091);
                    if(hugeBuffLife != null) {
                        hugeBuffLife.SetRemove(true);
                    }

                    BuffBase.Create(210000, targetEnt);
                }

                // The early return keeps the phase logic from running on a removed entity.
                battleEntityProxy.RemoveAtkEntity(this, true);
                return;
            }

            //如果是被吃在这里面等待拉伸
            if (pullState == PullState.stick)
            {
                // Overshoot is not carried over: when the countdown passes zero, the next phase
                // starts from a fresh 250 rather than 250 plus the negative remainder.
                timeCount -= delta;
                if (timeCount <= 0)
                {
                    BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
                    if (targetEntity != null)
                    {
                        var data = new Dictionary<string, System.Object>
                        {
                            { "value", distance },
                            { "isStopMove", true },
                            { "jumpTime", GetInt("pullTime") },
                            { "forward", lineAttackForward }
                        };

                        // Buff 4050092 receives the pull distance, a stop-move flag, the
                        // configured pullTime and the pull vector from Create. The state still
                        // advances when the target is gone; only the buff is skipped.
                        BuffBase.Create(4050092, targetEntity, data);
                    }

                    pullState = PullState.pull;
                    timeCount = 250;
                }
            }
            else if (pullState == PullState.pull)
            {
                timeCount -= delta;
                if (timeCount <= 0)
                {
                    // The animation plays only when the skill's derived entity is a
                    // BattleFlyAtkEntity; otherwise the phase still moves on to devour.
                    var entity = entityData.skill.GetDeriveEntity();
                    if (entity != null)
                    {
                        var flyEntity = entity as BattleFlyAtkEntity;
                        if (flyEntity != null)
                        {
                            var animName = GetString("devourAnimName");
                            flyEntity.PlayVenomAnim(animName, false, false, animFlip);
                        }
                    }

                    pullState = PullState.devour;
                    this.attackTimeCount = 1300;
                }
            }
            else if (pullState == PullState.devour)
            {
                attackTimeCount -= delta;
                if (attackTimeCount <= 0)
                {
                    if (relEntity != null)
                    {
                        // The releaser re-releases skill 40509 at a copy of beginPos, targeting
                        // its own id. Nothing is released if relEntity or that skill is missing,
                        // but removal is flagged either way.
                        var skill = relEntity.GetSkillById(40509);
                        if (skill != null)
                        {
                            skill.SetCanRel(true); // 设置可释放
                            skill.SetBeginPos(CloneUtils.Copytab(currentEntityData.beginPos));
                            skill.Release(new List<int> { relEntity.entityData.id });
                        }
                    }

                    isRemove = true;
                }
            }
        }
    }
}
