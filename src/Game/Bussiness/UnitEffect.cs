/*
 * An effect attached to a battle unit. BindEntity registers it with the unit and sets position,
 * rotation and scale from the direction-offset and hero-step tables. BindEffect then parents it to
 * a bone or to a forced parent and mirrors it in flipped battles. When the asset loads, DoSpecial
 * reads its UnitEffectInfo and switches a matching look on the unit, such as poison, ice or stone.
 * OnDelete reverts that same look, returns the object to FastEffectPool and removes the timers
 * made through AddTimer. ReloadEffect chains these steps to swap the asset in place.
 */
using System.Collections.Generic;
using Game.BussinessData;
using DG.Tweening;
using Game.Logic;
using UnityEngine;

namespace Game.Bussiness
{
    public class UnitEffect : EffectBase
    {
        private string customBone;
        private bool notEffectRotate;
        /// <summary>
        /// Set by DoSpecial and read by OnDelete, so the look applied on load is the one reverted
        /// on delete; it stays null for assets not in SpecialEffectId.
        /// </summary>
        private UnitEffectInfo unitEffectInfo;
        /// <summary>
        /// Set once DoSpecial has run with a loaded effect; later calls return immediately.
        /// </summary>
        private bool specialDone;
        /// <summary>
        /// When set, BindEffect parents the effect to the unit's base bone instead of the
        /// configured bone and does not apply entity.effectScale.
        /// </summary>
        private bool breakBone;
        /// <summary>
        /// When set, BindEffect uses this parent and skips bone lookup, scaling and flipping.
        /// </summary>
        private Transform forceParent;
        /// <summary>
        /// Timers created through AddTimer; OnDelete removes them together.
        /// </summary>
        private List<TimerAction> timers;
        public UnitEffect(int groupIndex) : base(groupIndex)
        {
        }

        public IEntityAble staticEntity;
        public IEntityAble staticTargetEntity;

        /// <summary>
        /// The type branches mirror DoSpecial: type 1 cancels poison, type 10 shows bones again,
        /// and types with no branch, such as 4 or 9, do nothing. This block must run before the
        /// pool push below, because it needs effect to be non-null.
        /// </summary>
        protected override void OnDelete()
        {
            if (entity != null && effect != null && unitEffectInfo != null)
            {
                BattleBaseEntity entity = (BattleBaseEntity) this.entity;
                if (unitEffectInfo.type == 1)
                {
                    entity.CancelPoison();
                }
                else if (unitEffectInfo.type == 2)
                {
                    entity.CancelIce();
                }
                else if (unitEffectInfo.type == 3)
                {
                    entity.HideBufferRim();
                }
                else if (unitEffectInfo.type == 5)
                {
                    entity.CancelStone();
                }
                else if (unitEffectInfo.type == 6)
                {
                    entity.CancelShine();
                }
                else if (unitEffectInfo.type == 7)
                {
                    entity.CancelCloneShow();
                }
                else if (unitEffectInfo.type == 8)
                {
                    entity.CancelInvisible();
                }
                else if (unitEffectInfo.type == 10)
                {
                    entity.ShowBone();
                }
            }

            if (effect != null)
            {
                // The object goes back to the pool under its path, and clearing the reference
                // stops a second OnDelete from pushing it again.
                FastEffectPool.Instance.Push(effectPath, effect);
                effect = null;
            }

            if (timers != null)
            {
                foreach (var item in timers)
                {
                    TimerManager.Instance.RemoveTimer(item);
                }

                // Clearing the list lets AddTimer start a new one if the effect is used again.
                timers = null;
            }
        }

        public override void OnPlay()
        {
            // Only reports a missing unit; placement and parenting happen in BindEntity.
            if (entity == null)
            {
                PrintUtils.LogError("播放单位特效,但是并没有绑定单位");
                return;
            }
        }

        public void SetVenomSpineSkinID(int venomSpineSkinID)
        {
            this.venomSpineSkinID = venomSpineSkinID;
        }

