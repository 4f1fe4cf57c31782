/*
 * Shows a boss monster's hp as a bar split into ten segments, each with its own sprite, along with
 * a slower trailing damage bar, a remaining-segment counter and an optional timed dialogue bubble.
 * BindEntity reads the offsets from the monster's config and either shows the bar or, in the
 * single gold dungeon, hides it and raises events instead, then calls InitHp. RefreshHp only
 * records the target hp in hpR. Refresh then eases showhpR toward hpR and showhpRR toward showhpR,
 * changes sprites when the segment changes and rescales both bars. Screen placement is delegated
 * to MonsterEntityTopContainer through instanceId.
 */
using Game.Logic;
using UnityEngine;
using UnityEngine.UI;
using Game.BussinessData;
using static Game.BussinessData.DT;
using DG.Tweening;

namespace Game.Bussiness
{
    public class MonsterEntityBossTopView : BaseMonsterEntityTopView
    {
        const string PoolKey = "monster_entity_boss_top";

        bool showBlood;
        private bool isEnableBlood;
        public float lastFlyTime;
        private int lastFrame;
        private float frameFlyCount;
        bool isLastShow;
        int instanceId;
        /// <summary>
        /// A value of -1 means no count has been recorded yet. Refresh then treats the current
        /// count as unchanged, and InitHp sets it to 0 so the next count that changes rewrites the
        /// label.
        /// </summary>
        int remainSegmentCount = -1;
        int renderHeightOffset;

        public MonsterEntityBossTopView()
        {
            poolKey = PoolKey;
            offsetY = 0;
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0;
            isLastShow = false;
            maxhpR = 0;
            hpR = 0;
            showhpR = 0;
            showhpRR = 0;
            perSegment = 0;
            // aryHpImage has ten entries and is indexed by segment, so this count and that array
            // length have to stay in step.
            maxSegmentCount = 10;
            currentSegment = 0;
            oldRatio = 1;
            nowRatio = 1;
            isSegmentUp = false;
            isRelife = false;
            remainSegmentCount = -1;
            renderHeightOffset = 0;
        }

        protected override void __delete()
        {
            entity = null;
            entityTrans = null;
            entityData = null;
            base.__delete();
        }

        /// <summary>
        /// imgBossHp2 shows the current segment and shrinks with showhpR. imgBossHp1 stays at full
        /// scale with the next segment's sprite. The delay image is scaled from showhpRR.
        /// </summary>
        protected override void OnCacheObject()
        {
            hpRoot = Find("hp_node");
            normalHpNode = Find("hp_node/normal_hp_node");
            imgBossHp1 = transform.GetNodeImageComponent("hp_node/normal_hp_node/img_hp1");
            imgBossHp2 = transform.GetNodeImageComponent("hp_node/normal_hp_node/img_hp2");
            imgBossHpDelay = transform.GetNodeImageComponent("hp_node/normal_hp_node/img_hp_delay");
            transBossHp1 = imgBossHp1.transform;
            transBossHp2 = imgBossHp2.transform;
            transBossHpDelay = imgBossHpDelay.transform;

            descNode = hpRoot.Find("desc");
            descText = hpRoot.FindTextComponent("desc");
            maxScale = 1;
            // The returned id is what every position call to MonsterEntityTopContainer passes.
            instanceId = MonsterEntityTopContainer.AttachObject(this.gameObject);
        }

        protected override void OnCreate()
        {
        }

        /// <summary>
        /// Stops the counter pop and any pending dialogue sequence, and resets the counter's scale,
        /// so a pooled view does not carry them into its next use.
        /// </summary>
        protected override void OnHide()
        {
            StopHpNumAnim();
            StopDialogueAction();
            if (dialogueNode != null)
            {
                dialogueNode.SetSmartActive(false);
            }
        }

        protected override void OnBindLastingEvent()
        {
            BindLastingEvent(ManualRefreshPos);
        }

        private BattleBaseEntity entity;
        private Transform entityTrans;
        private EntityData entityData;

