/*
 * Runs a battle unit tied to one player group's role: it works out a model, facing and weapon
 * skin, loads the model asynchronously, plays its animations and sets up its skills and skill
 * text. The constructor reads the role's station info. Create then picks the model, skin and
 * animation ids and starts LoadTpose. OnTposeLoaded attaches the loaded model, replays the current
 * animation and shows the weapon, or starts another load if a change request arrived while
 * loading. UpdateLogic counts down animation durations and the draw-sword delay, which plays
 * action5 and starts effect and sound timers; those timer fields are cleared on delete.
 * InitRoleAttr applies gem attributes to entity attributes and skills, then builds skillName and
 * skillDesc.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using DG.Tweening;
using Game.BussinessData;
using Game.Bussiness;
using Game.Logic;
using static Game.Bussiness.KvData;
namespace Game.Bussiness {
public class BattleRoleStrategyEntity : BattleBaseEntity
{
    Game.BussinessData.StrategyUnitInfo config;
    private StrategyEntityData currentEntityData;
    private AssetBatchLoader effectLoader;
    private string effectPath;
    /// <summary>
    /// Animation lengths in milliseconds. A value of 0 makes PlayStrategyAnim loop the clip; a
    /// nonzero value plays it once and starts currentAnimRemainTime. A name missing from the table
    /// plays once with no countdown, so nothing returns it to standing.
    /// </summary>
    private Dictionary<string, int> dicActionNameToTime = new Dictionary<string, int>{
        {"action1", 1233},
        {"action2", 633},
        {"action3", 0},
        {"action4", 467},
        {"action5", 4167},
        {"attack", 1067},
        {"dead", 1000},
        {"hit", 500},
        {"idle", 3733},
        {"move", 0},
        {"stand", 0},
        {"stand_loop", 0},
        {"stand_loop2", 0},
        {"trick", 1600},
    };
    /// <summary>
    /// Animations that PlayStrategyAnim also sends to the mount through SetMountAnimation, with the
    /// same loop flag.
    /// </summary>
    private HashSet<string> dicMountAnimName = new HashSet<string>{
        {"dead"},
        {"move"},
        {"stand"},
        {"stand_loop"},
    };
    /// <summary>
    /// Countdown for the current one-shot clip. When it expires UpdateLogic plays nextAnimName, and
    /// every assignment of nextAnimName sets "", so expiry always falls back to stand_loop.
    /// </summary>
    private int currentAnimRemainTime = 0;
    private string nextAnimName = "";
    public string skillName = "";
    public string skillDesc = "";
    private bool isCooperateOpposite;
    /// <summary>
    /// Millisecond countdown to the draw-sword animation: 0 means idle, Create sets 500 when the
    /// unit can attack, and the first-time path in UpdateLogic sets 2000.
    /// </summary>
    private int pullSwordShowTime = 0;
    /// <summary>
    /// Becomes true after the first UpdateMoveRender call; every later call only updates scale and
    /// leaves the position alone.
    /// </summary>
    private bool firstUpdate = false;
    public int initModelId;
    public int initAnimId;
    private Dictionary<string, string> changeAnims;
    private float blendTime = 0;
    private bool isDefaultFlipX = false;
    private TimerAction firstDrawSwordSoundTimer;
    private TimerAction drawSwordSoundTimer;
    private TimerAction drawSwordChangeTimer;
    private ScStationInfo roleStationInfo;
    private SkinData.WeaponInfo weaponSkinConfig;
    /// <summary>
    /// The model being replaced by a pending load. It stays alive until OnTposeLoaded cancels and
    /// deletes it; a second ChangeTpose before that happens deletes it at once.
    /// </summary>
    private BaseTpose lastTpose = null;
    public bool isUnMount = false;
    /// <summary>
    /// A change request that arrived mid-load. OnTposeLoaded consumes it, drops the result it just
    /// received and calls ChangeTpose with these ids.
    /// </summary>
    private ChangeTposeDataParam changeTposeData;
    private bool isFirstTposeLoaded;
    public List<EventBase> strategyEvents = new List<EventBase>();
    /// <summary>
    /// Effect ids queued by ChangeTpose; CreateBindEffect plays them on the next loaded model and
    /// then empties the list.
    /// </summary>
    private List<int> bindEffectIdList = new List<int>();

    private List<GameObject> resetEffectList = new List<GameObject>();
    /// <summary>
    /// Spine id the shadow was last built for. Starts at 0, so the first UpdateShadow call always
    /// builds the shadow.
    /// </summary>
    private int shadowModelId;
    /// <summary>
    /// isDefaultFlipX starts from IsPvpFlipEntity. In cooperate mode it is also set for another
    /// player's unit when the local groupIndex is 2, and for the local unit when the local
    /// groupIndex is 1. weaponSkinConfig stays null when eqm_skin_id has no entry in the weapon
    /// table.
    /// </summary>
    public BattleRoleStrategyEntity(EntityData entityData) : base(entityData)
    {
        currentEntityData = (StrategyEntityData)entityData;
        playAnimName = "stand";
        config = battleConfigProxy.Get_StrategyUnit_data_strategy_unit(entityData.baseId);
        isDefaultFlipX = battleProxy.IsPvpFlipEntity(entityData.groupIndex);
        if (battleProxy.IsCooperate()){
            if(!battlePvpProxy.IsMe(entityData.groupIndex) && battlePvpProxy.groupIndex == 2){
                isDefaultFlipX = true;
            }
            else if(battlePvpProxy.IsMe(entityData.groupIndex) && battlePvpProxy.groupIndex == 1){
                isDefaultFlipX = true;
            }
        }
        // role_infos is indexed by groupIndex - 1, so groups are numbered from 1.
        var roleInfo = battleProxy.enterData.role_infos[entityData.groupIndex-1];
        var gemAttr = roleInfo.gem_attr;
        roleStationInfo = roleInfo.station;
        Game.BussinessData.DT.SkinData.data_get_weapon.TryGetValue(roleStationInfo.eqm_skin_id, out weaponSkinConfig);

        boundPoolKey = "unit_bound";
    }

    /// <summary>
    /// Each pending timer is removed so its callback cannot run on a deleted entity, and each field
    /// is nulled before the base cleanup runs.
    /// </summary>
    protected override void __delete()
    {
        RemoveEffectLoader();
        if (firstDrawSwordSoundTimer != null){
            TimerManager.Instance.RemoveTimer(firstDrawSwordSoundTimer);
            firstDrawSwordSoundTimer = null;
        }
        if (drawSwordSoundTimer != null){
            TimerManager.Instance.RemoveTimer(drawSwordSoundTimer);
            drawSwordSoundTimer = null;
        }
        if (drawSwordChangeTimer != null){
            TimerManager.Instance.RemoveTimer(drawSwordChangeTimer);
            drawSwordChangeTimer = null;
        }
        base.__delete();
    }

    public override void OnCompleteClean()
    {
        base.OnCompleteClean();
        currentEntityData = null;

    }

    public override void Create(){
        int groupIndex = entityData.groupIndex;
        // Fills this entity's transform fields (root, tpose parent, head, chest, foot and forward
        // nodes) from the per-group bound object.
        BattleUtils.GetUnitBound(groupIndex, out gameObject, out transform, out tposeTransform, out nodeTrans, out headTrans, out chestTrans, out footTrans, out forwardTrans);
        if (DebugUtils.IS_DEBUG){
            gameObject.name = string.Format("Pvp机关.{0}[baseId.{1}][id.{2}]", config.name, entityData.baseId, entityData.id);
        }
        if (battleProxy.IsPvpFlipEntity(groupIndex)) {
            CustomUnityUtils.SetLocalEulerAngles(transform, 0, 180, 0);
        }
        int targetLayer = MultiPlayer.Instance.TranslateLayer(Layer.customLayer2, entityData.groupIndex);
        CustomUnityUtils.ChangeLayers(gameObject, targetLayer);
        modelId = config.model_id;
        skinId = config.skin_id;
        animId = config.anim_id;
        // A role skin overrides everything: model, animation and skin all become its
        // small_spine_id, and the local-player offset below is skipped.
        if (roleStationInfo.role_skin_id != 0){
            var dataRoleSkin = Game.BussinessData.DT.SkinData.data_get_role[roleStationInfo.role_skin_id];
            modelId = dataRoleSkin.small_spine_id;
            animId = dataRoleSkin.small_spine_id;
            skinId = dataRoleSkin.small_spine_id;
        }
        else{ 
            // Without a role skin, a unit that cannot attack and has no weapon skin uses fixed ids
            // instead of the config's.
            if(!currentEntityData.canAtk && roleStationInfo.eqm_skin_id == 0){
                modelId = 50001;
                animId = 50001;
                skinId = 50001;
            }

            // The local player's unit uses the next id up, so a config model and skin of 50001
            // become 50002. animId is bumped only when nonzero, so 0 stays 0.
            if(battlePvpProxy.IsMe(groupIndex)){
                modelId +=1;
                skinId +=1;
                if (animId != 0){
                    animId+=1;
                }
            }
        }

        // Keeps the ids chosen here before any ChangeTpose overwrites modelId, skinId or animId.
        initModelId = modelId;
        initSkinId = skinId;
        initAnimId = animId;

        LoadTpose();

        UpdateShadow();

        // Arms the draw-sword countdown. The first model load also plays stand_loop2 while this
        // value is nonzero.
        if (currentEntityData.canAtk){
            pullSwordShowTime = 500;
        }
    }
    
    /// <summary>
    /// The shadow follows the mount's ui_skin_id when the group has a mount, and otherwise follows
    /// modelId. Nothing is rebuilt unless that id changed.
    /// </summary>
    public void UpdateShadow(){
        int groupIndex = entityData.groupIndex;
        var mountId = battlePvpProxy.GetRoleMountId(groupIndex);
        int spineId;
        if (mountId != 0){
            var mountConfig = Game.BussinessData.DT.SkinData.data_get_mount[mountId];
            spineId = mountConfig.ui_skin_id;
        }
        else{
            spineId = modelId;
        }
        if (shadowModelId != spineId){
            shadowModelId = spineId;
            var config = Game.BussinessData.DT.SpineData.data_get_spine[spineId];
            var shadowScale = config.shadow_scale;
            var shadowPos = config.shadow_pos;
            // Flipped entities push the tpose 0.8 forward on Z and add the same amount to the
            // shadow Z so the two stay aligned. Y comes from the offset in thousandths: an offset
            // of 500 gives 0.5 - 0.3 = 0.2.
            if (battleProxy.IsPvpFlipEntity(groupIndex)) {
                float flipTposeOffsetPosZ = 0.8f;
                SetTposeOffsetPos(null, null, flipTposeOffsetPosZ);
                BaseInitShadow(0, GetTposeOffsetY() * 0.001f - 0.3f, shadowPos[2] + flipTposeOffsetPosZ, shadowScale[0], shadowScale[1], shadowScale[2]);
            }
            else{
                BaseInitShadow(0, GetTposeOffsetY() * 0.001f - 0.3f, shadowPos[2], shadowScale[0], shadowScale[1], shadowScale[2]);
            }
        }
    }

    /// <summary>
    /// Takes the loaded effect out of the loader, parents it under tposeTransform on the group's
    /// translated customLayer3, then disposes of the loader.
    /// </summary>
    private void OnEffectLoaded(){
        GameObject effect = (GameObject)effectLoader.Pop(effectPath);
        int targetLayer = MultiPlayer.Instance.TranslateLayer(Layer.customLayer3, entityData.groupIndex);
        CustomUnityUtils.SetParentNormalizedLayer(effect.transform, tposeTransform, targetLayer);
        InitTposeCreate();
        RemoveEffectLoader();
    }

    /// <summary>
    /// Paths are rooted in the model's folder, with the skin and controller files named by skinId
    /// and animId. For example, model 50002 with skin 50002 gives Unit/50002/50002.tga. The tpose
    /// field is replaced as soon as loading starts.
    /// </summary>
    private void LoadTpose(){
        int groupIndex = entityData.groupIndex;
        var tposeSetting = new TposeSetting();
        tposeSetting.modelId = modelId;
        tposeSetting.modelPath = string.Format("Unit/{0}/{1}.prefab", modelId, modelId);
        tposeSetting.skinPath =  string.Format("Unit/{0}/{1}.tga", modelId, skinId);
        tposeSetting.animCtrlPath =  string.Format("Unit/{0}/{1}.controller", modelId, animId);
        tposeSetting.config = config;
        tposeSetting.gIndex = battlePvpProxy.groupIndex;
        tposeSetting.groupIndex = entityData.groupIndex;
        tposeSetting.isUnMount = isUnMount;

        tpose = UnitTpose.Create(tposeSetting, OnTposeLoaded);
        tpose.Load();
    }

    private void OnTposeLoaded(TposeResult result, TposeCreateElement tposeCreate){
        // A change requested during this load takes priority: this result is dropped and a new
        // load starts.
        if (changeTposeData != null){
            int modelId = changeTposeData.modelId;
            int skinId = changeTposeData.skinId;
            int animId = changeTposeData.animId;
            int effectId = changeTposeData.effectId;
            changeTposeData = null;
            ChangeTpose(modelId, skinId, animId, effectId);
            return;
        }
        // The replaced model is deleted only now that its successor is attached.
        if (lastTpose != null){
            TposeManager.Instance.CancelTpose(lastTpose);
            lastTpose.DeleteMe();
            lastTpose = null;
        }
        int targetLayer = MultiPlayer.Instance.TranslateLayer(Layer.customLayer2, entityData.groupIndex);
        // config.scale is in thousandths added to 1, so 200 gives a uniform scale of 1.2.
        float scale = 1 + config.scale * 0.001f;
        CustomUnityUtils.SetParentNormalizedLayerAndScale(result.tpose.transform, tposeTransform, targetLayer, scale, scale, scale);
        InitTposeCreate();
        CreateBindEffect();
        // Replays playAnimName so the current animation carries over when the model is swapped.
        PlayAnim(playAnimName);
        if (currentEntityData.canAtk || roleStationInfo.eqm_skin_id != 0){
            ShowEquip(tpose,0);
        }
        // Runs on the first load only; later swaps do not replay stand_loop2.
        if(!isFirstTposeLoaded){
            isFirstTposeLoaded = true;
            if (pullSwordShowTime != 0){
                PlayAnim("stand_loop2");
            }
        }
    }

    public override void SetChangeTposeData(ChangeTposeDataParam data){
        changeTposeData = data;
    }

    /// <summary>
    /// A zero argument keeps the current id. A nonzero effectId is queued and bound after the new
    /// model loads.
    /// </summary>
    public override void ChangeTpose(int modelId, int skinId, int animId, int effectId){
        if (modelId != 0){
            this.modelId = modelId;
        }
        if (skinId != 0){
            this.skinId = skinId;
        }
        if (animId != 0){
            this.animId = animId;
        }
        if (effectId != 0){
            bindEffectIdList.Add(effectId);
        }

        // If an earlier change is still loading, the model it was replacing is cancelled and
        // deleted here. The current tpose then becomes the one to discard.
        if(lastTpose != null){
            TposeManager.Instance.CancelTpose(lastTpose);
            lastTpose.DeleteMe();
            lastTpose = null;
        }
        lastTpose = tpose;
        LoadTpose();
    }

    private void CreateBindEffect(){
        foreach (var effectId in bindEffectIdList){
            var unitEffect = new UnitEffect(entityData.groupIndex);
            unitEffect.SetConfig(effectId);
            unitEffect.BindEntity(this, false);
            unitEffect.Play();
            AddEffect(unitEffect);
        }
        bindEffectIdList.Clear();
    }

    public override int GetTposeOffsetY(){
        return BattleDefine.EntityTposeOffsetY.role;
    }

    /// <summary>
    /// Quad-type models face exactly ±90, following the sign of BattleDefine.offsetAngle. Other
    /// models use the offset as it is.
    /// </summary>
    public override int GetOffsetAngle(){
        BattleBaseEntity.battleConfigProxy.Get_StrategyUnit_data_strategy_unit(entityData.baseId);
        EntityInfo eInfo;
        eInfo = EntityInfoManager.Instance.dict[modelId];
        if (EntityInfoManager.Instance.IsQuadType(eInfo)){
            if (BattleDefine.offsetAngle < 0){
                return -90;
            }
            return 90;
        }
        return BattleDefine.offsetAngle;
    }

    private void RemoveEffectLoader(){
        if (effectLoader == null) {
            return;
        }
        effectLoader.DeleteMe();
        effectLoader = null;
    }

    /// <summary>
    /// With a lerp rate of 1, renderPos equals frameTargetPos, and it is converted from thousandths
    /// to world units. It is placed only on the first call.
    /// </summary>
    public override void UpdateMoveRender(float delta, float frameLerp, int intDelta = 0, bool immediate = false){
        UpdateScale(delta);
        if (firstUpdate){
            return;
        }
        var lerpRate = 1F;
        VInt3.LerpNumber(lastPos, frameTargetPos, lerpRate, renderPos);

        CustomUnityUtils.SetLocalPosition(transform, renderPos.x * 0.001f, renderPos.y * 0.001f, renderPos.z * 0.001f);
        firstUpdate = true;
    }

    /// <summary>
    /// delta is in the same millisecond units as dicActionNameToTime and pullSwordShowTime.
    /// </summary>
    public override void UpdateLogic(int delta){
        // The countdown passes through zero on some tick and then replays nextAnimName. For
        // example, "attack" at 1067 ms with a delta of 33 expires on the 33rd tick and returns to
        // stand_loop.
        if (currentAnimRemainTime > 0){
            currentAnimRemainTime -= delta;
            if (currentAnimRemainTime <= 0){
                PlayAnim(nextAnimName);
            }
        }
        // A positive value only counts down. The draw happens on a later tick that finds the value
        // negative, which resets it to 0 before acting.
        if (pullSwordShowTime != 0){
            if (pullSwordShowTime > 0){
                pullSwordShowTime -= delta;
            }
            else{
                pullSwordShowTime = 0;
                PlayAnim("action5");
                int groupIndex = entityData.groupIndex;
                if (battlePvpProxy.IsMe(groupIndex)){
                    // On the local player's first draw, the "roleFirstCanAtk" flag is sent as 1,
                    // talent tips are checked and the countdown restarts at 2000 ms. A sound is
                    // scheduled 3.3 s later. The return defers the effect; a later expiry takes
                    // the normal path once the flag reads 1.
                    int drawSwordState = Facade.GetProxy<MainUIProxy>().GetFunctionOpen("roleFirstCanAtk");
                    if (drawSwordState != 1){
                        Facade.GetProxy<MainUIProxy>().SendMsg10052("roleFirstCanAtk", 1);
                        Facade.GetCtrl<TalentCtrl>().CheckTalentActiveTipsView();
                        pullSwordShowTime = 2000;
                        firstDrawSwordSoundTimer = TimerManager.Instance.AddTimer(1, 3.3f, (obj)=>{
                            CSSoundManager.Instance.Play(1100);
                            if (firstDrawSwordSoundTimer != null){
                                TimerManager.Instance.RemoveTimer(firstDrawSwordSoundTimer);
                                firstDrawSwordSoundTimer = null;
                            }
                        });
                        return;
                    }
                    PlayAnim("action5");
                    ShowDrawSwordEffect();
                }
                else{
                    PlayAnim("action5");
                    ShowDrawSwordEffect();
                }
            }
        }
    }

    public override void PlayAnim(string animName, float blendTime = 0, bool force = false)
    {

        // An empty name and "stand" both map to the looping stand_loop and clear any countdown,
        // which is how one-shot clips fall back.
        if (animName == "" || animName == "stand"){
            PlayStrategyAnim("stand_loop");
            currentAnimRemainTime = 0;
            nextAnimName = "";
            return;
        }
        if (animName == "dead"){
            PlayStrategyAnim(animName);
            currentAnimRemainTime = 0;
            nextAnimName = "";
            return;
        }
        if (animName == "hit"){
            // A hit never interrupts an attack and never restarts a hit that is already playing.
            if (playAnimName == "attack" || playAnimName == "hit"){
                return;
            }
            PlayStrategyAnim(animName);
            var success = dicActionNameToTime.TryGetValue(animName, out int time);
            currentAnimRemainTime = success ? time : 0;
            nextAnimName = "";
            return;
        }
        PlayStrategyAnim(animName);
        { var success = dicActionNameToTime.TryGetValue(animName, out int time);currentAnimRemainTime = success ? time : 0; }
        nextAnimName = "";
    }

    /// <summary>
    /// Forcing is used when leaving action7 or replaying stand_loop over itself. Only models whose
    /// exInfo3 equals the spine tag get a spine animation, looped when the table duration is 0.
    /// </summary>
    private void PlayStrategyAnim(string animName){
        var isForce = false;
        if (playAnimName == "action7"){
            isForce = true;
        }
        else if (animName == "stand_loop" && playAnimName == "stand_loop"){
            isForce = true;
        }
        playAnimName = animName;
        EntityInfo eInfo;
        if (EntityInfoManager.Instance.dict.TryGetValue(modelId, out eInfo) && eInfo.exInfo3 == BattleDefine.spineTag){
            if (tpose != null && tpose.skeletonAnimationState != null){
                var success = dicActionNameToTime.TryGetValue(animName, out int time);
                if (success && time == 0){
                    tpose.SetSpineAnimation(animName, true, isForce);
                    if (dicMountAnimName.Contains(animName)){
                        SetMountAnimation(animName, true);
                    }
                }
                else{
                    tpose.SetSpineAnimation(animName, false, isForce);
                    if (dicMountAnimName.Contains(animName)){
                        SetMountAnimation(animName, false);
                    }
                }
            }
        }
        var tposeRendererTrans = GetTposeRendererTransform();
        if (!BaseUtils.IsNull(tposeRendererTrans)){
            var scale = tposeRendererTrans.localScale;
            // Keeps the rule that the renderer's X scale is negative when forward.x > 0 and
            // positive otherwise. With no direction (forward.x == 0), a default-flipped unit is
            // forced negative.
            if ((forward.x <= 0 && scale.x < 0) || (forward.x > 0 && scale.x > 0)){
                SetTposeRendererTransformScale(-scale.x, scale.y, scale.z);
            }
            if (isDefaultFlipX && forward.x == 0){
                SetTposeRendererTransformScale(-Mathf.Abs(scale.x), scale.y, scale.z);
            }   
        }
    }

    /// <summary>
    /// A skill config with rel_type 1 becomes a passive skill and anything else becomes an active
    /// skill. The skill list is re-sorted after each addition.
    /// </summary>
    private void InitSkills(ScSkillBase skillData){
        var skillConfig = Game.BussinessData.DT.SkillData.data_skill_base[skillData.skill_id];
        var skillLev = skillData.skill_lev;
        if (skillConfig.rel_type == 1){
            var passiveSkill = new GeometryPassiveSkill(skillData.skill_id, skillLev, this);
            AddPassiveSkill(passiveSkill);
        }
        else{
            var skill = new GeometryEntitySkill(skillData.skill_id, skillLev, this);
            AddSkill(skill);
        }
        SortSkills();
    }

    /// <summary>
    /// The first pass over gem_attr maps each code, as the branches show, to a refresh count, an
    /// entity attribute scaled by encryptMultNum, an attack-speed change or a passive. Codes 113
    /// and 119 both apply a multiplicative attack-speed change.
    /// </summary>
    public void InitRoleAttr(){
        int groupIndex = entityData.groupIndex;
        var gemAttr = battleProxy.enterData.role_infos[groupIndex-1].gem_attr;
        long encryptMultNum = entityData.attr["encryptMultNum"];
        foreach (var v in gemAttr){
            int attr = battleAttrChangeCtrl.GetAttrValue(v.name, v.val);
            if (v.name == 111){
                battleRogueCtrl.refreshMaxNum += attr;
                battleRogueCtrl.refreshNum += attr;
            }
            else if (v.name == 101){
                entityData.attr["add_crit"] = attr * encryptMultNum;
            }
            else if (v.name == 102){
                entityData.attr["add_crit_dmg"] = attr * encryptMultNum;
            }
            else if (v.name == 103){
                ChangeAttr(BattleDefine.Attr.atk_speed, attr, BattleDefine.AttrType.Add);
            }
            else if (v.name == 113){
                ChangeAttr(BattleDefine.Attr.atk_speed, attr, BattleDefine.AttrType.Mult);
            }
            else if (v.name == 19){
                entityData.attr["base_phy_atk"] = attr * encryptMultNum;
                entityData.attr[BattleDefine.Attr.phy_atk] = attr * encryptMultNum;
            }
            else if (v.name == 118){
                Passive.Create(attr, this);
            }
            else if (v.name == 119){
                ChangeAttr(BattleDefine.Attr.atk_speed, attr, BattleDefine.AttrType.Mult);
            }
        }
        // Skills are added in order: the PvP skill, the king skills, a fixed skill, and then the
        // main attack skill only if the unit can attack.
        if(battleProxy.IsPvp()){
            InitSkills(new ScSkillBase(){skill_id = 50101, skill_lev = 1});
        }
        if (roleStationInfo.king_skill != null){
            foreach(var kingSkillInfo in roleStationInfo.king_skill){
                InitSkills(new ScSkillBase(){skill_id = kingSkillInfo.skill_id, skill_lev = kingSkillInfo.skill_lev});
            }
        }
        InitSkills(new ScSkillBase(){skill_id = 50400, skill_lev = 1});
        var skill_id = 50001;
        // A unit that cannot attack only describes the level-1 config, with dmg_factor divided by
        // 10 (for example 1500 gives 150), and skips every gem change to skills.
        if (!currentEntityData.canAtk){
            var mSkillLev = battleConfigProxy.Get_SkillData_data_skill_lev(Define.ConfigKey(skill_id, 1));
            skillName = mSkillLev.name;
            skillDesc = StringUtils.FormatLua(mSkillLev.desc, 1, IntMath.Divide(mSkillLev.dmg_factor, 10));
            return;
        }else{
            InitSkills(new ScSkillBase(){skill_id = skill_id, skill_lev = 1});
        }
        var skill = GetSkillById(skill_id);
        skill.UpgradeSkillLevel(skill.skillLev);
        // A weapon skin's nonzero battle_skill_play_id replaces the main skill's play id.
        int weaponTempPlayId;
        if (Game.BussinessData.DT.SkinData.data_get_weapon.TryGetValue(roleStationInfo.eqm_skin_id, out SkinData.WeaponInfo weaponConfig)){
            weaponTempPlayId = weaponConfig.battle_skill_play_id;
        }
        else{
            weaponTempPlayId = 0;
        }
        if (weaponTempPlayId != 0 && skill != null){
            skill.SetTempPlayId(weaponTempPlayId);
        }
        var skill_super = GetSkillById(50203);

        // The second pass changes the main skill, and skill 50203 the same way when the entity has
        // it.
        foreach (var v in gemAttr){
            int attr = battleAttrChangeCtrl.GetAttrValue(v.name, v.val);
            if (v.name == 105){
                skill.SetSkillParamsInt("penetrateNum", attr);
            }
            else if (v.name == 114){
                skill.SetSkillParamsInt("loopNum", attr);
                if (skill_super != null){
                    skill_super.SetSkillParamsInt("loopNum", attr);
                }
            }
            else if (v.name == 106){
                // Extra bullets are added to the current count, so gems with this code stack.
                skill.SetTempBulletNum(skill.GetBulletNum(true) + attr);
                if (skill_super != null){
                    skill_super.SetTempBulletNum(skill_super.GetBulletNum(true) + attr);;
                }
            }
            else if (v.name == 115){
                // The damage radius grows by CalPctValue(radius, attr), and effectScale changes by
                // attr / 100, so 20 gives 0.2.
                var dmgRange = CloneUtils.Copytab(skill.GetDmgRange());
                var radius = skill.dmgRange.radius;
                dmgRange.radius = radius + BattleHelper.CalPctValue(radius, attr);
                skill.SetTempDmgRange(dmgRange);
                skill.ChangeSkillParamsFloat("effectScale", attr / 100f);
                if (skill_super != null){
                    var dmgRange2 = CloneUtils.Copytab(skill_super.GetDmgRange());
                    var radius2 = skill_super.dmgRange.radius;
                    dmgRange2.radius = radius2 + BattleHelper.CalPctValue(radius2, attr);
                    skill_super.SetTempDmgRange(dmgRange2);
                    skill_super.ChangeSkillParamsFloat("effectScale", attr / 100f);
                }
            }
            else if (v.name == 107){
                {ScSpecAttr v1 = new ScSpecAttr(); v1.way = BattleHeroSpecialAttributeCtrl.NameToId["修改被动前置条件概率"]; v1.target = new int[]{500012}; v1.value = attr;ScSpecAttr specialAttr = v1;entityData.specialAttr.Add(specialAttr);}
                skill.AddLastingPassivesByIds(new List<int>{500012});
            }
            else if (v.name == 108){
                {ScSpecAttr v1 = new ScSpecAttr(); v1.way = BattleHeroSpecialAttributeCtrl.NameToId["修改buff参数数值"]; v1.target = new int[]{5000111}; v1.value = attr;ScSpecAttr specialAttr = v1;entityData.specialAttr.Add(specialAttr);}
                skill.AddLastingPassivesByIds(new List<int>{500011});
            }
        }
        // Damage multiplier in percent. With dmg_factor 1200, dmg_increase 20 and dmg_reduce 0,
        // the description shows 1200 * 120 / 1000 = 144.
        long skillAttr = 100 + GetTotalAttr(BattleDefine.Attr.dmg_increase) - GetTotalAttr(BattleDefine.Attr.dmg_reduce);
        int bulletNum = skill.GetBulletNum(true);
        // loopNum counts extra repeats, so 1 is added to get the total; the repeat text is
        // appended only when the total exceeds one.
        int loopNum = skill.GetSkillParamsInt("loopNum", 0) + 1;
        skillName = skill.GetConfig().name;
        PrintUtils.LogTable("skill.GetConfig()", skill.GetConfig());
        skillDesc = StringUtils.FormatLua(skill.GetConfig().desc, bulletNum, IntMath.Divide(skill.GetConfig().dmg_factor * skillAttr, 1000L));
        if (loopNum > 1){
            skillDesc += string.Format("，连发{0}次", loopNum);
        }
        // The last matching precondition supplies the rate and the last matching action supplies
        // the buff. last_time is divided by 1000 in integer math, so 1500 ms shows as 1 s.
        var passive = GetPassive(500012);
        if (passive != null){
            int rate = 0;
            BuffInfo dataBuff = null;
            foreach(var v in passive.preConds.list){
                if(ConfigUtils.GetParamString(v, "条件") == "概率"){
                    rate = ConfigUtils.GetParamInt(v, "概率", 0);
                }
            }
            foreach(var v in passive.actions){
                if(ConfigUtils.GetParamString(v, "效果") == "添加Buff"){
                    var storyDialogueId = ConfigUtils.GetParamInt(v, "BuffID", 0);
                    dataBuff = Game.BussinessData.DT.BuffData.data_buff[storyDialogueId];
                }
            }
            skillDesc += string.Format("，{0}%概率眩晕敌人{1}s", rate, dataBuff.last_time / 1000);
        }
    }

    /// <summary>
    /// Applies the same facing rule as PlayStrategyAnim, but only to quad models that have a
    /// renderer.
    /// </summary>
    protected override void UpdateTposeForward(){
        if (!CheckQuadModel()){
            return;
        }
        if (!tpose.renderer){
            return;
        }
        var unitTpose = (UnitTpose)tpose;
        var rendererTransform = GetTposeRendererTransform();
        if (rendererTransform != null){
            var scale = rendererTransform.localScale;
            if ((forward.x <= 0 && scale.x < 0) || (forward.x > 0 && scale.x > 0)){
                SetTposeRendererTransformScale(-scale.x, scale.y, scale.z);
            }
        }
    }




    private void SetScale(float scaleX, float scaleY, float scaleZ){
        if (!transform){
            return;
        }
        CustomUnityUtils.SetLocalScale(transform, scaleX, scaleX, scaleX);
    }

    /// <summary>
    /// The weapon swap is delayed 1.5 s. The effect comes from the weapon skin's
    /// draw_sword_effect_id or a fallback id. Any pending sound timer is replaced, so only one draw
    /// sound plays, 1 s later, if IsPlaySound allows it.
    /// </summary>
    private void ShowDrawSwordEffect(){
        ShowEquip(tpose, 1.5f);
        var effectId = weaponSkinConfig != null ? weaponSkinConfig.draw_sword_effect_id : 0;
        if (effectId == 0){
            effectId = 301105;
        }
        var effectPath = UtilsPath.GetSkillEffect(effectId);
        var unitEffect = new UnitEffect(entityData.groupIndex);
        unitEffect.SetEffectPath(effectPath, effectId);
        unitEffect.SetBone(3);
        unitEffect.SetTime(2.5f);
        unitEffect.SetLayer(Layer.customLayer5);
        unitEffect.SetIsTop(true);
        unitEffect.BindEntity(this, false);
        AddEffect(unitEffect);
        unitEffect.Play();
        if (drawSwordSoundTimer != null){
            TimerManager.Instance.RemoveTimer(drawSwordSoundTimer);
            drawSwordSoundTimer = null;
        }
        drawSwordSoundTimer = TimerManager.Instance.AddTimer(1, 1f, (obj)=>{
            var skillId = 5000406;
            if (battlePvpProxy.IsPlaySound(entityData.groupIndex, skillId)){
                CSSoundManager.Instance.PlaySkill(skillId);
            }
            if (drawSwordSoundTimer != null){
                TimerManager.Instance.RemoveTimer(drawSwordSoundTimer);
                drawSwordSoundTimer = null;
            }
        });
    }

    /// <summary>
    /// With no weapon skin, the default battle weapon is used. A time of 0 swaps at once; otherwise
    /// any pending swap is cancelled and a new one scheduled. The callback captures the tpose
    /// passed in, not the field.
    /// </summary>
    private void ShowEquip(BaseTpose tpose, float time){
        int equipSkinId = weaponSkinConfig != null ? weaponSkinConfig.battle_skin_id : 0;
        if (equipSkinId == 0){
            equipSkinId = KvData.DefaultBattleWeaponId;
        }
        if (tpose != null){
            if (time == 0){
                (tpose as UnitTpose).ChangeEquip(equipSkinId);
            }
            else{
                if (drawSwordChangeTimer != null){
                    TimerManager.Instance.RemoveTimer(drawSwordChangeTimer);
                    drawSwordChangeTimer = null;
                }
                drawSwordChangeTimer = TimerManager.Instance.AddTimer(1, time, (obj)=>{
                    (tpose as UnitTpose).ChangeEquip(equipSkinId);
                    if (drawSwordChangeTimer != null){
                        TimerManager.Instance.RemoveTimer(drawSwordChangeTimer);
                        drawSwordChangeTimer = null;
                    }
                });
            }
        }
    }

    public void SetMountAnimation(string enterAnimName, bool isLoop=false){
        if (tpose != null){
            (tpose as UnitTpose).SetMountAnimation(enterAnimName, isLoop);
        }
    }

    /// <summary>
    /// When mounted, the mount transform takes precedence, so flips and scales act on the mount
    /// root rather than on the model renderer.
    /// </summary>
    private Transform GetTposeRendererTransform(){
        if (tpose != null){
            if ((tpose as UnitTpose).mountTrans != null){
                return (tpose as UnitTpose).mountTrans;
            }
            return tpose.rendererTrans;
        }
        return null;
    }

    /// <summary>
    /// Head, chest and foot nodes get an X scale of +1 or -1 matching the renderer's sign, so
    /// attach points mirror with the facing.
    /// </summary>
    private void SetTposeRendererTransformScale(float scaleX, float scaleY, float scaleZ){
        var tposeRendererTrans = GetTposeRendererTransform();
        if (tposeRendererTrans == null){
            return;
        }
        CustomUnityUtils.SetLocalScale(tposeRendererTrans, scaleX, scaleY, scaleZ);

        int targetScaleX = scaleX > 0 ? 1 : -1;
        CustomUnityUtils.SetLocalScale(headTrans, targetScaleX, 1, 1);
        CustomUnityUtils.SetLocalScale(chestTrans, targetScaleX, 1, 1);
        CustomUnityUtils.SetLocalScale(footTrans, targetScaleX, 1, 1);
    }

    /// <summary>
    /// Runs at most once and only when a model exists. The flag is also passed to every later
    /// LoadTpose.
    /// </summary>
    public void UnMount(){
        if (isUnMount){
            return;
        }
        if (tpose != null){
            (tpose as UnitTpose).UnMount();
            isUnMount = true;
        }
    }

    public StrategyEntityData GetEntityData(){
        return currentEntityData;
    }

    public StrategyUnitInfo GetConfigData(){
        return config;
    }

    public override object GetConfig(){
        return config;
    }
}
}