        public void BindStaticEntity(IEntityAble entity)
        {
            staticEntity = entity;
        }

        public void BindStaticTargetEntity(IEntityAble entity)
        {
            staticTargetEntity = entity;
        }

        public void BindEntity(IEntityAble entity, bool isFinalEffectNode = false)
        {
            this.entity = entity;
            if (entity != null)
            {
                //绑定了的单位会优先执行，因为是循环引用，最后节点特效不加入
                if (!isFinalEffectNode)
                {
                    entity.AddEffect(this);
                }

                //处理需要方向位移偏差特效
                EffectDirOffsetInfo offsetInfo;
                // Assumes the unit is a BattleNpcEntity whenever the asset has a direction-offset
                // entry; parameters are chosen by its facing, and any facing other than down or up
                // uses the left set.
                if (DT.EffectData.data_dir_offset_effect.TryGetValue(assetId, out offsetInfo))
                {
                    BattleNpcEntity npc = (BattleNpcEntity) this.entity;
                    Dictionary<string, int[]> posRota = null;
                    if (npc.spineDirection == BattleDefine.EnterDir.down)
                    {
                        posRota = offsetInfo.down_param;
                    }
                    else if (npc.spineDirection == BattleDefine.EnterDir.up)
                    {
                        posRota = offsetInfo.up_param;
                    }
                    else
                    {
                        posRota = offsetInfo.left_param;
                    }

                    // A negative T-pose X scale marks a mirrored unit, so X position and Y
                    // rotation are negated; e.g. position {10, 20, 5}, effectScale 0.5, shadowPosZ
                    // 1 and dir -1 give SetPos(-5, 10, 3.5).
                    float dir = npc.GetTposeScaleX();

                    int[] pos = posRota["位置"];
                    float shadow = npc.shadowPosZ;
                    float scale = entity.effectScale;
                    SetPos(pos[0] * scale * (dir < 0 ? -1 : 1), pos[1] * scale, pos[2] * scale + shadow);

                    int[] rota = posRota["旋转"];
                    // An all-zero rotation entry leaves the current rotation alone.
                    if (rota[0] != 0 || rota[1] != 0 || rota[2] != 0)
                    {
                        SetRotate(rota[0], rota[1] * (dir < 0 ? -1 : 1), rota[2]);
                    }
                }

                //针对英雄大小的
                if (entity.IsHero())
                {
                    int step = ((BattleHeroEntity) this.entity).entityData.step;
                    bool isStepScale;
                    //英雄大小适配
                    if (EffectDefine.DicHeroStepScaleEffect.TryGetValue(assetId, out isStepScale) && isStepScale)
                    {
                        // Steps 1 to 4 map to 0.8, 0.9, 1 and 1; any other step keeps the existing
                        // scale.
                        if (step == 1)
                        {
                            SetScale(0.8f, 0.8f, 0.8f);
                        }
                        else if (step == 2)
                        {
                            SetScale(0.9f, 0.9f, 0.9f);
                        }
                        else if (step == 3)
                        {
                            SetScale(1f, 1f, 1f);
                        }
                        else if (step == 4)
                        {
                            SetScale(1f, 1f, 1f);
                        }
                    }

                    int heroStepScale;
                    // This table is checked after the previous one, so for an asset in both, this
                    // SetScale call comes last.
                    if (EffectDefine.DicAngelStepScaleEffect.TryGetValue(assetId, out heroStepScale))
                    {
                        // Mode 2: steps 2 and 3 give 1.2, step 4 gives 1.1, and any other step
                        // gives 0.9.
                        if (heroStepScale == 2)
                        {
                            //新 大缩小配置
                            float scale = 0.9f;
                            if (step == 4)
                            {
                                scale = 1.1f;
                            }
                            else if (step == 3)
                            {
                                scale = 1.2f;
                            }
                            else if (step == 2)
                            {
                                scale = 1.2f;
                            }

                            SetScale(scale, scale, scale);
                        }
                        else if (heroStepScale == 3 ||
                                 heroStepScale == 1)
                        {
                            //新 小缩大配置
                            float scale = 1f;
                            // Modes 1 and 3 share this table: step 2 gives 1.15, step 3 gives 1.2,
                            // and step 4 gives 1.3, or 1.4 in mode 1; other steps give 1. Mode 1
                            // at step 2 also moves z to 0.15.
                            if (step == 4)
                            {
                                scale = 1.3f;
                                if (heroStepScale == 1)
                                {
                                    scale = 1.4f;
                                }
                            }
                            else if (step == 3)
                            {
                                scale = 1.2f;
                            }
                            else if (step == 2)
                            {
                                scale = 1.15f;
                            }

                            SetScale(scale, scale, scale);

                            if (step == 2 && heroStepScale == 1)
                            {
                                SetPos(0, 0, 0.15f);
                            }
                        }
                    }

                    // Only for heroes: an effect whose offsetY equals bottomOffsetY is marked as
                    // bottom.
                    if (offsetY == bottomOffsetY)
                    {
                        SetIsBottom(true);
                    }
                }

                // Parenting runs after the offset and scale steps above.
                BindEffect();


                // A unit with no base data, or one that is no longer valid, is only logged, and
                // the PvP adjustment below is skipped for it.
                if (this.entity.GetBaseEntityData() == null || !this.entity.isValid)
                {
                    PrintUtils.LogErrorFormat("报错 effectId:{0}, entity id:{1}, baseId:{2}, type:{3}", this.assetId, this.entity.entityId,
                        this.entity.baseId, this.entity.GetType());
                }
                else
                {
                    //挑战boar蓝藤王剪枝 在modelobj创建后才能获取到所有特效里的skeletonUtilityBone
                    if (battleProxy.IsPvpFlipEntity(this.entity.GetGroupIndex()) &&
                        BattleDefine.dicPvpBoarId.ContainsKey(this.entity.GetBaseId()))
                    {
                        // For listed boar units on the flipped PvP side, four asset ids among all
                        // effects already on the unit are turned: group 1 to rotation 0 with z 0,
                        // group 2 to 180 on Y with z 1.2. Only z is passed to SetPos, and other
                        // groups are left alone.
                        var bbe = (BattleBaseEntity) this.entity;
                        foreach (var kv in bbe.effectPlays)
                        {
                            var e = kv.Value;
                            var id = e.assetId;

                            if (id == 301106 || id == 300147 || id == 300148 || id == 301112)
                            {
                                if (bbe.entityData.groupIndex == 1)
                                {
                                    e.SetRotate(0, 0, 0);
                                    e.SetPos(null, null, 0);
                                }
                                else if (bbe.entityData.groupIndex == 2)
                                {
                                    e.SetRotate(0, 180, 0);
                                    e.SetPos(null, null, 1.2f);
                                }
                            }
                        }
                    }
                    
                    
                }
            }
        }

