/*
 * Shows an elite monster's overhead hp bar split into maxSegmentCount equal segments, each drawn
 * with a sprite from aryHpImage, plus a delay bar trailing behind hp loss and a label giving the
 * segments left. BindEntity caches the entity and config, sets offsets from hp_offset, keeps the
 * bar visible and calls InitHp to fill everything to max hp. RefreshHp only records new target
 * values. Each Refresh call then eases the shown and delayed values toward them, swaps sprites
 * when the segment changes and rescales the bars. Placement goes through MonsterEntityTopContainer
 * under the handle from Attach, and ShowDialogue adds a timed speech bubble.
 */
namespace Game.Bussiness
{
    using Game.BussinessData;
    using Game.Logic;
    using LitJson;
    using Spine;
    using Spine.Unity;
    using System;
    using System.Linq;
    using Unity.Mathematics;
    using UnityEngine;
    using UnityEngine.UI;

    public class MonsterEntityEliteTopView : BaseMonsterEntityTopView
    {
        private const string PoolKey = "monster_entity_elite_top";

        //UI Element
        Transform hpRoot;
        Transform normalHpNode;       //普通怪血条
        Text descText;
        Image imgBossHp1;
        Image imgBossHp2;
        Image imgBossHpDelay;       //血条
        Transform transBossHp1;
        Transform transBossHp2;
        Transform transBossHpDelay;

        Transform descNode;
        RectTransform dialogueNode;
        Text dialogueText;

        CSLeanBase dialogueAction;

        CSLeanBase hpNumAnim;
        //===============

        //是否显示血量
        bool showBlood;
        //是否允许显示血量
        bool isEnableBlood = true;

        public float lastFlyTime = 0;
        //帧数相关
        int lastFrame = 0;
        float frameFlyCount = 0;

        bool isLastShow = false;

        int instanceId = 0;

        int renderHeightOffset;

        BattleBaseEntity entity;
        Transform entityTrans;
        EntityData entityData;

        Vector3 curPos;

        /// <summary>
        /// maxhpR and hpR hold the latest max and target hp. showhpR is the hp the bar currently
        /// displays and eases toward hpR, and showhpRR is the trailing delay-bar value that follows
        /// showhpR down.
        /// </summary>
        float maxhpR = 0f;
        float hpR = 0f;
        float showhpR = 0f;
        float showhpRR = 0f;
        /// <summary>
        /// Hp covered by one bar segment, max hp divided by maxSegmentCount; 1000 max hp gives 100.
        /// </summary>
        float perSegment = 0.0f;
        int maxSegmentCount = 10;                             //最大分段数
        /// <summary>
        /// One-based index of the segment being drained, counted from full hp.
        /// </summary>
        int currentSegment = 0;
        float oldRatio = 1;
        float nowRatio = 1;
        bool isSegmentUp = false;
        /// <summary>
        /// Set while the shown hp is rising; when rising stops, Refresh clears it and pulses the
        /// remaining-segment label.
        /// </summary>
        bool isRelife = false;
        float stepHp;                                          //不同排位的每帧增加/减少的血量

        float maxScale = 1;

        /// <summary>
        /// -1 means no count has been computed yet. InitHp sets 0 instead, so the first Refresh
        /// after binding sees a change and writes the label.
        /// </summary>
        int remainSegmentCount = -1;

        /// <summary>
        /// Read at currentSegment for img_hp1 and at currentSegment - 1 for img_hp2, and img_hp1's
        /// index is only read below maxSegmentCount. The ten entries therefore cover segments 1 to
        /// 10, and a larger maxSegmentCount needs more entries.
        /// </summary>
        string[] aryHpImage = new string[] {
            "battle_single_33", "battle_single_32", "battle_single_31",
            "battle_single_33", "battle_single_32", "battle_single_31",
            "battle_single_33", "battle_single_32", "battle_single_31",
            "battle_single_30" };

        int offsetShowX = 120;
        int offsetShowY = 180;
        public MonsterEntityEliteTopView()
        {
            this.poolKey = PoolKey;
            offsetY = 0;

            showBlood = true;
            isEnableBlood = true;

            lastFrame = 0;
            frameFlyCount = 0;

            shieldValue = 0;
            isLastShow = false;

            maxhpR = 0f;
            hpR = 0f;
            showhpR = 0f;
            showhpRR = 0f;
            perSegment = 0.0f;
            maxSegmentCount = 10;
            currentSegment = 0;

            oldRatio = 1.0f;
            nowRatio = 1.0f;
            isSegmentUp = false;
            isRelife = false;

            this.remainSegmentCount = -1;
        }

