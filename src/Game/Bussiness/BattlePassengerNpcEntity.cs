/*
 * Passenger NPC for a level: it does not move or track grid cells by itself, and is instead placed
 * by being parented under another entity at a local offset. When its model finishes loading,
 * OnTposeLoaded drops pending animation changes and any older load, then attaches the model under
 * tposeTransform on a group-based layer. It then sets up shadows and rotation, starts an idle
 * animation matched to the model's info tag, and picks a shader by group. entityTop is only ever
 * cleared here, so every use of it is guarded against null.
 */
using UnityEngine;

namespace Game.Bussiness
{
    /// <summary>
    /// NPC实体类 - 普通npc 关卡 
    /// </summary>
    public class BattlePassengerNpcEntity : BattleNpcEntity
    {
        #region 变量

        /// <summary>
            /// 缩放 1 正常 -1 反向
            /// </summary>
        private int randomScaleRatio = 1;
        #endregion

        #region 公共方法        

        public BattlePassengerNpcEntity(EntityData entityData):base(entityData)
        {
        }
        #region BattleNpcEntity接口
        /// <summary>
        /// Left empty, so this entity builds no top view of its own.
        /// </summary>
        protected override void CreateMonsterEntityTop()
        {

        }
        /// <summary>
        /// Destroys the top view and clears the field, so a second call returns early.
        /// </summary>
        public override void DelEntityTop()
        {
            if (entityTop == null)
            {
                return;
            }

            entityTop.Destroy();
            entityTop = null;
        }
        /// <summary>
        /// One flag drives both the GameObject and the top view's blood state, and each is skipped
        /// when null.
        /// </summary>
        public override void SetActive(bool flag)
        {
            if (this.gameObject != null)
            {
                this.gameObject.SetSmartActive(flag);
            }

            if (entityTop != null)
            {
                entityTop.SetBloodState(flag);
            }
        }
        /// <summary>
        /// Changes only the top view and leaves the GameObject as it is.
        /// </summary>
        public void SetEntityTopActive(bool flag)
        {
            if (entityTop != null)
            {
                entityTop.SetBloodState(flag);
            }
        }
        /// <summary>
        /// 更新移动逻辑以及位置
        /// </summary>
        public override void UpdateMoveLogic(int delta)
        {
        }
        /// <summary>
        /// Empty overrides, so this entity keeps no grid bookkeeping.
        /// </summary>
        public override void UpdateGrid()
        {

        }
        public override void EnterNewGrid(int newGrid, int step)
        {

        }
        #endregion
        #region SetBattleEntityParent
        /// <summary>
        /// Once parented, the entity follows the other entity's transform; x, y, z are in that
        /// parent's local space.
        /// </summary>
        public void SetEntityParent(BattleBaseEntity entity, float x, float y, float z)
        {
            this.transform.SetParent(entity.transform);
            this.transform.SetLocalPosition(x, y, z);
        }

        #endregion
        public void SetMoveOffsetY(float y)
        {
            // The given y is raised by 0.08 and x and z are reset, e.g. y = 0.5 puts the model
            // node at (0, 0.58, 0).
            tposeTransform.SetLocalPosition(0, y + 0.08f, 0);
        }
        #region TposeEntity接口

        protected override void OnTposeLoaded(TposeResult result)
        {
            //防止Tpose加载回来之前就已经修改过动画
            entityData.changeAnimRun = null;
            entityData.changeAnimTime = 0;
            // Pending tpose change data is dropped too, so no older request is applied over the
            // model that just loaded.
            changeTposeData = null;

            // An older load still held is cancelled and released before this result is used, so
            // only one model ends up attached.
            if (lastTpose != null)
            {
                TposeManager.Instance.CancelTpose(lastTpose);
                lastTpose.DeleteMe();
                lastTpose = null;
            }

            this.animator = result.animator;

            // The layer comes from customLayer2 and the group index, so each group's models render
            // on their own layer.
            int modelGroupLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer2, entityData.groupIndex);
            result.tpose.transform.SetParentNormalizedLayerAndScale(this.tposeTransform, modelGroupLayer, tposeScale, tposeScale, tposeScale);

            //定点特效不看x的缩放
            Vector3 localScale = tpose.rendererTrans.localScale;
            // Only a negative x scale is flipped, e.g. (-1, 1, 1) becomes (1, 1, 1), and y and z
            // stay as they are.
            if (localScale.x < 0)
            {
                tpose.rendererTrans.SetLocalScale(-localScale.x, localScale.y, localScale.z);
            }

            // Shadows 1 and 2 are hidden, while shadow 0 is left alone.
            shadowTrans[1].SetSmartActive(false);
            shadowTrans[2].SetSmartActive(false);
            tposeTransform.SetLocalEulerAngles(90, 0, 0);
            CreateBindEffect();

            // If there is no info entry, or its tag matches none of the three, no idle animation
            // is started here.
            bool hasValue = EntityInfoManager.Instance.dict.TryGetValue(modelId, out var entityInfo);
            if (hasValue && entityInfo.exInfo3 == BattleDefine.vecSpineTag)
            {
                tpose.SetSpineVerticesAnim("stand_down", true);
            }
            else if (hasValue && entityInfo.exInfo3 == BattleDefine.spineTag)
            {
                tpose.SetSpineAnimation("stand_down", true);
            }
            else if (hasValue && entityInfo.exInfo3 == BattleDefine.gpuTag)
            {
                tpose.SetSpineGPUAnim("stand_down", true);
            }

            InitTposeCreate();
            CancelIce();
            // Friend-group entities get ChangeShader(true), and every other group gets false.
            if (entityData.group == BattleDefine.EntityGroup.friend)
            {
                ChangeShader(true);
            }
            else
            {
                ChangeShader(false);
            }
        }
        #endregion
        #endregion  
    }
}
