/*
 * Behaviour-tree action that plays one SimpleEffect at a target point and runs for effectLength
 * ms. OnStart fixes the duration and an optional skill begin position, then PlayEffect chooses the
 * effect id from skill parameters and works out position, mirroring, rotation, scale and speed
 * before playing and hosting the effect. Two skill ids get special placement: for 34801 with base
 * id 20016 the effect variant alternates and the point is shifted against the direction; 50301 is
 * placed on a fixed grid and, once its asset loads, hangs a tpose model under a child node.
 * ClearTpose runs on OnFinish and when the effect completes, and OnFinish also deletes the effect.
 */
namespace Game.Bussiness
{
    using DG.Tweening;
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    // 创建作用在目标点上的特效 
    public class ActionTargetPosEffect : BNodeAction
    {
        // 计时
        private int timeCount = 0;

        // 持续时间
        private int lastingTime = 0;

        // 是否受打断
        private bool effectBreak = false;

        /// <summary>
        /// Kept so OnFinish can delete the effect that PlayEffect created.
        /// </summary>
        private SimpleEffect simpleEffect = null;

        // 隐藏计时
        private int hideTimeCount = 0;

        // 计算朝向所需的技能对象
        private GeometryEntitySkill skill = null;

        // 起始坐标
        private int? posX = null;

        /// <summary>
        /// posX, posY and posZ are set together in OnStart or all left null; posY is
        /// BattleDefine.offsetY rather than the begin position's y.
        /// </summary>
        private int? posY = null;

        private int? posZ = null;

        private int effectId = 0;

        // 特效缩放比
        private float scale = 0;


        // 特殊坐标内参数
        GameObject tposeRoot;
        /// <summary>
        /// Root object, its transform and the tpose created in the skill 50301 load callback;
        /// ClearTpose releases all three.
        /// </summary>
        Transform tposeRootTransform;
        BaseTpose tpose;

        protected override void __delete()
        {
            // Deletion finishes the effect first, then drops the remaining references.
            OnFinish();
            skill = null;

            tposeRoot = null;
            tposeRootTransform = null;
            tpose = null;

            base.__delete();
        }

        // 重置数据
        public override void OnReset()
        {
            // Only a zero-duration node deletes its effect on reset; otherwise reset leaves the
            // effect in place.
            if (lastingTime == 0)
            {
                OnFinish();
            }
        }

        public override void OnAwake()
        {
            // effectBreak is read once on awake; when it is set, OnUpdate succeeds on the first
            // tick.
            effectBreak = GetBool("effectBreak");
        }

        protected override void OnStart()
        {
            lastingTime = GetInt("effectLength");
            timeCount = 0;
            hideTimeCount = 0;
            BTreeInput input = GetInput();
            skill = input.skill;
            VInt3 beginPos = skill.GetBeginPos();
            posX = null;
            posY = null;
            posZ = null;
            // A random begin position is ignored, and the height always becomes
            // BattleDefine.offsetY.
            if (beginPos != null && !skill.isRandomBeginPos)
            {
                posX = beginPos.x;
                posY = BattleDefine.offsetY;
                posZ = beginPos.z;
            }
            // With isChangeByParam the skill's lastingTime parameter is added to the duration,
            // e.g. 2000 + 500 gives 2500 ms.
            if (GetBool("isChangeByParam"))
            {
                int addLastingTime = skill.GetSkillParamsInt("lastingTime");
                if (addLastingTime != 0)
                {
                    lastingTime += addLastingTime;
                }
            }
            PlayEffect();
        }

        protected override BNodeState OnUpdate(int delta)
        {
            timeCount += delta;
            // Runs while elapsed time is below lastingTime and effectBreak is false.
            if (timeCount < lastingTime && !effectBreak)
            {
                return BNodeState.running;
            }
            else
            {
                return BNodeState.success;
            }
        }

