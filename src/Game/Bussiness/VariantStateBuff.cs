/*
 * Turns the bound entity into another model while the buff lasts. OnExecute sets the variant
 * state, hides the entity's own bones and loads a replacement tpose under a pooled empty object
 * attached to the entity. OnTposeLoaded places the loaded model under that root. OnCancel, also
 * called from OnDestroy, releases the model and root, then restores the entity unless another buff
 * of the same type still keeps it changed.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class VariantStateBuff : BuffBase
    {
        private BaseTpose tpose;
        private GameObject tposeRoot;
        private Transform tposeRootTransform;
        private Vector3 tposeScale;

        public override void OnAwake()
        {
            if (FindEntityUtils.IsBossOrElite(bindEntity))
            {
                // Bosses and elites are flagged for removal.
                SetRemove(true);
            }
            ComputeControlRatio(BattleDefine.Attr.variant_resist);
        }

        protected override bool OnExecute()
        {
            bindEntity.SetState(BattleDefine.EntityState.variant);
            tposeRoot = BattleUtils.GetEmptyObject(out tposeRootTransform);
            tposeScale = new Vector3(1, 1, 1);

            // The root sits at a z offset of -0.2 from the entity's tpose transform.
            CustomUnityUtils.SetParentNormalizedPosition(tposeRootTransform, bindEntity.tposeTransform, 0, 0, -0.2f);
            int modelId = GetInt("模型ID");
            int skinId = GetInt("贴图ID");
            int actionId = GetInt("动作ID");
            TposeSetting setting = new TposeSetting();
            // For example, model 1001, skin 2 and action 3 give Unit/1001/1001.prefab,
            // Unit/1001/2.tga and Unit/1001/3.controller.
            setting.modelPath = $"Unit/{modelId}/{modelId}.prefab";
            setting.skinPath = $"Unit/{modelId}/{skinId}.tga";

            setting.animCtrlPath = $"Unit/{modelId}/{actionId}.controller";
            setting.skinId = skinId;
            setting.modelId = modelId;
            setting.config = config;
            setting.isPool = true;
            setting.noShadow = true;
            setting.modelId = modelId;
            setting.gIndex = bindEntity.entityData.groupIndex;
            setting.groupIndex = bindEntity.entityData.groupIndex;
            // Models tagged spineTag in exInfo3 load through the hero tpose queue and all others
            // through the unit queue. The model ID must be a key in the dictionary.
            if (EntityInfoManager.Instance.dict[modelId].exInfo3 == BattleDefine.spineTag)
            {
                tpose = TposeManager.Instance.AddHeroTpose(setting, OnTposeLoaded);
                TposeManager.Instance.LoadHeroTpose();
            }
            else
            {
                tpose = TposeManager.Instance.AddUnitTpose(setting, OnTposeLoaded);
                TposeManager.Instance.LoadUnitTpose();
            }
            bindEntity.HideBone();
            return true;
        }

        private void OnTposeLoaded(TposeResult result)
        {
            int layer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, bindEntity.entityData.groupIndex);
            // The layer depends on the group through TranslateLayer, and the scale stays at 1.
            CustomUnityUtils.SetParentNormalizedLayerAndScale(tpose.transform, tposeRootTransform, layer, tposeScale.x, tposeScale.y, tposeScale.z);
        }

        protected override void OnCancel()
        {
            if (tpose != null)
            {
                TposeManager.Instance.CancelTpose(tpose);
                tpose.DeleteMe();
                // The fields are set to null, so a second call skips these release steps.
                tpose = null;
            }
            if (tposeRoot)
            {
                // The root goes back to the "empty_object" pool; its transform reference is kept
                // and reset below.
                BattleUtils.PushBound("empty_object", tposeRoot);
                tposeRoot = null;
            }
            if (tposeRootTransform != null)
            {
                CustomUnityUtils.SetLocalScale(tposeRootTransform, 1f, 1f, 1f);
                CustomUnityUtils.SetLocalPosition(tposeRootTransform, 0f, 0f, 0f);
            }

            // An entity that is gone needs no state restored.
            if (bindEntity.entityData == null || !bindEntity.isValid)
                return;

            // If another buff of the same type is still active, the variant state and hidden bones
            // stay.
            if (bindEntity.ExistSameTypeBuff(buffId, config.buff_type))
                return;

            bindEntity.ClearState(BattleDefine.EntityState.variant);
            bindEntity.ShowBone();
        }

        protected override void OnDestroy()
        {
            OnCancel();
        }
    }
}