        protected override void __delete()
        {
            entity = null;
            entityTrans = null;
            entityData = null;

            base.__delete();
        }
        protected override void OnCacheObject()
        {
            hpRoot = Find("hp_node");
            normalHpNode = Find("hp_node/normal_hp_node");
            descText = CustomUnityUtils.FindTextComponent(this.hpRoot, "desc");
            imgBossHp1 = CustomUnityUtils.GetNodeImageComponent(this.transform, "hp_node/normal_hp_node/img_hp1");
            imgBossHp2 = CustomUnityUtils.GetNodeImageComponent(this.transform, "hp_node/normal_hp_node/img_hp2");
            imgBossHpDelay = CustomUnityUtils.GetNodeImageComponent(this.transform, "hp_node/normal_hp_node/img_hp_delay");
            transBossHp1 = imgBossHp1.transform;
            transBossHp2 = imgBossHp2.transform;
            transBossHpDelay = imgBossHpDelay.transform;
            descNode = hpRoot.Find("desc");
            maxScale = 1;
            // Uses Attach, and the handle it returns is what both position updates pass to the
            // container.
            instanceId = MonsterEntityTopContainer.Attach(this.gameObject);
        }

        protected override void OnCreate()
        {
           
        }

        protected override void OnHide()
        {
            // Tweens are stopped so they do not keep running on a hidden view; StopHpNumAnim also
            // puts the label back to scale 1.
            StopHpNumAnim();
            StopDialogueAction();
            if (dialogueNode != null)
            {
                dialogueNode.SetSmartActive(false);
            }
        }

        public override void BindEntity(BattleBaseEntity entity)
        {
            this.entity = entity;
            this.entityTrans = entity.transform;
            this.entityData = entity.entityData;

            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            this.config = npcEntity.GetConfigData();

            if (Game.Logic.DebugUtils.IS_DEBUG)
            {
                this.gameObject.name = entity.entityData.id.ToString();
            }

            renderHeightOffset = this.config.render_height_offset;

            // Unlike the debug and dummy views, the full hp_offset is used. isLastShow is set so
            // LessMaxHpShow never hides the bar for this binding.
            SetOffsetY(config.hp_offset);
            flyTextOffsetY = config.hp_offset
                             + battleConfigProxy.Get_BattleData_data_const(105).GetArrayInt()[0];
            isLastShow = true;

            normalHpNode.SetSmartActive(true);
            SetBloodState(true);
            // As the first sibling it is drawn before, and so under, the other children of the
            // same parent.
            transform.SetAsFirstSibling();

            // InitHp returns early unless showBlood and isEnableBlood are both true, which the
            // constructor and OnReset set before binding.
            InitHp();
        }

        public override void SetDescActive(bool flag)
        {
        }

        public override void SetBloodState(bool flag)
        {
            if (!isEnableBlood && !showBlood)
            {
                return;
            }

            if (showBlood == flag)
            {
                return;
            }

            // Unlike the debug view, hiding here deactivates hp_node as well as clearing the flag.
            hpRoot.SetSmartActive(flag);
            this.showBlood = flag;
            if (flag)
            {
                RefreshPos();
            }
        }
        public override void SetEnableBlood(bool flag)
        {
            // Only a unit_category_type of 3 lets the enable flag change; for any other type blood
            // stays enabled.
            if (config.unit_category_type != 3)
            {
                return;
            }
            this.isEnableBlood = flag;
        }
        //血量低于最大血量才会显示血条
        public override void LessMaxHpShow()
        {
            if (isLastShow)
            {
                return;
            }

           // Total hp below total max hp shows the bar, e.g. 900 of 1000; after BindEntity has set
           // isLastShow, the check above returns first.
           long max_hp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
           bool flag = entity.GetTotalAttr(BattleDefine.Attr.hp) < max_hp;

            //debug状态下，强行显示
            if (BattleDefine.showEntityTop)
            {
                flag = true;
            }

            SetBloodState(flag);
        }

        public override bool WillShowBlood()
        {
            if (this.entityTrans == null)
            {
                return false;
            }

            if (showBlood == false || !isEnableBlood)
            {
                return false;
            }

            return true;
        }