        // 播放特效
        void PlayEffect()
        {
            BTreeInput input = GetInput();
            int groupIndex = input.groupIndex;
            BattleBaseEntity attackEntity = battleEntityProxy.GetEntity(input.relEntityId);
            SkillRelTransInfo transInfo = input.transInfo;

            effectId = GetInt("effectId");
            float baseAnimSpeed = 1.0f;

            // Every effect-id override needs isChangeByParam; later ones win, in the order
            // effectParam, the 20016/34801 variant, targetPosEffectId, then the red-fish params.
            if (GetBool("isChangeByParam"))
            {
                List<int> effectParam = skill.GetSkillParamsArrayInt("effectParam");
                if (effectParam != null)
                {
                    int mulEffectId = BattleUtils.GetEffectIdByParam(attackEntity.entityData.baseId, skill.skillId, effectParam, effectId);
                    if (mulEffectId != 0)
                    {
                        effectId = mulEffectId;
                    }
                }

                // For this base id and skill id the variant alternates on each play, stored on the
                // skill as lastEffectParamValue: a previous 1 gives 2, anything else gives 1.
                if(attackEntity.entityData.baseId == 20016 && skill.skillId == 34801)
                {
                    if(effectParam == null)
                    {
                        // Without params the default {1, 1, 1} is used; otherwise the list
                        // returned by Copytab is changed, not the one from GetSkillParamsArrayInt.
                        effectParam = new() { 1, 1, 1 };
                    }
                    else
                    {
                        effectParam = CloneUtils.Copytab(effectParam);
                    }
                    int mulEffectType = 1;
                    if(skill.GetSkillTreeReleaseParamsInt("lastEffectParamValue") == 1)
                    {
                        mulEffectType = 2;
                    }

                    skill.SetSkillTreeReleaseParams("lastEffectParamValue", mulEffectType);
                    // Lists with three or more entries get index 2 overwritten; shorter ones get
                    // the variant appended.
                    if(effectParam.Count >= 3)
                    {
                        effectParam[2] = mulEffectType;
                    }
                    else
                    {
                        effectParam.Add(mulEffectType);
                    }


                    int mulEffectId = BattleUtils.GetEffectIdByParam(attackEntity.entityData.baseId, skill.skillId, effectParam, effectId);
                    if (mulEffectId != 0)
                    {
                        effectId = mulEffectId;
                    }

                    // Loop parameters, when present, supply an animation speed that is applied to
                    // the effect near the end.
                    var sklLoopParams = BattleUtils.GetSkillLoopParams(skill);
                    if (sklLoopParams != null)
                    {
                        baseAnimSpeed = sklLoopParams["animSpeed"].GetFloat();
                    }

                }

                int targetPosEffectId = skill.GetSkillParamsInt("targetPosEffectId");
                if (targetPosEffectId != 0)
                {
                    effectId = targetPosEffectId;
                }
                var redFishParam = skill.GetSkillParamsArrayInt("redFishParam") ?? new List<int>();

                // Non-null red-fish parameters override every earlier choice of effect id.
                var redParams = BattleUtils.GetRedFishPrincessParams(attackEntity.entityData.baseId, redFishParam);
                if (redParams != null)
                {
                    effectId = redParams.targetEffectId;
                }
            }

            // Position comes from transInfo unless OnStart stored a begin position; a y of 0 is
            // replaced with BattleDefine.offsetY.
            int x = transInfo.posX;
            int y = transInfo.posY;
            int z = transInfo.posZ;
            if (posX != null)
            {
                x = posX.Value;
                y = posY.Value;
                z = posZ.Value;
            }
            if (y == 0)
            {
                y = BattleDefine.offsetY;
            }

            bool hFlip = false;

            // Mirroring depends on the attacker's facing and the PvP groupIndex: facing +x flips
            // for group 1; otherwise it flips for other groups only when not in the new PvP mode.
            if (GetBool("isDirectionFlip"))
            {
                int blendGp = battlePvpProxy.groupIndex;
                if (attackEntity.GetForward().x > 0)
                {
                    hFlip = blendGp == 1;
                }
                else
                {
                    hFlip = !BattleDefine.isNewPvp && blendGp != 1;
                }
            }

            Action<GameObject> DelegateGameLoaded = null;

            if(attackEntity.entityData.baseId == 20016 && skill.skillId == 34801)
            {
                // When the direction points towards negative z, the position is moved by the
                // direction vector normalised to -800.
                if (transInfo.dirZ < 0)
                {
                    var vec = VInt3.Pop(transInfo.dirX, 0, transInfo.dirZ);
                    var dist = -800;
                    vec.NormalizeTo(dist);
                    x += vec.x;
                    z += vec.z;
                }
            }
            else if(skill.skillId == 50301)
            {
                var gdIndex = 0;
                // Skill 50301 ignores transInfo and sits on grid 259 in cooperative battles or on
                // grid 125 otherwise.
                if (battleProxy.IsCooperate())
                {
                    gdIndex = 259;
                }
                else
                {
                    gdIndex = 125;
                }
                var pos = battleLevelProxy.GetGridPos(gdIndex);
                x = pos.x;
                y = BattleDefine.offsetY;
                z = pos.z;

                // Runs after the effect asset loads; if the child node is found, an empty object
                // is parented there and a tpose for model 501100 is requested, with the hero or
                // unit loader chosen by the entity info's exInfo3.
                DelegateGameLoaded = (effectObj) =>
                {

                    Transform clawTrans = effectObj.transform.Find("texiao/mid/zhua/zhuazi");
                    if (clawTrans != null)
                    {
                        tposeRoot = BattleUtils.GetEmptyObject(out tposeRootTransform);
                        CustomUnityUtils.SetParentNormalizedPosition(tposeRootTransform, clawTrans, 0, 0, 0);

                        var modelId = 501100;
                        var skinId = 501100;
                        var animCtrlId = 501100;
                        TposeSetting setting = new();
                        setting.modelPath = string.Format("Unit/{0}/{1}.prefab", modelId, modelId);
                        setting.skinPath = string.Format("Unit/{0}/{1}.tga", modelId, skinId);
                        setting.animCtrlPath = string.Format("Unit/{0}/{1}.controller", modelId, animCtrlId);
                        setting.skinId = skinId;
                        setting.modelId = modelId;
                        setting.isPool = true;
                        setting.noShadow = true;
                        setting.gIndex = groupIndex;
                        setting.groupIndex = groupIndex;
                        EntityInfo _entityInfo;
                        // The dictionary must contain this model id, since _entityInfo is used
                        // without checking the lookup result.
                        EntityInfoManager.Instance.dict.TryGetValue(modelId, out _entityInfo);
                        if (_entityInfo.exInfo3 == BattleDefine.spineTag)
                        {
                            tpose = TposeManager.Instance.AddHeroTpose(setting, OnTposeLoaded);
                            TposeManager.Instance.LoadHeroTpose();
                        }
                        else
                        {
                            tpose = TposeManager.Instance.AddUnitTpose(setting, OnTposeLoaded);
                            TposeManager.Instance.LoadUnitTpose();
                        }


                    }
                };

            }

            int delayShowTime = GetInt("delayShowTime");
            bool isTop = GetBool("isTop");
            int layer = isTop ? KvData.Layer.customLayer5 : KvData.Layer.customLayer3;
            string path = UtilsPath.GetSkillEffect(effectId);

            SimpleEffect simpleEffect = new SimpleEffect(groupIndex);
            simpleEffect.SetIsTop(isTop);
            simpleEffect.SetIsBottom(GetBool("isBottom"));
            simpleEffect.SetEffectPath(path, effectId);
            // isRotate turns the effect about y to face the transInfo direction; a zero direction
            // falls back to +z.
            if (GetBool("isRotate"))
            {
                UnityEngine.Vector3 forwardDir = new UnityEngine.Vector3(0, 0, 1);
                forwardDir.x = transInfo.dirX;
                forwardDir.z = transInfo.dirZ;
                if (forwardDir.x == 0 && forwardDir.z == 0)
                {
                    forwardDir = new UnityEngine.Vector3(0, 0, 1);
                }
                var targetDir = UnityEngine.Quaternion.LookRotation(forwardDir).eulerAngles;
                simpleEffect.SetRotate(null, targetDir.y, null);
            }
            VInt3 offsetPos = GetVInt3("offsetPos");
            // Positions are scaled by 0.001; under hFlip the x offset is negated so it lands on
            // the mirrored side.
            simpleEffect.SetPos((x + (hFlip ? -offsetPos.x : offsetPos.x)) * 0.001f, (y + offsetPos.y) * 0.001f, (z + offsetPos.z) * 0.001f);
            // delayShowTime is passed as the blend time, in seconds.
            simpleEffect.SetTime(lastingTime * 0.001f, delayShowTime * 0.001f);
            simpleEffect.SetLayer(layer, false);

            float setScaleX = 1f;
            float setScaleY = 1f;
            float setScaleZ = 1f;
            int changeScale = GetInt("changeScale");
            // changeScale is per mille and is stored in scale, e.g. 1500 gives 1.5.
            if (changeScale != 0)
            {
                scale = changeScale * 0.001f;
            }
            // Distance mode stretches z by the start-to-target distance over the configured
            // length, e.g. a distance of 3000 over a length of 1500 gives 2.
            if (ConfigUtils.GetParamString(skill.GetBaseConfig().extra_param, "特效缩放Z") == "距离")
            {
                VInt3 startPos = VInt3.Pop(x, y, z);
                VInt3 endPos = VInt3.Pop(transInfo.targetPos.x, y, transInfo.targetPos.z);

                int length = ConfigUtils.GetParamInt(skill.GetBaseConfig().extra_param, "特效长度");

                setScaleZ = (float)Math.Sqrt((endPos.x - startPos.x) * (endPos.x - startPos.x) + (endPos.z - startPos.z) * (endPos.z - startPos.z)) / length * 1.0f;

                // For effect 301037 with almost no distance, z scale becomes 0.7 and the effect
                // gets a random heading: x1 in 1..1000, y1 = sqrt(1000000 - x1²), each sign chosen
                // at random; it is then moved 3 units back along that heading (-3000 scaled by
                // 0.001) and 1 unit along z.
                if(effectId == 301037 && setScaleZ < 0.01f)
                {
                    setScaleZ = 0.7f;
                    int x1 = BattleHelper.Random(1, 1000);
                    int y1 = IntMath.Sqrt((1000 * 1000) - (x1 * x1));
                    VInt3 v = VInt3.Pop(BattleHelper.ProbHalf() ? x1 : -x1, 0, BattleHelper.ProbHalf() ? y1 : -y1);
                    var targetDir = UnityEngine.Quaternion.LookRotation(v.vec3).eulerAngles;
                    simpleEffect.SetRotate(null, targetDir.y, null);

                    var moveDist = -3000;
                    var moveDir = v.NormalizeTo(moveDist);
                    simpleEffect.SetPos(simpleEffect.posX + moveDir.x * 0.001f, simpleEffect.posY + moveDir.y * 0.001f, simpleEffect.posZ + moveDir.z * 0.001f + 1f);
                }


                // Sets z only; the combined scale is applied again below when any axis differs
                // from 1.
                simpleEffect.SetScale(null, null, setScaleZ);
            }

            if (GetBool("isChangeByParam"))
            {
                // effectScale is added to all three axes, e.g. 0.2 turns 1 into 1.2.
                float addScale = skill.GetSkillParamsFloat("effectScale");
                if (addScale != 0)
                {
                    setScaleX += addScale;
                    setScaleY += addScale;
                    setScaleZ += addScale;
                }
            }
            if (setScaleX != 1f || setScaleY != 1f || setScaleZ != 1f)
            {
                simpleEffect.SetScale(setScaleX, setScaleY, setScaleZ);
            }
            //左右镜像
            if (hFlip)
            {
                // Mirroring negates x after all other scale changes.
                simpleEffect.SetScale(-setScaleX, setScaleY, setScaleZ);
            }
            if (baseAnimSpeed != 1)
            {
                simpleEffect.SetSimulationSpeed(baseAnimSpeed);
            }
            // ClearTpose also runs when the effect completes, not only on finish.
            simpleEffect.AddComplete(ClearTpose);

            Transform effectNode = MultiPlayer.Instance.GetEffectNode(groupIndex);
            // A missing effect node for the group fails this assertion.
            AssertExUtils.IsNotNull(effectNode, "无法通过[groupIndex.{0}]获取到effectNode", groupIndex);
            simpleEffect.BindParent(effectNode);
            if(DelegateGameLoaded != null)
            {
                // Only skill 50301 installs a load callback.
                simpleEffect.SetEffectLoadCallback(DelegateGameLoaded);

            }

            simpleEffect.Play();

            EffectManager.Instance.AddHostingEffect(simpleEffect);
            this.simpleEffect = simpleEffect;
        }

