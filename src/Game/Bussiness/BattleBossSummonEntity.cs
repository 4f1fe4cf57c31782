/*
 * Drives a projectile-like summon marker from a parent entity to a target grid cell and then
 * queues the creation of a unit there. Create computes the start point from the parent's position,
 * facing and a configured offset, fixes the target cell, and derives a speed so the trip lasts
 * about the configured time. It also shows a marker effect at the target. Each UpdateLogic tick
 * advances the entity along a straight line or a Bezier arc, chosen by the same flyMode attribute
 * read in Create. On arrival, OnMoveComplete removes the entity and queues a
 * CreateOppositeUnitFrameAction built from the summon parameters.
 */
namespace Game.Bussiness
{
	using Game.BussinessData;
	using Game.Logic;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using UnityEngine.UI;
	
	public class BattleBossSummonEntity : BattleBaseAtkEntity
	{
		/// <summary>
		/// Start of the flight, taken from the VInt3 pool when the object is built; __delete
		/// returns it to the pool only when pooling is enabled.
		/// </summary>
		private VInt3 summonBeginPos = VInt3.Pop();
		/// <summary>
		/// Bezier control point; it is only assigned in Parabola mode, so it stays null for
		/// straight flights and __delete checks it before pushing.
		/// </summary>
		private VInt3 summonCenterPos;

		/// <summary>
		/// Set once the flight ends, so later UpdateLogic calls do nothing after the entity has
		/// been removed.
		/// </summary>
		private bool isSummonUnitRun;

		private int maxMoveTime;
		private int elapsedTime;

		/// <summary>
		/// Arc progress in thousandths (0 to 1000); reaching 1000 ends the flight in both modes.
		/// </summary>
		private int moveRate;
		private int finalX;
		private int finalZ;
		private int speed;

		private int poolEffectId;

		// 中间控制参数[突刺触发]
		public SummonParamElement summon;

		private enum FlyMode
        {
			StraightLine = 0,
			Parabola = 1
        }

		private BossSummonEntityData currentEntityData;

		public BattleBossSummonEntity(SkillEntityData entityData) : base(entityData)
        {
			currentEntityData = entityData as BossSummonEntityData;
        }

