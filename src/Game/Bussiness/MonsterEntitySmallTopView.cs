/*
 * Drives a pooled overhead panel for an NPC battle entity, made of an hp bar with a shield
 * overlay, a lifetime bar, a text field showing hp and an optional speech bubble that closes
 * itself after a delay. Create takes a view from one of two pools or instantiates the prefab.
 * OnCacheObject then looks up the child nodes and registers the object with
 * MonsterEntityTopContainer. BindEntity ties the view to an entity and draws its first hp state,
 * and later hp, lifetime and position refreshes read that entity again each time. Placement goes
 * through the container, keyed by the stored instance id.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Game.Bussiness;
using Game.BussinessData;
using Game.Logic;


namespace Game.Bussiness {
    public class MonsterEntitySmallTopView : BaseMonsterEntityTopView {
        /// <summary>
        /// Starts with the bar shown and enabled and no shield, the same flags OnReset puts back
        /// when the view is reused.
        /// </summary>
        public MonsterEntitySmallTopView() {
            poolKey = "monster_entity_small_top";
            offsetY = 0f;
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0;
            isLastShow = false;
            flyTextOffsetY = 0f;
            shieldValue = 0f;
        }

        protected override void OnCreate() {
        }

        /// <summary>
        /// Destroys any pending dialogue sequence before hiding the bubble, so its delayed close
        /// cannot run on a hidden view.
        /// </summary>
        protected override void OnHide() {
            StopDialogueAction();
            if (dialogueNode != null) {
                dialogueNode.SetSmartActive(false);
            }
        }

        /// <summary>
        /// Drops the references to the bound entity before the base teardown.
        /// </summary>
        protected override void __delete() {
            entity = null;
            entityTrans = null;
            entityData = null;
            base.__delete();
        }

        /// <summary>
        /// Every child path must exist in the prefab, and descNode and descText both point at
        /// hp_node/desc. The id returned by Attach is kept in instanceId and is the key for every
        /// later container call.
        /// </summary>
        protected override void OnCacheObject() {
            hpRoot = Find("hp_node");
            normalHpNode = Find("hp_node/normal_hp_node");
            transBossHp = Find("hp_node/normal_hp_node/img_hp");
            transBossShield = Find("hp_node/normal_hp_node/img_shield");
            imgTime = Find("hp_node/normal_hp_node/img_time");
            descNode = hpRoot.Find("desc");
            descText = CustomUnityUtils.FindTextComponent(hpRoot, "desc");
            maxScale = 1f;
            instanceId = MonsterEntityTopContainer.Attach(gameObject);
        }

        /// <summary>
        /// Binds ManualRefreshPos, which unlike RefreshPos does not check WillShowBlood first.
        /// </summary>
        protected override void OnBindLastingEvent() {
            BindLastingEvent(ManualRefreshPos);
        }

        private const string PoolKey = "monster_entity_small_top";
        private bool showBlood;
        private bool isEnableBlood;
        public float lastFlyTime = 0f;
        private int lastFrame;
        private float frameFlyCount;
        private bool isLastShow;
        private bool isBoss;
        private int instanceId;
        private BattleBaseEntity entity;
        private Transform entityTrans;
        private EntityData entityData;
        private Transform hpRoot;
        private Text descText;
        private RectTransform dialogueNode;
        private Text dialogueText;
        private CSLeanBase dialogueAction;
        private Transform descNode;
        private Transform normalHpNode;
        private Transform transBossHp;
        private Transform transBossShield;
        private Transform imgTime;
        private float maxScale = 1f;

        /// <summary>
        /// The bubble node is looked up once and cached, and a prefab without dialog_node makes the
        /// call return silently. Showing forces the hp bar visible, and the text comes from the
        /// dialogue table entry for textId. Any running sequence is destroyed first, so a second
        /// call restarts the timer. The new sequence waits timeout and then deactivates the bubble.
        /// </summary>
        public override void ShowDialogue(int textId, int timeout) {
            if (dialogueNode == null) {
                var target = Find("dialog_node");
                if (target == null) {
                    return;
                }
                dialogueNode = target.GetComponent<RectTransform>();
                dialogueText = target.Find("text").GetComponent<Text>();
            }

            SetBloodState(true);
            dialogueNode.SetSmartActive(true);
            CustomUnityUtils.SetAnchoredPosition(dialogueNode, -50, -130);
            var cfg = DT.PlayerGuideData.data_get_dialogue[textId];
            dialogueText.text = cfg.text;
            StopDialogueAction();
            var delayTween = new CSDelayTween(timeout);
            var closeDialogueNode = new CSActiveTween(dialogueNode.gameObject, false);
            dialogueAction = new CSSequenceTween(delayTween, closeDialogueNode);
            dialogueAction.Play();
        }

        /// <summary>
        /// Does nothing when no sequence is running. Nulling the field is how OnHide and the next
        /// ShowDialogue see that nothing is pending.
        /// </summary>
        public void StopDialogueAction() {
            if (dialogueAction != null) {
                dialogueAction.Destroy();
                dialogueAction = null;
            }
        }

        /// <summary>
        /// The entity must be a BattleNpcEntity, because the explicit cast throws for any other
        /// type. The text first shows max hp, and RefreshHp replaces it with current hp when the
        /// bar is shown and enabled. flyTextOffsetY is hp_offset plus the first integer of battle
        /// constant 105. Setting isLastShow keeps LessMaxHpShow from hiding the bar until OnReset
        /// clears it.
        /// </summary>
        public override void BindEntity(BattleBaseEntity entity) {
            lastFlyTime = Time.time;
            this.entity = entity;
            entityTrans = entity.transform;
            entityData = entity.entityData;

            if (DebugUtils.IS_DEBUG) {
                gameObject.name = entity.entityData.id.ToString();
            }

            var npc = (BattleNpcEntity) entity;
            config = npc.GetConfigData();
            descText.text = npc.GetAttr(BattleDefine.Attr.max_hp).ToString();
            SetOffsetY(config.hp_offset);
            flyTextOffsetY = config.hp_offset + battleConfigProxy.Get_BattleData_data_const(105).GetArrayInt()[0];
            isBoss = FindEntityUtils.IsBoss(entity);
            isLastShow = true;

            // With MaxCSharOptimize the container is told of the binding by instance id; otherwise
            // normal_hp_node is activated directly here.
            if (BattleDefine.MaxCSharOptimize) {
                MonsterEntityTopContainer.OnBindBossEntity(instanceId);
            } else {
                normalHpNode.SetSmartActive(true);
            }

            SetBloodState(true);
            RefreshHp();
            // Cooperative battles draw the hp group at 0.8 scale, and the else branch resets any
            // scale a recycled view still carries.
            if (battleProxy.IsCooperate()) {
                hpRoot.SetLocalScale(0.8f, 0.8f, 1f);
            } else {
                hpRoot.SetLocalScale(1f, 1f, 1f);
            }
        }

        public override void SetDescActive(bool flag) {
        }

        /// <summary>
        /// Changes visibility only when the state differs. Once isEnableBlood is false, the bar can
        /// still be hidden but not shown again. With showBlood false the first check returns, and
        /// with it true a call passing true stops at the equality check. Showing also repositions
        /// the panel through RefreshPos.
        /// </summary>
        public override void SetBloodState(bool flag) {
            if (!isEnableBlood && !showBlood) {
                return;
            }

            if (showBlood == flag) {
                return;
            }

            hpRoot.SetSmartActive(flag);
            showBlood = flag;
            if (flag) {
                RefreshPos();
            }
        }

        /// <summary>
        /// Units with category type 4 ignore this call and keep their current flag. Reads config,
        /// which BindEntity assigns.
        /// </summary>
        public override void SetEnableBlood(bool flag) {
            if (config.unit_category_type == 4) {
                return;
            }

            isEnableBlood = flag;
        }

        /// <summary>
        /// Scales the lifetime bar's x by lifeTime / maxLifeTime, clamped to 0..1, so lifeTime 3 of
        /// 10 gives 0.3. A zero max is swapped for 0.00001 to avoid dividing by zero, which makes
        /// any positive lifeTime fill the bar.
        /// </summary>
        public override void Refresh(float delta) {
            var maxTime = entity.maxLifeTime;
            if (maxTime == 0) {
                maxTime = 0.00001f;
            }

            var lastDel = Mathf.Clamp((float) (entity.lifeTime / maxTime), 0, 1);
            imgTime.SetLocalScale(lastDel * maxScale, maxScale, 1);
        }

        /// <summary>
        /// Shows the bar only while current hp is below max, or always when
        /// BattleDefine.showEntityTop is set. It is skipped entirely while isLastShow is true.
        /// </summary>
        public override void LessMaxHpShow() {
            if (isLastShow) return;
            var maxHp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            var curHp = entity.GetTotalAttr(BattleDefine.Attr.hp);
            var flag = curHp < maxHp;

            if (BattleDefine.showEntityTop) {
                flag = true;
            }

            SetBloodState(flag);
        }

        /// <summary>
        /// True only with a bound transform and a bar that is both shown and enabled; RefreshPos
        /// relies on this gate.
        /// </summary>
        public override bool WillShowBlood() {
            if (entityTrans == null) return false;
            if (!showBlood || !isEnableBlood) return false;
            return true;
        }

        /// <summary>
        /// Passes render position, offsetY, the flip flag and the group to the container, which
        /// places both entity and panel under instanceId.
        /// </summary>
        public override void RefreshEntityAndUIPos(VInt3 renderPos, int groupIndex) {
            var na = (BattleNpcEntity) entity;
            MonsterEntityTopContainer.UpdateEntityAndUI(na, instanceId, na.GetConfigData().base_id, entity.curGrid, renderPos.x, renderPos.y, renderPos.z, offsetY, BattleDefine.isUIOverturn, groupIndex);
        }

        public override void RefreshPos() {
            if (!WillShowBlood()) {
                return;
            }

            ManualRefreshPos();
        }

        /// <summary>
        /// Updates only the panel position, from the entity's grid cell and offsetY, with no
        /// visibility check.
        /// </summary>
        public override void ManualRefreshPos() {
            var na = (BattleNpcEntity) entity;
            MonsterEntityTopContainer.UpdateEntityUI(na, instanceId, na.GetConfigData().base_id, entity.curGrid, offsetY, BattleDefine.isUIOverturn);
        }

        /// <summary>
        /// The container writes the UI point into x and y, and the returned Vector2 converts to a
        /// Vector3 with z 0.
        /// </summary>
        public override Vector3 GetUIPos() {
            var na = (BattleNpcEntity) entity;
            float x, y;
            MonsterEntityTopContainer.GetEntityUIPos(na, na.GetConfigData().base_id, entity.curGrid, BattleDefine.isUIOverturn, out x, out y);

            return new Vector2(x, y);
        }

        /// <summary>
        /// Bar lengths are fractions of max hp. The shield bar spans hp plus shield, capped at full
        /// width, and when the shield does not fit in the missing hp the hp bar shrinks to make
        /// room. With max 100, hp 70 and shield 20 give hp 0.7 and shield 0.9. With hp 70 and
        /// shield 50, shieldDel 0.5 exceeds 0.3, giving hp 0.5 and shield 1. The method ends in
        /// LessMaxHpShow, which may hide the bar.
        /// </summary>
        public override void RefreshHp() {
            if (!showBlood || !isEnableBlood) {
                return;
            }

            float maxHp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            float curHp = entity.GetTotalAttr(BattleDefine.Attr.hp);
            descText.text = curHp.ToString();
            if (maxHp == 0) {
                maxHp = 0.00001f;
            }

            var del = Mathf.Clamp(curHp / maxHp, 0, 1);
            var shieldDel = Mathf.Clamp(shieldValue / maxHp, 0, 1);
            float showHp = 0;
            float showShield = 0;
            if (shieldDel > 1 - del) {
                showHp = (1 - shieldDel);
                showShield = 1;
            } else {
                showHp = del;
                showShield = del + shieldDel;
            }

            transBossHp.SetLocalScale(showHp * maxScale, maxScale, 1);
            transBossShield.SetLocalScale(showShield * maxScale, maxScale, 1);
            LessMaxHpShow();
        }

        /// <summary>
        /// Accumulates the shield amount, where a negative value lowers it, without redrawing; the
        /// next RefreshHp shows it. Also sets isLastShow, so LessMaxHpShow stops hiding the bar.
        /// </summary>
        public override void ChangeShieldValue(float value) {
            shieldValue = shieldValue + value;
            isLastShow = true;
        }

        public override void SetOffsetY(float offsetY) {
            this.offsetY = offsetY;
        }

        public override void SetFlyTextOffsetY(float offsetY) {
            flyTextOffsetY = offsetY;
        }

        /// <summary>
        /// Raises the UI point by flyTextOffsetY, which is set in BindEntity or SetFlyTextOffsetY.
        /// </summary>
        public override Vector3 GetFlyTextPos() {
            var pos = GetUIPos();
            pos.y = pos.y + flyTextOffsetY;

            return pos;
        }

        /// <summary>
        /// Restores the starting flags, clears the shield and draws a full hp bar with an empty
        /// shield bar. Clearing isLastShow lets LessMaxHpShow act again.
        /// </summary>
        public override void OnReset() {
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0f;
            hpRoot.SetSmartActive(true);
            transBossHp.SetLocalScale(maxScale, maxScale, 1);
            transBossShield.SetLocalScale(0f, maxScale, 1);
            isLastShow = false;
        }

        // 创建血条
        public static MonsterEntitySmallTopView Create(float offsetY, int groupIndex) {
            // With FastViewPool, the prefab is instantiated only for a newly constructed view.
            // With PoolManager, it is instantiated whenever the view lacks a live GameObject,
            // since Unity's bool check is false for a destroyed object. The view is then parented
            // under its group's node and shown.
            var parent = MultiPlayer.Instance.GetEntityTopParent(groupIndex);
            MonsterEntitySmallTopView view = null;

            if (FastViewPool.Used) {
                view = (MonsterEntitySmallTopView) FastViewPool.Instance.Pop(PoolKey);
                if (view == null) {
                    view = new MonsterEntitySmallTopView();
                    view.SetObject(UnityEngine.GameObject.Instantiate(BattleDefine.monsterEntitySmallTopObject), true);
                }
            } else {
                view = (MonsterEntitySmallTopView) PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);
                if (view == null) {
                    view = new MonsterEntitySmallTopView();
                }

                if (!view.gameObject) view.SetObject(UnityEngine.GameObject.Instantiate(BattleDefine.monsterEntitySmallTopObject), true);
            }

            view.SetParent(parent);
            view.Show();
            return view;
        }

        public override void ChangeLastingTimeRatio(float ratio) {
        }

        public override void SetLastingTimeActive(bool flag) {
        }
    }
}
