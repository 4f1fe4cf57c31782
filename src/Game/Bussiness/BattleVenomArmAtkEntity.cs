/*
 * Defines two attack entities driven by UpdateLogic, which receives a delta in the same time units
 * as the configured timers. The venom-arm entity waits out a show delay, then plays its effect and
 * sound, counts down its lifetime, reports one batch of interval triggers at precomputed points,
 * and hits once in a box stretched to the arm's length. The dragon-scale entity repeats
 * effect-plus-hit on a fixed interval until its lifetime ends, sizing its box from the distance
 * between its transInfo position and a begin position. Create must run before the first
 * UpdateLogic, because it sets the timers, ranges and bound entities that the update reads.
 */
using Game.BussinessData;
using
Logic_UnitEffect = Game.Bussiness.UnitEffect;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// Timing state lives in countdown fields that Create fills; once the show delay has passed,
    /// each countdown is decremented by the same delta in UpdateLogic.
    /// </summary>
    public class BattleVenomArmAtkEntity : BattleBaseAtkEntity
    {
        private bool canAtk;
        private int atkWaitTime;
        private int lastingTime;
        private bool isDelayShow;
        private int delayShowTime;

        /// <summary>
        /// Box used by Attack for target search; Create assigns it only when the skill's base range
        /// is aabb or obb, so for other range types it stays null when passed to SkillFindEntity.
        /// </summary>
        private RangeInfo fixDmgRange;

        /// <summary>
        /// Per-target final damage ratios consumed front to back by Attack; non-null only for the
        /// skill id checked in Create, and being non-null is what switches on the distance sort and
        /// ratio handout.
        /// </summary>
        private List<int> aryFinalDmgRatio;

        /// <summary>
        /// Points reported to OnAtkEntityIntervalTime; built once in Create and only when the skill
        /// has a positive interval trigger count, so canTrigger stays false otherwise.
        /// </summary>
        private List<VInt3> triggerList;
        private bool canTrigger;
        private int triggerTime;
    
        //数据
        private int effectId;
        private BattleBaseEntity relEntity;
        private IEntityAble entity;
        private BattleBaseEntity targetEntity;
    
        private int finalDmgRatioDmgShow;
    
        public SkillRelTransParam inputParams;
        private VenomArmEntityData currentEntityData;
        

        /// <summary>
        /// Keeps a typed reference so venom-specific values such as crit, range size and effect
        /// factors can be read without recasting; the cast throws if a different SkillEntityData
        /// subtype is passed in.
        /// </summary>
        public BattleVenomArmAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            this.currentEntityData = (VenomArmEntityData)entityData;
        }
    
        public override void Create()
        {
            GeometryEntitySkill skill = entityData.skill;
            int skillId = entityData.skillId;
            //实体数据
            VInt3 beginPos = currentEntityData.beginPos;
            int curLength = currentEntityData.curLength;
            //读取
            canAtk = true;
            // atkWaitTime and lastingTime only begin counting down once the show delay ends,
            // because UpdateLogic returns early while isDelayShow is set.
            atkWaitTime = GetInt("atkWaitTime");
            lastingTime = GetInt("lastingTime");
            isDelayShow = true;
            delayShowTime = 0;
            // A zero delay leaves delayShowTime at 0, so the effect and sound start on the first
            // UpdateLogic.
            if (currentEntityData.delayShowTime != 0)
            {
                delayShowTime = currentEntityData.delayShowTime;
            }

            RangeInfo baseRangeInfo = skill.GetDmgRange();
            // Height takes the arm length and offset is half of it minus 500: curLength 5000 gives
            // height 5000 and offset 2500 - 500 = 2000. Only the width is scaled, through
            // BattleHelper.CalPerMilValue, and only when fixRangeSize is nonzero.
            if (baseRangeInfo.type == RangeDefine.RangeType.aabb || baseRangeInfo.type == RangeDefine.RangeType.obb)
            {
                int rangeWidth = baseRangeInfo.width;
                if (currentEntityData.fixRangeSize != 0)
                {
                    rangeWidth = BattleHelper.CalPerMilValue(rangeWidth, currentEntityData.fixRangeSize);
                }
                fixDmgRange = new RangeInfo()
                {
                    type = baseRangeInfo.type,
                    width = rangeWidth,
                    height = curLength,
                    offset = IntMath.Divide(curLength, 2) - 500
                };
            }

            // The object has to exist before InitPos can place it at beginPos.
            CreateObject();
            InitPos(beginPos.x, beginPos.y, beginPos.z);

            //毒液弧度攻击的特殊处理
            if (skillId == 40501)
            {
                aryFinalDmgRatio = CloneUtils.Copytab(Game.BussinessData.DT.BattleData.data_chess_const[146].GetArrayArrayInt()[0]);
            }
            
            //多段式实体的间隔触发
            int intervalCount = skill.atkEntityIntervalTimeTriggerCount;
            // passiveTriggerCount from skill params adds extra points on top of the base count,
            // for example 2 + 1 gives three trigger points.
            if (intervalCount != 0 && intervalCount > 0)
            {
                int atkEntityAdd = skill.GetSkillParamsInt("passiveTriggerCount");
                if (atkEntityAdd != 0)
                {
                    intervalCount += atkEntityAdd;
                }
                
                //先记录几个位置
                triggerList = new List<VInt3>();
                canTrigger = true;
                VInt3 dir = VInt3.Pop(0, 0, 0);
                dir.Set(entityData.transInfo.dirX, 0, entityData.transInfo.dirZ);
                curLength -= 1600;//减去自带的延长，1.6米
                // Example: curLength 5000 with three triggers leaves 3400 after the 1600 cut, so
                // delta is about 1133 and the points lie about 1133, 2266 and 3400 from beginPos
                // along the facing in the XZ plane, with y kept at beginPos.y.
                int delta = IntMath.Divide(curLength, intervalCount);
                for (int index = 1; index <= intervalCount; index++)
                {
                    int per = index * delta;
                    // The same facing is rescaled to length per on each pass, so each point's
                    // distance comes from index times delta and does not build on the previous
                    // iteration.
                    dir.NormalizeTo(per);
                    VInt3 pos = VInt3.Pop(beginPos.x + dir.x, beginPos.y, beginPos.z + dir.z);
                    triggerList.Add(pos);
                }
            }
            // Assigned even when no trigger points exist; in that case canTrigger is false and
            // this value is never read.
            triggerTime = 300;//300ms间隔触发
        }
    
        private void CreateObject()
        {
            Game.Bussiness.BattleUtils.GetEmptyBound(this.entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);
            if (Game.Logic.DebugUtils.IS_DEBUG) this.gameObject.name = $"毒液手臂攻击实体:[释放ID:{this.entityData.relId}][id:{this.entityData.id}]";
        }

        /// <summary>
        /// Ends the entity when its remove flag is set or its releaser can no longer be found: it
        /// reports the end event, removes itself from the proxy and returns true so that
        /// UpdateLogic does nothing more this frame.
        /// </summary>
        bool IsCancel()
        {
            BattleBaseEntity entity = battleEntityProxy.GetEntity(this.entityData.relId);
            if (!this.isRemove && entity != null) return false;
            battleEventCtrl.OnAtkEntityEnd(this, this.entityData.relId, this.entityData.skillId, this.GetPos(), false, entityData.isEnergyAtk);
            battleEntityProxy.RemoveAtkEntity(this, true);
            return true;
        }
    
        public override void UpdateLogic(int delta)
        {
            if (IsCancel()) return;
            //延迟表现时间
            if (isDelayShow)
            {
                // Until the delay is used up nothing else runs; once it is, the effect and sound
                // start exactly once and the flag is cleared, and processing continues in the same
                // frame.
                delayShowTime -= delta;
                if (delayShowTime <= 0)
                {
                    PlayEffect();
                    //音乐
                    var skill = entityData.skill;
                    int audioId = GetInt("audioId");
                    // With isChangeByParam a nonzero skill soundId replaces the configured
                    // audioId; the sound still plays only if the PVP proxy allows it for this
                    // group.
                    if (GetBool("isChangeByParam"))
                    {
                        int modAudioId = skill.GetSkillParamsInt("soundId");
                        if (modAudioId != 0)
                        {
                            audioId = modAudioId;
                        }
                    }
                    if (audioId != 0 && BattleBaseAtkEntity.battlePvpProxy.IsPlaySound(entityData.groupIndex, audioId))
                    {
                        CSSoundManager.Instance.PlaySkill(audioId);
                    }
                    isDelayShow = false;
                }
                else
                {
                    return;
                }
            }
            //生命周期
            lastingTime -= delta;
            // Expiry only sets the remove flag; the next UpdateLogic sees isRemove in IsCancel,
            // which sends the end report and does the removal.
            if (lastingTime <= 0)
            {
                SetRemove(true);
                return;
            }
            //触发
            if (canTrigger)
            {
                triggerTime -= delta;
                // Fires once: all points are reported in a single frame with trigger indexes
                // starting at 1, then canTrigger is switched off.
                if (triggerTime <= 0)
                {
                    int intervalTriggerCount = 1;
                    foreach (var posPara in triggerList)
                    {
                        //触发实际位置
                        battleEventCtrl.OnAtkEntityIntervalTime(this, entityData.relId, entityData.skillId, posPara, false, false, intervalTriggerCount, currentEntityData.fixRangeSize);
                        intervalTriggerCount++;
                    }
                    canTrigger = false;
                }
            }
            //伤害
            if (canAtk)
            {
                atkWaitTime -= delta;
                // The hit happens once; if lastingTime runs out before atkWaitTime, the entity is
                // flagged for removal without hitting.
                if (atkWaitTime <= 0)
                {
                    this.Attack();
                    canAtk = false;
                }
            }
        }
    
        private void Attack()
        {
            GeometryEntitySkill skill = entityData.skill;
            int skillId = skill.skillId;
    
            //技术转移需要的数据
            VInt3 curPos = GetPos();
            var transParam = new SkillRelTransInfo
            {
                posX = curPos.x,
                posY = curPos.y,
                posZ = curPos.z,
                dirX = entityData.transInfo.dirX,
                dirZ = entityData.transInfo.dirZ,
            };
    
            int num = skill.GetAtkNum();
            BattleDefine.TargetPriorityType priorityType = BattleDefine.TargetPriorityType.keep;
            // Targets come from fixDmgRange, up to GetAtkNum of them, with keep priority; the list
            // is pooled, so both exit paths hand it back to FindListIntPool.
            List<int> entityIDs = GeometrySkillSelector.SkillFindEntity(this, fixDmgRange, skill, transParam,
                    null, num, priorityType
                    , BattleDefine.TargetType.none);
            if (entityIDs.Count == 0)
            {
                FindListIntPool.Release(entityIDs);
                return;
            }
            
            BattleHitParam hitParam = new BattleHitParam
            {
                skillId = skillId, skillLev = entityData.skillLev
                , isCrit = currentEntityData.isCrit
                , groupIndex = entityData.groupIndex
                , extraCrit = currentEntityData.venomCrit
            };
            hitParam.SetEntity(this);
                    
            if (aryFinalDmgRatio != null)
            {
                //按照距离排序
                entityIDs.Sort((a, b) =>
                {
                    var _a = battleEntityProxy.GetEntity(a);
                    var _b = battleEntityProxy.GetEntity(b);
                    var pos1 = _a.GetPos();
                    var pos2 = _b.GetPos();
                    int deltaX1 = pos1.x - curPos.x;
                    int deltaZ1 = pos1.z - curPos.z;
                    int dis1 = deltaX1 * deltaX1 + deltaZ1 * deltaZ1;
                    int deltaX2 = pos2.x - curPos.x;
                    int deltaZ2 = pos2.z - curPos.z;
                    int dis2 = deltaX2 * deltaX2 + deltaZ2 * deltaZ2;
                    return dis1.CompareTo(dis2);
                });
            }
            
            // hitParam is one object reused for every target, so a Boss or elite target is hit
            // with whatever finalDmgRatio and dmgShow the previous target left in it.
            foreach (int entityID in entityIDs)
            {
                //如果目标是Boss或者精英
                if (!FindEntityUtils.IsBossOrElite(battleEntityProxy.GetEntity(entityID)) && aryFinalDmgRatio != null)
                {
                    // Example: ratios [a, b] and three ordinary targets give a, b, then 0 for the
                    // third; removed entries stay removed because the hit happens only once.
                    if (aryFinalDmgRatio.Count > 0)
                    {
                        hitParam.finalDmgRatio = aryFinalDmgRatio[0];
                        aryFinalDmgRatio.RemoveAt(0);
                        if (finalDmgRatioDmgShow != 0)
                        {
                            hitParam.dmgShow = (BattleDefine.DmgShow)finalDmgRatioDmgShow;
                        }
                    }
                    else
                    {
                        hitParam.finalDmgRatio = 0;
                        if (finalDmgRatioDmgShow != 0)
                        {
                            hitParam.dmgShow = BattleDefine.DmgShow.none;
                        }
                    }
                }
    
                battleHitResultCtrl.HitResult(entityData.relId, entityID, BattleDefine.HitType.skill, hitParam,
                    entityData.id);
                //效果
                battleEffectCtrl.PlayHitEffect(entityData.relId, entityID, GetInt("hitEffectId"),
                    GetInt("hitBoneType"), GetBool("hitIsBreakBone"), GetInt("hitEffectLastTime"),
                    GetInt("hitAudioId"));
            }
            FindListIntPool.Release(entityIDs);
        }
        
        /// <summary>
        /// Only flips the flag; the end event and proxy removal happen later in IsCancel.
        /// </summary>
        public override void SetRemove(bool flag, bool force = false)
        {
            if (this.isRemove == flag) return;
            this.isRemove = flag;
        }
        
        private void PlayEffect()
        {
            //基础数据
            GeometryEntitySkill skill = entityData.skill;
            int skillId = skill.skillId;
            var transInfo = entityData.transInfo;
            // isTop puts the effect on customLayer5 instead of customLayer3, and the same flag is
            // passed to SetIsTop.
            int layer = GetBool("isTop")
                ? KvData.Layer.customLayer5
                : KvData.Layer.customLayer3;
            int groupIndex = entityData.groupIndex;
    
            //创建特效
            effectId = GetInt("effectId");
            var releaser = battleEntityProxy.GetEntity(entityData.relId);
            relEntity = releaser != null ? releaser : null;
            // The effect binds to the skill's derived entity when isHangAtkEntity is set and one
            // exists, and to the releaser otherwise.
            entity = GetBool("isHangAtkEntity")
                ? (skill.GetDeriveEntity() != null
                    ? (BattleVenomArmAtkEntity)skill.GetDeriveEntity()
                    : relEntity)
                : relEntity;
            // fixEffectId replaces the configured effectId, and with isChangeByParam a nonzero id
            // from effectParam can replace it again.
            if (currentEntityData.fixEffectId != 0)//171加载修改效果id
            {
                effectId = currentEntityData.fixEffectId;
            }

            if (GetBool("isChangeByParam"))
            {
                List<int> sparams = skill.GetSkillParamsArrayInt("effectParam");
                if (sparams != null)
                {
                    int effectId1 = BattleUtils.GetMulEffectIdByParam(sparams, this.effectId);
                    if (effectId1 != 0)
                    {
                        this.effectId = effectId1;
                    }
                }
            }
    
            string path = UtilsPath.GetSkillEffect(effectId);
            
                //创建
                Logic_UnitEffect unitEffect = new Logic_UnitEffect(this.entityData.groupIndex);
                unitEffect.BindStaticEntity(entity);
                unitEffect.BindStaticTargetEntity(targetEntity);
                unitEffect.SetIsTop(GetBool("isTop"));
                unitEffect.SetIsBottom(GetBool("isBottom"));
                unitEffect.SetEffectPath(path, effectId);
            
                //偏移设置
                var offsetPos = GetVInt3("offsetPos");
                // Offsets are stored in thousandths and multiplied by 0.001: (500, 0, 1000)
                // becomes (0.5, 0, 1.0). Z is mirrored on a flipped battle, or for a PVP-flipped
                // group when boneType is 4.
                var offsetX = offsetPos.x * 0.001f;
                var offsetY = offsetPos.y * 0.001f;
                var offsetZ = offsetPos.z * 0.001f;
                if (BattleBaseAtkEntity.battleProxy.IsFlipBattle()) //战场翻转
                {
                    offsetZ = -offsetZ;
                }
                else if (BattleBaseAtkEntity.battleProxy.IsPvpFlipEntity(groupIndex) &&
                         GetInt("boneType") == 4) //挂载点
                {
                    offsetZ = -offsetZ;
                }
                unitEffect.SetPos(offsetX, offsetY, offsetZ);
                unitEffect.SetBone(GetInt("boneType"), GetBool("isBreakBone"));
                if (GetBool("isRotate"))
                {
                    Vector3 forward = new Vector3(0, 0, 1);
                    // A zero direction keeps the +Z forward, so LookRotation never receives a zero
                    // vector.
                    if (transInfo.dirX != 0 || transInfo.dirZ != 0)
                    {
                        forward.x = transInfo.dirX;
                        forward.z = transInfo.dirZ;
                    }
    
                    Vector3 euler = Quaternion.LookRotation(forward).eulerAngles;
                    unitEffect.SetRotate(null, euler.y, null);
                }
                

                float widthScale = 1;
                float heightScale = 1;
                float lengthScale = 1;
                // Example: changeEffectLenFactor 500 gives lengthScale 1.5; a width factor of 2000
                // gives 2.0, 1000 gives 1.0 and 500 gives 0.5.
                if (currentEntityData.changeEffectLenFactor != 0)
                {
                    lengthScale = 1 + currentEntityData.changeEffectLenFactor * 0.001f;
                }
                if (currentEntityData.changeEffectWideFactor != 0)
                {
                    var wf = currentEntityData.changeEffectWideFactor;
                    if (wf != 0)
                    {
                        //2000_1000
                        widthScale = 1 + (wf - 1000) * 0.001f;
                    }
                }
                if (currentEntityData.atkEntityTriggerNum != 0)
                {
                    // Even trigger numbers negate the width scale and mirror the effect sideways,
                    // so for example trigger 2 with width 1.0 gets -1.0.
                    if (currentEntityData.atkEntityTriggerNum % 2 == 0)
                    {
                        widthScale = -widthScale;
                    }
                }
                int startTime = 0;
                unitEffect.SetTime(GetInt("effectLength") * 0.001f, startTime * 0.001f);
                unitEffect.SetLayer(layer);
                
                // isBind is always true here, so the effect is reparented under the group's effect
                // node at unit scale and placed at beginPos plus the offset, using the same 0.001
                // scaling.
                bool isBind = true;
                unitEffect.BindEntity(entity, isBind);
                if (isBind)
                {
                    Transform targetTransform = MultiPlayer.Instance.GetEffectNode(groupIndex);
                    unitEffect.transform.SetParent(targetTransform);
                    unitEffect.transform.SetLocalScale(1,1,1);
                    if (currentEntityData.beginPos != null)
                    {
                        unitEffect.transform.SetLocalPosition(currentEntityData.beginPos.x * 0.001f + offsetX, currentEntityData.beginPos.y * 0.001f + offsetY, currentEntityData.beginPos.z * 0.001f + offsetZ);
                    }
                }
                //翻转方法
                if (BattleBaseAtkEntity.battleProxy.IsPvpFlipEntity(groupIndex))
                {
                    // For these skill ids, a PVP-flipped group negates the length scale, on top of
                    // any length factor already applied.
                    switch (skillId)
                    {
                        case 40501:
                        case 40504:
                        case 40508:
                            lengthScale = -lengthScale;
                            break;
                    }
                }
                //特效大小
                unitEffect.SetSkillId(skillId);
                
                // SetScale is only called when a factor moved away from 1, which includes a
                // mirrored negative width or length.
                if (widthScale != 1 || heightScale != 1 || lengthScale != 1)
                {
                    unitEffect.SetScale(widthScale, heightScale, lengthScale);
                }
                unitEffect.SetActive(true);
                unitEffect.Play();
                
             
        }
    }
    
    public class BattleZhaoYunBoomAtkEntity : BattleBaseAtkEntity
    {
        /// <summary>
        /// Effect ids keyed first by attribute type and then by target type; the table holds
        /// entries only for keys 1 and 2 at each level, and PlayEffect looks up here only when
        /// effectParam is present.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> effectData = new Dictionary<int, Dictionary<int, int>>()
        {
            {
                1, new Dictionary<int, int>()
                {
                    {1, 301272},
                    {2, 301273}
                }
            },
            {
                2, new Dictionary<int, int>()
                {
                    {1, 301287},
                    {2, 301288}
                }
            },
        };
        private int timeCount;
        private BattleBaseEntity relEntity;
        
        private int poolEffectId;
        private bool needWait;
        private int waitTime;
        private IEntityAble deriveEntity;
        private BattleBaseAtkEntity dragonEntity;
        
        //数据
        private int effectId;
        private bool canAttack = true;
        private int intervalTimeCount;
        private int intervalTime;
    
        private int lastingTimeCount;
        private int lastingMaxTime;
    
        private List<BulletEffect> bulletEffects = new List<BulletEffect>();
        private int passNewGridNum = 1;
        private int soundId;
        private ZhaoYunBoomAtkEntityData currentEntityData;

        public BattleZhaoYunBoomAtkEntity(SkillEntityData entityData) : base(entityData)
        {
            this.currentEntityData = (ZhaoYunBoomAtkEntityData)entityData;
        }
        protected override void __delete()
        {
            base.__delete();
        }

        /// <summary>
        /// Drops the typed data reference after base cleanup has finished.
        /// </summary>
        public override void OnCompleteClean()
        {
            base.OnCompleteClean();
            this.currentEntityData = null;
        }

        public override void Create()
        {
            //实体数据
            relEntity = BattleBaseAtkEntity.battleEntityProxy.GetEntity(entityData.relId);
            intervalTimeCount = 0;
            intervalTime = GetInt("intervalTime");
            lastingTimeCount = 0;
            lastingMaxTime = GetInt("lastingTime");
            soundId = GetInt("soundId");
            var skill = entityData.skill;
            // Skill params add to lastingTime and intervalTime instead of replacing them (3000 +
            // 1000 gives 4000), while a nonzero soundId replaces the configured one.
            if (GetBool("isChangeByParam"))
            {
                int ltt = skill.GetSkillParamsInt("lastingTime");
                if (ltt != 0)
                {
                    lastingMaxTime += ltt;
                }

                int attackIntervalTime = skill.GetSkillParamsInt("attackIntervalTime");
                if (attackIntervalTime != 0)
                {
                    intervalTime += attackIntervalTime;
                }
                
                int modAudioId = entityData.skill.GetSkillParamsInt("soundId");
                if (modAudioId != 0)
                {
                    soundId = modAudioId;
                }

            }
            
            CreateObject();
   
            // Only x and z of beginPos are used and y is forced to 0; a null beginPos leaves the
            // object wherever GetEmptyBound placed it.
            VInt3 beginPos = ((ZhaoYunBoomAtkEntityData)this.entityData).beginPos;
            if (beginPos != null)
            {
                InitPos(beginPos.x, 0, beginPos.z);
            }
    
            // Turns on range following; when the skill supplies a follow entity, UpdateLogic calls
            // UpdateRangeByFollowEntity on every frame.
            this.isFollowAtkRange = true;
            this.beginPos = beginPos;
    
            followEntity = skill.GetFollowEntity();
            SetFollowEntity(followEntity);

            // Looked up once here; every interval's effect is bound to this entity and added to
            // it.
            dragonEntity = battleEntityProxy.GetAtkEntity(((ZhaoYunBoomAtkEntityData)entityData).dragonEntityId);
        }
        
        private void CreateObject()
        {
            Game.Bussiness.BattleUtils.GetEmptyBound(this.entityData.groupIndex, out this.gameObject, out this.transform, out this.tposeTransform);
            if (Game.Logic.DebugUtils.IS_DEBUG) this.gameObject.name = $"赵云龙鳞攻击实体.[释放ID.{this.entityData.relId}][id.{this.entityData.id}]";
        }
        
        private void PlayEffect(BattleBaseAtkEntity bindEntiy)
        {
            effectId = GetInt("effectId");
            if (GetBool("isChangeByParam"))
            {
                var sparams = entityData.skill.GetSkillParamsArrayInt("effectParam");
                if (sparams != null)
                {
                    int attrType = 1;
                    int targetType = 1;
                    // Missing entries default to 1, and zeros are also turned into 1: [2] selects
                    // (2, 1), [0, 2] selects (1, 2), and an empty list selects (1, 1).
                    if (sparams.Count == 0)
                    {
                        attrType = 1;
                    }
                    else
                    {
                        attrType = sparams[0];
                    }
                    
                    if (sparams.Count < 2)
                    {
                        targetType = 1;
                    }
                    else
                    {
                        targetType = sparams[1];
                    }
                    attrType = attrType == 0 ? 1 : attrType;
                    targetType = targetType == 0 ? 1 : targetType;
                    effectId = this.effectData[attrType][targetType];
                }
            }
            int layer = GetBool("isTop")
                ? KvData.Layer.customLayer5
                : KvData.Layer.customLayer3;
            
            //创建
            string path = UtilsPath.GetSkillEffect(effectId);
            int groupIndex = entityData.groupIndex;       
            Logic_UnitEffect unitEffect = new Logic_UnitEffect(groupIndex);
            unitEffect.BindStaticEntity(bindEntiy);
            unitEffect.SetIsTop(GetBool("isTop"));
            unitEffect.SetIsBottom(GetBool("isBottom"));
            unitEffect.SetEffectPath(path, effectId);

            // Each scale starts at 1 and adds the params: effectScaleX 0.5 with effectScale 0.2
            // gives width 1.7, height 1.2 and length 1.2.
            if (GetBool("isChangeByParam"))
            {
                float widthScale = 1;
                float heightScale = 1;
                float lengthScale = 1;
                float scaleX = entityData.skill.GetSkillParamsFloat("effectScaleX");
                float scaleY = entityData.skill.GetSkillParamsFloat("effectScaleY");
                float scaleZ = entityData.skill.GetSkillParamsFloat("effectScaleZ");
                float scale = entityData.skill.GetSkillParamsFloat("effectScale");
                if (scaleX != 0)
                {
                    widthScale += scaleX;
                }
                if (scaleY != 0)
                {
                    heightScale += scaleY;
                }
                if (scaleZ != 0)
                {
                    lengthScale += scaleZ;
                }
                if (scale != 0)
                {
                    widthScale += scale;
                    heightScale += scale;
                    lengthScale += scale;
                }
                unitEffect.SetScale(widthScale, heightScale, lengthScale);
            }
            
            //偏移设置
            var offsetPos = GetVInt3("offsetPos");
            var offsetX = offsetPos.x * 0.001f;
            var offsetY = offsetPos.y * 0.001f;
            var offsetZ = offsetPos.z * 0.001f;
            if (BattleBaseAtkEntity.battleProxy.IsFlipBattle()) //战场翻转
            {
                offsetZ = -offsetZ;
            }
            else if (BattleBaseAtkEntity.battleProxy.IsPvpFlipEntity(groupIndex) &&
                     GetInt("boneType") == 4) //挂载点
            {
                offsetZ = -offsetZ;
            }
            unitEffect.SetPos(offsetX, offsetY, offsetZ);

            if (GetBool("isRotate"))
            {
                Vector3 forward = new Vector3(0, 0, 1);
                var dir = entityData.skill.GetBeginDir();
                if (dir != null)
                {
                    forward.x = dir.x;
                    forward.z = dir.z;
                }
                //新增防止逆风
                if (forward.x == 0 && forward.z == 0)
                {
                    forward = new Vector3(0, 0, 1);
                }

                Vector3 euler = Quaternion.LookRotation(forward).eulerAngles;
                unitEffect.SetRotate(null, euler.y, null);
                    
                // The second SetRotate overrides the first; a PVP-flipped group adds 180, so a +X
                // facing at 90 becomes 270.
                float rotateY = euler.y;
                //翻转方法
                if (BattleBaseAtkEntity.battleProxy.IsPvpFlipEntity(groupIndex))
                {
                    rotateY += 180;
                }
                //解决面朝
                unitEffect.SetRotate(null, rotateY, null);
            }
            unitEffect.SetBone(GetInt("boneType"), GetBool("isBreakBone"));
            float startTime = 0;
            float lastTime = GetInt("effectLastTime");
            unitEffect.SetTime(lastTime * 0.001f, startTime * 0.001f);
            unitEffect.SetLayer(layer);
            // The effect is bound to the dragon entity with the flag false and also registered
            // through AddEffect on that entity.
            unitEffect.BindEntity(bindEntiy, false);
            bindEntiy.AddEffect(unitEffect);
            unitEffect.Play();
        }
    
        public override void UpdateLogic(int delta)
        {
            lastingTimeCount += delta;
            // The check is strict: with lastingMaxTime 3000, an update that brings the count to
            // exactly 3000 still runs, and the entity is removed on the next update.
            if (lastingTimeCount > lastingMaxTime)
            {
                battleEntityProxy.RemoveAtkEntity(this, true);
                return;
            }
    
            if (followEntity != null)
            {
                UpdateRangeByFollowEntity(((ZhaoYunBoomAtkEntityData)this.entityData).beginPos);
            }
    
            intervalTimeCount += delta;
            // At most one attack per update, and subtracting keeps the overshoot: interval 500
            // with the count at 520 fires and leaves 20. An interval of 0 fires on every update.
            if (intervalTimeCount >= intervalTime)
            {
                this.PlayEffect(this.dragonEntity);
    
                this.Attack();
                intervalTimeCount -= intervalTime;
            }
        }
    
        private void Attack()
        {
            //配置
            SkillLevInfo skillLevCfg = entityData.skill.GetConfig();
            SkillInfo skillCfg = entityData.skill.GetBaseConfig();
            int num = entityData.skill.GetAtkNum();
    
            VInt3 beginPos = ((ZhaoYunBoomAtkEntityData)this.entityData).beginPos;
            //伤害范围
            RangeInfo rangeInfo = entityData.skill.GetDmgRange();
            if (rangeInfo.type == RangeDefine.RangeType.aabb || rangeInfo.type == RangeDefine.RangeType.obb)
            {
                // The box length is twice the distance from transInfo to beginPos: dx 300 and dz
                // 400 give a distance of 500 and a height of 1000. Width is kept and no offset is
                // set.
                int dx = entityData.transInfo.posX - beginPos.x;
                int dz = entityData.transInfo.posZ - beginPos.z;
                int dist00To10 = IntMath.Sqrt(dx * dx + dz * dz);
                rangeInfo = new RangeInfo()
                {
                    type = rangeInfo.type,
                    width = rangeInfo.width,
                    height = dist00To10 * 2,//宽度以圆心为根据设置，范围的伤害长度是 自身位置到中心详的距离的两倍
                };
            }
    
            // The pooled search parameter is released as soon as the search returns, before the
            // results are walked.
            FindEntityParam findEntityParam = FindEntityParamPool.Get();
            findEntityParam.targetType = (BattleDefine.TargetType)skillLevCfg.target_type;
            findEntityParam.targetNum = num;
            findEntityParam.targetPriorityType = (BattleDefine.TargetPriorityType)skillLevCfg.priority_type;
            findEntityParam.secondTargetPriorityType = (BattleDefine.TargetPriorityType)skillLevCfg.second_priority_type;;
            findEntityParam.SetEntity(this.relEntity);
            findEntityParam.group = this.entityData.group;
            findEntityParam.skillId = this.entityData.skillId;
            findEntityParam.skillLev = this.entityData.skillLev;
            findEntityParam.targetFilter = skillLevCfg.target_filter;
            findEntityParam.atkType = (BattleDefine.AtkType)skillCfg.atk_type;
            findEntityParam.isBallistic = skillCfg.is_ballistic;
            findEntityParam.attrDmgType = skillCfg.dmg_type;
            findEntityParam.specSign = skillLevCfg.spec_sign;
            findEntityParam.transInfo = entityData.transInfo;
            // The search centers on the grid cell of the transInfo position, not on the entity's
            // current position.
            findEntityParam.centerGrid = BattleBaseAtkEntity.battleLevelProxy.PosToGrid(findEntityParam.transInfo.posX, findEntityParam.transInfo.posZ);
    
            List<int> entityIDs = GeometryFindEntity.GetEntityByRange(findEntityParam, rangeInfo, FindEntityDefine.OperateType.atk);
            FindEntityParamPool.Release(findEntityParam);
    
            if (entityIDs.Count > 0)
            {
                int hit_effectId = GetInt("hit_effectId");
                //170加载修改命中特效id
                int modHitEffectId = entityData.skill.GetSkillParamsInt("hitEffectId");
                if (modHitEffectId != 0)
                {
                    hit_effectId = modHitEffectId;
                }
                
                BattleHitParam hitParam = new BattleHitParam
                {
                    skillId = entityData.skillId, 
                    skillLev = entityData.skillLev,
                    groupIndex = entityData.groupIndex
                };
                hitParam.SetEntity(this);
                foreach (var entityID in entityIDs)
                {
                    // Ids whose entity can no longer be found are skipped, so those get neither
                    // damage nor hit effects.
                    if (battleEntityProxy.GetEntity(entityID) != null)
                    {
                        //调用伤害结果实体
                        battleHitResultCtrl.HitResult(entityData.relId, entityID, BattleDefine.HitType.skill, hitParam,
                            0);
                        battleEffectCtrl.PlayHitEffect(entityData.relId, entityID, hit_effectId,
                            GetInt("hit_boneType"), GetBool("hit_isBreakBone"), GetInt("hit_effectLastTime"),
                            GetInt("hitAudioId"));
                    }
                }
            }
            // The sound plays on every interval, whether or not any target was hit.
            if (this.soundId != 0)
            {
                if (BattleBaseAtkEntity.battlePvpProxy.IsPlaySound(entityData.groupIndex, soundId))
                {
                    CSSoundManager.Instance.PlaySkill(soundId);
                }
            }
        }
    }
}
