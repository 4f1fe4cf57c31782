/*
 * Shows a pop-up panel that follows an NPC entity on screen, built from the mini panel's
 * dialogBoxItemClone prefab and drawing no hp or shield. SetBloodState toggles the whole object
 * and its Animator, and when no Canvas is found it adds one with its own sorting. BindEntity
 * leaves the panel hidden. RefreshEntityAndUIPos sets the entity's local position and a vertical
 * offset, then places the panel at the entity's projected screen point plus a fixed shift.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;


namespace Game.Bussiness {
    public class MonsterEntityTransitionTopView : BaseMonsterEntityTopView {
        private const string PoolKey = "monster_entity_transition_top";
        private bool showBlood;
        private bool isEnableBlood;
        public float lastFlyTime = 0f;
        private int lastFrame;
        private float frameFlyCount;
        private bool isLastShow;
        private int renderHeightOffset;
        private BattleBaseEntity entity;
        private Transform entityTrans;
        private Vector3 curPos = Vector3.zero;
        private Animator animator;
        private int offsetShowX = 120;
        private int offsetShowY = 180;

        public MonsterEntityTransitionTopView() {
            poolKey = PoolKey;
            offsetY = 0f;
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0f;
            isLastShow = false;
        }

        protected override void __delete() {
            entity = null;
            entityTrans = null;
            base.__delete();
        }

        /// <summary>
        /// SetBloodState sets the enabled flag of the Animator cached here, so the prefab needs
        /// one.
        /// </summary>
        protected override void OnCacheObject() {
            animator = this.transform.GetComponent<Animator>();
        }

        /// <summary>
        /// Resets only the flags; no UI state is restored here.
        /// </summary>
        public override void OnReset() {
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0f;
            isLastShow = false;
        }

        /// <summary>
        /// The cast requires a BattleNpcEntity. render_height_offset feeds the vertical fix in
        /// RefreshEntityAndUIPos. The final SetBloodState(false) hides the panel, and on a fresh or
        /// reset view, where showBlood is true, it passes the equality check.
        /// </summary>
        public override void BindEntity(BattleBaseEntity entity) {
            lastFlyTime = Time.time;
            this.entity = entity;
            entityTrans = entity.transform;

            if (DebugUtils.IS_DEBUG) {
                gameObject.name = entity.entityData.id.ToString();
            }

            var na = (BattleNpcEntity) entity;
            renderHeightOffset = na.GetConfigData().render_height_offset;
            SetOffsetY(na.GetConfigData().hp_offset);

            SetBloodState(false);
        }

        public override void SetDescActive(bool flag) {
        }

        /// <summary>
        /// Returns when unchanged. A missing Canvas is added with sorting order 6, override sorting
        /// on, the UI camera and the shader channels of the CanvasContainer canvas. Showing
        /// refreshes the position.
        /// </summary>
        public override void SetBloodState(bool flag) {
            if (showBlood == flag) {
                return;
            }

            showBlood = flag;
            transform.SetSmartActive(flag);
            animator.enabled = flag;
            var canvas = CustomUnityUtils.GetCanvasComponent(transform);
            if (canvas == null) {
                var cv = CustomUnityUtils.AddCanvasComponent(gameObject);
                cv.additionalShaderChannels = GameContext.GetInstance().CanvasContainer.GetComponent<Canvas>().additionalShaderChannels;
                cv.sortingOrder = 6;
                cv.worldCamera = GameContext.GetInstance().UICamera;
                cv.overrideSorting = true;
            }

            if (flag) {
                RefreshPos();
            }
        }

        public override void SetEnableBlood(bool flag) {
            isEnableBlood = flag;
        }

        public override void LessMaxHpShow() {

        }

        /// <summary>
        /// Only needs a bound transform, and unlike the hp views it ignores the show and enable
        /// flags.
        /// </summary>
        public override bool WillShowBlood() {
            return entityTrans != null;
        }

        public override void RefreshEntityAndUIPos(VInt3 renderPos, int groupIndex) {
            // The left layout applies when the pvp group index is 1 or the battle is cooperative.
            var isLeft = battlePvpProxy.groupIndex == 1;

            if (battleProxy.IsCooperate()) {
                isLeft = true;
            }

            var heightOffset = 100f;
            int factor = -1;
            
            if (isLeft) {
                factor = 1;
                heightOffset = 32f;
            }
            
            // On the left side, factor 1 and base 32 with z 1000 give 6.4 - 0.4 = 6.0, then minus
            // 10 plus renderHeightOffset 0 gives -4.0. On the right side, factor -1 and base 100
            // give -20 + 0.4 = -19.6, then -29.6.
            var adjust = 0.2F;
            var fixPos = factor * heightOffset * adjust - renderPos.z * 0.002f * factor * adjust;

            float renderHeight = 10;

            fixPos = fixPos - renderHeight + renderHeightOffset;

            // Only the second offset component is passed; the other two are null.
            entity.SetTposeOffsetPos(null, fixPos, null);

            // Render coordinates are scaled by 0.001, so 1500 becomes 1.5 local units.
            entityTrans.SetLocalPosition(renderPos.x * 0.001f, renderPos.y * 0.001f, renderPos.z * 0.001f);
            RefreshPos();
        }

        public override void RefreshPos() {
            if (!WillShowBlood()) {
                return;
            }

            ManualRefreshPos();
        }

        /// <summary>
        /// The panel goes 120 right and 180 up from the entity's UI point, at z 0.
        /// </summary>
        public override void ManualRefreshPos() {
            curPos = GetUIPos();
            curPos.x = curPos.x + offsetShowX;
            curPos.y = curPos.y + offsetShowY;
            this.transform.SetLocalPosition(curPos.x, curPos.y, 0f);
        }

        public override Vector3 GetUIPos() {
            // Projects the entity's world position through the entity camera into UI space.
            var pos = entityTrans.position;
            return BaseUtils.WorldToUIPoint(BattleDefine.entityCamera, pos);
        }

        public override void InitHp() {
        }

        public override void RefreshHp() {
        }

        public override void SetOffsetY(float offsetY) {
            this.offsetY = offsetY;
        }

        public override void SetFlyTextOffsetY(float offsetY) {
            flyTextOffsetY = offsetY;
        }

        public override Vector3 GetFlyTextPos() {
            var pos = GetUIPos();
            pos.y = pos.y + flyTextOffsetY;

            return pos;
        }

        // 创建血条
        public static MonsterEntityTransitionTopView Create(float offsetY, int groupIndex) {
            // Only FastViewPool is used here. The prefab is instantiated when the view has no live
            // GameObject, and the panel is parented under the mini panel's entityTopParent.
            var view = (MonsterEntityTransitionTopView) FastViewPool.Instance.Pop(PoolKey);
            if (view == null) {
                view = new MonsterEntityTransitionTopView();
            }

            if (view.gameObject == null) view.SetObject(UnityEngine.GameObject.Instantiate(BattleDefine.mainMiniPanel.dialogBoxItemClone), true);

            view.SetParent(BattleDefine.mainMiniPanel.entityTopParent);
            view.Show();
            return view;
        }

        public override void ChangeLastingTimeRatio(float ratio) {
        }

        public override void ChangeShieldValue(float value) {
        }

        public override void SetLastingTimeActive(bool flag) {
        }
    }
}
