/*
 * Drives the top HUD of single-player tower battles. OnCacheObject looks up every node under the
 * tower node and builds three buff slots, OnBindListener and OnBindEvent wire buttons and battle
 * events, and OnCreate fills three description labels from a Lua helper. OnShow sets isTower from
 * the battle proxy: outside tower mode it hides the whole tower node and stops there, so every
 * event handler and OnHide become no-ops. In tower mode it sets the title, speed-up state and buff
 * slots and creates the highest-record effect. OnHide and __delete undo this by releasing effect
 * loaders and closing the boss view.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Game.BussinessData;
using Game.Logic;
using LuaInterface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Bussiness
{
    public class TowerBufferItem
    {
        public Button button;
        public Image imgIcon;
        public RectTransform transform;
        public GameObject obj;
        public LevelEventInfo eventConfig;
        /// <summary>
        /// Only ShowBuffItemsAnim reads this, and OnCacheObject assigns it when the slot is built.
        /// </summary>
        public CanvasGroup canvasGroup;
        /// <summary>
        /// Null until the slot's entrance animation first reaches its effect step; that step
        /// creates it, and later replays only switch it back on instead of creating another.
        /// </summary>
        public UIEffectLoader effectLoader;
    }
    
    /// <summary>
    /// One section of a larger battle view; the base class supplies the shared proxies, controllers
    /// and speed-up helpers used below.
    /// </summary>
    public class BattleTowerView : BattleBaseSingleViewExtend
    {
        private Button btnSpeedup;
        private Image imgSpeedup;
        private Text lblSpeedup;
        private RectTransform towerNode;
        private RectTransform topNode;
        private RectTransform buffNode;
        /// <summary>
        /// Set by OnShow and cleared by OnHide; while false, RefreshLife, RefreshRoundCountDown,
        /// UpdateMonsterSpeedUpTipsNode and OnHide all return at once.
        /// </summary>
        private bool isTower = false;
        
        private Button btnPause;
        private Text lblTime;
        private Text lblTitle;

        private RectTransform buffTipsNode;
        private Text lblBuffTipsText;
        private Button btnCloseBuffTips;

        private List<TowerBufferItem> aryBuffItems;
        /// <summary>
        /// The combined tween from the latest ShowBuffItemsAnim call, kept so the next call can
        /// destroy it before starting a new one and runs never overlap.
        /// </summary>
        private CSLeanBase buffItemAnimation;
        
        private GameContext ctx = GameContext.GetInstance();
        /// <summary>
        /// Indexed by how many buff slots are shown; each row holds the anchored X of slots 0, 1
        /// and 2.
        /// </summary>
        private float[][] dicBuffNumItemPosData;

        
        private RectTransform highestRecord;
        private RectTransform monsterSpeedUpTipsNode;
        /// <summary>
        /// Captured once at cache time so OnShow can put the tips node back at its authored Y on
        /// every show.
        /// </summary>
        private Vector3 monsterSpeedUpTipsNodePos;
        private Button btnHideFlyText;
        private Image imgHideFlyTextBg;

        private Button btnDesc;
        private RectTransform descNode;
        private Text lblDesc1;
        private Text lblDesc2;
        private Text lblDesc3;
        private Button btnBoss;
        private RectTransform winTips;
        /// <summary>
        /// Created on every OnShow and deleted by ClearEffect from both OnHide and __delete.
        /// </summary>
        private UIEffectLoader highestRecordEffectLoader;
        /// <summary>
        /// Created lazily by UpdateMonsterSpeedUpTipsNode and deleted only in OnHide.
        /// </summary>
        private UIEffectLoader speedUpLoader;
        
        public BattleTowerView(BaseView baseView) : base(baseView)
        {
            // Rows 0 and 1 are all zeros, so one buff sits centred; with two buffs they sit at
            // -30.5 and 30.5, and with three at -61, 0 and 61.
            dicBuffNumItemPosData = new float[4][];
            dicBuffNumItemPosData[0] = new float[] { 0.0f, 0.0f, 0.0f };
            dicBuffNumItemPosData[1] = new float[] { 0.0f, 0.0f, 0.0f };
            dicBuffNumItemPosData[2] = new float[] { -30.5f, 30.5f, 0.0f };
            dicBuffNumItemPosData[3] = new float[] { -61f, 0.0f, 61f };
        }
        
        protected override void __delete()
        {
            //region custom code start
            ClearEffect();
            //region custom code end
            
            base.__delete();
        }
        
        /// <summary>
        /// Every path must exist in the prefab; the RectTransform casts and component lookups have
        /// no fallback.
        /// </summary>
        public override void OnCacheObject()
        {
            //region custom code start
            towerNode = FindRectTransform("battle_base_node/type_node/tower_node");
            topNode = (RectTransform)towerNode.Find("top");
            lblTitle = CustomUnityUtils.GetNodeTextComponent(topNode, "lbl_title");

            
            buffNode = (RectTransform)topNode.Find("buff_node");
            aryBuffItems = new List<TowerBufferItem>();
            // Slots are named item1 to item3, but the click argument is i - 1, the zero-based
            // index into aryBuffItems that ShowBuffItemTips reads.
            for (int i = 1; i <= 3; i++)
            {
                TowerBufferItem buffItem = new TowerBufferItem();
                buffItem.transform = (RectTransform)buffNode.Find("item" + i);
                buffItem.obj = buffItem.transform.gameObject;
                buffItem.canvasGroup = buffItem.obj.GetComponent<CanvasGroup>();
                buffItem.imgIcon = CustomUnityUtils.GetNodeImageComponent(buffItem.transform, "img_icon");
                buffItem.button = CustomUnityUtils.GetButtonComponent(buffItem.transform);
                buffItem.button.SetClick(ShowBuffItemTips, i - 1);
                aryBuffItems.Add(buffItem);
            }

            
            buffTipsNode = (RectTransform)topNode.Find("buff_tips_node");
            lblBuffTipsText = CustomUnityUtils.GetNodeTextComponent(buffTipsNode, "content/text");
            btnCloseBuffTips = CustomUnityUtils.GetNodeButtonComponent(buffTipsNode, "btn_close");

            
            highestRecord = (RectTransform)topNode.Find("highest_record");
            monsterSpeedUpTipsNode = (RectTransform)topNode.Find("monster_speed_up_tips_node");
            monsterSpeedUpTipsNodePos = monsterSpeedUpTipsNode.anchoredPosition;
            btnPause = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_pause");
            lblTime = CustomUnityUtils.GetNodeTextComponent(topNode, "btn_pause/lbl_time");
            btnSpeedup = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_speedup");
            imgSpeedup = CustomUnityUtils.GetNodeImageComponent(topNode, "btn_speedup/bg");
            lblSpeedup = CustomUnityUtils.GetNodeTextComponent(topNode, "btn_speedup/lbl_text");
            btnHideFlyText = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_hide_fly_text");
            imgHideFlyTextBg = CustomUnityUtils.GetNodeImageComponent(topNode, "btn_hide_fly_text/bg");
            btnDesc = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_desc");
            descNode = (RectTransform)towerNode.Find("desc_node");
            lblDesc1 = CustomUnityUtils.GetNodeTextComponent(descNode, "lbl_desc1");
            lblDesc2 = CustomUnityUtils.GetNodeTextComponent(descNode, "lbl_desc2");
            lblDesc3 = CustomUnityUtils.GetNodeTextComponent(descNode, "lbl_desc3");
            btnBoss = CustomUnityUtils.GetNodeButtonComponent(topNode, "btn_boss");
            winTips = (RectTransform)towerNode.Find("win_tips");

            //region custom code end
        }

        public override void OnBindListener()
        {
            //region custom code start
            btnCloseBuffTips.SetClick(OnCloseBuffTipsClicked);

            btnPause.SetClick(OnPauseClicked);

            btnSpeedup.SetClick(OnSpeedUpClicked);

            btnHideFlyText.SetClick(OnHideFlyTextClicked);

            // The same handler serves both sides: btnDesc opens the panel with true, and a Button
            // on descNode itself closes it with false.
            btnDesc.SetClick(ChangeDescActive, true);
            btnBoss.SetClick(ShowBossNode);
            descNode.GetComponent<Button>().SetClick(ChangeDescActive, false);
            //region custom code end
        }

        public override void OnBindEvent()
        {
            //region custom code start
            BindEvent(RefreshLife);
            BindEvent<int>(RefreshRoundCountDown);
            BindEvent<bool, long>(UpdateMonsterSpeedUpTipsNode);
            //region custom code end
        }

        /// <summary>
        /// Calls BattleHelper.GetTowerDataConst("desc") in Lua, takes its first return value as a
        /// table, and turns each element into a string, with a null element becoming an empty
        /// string.
        /// </summary>
        public override void OnCreate()
        {
            //region custom code start
            List<string> arys = new List<string>();
            LuaTable tab = ctx.LuaState.GetTable("BattleHelper");
            if (tab != null)
            {
                LuaFunction func = tab.GetLuaFunction("GetTowerDataConst");
                if (func != null)
                {
                    LuaTable temp = (LuaTable)func.Invoke<string, LuaTable>("desc").ToArray()[0];
                    object[] valArys = temp.ToArray();
                    for (int i = 0; i < valArys.Length; i++)
                    {
                        arys.Add(Convert.ToString(valArys[i] ?? ""));
                    }
                }
            }

            // Needs at least three entries; the list is empty when the Lua table or function is
            // not found.
            lblDesc1.text = arys[0];
            lblDesc2.text = arys[1];
            lblDesc3.text = arys[2];
            //region custom code end
        }

        public override void OnShow(object args)
        {
            //region custom code start
            isTower = battleProxy.IsSingleTower();
            // Leaves isTower false, so the tower HUD stays hidden and the bound handlers do
            // nothing.
            if (!isTower)
            {
                towerNode.SetSmartActive(false);
                return;
            }
            
            // The localized format string takes the tower controller's level index as its only
            // argument.
            lblTitle.text = String.Format(T.TI18N("第{0}关"), battleTowerCtrl.levelIndex);
            
            MultiPlayer.Instance.SetCurrentSideGroupIndex(battlePvpProxy.groupIndex);

            OnInitSpeedUp();
            SetDefualtSpeedUp();
            UpdateBuffItems();
            // Only Y is restored, so the tips node returns to its cached height.
            CustomUnityUtils.SetAnchoredPositionY(monsterSpeedUpTipsNode, monsterSpeedUpTipsNodePos.y);
            // Uses the same sprite mapping as OnHideFlyTextClicked, so the icon matches the global
            // flag left over from earlier battles.
            imgHideFlyTextBg.SetSpriteSameAtlas(BattleDefine.isHideFlyText ? "battle_16" : "battle_15");
            btnSpeedup.SetSmartActive(true);
            highestRecord.SetSmartActive(false);
            monsterSpeedUpTipsNode.SetSmartActive(false);
            btnBoss.SetSmartActive(false);
            towerNode.SetSmartActive(true);
            highestRecordEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam(){effectId = 410525, parent = highestRecord, sortingOrder = 13}); 
            

            //region custom code end
        }

        /// <summary>
        /// Runs only after a tower-mode OnShow; the order resets speed-up, clears the flag, then
        /// releases effects and closes the boss view.
        /// </summary>
        public override void OnHide()
        {
            //region custom code start
            if (!isTower)
            {
                return;
            }
            
            OnResetSpeedUp();
            isTower = false;
            ClearEffect();
            ViewManager.Instance.CloseView("BattleTowerBossView");
            
            if (speedUpLoader != null)
            {
                speedUpLoader.DeleteMe();
                speedUpLoader = null;
            }
            //region custom code end
        }

        /// <summary>
        /// Clears the field after deleting, so calling it from both OnHide and __delete is
        /// harmless.
        /// </summary>
        private void ClearEffect()
        {
            if (highestRecordEffectLoader != null)
            {
                highestRecordEffectLoader.DeleteMe();
                highestRecordEffectLoader = null;
            }
        }
        
        //region custom code start
        
        public void UpdateBuffItems()
        {
            //只有一个，所以加在前面
            List<int> ids = new List<int>();
            // Takes only the first level-config event in the open range 82000 to 83000, so it
            // always fills slot 0.
            LevelInfo config = battleProxy.config;
            for (int i = 0; i < config.event_list.Length; i++)
            {
                int eventId = config.event_list[i];
                if (eventId > 82000 && eventId < 83000)
                {
                    ids.Add(eventId);
                    break;
                }
            }

            //多个，所以加在后面
            List<ScEventInfo> events = battleProxy.enterData.events;
            // Adds every entered event in the open range 80000 to 81000, after the config event.
            for (int i = 0; i < events.Count; i++)
            {
                int eventId = events[i].event_id;
                if (eventId > 80000 && eventId < 81000)
                {
                    ids.Add(eventId);
                }
            }
            
            // Example: one config event plus two entered events gives a count of 3, so the slots
            // get X positions -61, 0 and 61.
            float[] datas = dicBuffNumItemPosData[ids.Count];

            for (int i = 0; i < aryBuffItems.Count; i++)
            {
                TowerBufferItem buffItem = aryBuffItems[i];
                // Slots past the id count are hidden; ids past the third one get no slot.
                if (ids.Count > i)
                {
                    int id = ids[i];
                    // The indexer needs every collected id to exist in the level event table.
                    LevelEventInfo eventInfo = DT.LevelEventData.data_event_data[id];
                    SetSprite(buffItem.imgIcon, string.Format("Textures/Icon/Single/coop_buff_icon/{0}.png", eventInfo.icon)); 
                    buffItem.eventConfig = eventInfo;
                    // Only X is set; Y stays as laid out in the prefab.
                    buffItem.transform.SetAnchoredPositionX(datas[i]);
                    buffItem.obj.SetSmartActive(true);
                }
                else
                {
                    buffItem.obj.SetSmartActive(false);
                }
            }
        }

        public void ShowBuffItemsAnim(int index)
        {
            // Destroying the previous run first stops two sequences from driving the same
            // transforms at once.
            if (buffItemAnimation != null)
            {
                buffItemAnimation.Destroy();
                buffItemAnimation = null;
            }

            List<CSLeanBase> lstAnim = new List<CSLeanBase>();
            //加载动画
            
            for (int i = 0; i < aryBuffItems.Count; i++)
            {
                TowerBufferItem eachItem = aryBuffItems[i];
                // Tested before the slot is hidden below, so only slots that UpdateBuffItems made
                // visible get animated.
                if (eachItem.obj.activeSelf)
                {
                    // Resets scale, visibility, alpha and effect so a replay starts from the same
                    // state as the first run.
                    eachItem.transform.SetLocalScaleSingle(1f);
                    eachItem.obj.SetSmartActive(false);
                    eachItem.canvasGroup.alpha = 0f;
                    if (eachItem.effectLoader != null)
                    {
                        eachItem.effectLoader.SetActive(false);
                    }

                    // Slots start 0.2 s apart: slot 0 at 0.3 s, slot 1 at 0.5 s and slot 2 at 0.7
                    // s.
                    float delay = (i - 1) * 0.2f + 0.5f;
                    float scaleMax = 3.5f;

                    // After the delay the slot appears at 3.5x and then settles through 0.85, 1.1
                    // and 0.95 to 1, which takes 0.4667 s in all.
                    CSDelayTween shrinkDelayTween = new CSDelayTween(delay);
                    CSCallBackTween onShrinkStartCallBack = new CSCallBackTween(() =>
                    {
                        eachItem.obj.SetSmartActive(true);
                        eachItem.transform.SetLocalScaleSingle(scaleMax);
                    });
                    CSScaleTween shrinkTween = new CSScaleTween(eachItem.transform, 0.85f, 0.1667f);
                    CSScaleTween expandTween = new CSScaleTween(eachItem.transform, 1.1f, 0.1f);
                    CSScaleTween shrinkSmallTween = new CSScaleTween(eachItem.transform, 0.95f, 0.1f);
                    CSScaleTween expandBackTween = new CSScaleTween(eachItem.transform, 1f, 0.1f);
                    CSSequenceTween scaleTween = new CSSequenceTween(shrinkDelayTween, onShrinkStartCallBack, shrinkTween, expandTween,
                        shrinkSmallTween, expandBackTween);

                    
                    // Fades in over 0.1333 s with the same delay, so opacity reaches full while
                    // the first shrink is still running.
                    CSDelayTween alphaStartDelayTween = new CSDelayTween(delay);
                    CSToCanvasGroupAlphaTween alphaTween = new CSToCanvasGroupAlphaTween(eachItem.canvasGroup, 1f, 0.1333f);
                    CSSequenceTween alphaSequenceTween = new CSSequenceTween(alphaStartDelayTween, alphaTween);
                    
                    //加载
                    CSDelayTween onShowEffectDelayTween = new CSDelayTween(delay + 0.17f);

                    // Fires 0.17 s after the slot appears, near the end of the first shrink.
                    CSCallBackTween onShowEffectStartCallBack = new CSCallBackTween(() =>
                    {
                        if (eachItem.effectLoader != null)
                        {
                            eachItem.effectLoader.SetActive(true);
                        }
                        else
                        {
                            eachItem.effectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam(){effectId = 410472, parent = eachItem.transform, sortingOrder = 11});
                        }
                    });
                    CSSequenceTween effectTween = new CSSequenceTween(onShowEffectDelayTween, onShowEffectStartCallBack);
                    
                    
                    CSParallelTween oneTween = new CSParallelTween(scaleTween, alphaSequenceTween, effectTween);
                    lstAnim.Add(oneTween);
                }
            } 
           
            buffItemAnimation = new CSParallelTween(lstAnim.ToArray());
            buffItemAnimation.Play();
        }

        /// <summary>
        /// The index comes from the slot's click binding; a slot that never got an event config
        /// opens no tips.
        /// </summary>
        private void ShowBuffItemTips(int index)
        {
            LevelEventInfo eventConfig = aryBuffItems[index].eventConfig;
            if (eventConfig == null)
            {
                return;
            }

            lblBuffTipsText.text = eventConfig.desc;
            buffTipsNode.SetSmartActive(true);
        }

        private void OnCloseBuffTipsClicked()
        {
            buffTipsNode.SetSmartActive(false);
        }

        private void RefreshLife()
        {
            if (!isTower)
            {
                return;
            }
            NotifyEvent("SetMainLife");
        }

        private void RefreshRoundCountDown(int secTime)
        {
            if (!isTower)
            {
                return;
            }
            
            // The label shows the lockstep controller's accumulated milliseconds, not the pushed
            // argument; for example 125900 ms becomes 125.9 s and is cast to 125.
            float allSeconds = battleLockStepCtrl.GetAccumulatedTime() / 1000f;
            lblTime.text = TimeTools.GetBattleMinuteSecondTime((long)allSeconds);
        }

        private void OnPauseClicked()
        {
            NotifyEvent("ShowPauseView");
        }

        /// <summary>
        /// The base SwitchSpeedUp moves to the next speed and updates this view's label and
        /// background.
        /// </summary>
        private void OnSpeedUpClicked()
        {
            SwitchSpeedUp(lblSpeedup, imgSpeedup);
            if (DebugUtils.IS_DEBUG)
                PrintUtils.LogColorFormat("OnSpeedUpClicked,isAllowSpeedUp15x:{0},isAllowSpeedUp20x:{1},gameSpeed:{2}", isAllowSpeedUp15x, isAllowSpeedUp20x, gameSpeed);
            
        }

        private void SetDefualtSpeedUp()
        {
            SetDefualtSpeedUpInner(true, lblSpeedup, imgSpeedup);
        }
        
        /// <summary>
        /// Supplies the key under which the base class stores the speed-up choice; this override
        /// returns the tower-specific string.
        /// </summary>
        protected override String GetLocalSpeedUpKey()
        {
            return "_localTowerSpeedUpKey";
        }

        private void OnHideFlyTextClicked()
        {
            // The flag is a static on BattleDefine, so the choice stays in effect for later
            // battles and other views that read it.
            BattleDefine.isHideFlyText = !BattleDefine.isHideFlyText;
            imgHideFlyTextBg.SetSpriteSameAtlas(BattleDefine.isHideFlyText ? "battle_16" : "battle_15");
        }

        private void ChangeDescActive(bool flag)
        {
            descNode.SetSmartActive(flag);
        }
        /// <summary>
        /// Passes towerNode as the parent; OnHide closes this view by name.
        /// </summary>
        private void ShowBossNode()
        {
            ViewManager.Instance.OpenView("BattleTowerBossView", new Dictionary<string, object>()
            {
                ["parent"] = towerNode,
            });
        }

        /// <summary>
        /// The effect loader is created only on the first true flag; hiding the node keeps the
        /// loader, and OnHide deletes it.
        /// </summary>
        private void UpdateMonsterSpeedUpTipsNode(bool flag, long time)
        {
            if (!isTower)
            {
                return;
            }
            
            monsterSpeedUpTipsNode.SetSmartActive(flag);
            if (flag && speedUpLoader == null)
            {
                speedUpLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam(){effectId = 410287, parent = monsterSpeedUpTipsNode.Find("bg"), sortingOrder = 11, addRectTransform = true});
            }
        }
        //region custom code end
    }
}
