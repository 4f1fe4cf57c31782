/*
 * Shows a label above a monster on the main-UI stand screen, with the current chapter and level
 * name, the chapter's first-clear buff icon and up to three buff icons from the level's events.
 * Create pops a pooled view or builds one, and OnCacheObject caches the child nodes and wires
 * their clicks. BindEntity then fills everything from config tables for the current chapter and
 * starts a short fade-in tween chosen by the monster's kind. The view follows the entity in two
 * ways: RefreshEntityAndUIPos offsets the entity's pose and places it, and ManualRefreshPos
 * projects the entity into UI space.
 */
namespace Game.Bussiness
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Game.BussinessData;
    using Game.Logic;
    using LuaInterface;

    public class MonsterEntityMainuiStandTopView : BaseMonsterEntityTopView
    {
        /// <summary>
        /// References for one of the three buff slots under buff_node. It also holds the event
        /// config last shown in that slot, which ShowBuffItemTips reads.
        /// </summary>
        private class BuffItem
        {
            public RectTransform transform;
            public GameObject obj;
            public CanvasGroup canvasGroup;
            public Image imgIcon;
            public Button button;
            public LevelEventInfo eventConfig;
        }

        //表格配置
        //                      item1  item2  item3
        private static Dictionary<int, int[]> dicBuffNumItemPosData = new Dictionary<int, int[]>
        {
            {0, new int[] {0, 0, 0}},
            {1, new int[] {0, 0, 0}},
            {2, new int[] {-35, 35, 0}},
            {3, new int[] {-70, 0, 70}},
        };

        private const string PoolKey = "monster_entity_mianui_stand_top";

        /// <summary>
        /// Mirrors whether the whole view is shown; SetBloodState compares against it, so it must
        /// stay in step with the object's active state.
        /// </summary>
        private bool showBlood;
        private bool isEnableBlood;
        /// <summary>
        /// Taken from config in BindEntity and added to the pose offset in RefreshEntityAndUIPos.
        /// </summary>
        private int renderHeightOffset;

        private float maxScale = 1.0f;

        public float lastFlyTime;
        private int lastFrame;
        private float frameFlyCount;
        private bool isLastShow;
        private int instanceId;

        private int offsetShowY = -15;

        #region ui
        private BattleBaseEntity entity;
        private Transform entityTrans;
        private EntityData entityData;

        private Transform hpRoot;
        private Text descText;
        private SpriteRenderer imgNormalHp;
        private Transform descNode;

        private CSLeanBase animText;

        private Text lblBossDesc;
        private Image imgBossBuff;
        private CanvasGroup bossBuffCanvasGroup;
        private Button btnBossBuff;

        private Text lblEliteDesc;
        private Image imgEliteBuff;
        private CanvasGroup eliteBuffCanvasGroup;
        private Button btnEliteBuff;

        private RectTransform buffNode;
        private CanvasGroup buffNodeCanvasGroup;
        private List<BuffItem> aryBuffItems = new List<BuffItem>();

        private Vector3 curPos;
        #endregion

        /// <summary>
        /// Horizontal offset added in ManualRefreshPos; nothing in this class changes it from 0.
        /// </summary>
        private int offsetShowX = 0;

        /// <summary>
        /// Cached in the constructor and read by CheckMissionFirstClearBuff.
        /// </summary>
        private DungeonProxy dungeonProxy;

        #region main
        public MonsterEntityMainuiStandTopView()
        {
            this.poolKey = PoolKey;
            offsetY = 0;

            showBlood = true;
            isEnableBlood = true;

            lastFrame = 0;
            frameFlyCount = 0;
            shieldValue = 0;
            isLastShow = false;

            if (dungeonProxy == null)
            {
                dungeonProxy = Facade.GetProxy<DungeonProxy>();
            }
        }

        /// <summary>
        /// Drops the entity references and destroys any running fade tween before the base
        /// teardown.
        /// </summary>
        protected override void __delete()
        {
            entity = null;
            entityTrans = null;
            entityData = null;
            RemoveAnim();

            base.__delete();
        }

        protected override void OnCacheObject()
        {
            // Both labels and both first-clear icons are looked up by path under this view's root.
            // Each icon is a child of its label named img_mission_buff and carries an Image, a
            // CanvasGroup and a Button.
            lblBossDesc = CustomUnityUtils.FindTextComponent(transform, "lbl_boss_desc");
            imgBossBuff = CustomUnityUtils.GetNodeImageComponent(transform, "lbl_boss_desc/img_mission_buff");
            bossBuffCanvasGroup = CustomUnityUtils.GetNodeCanvasGroupComponent(transform, "lbl_boss_desc/img_mission_buff");
            btnBossBuff = CustomUnityUtils.GetNodeButtonComponent(transform, "lbl_boss_desc/img_mission_buff");


            lblEliteDesc = CustomUnityUtils.FindTextComponent(transform, "lbl_elite_desc");
            imgEliteBuff = CustomUnityUtils.GetNodeImageComponent(transform, "lbl_elite_desc/img_mission_buff");
            eliteBuffCanvasGroup = CustomUnityUtils.GetNodeCanvasGroupComponent(transform, "lbl_elite_desc/img_mission_buff");
            btnEliteBuff = CustomUnityUtils.GetNodeButtonComponent(transform, "lbl_elite_desc/img_mission_buff");


            // The labels stay active from here on; BindEntity shows or hides them only through
            // alpha.
            lblEliteDesc.SetSmartActive(true);
            lblBossDesc.SetSmartActive(true);

            buffNode = transform.Find("buff_node") as RectTransform;
            buffNodeCanvasGroup = buffNode.GetComponent<CanvasGroup>();

            // Slots are found by name, item1 to item3. The click passes the 0-based index (i - 1),
            // so ShowBuffItemTips can index aryBuffItems directly.
            for (int i = 1; i <= 3; i++)
            {
                BuffItem tmp = new BuffItem();
                tmp.transform = buffNode.Find("item" + i) as RectTransform;
                tmp.obj = tmp.transform.gameObject;
                tmp.canvasGroup = tmp.transform.GetComponent<CanvasGroup>();
                tmp.imgIcon = CustomUnityUtils.GetNodeImageComponent(tmp.transform, "img_icon");

                tmp.button = CustomUnityUtils.GetButtonComponent(tmp.transform);
                tmp.button.SetClick(this.ShowBuffItemTips, i - 1);

                aryBuffItems.Add(tmp);
            }
        }

        protected override void OnCreate()
        {
        }

        protected override void OnBindListener()
        {
            this.btnBossBuff.onClick.AddListener(this.OnShowMissionDetailClicked);
            this.btnEliteBuff.onClick.AddListener(this.OnShowMissionDetailClicked);
        }
        #endregion

        #region listener
        protected override void OnHide()
        {
        }
        #endregion

        #region entity
        /// <summary>
        /// Must run after OnCacheObject, because it uses the cached labels, icons and buff slots.
        /// </summary>
        public override void BindEntity(BattleBaseEntity entity)
        {
            this.entity = entity;
            this.entityTrans = entity.transform;
            this.entityData = entity.entityData;

            // The cast assumes the bound entity is a BattleNpcEntity; any other type throws
            // InvalidCastException.
            BattleNpcEntity npc = (BattleNpcEntity)entity;
            this.config = npc.GetConfigData();

            if (DebugUtils.IS_DEBUG)
            {
                this.gameObject.name = entity.entityData.id.ToString();
            }

            this.renderHeightOffset = config.render_height_offset;
            SetOffsetY(0);

            // Acts only if showBlood was false; a new view, or one after OnReset, already has it
            // true.
            SetBloodState(true);

            // offsetShowY starts from -15 on every bind, and small monsters sit a further 40 lower.
            offsetShowY = -15;
            if (FindEntityUtils.IsSmallMonster(entity))
            {
                offsetShowY -= 40;
            }

            // Destroys a tween left from a previous bind before a new one is built.
            RemoveAnim();
            int chapterId = Facade.GetCtrl<MainUICtrl>().GetCurrentChapterId();

            var missionMap = DT.MissionData.data_mission_data_by_chapter;
            // The chapter's mission is keyed by Define.ConfigKey(chapterId, 1). Its mission_id
            // then keys the level table, and the assert reports a missing level.
            MissionInfo missionCfg = missionMap[Define.ConfigKey(chapterId, 1).ToString()];

            LevelInfo levelConfig;
            AssertExUtils.IsTrue(DT.LevelData.data_level_data.TryGetValue(missionCfg.mission_id, out levelConfig),
                "无法通过[chapterId:{0}][missionId:{1}]找到LevelData", chapterId, missionCfg.mission_id);

            string leveltxt = chapterId + "." + levelConfig.level_name;

            // From the first value of the hp_debuff_chapter_1 const onward, the first-clear icons
            // show while the chapter is not yet first-cleared and hide once it is. Below that
            // value they keep their current state. GetMissionText repeats this check through
            // dungeonProxy.
            var hpDebuffConst = DT.ArenaData.data_const["hp_debuff_chapter_1"];
            var hpDebuffChapter1 = hpDebuffConst.GetArrayArrayInt();

            if (chapterId >= hpDebuffChapter1[0][0])
            {
                bool bFirstClear = Facade.GetProxy<DungeonProxy>().GetChapterFirstClear(chapterId);
                imgBossBuff.SetSmartActive(!bFirstClear);
                imgEliteBuff.SetSmartActive(!bFirstClear);
            }


            UpdateBuffItems(levelConfig);

            // Only one of the three branches runs: boss, elite, or other. Each zeroes both labels
            // and both icon groups, then after a delay fades one label and its icon to full alpha
            // together. PlayAnimComplete then destroys the tween. The boss branch uses the boss
            // label, and the others use the elite label.
            if (FindEntityUtils.IsBoss(entity))
            {
                lblBossDesc.text = GetMissionText();

                lblEliteDesc.alpha = 0;
                lblBossDesc.alpha = 0;
                bossBuffCanvasGroup.alpha = 0;
                eliteBuffCanvasGroup.alpha = 0;
                var delay = new CSDelayTween(0.15f);
                var toText = new CSToTextAlphaTween(lblBossDesc, 1, 0.1f);
                var toCanvas = new CSToCanvasGroupAlphaTween(bossBuffCanvasGroup, 1, 0.1f);
                var para = new CSParallelTween(toText, toCanvas);
                animText = new CSSequenceTween(delay, para);
                animText.SetComplete(PlayAnimComplete);
                animText.Play();
                return;
            }

            if (FindEntityUtils.IsElite(entity))
            {
                lblEliteDesc.text = GetMissionText();
                lblEliteDesc.alpha = 0;
                lblBossDesc.alpha = 0;
                bossBuffCanvasGroup.alpha = 0;
                eliteBuffCanvasGroup.alpha = 0;
                var delay = new CSDelayTween(0.15f);
                var toText = new CSToTextAlphaTween(lblEliteDesc, 1, 0.1f);
                var toCanvas = new CSToCanvasGroupAlphaTween(eliteBuffCanvasGroup, 1, 0.1f);
                var para = new CSParallelTween(toText, toCanvas);
                animText = new CSSequenceTween(delay, para);
                animText.SetComplete(PlayAnimComplete);
                animText.Play();
                return;
            }

            lblEliteDesc.text = GetMissionText();
            lblEliteDesc.alpha = 0;
            lblBossDesc.alpha = 0;
            bossBuffCanvasGroup.alpha = 0;
            eliteBuffCanvasGroup.alpha = 0;
            // Monsters that are neither boss nor elite use the elite label and icon, with a longer
            // delay (0.20 s) and a slower text fade (0.15 s).
            var delay1 = new CSDelayTween(0.20f);
            var toText1 = new CSToTextAlphaTween(lblEliteDesc, 1, 0.15f);
            var toCanvas1 = new CSToCanvasGroupAlphaTween(eliteBuffCanvasGroup, 1, 0.1f);
            var para1 = new CSParallelTween(toText1, toCanvas1);
            animText = new CSSequenceTween(delay1, para1);
            animText.SetComplete(PlayAnimComplete);
            animText.Play();
        }

        /// <summary>
        /// Builds "chapter.level name"; for example, chapter 3 with level name "A" gives "3.A". As
        /// a side effect it refreshes the first-clear icons.
        /// </summary>
        private string GetMissionText()
        {
            int chapterId = Facade.GetCtrl<MainUICtrl>().GetCurrentChapterId();
            var missionMap = DT.MissionData.data_mission_data_by_chapter;
            MissionInfo missionCfg = missionMap[Define.ConfigKey(chapterId, 1).ToString()];
            LevelInfo levelConfig = DT.LevelData.data_level_data[missionCfg.mission_id];

            AssertExUtils.IsTrue(levelConfig != null, "无法通过[chapterId:%s][missionId:%s]找到LevelData",
                chapterId, missionCfg.mission_id);

            CheckMissionFirstClearBuff(chapterId);

            return chapterId + "." + levelConfig.level_name;
        }

        /// <summary>
        /// Same rule as in BindEntity, but the threshold comes from
        /// dungeonProxy.GetHpDebuffChapter1()[0].
        /// </summary>
        private void CheckMissionFirstClearBuff(int chapterId)
        {
            var hpDebuffConst = dungeonProxy.GetHpDebuffChapter1();
            if (chapterId >= hpDebuffConst[0])
            {
                bool bFirstClear = Facade.GetProxy<DungeonProxy>().GetChapterFirstClear(chapterId);
                imgBossBuff.SetSmartActive(!bFirstClear);
                imgEliteBuff.SetSmartActive(!bFirstClear);
            }
        }

        /// <summary>
        /// Tween completion callback; destroys the finished tween so animText is null again.
        /// </summary>
        private void PlayAnimComplete(object obj = null)
        {
            RemoveAnim();
        }

        private void RemoveAnim()
        {
            if (animText != null)
            {
                animText.Destroy();
                animText = null;
            }
        }

        public override void SetDescActive(bool flag)
        {
        }

        /// <summary>
        /// Hides or shows the whole view, not just a bar. Repeating the current state does nothing,
        /// and showing snaps the view to the entity at once.
        /// </summary>
        public override void SetBloodState(bool flag)
        {
            if (this.showBlood == flag) return;

            this.showBlood = flag;

            transform.SetSmartActive(flag);
            if (flag) RefreshPos();
        }

        public override void SetEnableBlood(bool flag)
        {
            isEnableBlood = flag;
        }

        public override void LessMaxHpShow()
        {
        }

        /// <summary>
        /// Depends only on whether an entity is bound; the showBlood and isEnableBlood flags are
        /// not consulted here.
        /// </summary>
        public override bool WillShowBlood()
        {
            if (entityTrans == null) return false;

            return true;
        }

        public override void RefreshEntityAndUIPos(VInt3 renderPos, int groupIndex)
        {
            // The other side is group 1, and cooperative battles use the other-side values
            // whatever the group.
            bool isInOtherSide = battlePvpProxy.groupIndex == 1;
            if (BaseView.battleProxy.IsCooperate())
            {
                isInOtherSide = true;
            }

            float range = 100;
            float unit = -1;

            if (isInOtherSide)
            {
                unit = 1;
                range = 32;
            }

            float offsetScale = 0.2f;
            // y = unit*range*0.2 - z*0.0004*unit, then -10 + renderHeightOffset. For example, on
            // the own side with z 5000: -20 + 2 - 10 = -28; on the other side: 6.4 - 2 - 10 =
            // -5.6, each plus the offset.
            float y = unit * range * offsetScale - renderPos.z * 0.002f * unit * offsetScale;
            y -= 10;
            y += renderHeightOffset;
            entity.SetTposeOffsetPos(null, y, null);

            // Render coordinates are scaled by 0.001 to give the entity's local position.
            entityTrans.SetLocalPosition(renderPos.x * 0.001f, renderPos.y * 0.001f, renderPos.z * 0.001f);

            RefreshPos();
        }

        public override void RefreshPos()
        {
            if (!WillShowBlood()) return;

            ManualRefreshPos();
        }

        /// <summary>
        /// Adds the fixed offsets to the projected point. For example, a small monster ends up 55
        /// below it (-15 - 40) and 0 across.
        /// </summary>
        public override void ManualRefreshPos()
        {
            curPos = GetUIPos();
            curPos.x += offsetShowX;
            curPos.y += offsetShowY;

            transform.SetLocalPosition(curPos.x, curPos.y, 0);
        }

        public override Vector3 GetUIPos()
        {
            Vector3 pos = this.entityTrans.position;
            return BaseUtils.WorldToUIPoint(BattleDefine.entityCamera, pos);
        }

        public override void InitHp()
        {
            if (this.showBlood && this.isEnableBlood)
            {
            }
        }

        public override void RefreshHp()
        {
            if (this.showBlood == false || this.isEnableBlood == false) return;
        }

        public override void ChangeShieldValue(float value)
        {
        }

        public override void SetOffsetY(float offsetY)
        {
            this.offsetY = offsetY;
        }

        public override void SetFlyTextOffsetY(float offsetY)
        {
            this.flyTextOffsetY = offsetY;
        }

        /// <summary>
        /// Fly text uses the plain projected point plus flyTextOffsetY, without offsetShowX or
        /// offsetShowY.
        /// </summary>
        public override Vector3 GetFlyTextPos()
        {
            var pos = this.GetUIPos();
            pos.y += this.flyTextOffsetY;
            return pos;
        }

        /*
         * 重置状态
         */

        public override void OnReset()
        {
            // Only the two flags are reset here; the offsets and the tween are set again by the
            // next BindEntity.
            this.showBlood = true;
            this.isEnableBlood = true;
        }
        #endregion


        #region event
        //显示关卡详细信息
        public void OnShowMissionDetailClicked()
        {
            Facade.GetCtrl<MainUICtrl>().OnClickBossOrElite();
        }

        /// <summary>
        /// Fills the three slots in order from the level's career event ids, giving each one its
        /// icon, its event config and its x position.
        /// </summary>
        private void UpdateBuffItems(LevelInfo levelConfig)
        {
            var aryEventIds = BattleUtils.GetLevelCareerEventIds(levelConfig);
            // Only counts 0 to 3 have a row in dicBuffNumItemPosData. Each row gives the slots'
            // anchored x: 2 events place item1 at -35 and item2 at 35; 3 events place them at -70,
            // 0 and 70; 1 event places item1 at 0.
            var aryPosData = dicBuffNumItemPosData[aryEventIds.Count];
            for (int i = 0; i < aryBuffItems.Count; i++)
            {
                var buffItem = aryBuffItems[i];
                // Slots past the event count, or with id 0, are hidden; a hidden slot keeps its
                // previous eventConfig.
                int eventId = aryEventIds.Count > i ? aryEventIds[i] : 0;
                if (eventId != 0)
                {
                    LevelEventInfo eventConfig = DT.LevelEventData.data_event_data[eventId];
                    SetSprite(buffItem.imgIcon, $"Textures/Icon/Single/coop_buff_icon/{eventConfig.icon}.png");
                    buffItem.eventConfig = eventConfig;
                    buffItem.transform.SetAnchoredPositionX(aryPosData[i]);
                    buffItem.obj.SetSmartActive(true);
                }
                else
                {
                    buffItem.obj.SetSmartActive(false);
                }
            }
        }

        /// <summary>
        /// Does nothing for a slot that was never filled. Otherwise it builds a Lua table holding
        /// the event name, the slot's world position, a local offset 140 below it and layout
        /// settings, and passes it to TipsManager.ShowText.
        /// </summary>
        private void ShowBuffItemTips(int index)
        {
            var buffItem = aryBuffItems[index];
            LevelEventInfo eventConfig = buffItem.eventConfig;
            if (eventConfig == null) return;

            LuaTable data = GameContext.GetInstance().LuaState.NewTable();
            data["desc"] = DT.GetLevelEventName(eventConfig.id);
            data["pos"] = buffItem.transform.position;

            LuaTable offset = GameContext.GetInstance().LuaState.NewTable();
            offset["x"] = 0;
            offset["y"] = -140;
            offset["z"] = 0;

            data["offsetLocalPos"] = offset;
            data["height"] = 10;
            data["isPreferByText"] = true;
            data["lineSpacing"] = 1.2f;

            TipsManager.Instance.ShowText(data);
        }

        /*
         *根据传进来的参数，生成一个EntityTop
         *重用:
         *   1：如果缓冲池中不为空。返回
         *   2：如果为空，创建一个
         */
        public static MonsterEntityMainuiStandTopView Create(float offsetY, int groupIndex)
        {
            // Reuses a pooled view if FastViewPool has one, otherwise builds a new one, and
            // instantiates the prefab only when the view has no object. offsetY and groupIndex are
            // not read, and every view goes under the same entityTopParent.
            MonsterEntityMainuiStandTopView view = (MonsterEntityMainuiStandTopView)FastViewPool.Instance.Pop(PoolKey);
            if (view == null)
            {
                view = new MonsterEntityMainuiStandTopView();
            }
            if (view.gameObject == null)
            {
                view.SetObject(Object.Instantiate(BattleDefine.mainMiniPanel.monsterEntityStandTopObject));
            }

            view.SetParent(BattleDefine.mainMiniPanel.entityTopParent);
            view.Show();

            return view;
        }

        public override void SetLastingTimeActive(bool flag)
        {
        }

        public override void ChangeLastingTimeRatio(float ratio)
        {
        }
        #endregion
    }
}
