/*
 * Swaps the bound entity's model, skin, animation and effect ids on execute. Each id comes from
 * config unless its value is "初始", which selects the entity's initial id. Nonzero ids in the
 * runtime param replace config ids, but "初始" is applied afterwards and wins. The change is applied
 * at once if the tpose is loaded, or stored as pending data otherwise. Options can interrupt the
 * current skill and reset hp.
 */
namespace Game.Bussiness
{
    public class ChangeModelBuff : BuffBase
    {
        private int oldModelId;
        private int oldSkinId;
        private int oldAnimId;

        public override void OnAwake()
        {

        }

        protected override bool OnExecute()
        {
            string modelStr = ConfigUtils.TryGetString(configParam, "模型ID");
            string skinStr = ConfigUtils.TryGetString(configParam, "贴图ID");
            string animStr = ConfigUtils.TryGetString(configParam, "动作ID");
            int modelId = 0;
            int skinId = 0;
            int animId = 0;
            // A non-"初始" value is read as an int, so a missing or unparsable entry gives 0.
            if (modelStr != "初始")
            {
                modelId = ConfigUtils.GetParamInt(configParam, "模型ID", 0);
            }
            if (skinStr != "初始")
            {
                skinId = ConfigUtils.GetParamInt(configParam, "贴图ID", 0);
            }
            if (animStr != "初始")
            {
                animId = ConfigUtils.GetParamInt(configParam, "动作ID", 0);
            }

            int effectId = ConfigUtils.GetParamInt(configParam, "特效ID", 0);
            
            int entityBaseId = bindEntity.entityData.baseId;
            int groupIndex = bindEntity.entityData.groupIndex;
            // For entity base 40003 with initial model 80134, in a group with the
            // TriggerSkillBefore nature, all three ids become 80135.
            if (entityBaseId == 40003 && ((BattleHeroEntity)bindEntity).initModelId == 80134 &&
                battleChessProxy.HasNatureByBaseId(groupIndex, entityBaseId, HeroEnum.Nature.TriggerSkillBefore))
            {
                modelId = 80135;
                skinId = 80135;
                animId = 80135;
            }

            int lateralImagesModelId = ConfigUtils.GetParamInt(param, "modelId", 0);
            int lateralImagesSkinId = ConfigUtils.GetParamInt(param, "skinId", 0);
            int lateralImagesAnimId = ConfigUtils.GetParamInt(param, "animId", 0);
            int lateralImagesEffectId = ConfigUtils.GetParamInt(param, "effectId", 0);
            // Only nonzero param values replace the config ids.
            if (lateralImagesModelId != 0)
            {
                modelId = lateralImagesModelId;
            }
            if (lateralImagesSkinId != 0)
            {
                skinId = lateralImagesSkinId;
            }
            if (lateralImagesAnimId != 0)
            {
                animId = lateralImagesAnimId;
            }
            if (lateralImagesEffectId != 0)
            {
                effectId = lateralImagesEffectId;
            }

            // These casts need a BattleRoleStrategyEntity.
            if (modelStr == "初始")
            {
                modelId = ((BattleRoleStrategyEntity)bindEntity).initModelId;
            }
            if (skinStr == "初始")
            {
                skinId = ((BattleRoleStrategyEntity)bindEntity).initSkinId;
            }
            if (animStr == "初始")
            {
                animId = ((BattleRoleStrategyEntity)bindEntity).initAnimId;
            }

            if (Define.IS_ICEWORLD)
            {
                // Example: model 1001 checks for entity info 51001. If it exists, all three ids
                // shift by 50000, even though only the model entry was checked.
                int critId = modelId + 50000;
                EntityInfo entityInfo;
                if (EntityInfoManager.Instance.dict.TryGetValue(critId, out entityInfo))
                {
                    modelId = modelId + 50000;
                    skinId = skinId + 50000;
                    animId = animId + 50000;
                }
            }

            oldModelId = bindEntity.modelId;
            oldSkinId = bindEntity.skinId;
            oldAnimId = bindEntity.animId;

            // Without a loaded tpose, the ids are stored for the entity to apply later.
            if(bindEntity.tpose != null && bindEntity.tpose.IsLoaded())
            {
                bindEntity.ChangeTpose(modelId, skinId, animId, effectId);
            }
            else
            {
                ChangeTposeDataParam param = new ChangeTposeDataParam();
                param.modelId = modelId;
                param.skinId = skinId;
                param.animId = animId;
                param.effectId = effectId;
                bindEntity.SetChangeTposeData(param);
            }

            // A skill in progress is broken unless "不打断技能" is configured.
            if (bindEntity.IsState(BattleDefine.EntityState.rel_skill) && !ConfigUtils.ExistsParam(configParam, "不打断技能"))
            {
                int stateSkillId = bindEntity.GetStateInt(BattleDefine.EntityState.rel_skill);
                GeometryEntitySkill skill = bindEntity.GetSkillById(stateSkillId);
                skill.RelBreak();
            }

            if (ConfigUtils.ExistsParam(configParam, "补血比例"))
            {
                // Both max and current hp become the "补血比例" share of init_max_hp. lock_hp is then
                // cleared.
                long totalHp = BattleHelper.CalPctValue(bindEntity.GetTotalAttr(BattleDefine.Attr.init_max_hp), ConfigUtils.GetParamInt(configParam, "补血比例"));
                bindEntity.SetAttr(BattleDefine.Attr.max_hp, totalHp);
                bindEntity.SetAttr(BattleDefine.Attr.hp, totalHp);

                if (FindEntityUtils.IsBossOrElite(bindEntity))
                {
                    // Only bosses and elites that have a top bar get their hp display refreshed.
                    if (((BattleNpcEntity)bindEntity).entityTop != null)
                    {
                        bindEntity.entityTop.InitHp();
                        bindEntity.entityTop.RefreshHp();
                    }
                }

                bindEntity.ClearState(BattleDefine.EntityState.lock_hp);
            }

            return true;
        }

        protected override void OnDestroy()
        {
        }
    }
}
