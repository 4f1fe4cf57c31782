/*
 * Plays hit feedback in battle, meaning the shake or hit-time visuals on strategy units, the hit
 * sound and the hit effect bound to the struck entity. BattleEffectCtrl caches the controller and
 * proxy references once in OnLuaReload. PlayHitEffect resolves the target, may pick a default
 * audio id, and applies the global and per-entity caps before building a UnitEffect.
 * PlayHitEffectByConfigID and PlayHitEffectByID take the same path, but read the effect from
 * config or target a group's rampart center. ResetData deletes and clears the effects held in
 * dicCareEffects.
 */
namespace Game.Bussiness
{
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using DG.Tweening;
using Logic;
using BussinessData;
using UniRx;
/// <summary>
/// 效果
/// </summary>
[Reloadable]
public class BattleEffectCtrl : Controller
{
    private GameContext ctx = GameContext.GetInstance();

    BattleProfilerCtrl battleProfilerCtrl;
    BattleEntityProxy battleEntityProxy;
    BattlePvpProxy battlePvpProxy;
    BattleChessProxy battleChessProxy;
    BattleProxy battleProxy;
    BattleEnterCtrl battleEnterCtrl;

    /// <summary>
    /// Keyed by int; ResetData calls DeleteMe on every value and then empties it.
    /// </summary>
    public Dictionary<int, EffectBase> dicCareEffects = new Dictionary<int, EffectBase>();

    public BattleEffectCtrl(Facade facade) : base(facade)
    {
        
    }

    public override void OnInitialize()
    {
        // Called here so the cached references exist before any Play method runs; those methods
        // use battleProfilerCtrl and the proxies without null checks.
        OnLuaReload();
    }

    public override void ResetData()
    {
        // Looping over a snapshot array means that if DeleteMe removes entries from
        // dicCareEffects, enumeration is not broken.
        var arr = dicCareEffects.Values.ToArray();
        for (var i = arr.Length - 1; i >= 0; i--)
        {
            arr[i].DeleteMe();
        }
        dicCareEffects.Clear();
    }

    public override void OnLuaReload()
    {
        // Each lookup runs only while its field is null, so a Lua reload keeps the references it
        // already has.
        battleProfilerCtrl = battleProfilerCtrl ??  Facade.GetCtrl<BattleProfilerCtrl>();
        battleEntityProxy = battleEntityProxy ?? Facade.GetProxy<BattleEntityProxy>();
        battlePvpProxy = battlePvpProxy ?? Facade.GetProxy<BattlePvpProxy>();
        battleChessProxy = battleChessProxy ?? Facade.GetProxy<BattleChessProxy>();
        if (battleProxy == null)
        {
            battleProxy = Facade.GetProxy<BattleProxy>();
        }
        if (battleEnterCtrl == null)
        {
            battleEnterCtrl = Facade.GetCtrl<BattleEnterCtrl>();
        }
    }
   
