/*
 * Spawns one or more UnitEffect instances for a behaviour-tree node, keeps them alive for a set
 * time, then removes them. OnStart reads the node parameters, resolves an optional target and the
 * host entity, and lets skill params, loop params and a few fixed ids rewrite the effect id,
 * lasting time and delay before it calls PlayEffect. PlayEffect decides how many copies to create
 * and sets each copy's position, rotation, scale, bone or spine parent and timing; copies not
 * marked effectBreak are tracked in entityEffects. OnUpdate runs until timeCount reaches
 * lastingTime, effectBreak is set or isRemove is set. OnFinish deletes the tracked effects, or
 * lets listed ids play a "hide" animation first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using DG.Tweening;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
namespace Game.Bussiness
{
    public class ActionEntityStaticEffect : BNodeAction
    {
        /// <summary>
        /// Milliseconds accumulated from OnUpdate deltas and compared against lastingTime; reset to
        /// 0 in OnStart.
        /// </summary>
        private int timeCount;
        private int effectId;
        ///特效路径
        private string effectPath;
        /// <summary>
        /// Effects this node owns and must clean up in OnFinish; copies created with effectBreak
        /// set are never added, so they end only through their own SetTime lifetime.
        /// </summary>
        private List<UnitEffect> entityEffects = new List<UnitEffect>();
        UnitEffect entityEffect;

        /// <summary>
        /// Set in PlayEffect from the host's facing; when true the effect's X scale is negated
        /// after all other scaling.
        /// </summary>
        bool isDirectionFlip;
        /// <summary>
        /// Milliseconds, used both as the node's running time and, multiplied by 0.001, as each
        /// effect's lifetime in seconds.
        /// </summary>
        int lastingTime;
        bool isNeedTarget;
        private IEntityAble targetEntity;

        /// <summary>
        /// These three flags come from the same "类型" entry of the skill's extra_param and are set
        /// independently by comparing it to three different values.
        /// </summary>
        bool isAtkDerive;
        bool isAtkFollow;
        bool isRandomRotate;

        int delayShowTime;
        /// <summary>
        /// Host the effects bind to; PlayEffect can replace it with a new empty attack entity, and
        /// clears it after spawning when isFinalEffectNode is set.
        /// </summary>
        IEntityAble entity;

        /// <summary>
        /// True only for one effect id; that case takes its copy count from cache, staggers copy
        /// delays by 130 ms and skips the angle fan.
        /// </summary>
        bool isSpecVenom;
        //手动移除，结束
        bool isRemove;
        /// <summary>
        /// Asset ids whose effects are hidden via animation instead of deleted in OnFinish; the
        /// value is the remaining lifetime in ms, so 700 becomes SetTime(0.7).
        /// </summary>
        private static Dictionary<int,int> dicDelayHideAnimatorEffectTime=new Dictionary<int, int>()
        {
            {301327,700},
            {301329,700},
        };
        protected override void __delete()
        {
            // Effects are removed before entity and the list are released so OnFinish still sees
            // every tracked effect.
            OnFinish();
            entity=null;
            entityEffects.Clear();
            base.__delete();
        }

        /// <summary>
        /// 重置,方便下次使用
        /// </summary>
        public override void OnReset()
        {
            // Reusing OnFinish means a recycled node never carries live effects from its previous
            // run into the next one.
            OnFinish();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void OnAwake()
        {
        }
        protected override void OnStart()
        {
            // Values read here feed PlayEffect through fields, so this method must finish its
            // setup before the call at the end.
            BTreeInput input = GetInput();
            GeometryEntitySkill sk = input.skill;
            effectId = GetInt("effectId");
            isSpecVenom = effectId == 301770;
            effectPath = UtilsPath.GetSkillEffect(effectId);

            lastingTime = GetInt("effectLength");
            timeCount = 0;
            delayShowTime = GetInt("delayShowTime");
            isNeedTarget = GetBool("isNeedTarget");
            // If a target is required but the cache has none, or the first id matches no entity,
            // OnStart returns before PlayEffect: no effect is spawned, yet OnUpdate still runs for
            // lastingTime.
            if (isNeedTarget)
            {
                List<int> targets = GetCacheData<List<int>>("targets") ?? new List<int>();
                if (targets.Count == 0)
                    return;

                // The first cached target id is looked up as a regular entity first, and only if
                // that fails as an attack entity.
                var heroEntity = battleEntityProxy.GetEntity(targets[0]);
                var atkEntity = battleEntityProxy.GetAtkEntity(targets[0]);
                if (heroEntity != null)
                {
                    targetEntity = heroEntity;
                }
                else if (atkEntity != null)
                {
                    targetEntity = atkEntity;
                }
                else
                {
                    return;
                }

            }

            isAtkDerive = ConfigUtils.GetParamString(sk.GetBaseConfig().extra_param, "类型") == "攻击衍生";
            isAtkFollow = ConfigUtils.GetParamString(sk.GetBaseConfig().extra_param, "类型") == "攻击跟随";
            isRandomRotate = ConfigUtils.GetParamString(sk.GetBaseConfig().extra_param, "类型") == "随机";
            relEntity = battleEntityProxy.GetEntity(input.relEntityId);
            // The host is the skill's derive entity only when the type is the "攻击衍生" value,
            // isHangAtkEntity is set and a derive entity exists; every other case uses relEntity.
            if (isAtkDerive && GetBool("isHangAtkEntity"))
            {
                IEntityAble deriveEntity = sk.GetDeriveEntity();
                if (deriveEntity != null)
                {
                    entity = deriveEntity;
                }
                else
                {
                    entity = relEntity;
                }
            }
            else
            {
                entity = relEntity;
            }

            // Each skill param applies only when nonzero. lastingTime is added to before it is
            // multiplied, so effectLength 1000, lastingTime 500 and lastingTimeMultiple 2 give
            // (1000+500)*2 = 3000 ms; delayTime is added to delayShowTime.
            if (GetBool("isChangeByParam"))
            {
                var value = sk.GetSkillParamsInt("staticEffectId");
                if (value != 0)
                {
                    effectId = value;
                }

                value = sk.GetSkillParamsInt("lastingTime");
                if (value != 0)
                {
                    lastingTime += value;
                }

                value = sk.GetSkillParamsInt("lastingTimeMultiple");
                if (value != 0)
                {
                    lastingTime *= value;
                }

                value = sk.GetSkillParamsInt("delayTime");
                if (value != 0)
                {
                    delayShowTime += value;
                }
            }
            // Runs after the param overrides, so a loop-supplied staticEffectId takes precedence
            // over the one from skill params.
            if (GetBool("isChangeByLoop"))
            {
                var dicParams=BattleUtils.GetSkillLoopParams(sk);
                if (dicParams!=null && dicParams.TryGetValue("staticEffectId", out var dynamicValueInfo))
                {
                    effectId = dynamicValueInfo.GetInt();
                }
            }

            // For this one id, the split id picks both a replacement effect and which of two buffs
            // is applied to relEntity.
            if (effectId == 301458)
            {
                int splitId = input.param.splitId;
                if (splitId == 40102 || splitId == 40103)
                {
                    effectId = 301494;
                    BuffBase.Create(4010048, relEntity, null, false);
                }
                else
                {
                    BuffBase.Create(4010047, relEntity, null, false);
                }
            }

            PlayEffect();
        }
        /// <summary>
        /// Example: lastingTime 1500 and delta 100 return running for 14 ticks and success on the
        /// 15th; setting effectBreak ends the node on the next tick.
        /// </summary>
        protected override BNodeState OnUpdate(int delta)
        {
            if(isRemove)
                return BNodeState.success;
            
            timeCount += delta;
            
            if (timeCount < lastingTime && !GetBool("effectBreak"))
                return BNodeState.running;
          
            return BNodeState.success;
        }
        
        /// <summary>
        /// The copy count, rotation fan, scale and parent are worked out here for every copy;
        /// effectId may be rewritten again before the loop.
        /// </summary>
        protected void PlayEffect()
        {
            BTreeInput input = GetInput();
            GeometryEntitySkill skill = input.skill;
            int skillId=skill.skillId;
            SkillRelTransInfo transInfo = input.transInfo;
            int createNum = 1;
            List<Transform> spineTransformList = null;
            bool isHero = entity.IsHero();
            // Keeps the original host so spine lookups and hero step offsets still use it after
            // entity is swapped for a new empty attack entity below.
            IEntityAble hostEntity = entity;
            VInt3 beginPos = skill.GetBeginPos();
            // With a begin position, a BattleEmptyAtkEntity is created there in the same group and
            // set to remove itself after lastingTime. Effects then bind to it,
            // input.dragonEntityId points bone attachment at it, and the skill's begin direction
            // is written into the shared transInfo, which the rotation code reads later.
            if(GetBool("isNeedNewEntity") && beginPos!=null)
            {

                var entityData = new EmptyAtkEntityData();
                int groupIndex = input.groupIndex;
                entityData.attr = EntityData.CreateAtkEntityAttr();
                entityData.entityType = BattleDefine.EntityType.btree;
                entityData.id = battleEntityProxy.GetEntityUniqueId(groupIndex);
                entityData.group = relEntity.entityData.group;
                entityData.groupIndex = groupIndex;
                entityData.relId = input.relEntityId;
                entityData.skill = skill;
                entityData.skillId = skill.skillId;
                entityData.skillLev = skill.skillLev;
                entityData.beginPos=beginPos;
                entityData.baseId = entity.GetBaseEntityData().baseId;
                BattleEmptyAtkEntity beatkro = new BattleEmptyAtkEntity(entityData);
                beatkro.nodeParam = this.param;
                beatkro.InitAttr("base_move_speed", GetInt("moveSpeed"));
                beatkro.InitAttr("add_move_speed", 0);
                beatkro.Create();
                beatkro.SetRemove(lastingTime);
                battleEntityProxy.AddAtkEntity(entityData.id, beatkro);

                entity = beatkro;
                //骨骼挂载那个实体
                input.dragonEntityId = entityData.id;

                VInt3 dir=skill.GetBeginDir();
                if (dir != null)
                {
                    transInfo.dirX = dir.x;
                    transInfo.dirZ = dir.z;
                }
            }
            // Copy count precedence: isHangSpine first, then isBulletNum, then isTargetNum,
            // otherwise 1. A hero gets one copy per spine transform; an NPC keeps one copy and
            // adds its single spine transform when it exists.
            if (GetBool("isHangSpine"))
            {
                if (isHero)
                {
                    spineTransformList = ((BattleHeroEntity)hostEntity).GetSpineTransformList();
                    if (spineTransformList != null)
                    {
                        createNum = spineTransformList.Count;
                    }
                }
                else
                {
                    Transform transform = ((BattleNpcEntity)hostEntity).GetSpineTransform();
                    if (transform)
                        spineTransformList = new List<Transform> { transform };
                }
            }
            else if (GetBool("isBulletNum"))
            {
                createNum = skill.GetBulletNum(true);
            }
            else if (GetBool("isTargetNum"))
            {
                createNum = skill.GetTargetNum();
            }

            //毒症的处理
            Dictionary<int, TinyPos> posionDirList = null;
            // For these skills, a nonzero cached posionTarget replaces the copy count, and
            // posionDirList supplies a direction per copy keyed by the 1-based copy index.
            if (skill.skillId == 12806 || skill.skillId == 12813 || isSpecVenom)
            {
                int posionTarget = GetCacheDataInt("posionTarget");
                if (posionTarget != 0)
                {
                    createNum = posionTarget;
                }

                posionDirList = GetCacheData<Dictionary<int, TinyPos>>("posionDirList");
            }

            // Indexed with the 1-based copy index in the rotate closure, so entry i offsets copy
            // i, and copies at or beyond Count get no offset.
            List<int> angleList= GetCacheData<List<int>>("angleList");
            // Bosses are never flipped. The flip follows the sign of forward.x, and monsters with
            // four- or six-direction spines that are PVP-flipped use the opposite test.
            if (GetBool("isDirectionFlip") && !FindEntityUtils.IsBoss(entity))
            {
                int groupIndex = battlePvpProxy.groupIndex;
                VInt3 forward = entity.GetForward();
                if(entity.IsMonster())
                {
                    if((((BattleNpcEntity)entity).isFourDirSpine|| ((BattleNpcEntity)entity).isSixDirSpine) && ((BattleNpcEntity)entity).isPvpFlipEntity)
                        isDirectionFlip = forward.x < 0;
                    else
                        isDirectionFlip = forward.x > 0;
                }
                else
                    isDirectionFlip = forward.x > 0;
            }
            // Extra params are added element-wise to effectParam, and positions past its end
            // become 1+extra; for example effectParam [2,3] with extraEffectParam [1,0,2] gives
            // [3,3,3]. The combined list then goes through GetEffectIdByParam and
            // GetMulEffectIdByParam, each replacing effectId only when it returns nonzero.
            if(GetBool("isChangeByParam"))
            {
                var paramHeads = skill.GetSkillParamsArrayInt("effectParam");//额外特效参数
                var extraParamHeads= skill.GetSkillParamsArrayInt("extraEffectParam");//额外特效参数
                if (paramHeads !=null || extraParamHeads!=null)
                {
                    if (extraParamHeads != null)
                    {
                        if (paramHeads == null)
                            paramHeads=new List<int>();
                        else
                        {
                            paramHeads=CloneUtils.Copytab(paramHeads);
                        }
                        

                        for (int i = 0; i < extraParamHeads.Count; i++)
                        {
                            int extraValue = extraParamHeads[i];
                            if (paramHeads.Count > i)
                            {
                                paramHeads[i]=paramHeads[i]+extraValue;
                            }
                            else
                            {
                                paramHeads.Add(1+extraValue);
                            }
                        }
                    }
                    int changedEffectId=BattleUtils.GetEffectIdByParam(entity.GetBaseEntityData().baseId, skillId, paramHeads, effectId);
                    if (changedEffectId != 0)
                    {
                        effectId = changedEffectId;
                    }

                    var mulEffectId = BattleUtils.GetMulEffectIdByParam(paramHeads ,effectId);
                    if (mulEffectId != 0)
                    {
                        effectId = mulEffectId;
                    }
                }

                var extraStep = skill.GetSkillParamsInt("extraStep");
                // When extraStep exists and the current id has an extension table, element
                // extraStep+1 of that table becomes the effect id, so extraStep 0 selects index 1.
                if (skill.ExistsSkillParams("extraStep") && BattleDefine.ExtensionEffectId.ContainsKey(effectId))
                {
                    effectId = BattleDefine.ExtensionEffectId[effectId][extraStep+1];
                }

            }
            bool isTop = GetBool("isTop");
            int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            // Copies are numbered from 1; index captures the loop value so each rotate closure
            // keeps its own copy number.
            for (int i = 1; i <= createNum; i++)
            {
                int index = i;
                IEntityAble tempTargetEntity = targetEntity;
                // Copy i targets cached entry i-1. A missing entry looks up id 0, and any failed
                // lookup returns from PlayEffect, so later copies and the final entity clear are
                // skipped.
                if (GetBool("isTargetNum"))
                {
                    List<int> targets = GetCacheData<List<int>>("targets") ?? new List<int>();
                    if (targets.Count == 0)
                        return;
                    int tempTargetId = targets.Count > i-1 ? targets[i-1] : 0;
                    var heroEntity = battleEntityProxy.GetEntity(tempTargetId);
                    var atkEntity = battleEntityProxy.GetAtkEntity(tempTargetId);
                    if (heroEntity != null)
                    {
                        targetEntity = heroEntity;
                    }
                    else if (atkEntity != null)
                    {
                        targetEntity = atkEntity;
                    }
                    else
                    {
                        return;
                    }
                    tempTargetEntity = targetEntity;
                    
                }
                
                string path = UtilsPath.GetSkillEffect(effectId);
                UnitEffect entityEffect = new UnitEffect(input.groupIndex);
                entityEffect.BindStaticEntity(entity);
                entityEffect.BindStaticTargetEntity(tempTargetEntity);
                entityEffect.SetIsTop(isTop);
                entityEffect.SetIsBottom(GetBool("isBottom"));
                entityEffect.SetEffectPath(path,effectId);
                // offsetPos is in thousandths, so 1500 becomes 1.5. A hero either takes its step's
                // table offset instead or, at step 3 or 4, has the offset scaled by 1.2, turning
                // 1.5 into 1.8.
                VInt3 offsetPos = GetVInt3("offsetPos");
                float posX = offsetPos.x * 0.001f;
                float posY = offsetPos.y * 0.001f;
                float posZ = offsetPos.z * 0.001f;
                if (isHero)
                {
                    if (GetBool("isHeroStepOffset"))
                    {
                        var baseOffsetPos = BattleHeroEntity.dicStepEffectPosData[((BattleHeroEntity)hostEntity).entityData.step];
                        posX = baseOffsetPos.x;
                        posY = baseOffsetPos.y;
                        posZ = baseOffsetPos.z;
                    }
                    else
                    {
                        int step = entity.GetBaseEntityData().step;
                        if (step == 3 || step == 4)
                        {
                            posX *= 1.2f;
                            posY *= 1.2f;
                            posZ *= 1.2f;
                        }
                    }
                }
                //目前1v1方向固定的特效，后面如果有需求可以再支持2v2
                if (battleProxy.IsFlipBattle())
                {
                    posZ = -posZ;
                }
                else if (battleProxy.IsPvpFlipEntity(input.groupIndex))
                {
                    if (GetInt("boneType") == 4)
                        posZ = -posZ;

                    if (skillId == 10900 || skillId == 10901)
                    {
                        posZ = 0;
                        entityEffect.SetPvpFlip(true);
                    }
                    else if (skillId == 12700 || skillId == 12704)
                    {
                        entityEffect.SetPvpFlip(true);
                    }
                }

                if(effectId == 300987 || effectId == 300988 || effectId == 300989)
                {
                    // 冲锋时才特殊处理爪击特效
                    // 因为角色还在冲，所以用开始填的位置
                    VInt3 heroPos = entity.GetPos();
                    // The shift is the begin position minus the current position, converted to
                    // units: begin x 5000 and hero x 3000 add 2. This branch reads beginPos, so it
                    // must be set for these ids.
                    posX += (beginPos.x - heroPos.x) * 0.001f;
                    posZ += (beginPos.z - heroPos.z) * 0.001f;
                }
                entityEffect.SetPos(posX, posY, posZ);

                // Degrees between neighbouring copies in a fan: 15 by default, 30 for
                // role-strategy or one listed base id.
                int offsetAngle = 15;
                if (relEntity.IsRoleStrategy() || relEntity.entityData.baseId == 20016)
                {
                    offsetAngle = 30;
                }
                if(GetBool("isRotate"))
                {
                    // Works out a yaw for this copy. With a target, it aims from the host (or
                    // beginPos) plus the offset scaled back to thousandths, adding tposeOffsetZ
                    // when there is no beginPos, toward the target entity or else the transInfo
                    // position. Without one, it uses the transInfo direction, overridden by the
                    // poison direction; a zero vector falls back to +Z.
                    Action<object> setRotate = (obj) =>//Action<T>是泛型委托的简写
                    {
                        Vector3 forward = new Vector3(0, 0, 1);
                        if (isNeedTarget && entityEffect.staticEntity != null && entityEffect.staticEntity.isValid)
                        {
                            VInt3 epos = entityEffect.staticEntity.GetPos();
                            if (beginPos != null)
                                epos= beginPos;
                            Vector3 mpos = new Vector3(epos.x + posX * 1000, epos.y + posY * 1000, epos.z + posZ * 1000);

                            if (beginPos == null)
                            {
                                float tposeOffsetZ = ((BattleBaseEntity)entityEffect.staticEntity).tposeOffsetZ;
                                mpos.z = mpos.z + tposeOffsetZ;
                            }

                            VInt3 tpos = new VInt3(transInfo.posX, transInfo.posY, transInfo.posZ);
                            if (entityEffect.staticTargetEntity != null)
                                tpos = entityEffect.staticTargetEntity.GetPos();
                    
                            if (tpos == null)
                                return;
                            forward.x = tpos.x - mpos.x;
                            forward.z = tpos.z - mpos.z;
                        }
                        else
                        {
                            if (transInfo.dirX != 0 || transInfo.dirZ != 0)
                            {
                                forward.x = transInfo.dirX;
                                forward.z = transInfo.dirZ;
                            }
                            if (posionDirList != null)
                            {
                                forward.x = posionDirList[index].x;
                                forward.z = posionDirList[index].z;
                            }
                        }
                        if (forward.x == 0 && forward.z == 0)
                        {
                            forward = new Vector3(0, 0, 1);
                        }
                        var _transRot = Quaternion.LookRotation(forward);
                        Vector3 rote = _transRot.eulerAngles;

                        if(skillId==50514)
                        {
                            rote.y = -45;
                        }
                        entityEffect.SetRotate(null, rote.y);

                        if (!GetBool("isHangSpine") && GetBool("isBulletNum"))
                        {
                            
                            if (createNum > 1 && !isSpecVenom)
                            {
                                if(angleList!=null)
                                {
                                    int? offsetRote = angleList.Count <= index ? (int?)null : angleList[index];
                                    if (offsetRote != null)
                                        entityEffect.SetRotate(null, rote.y + offsetRote);
                                }
                                else
                                {
                                    // Fan centre for bullet copies. With 4 copies, floor(5/2)=2 or
                                    // ceil(5/2)=3, depending on the sign of forward.x; with middle
                                    // 2 and 15 degrees, the copies get -15, 0, +15 and +30 on top
                                    // of the base yaw. An odd count centres identically either
                                    // way.
                                    int middle = forward.x <= 0 ? IntMath.DivideFloor(createNum + 1, 2) : IntMath.DivideCeil(createNum + 1, 2);
                                    if (index != middle)
                                    {
                                        int rotate = (index - middle) * offsetAngle;
                                        if (rotate != 0)
                                        {
                                            entityEffect.SetRotate(null, rote.y + rotate);
                                        }
                                    }
                                }  

                            }
                        }


                    };

                    // The yaw is applied once now and, while a valid target-tracking host exists,
                    // registered with AddTimer so it can be recomputed later.
                    setRotate(null);

                    if (isNeedTarget && entityEffect.staticEntity != null && entityEffect.staticEntity.isValid)
                    {
                        entityEffect.AddTimer(0, 0, setRotate);
                    }
                }
                else if (!GetBool("isHangSpine"))
                {
                    if (createNum > 1)
                    {
                        int middle = transInfo.dirX <= 0 ? IntMath.DivideFloor(createNum + 1, 2) : IntMath.DivideCeil(createNum + 1, 2);
                        if (i != middle)
                        {
                            int rotate = (i - middle) * offsetAngle;
                            if (rotate != 0)
                            {

                                entityEffect.SetRotate(0, rotate, 0);
                            }
                        }
                    }
                }
                // A spine transform, when present, overrides bone attachment; copy i uses spine
                // entry i-1.
                if(spineTransformList != null)
                {
                    Transform transform = spineTransformList[i - 1];
                    entityEffect.SetForceParent(transform);
                }
                else
                {
                    entityEffect.SetBone(GetInt("boneType"), GetBool("isBreakBone"));
                }

                // Scale starts at 1 and is overridden for a few fixed effect and skill
                // combinations; the distance and param blocks below adjust these values further.
                float x = 1, y = 1, z = 1;
                if(effectId == 301410)
                {
                    x = y = z = 7;
                }
                else if(effectId == 301411 || effectId == 301541)
                {
                    x = y = z = 10;
                }
                else if(effectId == 302026 && skillId == 50315)
                {
                    x = y = z = 1.4f;
                }
                else if(effectId == 302026 && skillId == 50316)
                {
                    x = y = z = 1.3f;
                }
                else if(effectId == 302026 && skillId == 50317)
                {
                    x = y = z = 1.7f;
                }

                // The venom case staggers copies by 130 ms each, so copy 3 waits 260 ms (0.26 s)
                // and the configured delay is ignored.
                int delay = delayShowTime;
                if (isSpecVenom)
                    delay = (i - 1) * 130;
                
                entityEffect.SetTime(lastingTime * 0.001f, delay * 0.001f);
                entityEffect.SetLayer(layer);
                entityEffect.BindEntity(entity,GetBool("isFinalEffectNode"));
                
                // Applies when "特效缩放Z" is "距离". If "特定特效ID" exists, it applies only when the
                // node's configured effectId (not the rewritten one) matches. Z becomes the
                // horizontal distance divided by "特效长度": a distance of 6000 with length 2000 gives
                // 3.
                if (ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "特效缩放Z") == "距离")
                {
                    bool isOk = true;
                    if (ConfigUtils.ExistsParam(skill.GetBaseConfig().extra_param,"特定特效ID"))
                    {
                        isOk = GetInt("effectId")==ConfigUtils.GetParamInt(skill.GetBaseConfig().extra_param,"特定特效ID");
                    }

                    if (isOk)
                    {
                        Action<object> setScaleZ= (obj) =>//Action<T>是泛型委托的简写
                        {
                            if (entityEffect.staticEntity != null && entityEffect.staticEntity.isValid)
                            {
                                VInt3 epos = entityEffect.staticEntity.GetPos();
                                if (beginPos != null)
                                    epos= beginPos;
                                    
                                Vector3 mpos = new Vector3(epos.x + posX * 1000, epos.y + posY * 1000, epos.z + posZ * 1000);
                                if (beginPos == null)
                                {
                                    float tposeOffsetZ = ((BattleBaseEntity)entityEffect.staticEntity).tposeOffsetZ;
                                    mpos.z = mpos.z+tposeOffsetZ;
                                }

                                VInt3 tpos = new VInt3(transInfo.posX, transInfo.posY, transInfo.posZ);
                                if (entityEffect.staticTargetEntity != null && entityEffect.staticTargetEntity.isValid)
                                    tpos = entityEffect.staticTargetEntity.GetPos();
                                
                                if (tpos == null)
                                    return;
                                
                                int standLen = ConfigUtils.GetParamInt(skill.GetBaseConfig().extra_param, "特效长度");
                                double dis = Math.Sqrt((tpos.x - mpos.x) * (tpos.x - mpos.x) + (tpos.z - mpos.z) * (tpos.z - mpos.z)) / standLen;
                                // This writes the captured z, so the immediate call below feeds
                                // the distance scale into the param-based additions that follow.
                                z = (float)dis;
                                entityEffect.SetScale(null,null, z);
                            }

                        };
                        setScaleZ(null);
                        if (targetEntity != null && targetEntity.isValid &&
                            entityEffect.staticTargetEntity != null && entityEffect.staticTargetEntity.isValid)
                        {
                            entityEffect.AddTimer(0, 0, setScaleZ);
                        }
                    }
                }
                // Param scales are added to the current values. Example: base 1 with effectScale
                // 0.5 gives 1.5 on every axis; SetScale runs only if some axis is no longer 1.
                if(GetBool("isChangeByParam"))
                {
                    entityEffect.SetSkillId(skillId);
                    var scaleX = skill.GetSkillParamsFloat("effectScaleX");
                    var scaleY = skill.GetSkillParamsFloat("effectScaleY");
                    var scaleZ = skill.GetSkillParamsFloat("effectScaleZ");
                    var scale = skill.GetSkillParamsFloat("effectScale");
                    if (scaleX != 0)
                    {
                        x += scaleX;
                    }
                    if (scaleY != 0)
                    {
                        y += scaleY;
                    }
                    if (scaleZ != 0)
                    {
                        z += scaleZ;
                    }
                    if (scale != 0)
                    {
                        x += scale;
                        y += scale;
                        z += scale;
                    }
                    if (x != 1 || y != 1 || z != 1)
                    {
                        entityEffect.SetScale(x, y, z);
                    }
                }
                // Runs last, so the flip keeps the final Y and Z and only negates X.
                if(isDirectionFlip)
                {
                    entityEffect.SetScale(-x, y, z);
                }
                if (!GetBool("effectBreak"))
                {
                    entityEffects.Add(entityEffect);
                }
                // The effect is moved under the group's shared effect node with unit local scale;
                // with a begin position, it is placed there plus the offset in local units.
                if(GetBool("isFinalEffectNode"))
                {
                    Transform parent = MultiPlayer.Instance.GetEffectNode(input.groupIndex);
                    entityEffect.transform.SetParent(parent);
                    CustomUnityUtils.SetLocalScale(entityEffect.transform, 1, 1, 1);
                    if(beginPos != null)
                    {
                        CustomUnityUtils.SetLocalPosition(entityEffect.transform, beginPos.x * 0.001f + posX, beginPos.y * 0.001f + posY, beginPos.z * 0.001f + posZ);
                    }
                }
                // For this id, the host must be a BattleRampartStrategyEntity; its tower forward
                // replaces the position and rotation set earlier.
                if (effectId == 301404)
                {
                    var rampartInfo = ((BattleRampartStrategyEntity)entity).GetTowerForward();
                    entityEffect.SetPos(rampartInfo.x, rampartInfo.y, rampartInfo.z);
                    entityEffect.SetRotate(0, rampartInfo.rotateY, 0);
                }
                entityEffect.SetActive(true);
                entityEffect.Play();
            }
            // Clearing entity after the loop stops this node from holding the host once the
            // effects are reparented to the shared node.
            if(GetBool("isFinalEffectNode"))
                entity = null;
        }

        /// <summary>
        /// 动作结束,移除特效
        /// </summary>
        public override void OnFinish()
        {
            // Listed ids get their lifetime reset to the table delay, their play timer reset and a
            // "hide" animation when an Animator exists; other ids are deleted at once. The list is
            // then cleared, so repeated calls do nothing.
            foreach (var item in entityEffects)
            {
                if (dicDelayHideAnimatorEffectTime.TryGetValue(item.assetId, out int delay))
                {
                    item.SetTime(delay * 0.001f, 0);
                    item.ResetPlayTimer();
                    var animator = item.GetAnimator();
                    if (animator != null)
                    {
                        animator.Play("hide");
                    }
                }
                else
                {
                    item.DeleteMe();
                }
            }
            entityEffects.Clear();
        }
    }
}