        /// <summary>
        /// The cast makes a non-BattleNpcEntity throw an InvalidCastException. The config it reads
        /// supplies the bar offset, and the fly-text offset is that value plus the first int of
        /// constant 105.
        /// </summary>
        public override void BindEntity(BattleBaseEntity entity)
        {
            this.entity = entity;
            entityTrans = entity.transform;
            entityData = entity.entityData;
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            config = npcEntity.GetConfigData();

            if (DebugUtils.IS_DEBUG)
            {
                this.gameObject.name = entity.entityData.id.ToString();
            }

            renderHeightOffset = config.render_height_offset;
            SetOffsetY(config.hp_offset);
            flyTextOffsetY = config.hp_offset + battleConfigProxy.Get_BattleData_data_const(105).GetArrayInt()[0];

            // With isLastShow true, LessMaxHpShow returns at once, so only the branch below
            // decides whether the bar is visible.
            isLastShow = true;
            // In the gold dungeon SetBloodState(false) sets showBlood to false. That makes InitHp
            // return early, while RefreshHp still runs because of its dungeon exception and
            // reports hp through the RefreshBossHp event.
            if (battleProxy.IsSingleGoldDungeon())
            {
                normalHpNode.SetSmartActive(false);
                SetBloodState(false);

                descNode.SetSmartActive(false);
                NotifyEvent("ShowBossBlood", true);
            }
            else
            {
                normalHpNode.SetSmartActive(true);
                SetBloodState(true);
            }
            InitHp();
        }

        private float maxScale = 1;
        private Vector3 curPos;

        private Transform hpRoot;
        private Transform normalHpNode;
        private Text descText;

        private Image imgBossHp1;
        private Image imgBossHp2;
        private Image imgBossHpDelay;
        private Transform transBossHp1;
        private Transform transBossHp2;
        private Transform transBossHpDelay;
        private Transform descNode;

        private RectTransform dialogueNode;
        private Text dialogueText;
        private CSLeanBase dialogueAction;

        private CSLeanBase hpNumAnim;

        private float maxhpR;
        private float hpR;
        private float showhpR;      // [current hp]
        private float showhpRR;     // [loss hp, not current hp]
        private float perSegment;
        private int maxSegmentCount;
        private int currentSegment;
        private float oldRatio;
        private float nowRatio;
        private bool isSegmentUp;
        private bool isRelife;
        private float stepHp;

        /// <summary>
        /// Indexed by currentSegment for the next-segment image and by currentSegment minus 1 for
        /// the current one. The names repeat in a cycle of three and the last entry is distinct.
        /// </summary>
        private string[] aryHpImage = new string[10]{  
		  "battle_single_33","battle_single_32","battle_single_31",
		  "battle_single_33","battle_single_32","battle_single_31",
		  "battle_single_33","battle_single_32","battle_single_31","battle_single_30"
		};

        public override void SetDescActive(bool flag)
        {
        }

        public override void SetBloodState(bool flag)
        {
            // This is ignored while the bar is both disabled and hidden. Setting the state it
            // already has does nothing, and showing the bar also moves it into place at once.
            if (!isEnableBlood && !showBlood) return;
            if (showBlood == flag) return;
            hpRoot.SetSmartActive(flag);
            showBlood = flag;
            if (flag)
                RefreshPos();
        }

        public override void SetEnableBlood(bool flag)
        {
            // Only monsters with unit_category_type 4 can change isEnableBlood. For any other type
            // the call is ignored.
            if (config.unit_category_type != 4) return;
            isEnableBlood = flag;
        }

        public override void LessMaxHpShow()
        {
            // The bar is shown when the boss is below max hp, or always when the global
            // showEntityTop switch is on.
            if (isLastShow) return;
            long maxHp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            long hp = entity.GetTotalAttr(BattleDefine.Attr.hp);
            bool flag = hp < maxHp;
            if (BattleDefine.showEntityTop)
                flag = true;
            SetBloodState(flag);
        }

        public override bool WillShowBlood()
        {
            if (entityTrans == null) return false;
            if (!showBlood || !isEnableBlood) return false;
            return true;
        }

        public override void RefreshEntityAndUIPos(VInt3 renderPos, int groupIndex)
        {
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            // Passes the render position and group index along with the instance id, so the
            // container can move the entity and its UI together.
            MonsterEntityTopContainer.UpdateEntityAndUI(npcEntity, instanceId, npcEntity.GetConfigData().base_id, entity.curGrid, renderPos.x, renderPos.y, renderPos.z, offsetY, BattleDefine.isUIOverturn, groupIndex);
        }

