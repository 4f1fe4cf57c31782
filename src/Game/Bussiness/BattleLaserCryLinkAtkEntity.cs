/*
 * One hop of a laser chain: Create builds an empty bound object at the hop's begin position and
 * starts a beam effect tied to this entity and its target. UpdateLogic counts attackInterval down
 * by delta each tick. When the count drops below zero, Attack applies a single skill hit and hit
 * effect to the target and flags the entity, and the next tick removes it from the entity proxy.
 * Skill params can override both the beam effect id and the hit effect id.
 */
namespace Game.Bussiness
{
	using System;

	using Game.BussinessData;
	using Game.Logic;

	using UnityEngine;

	public class BattleLaserCryLinkAtkEntity : BattleBaseAtkEntity
	{
		/// <summary>
		/// Typed view of the base entity data, supplying beginPos, targetEntity and relStep; it is
		/// cleared in OnCompleteClean.
		/// </summary>
		private LaserCryLinkAtkEntityData currentEntityData;

		/// <summary>
		/// Countdown decremented by the delta given to UpdateLogic; it is read once in Create and
		/// never reset, so each instance hits at most once.
		/// </summary>
		private int attackInterval;

		private int effectId;

		public BattleLaserCryLinkAtkEntity(SkillEntityData entityData) : base(entityData)
		{
			this.currentEntityData = (LaserCryLinkAtkEntityData)entityData;
			// Stays false until Attack runs, and the tick after that removes the entity.
			this.isRemove = false;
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
		public override void Create()
		{
			this.CreateObject();
			VInt3 pos = this.currentEntityData.beginPos;
			this.InitPos(pos.x, pos.y, pos.z);
			this.PlayEffect();
			// Read after PlayEffect, so the beam is already playing while the hit waits.
			this.attackInterval = this.GetInt("attackInterval", 0);
		}
		private void CreateObject()
		{
			BattleUtils.GetEmptyBound(entityData.groupIndex,out this.gameObject, out this.transform, out this.tposeTransform);
			if(DebugUtils.IS_DEBUG)
			{
				this.gameObject.name = string.Format("激光闪电链攻击实体.[释放ID.{0}][id.{1}]", this.entityData.relId, this.entityData.id);
			}
		}
		private void PlayEffect()
		{
			// The node's effectId is replaced by the skill param cryLinkEffectId only when
			// isChangeByParam is set and that param is nonzero.
			this.effectId = GetInt("effectId", 0);
			if (GetBool("isChangeByParam"))
			{
				int cryLinkEffectId = entityData.skill.GetSkillParamsInt("cryLinkEffectId", 0);
				if (cryLinkEffectId != 0)
				{
					effectId = cryLinkEffectId;
				}
			}
			bool isTop = GetBool("isTop");
			int layer = (isTop) ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
			string effectPath = UtilsPath.GetSkillEffect(this.effectId);
			int groupIndex = entityData.groupIndex;
			UnitEffect unitEffect = new UnitEffect(groupIndex);
			unitEffect.BindStaticEntity(this);
			unitEffect.BindStaticTargetEntity(this.currentEntityData.targetEntity);
			unitEffect.SetIsTop(isTop);
			unitEffect.SetIsBottom(GetBool("isBottom"));
			unitEffect.SetEffectPath(effectPath, effectId);
			VInt3 vInt = GetVInt3("offsetPos");
			// The config offset is scaled by 0.001, e.g. offsetPos (500, 0, 1000) becomes (0.5, 0,
			// 1.0).
			float posx = vInt.x * 0.001f;
			float posy = vInt.y * 0.001f;
			float posz = vInt.z * 0.001f;
			// With isHeroStepOffset the offset comes from the per-step table keyed by relStep, and
			// the 1.2 scaling below is skipped.
			if(GetBool("isHeroStepOffset"))
			{
				Vector3 pos = BattleHeroEntity.dicStepEffectPosData[this.currentEntityData.relStep];
				posx = pos.x;
				posy = pos.y;
				posz = pos.z;
			}else
			{
				int step = this.currentEntityData.relStep;
				// Steps 3 and 4 enlarge the offset by 1.2, e.g. 0.5 becomes 0.6.
				if(step == 3 || step == 4)
				{
					posx *= 1.2f;
					posy *= 1.2f;
					posz *= 1.2f;
				}
			}
			// Z is mirrored in a flipped battle, or for a PvP-flipped group when boneType is 4.
			if (battleProxy.IsFlipBattle())
			{
				posz = -posz;
			}else if(battleProxy.IsPvpFlipEntity(groupIndex) && GetInt("boneType", 0) == 4)
			{
				posz = -posz;
			}
			unitEffect.SetPos(posx, posy, posz);
			if(GetBool("isRotate"))
			{
				// Computes the yaw from beginPos to the target's current position in the XZ plane.
				// It falls back to facing +Z when there is no target, when either this entity or
				// the effect's static entity is invalid, or when both points share the same XZ.
				void timerFunc(object obj)
				{
					Vector3 r = new Vector3(0.0f, 0.0f, 1.0f);
					if(unitEffect.staticTargetEntity != null && unitEffect.staticEntity.isValid && this.isValid)
					{
						VInt3 beginPos = this.currentEntityData.beginPos;
						VInt3 endPos = unitEffect.staticTargetEntity.GetPos();
						r.x = endPos.x - beginPos.x;
						r.z = endPos.z - beginPos.z;
					}
					if(r.x == 0 && r.z == 0)
					{
						r = new Vector3(0, 0, 1);
					}
					Vector3 euler = Quaternion.LookRotation(r).eulerAngles;
					unitEffect.SetRotate(null, euler.y, null);
				}
				// Runs once immediately so the first frame already faces the target. The function
				// is registered as a timer only if the target is valid.
				timerFunc(null);
				if(unitEffect.staticTargetEntity != null && unitEffect.staticTargetEntity.isValid)
				{
					unitEffect.AddTimer(0, 0, timerFunc);
				}
			}
			unitEffect.SetBone(GetInt("boneType", 0), GetBool("isBreakBone"));
			int delayTime = 0;
			int effectLastTime =GetInt("effectLastTime", 0);
			unitEffect.SetTime(effectLastTime * 0.001f, delayTime*0.001f);
			unitEffect.SetLayer(layer, false);
			unitEffect.BindEntity(this, false);
			float scaleZ = 1.0f;
			// When the extra param "特效缩放Z" is "距离", the Z scale becomes the XZ distance divided by
			// "特效长度". For example, a begin point of (0,0,0) and a target at (3000,0,4000) give
			// 5000, which with a length of 1000 yields scaleZ 5.
			if(ConfigUtils.GetParamString(entityData.skill.GetBaseConfig().extra_param, "特效缩放Z") == "距离")
			{
				void timerFunc(object obj)
				{
					if(unitEffect.staticTargetEntity != null && unitEffect.staticTargetEntity.isValid && this.isValid)
					{
						VInt3 beginPos = this.currentEntityData.beginPos;
						VInt3 endPos = unitEffect.staticTargetEntity.GetPos();
						int orgDistance = ConfigUtils.GetParamInt(entityData.skill.GetBaseConfig().extra_param, "特效长度", 0);
						float distance = (float)Math.Sqrt((endPos.x-beginPos.x)*(endPos.x-beginPos.x) + (endPos.z - beginPos.z)*(endPos.z - beginPos.z)) / (orgDistance*1.0f);
						scaleZ = distance;
						unitEffect.SetScale(null, null, scaleZ);
					}
				}
				// Applied once now, then re-applied through the effect timer while the target and
				// this entity remain valid.
				timerFunc(null);
				if(unitEffect.staticTargetEntity != null && unitEffect.staticTargetEntity.isValid && this.isValid)
				{
					unitEffect.AddTimer(0, 0, timerFunc);
				}
			}
			this.AddEffect(unitEffect);
			unitEffect.Play();
		}
		public override void UpdateLogic(int delta)
		{
			// Removal is deferred one tick after Attack sets the flag.
			if(this.isRemove)
			{
				BattleBaseAtkEntity.battleEntityProxy.RemoveAtkEntity(this, true);
				return;
			}
			this.attackInterval -= delta;
			// Fires only when the count goes strictly below zero. For example, 100 with deltas of
			// 50 gives 50, then 0, then -50, which fires on the third tick.
			if(this.attackInterval < 0)
			{
				this.Attack();
			}
		}
		private void Attack()
		{
			// The flag is set before the null check, so a hop with no target is still removed on
			// the next tick.
			this.isRemove = true;
			if(this.currentEntityData.targetEntity == null)
			{
				return;
			}
			int target_id = this.currentEntityData.targetEntity.entityData.id;
			BattleHitParam hitParam = new BattleHitParam()
			{
				skillId = this.entityData.skillId,
				skillLev = this.entityData.skillLev,
				groupIndex = this.entityData.groupIndex,
			};
			hitParam.SetEntity(this);
			// The skill param hitEffectId overrides hit_effectId whenever it is nonzero; unlike
			// the beam effect, this override is not gated by isChangeByParam.
			int hitEffectId = GetInt("hit_effectId", 0);
			int cryLink_hitEffectId = this.entityData.skill.GetSkillParamsInt("hitEffectId", 0);
			if (cryLink_hitEffectId != 0)
			{
				hitEffectId = cryLink_hitEffectId;
			}
			// The damage result is resolved first, then the visual and audio hit effect plays on
			// the same target.
			BattleBaseAtkEntity.battleHitResultCtrl.HitResult(this.entityData.relId, target_id, BattleDefine.HitType.skill,hitParam, 0);
			BattleBaseAtkEntity.battleEffectCtrl.PlayHitEffect(this.entityData.relId, target_id, hitEffectId, GetInt("hit_boneType", 0), GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime", 0), GetInt("hitAudioId", 0));
		}
	}
}
