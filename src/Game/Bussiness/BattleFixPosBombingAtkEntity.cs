/*
 * Drives a bombing projectile that waits a short delay, drifts from a fixed begin position to a
 * random nearby point, then flies to the skill's target position and strikes there once. Create
 * picks the delay, size and drift point and starts the first move. UpdateLogic counts down the
 * delay, then advances movement until OnMoveComplete fires. The first OnMoveComplete switches to
 * the configured speed and retargets. The second hides the body, deals damage through Attack,
 * plays the target effect and reports completion. Attack sets the removal flag, and the next
 * UpdateLogic call takes the entity out of the proxy.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
	/// <summary>
	/// 固定点轰炸
	/// </summary>
	public class BattleFixPosBombingAtkEntity : BattleBaseAtkEntity
	{
		/// <summary>
		/// Time in the units of delta that UpdateLogic counts down before any movement is advanced.
		/// </summary>
		private int delayFlyTime;		//飞行前延迟时间		
		/// <summary>
		/// Size offset in thousandths for the bullet effect, whose scale becomes 1 + flyScale *
		/// 0.001, so -300 gives 0.7 and 300 gives 1.3.
		/// </summary>
		private int flyScale;			//初始飞行高度比例
		/// <summary>
		/// Set on the second move completion; after that UpdateLogic stops advancing movement.
		/// </summary>
		private bool isMoved;			//是否已经移动完成
		/// <summary>
		/// True while the drift leg is flying; OnMoveComplete uses it to tell the drift leg from
		/// the final leg.
		/// </summary>
		private bool isDrift;		//飞行时是否轻微漂移
		private BattleBaseEntity relEntity;
		private FixPosBombingAtkEntityData currentEntityData;

		private int poolEffectId;

		private Vector3 tposeScale;

		public BattleFixPosBombingAtkEntity (SkillEntityData entityData): base(entityData)
		{
			// An explicit cast, so data of any other type throws here instead of leaving the field
			// null.
			currentEntityData = (FixPosBombingAtkEntityData)entityData;
		}

		/// <summary>
		/// Cancels and deletes the tpose, returns the root object to the empty-object pool, and
		/// resets the root transform to scale 1 and position 0 before the base teardown, so a
		/// reused root starts from neutral values.
		/// </summary>
		protected override void __delete()
		{
			if (tpose != null)
			{
				TposeManager.Instance.CancelTpose (tpose);
				tpose.DeleteMe ();
				tpose = null;
			}
			
			if (tposeRoot != null)
			{
				BattleUtils.PushBound("empty_object", tposeRoot);
				tposeRoot = null;
			}
			
			if (tposeRootTransform != null)
			{
				tposeRootTransform.SetLocalScale(1f, 1f, 1f);
				tposeRootTransform.SetLocalPosition(0f, 0f, 0f);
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
			relEntity = battleEntityProxy.GetEntity(currentEntityData.relId);

			// A configured delay of 0 means unset, so a random delay between 1000 and 1500 is used
			// instead.
			if (currentEntityData.delayFlyTime != 0)
				delayFlyTime = currentEntityData.delayFlyTime;
			else
				delayFlyTime = BattleHelper.Random(1000, 1500);

			// Likewise a flyScale of 0 falls back to Random(0, 600) - 300, a spread around zero.
			if (currentEntityData.flyScale != 0)
				flyScale = currentEntityData.flyScale;
			else
				flyScale = BattleHelper.Random(0, 600) - 300;
			
			// Must run after flyScale is chosen, because CreateObject reads it to scale the bullet
			// effect.
			CreateObject();

			VInt3 curPos;
			curPos = currentEntityData.beginPos;

			ShowStartPosEffect(curPos);

			InitPos(curPos.x, curPos.y, curPos.z);

			//创建tpose检测父节点
			if (tposeRootTransform != null)
			{
				// The root's Y cancels the body's local Y, turned a further 180 for a PVP-flipped
				// group; for example body Y 30 gives -30, or 150 when flipped.
				float beginY = -tposeTransform.localEulerAngles.y;
				if (battleProxy.IsPvpFlipEntity(currentEntityData.groupIndex))
					beginY += 180f;
				tposeRootTransform.SetLocalEulerAngles(
					90f,
					beginY,
					0f
				);
			}

            isDrift = true;
            int rangeX;
            int offsetZ;
            int minX = currentEntityData.driftMinX;
            int maxX = currentEntityData.driftMaxX;
            // The configured drift range is used only when both ends are nonzero. With a negative
            // minimum the range is shifted from zero: min -200 and max 300 give Random(0, 500) -
            // 200, so about -200 to 300. Otherwise the fallback is Random(0, 1000) - 500.
            if (minX != 0 && maxX != 0)
            {
            	if (minX < 0)
                	rangeX = BattleHelper.Random(0, maxX - minX) + minX;
            	else
            		rangeX = BattleHelper.Random(minX, maxX);
            }
            else
                rangeX = BattleHelper.Random(0, 1000) - 500;
            // The drift point lands between 1000 and 2000 units toward negative Z from the begin
            // position.
            offsetZ = BattleHelper.Random(0, 1000) - 2000;

            var targetPos = new VInt3 (curPos.x + rangeX, curPos.y, curPos.z+offsetZ);

            //测试修改速度
            InitAttr("base_move_speed", 5000);

            // The drift leg runs at the fixed speed of 5000 set just above, and OnMoveComplete
            // later replaces it with moveSpeed. The move only advances once UpdateLogic has used
            // up the delay.
            MoveToLockY(targetPos, OnMoveComplete);
            InitRotate(curPos,targetPos);
        }

		private void CreateObject()
		{
			poolEffectId = GetInt("fly_effectId");

			// Clearing gameObject makes the null check below always pass. Each call therefore
			// takes a fresh pooled empty object and, when fly_effectId is nonzero, builds a new
			// bullet effect.
			gameObject = null;

			bool isNewEffect = false;
			if(gameObject == null)
			{
				BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
				isNewEffect = true;
			}

			if (isNewEffect && poolEffectId != 0)
			{
				var isFlyTop = GetBool("fly_isTop");
				int layer = isFlyTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
				string path = UtilsPath.GetSkillEffect(poolEffectId);

				bulletEffect = new BulletEffect(entityData.groupIndex);
				bulletEffect.SetIsTop(isFlyTop);
				bulletEffect.SetEffectPath(path, poolEffectId);
				bulletEffect.SetLayer(layer);
				// For example flyScale 200 gives a factor of 1.2; SetScale is skipped when the
				// factor is exactly 1.
				var bulletScaleFactor = 1 + flyScale * 0.001f;
				if (bulletScaleFactor != 1.0f)
				{
					bulletEffect.SetScale(bulletScaleFactor, bulletScaleFactor, bulletScaleFactor);
				}
				// Bound to tposeTransform so the effect follows the moving body.
				bulletEffect.BindParent(tposeTransform);
				bulletEffect.Play();
			}

			tposeScale = new Vector3(1, 1, 1);
			
			if (DebugUtils.IS_DEBUG)
				gameObject.name = string.Format("固定位置轰炸攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
		}
		
		/// <summary>
		/// Reparents the loaded tpose under the root transform on the group's translated layer,
		/// using tposeScale, which CreateObject sets to 1, 1, 1.
		/// </summary>
		private void OnTposeLoaded(TposeResult result)
		{
			var nextLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2,entityData.groupIndex);
			
			tpose.transform.SetParentNormalizedLayerAndScale(tposeRootTransform,nextLayer,tposeScale.x,tposeScale.y,tposeScale.z);
		}

		private void ShowStartPosEffect(VInt3 curPos)
		{
			int groupIndex = entityData.groupIndex;
			int effectId = GetInt("effectId");
			Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
			var isTop = GetBool("isTop");
			int layer = isTop?KvData.Layer.customLayer5:KvData.Layer.customLayer3;	
			string effectPath = UtilsPath.GetSkillEffect(effectId);

			var effect = new SimpleEffect(groupIndex);
			effect.SetEffectPath(effectPath, effectId);
			effect.SetLayer(layer);
			// Config times are milliseconds and positions are integer thousandths, so both are
			// multiplied by 0.001; a lastTime of 1500 becomes 1.5 seconds.
			effect.SetTime(GetInt("lastTime") * 0.001f, GetInt("waitTime") * 0.001f);
			effect.SetPos(curPos.x*0.001f, curPos.y*0.001f, curPos.z*0.001f);
			effect.BindParent(parent);
			effect.Play();

			//受proxy托管生命周期
			EffectManager.Instance.AddHostingEffect(effect);
		}
		
		/// <summary>
		/// 播放目标点的特效（与目标点的碰撞点播放不同特效）
		/// </summary>
		private void ShowTargetPosEffect()
		{
			int groupIndex = entityData.groupIndex;
			int effectId = GetInt("targetPos_effectId");
			int audioId = GetInt("targetPos_audioId");
			// The sound does not depend on the effect: it can still play when targetPos_effectId
			// is 0 and the method returns below.
			if (audioId != 0)
			{
				if (battlePvpProxy.IsPlaySound(groupIndex, audioId))
				{
					CSSoundManager.Instance.PlaySkill(audioId, false, GetBool("isNotBreakTargetPosAudio"));
				}
			}
			
			if (effectId == 0)
			{
				return;
			}
			Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
			VInt3 pos = GetFrameTargetPos();
			var isPreTop = GetBool("targetPos_isTop");
			int layer = isPreTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;	
			string preEffectPath = UtilsPath.GetSkillEffect(effectId);

			var effect = new SimpleEffect(groupIndex);
			effect.SetEffectPath(preEffectPath, effectId);
			effect.SetLayer(layer);
			effect.SetTime(GetInt("targetPos_lastTime") * 0.001f, GetInt("targetPos_waitTime") * 0.001f);
			// The configured offset is added to the frame target position. In a flipped battle its
			// Z is mirrored, so offset z 500 becomes -500.
			var offset = GetVInt3("targetPos_offsetPos");
			int offsetZ = battleProxy.IsFlipBattle() ? -offset.z : offset.z;
			effect.SetPos((pos.x + offset.x) * 0.001f, (pos.y + offset.y) * 0.001f, (pos.z + offsetZ) * 0.001f);
			// targetScale is in thousandths added to 1: 500 gives 1.5 and -200 gives 0.8. A value
			// of 0 leaves the effect's scale untouched.
			int targetScale = GetInt("targetScale");
			if (targetScale != 0)
			{
				var bulletScaleFactor = 1 + targetScale * 0.001f;
				effect.SetScale(bulletScaleFactor,bulletScaleFactor,bulletScaleFactor);
			}

			effect.BindParent(parent);
			effect.Play();

			//受proxy托管生命周期
			EffectManager.Instance.AddHostingEffect(effect);
		}

		#region UpdateLogic
		public override void UpdateLogic(int delta)
		{
			// Once SetRemove(true) has run, for example after Attack, IsCancel asks the proxy to
			// remove this entity and nothing below runs.
			if (IsCancel())
				return;

			// The update that brings the delay to zero or below still returns, so movement starts
			// on the following update. With delay 1000 and delta 66, the first move happens on the
			// 17th update.
			if (delayFlyTime > 0)
			{
				delayFlyTime -= delta;
				return;
			}
			
			if (isMoved == false)
				UpdateMoveLogic(delta);
		}

		/// <summary>
		/// 移动完成后的回调
		/// </summary>
		/// <param name="entity">Entity.</param>
		public override void OnMoveComplete(BattleBaseAtkEntity entity)
		{
			//轻微晃动
			if(isDrift)
			{
				// Clearing isDrift first makes the next completion take the final branch. The same
				// callback is reused for the leg to the skill's target at the configured
				// moveSpeed.
				isDrift = false;
				InitAttr("base_move_speed", GetInt("moveSpeed"));
				MoveToLockY(entityData.targetPos, OnMoveComplete);
				return;
			}

			isMoved = true;

			SetActive(false);

			//攻击
			Attack();

			//播放目标点的特效
			ShowTargetPosEffect();

			battleEventCtrl.OnAtkMoveComplete(this, entityData.relId, entityData.skillId, entityData.targetPos, entityData.targetId, false, entityData.isEnergyAtk);
		}

		/// <summary>
		/// Target ids that have already fired the first-attack event for this entity. A repeated id
		/// in the found list is hit again but does not raise the event again.
		/// </summary>
		private HashSet<int> dicAttackAllTargetEntityId = new HashSet<int>();
		/// <summary>
		/// 在最终飞行目标位置造成伤害
		/// </summary>
		private void Attack()
		{
			//技能攻击数量
			GeometryEntitySkill skill = entityData.skill;
			int atkNum = skill.GetAtkNum();
			RangeInfo rangeInfo = skill.GetDmgRange();		//影响范围

			// Targets are searched around the frame target position with the caster as the source,
			// attack step 2 and the cast direction.
			VInt3 tPos = GetFrameTargetPos();

			var relInfo = new SkillRelTransInfo();
			relInfo.posX = tPos.x;
			relInfo.posY = tPos.y;
			relInfo.posZ = tPos.z;
			relInfo.dirX = entityData.transInfo.dirX;
			relInfo.dirZ = entityData.transInfo.dirZ;
			relInfo.atkStep = 2;
			var targetType = BattleDefine.TargetPriorityType.none;
			var skillTargerType = (BattleDefine.TargetPriorityType)skill.GetConfig().priority_type;
			// Skills whose priority is random, highest HP or special monster are switched to
			// nearest-distance selection here; every other priority becomes none.
			if (skillTargerType == BattleDefine.TargetPriorityType.standard_random
				|| skillTargerType == BattleDefine.TargetPriorityType.hp_height
				|| skillTargerType == BattleDefine.TargetPriorityType.spec_find_monster)
			{
				targetType = BattleDefine.TargetPriorityType.target_lately_dis;	
			}
			List<int> targetIds = GeometrySkillSelector.SkillFindEntity(relEntity, rangeInfo, skill, relInfo,
				null, atkNum, targetType);

			BattleHitParam hitParam = new BattleHitParam()
			{
				skillId = entityData.skillId,
				skillLev = entityData.skillLev,
				groupIndex = entityData.groupIndex,
			};
			foreach(int targetId in targetIds)
			{
				battleHitResultCtrl.HitResult(entityData.relId,targetId,BattleDefine.HitType.skill,hitParam, entityData.id);
				//不用监听HitResult里的HitSetTarget，因为HitResult会不一定发送HitSetTarget
				//如果中途关掉，有些特效就会没关闭，因此直接这里判断并播放特效
				//播放受击特效
				PlayHitEffect(entityData.relId, targetId);
				
				//技能飞行攻击对目标第一次攻击（可命中造成伤害）
				if (dicAttackAllTargetEntityId.Contains(targetId) == false)
				{
					dicAttackAllTargetEntityId.Add(targetId);
					battleEventCtrl.OnAtkEntityAllTargetFirstAtk(this, entityData.relId, targetId, entityData.skillId, entityData.isEnergyAtk, entityData.id);
				}
			}
			// The list is pooled and goes back to the pool here, so it must not be used after this
			// line.
			FindListIntPool.Release(targetIds);

			// Only the removal flag is set here; the entity actually leaves the proxy on the next
			// UpdateLogic call.
			SetRemove(true);
		}
		
		/// <summary>
		/// 取消攻击实体
		/// </summary>
		/// <returns></returns>
		private bool IsCancel()
		{
			// Whenever the removal flag is set, each call asks the proxy to remove only this
			// entity and returns true.
			if (isRemove == false)
				return false;

			//这里只管理自己
			battleEntityProxy.RemoveAtkEntity(this);
			
			return true;
		}
		
		public override void SetRemove(bool flag, bool force = false)
		{
			// A call with the current flag does nothing. Setting the flag hides the object, but
			// clearing it does not show the object again.
			if (isRemove == flag)
				return;
			
			isRemove = flag;
			
			if (flag)
			{
				SetActive(false);
			}
		}

		private void PlayHitEffect(int atkEntityId, int targetId)
		{
			int hitEffectId = GetInt("hitEffectId");
			// A nonzero hitEffectId in the skill parameters overrides the value from the entity
			// config.
			int overridedHitEffectId = entityData.skill.GetSkillParamsInt("hitEffectId");
			if (overridedHitEffectId != 0)
				hitEffectId = overridedHitEffectId;

			int hitBoneType = GetInt("hitBoneType");
			bool hitIsBreakBone = GetBool("hitIsBreakBone");
			int hitEffectLastTime = GetInt("hitEffectLastTime");
			int hitAudioId = GetInt("hitAudioId");
			battleEffectCtrl.PlayHitEffect(atkEntityId, targetId, hitEffectId, hitBoneType, hitIsBreakBone, hitEffectLastTime, hitAudioId);
		}
		#endregion
	}
}