        public override void RefreshPos()
        {
            if (!WillShowBlood()) return;
            ManualRefreshPos();
        }

        /// <summary>
        /// Unlike RefreshPos, this skips the WillShowBlood check. The lasting event bound in
        /// OnBindLastingEvent calls it directly.
        /// </summary>
        public override void ManualRefreshPos()
        {
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            MonsterEntityTopContainer.UpdateEntityUI(npcEntity, instanceId, npcEntity.GetConfigData().base_id, entity.curGrid, offsetY, BattleDefine.isUIOverturn);
        }

        public override Vector3 GetUIPos()
        {
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            float x, y;
            MonsterEntityTopContainer.GetEntityUIPos(npcEntity, npcEntity.GetConfigData().base_id, entity.curGrid, BattleDefine.isUIOverturn, out x, out y);
            // The container's 2D point becomes the return value, with z left at 0.
            return new Vector2(x, y);
        }

        /// <summary>
        /// For example, max hp 1000 gives a perSegment of 100 and segment 1, which puts
        /// aryHpImage[1] behind aryHpImage[0] with both bars full. The label reads x10, and nothing
        /// animates until the hp differs.
        /// </summary>
        public override void InitHp()
        {
            if (!showBlood || !isEnableBlood) return;
            float maxHp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            maxhpR = maxHp;
            hpR = maxHp;
            showhpR = maxHp;
            showhpRR = maxHp;
            perSegment = maxHp / maxSegmentCount;        
            currentSegment = 1;

            UIUtils.SetSpriteSameAtlas(imgBossHp1, aryHpImage[currentSegment], false);
            UIUtils.SetSpriteSameAtlas(imgBossHp2, aryHpImage[currentSegment - 1], false);
            transBossHp1.SetSmartActive(true);
            transBossHp1.SetLocalScale(maxScale, maxScale, 1);
            transBossHp2.SetLocalScale(maxScale, maxScale, 1);

            descText.text = ("x" + maxSegmentCount);
            oldRatio = 1;
            nowRatio = 1;
            remainSegmentCount = 0;
            isSegmentUp = false;        
        }

        public override void RefreshHp()
        {
            if ((!showBlood || !isEnableBlood) && !battleProxy.IsSingleGoldDungeon()) return;
            float maxHp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            float hp = entity.GetTotalAttr(BattleDefine.Attr.hp);
            maxhpR = maxHp;       
            hpR = hp;
            perSegment = maxHp / maxSegmentCount;
            // The smallest easing step is one thousandth of max hp, rounded down and never below
            // 1. Max 1000 gives 1 and max 50000 gives 50.
            stepHp = Mathf.Max(1f, Mathf.Floor(maxHp * 0.001f));
            // Only the target is stored here. The displayed values catch up over later Refresh
            // calls.
            LessMaxHpShow();

            if (battleProxy.IsSingleGoldDungeon())
            {
                NotifyEvent("RefreshBossHp", hp, maxHp);
            }
        }

        public override void ChangeShieldValue(float value)
        {
            shieldValue += value;
            isLastShow = true;
        }

        public override void SetOffsetY(float offsetY)
        {
            this.offsetY = offsetY;
        }

        public override void SetFlyTextOffsetY(float offsetY)
        {
            this.flyTextOffsetY = offsetY;
        }

        public override Vector3 GetFlyTextPos()
        {
            Vector3 pos = GetUIPos();
            pos.y += flyTextOffsetY;
            return pos;
        }

        /// <summary>
        /// The hp tracking fields are left as they are here. InitHp resets them the next time
        /// BindEntity runs.
        /// </summary>
        public override void OnReset()
        {
            showBlood = true;
            isEnableBlood = true;
            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0;
            descNode.SetSmartActive(true);
            hpRoot.SetSmartActive(true);
            transBossHp2.SetLocalScale(maxScale, maxScale, 1);
            isLastShow = false;
        }

