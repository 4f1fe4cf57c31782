/*
 * Drives one flying attack from launch through flight to hit resolution, using integer
 * coordinates, a fixed-point progress value and pooled vectors. Create reads skill parameters to
 * pick a flyMode, computes start and target positions and a Bezier control point (centerPos), and
 * builds the visual through CreateObject. It then starts either a MoveToLockY leg or a per-tick
 * curve. UpdateLogic runs the cancel check, the delay countdowns, retargeting or homing, and then
 * the movement step for the current mode. Arrival calls OnMoveComplete, which fires events and
 * effects and hands each later tick to Attack, MonsterRangeAttack or VenomLockAttack. SetRemove
 * and __delete undo the venom bookkeeping and release pooled objects, the tpose and the effect
 * root.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// 攻击实体-飞行类
    /// </summary>
	public class BattleFlyAtkEntity : BattleBaseAtkEntity
	{
		/// <summary>
		/// Keeps a typed reference to the same entity data. It starts hidden: isStartHide makes
		/// CreateObject hide tposeTransform, and UpdateLogic shows it again only once delayFlyTime
		/// has run out.
		/// </summary>
		public BattleFlyAtkEntity(SkillEntityData entityData) : base(entityData)
		{
			currentEntityData = entityData as FlyAtkEntityData;
			isStartHide = true;
		}
		
		/// <summary>
		/// Cleanup order matters. centerPos goes back to the VInt3 pool only when pooling is on.
		/// The flyer is removed from the releaser's fly-spine list before its tpose is cancelled
		/// and deleted. The root goes back to the "empty_object" pool with its local scale and
		/// position reset so the pooled object starts clean. The base cleanup runs last.
		/// </summary>
		protected override void __delete()
		{
			if (BattleDefine.isUseVIntPool && centerPos != null)
			{
				VInt3.Push(centerPos);
				centerPos = null;
			}
			if (tpose != null)
			{
				if (relEntity != null)
				{
					relEntity.RemoveFlySpineEntitysByEntity(modelId, this);
				}
				TposeManager.Instance.CancelTpose(tpose);
				tpose.DeleteMe();
				tpose = null;
			}
			if (tposeRoot)
			{
				BattleUtils.PushBound("empty_object", tposeRoot);
				tposeRoot = null;
			}
			if (tposeRootTransform != null)
			{
				tposeRootTransform.SetLocalScale(1, 1, 1);
				tposeRootTransform.SetLocalPosition(0, 0, 0);
			}
			base.__delete();
		}
		
		public override void OnCompleteClean()
		{
			base.OnCompleteClean();
			// Cleared after the base clean-up, so currentEntityData must not be read once
			// OnCompleteClean has run.
			currentEntityData = null;
		}
	
		public override void Create()
		{
			// The create event is raised before relEntity is resolved, so listeners see the entity
			// before any flight state exists.
			battleEventCtrl.OnAtkEntityCreate(this, entityData.relId, entityData.skill.skillId);
			relEntity = battleEntityProxy.GetEntity(currentEntityData.relId);
			isDoubleAtk = false;
			int doubleAtkProb = entityData.skill.GetSkillParamsInt("doubleAtkProb");
			// The double-attack roll uses 50 plus the skill's doubleAtkProb. For example,
			// doubleAtkProb 10 gives CalcPercent(60). The roll is only made when isDoubleAttack is
			// set.
			if (GetBool("isDoubleAttack") && BattleHelper.CalcPercent(50 + doubleAtkProb))
			{
				isDoubleAtk = true;
			}
			int targetMode = GetInt("targetMode", 0);
			// GetInt returns 0 for a missing key, so ExistsParam is needed to tell an explicit
			// targetMode from an absent one. Only an explicit 3 turns on the locked-unit mode.
			isVenomLockUnit = ExistsParam("targetMode") && targetMode == 3;

			// CreateObject must run after isDoubleAtk and isVenomLockUnit are set, because it
			// picks the effect id from both. isFirst true allows the first-launch effect swap for
			// locked units.
			CreateObject(true);

			// Locked-unit setup. needReturnCD stays true until the flyer arrives, so SetRemove
			// before arrival resets the skill cooldown. isVenomSymbiosisCount tells SetRemove
			// whether a symbiosis count must be reduced.
			if (isVenomLockUnit)
			{
				isUpdateRenderRotate = true;
				needReturnCD = true;
				curVenomCrit = 0;
				venomEffectId = GetInt("venomEffectId");
				venomEffectSpineID = entityData.skill.GetSkillParamsInt("venomEffectSpineID", 0);
				isVenomBig = entityData.skillId == 40503;
                venomEndEffectId = 301794;
    			venomDevourResetCount = -1;
    			isVenomSymbiosisCount = true;
			}

			flyMode = GetInt("flyMode", 0);
			// Locked units fly straight regardless of configuration, although arcFlyMode further
			// down can still replace this value.
			if (isVenomLockUnit)
			{
				flyMode = 0;
			}
			isNotAttack = GetBool("isNotAttack");

			// A missing or zero delayFlyTime falls back to the data's delayAttackInterval. A
			// flight with neither value starts on the first tick.
			delayFlyTime = ExistsParam("delayFlyTime") ? GetInt("delayFlyTime") : 0;
			if (delayFlyTime == 0)
			{
				delayFlyTime = currentEntityData.delayAttackInterval;
			}
			delayRemoveTime = GetInt("delayRemoveTime");
			VInt3 pos = relEntity.GetPos();

			VInt3 targetPos = currentEntityData.targetPos;
            // The "偏移Z" entry of the skill's extra_param shifts the target along z. For example,
            // 500 moves a target at z=2000 to z=2500.
            int zOffset = ConfigUtils.GetParamInt(entityData.skill.GetBaseConfig().extra_param, "偏移Z");
			if (zOffset != 0)
			{
				targetPos = CloneUtils.Copytab(targetPos);
				targetPos.z += zOffset;
			}

			VInt3 offsetPos = GetVInt3("fly_offsetPos");

			// The configured fly offset keeps only x and z. The launch height comes later from
			// relEntity.posY.
			VInt3 tmpOffsetPos = VInt3.Pop(offsetPos.x, 0, offsetPos.z);
			// For this effect id, relEntity is cast to BattleRampartStrategyEntity, and the x and
			// z offsets come from the tower's current facing instead of the configuration.
			if (GetInt("fly_effectId") == 301405 && relEntity != null)
			{
				var tmpTowerForward = ((BattleRampartStrategyEntity)relEntity).GetTowerForward();
				tmpOffsetPos.x = tmpTowerForward.flyOffsetX;
				tmpOffsetPos.z = tmpTowerForward.flyOffsetZ;
			}
			//翻转对战，不攻击的飞行偏移量取反
			if (battleProxy.IsFlipBattle() || battleProxy.IsPvpFlipEntity(entityData.groupIndex))
            {
				if (isNotAttack)
                {
					tmpOffsetPos.z = -tmpOffsetPos.z;
				}
			}

			//2v2冤种联动，试炼和魔瞳
			if (entityData.skill.skillId == 34901 || entityData.skill.skillId == 35303 || entityData.skill.skillId == 35306)
            {
				if (isNotAttack && battleProxy.IsCooperate())
                {
					isNotMemory = true;
				}
			}

			// Except in modes 4 and 8, the offset is turned to match the releaser's facing by
			// GetEntityFowardBulletOffsetPos, unless fly_isOffsetPosNotForward is set. Otherwise
			// the offset is added as it stands, or mirrored by facing: for example, offset x=200
			// with forward.x>0 gives pos.x-200, and with forward.x<=0 gives pos.x+200.
			if (flyMode != 4 && flyMode != 8 && !GetBool("fly_isOffsetPosNotForward"))
			{
				pos = BattleUtils.GetEntityFowardBulletOffsetPos(relEntity, pos, tmpOffsetPos);
			}
			else
			{
				if (GetBool("fly_isOffsetPosDirectionFlip"))
				{
					pos = relEntity.GetForward().x <= 0 ? pos + tmpOffsetPos : pos - tmpOffsetPos;
				}
				else if (ExistsParam("fly_useOffsetPosForward"))
				{
					pos = relEntity.GetForward().x <= 0 ? pos + tmpOffsetPos : pos - tmpOffsetPos;
				}
				else
				{
					pos += tmpOffsetPos;
				}
				

			}	
		
			var skill = entityData.skill;
			// Skills whose extra_param 类型 equals 攻击衍生, and this one skill id, launch from the
			// position stored on the skill when one is set.
			if (ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击衍生" || skill.skillId == 40507)
			{
				VInt3 tmpBeginPos = skill.GetBeginPos();
				if (tmpBeginPos != null)
				{
					pos = tmpBeginPos;
				}
			}
			
			// These skills start invisible with curRate already at the end value. Retargeting
			// later sets curRate back to 0 before a curve is flown.
			if (skill.skillId == 40507 || skill.skillId == 40503)
			{
				curRate = 1000;
				SetActive(false);
			}
			if (skill.skillId == 40300)
			{
				targetPos.x += 3000;
				targetPos.z += 2000;
			}
			else if (skill.skillId == 40305)
			{
				// The flyer is sent 2500 back along x and 4000 along -z, but never below the lower
				// scene border plus 1400. For example, with pos.z=3000 and the border at 0,
				// max(-1000, 1400) gives z=1400.
				targetPos.x = pos.x - 2500;
				targetPos.y = pos.y;
				int minValue = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down) + 1400;
				targetPos.z = Math.Max(pos.z - 4000, minValue);
			}
			
			//离目标太近以至于无法飞行，目标上移
			if(flyMode == 4 && (targetPos-pos).magnitude <= 1600)
			{
				targetPos.z += 1000;
			}
			
			// A target id whose entity no longer exists ends the flyer before it is placed. A
			// target equal to the releaser marks a self attack.
			if (currentEntityData.targetId != 0)
			{
				var tmpEntity = battleEntityProxy.GetEntity(entityData.targetId);
				if (tmpEntity == null)
				{
					SetRemove(true);
					return;
				}
				if (entityData.targetId == entityData.relId)
				{
					isAttackSelf = true;
				}
			}
			// The launch height is the releaser's posY, not pos.y. This skill id raises the start
			// by 3000 in y and 1800 in z.
			int tmpBeginPosX = pos.x;
			int tmpBeginPosY = relEntity.posY;
			int tmpBeginPosZ = pos.z;
			if (skill.skillId == 60011)
			{
				tmpBeginPosY += 3000;
				tmpBeginPosZ += 1800;
			}
			InitPos(tmpBeginPosX, tmpBeginPosY, tmpBeginPosZ);
			
			// InitPos must come before InitRotate, and both must come before the root alignment
			// below, which reads the yaw InitRotate gave tposeTransform.
			InitRotate(pos, targetPos);
			//让子弹资源和坐标处理器匹配
			if (tposeRootTransform != null)
			{
				// The spine root cancels the yaw of tposeTransform and is tipped 90 degrees on x.
				// Flipped pvp groups get another 180 degrees so the model faces the other way.
				float tmpAngle = - tposeTransform.localEulerAngles.y;
				if (battleProxy.IsPvpFlipEntity(entityData.groupIndex))
                {
					tmpAngle += 180;
				}
				tposeRootTransform.SetLocalEulerAngles(90, tmpAngle, 0);
			}

			// -1 means "keep the current flyMode". Any other value replaces it, even after the
			// locked-unit or offset logic above has used the old mode.
			int arcFlyMode = GetInt("arcFlyMode", -1);
			if (arcFlyMode != -1)
			{
				flyMode = arcFlyMode;
			}

			//弧线高度系数
			arcHeightFactor = GetInt("arcHeightFactor");
			
			// A self attack skips flight entirely and goes straight to the arrival handling.
			if (isAttackSelf)
			{
				OnMoveComplete(null);
				return;
			}
			
			//翻转对战，反弹技能，改成反方向弧线移动
			if (battleProxy.IsFlipBattle() || battleProxy.IsPvpFlipEntity(entityData.groupIndex))
            {
				// In flipped battles, a non-attacking mode 5 flyer becomes mode 6, so its arc
				// bends to the opposite z side.
				if (isNotAttack && flyMode == 5)
                {
					flyMode = 6;
				}
			}
            
			// Modes 0 and 8 move with UpdateMoveLogic and mode 4 with UpdateParabolaLogic. Every
			// other mode uses UpdateArcMoveLogic, and isArcMove also controls whether
			// OnUpdateMoveRenderEnd applies the arc yaw.
			isArcMove = flyMode != 0 && flyMode != 4 && flyMode != 8;
			isNotRotate = skill.skillId == 40300;
	
			
			//抛物
			if (flyMode == 1)
			{
				//长度50%的点和垂直方向交叉点
				beginPos = pos;
				// Mode 1 puts the Bezier control point on the straight line, arcCenterPosRatio
				// thousandths of the way from the start. Both 0 and a missing value mean 500, the
				// midpoint: for example, length 6000 puts it 3000 along direc. The control point's
				// y is then flattened to the start height.
				flyTargetPos = targetPos;
				changeSpeedDistanceRatio = GetInt("changeSpeedDistanceRatio");
				startSpeedRatio = GetInt("startSpeedRatio");
				
				VInt3 direc = flyTargetPos - beginPos;
				long length = direc.magnitude;
				direc.Normalize();
				long elevation = IntMath.Divide(length, 5);
                long arcCenterPosRatio = GetInt("arcCenterPosRatio", 500);
                if (arcCenterPosRatio == 0)
                {
                    arcCenterPosRatio = 500;
                }
	            VInt3 tmpOffsetVInt3 = VInt3.Pop(0, 0, (int)IntMath.Divide(length * arcCenterPosRatio, 1000));
	            centerPos = IntMath.Transform(tmpOffsetVInt3, direc, beginPos);
				
				centerPos.y = beginPos.y;
			}
			//抛物，回旋镖
			else if (flyMode == 2 || flyMode == 3 || flyMode == 5 || flyMode == 6)
			{
				// The side arc first takes a point on the line at arcCenterPosRatio and then
				// pushes it sideways along direc × up by a random amount between elevation and
				// twice elevation. For example, length 5000 gives elevation 1000, so the push is
				// in the 1000 to 2000 range.
				beginPos = pos;
				flyTargetPos = targetPos;
				changeSpeedDistanceRatio = GetInt("changeSpeedDistanceRatio");
				startSpeedRatio = GetInt("startSpeedRatio");
				
				VInt3 direc = flyTargetPos - beginPos;
				long length = direc.magnitude;
				direc.Normalize();
				long elevation = IntMath.Divide(length, 5);
                long arcCenterPosRatio = GetInt("arcCenterPosRatio", 500);
                if (arcCenterPosRatio == 0)
                {
                    arcCenterPosRatio = 500;
                }
				VInt3 centerPos2 = IntMath.Transform(VInt3.Pop(0, 0, (int)IntMath.Divide(length * arcCenterPosRatio, 1000)), direc, beginPos);
				VInt3 yCross = VInt3.Cross(direc, VInt3.up);
				// Mode 3 takes the other side, mode 5 forces a positive z push and mode 6 a
				// negative one. The x sign is then matched to the releaser's facing, so the bulge
				// leans toward the side it is facing.
				if (flyMode == 3)
				{
					yCross = -yCross;
				}
                else if (flyMode == 5)
                {
	                yCross.z = Math.Abs(yCross.z);
                }
                else if (flyMode == 6)
                {
	                yCross.z = -Math.Abs(yCross.z);
                }
				if (relEntity.GetForward().x > 0)
				{
					if (yCross.x < 0)
					{
						yCross.x = -yCross.x;
					}
				}
				else
				{
					if (yCross.x > 0)
					{
						yCross.x = -yCross.x;
					}
				}
				VInt3 tmpOffsetVInt3 = VInt3.Pop(0, 0, BattleHelper.Random((int)elevation, (int)elevation * 2));
				centerPos = IntMath.Transform(tmpOffsetVInt3, yCross, centerPos2);
				centerPos.y = beginPos.y;
			}
			else if (flyMode == 7)
			{//飞高度随机
				// Mode 7 picks a random point along the line in steps of 100 thousandths from 200
				// upward, and a random sideways push of 2000 to 5000. Flights of 3800 or less are
				// fixed at 300 thousandths and push only 1000 to 1500. randFlyMode 3 flips the
				// side.
				beginPos = pos;
				flyTargetPos = targetPos;
				
				VInt3 direc = flyTargetPos - beginPos;
				long length = direc.magnitude;
				direc.Normalize();
				long elevation = IntMath.Divide(length, 5);

				long randomN = BattleHelper.Random(2, 10) * 100;
				if (length <= 3800)
				{
					randomN = 300;
				}
				VInt3 centerPos2 = IntMath.Transform(VInt3.Pop(0, 0, (int)IntMath.Divide(length * randomN, 1000)), direc, beginPos);
				VInt3 yCross = VInt3.Cross(direc, VInt3.up);
				if (GetInt("randFlyMode") == 3)
				{
					yCross = -yCross;
				}

				int randomZ = BattleHelper.Random(2000, 5000);
				if (length <= 3800)
				{
					randomZ = BattleHelper.Random(1000, 1500);
				}
				VInt3 tmpOffsetVInt3 = VInt3.Pop(0, 0, randomZ);
				centerPos = IntMath.Transform(tmpOffsetVInt3, yCross, centerPos2);
				centerPos.y = beginPos.y;
				
			}
			else if (flyMode == 4)
			{
				//父弹射物最近敌方目标位置一段不规则抛物
				beginPos = pos;
				// Mode 4 puts the control point next to the target rather than on the line. By
				// default it is offsetX=2000 across in x and 3×2000=6000 along z. Within 1600 it
				// is 100 and 300, and between 1600 and 3200 it is 1000 and 2000. The x side is
				// opposite the direction of travel.
				flyTargetPos = targetPos;
				VInt3 tmpForward = flyTargetPos - beginPos;
				int length = tmpForward.magnitude;
				tmpForward.Normalize();

				int offsetX = 2000;
				int offsetZ = 3;
				//距离最近目标1.6m以内，为了不让子弹射物撞上目标，
				if (length <= 1600)
				{
					offsetX = 100;
				}
				//距离最近目标1.6m-3.2m
				else if (length > 1600 && length <=3200)
				{
					offsetX = 1000;
					offsetZ = 2;
				}

				//正z轴朝向，控制centerpos偏离位置
				if (tmpForward.x < 0)
				{
					centerPos = VInt3.Pop(targetPos.x + offsetX, targetPos.y, targetPos.z + offsetZ * offsetX);
				}
				else {
					centerPos = VInt3.Pop(targetPos.x - offsetX, targetPos.y, targetPos.z + offsetZ * offsetX);
				}

				//速度与攻击实体位置-目标位置的距离
				allLen = length;
				// addRate is the curRate step per UpdateParabolaLogic call and does not depend on
				// delta. For example, a 3000-long flight gets 80 and reaches 1000 on the 13th tick
				// (80×13=1040, clamped). Beyond 8000 the step stays at 40.
				addRate = 40;		
				if (allLen <= 2000)     
				{                       
					addRate = 100;      
				}                       
				else if (allLen > 2000 && allLen <= 4000)
				{                       
					addRate = 80;       
				}                       
				else if (allLen > 4000 && allLen <= 6000)
				{                       
					addRate = 75;       
				}                       
				else if (allLen > 6000 && allLen <= 8000)
				{                       
					addRate = 60;       
				}

				int skillBulletSpeed = entityData.skill.GetSkillParamsInt("bulletSpeed");
				if (skillBulletSpeed != 0)
                {
					// A nonzero bulletSpeed skill parameter adds CalPctValue of it to the base
					// step.
					addRate += BattleHelper.CalPctValue(addRate, skillBulletSpeed);
				}

				switch (entityData.skillId)
				{
					case 12800:
					case 12803:
					case 12807:
					case 12810:
						//为了让父弹射物的弹射在内部，所以这里不会根据速度计算寿命，而是得到一个统一的寿命
						effectStartLifetime = 660000f / addRate;
						if (bulletEffect != null)
						{
							bulletEffect.SetStartLifetime((float) effectStartLifetime, null);
						}
						break;

				}
				
			}
			else if (flyMode == 8)
            {
				//慢速上浮一定距离，直线飞向目标，移动结束后不消失
				levitateDistance = GetInt("levitateDistance");
				// Mode 8 flies two legs. The first leg rises levitateDistance along z at
				// levitateSpeed. OnMoveComplete then restores levitateFinalSpeed and flies to the
				// real target.
				levitateSpeed = GetInt("levitateSpeed");
				levitateFinalTargetPos = targetPos;
				// The final speed is read from base move_speed here, before InitAttr below
				// overwrites it with the levitate speed.
				levitateFinalSpeed = (int)GetBaseAttr(BattleDefine.Attr.move_speed);
				isLevitate = true;

				VInt3 tmpTargetPos = CloneUtils.Copytab(pos);
				tmpTargetPos.z += levitateDistance;
				InitAttr("base_move_speed", levitateSpeed);
				MoveToLockY(tmpTargetPos, this.OnMoveComplete);
				RotateToPos(tmpTargetPos, false, 0);
			}
			else
			{
				//外部存在攻击目标
				if(currentEntityData.targetId != 0)
				{
					// With a target, the render rotation is also aimed at the target point.
					// Without one, the flyer only moves.
					MoveToLockY(targetPos, this.OnMoveComplete);
					isUpdateRenderRotate = true;
					renderTargetRotatePos.Set(targetPos.x, targetPos.y, targetPos.z);
				}
				else
				{
					MoveToLockY(targetPos, this.OnMoveComplete);
				}
			}
		}
	
		/// <summary>
		/// The effect id is resolved in order: fly_effectId, then the skill-parameter overrides,
		/// then the double-attack swap, then the first-launch swap for locked units. The last of
		/// these only changes tmpEffectId, so poolEffectId keeps the non-first id for the arrival
		/// effect mapping.
		/// </summary>
		public void CreateObject(bool isFirst = false)
		{
			//特效
			poolEffectId = GetInt("fly_effectId");

			if (GetBool("isChangeByParam"))
			{
				int paramFlyEffectId = entityData.skill.GetSkillParamsInt("flyEffectId");
				if (paramFlyEffectId != 0)
				{
					poolEffectId = paramFlyEffectId;
				}

				int oneFlyEffectId = entityData.skill.GetSkillParamsInt("oneFlyEffectId");
				if (oneFlyEffectId != 0)
				{
					// oneFlyEffectId is cleared from the skill after use, so only the next flyer
					// created from the skill picks it up.
					poolEffectId = oneFlyEffectId;
					//用一次，需要清除
					entityData.skill.SetSkillParamsObject("oneFlyEffectId", null);
				}

				List<int> effectParamList = entityData.skill.GetSkillParamsArrayInt("effectParam");
				if (effectParamList != null)
				{
					int skillId = entityData.skillId;
					// effectParam maps the releaser's baseId and this skill to another effect. A
					// result of 0 keeps the current id.
					int toEffectId = BattleUtils.GetEffectIdByParam(relEntity.entityData.baseId, skillId, effectParamList, poolEffectId);
					if (toEffectId != 0)
					{
						poolEffectId = toEffectId;
					}
				}
			}
			if (isDoubleAtk)
            {
				if (poolEffectId == 301542)
				{
					poolEffectId = 301551;
				}
				else if (poolEffectId == 301544)
				{
					poolEffectId = 301552;
				}
			}

			//创建特效
			gameObject = null;
			bool isNew = false;
			if (gameObject == null)
			{
				// Takes an empty bound for this group, filling gameObject, transform and
				// tposeTransform. Everything visual is parented under tposeTransform.
				BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
				isNew = true;	
			}

			int tmpEffectId = poolEffectId;
			if (isVenomLockUnit && isFirst)
			{
				if (poolEffectId == 301762)
				{
					tmpEffectId = 301980;
				}
				else if (poolEffectId == 301792)
				{
					tmpEffectId = 301981;
				}
				else if (poolEffectId == 301793)
				{
					tmpEffectId = 301982;
				}
			}
			
			if (isNew && tmpEffectId != 0)
			{
				//子弹显示在顶层
				bool isTop = GetBool("fly_isTop");
				int layer = isTop == true ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
	
				bulletEffect = new BulletEffect(entityData.groupIndex);
				bulletEffect.SetIsTop(isTop);
				
				//特效路径
				string tmpBulletEffectPath = UtilsPath.GetSkillEffect(tmpEffectId);
				bulletEffect.SetEffectPath(tmpBulletEffectPath, tmpEffectId);
				bulletEffect.SetLayer(layer, false);
				
				if (GetBool("isChangeByParam"))
				{
					float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
					if (effectScale != 0)
					{
						// For example, a parameter of 0.2 gives a uniform scale of 1.2.
						float tmpScale = effectScale + 1; //怒吼类的数值是百分比减一，所以这里加回来
						bulletEffect.SetScale(tmpScale, tmpScale, tmpScale);
					}
				}
				bulletEffect.BindParent(tposeTransform);
				
				// Mirrors the effect on x for one viewing side: when the releaser faces +x and the
				// local group index is 1, or when it faces -x, the old pvp mode is in use and the
				// group index is not 1. The mirrored magnitude reuses effectScale+1 when that is
				// nonzero.
				if (GetBool("fly_isDirectionFlip"))
				{
					int curGroupIndex = BattleBaseAtkEntity.battlePvpProxy.groupIndex;

					VInt3 forward = relEntity.GetForward();
					bool flag = false;
					if (forward.x > 0)
					{
						flag = curGroupIndex == 1;
					} else {
						if (!BattleDefine.isNewPvp) {
							flag = curGroupIndex != 1;
						} else {
							flag = false;
						}
					}
					if (flag)
					{
						float scale = effectScale != 0 ? effectScale + 1 : 1;
						bulletEffect.SetScale(-scale, scale, scale);
					}
				}

				// Set only by mode 4 for the listed skills. This keeps a rebuilt effect on the
				// same lifetime as the first one.
				if (effectStartLifetime != null)
				{
					bulletEffect.SetStartLifetime((float)effectStartLifetime, null);
				}
				bulletEffect.Play();
			}
			
			if (GetInt("spineId", 0) != 0)
			{
				// A nonzero spineId adds a model under its own root. The root is offset by the
				// hero tpose height plus spineOffsetPos in thousandths. x is mirrored when the
				// releaser faces +x, and z is negated in flipped battles or for flipped pvp
				// groups.
				tposeRoot = BattleUtils.GetEmptyObject(out tposeRootTransform);

				bool isTposeFlip = relEntity.forward.x > 0;
				
				Vector3 spineOffsetPos = new Vector3(0, BattleDefine.EntityTposeOffsetY.hero * 0.001f, 0);
				if (ExistsParam("spineOffsetPos"))
				{
					VInt3 sop = GetVInt3("spineOffsetPos");
					spineOffsetPos.x += (isTposeFlip ? -sop.x : sop.x) * 0.001f;
					spineOffsetPos.y += (sop.y) * 0.001f;
					
					float sopZ = sop.z * 0.001f;
					if (battleProxy.IsFlipBattle())
					{
						sopZ = -sopZ;
					}
					else if (battleProxy.IsPvpFlipEntity(entityData.groupIndex))
					{
						sopZ = -sopZ;
					}
					spineOffsetPos.z += sopZ;
				}
				tposeRootTransform.SetParentNormalizedPosition(tposeTransform, spineOffsetPos.x, spineOffsetPos.y,
					spineOffsetPos.z);

				// spineId -1 copies the releaser's model, skin and animation ids. Any other value
				// is used as model, skin and animation id all at once.
				isFollowEntitySpine = GetInt("spineId", 0) == -1;
				if (isFollowEntitySpine)
                {
					modelId = relEntity.modelId;
					skinId = relEntity.skinId;
					animId = relEntity.animId;
				}
                else
                {
					modelId = GetInt("spineId", 0);
					skinId = GetInt("spineId", 0);
					animId = GetInt("spineId", 0);
				}
				
				tposeScale = new Vector3(1, 1, 1);
                if (isFollowEntitySpine)
				{
					int step = relEntity.entityData.step;
					// step is expected in 1 to 4, because it indexes a four-entry table. For
					// example, step 3 gives 1.1, made negative on x when the model is mirrored.
					float stepScale = new[] {900, 1000, 1100, 1300}[step - 1] * 0.001f;
					tposeScale.Set(isTposeFlip ? -stepScale : stepScale, stepScale, stepScale);
				}

				TposeSetting tp = new TposeSetting();
				tp.modelPath = string.Format("Unit/{0}/{1}.prefab", modelId, modelId);
				tp.skinPath = string.Format("Unit/{0}/{1}.tga", modelId, skinId);
				tp.animCtrlPath = string.Format("Unit/{0}/{1}.controller", modelId, animId);
				tp.skinId = skinId;
				tp.modelId = modelId;
				tp.isPool = true;
				tp.noShadow = true;
				tp.modelId = modelId;
				tp.gIndex = relEntity.entityData.groupIndex;
				tp.groupIndex = entityData.groupIndex;
				//骨骼
				if (EntityInfoManager.Instance.dict[modelId].exInfo3 == BattleDefine.spineTag)
				{
					tpose = TposeManager.Instance.AddHeroTpose(tp, OnTposeLoaded);
					TposeManager.Instance.LoadHeroTpose();
				}
				else
				{
					tpose = TposeManager.Instance.AddUnitTpose(tp, OnTposeLoaded);
					TposeManager.Instance.LoadUnitTpose();
				}
				
				// The registration is undone in __delete through RemoveFlySpineEntitysByEntity
				// with the same modelId.
				relEntity.AddFlySpineEntity(modelId, this);
			}	
			
			//攻击实体放大
			int targetScale = GetInt("targetScale", 0);
			// Scaling starts at 1000 and moves toward targetScale at scaleSpeed. A fixTargetScale
			// on the data overrides this with scaleSpeed 100000.
			if (targetScale != 0)
			{
				curScale = 1000;
				this.targetScale = targetScale;
				scaleSpeed = GetInt("scaleSpeed", 0);
				changeScale = true;
			}

			if (currentEntityData.fixTargetScale != null)
            {
				curScale = 1000;
				this.targetScale = (int)currentEntityData.fixTargetScale;
				scaleSpeed = 100000;
				changeScale = true;
            }

			if (isStartHide)
			{
				// Stays hidden until UpdateLogic has used up delayFlyTime.
				tposeTransform.SetActive(false);
			}
			if(Game.Logic.DebugUtils.IS_DEBUG) {
				gameObject.name = string.Format("飞行攻击实体.[释放ID.{0}][id.{1}]", entityData.relId, entityData.id);
			}
		}

		/// <summary>
		/// Reparents the loaded model under the spine root on the group-translated layer, applying
		/// tposeScale, whose x may be negative for a mirrored model.
		/// </summary>
		private void OnTposeLoaded(TposeResult result) {
			int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
			tpose.transform.SetParentNormalizedLayerAndScale(tposeRootTransform, layer, tposeScale.x, tposeScale.y,
				tposeScale.z);
		}
		
		/// <summary>
		/// Steps intervalIndex, counted from 1, and loads the matching attackInterval entry as the
		/// next threshold for the running timeCount. For example, [0, 400] gives 0 on the first
		/// call and 400 on the second. Past the end, the index keeps growing but attackTime is
		/// unchanged. An empty list changes nothing.
		/// </summary>
		public void SetAttackTime()
		{
			List<int> tmpAttackInterval = GetIntArray("attackInterval");
			if (tmpAttackInterval.Count <= 0)
			{
				return;
			}
			++intervalIndex;
			if (intervalIndex > tmpAttackInterval.Count)
			{
				return;
			}
			attackTime = tmpAttackInterval[intervalIndex-1];
		}

        /// <summary>
        /// 飞行目标改变，播放预结算特效
        /// </summary>
		private void ShowVenomEndEffect(BattleBaseEntity targetEntity)
        {
			// Shown only while a battle is running. It appears at the target's head, or at the
			// flyer's current frame position when no target is passed, for 700 ms. EffectManager
			// then owns the effect.
			if (!battleProxy.IsBattle())
            {
				return;
			}
            VInt3 targetPos = targetEntity != null ? targetEntity.GetHeadPos() : GetFrameTargetPos();

			int atkEntityGroupIndex = entityData.groupIndex;
			Transform effectNode = MultiPlayer.Instance.GetEffectNode(atkEntityGroupIndex);
			int layer = KvData.Layer.customLayer3;
			string tpath = UtilsPath.GetSkillEffect(venomEndEffectId);

			int delayTime = 700;
			SimpleEffect bulletEffect = new SimpleEffect(atkEntityGroupIndex);
			bulletEffect.SetEffectPath(tpath, venomEndEffectId);
			bulletEffect.SetLayer(layer, false);
			bulletEffect.SetTime(delayTime * 0.001f, 0);
            int offset = 0;
            //翻转对战偏移量取反
            if (battleProxy.IsFlipBattle())
            {
				offset = -offset;
			}
			bulletEffect.SetPos(targetPos.x * 0.001f, targetPos.y * 0.001f, (targetPos.z + offset) * 0.001f);
            bulletEffect.BindParent(effectNode);

            bulletEffect.Play();
            //此特效没有实体，没有实体销毁接口，交给EffectManager的UpdateLogic来销毁
            EffectManager.Instance.AddHostingEffect(bulletEffect);
		}
	
		//配置偏移的位置，飞行攻击实体放法的特效
		public void ShowTargetPosEffect()
		{
			int atkEntityGroupIndex = entityData.groupIndex;
			Transform effectNode = MultiPlayer.Instance.GetEffectNode(atkEntityGroupIndex);
			int effectId = GetInt("targetPos_effectId");
            int audioId = GetInt("targetPos_audioId");
            //参数转表
            if (GetBool("isChangeByParam"))
            {
				int paramTargetPosEffectId = entityData.skill.GetSkillParamsInt("targetPosEffectId", 0);
				if (paramTargetPosEffectId != 0)
				{
					effectId = paramTargetPosEffectId;
				}

				int paramTargetPosSoundId = entityData.skill.GetSkillParamsInt("targetPosSoundId", 0);
				if (paramTargetPosSoundId != 0)
				{
					audioId = paramTargetPosSoundId;
				}
			}
			
			//处理音效
			if (audioId != 0 && battlePvpProxy.IsPlaySound(atkEntityGroupIndex, audioId))
			{
				CSSoundManager.Instance.PlaySkill(audioId, false, GetBool("isNotBreakTargetPosAudio"), false);
			}
			
			if (effectId == 0)
			{
				return;
			}

			//是否存在红鱼公主参数替换 -> 将目标特效替换
			List<int> tmpRedFishMonsterParam = entityData.skill.GetSkillParamsArrayInt("redFishParam") ?? new List<int>();
			var tmpRedFishRes = BattleUtils.GetRedFishPrincessParams(relEntity.entityData.baseId, tmpRedFishMonsterParam);
			if (tmpRedFishRes != null)
			{
				effectId = tmpRedFishRes.targetEffectId;
			}

			VInt3 targetPos = GetFrameTargetPos();
			int layer = GetBool("targetPos_isTop") == true? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
			string tpath = UtilsPath.GetSkillEffect(effectId);
			//场上上的技能特效，取的是场景上的特效路径
			if (effectId == 200047 || effectId == 200048)
			{
				tpath = UtilsPath.GetSceneEffect(effectId);
			}
			SimpleEffect bulletEffect = new SimpleEffect(atkEntityGroupIndex);
			bulletEffect.SetEffectPath(tpath, effectId);
			bulletEffect.SetLayer(layer, false);
			bulletEffect.SetTime(GetInt("targetPos_lastTime") * 0.001f,  GetInt("targetPos_waitTime") * 0.001f);
			VInt3 offsetPos = GetVInt3("targetPos_offsetPos");
			int offsetPosZ = offsetPos.z;
			// The two negations in a flipped battle cancel for the configured offset, so only the
			// +500 for a hero platform is mirrored. For example, an offset of 200 gives 700
			// normally and -300 when flipped.
			if (battleProxy.IsFlipBattle())
			{
				offsetPosZ = - offsetPosZ;
			}
			BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
			if (targetEntity != null && targetEntity.isHeroPlatform)
			{
				//英雄表地面偏移Z=500.0
				offsetPosZ += 500;
			}
			
            //翻转对战偏移量取反
            if (battleProxy.IsFlipBattle())
            {
				offsetPosZ = -offsetPosZ;
			}
			bulletEffect.SetPos((targetPos.x + offsetPos.x) * 0.001f, (targetPos.y + offsetPos.y) * 0.001f, (targetPos.z + offsetPosZ) * 0.001f);

			//特效参数转表
			if (GetBool("isChangeByParam"))
			{
				int targetEffectScale = entityData.skill.GetSkillParamsInt("targetEffectScale");
				//此参数优先级高
				if (currentEntityData.fixTargetEffectScale != null)
                {
					targetEffectScale = (int)currentEntityData.fixTargetEffectScale;
				}

				if (targetEffectScale != 0)
				{
					// targetEffectScale is in thousandths: 200 gives 1.2. A fixTargetEffectScale
					// on the data overrides the skill parameter.
					float tmpScale = targetEffectScale * 0.001f + 1; //怒吼类的数值是百分比减一，所以这里加回来
					bulletEffect.SetScale(tmpScale, tmpScale, tmpScale);
				}
			}
            bulletEffect.BindParent(effectNode);

            bulletEffect.Play();
            //此特效没有实体，没有实体销毁接口，交给EffectManager的UpdateLogic来销毁
            EffectManager.Instance.AddHostingEffect(bulletEffect);
		}
	
		/// <summary>
		/// Each tick runs in this order: cancel check, removal countdown after the attack ends,
		/// launch delay, unhide, retarget or homing, then either the movement step for the mode or
		/// the attack for arrived flyers.
		/// </summary>
		public override void UpdateLogic(int delta) {
			//释放者或目标已不存在
			if (IsCancel())
        	{
				return;
			}
			
			if (isAttackEnd)
            {
				delayRemoveTime -= delta;
				// The removal countdown runs only after isAttackEnd is set and removes once it
				// goes below zero. For example, a delayRemoveTime of 0 removes on the next tick.
				if (delayRemoveTime < 0)
                {
					SetRemove(true);
				}
			}
			
			//延迟时间结束后才开始
			if (delayFlyTime > 0)
			{
				// While the delay runs, nothing moves or attacks.
				delayFlyTime -= delta;
				return;
			}

			if (isStartHide)
			{
				isStartHide = false;
				tposeTransform.SetActive(true);
			}

			//锁定目标的攻击实体，目标失效后重新寻找目标
			if (isVenomLockUnit)
			{
				var tmpEntity = battleEntityProxy.GetEntity(entityData.targetId);
				// A locked unit loses its target when the entity is gone, dead, or is baseId 70001
				// and unselectable. The old target's symbiosis count is reduced once, and
				// isVenomSymbiosisCount is cleared so SetRemove does not reduce it again.
				if (tmpEntity == null || tmpEntity.IsState(BattleDefine.EntityState.die) || 
					(tmpEntity.entityData.baseId == 70001 && tmpEntity.IsState(BattleDefine.EntityState.cant_be_select)))
                {
					//攻击目标不存在，或者目标死亡
					if (tmpEntity != null)
					{
						if (((BattleNpcEntity)tmpEntity).ReduceVenomSymbiosisCount(1, isVenomBig) )
						{
							ShowVenomEndEffect(tmpEntity);
						}

						isVenomSymbiosisCount = false;
					}
					bool tmpHit = false;
					// A new target is looked for only if at least one attack interval has started.
					// Otherwise the flyer is removed.
					if(intervalIndex >= 1)
					{
						//转到抛物飞行模式
						flyMode = 4;

						//寻找目标
						Game.BussinessData.RangeInfo dmgRange = entityData.skill.GetDmgRange();
						VInt3 targetPos = GetFrameTargetPos();
						SkillRelTransInfo transInfo = new SkillRelTransInfo();
						transInfo.posX = targetPos.x;
						transInfo.posY = targetPos.y;
						transInfo.posZ = targetPos.z;
						transInfo.dirX = entityData.transInfo.dirX;
						transInfo.dirZ = entityData.transInfo.dirZ;
			
						BattleDefine.TargetPriorityType tmpSecondTargetPriority = BattleDefine.TargetPriorityType.keep;
						
						List<int> aryEntityId = GeometrySkillSelector.SkillFindEntity(
							relEntity,
							dmgRange,
							entityData.skill,
							transInfo,
							null,
							0,tmpSecondTargetPriority);

						if (aryEntityId.Count > 0)
						{
							tmpHit = true;
							// Clearing isMoved and curRate makes the mode 4 parabola fly again
							// from the current frame position to the new target, with the same
							// control-point and step rules as in Create.
							isMoved = false;
							entityData.targetId = aryEntityId[0];
							curRate = 0;
	
							VInt3 targetPosNew = battleEntityProxy.GetEntity(entityData.targetId).GetPos();
							currentEntityData.targetPos.Set(targetPosNew.x, targetPosNew.y, targetPosNew.z);
							//寻找新目标成功，情况收割目标，并且重新执行生成方法
							if (beginPos == null)//清除目标时，会释放资源，这里修改为有目标才初始化坐标系
							{
								// beginPos and flyTargetPos may have been released when the old
								// target was cleared, so fresh pooled vectors are taken first.
								beginPos = VInt3.Pop(0, 0, 0);
							}
							if (flyTargetPos == null)
							{
								flyTargetPos = VInt3.Pop(0, 0, 0);
							}

							//BeginPos原来为清除目标时释放的，状态有问题
							beginPos.x = targetPos.x;
							beginPos.y = targetPos.y;
							beginPos.z = targetPos.z;
							flyTargetPos = currentEntityData.targetPos;
							VInt3 direc = flyTargetPos - beginPos;
							int length = direc.magnitude;
							direc.Normalize();
							int offsetX = 2000;
							int offsetZ = 3;
							//距离最近目标1.6m以内，为了不让子弹射物撞上目标，
							if (length <= 1600)
							{
								offsetX = 100;
							}
							//距离最近目标1.6m-3.2m
							else if (length > 1600 && length <=3200)
							{
								offsetX = 1000;
								offsetZ = 2;
							}
							//正z轴朝向，控制centerpos偏离位置
							if (direc.x < 0)
							{
								centerPos = VInt3.Pop(currentEntityData.targetPos.x + offsetX, currentEntityData.targetPos.y, currentEntityData.targetPos.z + offsetZ * offsetX);
							}
							else {
								centerPos = VInt3.Pop(currentEntityData.targetPos.x - offsetX, currentEntityData.targetPos.y, currentEntityData.targetPos.z + offsetZ * offsetX);
							}
							
							//速度与攻击实体位置-目标位置的距离
							allLen = length;
							addRate = 40;
							if (allLen <= 2000)
							{
								addRate = 100;
							}
							else if (allLen > 2000 && allLen <= 4000)
							{
								addRate = 80;
							}
							else if (allLen > 4000 && allLen <= 6000)
							{
								addRate = 75;
							}
							else if (allLen > 6000 && allLen <= 8000)
							{
								addRate = 60;
							}
							
							int skillBulletSpeed = entityData.skill.GetSkillParamsInt("bulletSpeed");
							if (skillBulletSpeed != 0)
							{
								addRate += BattleHelper.CalPctValue(addRate, skillBulletSpeed);
							}

							//重新刷新位置，防止发射子弹的UNIT移动
							DeleteObject();
							//刷新特效
							if (bulletEffect != null)
							{
								bulletEffect.DeleteMe();	
								bulletEffect = null;
							}
							isStartHide = true;
							CreateObject();
						}
						// The selector's list comes from FindListIntPool and goes back after the
						// first id has been read.
						FindListIntPool.Release(aryEntityId);
					}
					if (!tmpHit)
					{
						//没找到目标，直接移除实体
						SetRemove(true);
					}
				}
			}
			// 不是指向性攻击，但是有目标
			else if (!isMoved && currentEntityData.targetId != 0)
			{
				// A homing flyer is sent each tick to the target's current position, or to its
				// hero position for the listed skill ids. If the target is dying, it aims at a
				// border point found from lastPos and sets findToFight, so a lost target later
				// leads to FindToFight.
				var tmpTargetEntity = battleEntityProxy.GetEntity(entityData.targetId);
				//继续飞行
				if (tmpTargetEntity != null)
				{
					VInt3 targetPos = tmpTargetEntity.GetPos();

					if (entityData.skillId == 34901 ||
					    entityData.skillId == 35303 ||
					    entityData.skillId == 35306 ||
					    entityData.skillId == 50310 || 
					    entityData.skillId == 50601)
					{
						targetPos = tmpTargetEntity.GetHeroPos();
					}

					int x = targetPos.x;
					int y = targetPos.y;
					int z = targetPos.z;

					if (tmpTargetEntity.IsState(BattleDefine.EntityState.die))
                    {
						TinyPos referPoint = BattleHelper.GetBorderPoint(x, z, lastPos.x, lastPos.z);
						int newX = referPoint.x;
						int newZ = referPoint.z;
						if (newX != 0 && newZ != 0)
						{
							x = newX;
							z = newZ;
							findToFight = true;
						}
					}

					MoveToXZ(x, z, this.OnMoveComplete);
					
					//不是弧线也没有旋转标记
					if (!isArcMove && !isNotRotate)
					{
						// Straight flyers turn toward the moving target. Arc flyers and this
						// non-rotating skill keep their own yaw.
						isUpdateRenderRotate = true;
						renderTargetRotatePos.Set(x, y, z);	
					}
				}
				else if (findToFight)
				{
					FindToFight();
				}
			}
			
			// Before arrival the mode chooses the updater. After arrival, only entities with
			// isAttacking set run an attack step each tick.
			if (!isMoved)
			{
				if (flyMode == 0 || flyMode == 8)
				{
					UpdateMoveLogic(delta);
				}else if (flyMode == 4)
				{
					UpdateParabolaLogic(delta);
				}else{
					UpdateArcMoveLogic(delta);
				}
			}
			else if (isAttacking)
			{
				if (isVenomLockUnit)
				{
					VenomLockAttack(delta);
					return;
				}
				Attack(delta);
			}
		}
		
		/// <summary>
		/// 更新弧形移动状态
		/// </summary>
		private void UpdateArcMoveLogic(int delta)
		{
			//移动速度
			var speed = GetTotalAttr(BattleDefine.Attr.move_speed);
			
			//加速
			if (changeSpeedDistanceRatio != 0 && startSpeedRatio != 0 && curRate <= changeSpeedDistanceRatio)
			{
				// While curRate is at or below changeSpeedDistanceRatio, the speed is scaled by
				// startSpeedRatio/1000: for example, 500 halves it during the early part of the
				// curve.
				speed = IntMath.Divide(speed * startSpeedRatio, 1000);
			}
			
			//计算当前帧数移动距离
			long realFrameSpeed = IntMath.Divide(speed * delta, 1000);
			curRate += (int)realFrameSpeed;
			if (curRate > 1000)
			{
				curRate = 1000;
			}
			
			//获取当前帧位置
			int nextPosX, nextPosY, nextPosZ;
			BattleUtils.GetBezierCurveNextPos((int)curRate, beginPos, centerPos, flyTargetPos, out nextPosX, out nextPosY, out nextPosZ);
			frameTargetPos.Set(nextPosX, nextPosY, nextPosZ);
			VInt3 nowPos = GetPos();
			// The heading is taken from the current position to the next Bezier point in the xz
			// plane. The cross-product sign picks the mirrored angle, so the result covers the
			// whole turn and not only 0 to π.
			targetForward.Set(frameTargetPos.x - nowPos.x, 0, frameTargetPos.z - nowPos.z);
			targetForward.Normalize();
			VFactor rotAngle = VInt3.AngleInt(VInt3.forward, targetForward);
			
			//判断正反朝向
			if (VInt3.forward.x * targetForward.z - targetForward.x * VInt3.forward.z > 0)
			{
				VFactor.Sub(VFactor.twoPi, rotAngle, rotAngle);
			}
			VInt3.RotateYVFactor(VInt3.forward, rotAngle, forward);
			forward.Normalize();

			//角度转换查表
			VFactor.MulNumber(rotAngle, VFactor.rad2Deg, rotAngle);
			// The angle goes through rad2Deg and is divided by 1000 to give whole degrees in rot.
			int rot = IntMath.Divide(rotAngle.roundInt, 1000) ;
			
			//视图旋转
			lastRotate = forwardAngle;
			// The turn is wrapped into -180..180: going from 350 to 10 gives -340, which becomes
			// +20.
			targetRotate = rot - lastRotate;
			if (targetRotate > 180) {
				targetRotate -= 360;
			}
			else if (targetRotate < -180) { 
				targetRotate += 360;
			}
			forwardAngle = rot;
			// The turn per tick is spread over 66 ms, the same frame length VenomDevourAttack
			// uses.
			entityData.rotateSpeed = (int) (Mathf.Abs(targetRotate) * 1000 / 66f);
			if (curRate >= 1000)
			{
				OnMoveComplete(null);
			}
		}
		
		/// <summary>
		/// 更新弧形移动状态
		/// </summary>
		private void UpdateParabolaLogic(int delta)
		{
			//计算当前帧数移动距离
			curRate += addRate;
			if (curRate > 1000)
			{
				curRate = 1000;
			}
			
			//获取当前帧位置
			int nextPosX, nextPosY, nextPosZ;
			BattleUtils.GetBezierCurveNextPos((int)curRate, beginPos, centerPos, flyTargetPos, out nextPosX, out nextPosY, out nextPosZ);

			//在直线上下运动
			float show = curRate / 1000f;
			if (show > 1)
			{
				show = 1;
			}
			
			var edgeScale = 1f;
			var peakScale = 1.3f;
			var factor = (edgeScale - peakScale) / 0.25f;
			var offset = peakScale + 0.25f * factor;
			// This quadratic is -1.2·s²+1.2·s+1, so the scale is 1.0 at both ends and peaks at 1.3
			// halfway (s=0.5).
			var tar = factor * show * show - factor * show + offset;
		
			ChangeScale((int)(tar * 1000) - targetScale, 0, delta);
			
			frameTargetPos.Set(nextPosX, nextPosY, nextPosZ);
			if (isVenomLockUnit)
			{
				renderTargetRotatePos.Set(nextPosX, nextPosY, nextPosZ);
				RenderRotateToPos(renderTargetRotatePos);
			}

			if (entityData.skillId == 40300)
			{
				// This skill is treated as arrived once it passes 700 thousandths of its curve.
				if (curRate > 700)
				{
					curRate = 1000;
				}
			}

			if (curRate >= 1000)
			{
				OnMoveComplete(null);
			}
		}
		
		/// <summary>
		/// 移动每帧渲染
		/// </summary>
		protected override void OnUpdateMoveRenderEnd(float delta, float frameLerp, int intDelta, bool immediate)
		{
			// Uses lastRotate, which holds the yaw from before the latest UpdateArcMoveLogic step.
			if (isArcMove && tposeTransform && !isNotRotate)
			{
				tposeTransform.SetLocalEulerAngles(0, lastRotate, 0);
			}
		}
	
		/// <summary>
		/// Plays an animation on the venom effect tpose owned by the current target, not on this
		/// flyer. The model's exInfo3 tag chooses spine or vertex-sequence playback, and animFlip
		/// is inverted when the target's head is mirrored.
		/// </summary>
		public void PlayVenomAnim(string animName, bool isLoop, bool notMix, int animFlip)
		{
			if (entityData == null)
            {
				return;
			}
			
			BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
			if (targetEntity != null)
			{
				BaseTpose tPose = ((BattleNpcEntity)targetEntity).GetVenomEffect(isVenomBig)?.tpose;
				if (tPose == null)
				{
					return;
				}
				UnitTpose uTpose = (UnitTpose)tPose;

				// 播放骨骼动画
				int modelId = uTpose.GetModelId();
				EntityInfo entityInfo;
				if (EntityInfoManager.Instance.dict.TryGetValue(modelId, out entityInfo))
				{
					// 骨骼
					if (entityInfo.exInfo3 == BattleDefine.spineTag)
					{
						uTpose.SetSpineAnimation(animName, isLoop, notMix);
					}
					else if (entityInfo.exInfo3 == BattleDefine.vecSpineTag)
					{
						// 序列骨骼
						uTpose.SetSpineVerticesAnim(animName, isLoop);
					}
				}
				
				// 播放朝向
				if (targetEntity.GetheadTransLocalScaleX() == -1f)
				{
					animFlip = -animFlip;
				}

				if (uTpose.transform != null)
				{
					uTpose.transform.SetLocalScale(animFlip, 1, 1);	
				}
				
			}
		}
	
		/// <summary>
		/// The first call for a mode 8 flyer only ends the rise: it restores the final speed and
		/// starts the real leg. The real arrival logic runs on the second call.
		/// </summary>
		public override void OnMoveComplete(BattleBaseAtkEntity entity)
		{
			if (isLevitate)
            {
				isLevitate = false;
				InitAttr("base_move_speed", levitateFinalSpeed);
				MoveToLockY(levitateFinalTargetPos, this.OnMoveComplete);
				RotateToPos(levitateFinalTargetPos, false, 0);
				return;
			}
			isMoved = true;

			//把飞物特效隐藏掉
			if (flyMode == 0 && tpose == null && !isVenomLockUnit)
			{
				//延迟销毁飞行实体
				if (delayRemoveTime > 0)
				{
					if (bulletEffect != null)
					{
						bulletEffect.SetActive(false);
					}
				}
				else
				{
					SetActive(false);
				}
			}
			else if (GetBool("isNotRemoveSpine") && tpose != null)
			{
				if (bulletEffect != null)
				{
					bulletEffect.SetActive(false);
				}
			}
			else if (isVenomLockUnit)
			{
				BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
				if (targetEntity != null)
                {
					((BattleNpcEntity)targetEntity).AddVenomSymbiosisCount(entityData.groupIndex, 1, isVenomBig, venomEffectId, venomEffectSpineID);
					isVenomSymbiosisCount = true;

					if (needReturnCD)
					{
						int effectId1 = 301983;
						if (poolEffectId == 301762)
						{
							effectId1 = 301983;
						}
						else if (poolEffectId == 301792)
						{
							effectId1 = 301984;
						}
						else if (poolEffectId == 301793)
						{
							effectId1 = 301985;
						}
						
						int effectSignLayer1 = 0;
						int effectLayer1 = KvData.Layer.customLayer3;
						string effectPath1 = UtilsPath.GetSkillEffect(effectId1);
						int effectBoneType1 = 0;//特效挂点
						bool isEffectBreakBone1 = false;//是否打断骨骼
						int delayTime = 1000;//延迟时间
						
						//目标实体绑定特效
						UnitEffect newSkillEffect = new UnitEffect(entityData.groupIndex);
						newSkillEffect.SetIsTop(false);
						newSkillEffect.SetEffectPath(effectPath1, effectId1);
						newSkillEffect.SetPos(0, 0, 0);
						newSkillEffect.SetBone(effectBoneType1, isEffectBreakBone1);
						newSkillEffect.SetTime(delayTime * 0.001f, effectSignLayer1 * 0.001f);
						newSkillEffect.SetLayer(effectLayer1, false);
						newSkillEffect.BindEntity(targetEntity, false);
						targetEntity.AddEffect(newSkillEffect);
						newSkillEffect.Play();
						CSSoundManager.Instance.PlaySkill((int)SoundId.venom_jushaisai_huoqiu, false, false, false);
					}
                }
				//持续攻击实体不计时，销毁
				BNode bNode;
				if (needReturnCD && currentEntityData.tree != null && currentEntityData.tree.nodeDict.TryGetValue(52, out bNode))
				{
					bNode.OnFinish();
				} 
				needReturnCD = false;
				SetActive(false);
			}

			//触发事件列表
			List<int> eventIdList = GetIntArray("eventIdList");
			// Each configured event is created with the targetGrid value.
			if (eventIdList != null)
			{
				foreach (var id in eventIdList)
				{
					EventBase.Create(id, new Dictionary<string, object>() { { "grid", targetGrid } });
				}
			}

			//飞行实体放法特效
			ShowTargetPosEffect();

			// Only the head of the skill's aryTargetCallback queue is taken and run, so each
			// arriving flyer uses up one callback.
			List<Action> callBackList = entityData.skill.GetSkillParamsListAction("aryTargetCallback");
			if (callBackList != null && callBackList.Count > 0)
			{
				Action head = callBackList[0];
				callBackList.RemoveAt(0);
				head.Invoke();
				
			}
			
			// A nonzero targetGrid ends the flyer here without any attack.
			if (targetGrid != 0)
            {
				//不处理有组件的
				SetRemove(true);
				isAttacking = false;
				return;
			}
			else
            {
				isAttacking = true;
				if (isVenomLockUnit)
                {
					//当前帧第一次有UNIT目标攻击
					if (timeCount <= 0)
                    {
						SetAttackTime();
					}
					curVenomCrit = 0;
					int checkBeControlMonster = entityData.skill.GetSkillParamsInt("checkBeControlMonster");
					if (checkBeControlMonster != 0)
                    {
						if (checkBeControlMonster == 1)
                        {
							BattleBaseEntity aim = battleEntityProxy.GetEntity(entityData.targetId);
							if (aim != null && aim.IsMonster() && aim.IsBeControl())
							{
								curVenomCrit = entityData.skill.GetSkillParamsInt("venomCrit");
							}
                        }
                    }
					VenomLockAttack(0);
				}
				else
                {
					// A normal flyer loads its first interval and attacks in the same tick with a
					// delta of 0.
					SetAttackTime();
					Attack(0);
				}
			}
			
			//2v2冤种联动，试炼和魔瞳是否触发联动
			bool callbackFlag = true;
			if (entityData.skill.skillId == 34901 || entityData.skill.skillId == 35303 || entityData.skill.skillId == 35306)
			{
				// For the listed skill ids, a non-attacking flyer does not raise the move-complete
				// event.
				callbackFlag = !isNotAttack;
			}
			if (callbackFlag)
			{
				if (entityData.skill.skillId == 12803)
				{
					// This skill stores the arrival point as the skill's begin position for later
					// use.
					entityData.skill.SetBeginPos(CloneUtils.Copytab(currentEntityData.targetPos));
				}
				VInt3 tmpTargetPos = entityData.targetPos;
				if (entityData.skill.skillId == 40300)
				{
					tmpTargetPos = GetFrameTargetPos();
				} 
				//飞行实体飞行结束后，触发主技的飞行结束事件
				battleEventCtrl.OnAtkMoveComplete(this, entityData.relId, entityData.skillId, tmpTargetPos, entityData.targetId, false, entityData.isEnergyAtk);
			}
			
			//设置主技能释放结束后的等待时间
			int waitEnd = GetInt("waitEnd", 0);
			if (waitEnd != 0)
            {
				entityData.skill.waitEnd = waitEnd;
			}

            #region 升级台阶

            if (currentEntityData.input != null)
            {
	            SkillRelTransParam skillParam = currentEntityData.input.param;

	            if (skillParam.isUpHeroStep)
	            {
		            // When the target step equals the first ClearBroodWindLvUp constant, a rogue
		            // frame action is queued 8 logic frames ahead. The step change itself is
		            // queued in every isUpHeroStep case.
		            if (skillParam.targetStep ==
		                Game.BussinessData.DT.BattleData.data_chess_const[(int) BattleDefine.Chess_Const.ClearBroodWindLvUp].GetArrayInt()[0])
		            {
			            var tmpAction = BattleFrameActionData.GetSingleRogue(entityData.groupIndex, skillParam.baseId, 0, 0, false, null);
				            battleFrameActionCtrl.AddLocalFrameAction(BattleDefine.logicFrame + 8, tmpAction);
			            
		            }
		            
                    // 直接升级台阶
		            battleFrameActionCtrl.AddAssignChangeHero(entityData.groupIndex, skillParam.targetId,
			            skillParam.baseId, skillParam.targetStep, 0, 0, 0, 0, true);

	            }
            }
            #endregion
        }
		
        /// <summary>
        /// Used when a homing target has vanished after the redirect. Up to atkNum entities within
        /// an 800-radius circle of the current frame position are hit, nearest first. dmgNum
        /// replaces atkNum unless it is 0 or -1, and each target is hit twice on a double attack.
        /// The flyer then ends.
        /// </summary>
        private void FindToFight()
        {
			FlyAtkEntityData tmpData = currentEntityData;
			int atkNum = tmpData.skill.GetAtkNum();
			int dmgNum = GetInt("dmgNum", 0);
			if (dmgNum != 0 && dmgNum != -1)
			{
				atkNum = dmgNum;
			}
			
			VInt3 targetPos = GetFrameTargetPos();
			SkillRelTransInfo transInfo = new SkillRelTransInfo() {
				posX = targetPos.x,
				posY = targetPos.y,
				posZ = targetPos.z,
				dirX = tmpData.transInfo.dirX,
				dirZ = tmpData.transInfo.dirZ
			};

			BattleDefine.TargetPriorityType tmpSecondTargetPriority = BattleDefine.TargetPriorityType.target_lately_dis;
			List<int> listEntity = GeometrySkillSelector.SkillFindEntity(relEntity, toFightRange, tmpData.skill, transInfo, null, atkNum, tmpSecondTargetPriority);
			if (listEntity.Count <= 0)
			{
				FindListIntPool.Release(listEntity);
                return;
			}
			
			BattleHitParam hurtBack = new BattleHitParam()
			{
				skillId = tmpData.skillId,
				skillLev = tmpData.skillLev,
				factor = tmpData.heroFactor,
				groupIndex = tmpData.groupIndex,
				isEnergyAtk = tmpData.isEnergyAtk,
			};
			hurtBack.SetEntity(this);

			foreach (var id in listEntity)
			{
				battleHitResultCtrl.HitResult(tmpData.relId, id, BattleDefine.HitType.skill, hurtBack, tmpData.id);
				if (isDoubleAtk)
                {
					battleHitResultCtrl.HitResult(tmpData.relId, id, BattleDefine.HitType.skill, hurtBack, tmpData.id);
				}
				PlayHitEffect(tmpData.relId, id);
			}
			
			FindListIntPool.Release(listEntity);
			isMoved = true;
			SetRemove(true);
			isAttacking = false;
			SetActive(false);
			ShowTargetPosEffect();
		}
		
		/// <summary>
		/// Targets are chosen only when no wave is pending and timeCount has reached attackTime,
		/// and the hit then waits for hit_preTime. For example, with [0, 400] the first wave hits
		/// at arrival and the second at 400. That call moves intervalIndex to 3, so the attack is
		/// ended after that hit.
		/// </summary>
		private void Attack(int delta)
		{
			//不会对任何目标造成伤害,因为说不定攻击实体会带特效
			if (isNotAttack)
            {
				// A non-attacking flyer ends at arrival, and its effects have already played in
				// OnMoveComplete.
				SetRemove(true);
				return;
			}

			timeCount += delta;
			hitTime += delta;
			FlyAtkEntityData tmpData = currentEntityData;
			GeometryEntitySkill tmpSkill = tmpData.skill;
			//怪兽范围伤害
			int skillId = tmpSkill.skillId;
			if (skillId == 810113 || skillId == 810112 || skillId == 810114 || skillId == 810115)
			{
				MonsterRangeAttack();
				return;
			}
			if (aryTarget == null)
			{
				if (timeCount < attackTime)
				{
					return;
				}
				
				SetAttackTime();
				List<int> listEntity = new List<int>();
				int atkNum = tmpSkill.GetAtkNum();
				int dmgNum = GetInt("dmgNum", 0);
				if (dmgNum != 0 && dmgNum != -1)
				{
					atkNum = dmgNum;
				}

				// A single-target attack reuses the locked target if it still exists. Otherwise a
				// range search runs around the current frame position.
				if (atkNum == 1 && tmpData.targetId != 0)
				{
					if (battleEntityProxy.GetEntity(tmpData.targetId) != null)
					{
						listEntity.Add(tmpData.targetId);
					}
				}

				if (listEntity.Count == 0)
				{
					Game.BussinessData.RangeInfo dmgRange = tmpSkill.GetDmgRange();
					VInt3 targetPos = GetFrameTargetPos();
					SkillRelTransInfo transInfo = new SkillRelTransInfo() {
						posX = targetPos.x,
						posY = targetPos.y,
						posZ = targetPos.z,
						dirX = tmpData.transInfo.dirX,
						dirZ = tmpData.transInfo.dirZ
					};
					BattleDefine.TargetPriorityType tmpSecondTargetPriority = BattleDefine.TargetPriorityType.none;
					BattleDefine.TargetPriorityType tmpTargetPriority = (BattleDefine.TargetPriorityType)tmpSkill.GetConfig().priority_type;
					// For these primary priorities the search breaks ties by nearest distance.
					if (tmpTargetPriority == BattleDefine.TargetPriorityType.standard_random || 
					    tmpTargetPriority == BattleDefine.TargetPriorityType.hp_height || 
					    tmpTargetPriority == BattleDefine.TargetPriorityType.spec_find_monster)
					{
						tmpSecondTargetPriority = BattleDefine.TargetPriorityType.target_lately_dis;
					}
					GeometrySkillSelector.SkillFindEntity(relEntity, dmgRange, tmpSkill, transInfo, listEntity, atkNum, tmpSecondTargetPriority);
				}
				
				if (listEntity.Count <= 0)
				{
					// With a removal delay, the entity stops attacking but stays until
					// UpdateLogic's countdown ends. Otherwise it is removed at once.
					if (delayRemoveTime > 0)
					{
						isAttackEnd = true;
						isAttacking = false;
						return;
					}
					SetRemove(true);
					isAttacking = false;
					return;
				}
			
				aryTarget = listEntity;
			}
			int hitPreTime = GetInt("hit_preTime", 0);
			if (aryTarget != null && hitTime >= hitPreTime)
			{
				List<int> tmpAttackInterval = GetIntArray("attackInterval");
				// An exhausted or empty interval list ends the attack, but this wave still deals
				// its hit below.
				if (intervalIndex > tmpAttackInterval.Count || tmpAttackInterval.Count == 0)
				{
					if (delayRemoveTime > 0)
					{
						isAttackEnd = true;
						isAttacking = false;
					}
					else
					{
						SetRemove(true);
						isAttacking = false;
					}
				}
				bool? isCrit = null;

				//同轮回所有仆从是否同时暴击，所以这里需要重写暴击计算
				if (GetBool("isUnifiedCrit"))
                {
					BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(aryTarget[0]);
					// With isUnifiedCrit, crit is rolled once against the first target and the
					// same result is used for every target in the wave.
					isCrit = battleHitResultCtrl.CalculateCrit(relEntity, targetEntity, new BattleHitParam(), true, tmpSkill.GetConfig());
					if (isCrit == true)
                    {
						VInt3 targetPos = GetFrameTargetPos();
						battleEventCtrl.OnSkillSameCrit(this, tmpData.relId, tmpData.skillId, VInt3.Pop(targetPos.x, targetPos.y, targetPos.z));
					}
				}
				BattleHitParam hurtBack = new BattleHitParam()
				{
					skillId = tmpData.skillId,
					skillLev = tmpData.skillLev,
					factor = tmpData.heroFactor,
					groupIndex = tmpData.groupIndex,
					isCrit = isCrit,
					isEnergyAtk = tmpData.isEnergyAtk,
				};
				hurtBack.SetEntity(this);
				foreach (var id in aryTarget)
				{
					battleHitResultCtrl.HitResult(tmpData.relId, id, BattleDefine.HitType.skill, hurtBack, tmpData.id);
					PlayHitEffect(tmpData.relId, id);
				}
				// Clearing the wave makes the next tick wait for the next attackTime before
				// choosing targets again.
				aryTarget = null;
			}
		}

		//新怪兽范围伤害
		public void MonsterRangeAttack()
        {
			// The same wave flow as Attack, but targets come from
			// GeometryFindEntity.GetEntityByRange with a FindEntityParam built from the skill
			// level config and centred on the grid cell of the current frame position.
			GeometryEntitySkill tmpSkill = entityData.skill;
			if (aryTarget == null)
			{
				if (timeCount < attackTime)
				{
					return;
				}
				
				SetAttackTime();
				List<int> listEntity = new List<int>();
				int atkNum = tmpSkill.GetAtkNum();
				Game.BussinessData.RangeInfo dmgRange = tmpSkill.GetDmgRange();
				VInt3 targetPos = GetFrameTargetPos();
				SkillRelTransInfo transInfo = new SkillRelTransInfo() {
					posX = targetPos.x,
					posY = targetPos.y,
					posZ = targetPos.z,
					dirX = entityData.transInfo.dirX,
					dirZ = entityData.transInfo.dirZ
				};
				FindEntityParam param = new FindEntityParam();
				Game.BussinessData.SkillLevInfo skillConfig = tmpSkill.GetConfig();
				param.targetType = (BattleDefine.TargetType) skillConfig.target_type;
				param.targetNum = atkNum;
				param.targetFilter = tmpSkill.GetTargetFilter();
				param.targetPriorityType = (BattleDefine.TargetPriorityType)skillConfig.priority_type;
				param.secondTargetPriorityType = (BattleDefine.TargetPriorityType)skillConfig.second_priority_type;
				param.SetEntity(relEntity);
				param.group = relEntity.entityData.group;
				param.skillId = skillConfig.id;
				param.skillLev = skillConfig.lev;
				param.isQuickFindTarget = skillConfig.quick_find_target == 1;
				param.atkType = (BattleDefine.AtkType) tmpSkill.GetBaseConfig().atk_type;
				param.isBallistic = tmpSkill.GetBaseConfig().is_ballistic;
				param.attrDmgType = tmpSkill.GetBaseConfig().dmg_type;
				param.specSign = skillConfig.spec_sign;
				param.transInfo = new SkillRelTransInfo();
				param.transInfo.posX = transInfo.posX;
				param.transInfo.posY = transInfo.posY;
				param.transInfo.posZ = transInfo.posZ;
				param.transInfo.dirX = transInfo.dirX;
				param.transInfo.dirZ = transInfo.dirZ;
				param.centerGrid = battleLevelProxy.PosToGrid(transInfo.posX, transInfo.posZ);
				param.isMonsterRangeAttack = true;

				listEntity = GeometryFindEntity.GetEntityByRange(param,dmgRange,FindEntityDefine.OperateType.atk);
				
				if (listEntity.Count <= 0)
				{
					if (delayRemoveTime > 0)
					{
						isAttackEnd = true;
						isAttacking = false;
						return;
					}
					SetRemove(true);
					isAttacking = false;
					return;
				}
			
				aryTarget = listEntity;
			}
			int hitPreTime = GetInt("hit_preTime", 0);
			if (aryTarget != null && hitTime >= hitPreTime)
			{
				if (attackInterval == null)
				{
					// The interval list is read once and cached in the field.
					attackInterval = GetIntArray("attackInterval");
				}
				if (intervalIndex > attackInterval.Count || attackInterval.Count == 0)
				{
					if (delayRemoveTime > 0)
					{
						isAttackEnd = true;
						isAttacking = false;
					}
					else
					{
						SetRemove(true);
						isAttacking = false;
					}
				}
				bool? isCrit = null;

				//同轮回所有仆从是否同时暴击，所以这里需要重写暴击计算
				if (GetBool("isUnifiedCrit"))
                {
					BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(aryTarget[0]);
					isCrit = battleHitResultCtrl.CalculateCrit(relEntity, targetEntity, new BattleHitParam(), true, tmpSkill.GetConfig());
					if (isCrit == true)
                    {
						VInt3 targetPos = GetFrameTargetPos();
						battleEventCtrl.OnSkillSameCrit(this, entityData.relId, entityData.skillId, new VInt3(targetPos.x, targetPos.y, targetPos.z));
					}
				}
				BattleHitParam hurtBack = new BattleHitParam()
				{
					skillId = entityData.skillId,
					skillLev = entityData.skillLev,
					factor = currentEntityData.heroFactor,
					groupIndex = entityData.groupIndex,
					isCrit = isCrit,
					isEnergyAtk = entityData.isEnergyAtk,
				};
				foreach (var id in aryTarget)
				{
					battleHitResultCtrl.HitResult(entityData.relId, id, BattleDefine.HitType.skill, hurtBack, entityData.id);
					PlayHitEffect(entityData.relId, id);
				}
				aryTarget = null;
			}
		}

		/// <summary>
		/// Hits only the locked target, once for each interval threshold. For example,
		/// [0,1000,2000] hits at arrival, at 1000 and at 2000, and the third hit sets isAttackEnd
		/// because intervalIndex reaches the list count.
		/// </summary>
		private void VenomLockAttack(int delta)
		{
			//只有死掉或者攻击次数到了时结束
			if (isAttackEnd || isRemove)
			{
				return;
			}
			
			BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
			if (targetEntity == null)
			{
				//目标死亡
				SetRemove(true);
				return;
			}
			VenomDevourAttack(targetEntity);

			timeCount += delta;
			if (targetEntity != null)
			{
				VInt3 targetPos = targetEntity.GetPos();
				// The frame position follows the target each tick, so later target searches and
				// effects use the target's current position.
				frameTargetPos.Set(targetPos.x, targetPos.y, targetPos.z);
			}

			//未到攻击时机
			if (timeCount < attackTime)
			{
				return;
			}
			
			BattleHitParam hurtBack = new BattleHitParam()
			{
				skillId = entityData.skillId,
				skillLev = entityData.skillLev,
				factor = currentEntityData.heroFactor,
				groupIndex = entityData.groupIndex,
				isCrit = false,
				isEnergyAtk = entityData.isEnergyAtk,
				venomCrit = curVenomCrit,
			};
			hurtBack.SetEntity(this);
			battleHitResultCtrl.HitResult(entityData.relId, entityData.targetId, BattleDefine.HitType.skill, hurtBack, entityData.id);

			List<int> tmpAttackInterval = GetIntArray("attackInterval");
			if (intervalIndex >= tmpAttackInterval.Count)
			{
				isAttackEnd = true;
			}
			//设置攻击时机
			SetAttackTime();
		}

		private void VenomDevourAttack(BattleBaseEntity targetEntity)
		{
			int tmpLastDevourFrame = ((BattleNpcEntity)targetEntity).venomLastDevourFrame;
			// At 66 ms per logic frame, a devour needs at least 25 frames since the target's last
			// one: 24×66=1584 is not more than 1600, but 25×66=1650 is.
			if (((BattleDefine.logicFrame - tmpLastDevourFrame) * 66) <= 1600)
            {
				return;
			}

			int tmpSkillId = entityData.skillId;
			int nextSkillId = 0;
			if (tmpSkillId == 40500 || tmpSkillId == 40503)
			{
				nextSkillId = 40505;
			}
			else if (tmpSkillId == 40507)
			{
				int devour = entityData.skill.GetSkillParamsInt("canDevour");
				if (devour == 0)
				{
					return;
				}
				nextSkillId = 40506;
			}
			
			// The follow-up skill is released only if its cooldown has expired and a search
			// limited to the current target id finds it. The target's devour frame is then stamped
			// so the 1600 ms gap starts again.
			GeometryEntitySkill tmpSkill = relEntity.GetSkillById(nextSkillId);
			if (tmpSkill != null)
			{
				if (tmpSkill.coolingTime <= 0)
				{
					Game.BussinessData.RangeInfo dmgRange = tmpSkill.GetDmgRange();
					VInt3 targetPos = GetFrameTargetPos();
					SkillRelTransInfo transInfo = new SkillRelTransInfo
					{
						posX = targetPos.x,
						posY = targetPos.y,
						posZ = targetPos.z,
						dirX = entityData.transInfo.dirX,
						dirZ = entityData.transInfo.dirZ
					};
					List<int> arr = new List<int>
					{
						entityData.targetId,
					};
					List<int> aryEntityId = GeometrySkillSelector.SkillFindEntity(
						relEntity,
						dmgRange,
						tmpSkill,
						transInfo,
						null,
						0,
						BattleDefine.TargetPriorityType.none,
						BattleDefine.TargetType.none,
						0,arr);

					if (aryEntityId.Count > 0)
					{
						tmpSkill.SetCanRel(true);
						tmpSkill.SetBeginPos(CloneUtils.Copytab(targetEntity.GetHeadPos()));
						tmpSkill.SetDeriveEntity(this);
						tmpSkill.Release(aryEntityId, null);
						((BattleNpcEntity) targetEntity).venomLastDevourFrame = BattleDefine.logicFrame;
					}
					FindListIntPool.Release(aryEntityId);
				}
			}
		}
		
		/// <summary>
		/// Flags removal when the releaser is gone or, for flyers that are not locked units, when
		/// the target is gone or dead. Any removed entity is then taken out of the proxy, and the
		/// true result ends the current UpdateLogic tick.
		/// </summary>
		private bool IsCancel()
		{
			FlyAtkEntityData tmpData = currentEntityData;
			if (relEntity == null || (tmpData.targetId != 0 && !isVenomLockUnit && battleEntityProxy.GetEntity(tmpData.targetId) == null) ||
			    (tmpData.targetId != 0 && !isVenomLockUnit && battleEntityProxy.GetEntity(tmpData.targetId).IsState(BattleDefine.EntityState.die)))
			{
				SetRemove(true);
			}
			if (isRemove)
			{
				battleEntityProxy.RemoveAtkEntity(this, true);
				return true;
			}
			
			return false;
		}

		public override void SetRemove(bool flag, bool force = false)
        {
			// Repeating the current flag does nothing, so removal logic runs only once.
			if (isRemove == flag)
            {
				return;
			}
			//回旋镖被小红鱼必杀后会清除
			if (GetBool("isNotRemoveSpine") && tpose != null && flag)
            {
				if (!force)
				{
					return;
				}
			}
			isRemove = flag;

			#region 退归清cd

			// Removing a locked unit before it has arrived finishes behaviour-tree node 52 and
			// resets the skill cooldown. The big variant also gets the public-cooldown buff with
			// setNeedIntervalTime 1000.
			if (isVenomLockUnit && isRemove && needReturnCD)
			{
				BNode disArray;
				if (currentEntityData.tree != null && currentEntityData.tree.nodeDict.TryGetValue(52, out disArray))
				{
					disArray.OnFinish();
				}
	
				//添加buff，重置公共cd
				if (isVenomBig && relEntity != null)
				{
			
					int resetCount = 1000;
					//公共CD的buffid
                    BuffBase.Create((int)BuffId.public_cd_huntress_constrainsa_of_poison, relEntity, new Dictionary<string, object>(){{"setNeedIntervalTime", resetCount}});
				}

				entityData.skill.ResetCoolingTime(); 
				needReturnCD = false;
			}

			#endregion

			BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(entityData.targetId);
			if (isVenomLockUnit && targetEntity != null)
            {
				// The symbiosis count added on arrival is reduced here unless the retarget path in
				// UpdateLogic already did it.
				if (isVenomSymbiosisCount)
                {
					if (((BattleNpcEntity)targetEntity).ReduceVenomSymbiosisCount(1, isVenomBig))
                    {
						ShowVenomEndEffect(targetEntity);
					}
				}
			}
            if (flag)
			{
				SetActive(false);
			}
		}
		
		
		public bool IsFinish()
		{
			// True once the flyer is removed or has arrived, even while it is still attacking.
			return isRemove || isMoved;
		}

		private void PlayHitEffect(int atkEntityId, int targetId)
		{
			// Hit effect, bone, duration and sound all come from this entity's parameters.
			battleEffectCtrl.PlayHitEffect(atkEntityId, targetId, GetInt("hit_effectId"), GetInt("hit_boneType"), GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime"), GetInt("hitAudioId"));
		}

		public override void OnBattleOver()
		{
		}
		
		/// <summary>
		/// Static scratch vector shared by every instance. It is only valid inside a single
		/// UpdateArcMoveLogic call.
		/// </summary>
		private static VInt3 targetForward = new VInt3(0, 0, 0);
		public Dictionary<string, Game.BussinessData.DynamicValueInfo> skillParams;
		/// <summary>
		/// Static search area for FindToFight: a circle with radius 800 around the frame position.
		/// </summary>
		private static Game.BussinessData.RangeInfo toFightRange = new Game.BussinessData.RangeInfo()
		{
			type = Game.BussinessData.RangeDefine.RangeType.circle,
			radius = 800,
		};

		/// <summary>
		/// Milliseconds of attack time accumulated since arrival. It is compared with the
		/// cumulative attackInterval thresholds.
		/// </summary>
		private int timeCount;
		/// <summary>
		/// Milliseconds counted against hit_preTime before a selected wave may hit.
		/// </summary>
		private int hitTime;
		private int attackTime;
		/// <summary>
		/// Number of interval entries used so far, counted from 1. Retargeting a locked unit
		/// requires it to be at least 1.
		/// </summary>
		private int intervalIndex;
		private int targetGrid;
		/// <summary>
		/// Set on arrival. Clearing it restarts the movement step in UpdateLogic.
		/// </summary>
		private bool isMoved;
		private bool isAttacking;
		private bool isAttackEnd;
		private int overRealTime;
		/// <summary>
		/// Bezier control point. It comes from VInt3.Pop, and __delete pushes it back when the pool
		/// is in use.
		/// </summary>
		private VInt3 centerPos;
		private VInt3 flyTargetPos;
		/// <summary>
		/// Curve progress from 0 to 1000. Both curve updaters clamp it and call OnMoveComplete at
		/// 1000.
		/// </summary>
		private long curRate;
		private bool isMiss;
		
		private BattleBaseEntity relEntity;
		private bool isDoubleAtk;
		private int modelId = 0;

		private bool isVenomLockUnit = false;
		/// <summary>
		/// True from launch until arrival for locked units. While it is set, removal resets the
		/// skill cooldown.
		/// </summary>
		private bool needReturnCD = false;
		private int curVenomCrit = 0;
		private int venomEffectId = 0;

		private int venomEffectSpineID = 0;
		private bool isVenomBig;
		private int venomEndEffectId = 301794;
		private int venomDevourResetCount = -1;
		private bool isVenomSymbiosisCount = true;
		
		/// <summary>
		/// 0 and 8 are straight, 4 is the target-side parabola, and other values are side arcs.
		/// Retargeting can switch it to 4.
		/// </summary>
		private int flyMode = 0;
		private bool isNotAttack = false;
		private bool isNotMemory;

		private int arcHeightFactor;
		//抛物线，经过加速距离之后更换速度，系数是一个需要更换的速度比例值，如GetInt("startSpeedRatio")
		private int changeSpeedDistanceRatio;
		private int startSpeedRatio;
		private int allLen;
		/// <summary>
		/// Curve thousandths added per parabola tick. It comes from the distance table and
		/// bulletSpeed.
		/// </summary>
		public int addRate;
		private int poolEffectId = 0;
		private bool isFollowEntitySpine;
		private int skinId;
		private int animId;
		private Vector3 tposeScale;
		/// <summary>
		/// Set when a homing flyer is redirected away from a dying target, so FindToFight runs once
		/// the target is gone.
		/// </summary>
		private bool findToFight = false;
		
		/// <summary>
		/// Targets of the pending wave. It is null between waves.
		/// </summary>
		private List<int> aryTarget = null;
		private bool isAttackSelf;

		private int levitateDistance;
		private int levitateSpeed;
		private VInt3 levitateFinalTargetPos;
		private int levitateFinalSpeed;
		//上浮，不会因为到目标点消失
		private bool isLevitate;
		/// <summary>
		/// Lifetime for the mode 4 effect. It is null unless one of the listed skills set it.
		/// </summary>
		private float? effectStartLifetime = null;

		/// <summary>
		/// Milliseconds to wait before the first movement. While it is positive, UpdateLogic
		/// returns early.
		/// </summary>
		public int delayFlyTime;
		
		private FlyAtkEntityData currentEntityData;
		private bool isArcMove = false;
		private bool isNotRotate = false;

		/// <summary>
		/// Cached interval list used only by MonsterRangeAttack.
		/// </summary>
		private List<int> attackInterval;
		/// <summary>
		/// Milliseconds an ended attack waits before removal. When it is 0 or less, removal happens
		/// at once instead.
		/// </summary>
		private int delayRemoveTime;
	}
}