        public override void RefreshEntityAndUIPos(VInt3 renderPos, int groupIndex)
        {
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            MonsterEntityTopContainer.UpdateEntityAndUI(
                npcEntity,
                instanceId,
                npcEntity.GetConfigData().base_id,
                entity.curGrid,
                renderPos.x,
                renderPos.y,
                renderPos.z,
                this.offsetY,
                BattleDefine.isUIOverturn,
                groupIndex);
        }

        protected override void OnBindLastingEvent()
        {
            // ManualRefreshPos is passed, so events raised through BindLastingEvent reposition the
            // view without the WillShowBlood check.
            BindLastingEvent(ManualRefreshPos);
        }

        public override void RefreshPos()
        {
            if (!WillShowBlood())
            {
                return;
            }

            ManualRefreshPos();
        }

        public override void ManualRefreshPos()
        {
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            MonsterEntityTopContainer.UpdateEntityUI(
                npcEntity,
                instanceId,
                npcEntity.GetConfigData().base_id,
                entity.curGrid,
                this.offsetY,
                BattleDefine.isUIOverturn);
        }
        public override Vector3 GetUIPos()
        {
            BattleNpcEntity npcEntity = (BattleNpcEntity)entity;
            float outX, outY;
            MonsterEntityTopContainer.GetEntityUIPos(npcEntity, npcEntity.GetConfigData().base_id, entity.curGrid, BattleDefine.isUIOverturn, out outX, out outY);
            return new Vector2(outX, outY);
        }
        //------------------血条显示相关

        //初始化血量
        public override void InitHp()
        {
            if (!showBlood || !isEnableBlood)
            {
                return;
            }

            // Starts every value at full hp, so no animation plays until RefreshHp lowers hpR.
            float max_hp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);

            maxhpR = max_hp;
            hpR = max_hp;
            showhpR = max_hp;
            showhpRR = max_hp;

            // With 1000 max hp, perSegment is 100 and segment 1 is current. img_hp1 gets
            // aryHpImage[1], img_hp2 gets aryHpImage[0], and the label reads x10.
            perSegment = max_hp / maxSegmentCount;
            currentSegment = 1;

            UIUtils.SetSpriteSameAtlas(imgBossHp1, aryHpImage[currentSegment], false);
            UIUtils.SetSpriteSameAtlas(imgBossHp2, aryHpImage[currentSegment - 1], false);
            transBossHp1.SetSmartActive(true);

            transBossHp1.SetLocalScale(maxScale, maxScale, 1);
            transBossHp2.SetLocalScale(maxScale, maxScale, 1);
            descText.text = "x" + maxSegmentCount.ToString();
            oldRatio = 1;
            nowRatio = 1;
            remainSegmentCount = 0;
            isSegmentUp = false;
        }
        /** 刷新 */
        public override void RefreshHp()
        {
            if (!showBlood || !isEnableBlood)
            {
                return;
            }

            // Only the targets are updated here; Refresh moves the displayed bars toward them over
            // later calls.
            float max_hp = entity.GetTotalAttr(BattleDefine.Attr.max_hp);
            float hp = entity.GetTotalAttr(BattleDefine.Attr.hp);
            maxhpR = max_hp;
            hpR = hp;
            perSegment = max_hp / maxSegmentCount;

            // Minimum step per Refresh call is one thousandth of max hp, floored, and at least 1.
            // Example: 1000 max hp gives 1, and 250000 gives 250.
            stepHp = Mathf.Max(1, Mathf.Floor(max_hp * 0.001f));

            LessMaxHpShow();
         }

        public override void ChangeShieldValue(float value)
        {
            shieldValue = shieldValue + value;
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
            Vector3 uiPos = GetUIPos();
            uiPos.y = uiPos.y + flyTextOffsetY;
            return uiPos;
        }
        public override void OnReset()
        {
            // Hp animation state is left alone, since the next BindEntity calls InitHp and
            // overwrites it.
            showBlood = true;
            isEnableBlood = true;

            lastFrame = 0;
            frameFlyCount = 0;

            shieldValue = 0f;

            hpRoot.SetSmartActive(true);

            transBossHp2.SetLocalScale(maxScale, maxScale, 1);

            isLastShow = false;
        }