    /// <summary>
    /// lastTime is in milliseconds, and zero or less means 1000. boneType and isBreakBone are
    /// passed straight to UnitEffect.SetBone. A hitAudioId of 0 lets the method choose a default
    /// sound.
    /// </summary>
    public void PlayHitEffect(int atkEntityId, int targetEntityId, int effectAssetId, int boneType = 0, bool isBreakBone = false, int lastTime = 0, int hitAudioId = 0)
    {
        if (battleProfilerCtrl.notPlayHitEffect)
        {
            return;
        }

        //关闭命中特效
        if (BattleDefine.isHideHitEffect)
        {
            return;
        }

        var entity = battleEntityProxy.GetEntity(targetEntityId);
        if (entity == null) return;

        int groupIndex = entity.entityData.groupIndex;
        
        bool isBoss = false;

        //如果是机关
        if (entity.IsStrategyUnit())
        {
            //如果是boss平台
            if (entity.entityData.subType == BattleDefine.EntitySubType.hero_platform)
            {
                // The target is a hero platform here, so the outcome depends on the attacker. A
                // missing attacker or a non-boss returns after hit-time visuals and plays no sound
                // or effect. A boss carries on to the sound and effect steps.
                BattleBaseEntity attEntity = battleEntityProxy.GetEntity(atkEntityId);
                if (attEntity != null)
                {
                    //如果是boss
                    if (FindEntityUtils.IsBoss(attEntity))
                    {
                        //将所有开启的英雄平台表现透明
                        foreach (var node in battleChessProxy.dicOpenedHeroPlatformStrategy[groupIndex].Items())
                        {
                            var platform = node.Value;
                            if (platform.tpose != null)
                            {
                                platform.tpose.ShowShake();
                                platform.tpose.SetBossHitTime();
                            }
                        }
                        // The boss default sound applies only when the caller gave no audio id;
                        // isBoss is then passed to PlaySkill.
                        if (hitAudioId == 0) { hitAudioId = 30000000; }
                        isBoss = true;
                    }
                    else
                    {
                        //如果是PVP雕像
                        if (BattleDefine.dicPvpBoarId.ContainsKey(attEntity.entityData.baseId))
                        {
                            //表现透明
                            if (entity.tpose != null)
                            {
                                entity.tpose.ShowShake();
                                entity.tpose.SetBossHitTime();
                            }
                            return;
                        }
                        else
                        {
                            //表现透明
                            if (entity.tpose != null)
                            {
                                entity.tpose.SetHitTime();
                            }
                            return;
                        }
                    }
                }
                else
                {
                    //表现透明
                    if (entity.tpose != null)
                    {
                        entity.tpose.SetHitTime();
                    }
                    return;
                }
            } //end of if

            //如果是boss模式，将关卡墙透明
            if (battleProxy.IsCooperate())
            {
                var rampartEntity = battleEnterCtrl.cooperateRampartEntity;
                // Reached for any strategy unit in cooperate mode, including a hero platform
                // already hit by a boss. If the rampart or attacker is missing, nothing here
                // happens and processing continues.
                var atkEntity = battleEntityProxy.GetEntity(atkEntityId);
                if (atkEntity != null && rampartEntity != null && rampartEntity.tpose != null)
                {
                    if (FindEntityUtils.IsBoss(atkEntity))
                    {
                        rampartEntity.tpose.ShowShake();
                        rampartEntity.tpose.SetBossHitTime();
                        if (hitAudioId == 0) { hitAudioId = 30000000; }
                        isBoss = true;
                    }
                    else
                    {
                        rampartEntity.tpose.SetHitTime();
                        // A non-boss hit on a strategy unit in cooperate mode ends after the
                        // rampart visual, with no sound or effect.
                        return;
                    }
                }
            }

        } //end of if

        bool showHitEffect = effectAssetId != 0;

        bool showAudioEffect = hitAudioId != 0;
        //无声音，有特效，且不是英雄，显示默认受击音效
        if (!showAudioEffect && showHitEffect && !entity.IsHero() )
        {
            hitAudioId = 10001;
            if ( battleProxy.IsSingleGoldDungeon() )
            {
                //完整单人炼金副本场景
                if ( ( FindEntityUtils.IsCarHead( entity ) || FindEntityUtils.IsCarriage( entity ) ) )
                {
                    // In a single gold dungeon, a car head or carriage overrides the default:
                    // baseId 62003 gets 300004, and any other gets 300011.
                    if ( entity.entityData.baseId == 62003 )
                    {
                        hitAudioId = 300004;
                    }
                    else
                    {
                        hitAudioId = 300011;
                    }
                }
            }
            showAudioEffect = true;
        }

        if (showAudioEffect)
        {
            float mainCamZ = ctx.MainCamera.transform.localPosition.z;
            float mapTop = CameraUtils.GetPvpMapTop();

            bool isFriend = battlePvpProxy.IsPlaySound(groupIndex, hitAudioId);
            bool isNotRampart = entity.IsRoleStrategy();

            // The sound plays only when exactly one of the two flags is true, so a friendly
            // non-role-strategy target or a hostile role-strategy target plays it, and the other
            // two combinations stay silent.
            if (isFriend && !isNotRampart || !isFriend && isNotRampart ) 
            {
                if (!BattleDefine.isHeroSkillPreview)
                {
                    CSSoundManager.Instance.PlaySkill(hitAudioId, false, isBoss);
                }
            }

        }

        // The sound step above runs even when no visual effect is requested.
        if (!showHitEffect) return;

        //是否屏蔽飘血文字显示
        if (BattleDefine.isHideFlyText || (BaseUtils.IsWeb() && (battleProxy.IsCooperate() || battleProxy.IsPvp()) || BaseUtils.IsIPhonePlayer() && DevicesManager.Instance.isLowMemory))
        {
            // 301033 is kept out of the common-effect swap so the next step can still remap it to
            // 301071.
            if (effectAssetId != 301033)
            {
                effectAssetId = BattleDefine.commonHitEffectId;
            }
        }

        //战斗前场景动画技能释放，替换【011000012闪光遁去】为【重击命中】，兼容WebGL端特效生成列表
        if (effectAssetId == 301033)
        {
            effectAssetId = 301071;
        }

        entity.SetHitTime();

        int height = 5;

        
        // The common hit path returns before the global and per-entity caps below, so those caps
        // never limit it.
        if (effectAssetId == BattleDefine.commonHitEffectId)
        {
            entity.ShowHitCommon(0, height, 0);
            return;
        }
        
        //特效检测
        if (EffectDefine.GetEffectNum(EffectDefine.EffectType.hit) >= BattleDefine.maxHitEffectNum) return;
        // Counts existing hit effects of this asset on this entity. Boss or elite targets allow up
        // to 6, and others use BattleDefine.maxEntityHitEffectNum.
        int num = EffectDefine.GetEntityHitEffectNum(targetEntityId, effectAssetId);
        if (FindEntityUtils.IsBossOrElite(entity))
        {
            if (num >= 6) return;
        }
        else
        {
            if (num >= BattleDefine.maxEntityHitEffectNum) return;
        }

        float detalX = 0;
        float detalZ = 0;
        //gwave特效需要随机位置
        if (effectAssetId == 301115)
        {
            // Spreads wave hits around the entity: a roll of 750 gives detalX (750-500)*0.001 =
            // 0.25, and a roll of 200 gives detalZ 0.2.
            detalX = (BaseUtils.MathRandom(1, 1000) - 500) * 0.001f;
            detalZ = BaseUtils.MathRandom(1, 1000) * 0.001f;
        }
        if (lastTime <= 0) lastTime = 1000;

        string effectPath = UtilsPath.GetSkillEffect(effectAssetId);

        UnitEffect unitEffect = new UnitEffect(groupIndex);
        unitEffect.SetEffectType(EffectDefine.EffectType.hit);
        unitEffect.SetEffectPath(effectPath, effectAssetId);

        unitEffect.SetPos(detalX, height, detalZ);
        unitEffect.SetBone(boneType, isBreakBone);
        // Converts milliseconds to seconds, so the default 1000 becomes 1.0.
        unitEffect.SetTime(lastTime * 0.001f, 0);
        // Position, bone and duration are set before binding and playing, so the effect starts
        // with them applied.
        unitEffect.BindEntity(entity, false);
        unitEffect.Play();
    }

