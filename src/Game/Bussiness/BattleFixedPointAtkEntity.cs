/*
 * Launches a projectile from the caster toward a fixed target position, in a straight line or
 * along a Bezier arc. On arrival it plays a hit-position effect and removes itself; this class
 * deals no damage. Create builds the body, shows a pre-effect at the target, places the entity on
 * the caster and reads flyMode. UpdateLogic dispatches per mode. The straight mode finishes
 * through the MoveToLockY callback and the arc mode from UpdateArcMoveLogic, and both end in
 * OnMoveComplete, which deletes the pre-effect before showing the hit effect.
 */
using UnityEngine;
using Game.Logic;

namespace Game.Bussiness
{
	//固定点攻击实体
	public class BattleFixedPointAtkEntity : BattleBaseAtkEntity
	{
		private enum FlyMode
		{
			StraightLine = 0,		//直线
			Parabola 				//抛物线
		}

		/// <summary>
		/// Bezier control point, set only in parabola mode; __delete returns it to the VInt3 pool
		/// when pooling is enabled.
		/// </summary>
		private VInt3 centerPos;//抛物线中心点
		private VInt3 flyTargetPos;	//飞行目标点
		/// <summary>
		/// Arc progress on a scale from 0 to 1000.
		/// </summary>
		private int curRate;

		/// <summary>
		/// Kept so the hosted pre-effect can be deleted early, on arrival or at teardown.
		/// </summary>
		private SimpleEffect preEffect;
		private FixedFlyEntityData currentEntityData;

		private int poolEffectId;
		private int flyMode;
		public BattleFixedPointAtkEntity(SkillEntityData entityData):base(entityData)
		{
			currentEntityData = entityData as FixedFlyEntityData;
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

			RemoveEffect();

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
			PlayPreEffect();

			BattleBaseEntity relEntity = battleEntityProxy.GetEntity(currentEntityData.relId);
			VInt3 curPos = relEntity.GetPos();

			// X and Z come from GetPos, but Y comes from posY.
			InitPos(curPos.x, relEntity.posY, curPos.z);
			InitRotate(curPos, currentEntityData.targetPos);

			//0=直线移动到目标位置上，1=抛物线到目标位置上等于时间到时执行命中函数
			flyMode = GetInt("flyMode");

			// height = dis * 1000 / timeHalfFly, where timeHalfFly is the first value of skill
			// const 8 minus arcHeightFactor, so a larger factor raises the arc. The offset (0, 2 *
			// height, dis / 2) is turned by dir and placed at beginPos. For example dis 4000 with
			// timeHalfFly 2000 gives height 2000, an offset 4000 up and 2000 along the path.
			if (flyMode == (int)FlyMode.Parabola) {
				beginPos = curPos;
				flyTargetPos = currentEntityData.targetPos;

				VInt3 dir = flyTargetPos - beginPos;	//方向
				int dis = dir.magnitude;
				dir.Normalize();

				var dynamicValuetimeInfo = battleConfigProxy.Get_SkillData_data_const (8);	//半个击飞程序的固定时间
				var timeHalfFly = dynamicValuetimeInfo.GetArrayInt()[0] - GetInt("arcHeightFactor");	//判断一个速度高度调整系数,高度系数是正数时,时间缩短

				int height = IntMath.Divide(dis * 1000, timeHalfFly);
				VInt3 centerDir = VInt3.Pop(0, height * 2, IntMath.Divide(dis, 2));//取中心偏移点
				centerPos = centerDir.Transform(dir, beginPos);
			}
			else if (flyMode == (int)FlyMode.StraightLine) {
				MoveToLockY(currentEntityData.targetPos, OnMoveComplete);
			}
		}

		private void CreateObject()
		{
			poolEffectId = GetInt("flyEffectId", 0);

			bool isNewEffect = false;
			// A new object is fetched only when none is set, and the bullet effect is built only
			// together with a freshly fetched object.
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
				bulletEffect.SetEffectPath(path, poolEffectId);
				bulletEffect.SetLayer(layer);
				bulletEffect.BindParent(tposeTransform);
				bulletEffect.Play();
			}