        private void OnTposeLoaded(TposeResult result)
        {
            // A tpose that finishes loading after ClearTpose has nulled the root is ignored.
            if (tposeRootTransform == null)
            {
                return;
            }
            var input = GetInput();
            if (input == null)
            {
                return;
            }
            // The model goes on customLayer2 translated for the group, is parented under the root
            // and rotated 90 degrees about x.
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, input.groupIndex);
            CustomUnityUtils.SetParentNormalizedLayer(tpose.transform, tposeRootTransform, layer);
            CustomUnityUtils.SetLocalEulerAngles(tpose.transform, 90, 0, 0);
            var modelId = 501100;
            // The stand animation starts only for model 501100, through the spine or GPU path
            // depending on exInfo3.
            if (tpose.GetModelId() == modelId)
            {
                EntityInfo _entityInfo;
                EntityInfoManager.Instance.dict.TryGetValue(modelId, out _entityInfo);
                if (_entityInfo.exInfo3 == BattleDefine.spineTag)
                {
                    tpose.SetSpineAnimation("stand", false);
                }
                else if (_entityInfo.exInfo3 == BattleDefine.gpuTag)
                {
                    tpose.SetSpineGPUAnim("stand", false);
                }
            }
        }


        public override void OnFinish()
        {
            // ClearTpose runs first, then the effect is deleted and the field nulled, so repeated
            // calls do nothing more.
            ClearTpose();

            if (simpleEffect != null)
            {
                simpleEffect.DeleteMe();
                simpleEffect = null;
            }
        }

        public void ClearTpose()
        {
            if (tpose != null)
            {
                // The tpose is cancelled in the manager before it is deleted.
                TposeManager.Instance.CancelTpose(tpose);
                tpose.DeleteMe();
                tpose = null;
            }
            if (tposeRoot != null)
            {
                // The root object is handed back with PushBound under the empty_object key.
                BattleUtils.PushBound("empty_object", tposeRoot);
                tposeRoot = null;
            }
            if (tposeRootTransform != null)
            {
                // Its local position is reset to zero before the reference is dropped.
                CustomUnityUtils.SetLocalPosition(tposeRootTransform, 0, 0, 0);
                tposeRootTransform = null;
            }
        }

    }
}
