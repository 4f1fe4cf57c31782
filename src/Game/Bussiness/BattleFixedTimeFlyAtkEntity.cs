/*
 * Flies a projectile from the caster to a target entity's position or a fixed position within a
 * time budget, then damages whatever is found there. Create fixes the begin and target points and
 * turns the configured mode into a straight or arc flight depending on distance. It also derives a
 * speed and writes it into the move_speed attribute. UpdateLogic advances either a Bezier progress
 * value or a fixed step toward targetPos. Each path calls OnMoveComplete, which attacks, plays the
 * target effect and removes the entity from the proxy. UpdateMoveRender interpolates the drawn
 * position and applies any pending rotation.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Logic;
using Game.BussinessData;

namespace Game.Bussiness
{
	//定时飞行攻击实体
	public class BattleFixedTimeFlyAtkEntity : BattleBaseAtkEntity
	{
		private enum FlyMode
		{
			StraightLine = 0,//直线
			Parabola = 1//抛物线
		}

		/// <summary>
		/// Bezier control point for arc mode; __delete returns it to the pool when pooling is
		/// enabled.
		/// </summary>
		private VInt3 centerPos;//抛物线中心点
		private bool needRotate;
		private int elapsedTim;//经过的时间
		/// <summary>
		/// Flight progress from 0 to 1000; reaching 1000 ends the flight on the next update.
		/// </summary>
		private int moveRate;

		/// <summary>
		/// Used as a flight time in delta units: it caps elapsedTime in arc mode and is the divisor
		/// that turns distance into speed.
		/// </summary>
		private int maxMoveTime;//最大移动次数
		private bool secondHarm;	//是否算二段伤害
		private FlyMode flyMode;	//飞行模式=0直线,1抛物线,
		/// <summary>
		/// Computed as dis * 1000 / maxMoveTime, that is, distance per 1000 time units.
		/// </summary>
		private int speed;//每帧的移动速度
		protected int elapsedTime = 0;

		private int poolEffectId;
		private FixedTimeFlyAtkEntityData currentEntityData;

		public BattleFixedTimeFlyAtkEntity(SkillEntityData entityData):base(entityData)
		{
			currentEntityData = entityData as FixedTimeFlyAtkEntityData;
		}

		protected override void __delete()
		{
			//删除跟位置相关的不要
			if(BattleDefine.isUseVIntPool)
			{
				if(centerPos != null)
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
			CreateObject();

			BattleBaseEntity relEntity = battleEntityProxy.GetEntity(currentEntityData.relId);
			VInt3 curPos = relEntity.GetPos();

			var cp = curPos;
			InitPos(cp.x, relEntity.posY, cp.z);
			beginPos.Set(cp.x, relEntity.posY, cp.z);

			VInt3 tPos = VInt3.Pop();
			// A live target's current position takes precedence over the stored targetPos; with
			// neither, the freshly popped VInt3 is used.
			if (currentEntityData.targetId != 0)
			{
				BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(currentEntityData.targetId);
				tPos = targetEntity.GetPos();
			} 
			else if (currentEntityData.targetPos != null)
			{
				tPos = currentEntityData.targetPos;	
			}

			targetPos.Set(tPos.x, tPos.y, tPos.z);

			RotateToPos(tPos);

			int dis = (tPos - curPos).magnitude;
			maxMoveTime = 400;//已经写死

			flyMode = (FlyMode)GetInt("flyMode");
			// Arc mode under 3500 units of distance becomes a straight line with a budget of 200.
			// Otherwise each full 2000 beyond 2000 adds a step: dis 7000 gives overLength 2, so
			// maxMoveTime 1200 and height 3000. The control radius is then 7000 * 1000 / 3000 =
			// 2333, and the offset is (0, 4666, 3500) along forward from beginPos.
			if (flyMode == FlyMode.Parabola)
			{
				if (dis < 3500) {
					flyMode = FlyMode.StraightLine;
					maxMoveTime = 200;
				} else {//抛物线
					flyMode = FlyMode.Parabola;
					int height = 1000;
					int overLength = IntMath.Divide(dis-2000,2000);//超过3米算,按照每2米计算
					if (overLength > 0) {
						maxMoveTime *= (1 + overLength);//越远飞行时间越长
						height *= (1 + overLength);//越远抛物线弧线越高
					}
					int targetR = IntMath.Divide(dis * 1000, height);//抛物线中心点的目标半径
					VInt3 centerDir = VInt3.Pop (0, targetR * 2, IntMath.Divide(dis, 2));//取中心偏移点
					centerPos = centerDir.Transform (forward, beginPos);
				}
			}

			// For example dis 7000 over 1200 gives speed 5833. Writing it into the attribute keeps
			// move_speed equal to the computed speed.
			speed = BattleUtils.Divide(dis * 1000, maxMoveTime);
			entityData.attr[BattleDefine.Attr.move_speed] = speed;
		}

		public void CreateObject()
		{
			poolEffectId = GetInt("fly_effectId");

			// Clearing gameObject makes the null check always pass, so each call fetches a fresh
			// pooled object.
			gameObject = null;
			bool isNewEffect = false;
			if(gameObject == null)
			{
				BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
				isNewEffect = true;
			}

			if (isNewEffect && poolEffectId != 0)
			{
				// The bullet always uses customLayer3; this class has no top-layer option for it.
				int layer = KvData.Layer.customLayer3;
				string path = UtilsPath.GetSkillEffect(poolEffectId);

				bulletEffect = new BulletEffect(entityData.groupIndex);
				bulletEffect.SetEffectPath(path, poolEffectId);
				bulletEffect.SetLayer(layer);
				bulletEffect.BindParent(tposeTransform);
				bulletEffect.Play();
			}

			if (DebugUtils.IS_DEBUG)
				gameObject.name = string.Format("飞行固定时间攻击实体.[释放ID.{0}][id.{1}]", currentEntityData.relId, currentEntityData.id);
		}

		public void ShowTargetPosEffect()
		{
			int effectId = GetInt("targetPos_effectId");
			if (effectId == 0)
			{
				return;
			}
			int groupIndex = entityData.groupIndex;
			Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
			// Placed at the frame target position with no offset.
			VInt3 pos = GetFrameTargetPos();
			var isPreTop = GetBool("targetPos_isTop");
			int layer = isPreTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;	
			string preEffectPath = UtilsPath.GetSkillEffect(effectId);

			var effect = new SimpleEffect(groupIndex);
			effect.SetEffectPath(preEffectPath, effectId);
			effect.SetLayer(layer);
			effect.SetTime(GetInt("targetPos_lastTime") * 0.001f, GetInt("targetPos_waitTime") * 0.001f);
			effect.SetPos(pos.x * 0.001f, pos.y * 0.001f, pos.z * 0.001f);
			effect.BindParent(parent);
			effect.Play();

			//受proxy托管生命周期
			EffectManager.Instance.AddHostingEffect(effect);
		}

		/// <summary>
		/// 移动完成后的
		/// </summary>
		/// <param name="entity">Entity.</param>
		public override void OnMoveComplete(BattleBaseAtkEntity entity = null)
		{
			//没有碰撞,就直接攻击，停留在场景中了
			Attack();

			//播放特效
			ShowTargetPosEffect();

			//移除实体
			battleEntityProxy.RemoveAtkEntity(this);
		}

		public void Attack()
		{
			List<int> targetIds = null;

			int atkNum = entityData.skill.GetAtkNum();
			// A dmgNum of -1 keeps the skill's attack count; any other value replaces it.
			if (GetInt("dmgNum") != -1)
				atkNum = GetInt("dmgNum");

			VInt3 tPos = GetFrameTargetPos();
			RangeInfo rangeInfo = entityData.skill.GetDmgRange();
			var relInfo = new SkillRelTransInfo();
			relInfo.posX = tPos.x;
			relInfo.posY = tPos.y;
			relInfo.posZ = tPos.z;
			relInfo.dirX = currentEntityData.transInfo.dirX;
			relInfo.dirZ = currentEntityData.transInfo.dirZ;

			var targetType = BattleDefine.TargetPriorityType.keep;
			// The search uses this entity as its source, with the keep priority type, centred on
			// the frame target position and facing the cast direction.
			targetIds = GeometrySkillSelector.SkillFindEntity(this,rangeInfo,entityData.skill,relInfo,
				null,atkNum,targetType);

			if (targetIds.Count > 0)
			{
				BattleHitParam hitParam = new BattleHitParam()
				{
					skillId = currentEntityData.skillId,
					skillLev = currentEntityData.skillLev,
					groupIndex = entityData.groupIndex,
				};
				foreach(int targetId in targetIds)
				{
					battleHitResultCtrl.HitResult(entityData.relId,targetId,BattleDefine.HitType.skill, hitParam, 0);

					//不用监听HitResult里的HitSetTarget，因为HitResult会不一定发送HitSetTarget
					//如果中途关掉，有些特效就会没关闭，因此直接这里判断并播放特效
					//播放受击特效
					int hitEffectId = GetInt("hit_effectId");
					// The hit effect settings are read again from config for every target, under
					// hit_-prefixed keys.
					int hitBoneType = GetInt("hit_boneType");
					bool hitIsBreakBone = GetBool("hit_isBreakBone");
					int hitEffectLastTime = GetInt("hit_effectLastTime");
					int hitAudioId = GetInt("hitAudioId");
					battleEffectCtrl.PlayHitEffect(entityData.relId, targetId, hitEffectId, hitBoneType, hitIsBreakBone, hitEffectLastTime, hitAudioId);
				}
			}
			// Pooled list returned here; it must not be used afterwards.
			FindListIntPool.Release(targetIds);
		}

		public override void UpdateLogic(int delta)
		{
			if (flyMode == FlyMode.Parabola)
				UpdateParabolaLogic(delta);
			else if (flyMode == FlyMode.StraightLine)
				UpdateStraightLineLogic(delta);
		}

		/// <summary>
		/// 两位数求方程,抛物线类型
		/// </summary>
		public void UpdateParabolaLogic(int delta)
		{
			// Both end checks run before advancing, so completion happens on the update after
			// progress reaches 1000 or elapsedTime reaches maxMoveTime.
			if (moveRate >= 1000) {
				OnMoveComplete();
				return;
			}
			if (elapsedTime >= maxMoveTime) {
				OnMoveComplete();
				return;
			}

			elapsedTime += delta;
			// Progress per update is speed * delta / 2000, so it reaches 1000 after about 2000 *
			// maxMoveTime / dis. For example dis 7000 and maxMoveTime 1200 add about 192 per delta
			// of 66 and finish after roughly 343 units, well before the 1200 cap.
			int offset = IntMath.Divide(speed*delta, 2000);
			moveRate += offset;
			if (moveRate > 1000)
				moveRate = 1000;

			int x, y, z;
			BattleUtils.GetBezierCurveNextPos(moveRate, beginPos, centerPos, targetPos, out x, out y, out z);
			SetFrameTargetPos(x, y, z);
			
		    // Once progress passes half of CeilRate, and only while needRotate is set, a 90 degree
		    // turn is queued for UpdateMoveRender.
		    if(moveRate > BattleConst.CeilRate/2 && needRotate)//旋转
		    {
		    	targetRotate = 90;
				needRotate = false;
		    }
		}

		public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false)
		{
			moveStep += intDelta;
			// moveStep accumulates render time and is measured against a 66-unit logic step. A
			// frameLerp of 1 or more, or immediate, jumps straight to the frame target.
			float step = frameLerp >= 1f ? 1.0f : (float)moveStep/66;

			if (renderPos != frameTargetPos || immediate)
			{
				if (immediate)
					step = 1.0f;

				// Interpolates from lastPos into renderPos. Positions are integer thousandths, so
				// they are scaled by 0.001 for the transform.
				VInt3.Lerp(lastPos, frameTargetPos, step, renderPos);

				CustomUnityUtils.SetLocalPosition(transform,
					renderPos.x * 0.001f,
					renderPos.y * 0.001f,
					renderPos.z * 0.001f
				);
			}

			UpdateScale(delta, frameLerp);
			
			// A pending rotation is used up at rotateSpeed * delta per render frame, and the last
			// step applies the remainder and clears targetRotate. For example 90 with 20 per frame
			// goes 70, 50, 30, 10, then 0. The same turn is applied to both rotationQuat and
			// forwardQuat.
			if (targetRotate == 0) {
				return;
			}

			float offsetRotate = entityData.rotateSpeed.Value*delta;
			if (offsetRotate >= Mathf.Abs (targetRotate)) {
				offsetRotate = targetRotate;
				targetRotate = 0;
			} else {
				if (targetRotate < 0) {
					offsetRotate = -1.0f * offsetRotate;
				}
				targetRotate -= offsetRotate;
			}
			lastRotate += offsetRotate;//记录插值旋转值
			Quaternion temp = BattleConst.AngleAxisToQuat (offsetRotate, BattleConst.constUp);
			rotationQuat *= temp;
			forwardQuat *= temp;
			SetRotate();
		}

		/// <summary>
		/// 两位数求方程,直线类型
		/// </summary>
		public void UpdateStraightLineLogic(int delta)
		{
			if (moveRate >= 1000) {
				OnMoveComplete();
				return;
			}
			VInt3 toPos = targetPos - lastPos;
			int dis = toPos.magnitude;
			// Each update moves a fixed speed * 66 / 1000 from lastPos, regardless of delta; speed
			// 5000 gives 330. When that step is not shorter than the remaining distance, the
			// position snaps to targetPos and moveRate is set to 1000, so the next update
			// completes.
			int distance = IntMath.Divide(speed * 66, 1000);
			if (distance < dis)
			{
				VInt3 v3 = lastPos + toPos.NormalizeTo(distance);
				SetFrameTargetPos(v3.x, v3.y, v3.z);
			}
			else
			{
				SetFrameTargetPos(targetPos.x, targetPos.y, targetPos.z);
				moveRate = 1000;
			}
		}
	}
}