        public override void ShowDialogue(int textId, int timeout)
        {
            // The dialog node is looked up once and cached; without one the call does nothing.
            if (dialogueNode == null)
            {
                Transform temp = Find("dialog_node");
                if (temp == null)
                {
                    return;
                }

                dialogueNode = temp.GetComponent<RectTransform>();
                dialogueText = temp.Find("text").GetComponent<Text>();
            }

            // Forces the bar visible so the bubble appears with it.
            SetBloodState(true);

            dialogueNode.SetSmartActive(true);
            dialogueNode.SetAnchoredPosition(-50, -130);

            PlayerGuideDialogueInfo talkInfo = DT.PlayerGuideData.data_get_dialogue[textId];
            dialogueText.text = talkInfo.text;

            // Destroying the previous sequence first means a new line restarts the hide timer
            // instead of the old one hiding it early.
            StopDialogueAction();

            // The sequence waits for timeout and then deactivates the dialog node.
            var waitTween = new CSDelayTween(timeout);
            var activeTween = new CSActiveTween(dialogueNode.gameObject, false);
            this.dialogueAction = new CSSequenceTween(
                waitTween,
                activeTween
            );
            this.dialogueAction.Play();
        }

        public void StopDialogueAction()
        {
            if (this.dialogueAction != null)
            {
                this.dialogueAction.Destroy();
                this.dialogueAction = null;
            }
        }

        public void PlayHpNumAnim()
        {
            StopHpNumAnim();

            if (descNode != null)
            {
                // The label swells to 1.5 over 0.15 and settles back to 1 over 0.2.
                CSScaleTween tween1 = new CSScaleTween(descNode, 1.5f, 0.15f);
                tween1.SetEase(LeanTweenType.easeOutQuad);
                CSScaleTween tween2 = new CSScaleTween(descNode, 1f, 0.2f);
                tween2.SetEase(LeanTweenType.easeInQuad);
                this.hpNumAnim = new CSSequenceTween(tween1, tween2);
                this.hpNumAnim.Play();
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

                // Resetting scale keeps an interrupted pulse from leaving the label enlarged.
                descNode.SetLocalScale(1, 1, 1);
            }
        }