        protected void TposeComplete()
        {
            // Runs BindEffect again, so the effect is re-parented to the unit's current bones.
            BindEffect();
        }

        protected void BindEffect()
        {
            // A forced parent returns early, so no scaling, bone lookup or flip follows. Bullets
            // (boneType 4) are never flipped and never take entity.effectScale.
            if (forceParent)
            {
                SetParent(forceParent);
                return;
            }

            bool isBullet = boneType == 4;
            bool isFlip = !isBullet && battleProxy.IsFlipBattle();
            // Asset 301414 on a unit that is not a boss ignores effectScale: elites get 2 and
            // other units get 1. Bosses fall through to the general effectScale rule.
            if (assetId == 301414 && !FindEntityUtils.IsBoss(entity))
            {
                if (FindEntityUtils.IsElite(entity))
                {
                    SetEffectScale(2f);
                }
                else
                {
                    SetEffectScale(1f);
                }
            }
            else if (!isBullet && !breakBone && entity.effectScale != 1)
            {
                SetEffectScale(entity.effectScale);
            }

            // With breakBone the effect is parented to the base bone, and bullets also copy the
            // unit's forward rotation at bind time.
            if (breakBone)
            {
                if (isBullet)
                {
                    var angle = entity.GetForwardEulerAngles();
                    SetRotate(angle.x, angle.y, angle.z);
                }

                var baseBone = entity.GetBone(BattleDefine.BoneNameToType.base_);
                if (baseBone != null)
                {
                    SetParent(baseBone);
                }
            }
            else
            {
                // boneType is cast straight to the bone enum; if the unit has no such bone,
                // SetParent is not called.
                var bone = entity.GetBone((BattleDefine.BoneNameToType) boneType);
                if (bone != null)
                {
                    SetParent(bone);
                }
            }

            if (isFlip)
            {
                // Set after parenting so the 180-degree turn is local to the new parent.
                transform.SetLocalEulerAngles(0, 180, 0);
            }
        }

