/*
 * Moves one projectile from an offset start point to a fixed target point along a quadratic Bezier
 * curve, then either spawns a summoned unit there or hits targets around it. Create resolves the
 * caster, builds the visual, and prepares a control point for a parabola (mode 0) or an arc (mode
 * 1). UpdateLogic steps the flight each logic tick and writes frameTargetPos. Landing calls
 * OnMoveComplete, which moves the entity into the Attack phase and then the Attacked delay, after
 * which IsCancel removes it from the proxy. In arc mode, UpdateMoveRender runs its own time-based
 * progress over the same three points to place and turn the visual.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Unity.Mathematics;
using Game.BussinessData;
using Game.Logic;

namespace Game.Bussiness
{
	/// <summary>
	/// 飞行溅射攻击实体
	/// </summary>
	public class BattleFlySputteringAtkEntity : BattleBaseAtkEntity
	{
		/// <summary>
		/// 处理时间
		/// </summary>
		private int timeCount;

		/// <summary>
		/// Threshold that timeCount must reach before the next hit; it is taken from the
		/// fattackInterval entry picked by intervalIndex.
		/// </summary>
		private int attackTime;
		private int intervalIndex;
		/// <summary>
		/// isMoved turns true on landing. After that, isAttacking selects Attack and isAttacked
		/// selects the delayed removal; with both false, IsCancel removes the entity.
		/// </summary>
		private bool isMoved;
		private bool isAttacking;
		private bool isAttacked;
		/// <summary>
		/// Bezier control point between beginPos and flyTargetPos. In parabola mode it is drawn
		/// from the VInt3 pool, and __delete returns it there.
		/// </summary>
		private VInt3 centerPos;
		private VInt3 flyTargetPos;
		/// <summary>
		/// Parabola progress in per mille, raised by addRate on each logic tick until it reaches
		/// 1000.
		/// </summary>
		private int curRate;
		private int curMoveLength;
		/// <summary>
		/// Milliseconds accumulated in the Attacked phase, compared against fdeayDelTime.
		/// </summary>
		private int overRealTime;
		private bool isSummonAction; //是否为召唤蘑菇动作

		private FlySputteringAtkEntityData currentEntityData;
		private BattleBaseEntity relEntity;
		/// <summary>
		/// Target coordinates kept as plain ints so that OnMoveComplete can report them through
		/// vecTmp.
		/// </summary>
		private int targetX;
		private int targetY;
		private int targetZ;
		private int allLen;
		/// <summary>
		/// Per-tick step of curRate, set in InitParabolaParams; shorter flights get higher values.
		/// </summary>
		public int addRate;
		/// <summary>
		/// Fly effect id after the config value and the skill-parameter overrides in CreateObject.
		/// </summary>
		private int poolEffectId;

		/// 目标数量对应的伤害加成比率数组
		private List<int> dicTargetNumFinalDmgRatio;

		/// <summary>
		/// Static scratch vector shared by every instance, refilled just before each
		/// OnAtkMoveComplete call.
		/// </summary>
		private static VInt3 vecTmp = new VInt3(0, 0, 0);

		// 飞行模式 0=抛物线(默认), 1=弧线(向外弯曲)
		private int flyMode = 0;
		/// <summary>
		/// Arc flight duration in ms, and the elapsed logic time measured against it.
		/// </summary>
		private int arcFlyTime;
		private int arcCurTime;
		/// <summary>
		/// Arc progress in per mille for the current logic tick and the previous one.
		/// </summary>
		private int arcLogicRate;
		private int arcLastLogicRate;
		// 弧线飞行的渲染侧缓存
		private int arcLastLogicX;
		private int arcLastLogicZ;
		/// <summary>
		/// Yaw in degrees applied to tposeTransform, eased toward the flight direction on each
		/// render frame.
		/// </summary>
		private float arcRenderAngle;
		private int arcLastRenderX;
		private int arcLastRenderZ;
		/// <summary>
		/// Render-side elapsed time for the arc, advanced by the render delta and clamped at
		/// arcFlyTime.
		/// </summary>
		private float arcRenderTime;

		/// <summary>
		/// Time the visual has spent hidden; it is shown once this reaches 100.
		/// </summary>
		private int startHideTime;

		public BattleFlySputteringAtkEntity(SkillEntityData entityData) : base(entityData)
		{
			// The cast requires the passed data to be a FlySputteringAtkEntityData; any other
			// SkillEntityData throws here.
			currentEntityData = (FlySputteringAtkEntityData)entityData;
			// Starts hidden, so CreateObject deactivates tposeTransform until UpdateLogic has
			// counted 100.
			isStartHide = true;
		}

		/// <summary>
		/// Returns the pooled centerPos and nulls it so the same reference cannot be pushed twice,
		/// then lets the base class finish deletion.
		/// </summary>
		protected override void __delete()
		{
			if (BattleDefine.isUseVIntPool)
			{
				if (centerPos != null)
				{
					VInt3.Push(centerPos);
					centerPos = null;
				}
			}
			base.__delete();
		}

		public override void OnCompleteClean()
		{
			base.OnCompleteClean();
			currentEntityData = null;
		}

		public override void Create()
		{
			// relEntity must be resolved first, because CreateObject reads the caster's baseId
			// when choosing the effect.
			relEntity = battleEntityProxy.GetEntity(entityData.relId);

			CreateObject();

			// A nonzero summonBaseId makes this flight end in SummonMushroom instead of attacks.
			isSummonAction = currentEntityData.summonBaseId != 0;

			if (entityData.skillId == 40701)
			{
				// Only this skill id loads the target-count damage table. For every other skill
				// the list stays null, and Attack adds no extra ratio.
				dicTargetNumFinalDmgRatio = DT.BattleData.data_chess_const[154].GetArrayArrayInt()[0];
			}

			VInt3 beginPos = currentEntityData.beginPos;
			VInt3 targetPos = currentEntityData.targetPos;

			VInt3 offsetOriPos = GetVInt3("fly_offsetPos");
			// Only the horizontal part of the configured offset is used; y is forced to 0.
			VInt3 offsetPos = VInt3.Pop(offsetOriPos.x, 0, offsetOriPos.z);
			beginPos = BattleUtils.GetEntityFowardBulletOffsetPos(relEntity, beginPos, offsetPos);
			// The height comes from the caster's posY, not from beginPos.y.
			InitPos(beginPos.x, relEntity.posY, beginPos.z);

			InitRotate(beginPos, targetPos);

			targetX = targetPos.x;
			targetY = targetPos.y;
			targetZ = targetPos.z;
			// Rebuilds the target through the VInt3 pool from the stored coordinates, which are
			// also what OnMoveComplete reports.
			targetPos = VInt3.Pop(targetX, targetY, targetZ);

			PlayFlyEffect();

			// beginPos must be stored before the flight setup below, because InitArcFlyParams
			// builds its control point from it.
			this.beginPos = beginPos;
			this.flyTargetPos = targetPos;

			VInt3 dir = this.flyTargetPos - this.beginPos;
			// len is taken before Normalize, so it holds the full start-to-target distance used
			// for the offsets, speeds and rates.
			int len = dir.magnitude;
			dir.Normalize();

			// 读取飞行模式参数, 默认0(抛物线)
			flyMode = GetInt(ConstConfig.fflyMode, 0);

			if (flyMode == 1)
			{
				InitArcFlyParams(len, dir);
			}
			else if (flyMode == 0)
			{
				InitParabolaParams(len, dir, targetPos);
			}
		}

		/// <summary>
		/// 抛物线飞行参数初始化
		/// </summary>
		private void InitParabolaParams(int len, VInt3 targetDir, VInt3 targetPos)
		{
			// diff sets the control-point offset by distance: 300 up to 1600, otherwise 1100. For
			// example, len 1500 gives 300 and len 5000 gives 1100, and the skill check below adds
			// 600 more.
			int diff = 1100;
			if (len <= 1600)
			{
				diff = 300;
			}
			else if (len > 1600 && len <= 3200)
			{
				diff = 1100;
			}
			if (entityData.skillId == 40701)
			{
				// 统一考虑其他溯雨领域发射范围不一致情况
				diff += 600;
			}

			// The sign of the direction's x decides which side the curve bows toward; z is always
			// pushed by +diff.
			if (targetDir.x < 0)
			{
				// 向左偏转
				centerPos = VInt3.Pop(targetPos.x + diff, targetPos.y, targetPos.z + diff);
			}
			else
			{
				// 向右偏转
				centerPos = VInt3.Pop(targetPos.x - diff, targetPos.y, targetPos.z + diff);
			}

			// addRate fixes how many ticks the flight takes, because curRate grows by it per tick
			// regardless of delta. len 1500 gives 80, so 1000/80 needs 13 ticks; len 5000 gives
			// 60, needing 17 ticks; beyond 6000 it is 40, needing 25 ticks.
			allLen = len;
			addRate = 40;
			if (allLen <= 2000)
			{
				addRate = 80;
			}
			else if (allLen > 2000 && allLen <= 4000)
			{
				addRate = 70;
			}
			else if (allLen > 4000 && allLen <= 6000)
			{
				addRate = 60;
			}
		}

		/// <summary>
		/// 初始化弧线飞行参数
		/// 采用贝塞尔二次曲线：起点 -> 中间控制点 -> 目标点
		/// </summary>
		private void InitArcFlyParams(int len, VInt3 targetDir)
		{
			// 1. 弧线向外弯曲的偏移量占比(千分比)
			int arcRatio = GetInt(ConstConfig.farcCenterPosRatio, 0);
			// Zero means the parameter is unset, so the ratio falls back to 900 per mille, i.e.
			// 90% of len.
			if (arcRatio == 0)
			{
				arcRatio = 900;
			}
			// 2. 以起点为基准, 沿飞行方向前移 len*占比
			VInt3 vBaseCenter = IntMath.Transform(new VInt3(0, 0, IntMath.Divide(len * arcRatio, 1000)), targetDir, beginPos);
			// 3. 水平垂直方向(与targetDir垂直的水平方向)
			VInt3 vecLeft = VInt3.Cross(targetDir, VInt3.up);
			// 4. 弯曲高度 = arcHeightFactor
			int heightFactor = GetInt(ConstConfig.farcHeightFactor, 0);
			// For example, len 2400 with no configured factor gives a factor of 600.
			if (heightFactor == 0)
			{
				// 如果参数没传值,则默认设置为 距离1/4
				heightFactor = IntMath.Divide(len, 4);
			}
			VInt3 vecUpOffset = new VInt3(0, 0, heightFactor);
			// 在基础上面 加上 计算出 最终的中间点 centerPos	  
			centerPos = IntMath.Transform(vecUpOffset, vecLeft, vBaseCenter);
			// The control point keeps the start height; only its x and z come from the transform.
			centerPos.y = beginPos.y;

			// 5. 飞行速度参数
			int arcSpeed = GetInt(ConstConfig.farcMoveSpeed, 0);
			arcSpeed = arcSpeed == 0 ? 3000 : arcSpeed;
			// 飞行时间 = 距离 * 1000 / 速度
			arcFlyTime = IntMath.Divide(len * 1000, arcSpeed);
			// 飞行时间限制
			if (arcFlyTime < 500)
			{
				arcFlyTime = 500;
			}
			if (arcFlyTime > 1000)
			{
				arcFlyTime = 1000;
			}
			if (len <= 1600)
			{
				arcFlyTime = 300;
			}

			// 4. 逻辑帧/渲染帧 共用进度初始化
			arcCurTime = 0;
			arcLogicRate = 0;
			arcLastLogicRate = 0;
			// 6. 初始化弧线渲染侧缓存
			arcRenderTime = 0f;
			arcLastLogicX = beginPos.x;
			arcLastLogicZ = beginPos.z;
			arcLastRenderX = beginPos.x;
			arcLastRenderZ = beginPos.z;
			arcRenderAngle = 0f;
		}

		private void CreateObject()
		{
			poolEffectId = GetInt(ConstConfig.ffly_effectId, 0);

			// Effect id precedence: the configured fly_effectId is replaced by the skill's
			// flyEffectId when that is nonzero. That result is replaced in turn by the id
			// GetEffectIdByParam derives from the caster's baseId, when nonzero.
			if (GetBool(ConstConfig.fisChangeByParam))
			{
				int skillEffectId = entityData.skill.GetSkillParamsInt(SkillParamsKey.flyEffectId, 0);
				if (skillEffectId != 0)
				{
					poolEffectId = skillEffectId;
				}
				List<int> flyParam = entityData.skill.GetSkillParamsArrayInt(SkillParamsKey.effectParam);
				if (flyParam != null)
				{
					int skillId = entityData.skillId;
					int skillEffectParamId = BattleUtils.GetEffectIdByParam(relEntity.entityData.baseId, skillId, flyParam, poolEffectId);
					if (skillEffectParamId != 0)
					{
						poolEffectId = skillEffectParamId;
					}
				}
			}

			gameObject = null;
			bool isCreate = false;
			if (gameObject == null)
			{
				// GetEmptyBound supplies the root object, transform and tposeTransform. The effect
				// is parented under tposeTransform, so hiding or rotating that node affects the
				// visual.
				BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
				isCreate = true;
			}

			if (isCreate && poolEffectId != 0)
			{
				int layer = GetBool(ConstConfig.ffly_isTop) ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
				string bundlePath = UtilsPath.GetSkillEffect(poolEffectId);

				bulletEffect = new BulletEffect(entityData.groupIndex);
				bulletEffect.SetEffectPath(bundlePath, poolEffectId);
				bulletEffect.SetLayer(layer);
				float scaleX = 1;
				float scaleY = 1;
				float scaleZ = 1;
				// Scale is a per-mille config value plus an additive skill offset. Config 1500
				// gives 1.5, and a skill value of 0.2 makes it 1.7. SetScale is called only when
				// the result is not 1.
				int flyEffectScale = GetInt(ConstConfig.ffly_scale, 0);
				if (flyEffectScale != 0)
				{
					scaleX = flyEffectScale * 0.001f;
					scaleY = flyEffectScale * 0.001f;
					scaleZ = flyEffectScale * 0.001f;
				}
				if (GetBool(ConstConfig.fisChangeByParam))
				{
					float skillEffectParamId = entityData.skill.GetSkillParamsFloat(SkillParamsKey.flyEffectScale);
					if (skillEffectParamId != 0)
					{
						scaleX += skillEffectParamId;
						scaleY += skillEffectParamId;
						scaleZ += skillEffectParamId;
					}
				}
				if (scaleX != 1 || scaleY != 1 || scaleZ != 1)
				{
					bulletEffect.SetScale(scaleX, scaleY, scaleZ);
				}
				bulletEffect.BindParent(tposeTransform);
				bulletEffect.Play();
			}

			// The node stays hidden until UpdateLogic has counted 100 ms of startHideTime.
			if (isStartHide)
			{
				ToLuaShortcut.SetActive(tposeTransform, false);
			}

			if (DebugUtils.IS_DEBUG)
			{
				gameObject.name = string.Format("飞行溅射攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
			}
		}

		private void SetAttackTime()
		{
			// intervalIndex starts at 0 and is incremented before use, so the first call reads
			// entry 0. Once the index passes Count, the previous attackTime is kept.
			List<int> intervalList = GetIntArray(ConstConfig.fattackInterval);
			if (intervalList.Count <= 0)
			{
				return;
			}
			intervalIndex++;
			if (intervalIndex > intervalList.Count)
			{
				return;
			}
			attackTime = intervalList[intervalIndex - 1];
		}

		private void PlayFlyEffect()
		{
			if (GetInt(ConstConfig.ffly_effectId, 0) == 0)
			{
				return;
			}

			if (entityData.targetId != 0)
			{
				BattleBaseEntity entity = battleEntityProxy.GetEntity(entityData.targetId);
				if (entity != null)
				{
					VInt3 targetPos0 = VInt3.PopByVInt3(entity.GetPos());
					VInt3 currPos0 = VInt3.PopByVInt3(GetPos());
					currPos0.y = targetPos0.y;
					int dis = (currPos0 - targetPos0).magnitude;
					return;

				}
			}
		}

		private void ShowTargetPosEffect()
		{
			// Follows the same override pattern as the fly effect: a nonzero skill
			// targetPosEffectId replaces the configured id, and a zero after that means no effect
			// and no sound.
			int targetPos_effectId = GetInt(ConstConfig.ftargetPos_effectId, 0);
			if (GetBool(ConstConfig.fisChangeByParam))
			{
				int skillTragetPos_effectId = entityData.skill.GetSkillParamsInt(SkillParamsKey.targetPosEffectId, 0);
				if (skillTragetPos_effectId != 0)
				{
					targetPos_effectId = skillTragetPos_effectId;
				}
			}
			if (targetPos_effectId == 0)
			{
				return;
			}
			int groupIndex = entityData.groupIndex;
			Transform nodeTransform = MultiPlayer.Instance.GetEffectNode(groupIndex);
			int targetPos_audioId = GetInt(ConstConfig.ftargetPos_audioId, 0);
			// Called from OnMoveComplete, so this position is read after the final flight step.
			VInt3 pos = GetFrameTargetPos();

			bool targetPos_isTop = GetBool(ConstConfig.ftargetPos_isTop);
			int layer = targetPos_isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
			string bundlePath = UtilsPath.GetSkillEffect(targetPos_effectId);

			SimpleEffect simpleEffect = new SimpleEffect(groupIndex);

			if (GetBool(ConstConfig.fisChangeByParam))
			{
				float skillTargetPosEffec_scale01 = entityData.skill.GetSkillParamsFloat(SkillParamsKey.effectScale);
				if (skillTargetPosEffec_scale01 != 0f)
				{
					// The skill value is an offset on top of 1, so 0.2 gives a uniform scale of
					// 1.2.
					float ss01 = skillTargetPosEffec_scale01 + 1f;
					simpleEffect.SetScale(ss01, ss01, ss01);
				}
				int skillTargetPosEffec_audioId = entityData.skill.GetSkillParamsInt(SkillParamsKey.targetPosSoundId, 0);
				if (skillTargetPosEffec_audioId != 0)
				{
					targetPos_audioId = skillTargetPosEffec_audioId;
				}
			}

			simpleEffect.SetIsTop(targetPos_isTop);
			simpleEffect.SetEffectPath(bundlePath, targetPos_effectId);
			simpleEffect.SetLayer(layer);

			int lifeTime = GetInt(ConstConfig.ftargetPos_lastTime, 0);
			int waitTime = GetInt(ConstConfig.ftargetPos_waitTime, 0);
			// Config times are in ms and the effect takes seconds, so 1500 becomes 1.5.
			simpleEffect.SetTime(lifeTime * 0.001f, waitTime * 0.001f);

			// Integer positions are in thousandths of a unit, so 2500 becomes 2.5.
			simpleEffect.SetPos(pos.x * 0.001f, pos.y * 0.001f, pos.z * 0.001f);
			simpleEffect.BindParent(nodeTransform);
			simpleEffect.Play();

			// The effect is handed to EffectManager to host; this entity keeps no reference to it.
			EffectManager.Instance.AddHostingEffect(simpleEffect);

			if (targetPos_audioId != 0)
			{
				// The sound plays only when battlePvpProxy allows it for this group.
				if (battlePvpProxy.IsPlaySound(groupIndex, targetPos_audioId))
				{
					CSSoundManager.Instance.PlaySkill(targetPos_audioId, false, false, false);
				}
			}
		}

		public override void UpdateLogic(int delta)
		{
			// A true result means the entity was just removed, so nothing else runs this tick.
			if (IsCancel())
			{
				return;
			}

			if (isStartHide)
			{
				startHideTime += delta;
				// For example, with 33 ms ticks the visual appears on the fourth tick, at 132 ms.
				if (startHideTime >= 100)
				{
					isStartHide = false;
					ToLuaShortcut.SetActive(tposeTransform, true);
				}
			}

			// Flight and attack share a tick only at landing, where OnMoveComplete can run
			// Attack(0) inside the same call.
			if (!isMoved)
			{
				if (flyMode == 1)
				{
					UpdateArcMoveLogic(delta);
				}
				else if (flyMode == 0)
				{
					UpdateParabolaLogic(delta);
				}
			}
			else
			{
				if (isAttacking)
				{
					Attack(delta);
				}
				else if (isAttacked)
				{
					Attacked(delta);
				}
			}
		}

		/// <summary>
		/// 移动完成
		/// </summary>
		public override void OnMoveComplete(BattleBaseAtkEntity baseAtkEntity = null)
		{
			// Set first, so IsCancel and UpdateLogic treat the entity as landed from this point
			// on.
			isMoved = true;
			if (isSummonAction)
			{
				isAttacking = false;
				isAttacked = false;
				SummonMushroom();
				// Removal is deferred: the next UpdateLogic sees isRemove in IsCancel and removes
				// the entity.
				isRemove = true;
			}
			else
			{
				int moveStopTime = 0;
				// For this skill the entity only reports the landing. isAttacking stays false, so
				// the next IsCancel check removes the entity. moveStopTime is filled from targetId
				// and passed with the event.
				if (entityData.skillId == 12803)
				{
					// 旋焰
					moveStopTime = entityData.targetId;
				}
				else
				{
					isAttacking = true;
					// SetAttackTime loads the first interval and Attack(0) checks it immediately,
					// so an interval of 0 hits on the landing tick.
					SetAttackTime();
					Attack(0);
				}

				// 处理完移动行为后，再播放残影光环
				ShowTargetPosEffect();

				vecTmp.x = targetX;
				vecTmp.y = targetY;
				vecTmp.z = targetZ;
				battleEventCtrl.OnAtkMoveComplete(this, entityData.relId, entityData.skillId, vecTmp, moveStopTime);
			}

			// 子实体标记
			if (currentEntityData.actionEntity != null)
			{
				currentEntityData.actionEntity.childFinish = true;
				VInt3 actionPos = GetPos();
				entityData.skill.SetBeginPos(actionPos);
				VInt3 dir = GetForward();
				entityData.skill.SetBeginDir(VInt3.Pop(dir.x, 0, dir.z));
			}
		}

		/// <summary>
		/// 可攻击
		/// </summary>
		private void Attack(int delta)
		{
			// timeCount is never reset, so interval entries act as times since landing. With [0,
			// 500, 1000], hits land at 0, 500 and 1000 ms, and the third hit also moves the entity
			// to the Attacked phase. An empty list gives a single hit on landing.
			timeCount += delta;
			if (timeCount < attackTime)
			{
				return;
			}
			SetAttackTime();
			List<int> intervalList = GetIntArray(ConstConfig.fattackInterval);
			// The phase ends once the index passes the end of the list, but the hit in this call
			// still happens.
			if (intervalIndex > intervalList.Count || intervalList.Count == 0)
			{
				isAttacked = true;
				isAttacking = false;
			}

			int skillId = entityData.skillId;
			int skillLev = entityData.skillLev;
			List<int> targetList = null;
			if ((entityData.skill.GetBaseConfig().is_lock_target == 1) && entityData.targetId != 0)
			{
				targetList = FindListIntPool.Get();
				targetList.Add(entityData.targetId);
			}
			else
			{
				RangeInfo range = entityData.skill.GetDmgRange();
				int limit = entityData.skill.GetAtkNum();
				// The area search is centred on the landing point and uses the direction of the
				// original cast.
				VInt3 targetPos = GetFrameTargetPos();
				SkillRelTransInfo info = new SkillRelTransInfo();
				info.posX = targetPos.x;
				info.posY = targetPos.y;
				info.posZ = targetPos.z;
				info.dirX = entityData.transInfo.dirX;
				info.dirZ = entityData.transInfo.dirZ;
				BattleDefine.TargetPriorityType finderType = BattleDefine.TargetPriorityType.keep;
				targetList = GeometrySkillSelector.SkillFindEntity(this, range, entityData.skill, info, null, limit, finderType);
			}
			// An empty result returns the list to the pool and skips this hit without ending the
			// phase.
			if (targetList.Count == 0)
			{
				FindListIntPool.Release(targetList);
				return;
			}

			BattleHitParam param = new BattleHitParam()
			{
				skillId = skillId,
				skillLev = skillLev,
				groupIndex = entityData.groupIndex
			};

			int finalDmgRatio = 1000;
			int extraDmgRatio = 0;
			// The extra ratio applies only when the table has an entry for this target count. With
			// [1000, 1100, 1200] and 2 targets, the extra is 100, so non-boss targets get 1100 and
			// bosses or elites get 1000.
			if (dicTargetNumFinalDmgRatio != null && dicTargetNumFinalDmgRatio.Count >= targetList.Count)
			{
				extraDmgRatio = dicTargetNumFinalDmgRatio[targetList.Count - 1] - 1000;
			}

			foreach (var target in targetList)
			{
				// 非首领/精英目标获得额外伤害加成
				if (!FindEntityUtils.IsBossOrElite(battleEntityProxy.GetEntity(target)))
				{
					param.finalDmgRatio = finalDmgRatio + extraDmgRatio;
					param.dmgShow = BattleDefine.DmgShow.ice;
				}
				else
				{
					param.finalDmgRatio = finalDmgRatio;
					param.dmgShow = BattleDefine.DmgShow.none;
				}

				battleHitResultCtrl.HitResult(entityData.relId, target, BattleDefine.HitType.skill, param);

				battleEffectCtrl.PlayHitEffect(entityData.relId, target, GetInt(ConstConfig.fhit_effectId, 0), GetInt(ConstConfig.fhit_boneType, 0), GetBool(ConstConfig.fhit_isBreakBone), GetInt(ConstConfig.fhit_effectLastTime, 0), GetInt(ConstConfig.fhitAudioId, 0));
			}
			FindListIntPool.Release(targetList);
		}

		/// <summary>
		/// 已攻击(接近end)
		/// </summary>
		private void Attacked(int delta)
		{
			overRealTime += delta;
			// The delay counts total ms since entering this phase; a zero or missing fdeayDelTime
			// removes the entity on the first call.
			if (overRealTime < GetInt(ConstConfig.fdeayDelTime, 0))
			{
				return;
			}
			isRemove = true;
		}

		/// <summary>
		/// 关联技能已取消
		/// </summary>
		/// <returns></returns>
		private bool IsCancel()
		{
			// Once the entity has landed, any tick where it is not already flagged for removal and
			// has no pending attack or delayed removal also ends in RemoveAtkEntity. A missing
			// skill or caster forces removal at any stage.
			bool isCheck = false;
			if (!isRemove && isMoved && !isAttacking && !isAttacked)
			{
				isCheck = true;
			}
			if (entityData.skill == null || relEntity == null)
			{
				isRemove = true;
			}
			if (!isRemove && !isCheck)
			{
				return false;
			}

			battleEntityProxy.RemoveAtkEntity(this, true);
			return true;
		}

		/// <summary>
		/// 抛物线飞行逻辑
		/// </summary>
		private void UpdateParabolaLogic(int delta)
		{
			// Progress grows per tick, not per ms, so the flight's duration in time depends on the
			// tick rate.
			this.curRate = this.curRate + this.addRate;
			if (this.curRate > 1000)
			{
				this.curRate = 1000;
			}

			int nextPosX, nextPosY, nextPosZ;
			BattleUtils.GetBezierCurveNextPos(this.curRate, this.beginPos, this.centerPos, this.flyTargetPos, out nextPosX, out nextPosY, out nextPosZ);

			// 飞行中缩放先增大后还原
			float lerpFactor = this.curRate / 1000f;
			if (lerpFactor > 1f)
			{
				lerpFactor = 1f;
			}

			float minScale = 1.3f;
			float maxScale = 1f;
			float a = (maxScale - minScale) / 0.25f;
			float c = minScale + 0.25f * a;
			float scaleSingle = a * lerpFactor * lerpFactor - a * lerpFactor + c;

			// For this skill id the visual is drawn 0.15 smaller throughout, ranging from 0.85 to
			// 1.15.
			if (this.entityData.skillId == 33002)
			{
				// 当前技能 走这条逻辑
				scaleSingle -= 0.15f;
			}
			CustomUnityUtils.SetLocalScaleSingle(this.transform, scaleSingle);
			// Only the summon flight turns the visual to face the next point.
			if (this.isSummonAction)
			{
				renderTargetRotatePos.Set(nextPosX, nextPosY, nextPosZ);
				this.RenderRotateToPos(renderTargetRotatePos);
			}

			// frameTargetPos is written before the completion check, so OnMoveComplete and Attack
			// read the final point.
			this.frameTargetPos.Set(nextPosX, nextPosY, nextPosZ);
			if (this.curRate >= 1000)
			{
				this.OnMoveComplete();
			}
		}

		/// <summary>
		/// 弧线飞行逻辑
		/// </summary>
		private void UpdateArcMoveLogic(int delta)
		{
			// 1. 记录上一逻辑帧的进度与坐标,用于渲染插值
			this.arcLastLogicRate = this.arcLogicRate;
			this.arcLastLogicX = this.frameTargetPos.x;
			this.arcLastLogicZ = this.frameTargetPos.z;

			// 2. 累加时间并计算进度(0-1000)
			this.arcCurTime += delta;
			// Elapsed time is clamped so the rate ends at exactly 1000. For example, arcFlyTime
			// 800 after 99 ms gives 99*1000/800, about 123.
			if (this.arcCurTime > this.arcFlyTime)
			{
				this.arcCurTime = this.arcFlyTime;
			}
			this.arcLogicRate = IntMath.Divide(this.arcCurTime * 1000, this.arcFlyTime);
			if (this.arcLogicRate > 1000)
			{
				this.arcLogicRate = 1000;
			}

			// 3. 计算下一逻辑坐标(标准二次贝塞尔公式) 
			BattleUtils.GetBezierCurveNextPos(this.arcLogicRate, this.beginPos, this.centerPos, this.flyTargetPos, out int nextPosX, out int nextPosY, out int nextPosZ);
			this.frameTargetPos.Set(nextPosX, nextPosY, nextPosZ);

			if (this.arcLogicRate >= 1000)
			{
				this.OnMoveComplete();
			}
		}

		/// <summary>
		/// 重写渲染帧更新
		/// 弧线飞行插值处理
		/// 飞行时每一帧朝向对准轨迹前方
		/// </summary>
		public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
		{
			// 非弧线模式 或 已经落地, 均走原逻辑
			if (flyMode != 1 || isMoved)
			{
				base.UpdateMoveRender(delta, frameLerp, intDelta, immediate);
				return;
			}

			// 1. 累加渲染侧时间
			arcRenderTime += delta;
			if (arcRenderTime > arcFlyTime)
			{
				arcRenderTime = arcFlyTime;
			}

			// 2. 渲染进度(0-1000)
			float lerpProgress = arcRenderTime * 1e6f / arcFlyTime;
			if (lerpProgress > 1000f)
			{
				lerpProgress = 1000f;
			}

			// 3. 渲染帧、基于新的渲染进度插值计算坐标
			BattleUtils.GetBezierCurveNextPos(lerpProgress, beginPos, centerPos, flyTargetPos, out int nowRenderX, out int nowRenderY, out int nowRenderZ);

			// 4、计算下一帧预测坐标(固定小偏移,让朝向始终对齐飞行轨迹)
			float previewRate = lerpProgress + 30f;
			if (previewRate > 1000f)
			{
				previewRate = 1000f;
			}
			BattleUtils.GetBezierCurveNextPos(previewRate, beginPos, centerPos, flyTargetPos, out int nextPreviewX, out int nextPreviewY, out int nextPreviewZ);

			// 5. 用预测点-当前点做差得到飞行方向向量 
			int deltaX = nextPreviewX - nowRenderX;
			int deltaZ = nextPreviewZ - nowRenderZ;

			// 6. 平滑旋转
			if (deltaX != 0 || deltaZ != 0)
			{
				float dirX = deltaX; // x
				float dirZ = deltaZ; // z
										// 计算当前方向与目标方向的最小夹角（用于平滑旋转）
				float targetAngle = math.atan2(dirX, dirZ) * Mathf.Rad2Deg; // 从Z轴正方向起算
				float angleDifference = targetAngle - arcRenderAngle;

				// 确保旋转选择最短路径
				if (angleDifference > 180f)
				{
					angleDifference -= 360f;
				}
				else if (angleDifference < -180f)
				{
					angleDifference += 360f;
				}

				// 平滑插值：每次按比例逼近目标角度, 系数上限0.5
				float turnSmooth = math.min(delta * 0.02f, 0.5f);
				arcRenderAngle += angleDifference * turnSmooth;
			}

			// 7. 应用渲染帧实时坐标
			CustomUnityUtils.SetPosition(transform, nowRenderX * 0.001f, nowRenderY * 0.001f, nowRenderZ * 0.001f);

			// 8. 应用平滑后的角度到特效节点
			if (tposeTransform != null)
			{
				// Only the yaw is set; the effect node's x and z rotations are zeroed.
				CustomUnityUtils.SetLocalEulerAngles(tposeTransform, 0f, arcRenderAngle, 0f);
			}
		}


		/// <summary>
		/// 召唤蘑菇物
		/// </summary>
		private void SummonMushroom()
		{
			// 转换成召唤实体数据
			GridSummonEntityData data = new GridSummonEntityData();
			// Grid, group, skill and level data come from this entity's data. Step comes from the
			// caster, and attr and specialAttr come from the caster through CloneUtils.Copytab.
			data.centerGrid = this.currentEntityData.centerGrid;
			data.entityType = BattleDefine.EntityType.summon_unit;
			data.id = battleEntityProxy.GetEntityUniqueId(this.currentEntityData.groupIndex);
			data.group = this.currentEntityData.group;
			data.groupIndex = this.currentEntityData.groupIndex;
			data.relId = this.currentEntityData.relId;
			data.skillId = this.currentEntityData.skillId;
			data.skillLev = this.currentEntityData.skillLev;
			data.targetGrid = this.currentEntityData.targetGrid;
			data.baseId = this.currentEntityData.summonBaseId;
			data.heroBaseId = this.relEntity.entityData.baseId;
			data.heroGroupIndex = this.currentEntityData.groupIndex;
			data.step = this.relEntity.entityData.step;
			data.fixSummon = this.currentEntityData.fixSummon;
			data.isMushroom = true;
			data.attr = CloneUtils.Copytab(this.relEntity.entityData.attr);
			data.specialAttr = CloneUtils.Copytab(this.relEntity.entityData.specialAttr);

			// 提前创建召唤实体对象
			BattleGridSummonEntity summon = new BattleGridSummonEntity(data);
			// The summon is created immediately but registered only for the next frame, while the
			// creation event is broadcast right away with the same id.
			summon.Create();

			// 添加到实体池中
			battleEntityProxy.AddEntityNextFrame(data.id, summon);

			// 事件广播
			battleEventCtrl.OnCreateUnit(data.id, data.baseId, data.groupIndex, data.entityType, data.targetGrid);
		}

	}

}
