/*
 * Runs a fire-pillar skill attack that stands on a target, hits in two shapes on a timer, and can
 * hop to new targets. Create reads skill parameters, has CalAttackCount split the total hit count
 * into a main phase and sweep phases with their durations, builds the search ranges, may spawn a
 * helper entity in front of the target as the anchor, and then plays the pillar effect. Each
 * UpdateLogic tick advances the audio, hide and lifetime timers and fires AABBAttack and then
 * TopAttack whenever the interval elapses. When the target is gone or the phase time runs out, it
 * calls StartSweepToNewTarget, and UpdateSweep then moves the pillar while attacking with sweep
 * factors. SetRemove starts a hide animation, and the entity marks itself removed once
 * hideAnimDuration has passed.
 */
using System.Collections.Generic;
using Game.BussinessData;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
	public class BattleFirePillarAtkEntity : BattleBaseAtkEntity
	{
		/// <summary>
		/// Sound id for the looping pillar sound; UpdateLogic starts it with this id, and SetRemove
		/// and __delete stop it with the same id.
		/// </summary>
		private int fireAudioId = 8003705;
		/// <summary>
		/// Handle of the looping sound. Default means nothing is playing, which SetRemove and
		/// __delete check so the sound is stopped only once.
		/// </summary>
		private long loopSoundPlayer;
		/// <summary>
		/// Set once the start delay has elapsed, whether or not the sound was allowed to play, so
		/// the delay is never counted twice.
		/// </summary>
		private bool isCreateAudio;
		private int fireDelayTime = 200; // 持续200毫秒后音效才会生效

		/// <summary>
		/// Main pillar UnitEffect from PlayEffect. It is added to the caster's effects, so teardown
		/// goes through the caster when there is one.
		/// </summary>
		private UnitEffect firePillarEffect;
		/// <summary>
		/// True from the first SetRemove call on; later SetRemove calls return early, and
		/// UpdateLogic counts hideDelayTime while it holds.
		/// </summary>
		private bool isPlayingHide;
		/// <summary>
		/// Milliseconds of hide animation before isRemove is set. When there is no sweep it is also
		/// added to effectLastTime, so the effect outlives the attack by this much.
		/// </summary>
		private int hideAnimDuration = 300;
		private int hideDelayTime;

		/// <summary>
		/// Caster resolved from relId. IsCancel ends the entity when it is null, which lets the
		/// attack methods read its position.
		/// </summary>
		private BattleHeroEntity relEntity;
		/// <summary>
		/// Entity the pillar currently tracks; it may be the helper empty entity spawned in front
		/// of the real target.
		/// </summary>
		private IEntityAble targetEntity;
		public ActionFirePillarAttack skillTreeAction;
		/// <summary>
		/// Static scratch vectors are shared by every instance and overwritten on use, so their
		/// values only hold inside one call.
		/// </summary>
		private static VInt3 trackAttackForward = VInt3.Pop();
		private static VInt3 pillarPos = VInt3.Pop();
		/// <summary>
		/// Read once in Create; it switches the redDoomCount and boomCountArg choices, the fireFix
		/// table, and the top radius and scale formulas.
		/// </summary>
		private bool isRedGodzilla;

		// 攻击逻辑
		private int initAttackCount; // 初始攻击次数
		/// <summary>
		/// Counts TopAttack calls over the whole life; every fireFixParams[0]-th call grows the
		/// scales and widths.
		/// </summary>
		private int fireBoomCount; // 伤害引爆次数
		/// <summary>
		/// Accumulated pillar and bullet scale factors. They grow without a cap, and only the
		/// copies clamped in TopAttack reach the effects.
		/// </summary>
		private float fireScale = 1;
		private float fireBoomScale = 1;
		/// <summary>
		/// Bonus damage percent grown by fireFix up to its limit. Hits carry this field, not
		/// TopAttack's local of the same name.
		/// </summary>
		private int fireExtraDmgPer;
		/// <summary>
		/// Lifetime clock compared with maxLastingTime. It only advances while not sweeping, so
		/// travel time between targets extends the life.
		/// </summary>
		private int timeCount;
		/// <summary>
		/// Time spent in the current attack phase. Attacks stop once it passes attackDurationMax,
		/// and reaching that value also triggers the next sweep.
		/// </summary>
		private int attackDuration;
		private int attackDurationMax;

		/// <summary>
		/// Hits per normal sweep phase; the hits left after the main phase are split into groups of
		/// this size.
		/// </summary>
		private int sweepInitAttackCount = 7;
		/// <summary>
		/// Loaded from the sweepLastingTime skill parameter; it becomes attackInterval after every
		/// sweep.
		/// </summary>
		private int attackSweepInterval; // 转火攻击间隔
		private int sweepNormalTime; // 常规转火持续时间
		private int sweepLastTime; // 尾斩持续时间
		private int deltaWidth;
		private int deltaTopWidth;
		/// <summary>
		/// Ratios per target count from the first row of constant table entry 153; index n-1
		/// applies when a top hit finds n targets.
		/// </summary>
		private List<int> dicTargetNumFinalDmgRatio;

		/// <summary>
		/// Cap on the total hit count passed to CalAttackCount.
		/// </summary>
		private int atkBoomCountLimit = 50; // 攻击总次数上限
		/// <summary>
		/// Number of sweeps allowed; CalAttackCount adds one for a tail sweep when the hits don't
		/// divide evenly.
		/// </summary>
		private int maxSweepCount; // 转火总次数
		private int lastAttackCount; // 尾斩时的起点攻击次数
		private int curSweepCount; // 当前转火次数

		/// <summary>
		/// Main-phase interval; CalAttackCount multiplies it by the initial count to get that
		/// phase's length.
		/// </summary>
		private int attackMainInterval = 300; // 主攻击间隔
		/// <summary>
		/// Attack period while moving between targets; UpdateSweep compares against it with a
		/// strict greater-than.
		/// </summary>
		private int sweepAttackInterval = 400; // 转火阶段攻击间隔

		private int sweepAttackTimeCount;
		private int attackTimeCount;
		/// <summary>
		/// Current main-phase period: attackMainInterval at first, then attackSweepInterval after
		/// each sweep.
		/// </summary>
		private int attackInterval;
		/// <summary>
		/// True only while the pillar travels to a sweep target; UpdateLogic hands the whole tick
		/// to UpdateSweep then.
		/// </summary>
		private bool isSweeping;
		/// <summary>
		/// Horizontal direction stored as x and z. It starts as the cast direction and is re-aimed
		/// from the caster to the pillar while sweeping.
		/// </summary>
		private VInt2 attackForward;


		/// <summary>
		/// Entity the sweep travels to. Its live position is followed each tick, and it becomes
		/// targetEntity on arrival.
		/// </summary>
		private IEntityAble sweepTargetEntity;
		private VInt3 sweepTargetPos; // 转火目标位置


		// 攻击距离 
		private int topRadius;
		/// <summary>
		/// Circle hit around the pillar; TopAttack recomputes its radius on every call.
		/// </summary>
		private RangeInfo topRange;
		/// <summary>
		/// Rectangle from the caster's offset point to the pillar; AABBAttack rewrites its height,
		/// offset and width on every call.
		/// </summary>
		private RangeInfo aabbRange;
		private RangeInfo sweepSearchRange; // 转火索敌范围

		private static VInt3 updateMoveLogic = VInt3.Pop();

		/// <summary>
		/// Latches true once the target is seen jumping; from then on the pillar stops following it
		/// until a sweep resets the flag.
		/// </summary>
		private bool isTargetJump;

		/// <summary>
		/// Set by CalAttackCount only when the total hit count exceeds 6.
		/// </summary>
		private bool canSweep; // 是否进行转火
		/// <summary>
		/// Total non-sweeping lifetime in milliseconds; reaching it starts the hide.
		/// </summary>
		private int maxLastingTime; // 最终持续时间
		/// <summary>
		/// Effect duration in milliseconds given to the pillar effect; it is set very large when
		/// sweeping so the effect is not timed out.
		/// </summary>
		private int effectLastTime; // 最终特效持续时间


		public BattleFirePillarAtkEntity(SkillEntityData entityData) : base(entityData)
		{
		}

		/// <summary>
		/// Tears down in order: marks the skill tree action's attack as completed, releases the
		/// pillar effect through the caster that holds it (or deletes it directly when there is no
		/// caster), deletes the bullet effect, stops any looping sound, and then runs the base
		/// teardown.
		/// </summary>
		protected override void __delete()
		{
			// 旋风斩不受别人打断
			if (skillTreeAction != null)
			{
				skillTreeAction.SetAttackCompleted();
				skillTreeAction = null;
			}

			// 火柱特效
			if (firePillarEffect != null)
			{
				if (relEntity != null)
				{
					relEntity.RemoveEffect(this.firePillarEffect);
				}
				else
				{
					this.firePillarEffect.DeleteMe();
				}
				this.firePillarEffect = null;
			}
            if (this.bulletEffect != null)
            {
                this.bulletEffect.DeleteMe();
                this.bulletEffect = null;
            }

			if (this.loopSoundPlayer != default)
			{
				CSSoundManager.Instance.StopSkill(this.loopSoundPlayer, fireAudioId);
				this.loopSoundPlayer = default;
			}

			base.__delete();
		}

		/// <summary>
		/// Resets every counter and tunable to its starting value. The order matters: isRedGodzilla
		/// and attackSweepInterval must be set before CalAttackCount reads them, and CalAttackCount
		/// must run before PlayEffect, because it sets effectLastTime.
		/// </summary>
		public override void Create()
		{
			relEntity = (BattleHeroEntity)battleEntityProxy.GetEntity(this.entityData.relId);
			isRedGodzilla = relEntity != null && relEntity.GetEntityData().isRedGodzilla;

			// 获取技能参数
			this.initAttackCount = GetInt("attackCount");
			sweepInitAttackCount = 7;
			atkBoomCountLimit = 50;
			this.fireBoomCount = 0;
			this.fireScale = 1f;
			this.fireBoomScale = 1f;
			this.fireExtraDmgPer = 0;
			this.timeCount = 0;
			this.attackDuration = 0;
			this.attackDurationMax = 0;
			this.attackMainInterval = 300;
			this.attackSweepInterval = GetInt("sweepLastingTime");
			this.sweepNormalTime = 0;
			this.sweepLastTime = 0;
			this.deltaWidth = 0;
			this.deltaTopWidth = 0;

			this.isCreateAudio = false;
			this.fireAudioId = 8003705;
			this.fireDelayTime = 200;
			dicTargetNumFinalDmgRatio = DT.BattleData.data_chess_const[153].GetArrayArrayInt()[0];

			this.maxSweepCount = GetInt("sweepCount");
			this.lastAttackCount = 0;
			this.curSweepCount = 0;
			this.sweepAttackTimeCount = 0;
			sweepAttackInterval = 400;
			this.attackTimeCount = 0;
			this.attackInterval = attackMainInterval;

			// Fills canSweep, attackDurationMax, maxSweepCount, maxLastingTime and effectLastTime
			// from the counts read above.
			CalAttackCount(this.initAttackCount, atkBoomCountLimit);

			this.isSweeping = false;

			// Starts aiming along the cast direction, keeping only the x and z components.
			this.attackForward = new VInt2(this.entityData.transInfo.dirX, this.entityData.transInfo.dirZ);

			//攻击范围
			RangeInfo aoeRange = this.entityData.skill.GetDmgRange();
			var extraParam = entityData.skill.GetBaseConfig().extra_param;
			// A nonzero 头部半径 value replaces half the damage width as the top circle radius;
			// TopAttack recomputes the radius anyway before each search.
			topRadius = ConfigUtils.GetParamInt(this.entityData.skill.GetBaseConfig().extra_param, "头部半径", 0);
			int baseRadius = IntMath.Divide(aoeRange.width, 2);
			if (topRadius != 0)
				baseRadius = topRadius;
			this.topRange = new RangeInfo()
			{
				type = RangeDefine.RangeType.circle,
				radius = baseRadius,
			};
			// Height and offset start at zero; AABBAttack fills them in from the caster-to-pillar
			// distance.
			this.aabbRange = new RangeInfo()
			{
				type = aoeRange.type,
				width = aoeRange.width,
				height = 0,
				offset = 0,
			};

			// 转火索敌范围（比常规攻击范围稍大）
			this.sweepSearchRange = TryGetRange("range");

			// Creates the host object and the bullet effect before the pillar is positioned.
			CreateObject();

			this.targetEntity = battleEntityProxy.GetEntity(this.entityData.targetId);
			this.isTargetJump = false;

			// 候场点创建
			VInt3 heroPos = relEntity.GetPos();
			VInt3 pillarBeginPos = null;
			VInt3 srcTargetPos = targetEntity.GetPos();
			// When this holds, a helper empty entity is placed 1100 units ahead on z and becomes
			// the target; targets with a longer rampart are used as they are.
			if (targetEntity.rampartLength <= 1) // 只有一格装甲时，直接使用相对坐标
			{
				pillarBeginPos = VInt3.Pop(srcTargetPos.x, srcTargetPos.y, srcTargetPos.z + 1100);
			}

			if (pillarBeginPos != null)
			{
				int groupIndex = this.entityData.groupIndex;
				EmptyAtkEntityData emptyAtkEntityData = new EmptyAtkEntityData
				{
					attr = EntityData.CreateAtkEntityAttr(),
					entityType = BattleDefine.EntityType.btree,
					id = battleEntityProxy.GetEntityUniqueId(groupIndex),
					//配置项
					group = relEntity.entityData.group,
					groupIndex = groupIndex,
					relId = this.entityData.relId,
					skill = this.entityData.skill,
					skillId = this.entityData.skillId,
					skillLev = this.entityData.skillLev,
					beginPos = pillarBeginPos,
					baseId = relEntity.entityData.baseId,
				};
				// The helper copies the skill and caster data, gets zero move speed so it stays
				// put, and is registered with the proxy before it replaces targetEntity and
				// targetId.
				var skillPillarEmptyAtkEntity = new BattleEmptyAtkEntity(emptyAtkEntityData);
				skillPillarEmptyAtkEntity.nodeParam = this.nodeParam;
				skillPillarEmptyAtkEntity.InitAttr("base_move_speed", 0);
				skillPillarEmptyAtkEntity.InitAttr("add_move_speed", 0);

				skillPillarEmptyAtkEntity.Create();
				//火柱实体生命周期控制
				skillPillarEmptyAtkEntity.SetRemove(true);

				// 注册创建的 empty 实体
				battleEntityProxy.AddAtkEntity(emptyAtkEntityData.id, skillPillarEmptyAtkEntity);

				// 释放自由形式技能的目标变为 empty 实体
				this.targetEntity = skillPillarEmptyAtkEntity;
				this.entityData.targetId = emptyAtkEntityData.id;
			}

			// Places the pillar on whichever target is now set: the helper or the original entity.
			VInt3 pillarRelPos = targetEntity.GetPos();
			InitPos(pillarRelPos.x, pillarRelPos.y, pillarRelPos.z); // 调整到动画表现的贴边行为
			// Runs last, since the effect binds to this entity and reads effectLastTime.
			PlayEffect();
		}

		/// <summary>
		/// Gets an empty host object and its transforms, then plays the bullet effect on the T-pose
		/// transform. The id comes from targetPosEffectId; when isChangeByParam is set, it is
		/// replaced first by the skill's own targetPosEffectId and then by a multi-effect id, each
		/// only when nonzero. An id of 0 plays nothing.
		/// </summary>
		private void CreateObject()
		{
			// 特效
			this.gameObject = null;
			bool isCreateGameObject = false;
			if (this.gameObject == null)
			{
				BattleUtils.GetEmptyBound(this.entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);
				isCreateGameObject = true;

			}
            //子弹表现
            int tmpEffectId = GetInt("targetPosEffectId");
            if (GetBool("isChangeByParam") && tmpEffectId != 0)
            {
                var targetPosEffectId = entityData.skill.GetSkillParamsInt("targetPosEffectId");
                if (targetPosEffectId != 0)
                {
                    tmpEffectId = targetPosEffectId;
                }
                var effectParamArr = entityData.skill.GetSkillParamsArrayInt("effectParam");
                if (effectParamArr != null)
                {
                    var mulId = BattleUtils.GetMulEffectIdByParam(effectParamArr, tmpEffectId);
                    if (mulId != 0)
                    {
                        tmpEffectId = mulId;
                    }
                }
            }
            if (isCreateGameObject && tmpEffectId != 0)
			{
				var layer = KvData.Layer.customLayer3;
				var uriPath = UtilsPath.GetSkillEffect(tmpEffectId);
				var isTop = false;

				// Resets the T-pose transform to identity rotation before the effect is parented
				// to it; PlayEffect's rotate timer turns the bullet effect afterwards.
				CustomUnityUtils.SetRotation(tposeTransform, 0.0f, 0.0f, 0.0f, 1.0f);

                this.bulletEffect = new BulletEffect(this.entityData.groupIndex);
                this.bulletEffect.SetIsTop(isTop);
                this.bulletEffect.SetEffectPath(uriPath, tmpEffectId);
                this.bulletEffect.SetLayer(layer);
                this.bulletEffect.BindParent(tposeTransform);
                this.bulletEffect.SetTime(0, 0.2f);
                this.bulletEffect.SetNeedFixPlayTime();

                this.bulletEffect.Play();
			}
			if (DebugUtils.IS_DEBUG)
			{
				this.gameObject.name = string.Format("火柱攻击实体:[释放ID:{0}][id:{1}]", this.entityData.relId, entityData.id);
			}
		}

		/// <summary>
		/// Timers run first and the cancel check second, so a hide that finishes this tick, or a
		/// missing caster, stops the entity before any attack reads the caster's position.
		/// </summary>
		public override void UpdateLogic(int delta)
		{

			if (!isCreateAudio)
			{
				// Counts fireDelayTime down once. With 33 ms ticks, for example, the sound is
				// tried on the seventh tick (200 - 7 * 33 = -31). IsPlaySound decides whether it
				// plays, but either way it is never tried again.
				fireDelayTime -= delta;
				if (fireDelayTime <= 0)
				{
					this.isCreateAudio = true;
					if (battlePvpProxy.IsPlaySound(entityData.groupIndex, fireAudioId))
					{
						this.loopSoundPlayer = CSSoundManager.Instance.PlaySkill(fireAudioId, true, false, false);
					}
				}
			}

			if (isPlayingHide)
			{
				// After SetRemove the hide animation gets hideAnimDuration ms; isRemove then makes
				// IsCancel remove the entity on this same tick.
				this.hideDelayTime += delta;
				if (this.hideDelayTime >= hideAnimDuration)
				{
					this.isRemove = true;
				}
			}

			if (!isSweeping)
			{
				// Lifetime is checked only outside a sweep; SetRemove starts the hide rather than
				// deleting at once, and later calls return early.
				this.timeCount += delta;

				if (this.timeCount >= maxLastingTime)
				{
					SetRemove(true);
				}
			}

			if (IsCancel())
			{
				// Removes the entity from the proxy and returns, so no attack runs after that.
				battleEntityProxy.RemoveAtkEntity(this, true);
				return;
			}

			if (isSweeping)
			{
				// While travelling, UpdateSweep owns movement and attacks; the main-phase timers
				// and the sweep trigger are skipped.
				UpdateSweep(delta);
				return;
			}

			attackTimeCount += delta;
			attackDuration += delta;

			if (!isTargetJump && targetEntity != null)
			{
				// Once true, this stays true until a sweep resets it, so a target that jumps once
				// is no longer followed.
				isTargetJump = targetEntity.IsState(BattleDefine.EntityState.jump);
			}

			if (targetEntity != null && !isTargetJump)
			{ // 执行追踪逻辑
				VInt3 pos = targetEntity.GetPos();
				// frameTargetPos is the point the pillar follows this tick.
				frameTargetPos.Set(pos.x, pos.y, pos.z);
			}

			// 常态逻辑（前半段）
			if (attackTimeCount >= attackInterval && attackDuration <= attackDurationMax)
			{
				// Subtracting the interval keeps the leftover time, so uneven ticks don't shift
				// the attack rhythm. AABBAttack runs before TopAttack, so its width and bonus
				// percent come from growth applied by earlier TopAttack calls.
				attackTimeCount -= attackInterval;

				AABBAttack(false);
				TopAttack(false);
			}


			// Sweeps are tried only if CalAttackCount enabled them and some remain. Once they are
			// used up, attacks stop after the phase ends, and maxLastingTime eventually starts the
			// hide.
			if (canSweep && curSweepCount < maxSweepCount)
			{
				bool toSweep = false;
				// 目标消失时开始转火
				if (targetEntity == null || !targetEntity.CanBeAttack())
				{
					toSweep = true;
				}
				// 攻击时间超过最大攻击时间时开始转火
				else if (attackDuration >= attackDurationMax)
				{
					toSweep = true;
				}

				if (toSweep)
				{
					// When no new target is found, this still uses up a sweep and restarts the
					// phase in place.
					StartSweepToNewTarget();
				}
			}
		}

		/// <summary>
		/// Hits enemies in a circle around the pillar, works out a bonus from attack speed, grows
		/// the pillar every set number of calls, and reports to the event controller before dealing
		/// damage. isSweep selects the table 152 factor instead of the top-attack flag and the
		/// per-count ratio.
		/// </summary>
		private void TopAttack(bool isSweep)
		{
			var skill = this.entityData.skill;
			var pos = GetPos(); // 火柱实体的顶面圆心坐标（避免图标不贴边）
			var skillRelTransInfo = new SkillRelTransInfo()
			{
				posX = pos.x,
				posY = pos.y,
				posZ = pos.z,
				dirX = attackForward.x,
				dirZ = attackForward.y
			};
			int maxCount = skill.GetAtkNum();
			BattleDefine.TargetPriorityType priority = BattleDefine.TargetPriorityType.keep;

			// The radius is half of the width plus deltaTopWidth, or comes from the configured top
			// radius when one is set. Example with topRadius 500 and deltaTopWidth 0: red gives
			// (1000 + 0) / 2 = 500; otherwise 1000 * 8 / 10 = 800, halved to 400.
			int topRadius = IntMath.Divide(entityData.skill.GetDmgRange().width + deltaTopWidth, 2);
			if (this.topRadius > 0)
			{
				if (isRedGodzilla)
				{
					topRadius = IntMath.Divide(this.topRadius * 2 + deltaTopWidth, 2);
				}
				else
				{
					topRadius = IntMath.Divide(IntMath.Divide(this.topRadius * 2 * 8, 10) + deltaTopWidth, 2); // 火柱数值调整为火柱顶面透明区域
				}
			}
			this.topRange.radius = topRadius;

			List<int> entityIdList = new List<int>();
			GeometrySkillSelector.SkillFindEntity(this, topRange, skill, skillRelTransInfo, entityIdList, maxCount, priority);

			// This local bonus only goes to OnAtkAllBefore; the hits below use the fireFix field
			// instead.
			int fireExtraDmgPer = 0;
			if (relEntity != null)
			{
				// 该火柱是拿攻速来计算火柱易引燃伤害提升百分比，并加成

				var fxParams = entityData.skill.GetSkillParamsArrayInt("atkSpeedToFireProbArg");
				// atkSpeedToFireProbArg needs three entries: [2] is the base bonus, [0] feeds
				// CalPctValue, and [1] caps the speed part.
				if (fxParams != null && fxParams.Count >= 3)
				{
					fireExtraDmgPer = fxParams[2];

					int extraPes = 40700;
					var curAtkSpeed = (int)relEntity.GetTotalAttr(BattleDefine.Attr.atk_speed, 0, extraPes);
					var baseAtkSpeed = (int)relEntity.GetBaseAttr(BattleDefine.Attr.atk_speed);
					// Percent change over base attack speed; base 100 and total 150, for example,
					// give (50 * 100) / 100 = 50. Only an increase adds to the bonus.
					var atkSpeedChangePer = IntMath.Divide((curAtkSpeed - baseAtkSpeed) * 100, baseAtkSpeed);
					if (atkSpeedChangePer > 0)
					{
						var speedPer = System.Math.Min(BattleHelper.CalPctValue(atkSpeedChangePer, fxParams[0]), fxParams[1]);

						fireExtraDmgPer = fireExtraDmgPer + speedPer;
					}
				}
			}

			// 内部计数达成一定次数后执行算值调整逻辑
			fireBoomCount++;
			// When the red table is present, it replaces the normal one for red casters.
			var fireFixParams = entityData.skill.GetSkillParamsArrayInt("fireFixArg");
			var fireFixRedParams = entityData.skill.GetSkillParamsArrayInt("redFireFixArg");
			if (isRedGodzilla && fireFixRedParams != null)
			{
				fireFixParams = fireFixRedParams;
			}

			// 调整逻辑：每 fireFixParams[0] 次调整一次
			if (fireFixParams != null && fireFixParams.Count >= 11 && fireBoomCount % fireFixParams[0] == 0)
			{
				// Needs at least 11 entries. Scales grow in thousandths: [1] = 100 adds 0.1 each
				// time, and [3] does the same for the bullet. [5] with cap [6] grows the damage
				// percent, [7] with cap [8] the AABB width, and [9] with cap [10] the top width.
				// With [0] = 5, this runs on the 5th, 10th and 15th calls.
				float fireAdd = fireFixParams[1] * 0.001f;
				float fireBoomAdd = fireFixParams[3] * 0.001f;
				int dmgPer = fireFixParams[5];
				// 调整规则 + 上限值
				int dmgPerLimit = fireFixParams[6];
				int deltaWidthAdd = fireFixParams[7];
				int deltaWidthAddLimit = fireFixParams[8];
				int deltaTopWidthAdd = fireFixParams[9];
				int deltaTopWidthAddLimit = fireFixParams[10];


				fireScale += fireAdd;
				fireBoomScale += fireBoomAdd;
				this.fireExtraDmgPer = System.Math.Min(this.fireExtraDmgPer + dmgPer, dmgPerLimit);

				deltaWidth = System.Math.Min(deltaWidth + deltaWidthAdd, deltaWidthAddLimit);
				deltaTopWidth = System.Math.Min(deltaTopWidth + deltaTopWidthAdd, deltaTopWidthAddLimit);

				// 调整后检查
				float fireScaleTmp = System.Math.Min(fireFixParams[2] * 0.001f, fireScale);
				float fireBoomScaleTmp = System.Math.Min(fireFixParams[4] * 0.001f, fireBoomScale);

				// 红色哥斯拉缩放固定比例
				if (!isRedGodzilla)
				{
					fireScaleTmp *= 0.8f;
					fireBoomScaleTmp *= 0.8f;
				}

				if (this.bulletEffect != null)
				{
					this.bulletEffect.SetScale(fireBoomScaleTmp, fireBoomScaleTmp, fireBoomScaleTmp);
				}
				if (this.firePillarEffect != null)
				{
					this.firePillarEffect.SetScale(fireScaleTmp, fireScaleTmp, fireScaleTmp);
				}
			}

			// Reported on every call, even when no target was found.
			battleEventCtrl.OnAtkAllBefore(entityData.relId, skill.skillId, entityIdList.Count, skillRelTransInfo, fireExtraDmgPer, fireBoomCount);

			// 搜寻目标结束
			if (entityIdList.Count == 0)
				return;

			var hitParam = new BattleHitParam()
			{
				skillId = skill.skillId,
				skillLev = entityData.skillLev,
				groupIndex = entityData.groupIndex,
				skillExtraDmgPer = this.fireExtraDmgPer, // 火易爆佣兵火强度提升百分比
                isEnergyAtk = entityData.isEnergyAtk,

			};
			hitParam.SetEntity(this);
			if (isSweep)
			{
				// Sweep hits take index 1 of constant table entry 152 as their final factor;
				// non-sweep top hits are flagged as top attacks instead.
				var dicSkillDmg = DT.BattleData.data_chess_const[152].GetArrayArrayInt()[0];
				hitParam.skillDmgFinalFactor = dicSkillDmg[1];
			}
			else
			{
				hitParam.isTopAttack = true;
			}

			// Ratios are per thousand. With 3 targets and entry [2] = 1200, targets that are
			// neither boss nor elite get 1000 + 200 = 1200, while bosses and elites stay at 1000.
			// An entry of 0, or more targets than there are entries, adds nothing.
			int baseFinalDmgRatio = 1000;
			int tmpFinalDmgRatioExtra = 0;
			if (dicTargetNumFinalDmgRatio != null && entityIdList.Count <= dicTargetNumFinalDmgRatio.Count)
			{
				int finalDmgRatioExtra = dicTargetNumFinalDmgRatio[entityIdList.Count - 1];
				if (finalDmgRatioExtra != 0)
				{
					tmpFinalDmgRatioExtra = finalDmgRatioExtra - 1000;
				}
			}

			foreach (int targetId in entityIdList)
			{
				// In a sweep, finalDmgRatio and dmgShow keep the values the hit parameter was
				// created with.
				if (!isSweep)
				{
					if (!FindEntityUtils.IsBossOrElite(battleEntityProxy.GetEntity(targetId)))
					{
						hitParam.finalDmgRatio = baseFinalDmgRatio + tmpFinalDmgRatioExtra;
						hitParam.dmgShow = BattleDefine.DmgShow.ice;
					}
					else
					{
						hitParam.finalDmgRatio = baseFinalDmgRatio;
						hitParam.dmgShow = BattleDefine.DmgShow.none;
					}
				}
				battleHitResultCtrl.HitResult(entityData.relId, targetId, BattleDefine.HitType.skill, hitParam);

				// Hit effect settings are read again for each target; every target gets the same
				// values.
				var hitEffectId = GetInt("hitEffectId");
				var hitBoneType = GetInt("hitBoneType");
				var hitIsBreakBone = GetBool("hitIsBreakBone");
				var hitEffectLastTime = GetInt("hitEffectLastTime");
				var hitAudioId = GetInt("hitAudioId");
				battleEffectCtrl.PlayHitEffect(entityData.relId, targetId, hitEffectId, hitBoneType, hitIsBreakBone, hitEffectLastTime, hitAudioId);
			}
		}

		/// <summary>
		/// Hits enemies in a rectangle that starts at the caster's offset point and points at the
		/// pillar. With topRadius 400 and the pillar 5000 away, the length is 4600, the height 4600
		/// and the offset 2300; at 2000 away the length is 1600, the height is raised to 2600, and
		/// the offset stays 800. The width is the damage width plus the deltaWidth grown by
		/// TopAttack.
		/// </summary>
		private void AABBAttack(bool isSweep)
		{
			var skill = this.entityData.skill;
			// relEntity is non-null here because UpdateLogic's IsCancel check runs first.
			var operatorHeroPos = relEntity.GetPos();
			var pos = GetPos(); // 火柱实体的顶面圆心坐标（避免图标不贴边）

			VInt3 offsetPos = GetVInt3("offsetPos");
			int newX = operatorHeroPos.x + offsetPos.x;
			int newY = operatorHeroPos.y + offsetPos.y;
			int newZ = operatorHeroPos.z + offsetPos.z;

			var skillRelTransInfo = new SkillRelTransInfo()
			{
				posX = newX,
				posY = newY,
				posZ = newZ,
				dirX = pos.x - newX,
				dirZ = pos.z - newZ
			};
			int maxCount = skill.GetAtkNum();
			BattleDefine.TargetPriorityType priority = BattleDefine.TargetPriorityType.keep;

			var dmgRange = entityData.skill.GetDmgRange();
			int dstDeltaX = pos.x - newX;
			int dstDeltaZ = pos.z - newZ;
			int dstDis = IntMath.Sqrt(dstDeltaX * dstDeltaX + dstDeltaZ * dstDeltaZ);
			// The top circle covers the pillar's end, so its radius is taken off the length when
			// the pillar is farther away than the radius.
			if (dstDis > topRange.radius)
				dstDis -= topRange.radius;
			aabbRange.height = System.Math.Max(2 * 1300, dstDis);
			aabbRange.offset = IntMath.Divide(dstDis, 2);
			aabbRange.width = dmgRange.width + deltaWidth;


			List<int> entityIdList = new List<int>();

			GeometrySkillSelector.SkillFindEntity(this, aabbRange, skill, skillRelTransInfo, entityIdList,
				maxCount, priority);

			// 搜寻目标结束
			if (entityIdList.Count == 0)
				return;

			var hitParam = new BattleHitParam()
			{
				skillId = skill.skillId,
				skillLev = entityData.skillLev,
				groupIndex = entityData.groupIndex,

				skillExtraDmgPer = fireExtraDmgPer, // 火易爆佣兵火强度提升百分比
                isEnergyAtk = entityData.isEnergyAtk
			};
			hitParam.SetEntity(this);

			// Index 2 of table entry 152 is the sweep factor and index 0 the normal one.
			var dicSkillDmg = DT.BattleData.data_chess_const[152].GetArrayArrayInt()[0];

			if (isSweep)
			{
				hitParam.skillDmgFinalFactor = dicSkillDmg[2];
			}
			else
			{
				hitParam.skillDmgFinalFactor = dicSkillDmg[0];
			}

			foreach (int targetId in entityIdList)
			{
				battleHitResultCtrl.HitResult(entityData.relId, targetId, BattleDefine.HitType.skill, hitParam);

				var hitBoneType = GetInt("hitBoneType");
				var hitIsBreakBone = GetBool("hitIsBreakBone");
				var hitEffectLastTime = GetInt("hitEffectLastTime");
				var hitAudioId = GetInt("hitAudioId");
				// Uses the fixed hit effect id 75510, not the hitEffectId parameter that TopAttack
				// reads.
				battleEffectCtrl.PlayHitEffect(entityData.relId, targetId, 75510, hitBoneType,
					hitIsBreakBone, hitEffectLastTime, hitAudioId);
			}
		}

		/// <summary>
		/// Searches around the pillar for one new enemy, excluding the current target, and starts
		/// travel toward it; for targets with rampartLength 1 or less it spawns a helper entity in
		/// front, as Create does. Each call uses one sweep, and the last one gets sweepLastTime.
		/// With no new enemy, it restarts the phase in place if the old target exists and removes
		/// the pillar otherwise. A pillar on grid 0 is removed without searching.
		/// </summary>
		private void StartSweepToNewTarget()
		{
			var skill = this.entityData.skill;
			// This local hides the static pillarPos scratch vector inside this method.
			var pillarPos = GetPos();

			var skillRelTransInfo = new SkillRelTransInfo()
			{
				posX = pillarPos.x,
				posY = pillarPos.y,
				posZ = pillarPos.z,
				dirX = attackForward.x,
				dirZ = attackForward.y
			};

			List<int> excludeEntityIds = null;
			if (targetEntity != null)
			{
				excludeEntityIds = new List<int> { targetEntity.GetEntityId() };
			}

			var atkNum = 1;
			var priority = BattleDefine.TargetPriorityType.random;

			if (entityData.skillId == 40700)
            {
				priority = BattleDefine.TargetPriorityType.spec_find_monster;
            }
			if (battleLevelProxy.PosToGrid(skillRelTransInfo.posX, skillRelTransInfo.posZ) == 0)
			{
				SetRemove(true);
				return;
			}

			List<int> entityIdList = new List<int>();
			GeometrySkillSelector.SkillFindEntity(this, sweepSearchRange, skill, skillRelTransInfo, entityIdList,
				atkNum, priority, BattleDefine.TargetType.none, 0, excludeEntityIds);

			if (entityIdList.Count > 0)
			{
				// 定位到新目标
				int targetId = entityIdList[0];
				// targetId is set to the found enemy and overwritten with the helper's id if a
				// helper is made.
				this.entityData.targetId = targetId;
				this.sweepTargetEntity = battleEntityProxy.GetEntity(targetId);

				// 候场点创建
				VInt3 heroPos = relEntity.GetPos();
				VInt3 sweepSrcTargetPos = this.sweepTargetEntity.GetPos();
				VInt3 pillarBeginPos = null;
				if (sweepTargetEntity.rampartLength <= 1) // 只有一格装甲时，直接使用相对坐标
				{
					pillarBeginPos = VInt3.Pop(sweepSrcTargetPos.x, sweepSrcTargetPos.y, sweepSrcTargetPos.z + 1100);
				}

				if (pillarBeginPos != null)
				{
					int groupIndex = this.entityData.groupIndex;
					EmptyAtkEntityData emptyAtkEntityData = new EmptyAtkEntityData
					{
						attr = EntityData.CreateAtkEntityAttr(),
						entityType = BattleDefine.EntityType.btree,
						id = battleEntityProxy.GetEntityUniqueId(groupIndex),
						//配置项
						group = relEntity.entityData.group,
						groupIndex = groupIndex,
						relId = this.entityData.relId,
						skill = this.entityData.skill,
						skillId = this.entityData.skillId,
						skillLev = this.entityData.skillLev,
						beginPos = pillarBeginPos,
						baseId = relEntity.entityData.baseId
					};
					var skillPillarEmptyAtkEntity = new BattleEmptyAtkEntity(emptyAtkEntityData);
					skillPillarEmptyAtkEntity.nodeParam = this.nodeParam;
					skillPillarEmptyAtkEntity.InitAttr("base_move_speed", 0);
					skillPillarEmptyAtkEntity.InitAttr("add_move_speed", 0);

					skillPillarEmptyAtkEntity.Create();
					//火柱实体生命周期控制
					skillPillarEmptyAtkEntity.SetRemove(true);

					// 注册创建的 empty 实体
					battleEntityProxy.AddAtkEntity(emptyAtkEntityData.id, skillPillarEmptyAtkEntity);

					// 释放自由形式技能的目标变为 empty 实体
					this.entityData.targetId = emptyAtkEntityData.id;
					this.sweepTargetEntity = skillPillarEmptyAtkEntity;
					
					// The travel goal is the helper's start point or the enemy's own position;
					// UpdateSweep then follows the live position of sweepTargetEntity.
					this.sweepTargetPos.Set(pillarBeginPos.x, pillarBeginPos.y, pillarBeginPos.z);
				}
				else
				{
					this.sweepTargetPos.Set(sweepSrcTargetPos.x, sweepSrcTargetPos.y, sweepSrcTargetPos.z);
				}

				// Resets the phase timers so the phase that starts on arrival gets its full
				// duration; attackDuration does not grow during travel.
				curSweepCount++;
				isSweeping = true;
				isTargetJump = false;
				if (curSweepCount == maxSweepCount)
				{
					attackDurationMax = sweepLastTime;
				}
				else
				{
					attackDurationMax = sweepNormalTime;
				}
				attackInterval = attackSweepInterval;
				attackTimeCount = 0;
				attackDuration = 0;
			}
			else
			{
				// 范围内没有新目标时，直接在原位置持续攻击
				if (targetEntity != null)
				{
					// The sweep is counted even without a move, so repeated empty searches still
					// use up the sweeps and stop further tries.
					curSweepCount++;
					if (curSweepCount == maxSweepCount)
					{
						attackDurationMax = sweepLastTime;
					}
					else
					{
						attackDurationMax = sweepNormalTime;
					}
					attackInterval = attackSweepInterval;
					attackTimeCount = 0;
					attackDuration = 0;
				}
				else
				{
					SetRemove(true);
				}
			}
		}

		/// <summary>
		/// Moves the pillar toward the sweep target at sweepSpeed units per second, snapping to it
		/// when within one step, and fires sweep attacks on their own timer along the way. For
		/// example, sweepSpeed 3000 and a 33 ms tick give 3000 * 33 / 1000 = 99 units per tick.
		/// </summary>
		private void UpdateSweep(int delta)
		{
			sweepAttackTimeCount += delta;

			// 实时目标
			if (sweepTargetEntity != null)
			{
				VInt3 realSweepTargetPos = sweepTargetEntity.GetPos();
				sweepTargetPos.Set(realSweepTargetPos.x, realSweepTargetPos.y, realSweepTargetPos.z);
			}


			var enPos = GetPos();
			int deltaX = sweepTargetPos.x - enPos.x;
			int deltaZ = sweepTargetPos.z - enPos.z;
			int dis = IntMath.Sqrt(deltaX * deltaX + deltaZ * deltaZ);
			int moveSpeed = IntMath.Divide(GetInt("sweepSpeed") * delta, 1000);

			if (dis <= moveSpeed)
			{
				// 到达目标
				pillarPos.Set(sweepTargetPos.x, sweepTargetPos.y, sweepTargetPos.z);
				// Arrival hands tracking to the sweep target and returns control to UpdateLogic's
				// main phase.
				targetEntity = sweepTargetEntity;
				isSweeping = false;
				sweepAttackTimeCount = 0;
			}
			else
			{
				// 移动
				updateMoveLogic.Set(deltaX, 0, deltaZ);
				// Steps from lastPos by a vector of length moveSpeed toward the goal; the result
				// goes into the shared pillarPos scratch vector.
				VInt3.Add(this.lastPos, updateMoveLogic.NormalizeTo(moveSpeed), pillarPos);
			}
			// Keeps the pillar's current height and moves it only in x and z.
			frameTargetPos.Set(pillarPos.x, enPos.y, pillarPos.z);

			var atkerPos = relEntity.GetPos();
			// Aims from the caster to the pillar, so the next TopAttack searches along that line.
			attackForward.Set(pillarPos.x - atkerPos.x, pillarPos.z - atkerPos.z);


			// 每隔一段时间造成AABB & 顶部范围伤害
			if (sweepAttackTimeCount > sweepAttackInterval)
			{
				// Keeps the leftover time as the main phase does; the sweep timer is reset to 0 on
				// arrival.
				sweepAttackTimeCount -= sweepAttackInterval;

				AABBAttack(true);
				TopAttack(true);
			}
		}

		/// <summary>
		/// Starts the hide instead of removing at once: stops the loop sound, plays the hide
		/// animation on both effects (or enables the bullet's GPU controller when it has no
		/// animator), and leaves UpdateLogic to set isRemove after hideAnimDuration. flag and force
		/// are not read, and only the first call has an effect.
		/// </summary>
		public override void SetRemove(bool flag, bool force = false)
		{
			if (isPlayingHide)
			{
				return;
			}

			if (this.loopSoundPlayer != default)
			{
				CSSoundManager.Instance.StopSkill(this.loopSoundPlayer, fireAudioId);
				this.loopSoundPlayer = default;
			}

			this.isPlayingHide = true;
			this.hideDelayTime = 0;
			if (this.firePillarEffect != null && this.firePillarEffect.animator != null)
			{
				this.firePillarEffect.animator.Play("hide");
			}

            if (bulletEffect != null)
            {
                if (this.bulletEffect.animator != null)
                {
                    this.bulletEffect.animator.Play("hide");
                }
				else if (this.bulletEffect.gpuCtrl != null)
                {
					this.bulletEffect.gpuCtrl.enabled = true;
				}
			}
		}

		/// <summary>
		/// True once the hide has finished or the caster was not found; UpdateLogic then removes
		/// the entity from the proxy.
		/// </summary>
		private bool IsCancel()
		{
			if (isRemove)
				return true;

			if (relEntity == null)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds the main pillar effect, bound from the caster to this entity and offset by
		/// offsetPos. It can turn on each timer tick to face the target and stretch along z to the
		/// distance. It is then scaled, timed with effectLastTime and added to the caster.
		/// </summary>
		private void PlayEffect()
		{
			var effectId = GetInt("effectId");

			if (GetBool("isChangeByParam"))
			{
				var flyEffectId = entityData.skill.GetSkillParamsInt("flyEffectId");
				if (flyEffectId != 0)
				{
					effectId = flyEffectId;
				}
				var effectParamArr = entityData.skill.GetSkillParamsArrayInt("effectParam");
				if (effectParamArr != null)
				{
					var mulId = BattleUtils.GetMulEffectIdByParam(effectParamArr, effectId);
					if (mulId != 0)
					{
						effectId = mulId;
					}
				}
			}

			var layer = GetBool("isTop") ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
			var uriPath = UtilsPath.GetSkillEffect(effectId);

			int groupIndex = entityData.groupIndex;
			UnitEffect unitEffect = new UnitEffect(groupIndex);
			unitEffect.BindStaticEntity(relEntity);
			unitEffect.BindStaticTargetEntity(this);
			unitEffect.SetIsTop(GetBool("isTop"));
			unitEffect.SetIsBottom(GetBool("isBottom"));
			unitEffect.SetEffectPath(uriPath, effectId);

			float scaleX = 1.0f;
			float scaleY = 1.0f;
			float scaleZ = 1.0f;

			// offsetPos is in thousandths of a unit, so z 1500 becomes 1.5. It is mirrored on z in
			// flipped battles, or for flipped PvP groups with boneType 4.
			float posX = GetVInt3("offsetPos").x * 0.001f;
			float posY = GetVInt3("offsetPos").y * 0.001f;
			float posZ = GetVInt3("offsetPos").z * 0.001f;

			if (battleProxy.IsFlipBattle())
			{
				posZ = -posZ;
			}
			else if (battleProxy.IsPvpFlipEntity(groupIndex) && GetInt("boneType") == 4)
			{
				posZ = -posZ;
			}
			unitEffect.SetPos(posX, posY, posZ);

			if (GetBool("isRotate"))
			{
				// UpdateRotate is applied once right away and again on each timer tick.
				UpdateRotate(null); // 设置时立刻会自动调用一次
				unitEffect.AddTimer(0, 0, UpdateRotate);
				void UpdateRotate(object obj)
				{
					Vector3 forwardPos = new Vector3(0, 0, 1);

					var heroPos = unitEffect.staticEntity.GetPos();
					// Turns the offset back into world units to compare with positions; the target
					// z is moved by 300 before the yaw is taken.
					float heroEffectPosX = heroPos.x + posX * 1000;
					float heroEffectPosZ = heroPos.z + posZ * 1000;

					VInt3 srcTargetPos = null;
					if (isSweeping)
					{
						// While sweeping, the pillar faces renderPos rather than the target
						// entity.
						srcTargetPos = renderPos;
					}
					else
					{
						srcTargetPos = unitEffect.staticTargetEntity.GetPos();
					}

					forwardPos.x = srcTargetPos.x - heroEffectPosX;
					forwardPos.z = srcTargetPos.z - heroEffectPosZ - 300;
					float angle = Quaternion.LookRotation(forwardPos).eulerAngles.y;

					if (battleProxy.IsPvpFlipEntity(groupIndex))
					{
						// Flipped PvP groups turn the yaw by 180 degrees.
						angle += 180;
					}

					unitEffect.SetRotate(null, angle);

					if (bulletEffect != null)
                    {
						bulletEffect.SetRotate(null, angle);
                    }
				}
			}

			var skill = this.entityData.skill;
			var extraParam = skill.GetBaseConfig().extra_param;
			// Applies only when 特效缩放Z is set to 距离, and, if 特定特效ID is given, only when it equals
			// effectId.
			if (extraParam != null && extraParam.TryGetValue("特效缩放Z", out var zScaleV) && zScaleV.GetString() == "距离")
			{
				bool isOK = true;
				if (extraParam.TryGetValue("特定特效ID", out var effectIdV))
				{
					isOK = GetInt("effectId") == effectIdV.GetInt();
				}

				if (isOK)
				{
					UpdateZScale(null);
					unitEffect.AddTimer(0, 0, UpdateZScale);
					void UpdateZScale(object obj)
					{
						// 火柱实体前方没有单位时，只播延长的那部分特效，火柱实体前的特效做这样的处理
						if (unitEffect.staticEntity != null) // 该判断是为了处理出生时主角已经死亡的情况
						{
							var heroPos = unitEffect.staticEntity.GetPos();
							float heroEffectPosX = heroPos.x + posX * 1000;
							float heroEffectPosZ = heroPos.z + posZ * 1000;

							var srcTargetPos = unitEffect.staticTargetEntity.GetPos();
							if (extraParam.TryGetValue("特效长度", out var lenghV))
							{
								float baseLength = lenghV.GetInt();
								// scaleZ is the distance from the caster's effect point to the
								// pillar divided by 特效长度; 6000 over 3000, for example, gives 2.
								// This changes the captured scaleZ variable, so the parameter
								// scaling below starts from it.
								scaleZ = (float)System.Math.Sqrt((srcTargetPos.x - heroEffectPosX) * (srcTargetPos.x - heroEffectPosX) + (srcTargetPos.z - heroEffectPosZ) * (srcTargetPos.z - heroEffectPosZ)) / baseLength;
								unitEffect.SetScale(null, null, scaleZ);
							}
						}
					}
				}

			}

			if (GetBool("isChangeByParam"))
			{
				var scaleXParam = entityData.skill.GetSkillParamsInt("effectScaleX");
				var scaleYParam = entityData.skill.GetSkillParamsInt("effectScaleY");
				var scaleZParam = entityData.skill.GetSkillParamsInt("effectScaleZ");
				var scaleParam = entityData.skill.GetSkillParamsInt("effectScale");

				// Skill parameters add to each axis, and effectScale adds to all three;
				// effectScale 1, for example, makes each axis 2.
				if (scaleXParam != 0)
				{
					scaleX += scaleXParam;
				}
				if (scaleYParam != 0)
				{
					scaleY += scaleYParam;
				}
				if (scaleZParam != 0)
				{
					scaleZ += scaleZParam;
				}
				if (scaleParam != 0)
				{
					scaleX += scaleParam;
					scaleY += scaleParam;
					scaleZ += scaleParam;
				}
			}

			// The scale is applied here only when X has changed; a Z-only change is applied by
			// UpdateZScale instead.
			if (scaleX != 1.0f)
				unitEffect.SetScale(scaleX, scaleY, scaleZ);
			unitEffect.SetBone(GetInt("boneType"), GetBool("isBreakBone"));
			float timeStartFrame = 0;
			// effectLastTime is in milliseconds and is converted to seconds here.
			unitEffect.SetTime(effectLastTime * 0.001f, timeStartFrame * 0.001f);
			unitEffect.SetLayer(layer);
			unitEffect.BindEntity(relEntity);
			unitEffect.SetNeedFixPlayTime();

			// Because the effect is added to the caster, __delete removes it through the caster.
			relEntity.AddEffect(unitEffect);

			unitEffect.Play();

			this.firePillarEffect = unitEffect;
		}

		/// <summary>
		/// Sums the hit counts, caps them at limit, and turns them into timings rounded up to
		/// multiples of 66 ms. With initAttackCount 5, a total of 18 and attackSweepInterval 400:
		/// the main phase is ceil(1500/66)*66 = 1518; the remaining 13 give one full sweep of 7 and
		/// a tail of 6; a normal sweep is ceil(2800/66)*66 = 2838 and the tail ceil(2400/66)*66 =
		/// 2442. maxLastingTime is then 1518 + 2838 + 2442 = 6798, and maxSweepCount becomes 2.
		/// </summary>
		private void CalAttackCount(int initAttackCount, int limit)
		{
			// 周期时间计算
			// 总次数计算
			int baseBoom = entityData.skill.GetSkillParamsInt("boomCount");
			if (baseBoom == 0)
				baseBoom = 0;
			int boomRed = 0;
			if (isRedGodzilla)
			{
				boomRed = entityData.skill.GetSkillParamsInt("redDoomCount");
				if (boomRed == 0)
					boomRed = 0;
			}


			// 产生的伤害次数（哥斯拉随机数值有区别）
			int boom = 0;
			var boomParams = entityData.skill.GetSkillParamsArrayInt("boomCountArg");
			if (boomParams != null)
			{
				// Red casters take entry [1], plus [2] when godzillaFixPer is nonzero; others take
				// [0]. Missing entries leave the count at 0.
				if (isRedGodzilla && boomParams.Count >= 2)
				{
					boom = boomParams[1]; // 基础随机数值

					if (relEntity.GetEntityData().godzillaFixPer != 0 && boomParams.Count >= 3)
					{
						boom += boomParams[2]; // 额外随机数值
					}
				}
				else if (boomParams.Count >= 1)
				{
					boom = boomParams[0];
				}
			}

			// 最后加三个参数计算，影响最终的总次数
			int totalAttackCount = System.Math.Min(initAttackCount + baseBoom + boomRed + boom, limit);

			// Totals of 6 or fewer never sweep.
			canSweep = totalAttackCount > 6;

			if (canSweep)
			{
				// 开始计算常规攻击时间
				attackDurationMax = IntMath.DivideCeil(attackMainInterval * initAttackCount, 66) * 66;

				// 剩余攻击次数
				int remainAttackCount = totalAttackCount - initAttackCount;

				maxSweepCount = IntMath.DivideFloor(remainAttackCount, sweepInitAttackCount);

				// Tail hits, 0 when the remainder divides evenly by sweepInitAttackCount.
				lastAttackCount = System.Math.Max(0, remainAttackCount - maxSweepCount * sweepInitAttackCount);

				// Sweeping pillars end through maxLastingTime and the hide, so the effect duration
				// is made very large.
				effectLastTime = 9999999;
				sweepTargetEntity = null;
				// sweepTargetPos is only allocated here, which is fine because the sweep code can
				// only run when canSweep is true.
				sweepTargetPos = VInt3.Pop(0, 0, 0);

				sweepNormalTime = IntMath.DivideCeil(attackSweepInterval * sweepInitAttackCount, 66) * 66;
				// With no tail, the last sweep reuses the normal duration and maxSweepCount stays
				// as computed.
				if (lastAttackCount == 0)
				{ // 尾斩无时间，就用外面的时间
					sweepLastTime = sweepNormalTime;
					maxLastingTime = attackDurationMax + maxSweepCount * sweepNormalTime;
				}
				else
				{
					sweepLastTime = IntMath.DivideCeil(attackSweepInterval * lastAttackCount, 66) * 66;

					maxLastingTime = attackDurationMax + maxSweepCount * sweepNormalTime + sweepLastTime;
					// The tail counts as one more sweep.
					maxSweepCount++;
				}
				
			}
			else
			{
				// Without sweeps every hit belongs to the main phase; a total of 6, for example,
				// gives ceil(1800/66)*66 = 1848 ms and an effect lasting 1848 + 300 = 2148 ms.
				attackDurationMax = IntMath.DivideCeil(attackMainInterval * totalAttackCount, 66) * 66;
				maxLastingTime = attackDurationMax;
				effectLastTime = maxLastingTime + hideAnimDuration;
			}
		}
	}
}