			if (DebugUtils.IS_DEBUG)
				gameObject.name = string.Format("飞行固定时间攻击实体.[释放ID.{0}][id.{1}]", currentEntityData.relId, currentEntityData.id);
		}

		//播放预飞行特效
		private void PlayPreEffect()
		{
			int preEffectId = GetInt("preEffectId");
			if (preEffectId == 0)
				return;

			int groupIndex = entityData.groupIndex;
			Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
			var isPreTop = GetBool("prePos_isTop");
			int layer = isPreTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;	
			string preEffectPath = UtilsPath.GetSkillEffect(preEffectId);

			var effect = new SimpleEffect(entityData.groupIndex);
			effect.SetEffectPath(preEffectPath, preEffectId);
			effect.SetLayer(layer);
			// The pre-effect lasts preLastTime milliseconds, converted to seconds, with no wait.
			effect.SetTime(GetInt("preLastTime") * 0.001f, 0);
			effect.BindParent(parent);
			effect.SetPos(currentEntityData.targetPos.x * 0.001f, currentEntityData.targetPos.y * 0.001f, currentEntityData.targetPos.z * 0.001f);
			effect.Play();

			//受proxy托管生命周期
			EffectManager.Instance.AddHostingEffect(effect);

			preEffect = effect;
		}

		private void RemoveEffect()
		{
			if (preEffect != null)
			{
				preEffect.DeleteMe();
				preEffect = null;
			}
		}

		public override void UpdateLogic(int delta)
		{
			if (flyMode == (int)FlyMode.StraightLine)
				UpdateMoveLogic(delta);
			else if (flyMode == (int)FlyMode.Parabola)
				UpdateArcMoveLogic(delta);
		}

		//曲线移动逻辑
		private void UpdateArcMoveLogic(int delta)
		{
			// Progress per update is move_speed * delta / 1000. For example move_speed 2000 and
			// delta 66 add 132, which reaches 1000 on the 8th update. Progress is capped at
			// CeilRate before the Bezier lookup.
			int offset = IntMath.Divide((int)GetTotalAttr(BattleDefine.Attr.move_speed) * delta, 1000);
			curRate += offset;
			if (curRate > BattleConst.CeilRate)
				curRate = BattleConst.CeilRate;

			int x, y, z;
			BattleUtils.GetBezierCurveNextPos(curRate, beginPos, centerPos, flyTargetPos, out x, out y, out z);
			frameTargetPos.Set(x, y, z);

			// Completion fires in the same update in which progress reaches 1000.
			if (curRate >= 1000)
			{
				OnMoveComplete(null);
			}
		}

		public override void OnMoveComplete(BattleBaseAtkEntity entity)
		{
			//强制取消飞行特效
			if (preEffect != null)
				preEffect.SetActive(false);

			RemoveEffect();

			ShowTargetPosEffect();
			//移除实体
			battleEntityProxy.RemoveAtkEntity(this);
		}

		private void ShowTargetPosEffect()
		{
			// Unlike the frame position used during flight, this effect is placed at the data's
			// targetPos.
			int effectId = GetInt("hitEffectId");
			if (effectId == 0)
				return;

			int groupIndex = entityData.groupIndex;
			Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
			var isPreTop = GetBool("hitPos_isTop");
			int layer = isPreTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;	
			string preEffectPath = UtilsPath.GetSkillEffect(effectId);

			var effect = new SimpleEffect(groupIndex);
			effect.SetEffectPath(preEffectPath, effectId);
			effect.SetLayer(layer);
			effect.SetTime(GetInt("hitLastTime") * 0.001f, 0);
			effect.SetPos(currentEntityData.targetPos.x * 0.001f, currentEntityData.targetPos.y * 0.001f, currentEntityData.targetPos.z * 0.001f);
			effect.BindParent(parent);
			effect.Play();

			//受proxy托管生命周期
			EffectManager.Instance.AddHostingEffect(effect);
		}
	}
}