        public override void Refresh(float delta)
        {
            if (transBossHpDelay == null)
            {
                return;
            }

            // Settled: the target, shown and delayed values agree. A heal that just finished still
            // gets its label pulse here.
            if (hpR == showhpR && showhpRR == showhpR)
            {
                if (isRelife)
                {
                    isRelife = false;
                    PlayHpNumAnim();
                }

                return;
            }
            // Guards the divisions below when neither InitHp nor RefreshHp has set a segment size,
            // or when max hp is 0.
            if (perSegment == 0)
            {
                return;
            }


            int lastSegment = currentSegment;
            // Example: max 1000 and shown 650 give ceil(350 / 1000 * 10) = 4; at full hp the
            // result is 0, raised to 1.
            currentSegment = Mathf.Max(1, Mathf.CeilToInt(((maxhpR - showhpR) / maxhpR) * maxSegmentCount));
            if (lastSegment != currentSegment)
            {
                // On the last segment there is no next layer, so img_hp1 is hidden and only
                // img_hp2 is drawn.
                if (currentSegment == maxSegmentCount)
                {
                    transBossHp1.SetSmartActive(false);
                    UIUtils.SetSpriteSameAtlas(imgBossHp2, aryHpImage[currentSegment - 1], false);
                }
                else
                {
                    transBossHp1.SetSmartActive(true);
                    UIUtils.SetSpriteSameAtlas(imgBossHp1, aryHpImage[currentSegment], false);
                    UIUtils.SetSpriteSameAtlas(imgBossHp2, aryHpImage[currentSegment - 1], false);
                }
            }

            float ratio1;
            float ratio2;

            if (showhpR < showhpRR)
            {
                // The delay bar trails by 10% of the gap or stepHp, whichever is larger, and never
                // drops below showhpR. Example: a gap of 200 with stepHp 1 moves it 20.
                float delayHp = (showhpRR - showhpR) * 0.1f;
                if (delayHp > stepHp)
                {
                    showhpRR = Mathf.Max(showhpRR - delayHp, showhpR);
                }
                else
                {
                    showhpRR = Mathf.Max(showhpRR - stepHp, showhpR);
                }
            }
            else
            {
                // When shown hp rises, the delay bar jumps straight to it.
                showhpRR = showhpR;
            }

            if (hpR > showhpR)
            {
                //需要播放增加的动画
                isRelife = true;
                // Healing eases up the same way, by 10% of the gap or stepHp, capped at hpR.
                float addHp = (hpR - showhpR) * 0.1f;
                if (addHp > stepHp)
                {
                    showhpR = Mathf.Min(showhpR + addHp, hpR);
                }
                else
                {
                    showhpR = Mathf.Min(showhpR + stepHp, hpR);
                }
            }
            else if (hpR < showhpR)
            {
                // Damage arriving after a heal ends the heal and pulses the label once.
                if (isRelife)
                {
                    isRelife = false;
                    PlayHpNumAnim();
                }

                float subHp = (showhpR - hpR) * 0.1f;
                if (subHp > stepHp)
                {
                    showhpR = Mathf.Max(showhpR - subHp, hpR);
                }
                else
                {
                    showhpR = Mathf.Max(showhpR - stepHp, hpR);
                }
            }

            // Fraction of the current segment still filled. Example: segment 4, perSegment 100,
            // max 1000 and shown 650 give (400 - 350) / 100 = 0.5, and the scale caps it at 1.
            ratio1 = ((currentSegment * perSegment) - (maxhpR - showhpR)) / (perSegment);       //血条长度（x轴）相对与原始长度的比例
            transBossHp2.SetLocalScale(Mathf.Min(ratio1 * maxScale, 1), maxScale, 1);

            // Same formula with the delayed value, so the delay bar is at least as long as
            // img_hp2; a delayed 700 gives 1.0.
            ratio2 = ((currentSegment * perSegment) - (maxhpR - this.showhpRR)) / (perSegment);    //掉血时当前段血条的长度（x轴）修正
            transBossHpDelay.SetLocalScale(Mathf.Min(ratio2 * maxScale, 1), maxScale, 1);


            //根据现在的血段计算剩余的段数
            int lastRemainSegmentCount = remainSegmentCount;

            if(lastRemainSegmentCount == -1)
            {
                // Falls back to the current count so the label is not rewritten when no previous
                // count exists.
                lastRemainSegmentCount = maxSegmentCount - currentSegment + 1;
            }

            // Example: segment 4 of 10 leaves 7 segments, shown as x7; the label is rewritten only
            // when the count changes.
            remainSegmentCount = maxSegmentCount - currentSegment + 1;

            if(lastRemainSegmentCount != remainSegmentCount)
            {
                descText.text = "x" + remainSegmentCount.ToString();
            }
        }
        /// <summary>
        /// Unlike the debug view, a fresh fast-pool instance always gets the elite prefab, and
        /// every result is parented under the group's entity-top parent and shown. On the
        /// PoolManager path the prefab is re-instantiated whenever the pooled GameObject tests
        /// false, which for UnityEngine.Object includes destroyed objects.
        /// </summary>
        public static MonsterEntityEliteTopView Create(float offsetY, int groupIndex)
        {
            var entityTopParent = MultiPlayer.Instance.GetEntityTopParent(groupIndex);
            MonsterEntityEliteTopView newObj = null;
            if (FastViewPool.Used)
            {
                newObj = (MonsterEntityEliteTopView)FastViewPool.Instance.Pop(PoolKey);
                if (newObj == null)
                {
                    newObj = new MonsterEntityEliteTopView();
                    newObj.SetObject(UnityEngine.Object.Instantiate(BattleDefine.monsterEntityEliteTop), true);
                }
            }
            else
            {
                newObj = (MonsterEntityEliteTopView)PoolManager.Instance.Pop(PoolDefine.PoolType.base_view, PoolKey);

                if (newObj == null)
                {
                    newObj = new MonsterEntityEliteTopView();
                }

                //! 池对象上的GameObject被destroy了，尝试重新创建,这样子会在非池上生成，不会对池对象造成影响
                if (!newObj.gameObject)
                {
                    newObj.SetObject(UnityEngine.Object.Instantiate(BattleDefine.monsterEntityEliteTop), true);
                }
            }
            newObj.SetParent(entityTopParent);
            newObj.Show();

            return newObj;
        }

        public override void ChangeLastingTimeRatio(float ratio) { }

        public override void SetLastingTimeActive(bool flag) { }
    }
}
