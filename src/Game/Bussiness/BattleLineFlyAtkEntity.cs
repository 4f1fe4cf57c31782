/*
 * A straight-line flying attack projectile. Create reads its counts and effect ids from config and
 * skill params, picks a start point, builds the visual object and starts moving toward
 * currentEntityData.targetPos. UpdateLogic then runs every tick: it handles the delayed show or
 * stop, the flight time limit, movement, hits, and bouncing off the scene borders. Attack hits
 * each target at most once, using penetrateNum and catapult counts to decide when to end. Removal
 * is two-step: SetRemove or the time limit sets isRemove, and the next IsCancel check hands the
 * entity to RemoveAtkEntity.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Game.BussinessData;
using UnityEngine.UI;
namespace Game.Bussiness {
	public class BattleLineFlyAtkEntity : BattleBaseAtkEntity {
		/// <summary>
		/// Catapults left. ExecuteCatapult decrements it once per hit while it is positive, whether
		/// or not a new target was found.
		/// </summary>
		int 		catapultNum;		// 弹射次数
		/// <summary>
		/// Only set inside the isChangeByParam branch of Create, so it otherwise stays 0. A value
		/// of -1 makes Attack skip all hit-based removal.
		/// </summary>
		int 		catapultMaxNum;		// 弹射次数
		int 		reboundNum;			// 反弹次数
		/// <summary>
		/// Set to 200 after a bounce and counted down by delta. While it is positive, a border
		/// touch neither bounces nor removes the projectile.
		/// </summary>
		int 		reboundCoolingTime;	// 反弹冷却时间
		int 		flyTime;
		int 		flyMaxTime;
		/// <summary>
		/// When this stays 0, the object is shown on the first UpdateLogic tick.
		/// </summary>
		int 		startHideTimeMax;		// 多少秒后显示,在Create中被赋值
		int 		startHideTime;
		int 		startStopTimeMax;
		int 		startStopTime;
		bool 		isStartStop;
		GeometryEntitySkill fixSkill;
		BattleBaseEntity relEntity;
		LineFlyAtkEntityData currentEntityData;
		bool 				isAtkDerive; // 是否为攻击衍生
		List<int> 			aryFinalDmgAppend;
		List<int> 			aryFinalDmgRatio;
		int 				poolEffectId;
		int 				hideEffectAnimationTime;
		new Animation		animation;
		bool 				noticeMoveComplete;
		/// <summary>
		/// Ids of targets already hit. Attack skips these, so overlapping ranges on later ticks do
		/// not hit the same target twice.
		/// </summary>
		HashSet<int> 		attackEntitys =new HashSet<int>();
		public ActionLineFlyAttack skillTreeAction;
		BattleDefine.DmgShow	finalDmgRatioDmgShow = BattleDefine.DmgShow.none;

		/// <summary>
		/// Starts hidden. The object is revealed by UpdateLogic after startHideTimeMax, or at once
		/// if that is 0.
		/// </summary>
		public BattleLineFlyAtkEntity(SkillEntityData entityData) : base(entityData) {
			currentEntityData = (LineFlyAtkEntityData)entityData;
			isStartHide = true;
		}

		protected override void __delete() {
			base.__delete();
		}

		public override void OnCompleteClean() {
			base.OnCompleteClean();
			currentEntityData = null;
		}

		public override void Create() {
			GeometryEntitySkill skill = entityData.skill;
			int skillId = skill.skillId;
			fixSkill = skill;

			flyMaxTime 				= GetInt("flyMaxTime", 0);
			catapultNum 			+= GetInt("catapultNum", 0);
			penetrateNum 			+= GetInt("penetrateNum", 0);
			reboundNum 				+= GetInt("reboundNum", 0);
			// Skill params add to the config counts only when this flag is on. Without it,
			// catapultMaxNum keeps its default 0.
			if (GetBool("isChangeByParam")) {//只有目标下次再说的时候才会生效
				//弹射次数
				int skill_catapultNum = skill.GetSkillParamsInt("catapultNum", 0);
				if (skill_catapultNum != 0) {
					catapultNum += skill_catapultNum;
				}
				// Snapshot taken after the skill bonus is added, so Attack can tell a catapulting
				// projectile (max > 0) from one that never catapults.
				catapultMaxNum = catapultNum;
				//穿透次数
				int skill_penetrateNum = skill.GetSkillParamsInt("penetrateNum", 0);
				if (skill_penetrateNum != 0) {
					penetrateNum += skill_penetrateNum;
				}
				//回声是否给穿透
				{
					// The echo attribute gives one extra penetration. The chance is decided by a
					// BattleHelper.ProbPctValue roll with this value.
					int proc = battleHeroEchoAttributeCtrl.GetSpecAttr(BattleEntityEchoType.PopipoDebuffPercent, entityData.groupIndex);
					if (proc != 0 && BattleHelper.ProbPctValue(proc)) {
						penetrateNum++;
					}
				}
				//反弹次数
				int skill_reboundNum = skill.GetSkillParamsInt("reboundNum", 0);
				if (skill_reboundNum != 0) {
					reboundNum += skill_reboundNum;
				}
			}
			relEntity = battleEntityProxy.GetEntity(entityData.relId);
			// An explicit beginPos wins. Otherwise the releaser's position is used. For the "攻击衍生"
			// type, the skill's own begin position replaces it when one exists.
			VInt3 beginPos = currentEntityData.beginPos ?? relEntity.GetPos();
			isAtkDerive = ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "类型") == "攻击衍生";
			if (isAtkDerive) {
				if (currentEntityData.beginPos != null) {
					beginPos = currentEntityData.beginPos;
				} else {
					VInt3 atkBeginPos = skill.GetBeginPos();
					if (atkBeginPos != null) {
						beginPos = atkBeginPos;
					}
				}
			}
			// Only a derived start point is pushed forward. The push uses flyOffsetPos (x and z
			// only) along the normalized direction, in the releaser's frame.
			if (currentEntityData.beginPos == null) {
				VInt3 dir = VInt3.Pop(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ);
				dir.Normalize();
				VInt3 flyOffsetPos = GetVInt3("flyOffsetPos");
				VInt3 offsetPos = VInt3.Pop(flyOffsetPos.x, 0, flyOffsetPos.z);
				beginPos = BattleUtils.GetEntityFowardBulletOffsetPos(relEntity, beginPos, offsetPos, dir);
			}
			battleEventCtrl.OnAtkEntityCreate(this, entityData.relId, skillId);
			CreateObject();
			if (currentEntityData.startHideTime != 0) {
				startHideTimeMax = currentEntityData.startHideTime;
			}
			// A start stop hides the object and freezes all flight logic until startStopTimeMax
			// elapses. It also clears isStartHide, so the hide timer never runs in this case.
			if (currentEntityData.startStopTime != 0) {
				startStopTimeMax = currentEntityData.startStopTime;
				isStartStop = true;
				isStartHide = false;
				tposeTransform.SetActive(false);
			}
			InitPos(beginPos.x, beginPos.y, beginPos.z);
			InitRotate(beginPos, currentEntityData.targetPos);
			MoveToLockY(currentEntityData.targetPos, OnMoveComplete);
			{//145战斗6-主线第35关单元特殊需求：最终伤害固定额外伤害
				// Attack removes entries from this list one per non-boss, non-elite hit.
				if (skillId == 34700) {
					aryFinalDmgAppend = CloneUtils.Copytab(Game.BussinessData.DT.BattleData.data_chess_const[118].GetArrayArrayInt()[0]);
				}
			}
		}

		void CreateObject() {
			GeometryEntitySkill skill = entityData.skill;
			BattleUtils.GetEmptyBound(entityData.groupIndex, out gameObject, out transform, out tposeTransform);
			poolEffectId = GetInt("flyEffectId", 0);
			if (GetBool("isChangeByParam")) {//只有目标下次再说的时候才会生效
				List<int> ary = skill.GetSkillParamsArrayInt("effectParam");
				if (ary != null) {
					int effectId = BattleUtils.GetEffectIdByParam(battleEntityProxy.GetEntity(entityData.relId).entityData.baseId, skill.skillId, ary, poolEffectId);
					if (effectId != 0) {
						poolEffectId = effectId;
					}
				}
				//飞行特效
				int skil_flyEffectId = skill.GetSkillParamsInt("flyEffectId", 0);
				if (skil_flyEffectId != 0) {
					poolEffectId = skil_flyEffectId;
				}
				//交替发射特效
				List<int> interlaceFlyEffectIds = skill.GetSkillParamsArrayInt("interlaceFlyEffectIds");
				if (interlaceFlyEffectIds != null) {
					int index = skill.GetSkillParamsInt("interlaceFlyEffectIndex", 0);
					if (index == 0) {
						index = 1;
					}
					int effectId = interlaceFlyEffectIds[index - 1];
					poolEffectId = effectId;
					index++;
					if (index > interlaceFlyEffectIds.Count) {
						index = 1;
					}
					skill.SetSkillParamsInt("interlaceFlyEffectIndex", index);
				}
				// A one-shot override: the param is cleared after use, so only this projectile
				// takes the effect.
				int oneFlyEffectId = skill.GetSkillParamsInt("oneFlyEffectId", 0);
				if (oneFlyEffectId != 0) {
					poolEffectId = oneFlyEffectId;
					skill.SetSkillParamsObject("oneFlyEffectId", null);
				}
			}
			if (poolEffectId != 0) {
				bool is_top = GetBool("flyIsTop");
				int layer = is_top ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
				string effectPath = UtilsPath.GetSkillEffect(poolEffectId);
				bulletEffect = new BulletEffect(entityData.groupIndex);
				bulletEffect.SetIsTop(is_top);
				bulletEffect.SetEffectPath(effectPath, poolEffectId);
				if (GetBool("isChangeByParam")) {
					// The param is an offset from normal size, so 0.5 gives a uniform scale of
					// 1.5. A value of 0 leaves the scale unchanged.
					float effectScale = skill.GetSkillParamsFloat("effectScale");
					if (effectScale != 0) {
						float scale = effectScale + 1;
						bulletEffect.SetScale(scale, scale, scale);
					}
				}
				bulletEffect.SetLayer(layer);
				bulletEffect.BindParent(tposeTransform);
				bulletEffect.Play();
			}
			if (isStartHide) {
				tposeTransform.SetActive(false);
			}
			if (Game.Logic.DebugUtils.IS_DEBUG) {
				gameObject.name = $"直线飞行攻击实体.[释放ID.{entityData.relId}][id.{entityData.id}]";
			}
		}

		/// <summary>
		/// Runs in this order: reveal, start stop, lifetime, cancel check, movement, hits, then the
		/// border bounce. An early return in any step skips the steps after it.
		/// </summary>
		public override void UpdateLogic(int delta) {
			if (isStartHide) {
				if (startHideTimeMax != 0) {
					startHideTime += delta;
					if (startHideTime >= startHideTimeMax) {
						isStartHide = false;
						tposeTransform.SetActive(true);
					}
				} else {
					isStartHide = false;
					tposeTransform.SetActive(true);
				}
			}
			// While stopped, the method returns before flyTime advances, so the stop time does not
			// count toward flyMaxTime.
			if (isStartStop) {
				startStopTime += delta;
				if (startStopTime < startStopTimeMax) {
					return;
				}
				isStartStop = false;
				tposeTransform.SetActive(true);
			}
			flyTime += delta;
			// A flyMaxTime of 0 means no time limit. Reaching the limit sets isRemove directly,
			// and the IsCancel call just below removes the entity in the same tick.
			if (flyMaxTime > 0) {
				if (flyTime >= flyMaxTime) {
					isRemove = true;
				} else {
					if (hideEffectAnimationTime != 0 && flyTime + hideEffectAnimationTime >= flyMaxTime) {
						hideEffectAnimationTime = 0;
						if (animation != null) {
							animation.enabled = true;
							bulletEffect.SetActive(false);
							bulletEffect.SetActive(true);
						}
					}
				}
			}
			if (IsCancel()) {
				return;
			}
			// The cooldown only counts down after the cancel check passes.
			if (reboundCoolingTime > 0) {
				reboundCoolingTime -= delta;
			}
			UpdateMoveLogic(delta);
			Attack(delta);
			// Projectiles with isGreenHair skip the border logic entirely. They end only by
			// reaching their target, by hit-based removal, or by the time limit.
			if (currentEntityData.isGreenHair) {
				return;
			}
			// 边线反弹
			bool isOutBounds = false;
			VInt3 refectNormal = null;
			VInt3 frameTargetPos = GetFrameTargetPos();
			int bottomMaxPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.right);
			int bottomMinPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.left);
			int halfBottomMaxPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.up);
			int halfBottomMinPos = battleLevelProxy.GetSceneBorderPos(BattleDefine.Dir.down);
			if (frameTargetPos.x < bottomMinPos) {
				isOutBounds = true;
				refectNormal = VInt3.Pop(1, 0, 0);
			} else if (frameTargetPos.x > bottomMaxPos) {
				isOutBounds = true;
				refectNormal = VInt3.Pop(-1, 0, 0);
			} else if (frameTargetPos.z < halfBottomMinPos) {
				if (VInt3.Pop(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ).z < 0) {
					isOutBounds = true;
					refectNormal = VInt3.Pop(0, 0, 1);
				}
			} else if (frameTargetPos.z > halfBottomMaxPos) {
				isOutBounds = true;
				refectNormal = VInt3.Pop(0, 0, -1);
			}
			if (refectNormal != null) {
				if (reboundNum > 0) {
					// A bounce reflects the current direction about the border normal, for example
					// (1,0,-1) off the lower border becomes (1,0,1). It then recomputes a new end
					// point along that direction and restarts the move, returning before any
					// further checks this tick.
					if (reboundCoolingTime <= 0) {
						reboundCoolingTime = 200;
						reboundNum--;
						VInt3 pos = GetPos();
						VInt3 reboundDir = VInt3.Reflect(VInt3.Pop(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ), refectNormal);
						VInt3 mathNewPos = VInt3.Pop();
						VInt3 mathNewDir = VInt3.Pop();
						BattleUtils.GetLineFlyTargetPos(pos, reboundDir, false, null, ref mathNewPos, ref mathNewDir, false);
						entityData.transInfo.posX = mathNewPos.x;
						entityData.transInfo.posY = mathNewPos.y;
						entityData.transInfo.posZ = mathNewPos.z;
						entityData.transInfo.dirX = mathNewDir.x;
						entityData.transInfo.dirZ = mathNewDir.z;
						currentEntityData.targetPos = mathNewPos;
						RotateToPos(currentEntityData.targetPos);
						MoveToLockY(currentEntityData.targetPos, OnMoveComplete);
						noticeMoveComplete = false;
						return;
					}
				} else {
					// No bounces left, so touching a border ends the projectile.
					SetRemove(true);
					return;
				}
			} else if (isOutBounds && reboundCoolingTime <= 0) {
				SetRemove(true);
			}
		}

		/// <summary>
		/// Returns true and removes the entity once it is flagged for removal or its releaser could
		/// not be found at creation.
		/// </summary>
		bool IsCancel() {
			if (!isRemove && relEntity != null) {
				return false;
			}
			battleEntityProxy.RemoveAtkEntity(this, true);
			return true;
		}

		/// <summary>
		/// Only acts when the flag changes. The object is hidden immediately only after flyTime
		/// passes 66, so a projectile removed almost at once is not hidden here.
		/// </summary>
		public override void SetRemove(bool flag, bool force = false) {
			if (isRemove == flag) {
				return;
			}
			isRemove = flag;
			if (flag) {
				if (flyTime > 66) {
					SetActive(false);
				}
			}
		}

		/// <summary>
		/// The search uses the damage range at the current position and direction, limited to the
		/// skill's atkNum targets.
		/// </summary>
		void Attack(int delta) {
			GeometryEntitySkill skill = fixSkill;
			RangeInfo range = skill.GetDmgRange();
			int atkNum = skill.GetAtkNum();
			SkillLevInfo skillConfig = skill.GetConfig();
			//① 进行HIT炸点判断 （参考原直线判断） 
			VInt3 pos = GetPos();
			SkillRelTransInfo transInfo = new SkillRelTransInfo();
			transInfo.posX = pos.x;
			transInfo.posY = pos.y;
			transInfo.posZ = pos.z;
			transInfo.dirX = entityData.transInfo.dirX;
			transInfo.dirZ = entityData.transInfo.dirZ;
			BattleDefine.TargetType targetType = BattleDefine.TargetType.none;
			BattleDefine.TargetPriorityType priorityRuleType = BattleDefine.TargetPriorityType.keep;
			if (skill.GetConfig().target_type == 8) {//如阿尔法前期UIlog显示两次伤害
				targetType = BattleDefine.TargetType.enemy;
			}
			// The list comes from a pool and is returned by FindListIntPool.Release at the end. Do
			// not keep references to it.
			List<int> atkEntitys = GeometrySkillSelector.SkillFindEntity(this, range, skill, transInfo, null, atkNum, priorityRuleType, targetType, 0, null, false);

			// A penetrateNum of -1 means unlimited penetration, and the counter is never
			// decremented.
			bool numEndAllHit = penetrateNum == -1;
			bool catapultEndAllHit = catapultMaxNum == -1;
			int atkTargetId = 0;
			BattleHitParam finalParam = new BattleHitParam {
				skillId = skill.skillId,
				skillLev = skill.skillLev,
				groupIndex = entityData.groupIndex,
			};
			finalParam.SetEntity(this);
			foreach (int targetId in atkEntitys) {
				if (attackEntitys.Contains(targetId)) {
					continue;
				}
				//1.最终伤害加成 只有打到了非BOSS和非精英怪物才记录减少
				BattleBaseEntity targetEntity = battleEntityProxy.GetEntity(targetId);
				if (!FindEntityUtils.IsBossOrElite(targetEntity)) {
					//2.最终伤害额外加成
					if (aryFinalDmgAppend != null) {
						if (aryFinalDmgAppend.Count > 0) {
							finalParam.finalDmgAppend = aryFinalDmgAppend[0];
							aryFinalDmgAppend.RemoveAt(0);
						} else {
							finalParam.finalDmgAppend = 0;
						}
					}
					//3.最终伤害比例
					if (aryFinalDmgRatio != null) {
						if (aryFinalDmgRatio.Count > 0) {
							finalParam.finalDmgRatio = aryFinalDmgRatio[0];
							aryFinalDmgRatio.RemoveAt(0);
							if (finalDmgRatioDmgShow != BattleDefine.DmgShow.none) {//这个设置覆盖
								finalParam.dmgShow = finalDmgRatioDmgShow;
							}
						} else {
							finalParam.finalDmgRatio = 0;
							if (finalDmgRatioDmgShow != BattleDefine.DmgShow.none) {
								finalParam.dmgShow = BattleDefine.DmgShow.none;
							}
						}
					}
				}
				atkTargetId = targetId;
				battleHitResultCtrl.HitResult(entityData.relId, targetId, BattleDefine.HitType.skill, finalParam, entityData.id);
				PlayHitEffect(entityData.relId, targetId);
				attackEntitys.Add(targetId);
				// Each hit may redirect the flight toward a nearby target. Later hits in this same
				// loop still use the transInfo from before the redirect.
				ExecuteCatapult(transInfo);
				// With penetrateNum 2, three targets are hit. The third takes it to -1, which
				// stops the loop.
				if (!numEndAllHit) {
					penetrateNum--;
					if (penetrateNum < 0){//命中数放这个死
						break;
					}
				}
			}
			if (atkTargetId != 0) {
				battleEventCtrl.OnAtkMoveComplete(this, entityData.relId, entityData.skillId, GetPos(), atkTargetId, false, false);
			}
			// Hits end the projectile only once penetration is exhausted. If it can catapult (max
			// > 0), catapults must also be used up.
			if (!catapultEndAllHit) {
				if (catapultMaxNum <= 0) {
					if (!numEndAllHit && penetrateNum < 0){
						SetRemove(true);
					}
				} else {
					if (!numEndAllHit && penetrateNum < 0 && catapultNum <= 0) {
						SetRemove(true);
					}
				}
			}
			if (atkEntitys.Count > 0 && currentEntityData.isGreenHair) {
				ShowTargetPosEffect();
			}
			FindListIntPool.Release(atkEntitys);
		}

		void ExecuteCatapult(SkillRelTransInfo transInfo) {
			GeometryEntitySkill skill = entityData.skill;
			// Redirects toward the first entity found in the attack range, aiming along the flat
			// x/z vector from here to that entity. The count is spent even when nothing is found.
			if (catapultNum > 0) {
				BattleBaseEntity releaseEntity = battleEntityProxy.GetEntity(entityData.relId);
				RangeInfo range = skill.GetAtkRange();
				BattleDefine.TargetPriorityType priorityRuleType = BattleDefine.TargetPriorityType.keep;
				List<int> atkEntitys = GeometrySkillSelector.SkillFindEntity(this, range, skill, transInfo, null, null, priorityRuleType, BattleDefine.TargetType.none, 0, null, false);
				foreach (int targetId in atkEntitys) {
					VInt3 hitEntityPos = battleEntityProxy.GetEntity(targetId).GetPos();
					VInt3 pos = GetPos();
					VInt3 midDir = VInt3.Pop(hitEntityPos.x - pos.x, 0, hitEntityPos.z - pos.z);
					VInt3 mathNewPos = VInt3.Pop();
					VInt3 mathNewDir = VInt3.Pop();
					//根据攻击目标确定飞行的结束点、方向
					BattleUtils.GetLineFlyTargetPos(pos, midDir, false, null, ref mathNewPos, ref mathNewDir, false);//反弹是不会上坡的，因为是反弹事件的判定，不需目标高度的判定
					entityData.transInfo.posX = mathNewPos.x;
					entityData.transInfo.posY = mathNewPos.y;
					entityData.transInfo.posZ = mathNewPos.z;
					entityData.transInfo.dirX = mathNewDir.x;
					entityData.transInfo.dirZ = mathNewDir.z;
					currentEntityData.targetPos = mathNewPos;
					RotateToPos(currentEntityData.targetPos);
					MoveToLockY(currentEntityData.targetPos, OnMoveComplete);
					break;
				}
				FindListIntPool.Release(atkEntitys);
				catapultNum--;
			}
		}

		/// <summary>
		/// Reaching the target point always ends the projectile. isGreenHair projectiles also show
		/// their landing effect here.
		/// </summary>
		public override void OnMoveComplete(BattleBaseAtkEntity entity) {
			SetRemove(true);
			if (currentEntityData.isGreenHair) {
				ShowTargetPosEffect();
			}
		}

		/// <summary>
		/// Plays a hosted effect at this tick's target position, plus an optional sound. Configured
		/// ids can be overridden by skill params when isChangeByParam is set.
		/// </summary>
		void ShowTargetPosEffect() {
			int effectId = GetInt("targetPos_effectId", 0);
			if (effectId == 0) {
				return;
			}
			int groupIndex = entityData.groupIndex;
			Transform parent = MultiPlayer.Instance.GetEffectNode(groupIndex);
			int poolEffectId = effectId;
			int audioId = GetInt("targetPos_audioId", 0);
			if (GetBool("isChangeByParam")) {
				int skill_targetPosEffectId = entityData.skill.GetSkillParamsInt("targetPosEffectId", 0);
				if (skill_targetPosEffectId != 0) {
					poolEffectId = skill_targetPosEffectId;
				}
			}
			VInt3 baseTargetPos = GetFrameTargetPos();
			bool isTop = GetBool("targetPos_isTop");
			int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
			string modelPath = UtilsPath.GetSkillEffect(poolEffectId);
			SimpleEffect effect = new SimpleEffect(groupIndex);
			effect.SetEffectPath(modelPath, poolEffectId);
			effect.SetLayer(layer);
			effect.SetTime(GetInt("targetPos_lastTime", 0) * 0.001f, GetInt("targetPos_waitTime", 0) * 0.001f);
			VInt3 offsetPos = GetVInt3("targetPos_offsetPos");
			// Mirrors the configured z offset when the battle is flipped, so the offset stays on
			// the same side from the player's view.
			int z = battleProxy.IsFlipBattle() ? -offsetPos.z : offsetPos.z;
			// Integer positions are scaled by 0.001 to get world floats. For example, 1500 plus an
			// offset of 500 gives 2.0.
			effect.SetPos((baseTargetPos.x + offsetPos.x) * 0.001f, (baseTargetPos.y + offsetPos.y) * 0.001f, (baseTargetPos.z + z) * 0.001f);
			if (GetBool("isChangeByParam")) {
				float effectScale = entityData.skill.GetSkillParamsFloat("effectScale");
				if (effectScale != 0) {
					float scale = effectScale + 1;
					effect.SetScale(scale, scale, scale);
				}
				int soundId = entityData.skill.GetSkillParamsInt("targetPosSoundId", 0);
				if (soundId != 0) {
					audioId = soundId;
				}
			}
			effect.BindParent(parent);
			effect.Play();
			EffectManager.Instance.AddHostingEffect(effect);
			if (audioId != 0) {
				// The sound plays only if battlePvpProxy allows this audio for the group.
				if (battlePvpProxy.IsPlaySound(groupIndex, audioId)) {
					CSSoundManager.Instance.PlaySkill(audioId);
				}
			}
		}

		void PlayHitEffect(int atkEntityId, int entityId) {
			int effectId = GetInt("hitEffectId", 0);
			// Unlike the other overrides, the skill param wins here even when isChangeByParam is
			// off.
			int skillParamEffectId = entityData.skill.GetSkillParamsInt("hitEffectId", 0);
			if (skillParamEffectId != 0) {
				effectId = skillParamEffectId;
			}
			battleEffectCtrl.PlayHitEffect(atkEntityId, entityId, effectId, GetInt("hitBoneType", 0), GetBool("hitIsBreakBone"), GetInt("hitEffectLastTime", 0), GetInt("hitAudioId", 0));
		}
	}
}