		protected override void __delete()
        {
			if (BattleDefine.isUseVIntPool)
			{
				if (summonBeginPos != null)
				{
					VInt3.Push(summonBeginPos);
				}

				if (summonCenterPos != null)
				{
					VInt3.Push(summonCenterPos);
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
			this.CreateObject();

			BattleBaseEntity parentEntity = battleEntityProxy.GetEntity(currentEntityData.relId);
			VInt3 parentPos = parentEntity.GetPos();
			VInt3 parentForward = parentEntity.GetForward();

			VInt3 flyOffsetPos = this.GetVInt3(BattleDefine.EntityAttrName.fly_offsetPos);
			VInt3 offsetPos = VInt3.Pop(flyOffsetPos.x, flyOffsetPos.y, flyOffsetPos.z);

			VInt3 newOffsetPos = IntMath.Transform(offsetPos, parentForward, parentPos);

			// The height uses the parent's posY plus the raw offset y rather than the transformed
			// y, so the start height is not affected by the parent's facing.
			this.InitPos(newOffsetPos.x, parentEntity.posY + flyOffsetPos.y, newOffsetPos.z);
			
			this.summonBeginPos.Set(newOffsetPos.x, parentEntity.posY + flyOffsetPos.y, newOffsetPos.z);

			// 目标点
			TinyPos toGridPos = battleLevelProxy.GetGridPos(this.currentEntityData.grid);
			this.finalX = toGridPos.x;
			this.finalZ = toGridPos.z;

			// Group 1 gets route 2 and every other group gets route 1.
			if (currentEntityData.groupIndex == 1)
            {
				currentEntityData.routeIndex = 2;
			}
			else
            {
				currentEntityData.routeIndex = 1;
			}

			this.targetPos.Set(finalX, BattleDefine.offsetY, finalZ);
			this.maxMoveTime = this.GetInt(BattleDefine.EntityAttrName.downTime, 0);

			// dis is the start-to-target distance in the same integer units as positions; the
			// direction is normalized after dis is measured.
			VInt3 dir = VInt3.SafeSubDir(this.targetPos, this.summonBeginPos, parentForward);
			int dis = dir.magnitude;
			dir.Normalize();

			FlyMode flyMode = (FlyMode)this.GetInt(BattleDefine.EntityAttrName.flyMode, 0);

			if (flyMode == FlyMode.Parabola)
			{
				int maxHeight = 500;
				// Longer throws are stretched. For example, dis 6000 gives ratio 2, so the flight
				// time triples and maxHeight becomes 1500. A dis of 2000 or less gives a
				// non-positive ratio and leaves both unchanged.
				int ratio = IntMath.Divide(dis - 2000, 2000);

				if (ratio > 0)
				{
					this.maxMoveTime = this.maxMoveTime * (1 + ratio);
					maxHeight *= (1 + ratio);
				}

				// For dis 6000 and maxHeight 1500, centerY is 4000. The control point is placed
				// 8000 up and 3000 forward along dir from the start.
				int centerY = IntMath.Divide(dis * 1000, maxHeight);
				offsetPos = VInt3.Pop(0, centerY * 2, IntMath.Divide(dis, 2));
				this.summonCenterPos = IntMath.Transform(offsetPos, dir, this.summonBeginPos);
			}

			// Speed is distance per 1000 time units. For example, dis 4000 over maxMoveTime 1000
			// gives 4000, which is also stored as the base move speed attribute.
			this.speed = BattleUtils.Divide(dis * 1000, this.maxMoveTime);
			this.SetAttr(BattleDefine.EntityAttrName.base_move_speed, this.speed);

			this.ShowTargetPosEffect();
		}

		private void CreateObject()
		{
			this.poolEffectId = this.GetInt(BattleDefine.EntityAttrName.flyEffectId);
			gameObject = null;
			// isNeedShow is set only when a new empty bound is fetched, and the flight effect is
			// attached only if a nonzero effect id is configured.
			bool isNeedShow = false;

			if (gameObject == null)
			{
			    BattleUtils.GetEmptyBound(entityData.groupIndex, 
			        out this.gameObject, out this.transform, out this.tposeTransform);
				isNeedShow = true;
			}

			if (isNeedShow && this.poolEffectId != 0)
			{
				int layer = KvData.Layer.customLayer3;
				string path = UtilsPath.GetSkillEffect(this.poolEffectId);
				bulletEffect = new BulletEffect(entityData.groupIndex);
				bulletEffect.SetEffectPath(path, poolEffectId);
				bulletEffect.SetLayer(layer);
				bulletEffect.BindParent(this.tposeTransform);
				bulletEffect.Play();
			}

			if (DebugUtils.IS_DEBUG)
			{
				this.gameObject.name = string.Format("召唤单位行为实体.[释放ID.{0}][id.{1}]", currentEntityData.relId, currentEntityData.id);
			}
		}

		private void OnMoveComplete()
		{
			isSummonUnitRun = true;

			// The entity is removed before the unit action is queued. A zero gateId in summon
			// falls back to the current gate.
			battleEntityProxy.RemoveAtkEntity(this, true);

			int round = battlePvpProxy.round;
			int gateId = summon.gateId == 0 ? battlePvpProxy.curGateId : summon.gateId;

			CreateOppositeUnitFrameAction action = new CreateOppositeUnitFrameAction()
            {
				round = round,
				gateId = gateId,
				baseId = GetInt(BattleDefine.EntityAttrName.baseId),
				lineId = summon.lineId,
                groupIndex = summon.groupIndex,
				gridIndex = summon.gridIndex,
				hasTransmitEffect = false,
				parentEntityId = entityData.relId,

				tempRouteIndex = summon.tempRouteIndex,
				buffId = summon.buffId,
				buffValue = summon.buffValue
			};

			battleFrameActionCtrl.AddCreateOppositeUnit(action);
		}

        public override void UpdateLogic(int delta)
		{
			if (isSummonUnitRun)
			{
				return;
			}

			// Any flyMode value other than 0 or 1 leaves the entity where it is.
			FlyMode flyMode = (FlyMode)this.GetInt(BattleDefine.EntityAttrName.flyMode, 0);

			if (flyMode == FlyMode.Parabola)
			{
				UpdateParabolaLogic(delta);
			}
			else if(flyMode == FlyMode.StraightLine)
			{
				UpdateStraightLineLogic(delta);
			}
		}

		private void UpdateParabolaLogic(int delta)
		{
			// Both end checks run before any movement, so completion is detected on the call after
			// the last position is set.
			if (moveRate >= 1000)
			{
				OnMoveComplete();
				return;
			}

			// 动画时间已到
			if (elapsedTime >= maxMoveTime)
			{
				OnMoveComplete();
				return;
			}

			elapsedTime += delta;

			// Progress grows by speed*delta/2000 thousandths. For speed 4000 and delta 66, that is
			// 132 per tick, capped at 1000.
			int deltaRate = IntMath.Divide(speed * delta, 2000);
			moveRate += deltaRate;

			if (moveRate > 1000)
			{
				moveRate = 1000;
			}

			int nextX;
			int nextY;
			int nextZ;
			BattleUtils.GetBezierCurveNextPos(moveRate, this.summonBeginPos, this.summonCenterPos,
				this.targetPos, out nextX, out nextY, out nextZ);

			this.SetFrameTargetPos(nextX, nextY, nextZ);
		}

		private void UpdateStraightLineLogic(int delta)
        {
			if (moveRate >= 1000)
			{
				OnMoveComplete();
				return;
			}

			// 直线移动
			VInt3 dir = this.targetPos - this.lastPos;
			int magnitude = dir.magnitude;
			int offset = IntMath.Divide(this.speed * 66, 1000);

			if (offset< magnitude)
            {
				VInt3 newPos = this.lastPos + dir.NormalizeTo(offset);
				this.SetFrameTargetPos(newPos.x, newPos.y, newPos.z);
			}
			else
			{
				this.SetFrameTargetPos(this.targetPos.x, this.targetPos.y, this.targetPos.z);
				this.moveRate = 1000;
			}
		}

		private void ShowTargetPosEffect()
        {
			// Times come in milliseconds and positions in thousandths, so they are scaled by 0.001
			// for the effect. The effect layer is customLayer5 when isTop is set and customLayer3
			// otherwise.
			int attEffectId    = this.GetInt(BattleDefine.EntityAttrName.targetPos_effectId, 0);
			int groupIndex     = entityData.groupIndex;
			// 这个释放点没有父节点
			Transform parent   = MultiPlayer.Instance.GetEffectNode(groupIndex);
			bool isTop         = this.GetBool(BattleDefine.EntityAttrName.targetPos_isTop, false);
			bool isBottom      = this.GetBool(BattleDefine.EntityAttrName.targetPos_isBottom, false);
			int lastTime       = this.GetInt(BattleDefine.EntityAttrName.targetPos_lastTime, 0);
			int waitTime     = this.GetInt(BattleDefine.EntityAttrName.targetPos_waitTime, 0);
			int layer          = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
			string path        = UtilsPath.GetSkillEffect(attEffectId);

			SimpleEffect effect = new SimpleEffect( groupIndex);
			effect.SetIsTop(isTop);
			effect.SetIsBottom(isBottom);
			effect.SetEffectPath(path, attEffectId);
			effect.SetLayer(layer);
			effect.SetTime(lastTime * 0.001f, waitTime * 0.001f);
			effect.SetPos(this.targetPos.x * 0.001f, this.targetPos.y * 0.001f, this.targetPos.z * 0.001f);
			effect.BindParent(parent);
			effect.Play();

			// Ownership of the marker effect passes to the effect manager, so it is not cleaned up
			// in __delete.
			EffectManager.Instance.AddHostingEffect(effect);
		}
	}
}