    /// <summary>
    /// 根据特效表播放受击特效
    /// </summary>
    public void PlayHitEffectByConfigID(int atkEntityId, int targetEntityId, int configId, float effectScaleRatio = 0)
    {
        if (battleProfilerCtrl.notPlayHitEffect)
        {
            return;
        }
        var entity = battleEntityProxy.GetEntity(targetEntityId);
        if (entity == null) return;

        //特效检测
        if (EffectDefine.GetEffectNum(EffectDefine.EffectType.hit) >= BattleDefine.maxHitEffectNum) return;

        //find effect info
        EffectInfo effectInfo = DT.EffectData.data_effect[configId];
        AssertExUtils.IsNotNull(effectInfo, "特效配置为空[id:{0}]", configId);
        int targetEffectId = effectInfo.effect_id;
        // The per-entity cap is checked against the asset id read from the config row, not against
        // configId.
        if (EffectDefine.GetEntityHitEffectNum(targetEntityId, targetEffectId) >= BattleDefine.maxEntityHitEffectNum) return;

        int groupIndex = entity.entityData.groupIndex;

        UnitEffect unitEffect = new UnitEffect(groupIndex);
        unitEffect.SetEffectType(EffectDefine.EffectType.hit);
        unitEffect.SetConfig(configId);
        // Both 0 and 1 mean no rescale. Otherwise the scale that SetConfig loaded is multiplied,
        // so a ratio of 1.5 on a config scale of 2 gives 3.
        if(effectScaleRatio != 0 && effectScaleRatio != 1)
            unitEffect.SetScale(unitEffect.scaleX * effectScaleRatio, unitEffect.scaleY * effectScaleRatio, unitEffect.scaleZ * effectScaleRatio);
        unitEffect.SetBone(effectInfo.bone_type, true);

        unitEffect.BindEntity(entity, true);

        var pathfinderTile = MultiPlayer.Instance.GetEffectNode(groupIndex);
        // Reparented under the group's effect node after binding, so the transform hierarchy is
        // that node.
        unitEffect.transform.SetParent(pathfinderTile);

        unitEffect.Play();
    }

    /// <summary>
    /// Targets the group's rampart center entity rather than an entity id. lastTime here has no
    /// default and is converted straight from milliseconds.
    /// </summary>
    public void PlayHitEffectByID(int groupIndex, int effectAssetId, int lastTime, float detalY, float detalZ)
    {
        if (battleProfilerCtrl.notPlayHitEffect)
        {
            return;
        }
        var entity = battlePvpProxy.GetRampartCenterEntity(groupIndex);

        if (entity == null) return;

        int entityId = entity.entityData.id;

        //特效检测
        if (EffectDefine.GetEffectNum(EffectDefine.EffectType.hit) >= BattleDefine.maxHitEffectNum) return;
        if (EffectDefine.GetEntityHitEffectNum(entityId, effectAssetId) >= BattleDefine.maxEntityHitEffectNum) return;

        string effectPath = UtilsPath.GetSkillEffect(effectAssetId);

        UnitEffect unitEffect = new UnitEffect(groupIndex);
        unitEffect.SetEffectType(EffectDefine.EffectType.hit);
        unitEffect.SetEffectPath(effectPath, effectAssetId);
        // X offset is fixed at 0, and only the Y and Z offsets come from the caller.
        unitEffect.SetPos(0, detalY, detalZ);
        unitEffect.SetBone(0, false);
        unitEffect.SetTime(lastTime * 0.001f, 0);
        unitEffect.BindEntity(entity, false);
        unitEffect.Play();

    }
}
}