        protected override void OnEffectLoaded()
        {
            DoSpecial();
        }

        protected void DoSpecial()
        {
            // Because specialDone is set only once effect exists, a call made before loading does
            // nothing, and a later call still runs.
            if (specialDone)
            {
                return;
            }

            if (effect != null)
            {
                if (BattleDefine.SpecialEffectId.ContainsKey(assetId))
                {
                    // Only assets in SpecialEffectId read UnitEffectInfo; its type selects one
                    // look on the unit, which OnDelete reverts by the same type.
                    unitEffectInfo = effect.GetUnitEffectInfo();
                    if (unitEffectInfo)
                    {
                        BattleBaseEntity entity = (BattleBaseEntity) this.entity;
                        if (unitEffectInfo.type == 1)
                        {
                            entity.SetPoison();
                        }
                        else if (unitEffectInfo.type == 2)
                        {
                            entity.SetIce();
                        }
                        else if (unitEffectInfo.type == 3)
                        {
                            entity.ShowBufferRim();
                        }
                        else if (unitEffectInfo.type == 5)
                        {
                            entity.SetStone();
                        }
                        else if (unitEffectInfo.type == 6)
                        {
                            entity.SetShine();
                        }
                        else if (unitEffectInfo.type == 7)
                        {
                            entity.SetCloneShow();
                        }
                        else if (unitEffectInfo.type == 8)
                        {
                            entity.SetInvisible();
                        }
                        else if (unitEffectInfo.type == 10)
                        {
                            entity.HideBone();
                        }
                    }
                }

                specialDone = true;
            }
        }

        public void SetBone(int boneType, bool breakBone = false)
        {
            // The values are only stored; they take effect on the next BindEffect.
            this.boneType = boneType;
            this.breakBone = breakBone;
        }

        public void SetForceParent(Transform parent)
        {
            forceParent = parent;
        }

        protected override void OnConfig(EffectInfo config)
        {
            // The configured bone_type is used as given, and breakBone is set only when
            // is_break_bone equals 1.
            SetBone(config.bone_type, config.is_break_bone == 1);
        }

        public void SetSkillId(int skillId)
        {
            this.skillId = skillId;
        }

        //热重载特效
        public void ReloadEffect(string effectPath, int assetId)
        {
            // OnDelete runs first, so the old asset's look is reverted, its object pooled and its
            // timers removed before the new path is set. An installId of 0 means nothing is
            // registered with EffectManager, and isLoadEffect is reset before LoadEffect is
            // called.
            OnDelete();
            if (installId != 0)
            {
                EffectManager.Instance.Remove(installId);
                installId = 0;
            }

            RemoveLoader();
            SetEffectPath(effectPath, assetId);
            isLoadEffect = false;
            LoadEffect();
        }

        public TimerAction AddTimer(int count, int time, System.Action<object> callBack)
        {
            // The list is created lazily, and each timer is kept so that OnDelete can remove it;
            // the handle is also returned to the caller.
            if (timers == null)
            {
                timers = new List<TimerAction>();
            }

            var timer = TimerManager.Instance.AddTimer(count, time, callBack, 0);
            timers.Add(timer);
            return timer;
        }
    }
}