        public override void ShowDialogue(int textId, int timeout)
        {
            // The dialogue node is looked up on first use and cached. If the prefab has no
            // dialog_node, the call does nothing.
            if (dialogueNode == null)
            {
                var node = Find("dialog_node");
                if (node == null) return;
                dialogueNode = node.GetComponent<RectTransform>();
                dialogueText = node.Find("text").GetComponent<Text>();
            }

            SetBloodState(true);
            dialogueNode.SetSmartActive(true);
            dialogueNode.SetAnchoredPosition(-50, -130);

            PlayerGuideDialogueInfo data = DT.PlayerGuideData.data_get_dialogue[textId];
            dialogueText.text = data.text;

            // Any earlier bubble sequence is destroyed first, so only the newest timeout hides the
            // node.
            StopDialogueAction();
            CSDelayTween delayTween = new CSDelayTween(timeout);
            CSActiveTween activeTween = new CSActiveTween(dialogueNode.gameObject, false);
            dialogueAction = new CSSequenceTween(new CSLeanBase[] { delayTween, activeTween });
            dialogueAction.Play();
        }

        public void StopDialogueAction()
        {
            if (dialogueAction != null)
            {
                dialogueAction.Destroy();
                dialogueAction = null;
            }
        }

        public void PlayHpNumAnim()
        {
            // Restarting stops the previous pop and resets the scale, so repeated calls do not
            // stack the growth.
            StopHpNumAnim();
            if (descNode != null)
            {
                CSScaleTween scaleTween1 = new CSScaleTween(descNode, 1.5f, 0.15f);
                scaleTween1.SetEase(LeanTweenType.easeOutQuad);
                CSScaleTween scaleTween2 = new CSScaleTween(descNode, 1f, 0.2f);
                scaleTween2.SetEase(LeanTweenType.easeInQuad);
                // Two scale tweens on the counter run in sequence, the first easing out and the
                // second easing in.
                hpNumAnim = new CSSequenceTween(new CSLeanBase[] { scaleTween1, scaleTween2 });
                hpNumAnim.Play();
            }
        }

        public void StopHpNumAnim()
        {
            if (descNode != null)
            {
                if (hpNumAnim != null)
                {
                    hpNumAnim.Destroy();
                    hpNumAnim = null;
                }
                // The scale goes back to 1 even when no animation was running, so an interrupted
                // pop never leaves the counter enlarged.
                descNode.SetLocalScale(1, 1, 1);
            }
        }

        public override void Refresh(float delta)
        {
            if (transBossHpDelay == null) return;
            if (battleProxy.IsSingleGoldDungeon()) return;
            
            // Once both displayed values have reached the target, a rise that has just finished
            // (isRelife) pops the counter once.
            if ((hpR == showhpR) && (showhpRR == showhpR))
            {
                if (isRelife)
                {
                    isRelife = false;
                    PlayHpNumAnim();
                }
                return;
            }
            // perSegment is 0 before InitHp or when max hp is 0. Stopping here keeps the scale
            // lines below from dividing by it.
            if (perSegment == 0) return;

            int segment = currentSegment;
            // The segment is the lost fraction times 10, rounded up. For example, max 1000 with
            // showhpR 750 gives 2.5, which rounds to 3. It never goes below 1, so full hp gives 1.
            currentSegment = Mathf.Max(1, Mathf.CeilToInt(((maxhpR - showhpR) / maxhpR) * 10));
            // Sprites change only when the segment changes. The range checks keep both indices
            // inside aryHpImage.
            if (segment != currentSegment)
            {
                // The last segment has nothing behind it, so the next-segment image is hidden and
                // only aryHpImage[9] is shown.
                if (currentSegment == maxSegmentCount)
                {
                    transBossHp1.SetSmartActive(false);
                    UIUtils.SetSpriteSameAtlas(imgBossHp2, aryHpImage[currentSegment - 1], false);
                }
                else
                {
                    transBossHp1.SetSmartActive(true);
                    string name1 = null;
                    // These range checks keep the sprite index inside the table.
                    if (currentSegment >= 0 && (currentSegment + 1) <= aryHpImage.Length)
                    {
                        name1 = aryHpImage[currentSegment];
                    }
                    if (name1 != null)
                        UIUtils.SetSpriteSameAtlas(imgBossHp1, name1, false);
                    string name2 = null;
                    if (currentSegment > 0 && currentSegment <= aryHpImage.Length)
                    {
                        name2 = aryHpImage[currentSegment - 1];
                    }
                    if (name2 != null)
                        UIUtils.SetSpriteSameAtlas(imgBossHp2, name2, false);
                }
            }

            if (showhpR < showhpRR)
            {
                // The trailing bar closes 10% of its gap per call, or stepHp when that is larger,
                // and never drops below showhpR. For example, 1000 against 500 moves to 950.
                float showOffsetR = (showhpRR - showhpR) * 0.1f;
                if (showOffsetR > stepHp)
                {
                    showhpRR = Mathf.Max(showhpRR - showOffsetR, showhpR);
                }
                else
                {
                    showhpRR = Mathf.Max(showhpRR - stepHp, showhpR);
                }
            }
            else
            {
                // When the shown hp is at or above the trailing value, the trailing bar snaps to
                // it instead of easing.
                showhpRR = showhpR;
            }

            if (hpR > showhpR)
            {
                // A rise in hp (for example healing) eases up by the same 10%-or-stepHp rule, is
                // capped at hpR, and marks isRelife so the counter pops once the rise ends.
                isRelife = true;
                float offsetR = (hpR - showhpR) * 0.1f;
                if (offsetR > stepHp)
                {
                    showhpR = Mathf.Min(showhpR + offsetR, hpR);
                }
                else
                {
                    showhpR = Mathf.Min(showhpR + stepHp, hpR);
                }
            }
            else if (hpR < showhpR)
            {
                // When damage interrupts a rise, the counter pops right away and the flag clears.
                if (isRelife)
                {
                    isRelife = false;
                    PlayHpNumAnim();
                }
                float offsetR = (showhpR - hpR) * 0.1f;
                if (offsetR > stepHp)
                {
                    showhpR = Mathf.Max(showhpR - offsetR, hpR);
                }
                else
                {
                    showhpR = Mathf.Max(showhpR - stepHp, hpR);
                }
            }

            // The fraction of the current segment that is left, capped at 1. For example, max 1000
            // with showhpR 750 is segment 3, and (300 - 250) / 100 gives 0.5.
            transBossHp2.SetLocalScale(Mathf.Min((1f * (currentSegment * perSegment - (maxhpR - showhpR))) / perSegment * maxScale, 1f), maxScale, 1);
            // The trailing bar uses the same formula with showhpRR, so it stays at least as wide
            // while it eases down.
            transBossHpDelay.SetLocalScale(Mathf.Min((1f * (currentSegment * perSegment - (maxhpR - showhpRR))) / perSegment * maxScale, 1f), maxScale, 1);

            int transRemain = remainSegmentCount;
            if (transRemain == -1)
            {
                transRemain = maxSegmentCount - currentSegment + 1;
            }
            // Segments left count the current one. For example, segment 3 of 10 leaves 8, and the
            // label is rewritten only when that number changes.
            remainSegmentCount = maxSegmentCount - currentSegment + 1;
            if (transRemain != remainSegmentCount)
            {
                descText.text = ("x" + remainSegmentCount);
            }
        }

        /// <summary>
        /// Built the same way as the hero view. No offset is applied here, because BindEntity sets
        /// it from the config.
        /// </summary>
        public static MonsterEntityBossTopView Create(float offsetY, int groupIndex)
        {
            var parent = MultiPlayer.Instance.GetEntityTopParent(groupIndex);
            MonsterEntityBossTopView view = null;
            if (FastViewPool.Used)
            {
                view = (MonsterEntityBossTopView)FastViewPool.Instance.Pop(PoolKey);
                if (view == null)
                {
                    view = new MonsterEntityBossTopView();
                    view.SetObject(GameObject.Instantiate(BattleDefine.monsterEntityBossTop), true);
                }
            }
            else
            {
                view = (MonsterEntityBossTopView)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);
                if (view == null)
                {
                    view = new MonsterEntityBossTopView();
                }

                // Unity's overloaded equality also counts a destroyed game object as null, so a
                // pooled view whose object is gone gets a fresh instance.
                if (view.gameObject == null)
                {
                    view.SetObject(GameObject.Instantiate(BattleDefine.monsterEntityBossTop), true);
                }
            }
            view.SetParent(parent);
            view.Show(null);
            return view;
        }

        public override void ChangeLastingTimeRatio(float ratio)
        {
        }

        public override void SetLastingTimeActive(bool flag)
        {
        }
    }
}
