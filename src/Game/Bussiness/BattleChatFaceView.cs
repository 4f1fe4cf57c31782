/*
 * Shows in-battle emote faces and chat bubbles on top of a battle view. BattleChatFaceView caches
 * its prefab nodes once in OnCacheObject. The first time OnShow runs it builds the emote panel
 * from the battle chat face table, and on every show it lists only faces that need no item or
 * whose item the player owns. Picking a face sends a common op through the pvp proxy; incoming
 * ShowFace events pop a face over the left or right node, hold it, then clear it.
 * ShowBattleChatMsg routes Lua chat data to one of two BattleChatItem bubbles, which lay out rich
 * text through Lua RichTextTools and play a timed show-and-hide animation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Game.BussinessData;
using Game.Logic;
using LuaInterface;
using Unity.Mathematics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// Owns the emote panel, the two face pop-up nodes and the two chat bubbles. OnCacheObject must
    /// run before OnShow, ShowFace or ShowBattleChatMsg, because those read the nodes and items it
    /// creates.
    /// </summary>
    public class BattleChatFaceView : BaseViewExtend
    {
        /// <summary>
        /// Face ids in the same order as faceItems, so the 1-based index carried by an item's click
        /// maps to faceList[index - 1].
        /// </summary>
        private List<int> faceList = new List<int>();
        private List<Toggle> toogleList = new List<Toggle>();
        private List<GameObject> pageList = new List<GameObject>();
        private float pageWidth = 448;
        
        private int currentPage = 1;
        private Dictionary<int, ChatFaceInfo> faceData;
        
        /// <summary>
        /// Set once the panel items have been instantiated, so later OnShow calls reuse them
        /// instead of creating duplicates.
        /// </summary>
        private bool isInit = false;
        /// <summary>
        /// Tracks whether the emote panel is open; OnFaceControlButtonClick flips it and OnHide
        /// resets it to closed.
        /// </summary>
        private bool isOpenFacePanel = false;

        private TabbedPanel faceTabbed;
        /// <summary>
        /// Pop-up sequences are kept per owner (the local player or the opponent), not per side, so
        /// a new face replaces only the same owner's running sequence.
        /// </summary>
        private CSLeanBase selfFaceShowAnim;
        private CSLeanBase oppFaceShowAnim;
        /// <summary>
        /// True while the local player's face is on screen. It blocks new picks and new own-face
        /// events until the sequence callback clears it, about five seconds later.
        /// </summary>
        private bool isSelfPlaying = false;
        
        private Transform battleFaceNode;
        private Transform chatFaceView;
        private RectTransform chatFaceNode;
        private RectTransform chatFacePanel;
        private Transform scrFace;
        private RectTransform faceContent;
        private Button btnOpenFacePanel;
        private Transform imgClosePanel;

        private RectTransform leftFaceNode;
        private RectTransform rightFaceNode;

        private BattleFaceItem leftChatFaceItem;
        private BattleFaceItem rightChatFaceItem;
        private GameContext ctx = GameContext.GetInstance();
        private List<ItemTab> faceItems = new List<ItemTab>();
        private TimerAction faceTimer;
        
        /// <summary>
        /// Anchored positions as authored in the prefab, captured in OnCacheObject, so
        /// OnAdaptAnomalousScreen can always offset from the originals rather than stacking
        /// offsets.
        /// </summary>
        private Vector2 openFacePanelButtonAnchoredPos;
        private Vector2 chatFacePanelAnchoredPos;
        private Vector2 chatFaceNodeAnchoredPos;
        
        private Vector2 leftFaceNodeAnchoredPos;
        private Vector2 rightFaceNodeAnchoredPos;

        public BattleChatFaceView(BaseView baseView) : base(baseView)
        {
        }

        /// <summary>
        /// Releases the panel items and destroys their instantiated objects, then the face items,
        /// both pop-up sequences and both chat bubbles, before the base teardown.
        /// </summary>
        protected override void __delete()
        {
            if (faceTabbed != null)
            {
                faceTabbed.DeleteMe();
                faceTabbed = null;
            }

            foreach (var tab in faceItems)
            {
                if (tab.faceItem != null)
                {
                    tab.faceItem.DeleteMe();
                    tab.faceItem = null;
                }

                UnityEngine.Object.Destroy(tab.obj);
            }

            if (leftChatFaceItem != null)
            {
                leftChatFaceItem.DeleteMe();
                leftChatFaceItem = null;
            }

            if (rightChatFaceItem != null)
            {
                rightChatFaceItem.DeleteMe();
                rightChatFaceItem = null;
            }

            if (selfFaceShowAnim != null)
            {
                selfFaceShowAnim.Destroy();
                selfFaceShowAnim = null;
            }

            if (oppFaceShowAnim != null)
            {
                oppFaceShowAnim.Destroy();
                oppFaceShowAnim = null;
            }

            if (leftChatItem != null)
            {
                leftChatItem.DeleteMe();
                leftChatItem = null;
            }

            if (rightChatItem != null)
            {
                rightChatItem.DeleteMe();
                rightChatItem = null;
            }

            base.__delete();
        }

        public override void OnCacheObject()
        {
            // The face prefab is parented under the battle run node and starts hidden; OnShow
            // decides whether it becomes visible.
            this.battleFaceNode = this.GetObject("Prefabs/UI/battle/battle_face_node.prefab").transform;
            this.battleFaceNode.SetParent(Find("battle_run_node/face_node"), false);
            battleFaceNode.SetSmartActive(false);

            this.chatFaceView = this.battleFaceNode.Find("chatFaceView");
            this.btnOpenFacePanel = this.battleFaceNode.GetNodeButtonComponent("btnOpenFacePanel");
            this.imgClosePanel = this.btnOpenFacePanel.transform.Find("imgCloseFacePanel");
            btnOpenFacePanel.SetSmartActive(false);
            
            this.chatFacePanel = this.FindRectTransform(battleFaceNode, "chatFaceView/chatFacePanel");
            this.scrFace = this.chatFacePanel.Find("scrFace");
            this.faceContent = (RectTransform) this.scrFace.Find("container");
            this.itemTemplate = this.faceContent.Find("itemTemplate").gameObject;
            
            this.chatFaceNode = this.FindRectTransform(battleFaceNode, "chatFaceView/chatFaceNode");
            this.leftFaceNode = this.FindRectTransform(this.chatFaceNode, "leftFaceNode");
            this.rightFaceNode = this.FindRectTransform(this.chatFaceNode, "rightFaceNode");

            // Baseline positions must be read before OnAdaptAnomalousScreen below moves these
            // nodes; otherwise the offsets would apply twice.
            this.openFacePanelButtonAnchoredPos = this.btnOpenFacePanel.transform.GetComponent<RectTransform>().anchoredPosition;
            this.chatFacePanelAnchoredPos = this.chatFacePanel.anchoredPosition;
            this.chatFaceNodeAnchoredPos = this.chatFaceNode.anchoredPosition;
            
            this.leftFaceNodeAnchoredPos = this.leftFaceNode.anchoredPosition;
            this.rightFaceNodeAnchoredPos = this.rightFaceNode.anchoredPosition;

            this.chatMsgNode = (RectTransform) this.battleFaceNode.Find("chatFaceView/chatMsgNode");

            // The left bubble is built with isLeft true and the right with false, which picks the
            // skin image and slide direction inside BattleChatItem.
            this.leftChatItem = new BattleChatItem((RectTransform) this.chatMsgNode.Find("leftChatItem"), true);
            this.rightChatItem = new BattleChatItem((RectTransform) this.chatMsgNode.Find("rightChatItem"), false);

            this.OnAdaptAnomalousScreen();
        }

        public override void OnBindListener()
        {
            this.btnOpenFacePanel.onClick.AddListener(this.OnFaceControlButtonClick);
        }

        public override void OnBindEvent()
        {
            // Subscribes by handler signature: ShowFace takes a group index and face id, and
            // ShowBattleChatMsg takes a Lua chat table.
            BindEvent<int, int>(ShowFace);

            BindEvent<LuaTable>(ShowBattleChatMsg);
        }

        public override void OnCreate()
        {
        }

        /// <summary>
        /// Hides everything first, so the view stays hidden when it returns early for a
        /// non-cooperative battle or with the face feature off.
        /// </summary>
        public override void OnShow(object args)
        {
            btnOpenFacePanel.SetSmartActive(false);
            chatFaceNode.SetSmartActive(false);
            
            this.battleFaceNode.SetSmartActive(false);
            if (BaseViewExtend.battleProxy.IsCooperate() == false)
            {
                return;
            }

            if (BattleDefine.isEnableBattleChatFace == false)
            {
                return;
            }

            if (isInit == false)
            {
                // Reads table keys 1 through Count and names each copy after its key. That 1-based
                // key is also the argument its click passes to OnFaceItemClicked.
                for (int i = 1; i <= DT.ChatFaceData.data_get_battle_chat_face.Count; i++)
                {
                    var chatFaceInfo = DT.ChatFaceData.data_get_battle_chat_face[i];
                    ItemTab itemTab = new ItemTab();
                    itemTab.config = chatFaceInfo;
                    itemTab.obj = UnityEngine.Object.Instantiate(this.itemTemplate, this.faceContent);
                    itemTab.obj.name = i.ToString();
                    itemTab.transform = (RectTransform) itemTab.obj.transform;
                    itemTab.button = itemTab.transform.GetButtonComponent();
                    itemTab.button.SetClick(this.OnFaceItemClicked, i);
                    itemTab.faceItem = new BattleFaceItem(itemTab.transform);
                    // Panel previews are shown at 0.7 scale with zero offset, and the last
                    // argument is false here, unlike the pop-up in FacePlayControl.
                    itemTab.faceItem.Show(chatFaceInfo.face_id, new Vector2(0,0), 0.7f, false);
                    this.faceItems.Add(itemTab);
                    faceList.Add(chatFaceInfo.face_id);
                }

                isInit = true;
            }
            
            // Counts visible items and stacks them top-down. Item_id 0 means always available; any
            // other id needs a backpack count above zero. Hidden items don't consume a slot.
            var index = 0;
            foreach (var itemTab in faceItems)
            {
                var isActive = false;
                var itemId = itemTab.config.item_id;
                if (itemId == 0)
                {
                    isActive = true;
                }
                else
                {
                    var count = Facade.GetProxy<BackpackProxy>().GetItemCount(itemId);
                    isActive = count > 0;
                }
                
                if (isActive)
                {
                    index += 1;
                    // Visible item n sits at y = -(n - 1) * 80 - 5, so the first three are at -5,
                    // -85 and -165.
                    var sortPos = -(index - 1) * 80 - 5;
                    itemTab.transform.SetAnchoredPositionY(sortPos);
                }
                
                itemTab.obj.SetSmartActive(isActive);
                
            }
            // Content height covers n items of 70 with 10 gaps between them plus 10 padding: three
            // items give 210 + 20 + 10 = 240. With none visible it gives 0 - 10 + 10 = 0.
            var faceHeight = index * 70 + (index-1) *10 + 10;
            faceContent.SetSizeDelta(faceContent.sizeDelta.x, faceHeight);

            btnOpenFacePanel.SetSmartActive(true);
            chatFaceNode.SetSmartActive(true);
            this.battleFaceNode.SetSmartActive(true);
        }

        /// <summary>
        /// Closes the panel and clears the self-playing lock, so a face interrupted by hiding can't
        /// block picks after the next show.
        /// </summary>
        public override void OnHide()
        {
            this.isOpenFacePanel = false;
            this.isSelfPlaying = false;
            if (this.battleFaceNode != null)
            {
                this.battleFaceNode.SetSmartActive(false);
            }

            if (this.chatFacePanel != null)
            {
                this.chatFacePanel.SetSmartActive(isOpenFacePanel);
            }

            if (this.imgClosePanel != null)
            {
                this.imgClosePanel.SetSmartActive(isOpenFacePanel);
            }
            
            if (faceShowAnim != null)
            {
                faceShowAnim.Destroy();
                faceShowAnim = null;
            }
        }

        /// <summary>
        /// Index is the 1-based table key bound at creation. The face is sent as a common op tagged
        /// with the local group index; ShowFace is not called here.
        /// </summary>
        public void OnFaceItemClicked(int index)
        {
            if (isSelfPlaying)
            {
                NoticeManager.Instance.FloatTipsByString(T.TI18N("请等待当前表情结束"));
                return;
            }
            
            var frame = BattleFrameActionData.GetUsePvpFaceData(faceList[index - 1],BaseViewExtend.battlePvpProxy.groupIndex);
            BaseViewExtend.battlePvpProxy.SendMyCommonOp(frame);
            // Against a robot opponent the AI controller is also told of the pick, using the panel
            // index rather than the face id.
            if (BaseViewExtend.battlePvpProxy.isRobot)
            {
                BaseViewExtend.battleAiCtrl.AddUsePvpFace(index);
            }
            
            // Toggles the panel, which closes it after a pick made from the open panel.
            this.OnFaceControlButtonClick();
            
        }

        public void OnFaceControlButtonClick()
        {
            this.isOpenFacePanel = !this.isOpenFacePanel;
            this.chatFacePanel.SetSmartActive(isOpenFacePanel);
            this.imgClosePanel.SetSmartActive(this.isOpenFacePanel);
        }

        /// <summary>
        /// Group index 1 always plays on the left node and any other value on the right. isMe only
        /// decides the self-playing lock and which sequence slot is replaced.
        /// </summary>
        public void ShowFace(int groupIndex, int faceId)
        {
            if (BattleDefine.isEnableBattleChatFace == false)
            {
                return;
            }

            bool isMe = BaseViewExtend.battlePvpProxy.IsMe(groupIndex);
            bool isLeftRole = groupIndex == 1;
            // A repeat of the local player's own face is dropped while one is still showing;
            // opponent faces always replace the current one.
            if (isMe == true && this.isSelfPlaying == true)
            {
                return;
            }

            if (isMe == true)
            {
                this.isSelfPlaying = true;
            }

            if (isLeftRole)
            {
                FacePlayControl(this.leftFaceNode, faceId, isMe, isLeftRole);
            }
            else
            {
                FacePlayControl(this.rightFaceNode, faceId, isMe, isLeftRole);
            }
        }

        /// <summary>
        /// Creates a new face item on the node and deletes any earlier item on the same side. It
        /// then scales the node 0 → 1.2 in 0.1s and → 1 in 0.05s, holds 5 seconds, and a callback
        /// resets scale to 0 and deletes the item.
        /// </summary>
        public void FacePlayControl(Transform faceNode, int faceId, bool isMe, bool isLeft)
        {
            BattleFaceItem chatFaceItem = new BattleFaceItem(faceNode);
            Vector2 offset;
            if (isLeft == true)
            {
                // Left faces are nudged 7 units right and right faces 7 units left, both 3 units
                // up.
                offset = new Vector2(7, 3);
                if (this.leftChatFaceItem != null)
                {
                    this.leftChatFaceItem.DeleteMe();
                    this.leftChatFaceItem = null;
                }
                this.leftChatFaceItem = chatFaceItem;
            }
            else
            {
                offset = new Vector2(-7, 3);
                if (this.rightChatFaceItem != null)
                {
                    this.rightChatFaceItem.DeleteMe();
                    this.rightChatFaceItem = null;
                }
                this.rightChatFaceItem = chatFaceItem;
            }
            chatFaceItem.Show(faceId, offset, 1,true);
            // Scale starts at 0 so the first tween grows the face from nothing into its overshoot.
            faceNode.SetLocalScaleSingle(0);
            CSScaleTween scaleTween1 = new CSScaleTween(faceNode, 1.2f, 0.1f);
            scaleTween1.SetEase(LeanTweenType.easeOutQuart);
            CSScaleTween scaleTween2 = new CSScaleTween(faceNode, 1f, 0.05f);
            scaleTween2.SetEase(LeanTweenType.easeOutQuart);
            CSDelayTween delayTween = new CSDelayTween(5);
            CSCallBackTween callBackTween = new CSCallBackTween(() =>
            {
                // Only the local player's sequence clears the lock, so an opponent face ending
                // never unblocks the local player's picks.
                if (isMe == true)
                {
                    this.isSelfPlaying = false;
                }
                
                faceNode.SetLocalScaleSingle(0);
                chatFaceItem.DeleteMe();
                chatFaceItem = null;
            });
            CSLeanBase anim = new CSSequenceTween(scaleTween1, scaleTween2, delayTween, callBackTween);
            // Destroying the previous sequence of the same owner stops its pending callback, so
            // that callback can't later reset the node scale under the new face.
            if (isMe) 
            {
                if (this.selfFaceShowAnim != null)
                {
                    this.selfFaceShowAnim.Destroy();
                    this.selfFaceShowAnim = null;
                }

                this.selfFaceShowAnim = anim;
            }
            else
            {
                if (this.oppFaceShowAnim != null)
                {
                    this.oppFaceShowAnim.Destroy();
                    this.oppFaceShowAnim = null;
                }

                this.oppFaceShowAnim = anim;
            }
            
            anim.Play();
        }

        private CSLeanBase faceShowAnim;

        private BattleChatItem leftChatItem;
        private BattleChatItem rightChatItem;
        private RectTransform chatMsgNode;
        private GameObject itemTemplate;

        /// <summary>
        /// Decides who sent the message and places the bubble. Any failure reading or showing the
        /// Lua data is logged and swallowed, so a bad message shows nothing.
        /// </summary>
        private void ShowBattleChatMsg(LuaTable chatData)
        {
            try
            {
                // The sender counts as the local player only if role id, platform and zone id all
                // match; the numbers go through ToString because the Lua values arrive as boxed
                // objects.
                bool isMe = Convert.ToInt32(chatData["rid"].ToString()) == RoleManager.Instance.RoleData.id
                            && (string) chatData["platform"] == RoleManager.Instance.RoleData.platform  
                            && Convert.ToInt32(chatData["zone_id"].ToString()) == RoleManager.Instance.RoleData.zone_id;
                // When the local player is group 1, own messages go left and others right;
                // otherwise the sides swap, so each player keeps the side their group plays on.
                bool isLeft = BaseViewExtend.battlePvpProxy.groupIndex == 1;
                if (isLeft)
                {
                    if (isMe)
                    {
                        this.leftChatItem.Show(chatData);
                    }
                    else
                    {
                        this.rightChatItem.Show(chatData);
                    }
                }
                else
                {
                    if (isMe)
                    {
                        this.rightChatItem.Show(chatData);
                    }
                    else
                    {
                        this.leftChatItem.Show(chatData);
                    }
                }
            }
            catch (Exception e)
            {
                PrintUtils.LogErrorFormat("ShowBattleChatMsg", e.Message);
                Debug.LogException(e);
            }
        }

        /// <summary>
        /// Repositions from the stored baselines. On a non-wide screen the button and panel move 28
        /// right and 14 down, and both face nodes drop 64. On a wide screen the button and panel
        /// return to baseline, and the face nodes drop 27 and spread 50 outward.
        /// </summary>
        public void OnAdaptAnomalousScreen()
        {
            if (!BaseUtils.IsWideScreen())
            {
                ((RectTransform) this.btnOpenFacePanel.transform).SetAnchoredPosition(this.openFacePanelButtonAnchoredPos.x + 28, this.openFacePanelButtonAnchoredPos.y - 14);
                this.chatFacePanel.SetAnchoredPosition(this.chatFacePanelAnchoredPos.x + 28, this.chatFacePanelAnchoredPos.y - 14);
                this.leftFaceNode.SetAnchoredPosition(this.leftFaceNodeAnchoredPos.x, this.leftFaceNodeAnchoredPos.y - 64);
                this.rightFaceNode.SetAnchoredPosition(this.rightFaceNodeAnchoredPos.x, this.rightFaceNodeAnchoredPos.y - 64);
                return;
            }

            ((RectTransform) this.btnOpenFacePanel.transform).SetAnchoredPosition(this.openFacePanelButtonAnchoredPos.x, this.openFacePanelButtonAnchoredPos.y);
            this.chatFacePanel.SetAnchoredPosition(this.chatFacePanelAnchoredPos.x, this.chatFacePanelAnchoredPos.y);
            this.leftFaceNode.SetAnchoredPosition(this.leftFaceNodeAnchoredPos.x - 50, this.leftFaceNodeAnchoredPos.y - 27);
            this.rightFaceNode.SetAnchoredPosition(this.rightFaceNodeAnchoredPos.x + 50, this.rightFaceNodeAnchoredPos.y - 27);
        }
    }

    /// <summary>
    /// One speech bubble under a chat node. It owns a Lua rich-text instance for the message, an
    /// icon loader for the frame skin, and the tween sequences that show and hide it.
    /// </summary>
    public class BattleChatItem : BaseClass
    {
        private RectTransform parent;
        private bool isLeft;

        /// <summary>
        /// When true the bubble slides and fades in from its anchor; when false it pops by scaling.
        /// The view always builds its bubbles with false.
        /// </summary>
        private bool isOutside;
        private CanvasGroup canvasGroup;

        private RectTransform bg;
        private Image bgSkinLeft;
        private Image bgSkinRight;
        private RectTransform root;
        private Text template;

        private CSLeanBase talkAnimSeq;
        private CSLeanBase talkAnimOutsideSeq;
        private CSLeanBase talkAnimOutsideShowSeq;
        private CSLeanBase talkAnimOutsideHideSeq;

        public BattleChatItem(RectTransform parent, bool isLeft, bool isOutside = false)
        {
            this.parent = parent;
            this.isLeft = isLeft;
            this.isOutside = isOutside;
            // Zero scale keeps the bubble invisible until a Show call plays its animation.
            this.parent.SetLocalScale(0.0f, 0.0f, 0.0f);
            this.Load();
        }

        /// <summary>
        /// Destroys this bubble's Lua rich-text table, returns every sprite held by the loader, and
        /// stops all running sequences.
        /// </summary>
        protected override void __delete()
        {
            if (this.richText != null)
            {
                richTextDestroyFunc.Call(this.richText);
                this.richText = null;
            }

            this.RemoveSprite(null);
            this.baseIconLoader = null;

            this.StopTalkAnimSeq();
        }

        private BaseIconLoader baseIconLoader;

        private void Load()
        {
            this.canvasGroup = this.parent.GetComponent<CanvasGroup>();

            this.bg = (RectTransform) this.parent.Find("bg");
            this.bgSkinLeft = this.bg.Find("bgSkinLeft").GetComponent<Image>();
            this.bgSkinRight = this.bg.Find("bgSkinRight").GetComponent<Image>();
            this.root = this.parent.Find("root").GetComponent<RectTransform>();
            this.template = this.root.Find("template").GetComponent<Text>();

            // The Lua RichTextTools class is fetched once and kept in a static field for every
            // bubble. Parse is looked up again on each load.
            if (richTextToolsCls == null)
            {
                richTextToolsCls = (LuaTable) this.ctx.LuaState["RichTextTools"];
            }

            richTextParseFunc = richTextToolsCls.GetLuaFunction("Parse");

            // The rich text starts empty and is laid out under root by cloning template; Show
            // refreshes the content later.
            LuaTable rtConfig = this.ctx.LuaState.NewTable();
            rtConfig["content"] = "";
            rtConfig["root"] = this.root;
            rtConfig["template"] = this.template;
            rtConfig["textColorType"] = 1;
            rtConfig["isOverflowEllipsis"] = true;

            this.richText = richTextParseFunc.Invoke<LuaTable, LuaTable>(rtConfig);
            // Destroy and Refresh are stored in static fields shared by all bubbles, and every
            // call passes this bubble's own table first.
            richTextDestroyFunc = richText.GetLuaFunction("Destroy");
            richTextRefreshFunc = richText.GetLuaFunction("Refresh");
        }

        private LuaTable richText;
        private static LuaTable richTextToolsCls;
        private static LuaFunction richTextDestroyFunc;
        private static LuaFunction richTextParseFunc;
        private static LuaFunction richTextRefreshFunc;
        private GameContext ctx = GameContext.GetInstance();

        /// <summary>
        /// Fills the bubble from chatData.msgData.sourceString, applies an optional message frame,
        /// refreshes the rich text, sizes the bubble from the measured text and restarts the
        /// animation.
        /// </summary>
        public void Show(LuaTable chatData)
        {
            string content = (string)((LuaTable)chatData["msgData"])["sourceString"];
            // Any content containing "{team_1" is replaced with a fixed localized line instead of
            // the raw markup.
            if (content.IndexOf("{team_1") > -1)
            {
                content = TI18N.Get("来看看我的阵容吧");
            }

            // Minimum bubble width: 48 without a frame and 134 with one.
            var maxWidth = 48;
            // A missing msg_frame counts as 0, meaning no frame: both skin images hide and the
            // text takes the default color.
            var msgFrame = chatData["msg_frame"] != null ? Convert.ToInt32(chatData["msg_frame"].ToString()) : 0;
            var frameConfig = msgFrame > 0 ? DT.FaceData.data_msg_frame[msgFrame] : null;
            if (msgFrame > 0 && frameConfig == null)
            {
                PrintUtils.LogErrorFormat("msg_frame异常：[{0}]", msgFrame);
            }
            
            if (msgFrame > 0)
            {
                // Only the skin image matching this bubble's side is shown, though both get the
                // same frame icon.
                this.bgSkinLeft.SetSmartActive(this.isLeft);
                this.bgSkinRight.SetSmartActive(!this.isLeft);
                SetSprite(bgSkinLeft,UtilsPath.GetMsgFrameBgPath(frameConfig.icon));
                SetSprite(bgSkinRight,UtilsPath.GetMsgFrameBgPath(frameConfig.icon));
                template.color = ColorHelper.HexToColor(frameConfig.color);
                maxWidth = 134;
            }
            else
            {
                this.bgSkinLeft.SetSmartActive(false);
                this.bgSkinRight.SetSmartActive(false);
                template.color = ColorHelper.HexToColor("3C4458");
            }

            richTextRefreshFunc.Call(this.richText, content);

            float maxWidthNum = Convert.ToSingle(richText["maxWidth"].ToString(), CultureInfo.InvariantCulture);

            // Width is the measured text width plus 42, but never below the minimum. Text 60 wide
            // gives 102 without a frame and 134 with one; height is the measured height plus 30.
            var viewWidth = (float)math.max(maxWidthNum + 42, maxWidth);
            var viewHeight = Convert.ToSingle(richText["maxHeight"].ToString(), CultureInfo.InvariantCulture) + 30;
            this.parent.SetSizeDelta(viewWidth, viewHeight);

            OnShowTalkAnim();
        }

        /// <summary>
        /// Stops every earlier sequence so a new message restarts the timing. Both variants begin
        /// with a 0.4s delay, then show, stay about 6 seconds and hide.
        /// </summary>
        private void OnShowTalkAnim()
        {
            StopTalkAnimSeq();
            var seqs = new List<CSLeanBase>();
            
            CSLeanBase talkSeqTween = new CSDelayTween(0.4f);
            seqs.Add(talkSeqTween);

            if (isOutside)
            {
                // The outside variant starts at full scale on its anchor but fully transparent, so
                // only the slide and fade reveal it.
                this.parent.SetLocalScale(1f, 1f, 1f);
                this.parent.SetAnchoredPositionX(0f);
                this.canvasGroup.alpha = 0f;
                
                // 斜着滑出
                talkSeqTween = new CSCallBackTween(0.4f, ShowTalkOutsideAnim);
                seqs.Add(talkSeqTween);
                
                talkSeqTween = new CSCallBackTween(6f, HideTalkOutsideAnim);
                seqs.Add(talkSeqTween);
                
                this.talkAnimSeq = new CSSequenceTween(seqs.ToArray());
            }
            else
            {
                // The inside variant starts at zero scale, grows to full size in 0.25s, waits 6s,
                // then shrinks back to zero in 0.25s.
                this.parent.SetLocalScale(0f, 0f, 0f);
                seqs.Add(talkSeqTween);
                talkSeqTween = new CSScaleTween(this.parent.transform, 1, 0.25f);
                seqs.Add(talkSeqTween);
                talkSeqTween = new CSDelayTween(6f);
                seqs.Add(talkSeqTween);
                talkSeqTween = new CSScaleTween(this.parent.transform, 0, 0.25f);
                seqs.Add(talkSeqTween);

                this.talkAnimSeq = new CSSequenceTween(seqs.ToArray());
            }
            this.talkAnimSeq.Play();
        }

        /// <summary>
        /// Destroys and clears each of the four possible sequences, so none of them can keep
        /// running on the parent after a restart or deletion.
        /// </summary>
        private void StopTalkAnimSeq()
        {
            if (this.talkAnimSeq != null)
            {
                this.talkAnimSeq.Destroy();
                this.talkAnimSeq = null;
            }
            
            if (this.talkAnimOutsideSeq != null)
            {
                this.talkAnimOutsideSeq.Destroy();
                this.talkAnimOutsideSeq = null;
            }
            
            if (this.talkAnimOutsideShowSeq != null)
            {
                this.talkAnimOutsideShowSeq.Destroy();
                this.talkAnimOutsideShowSeq = null;
            }
            
            if (this.talkAnimOutsideHideSeq != null)
            {
                this.talkAnimOutsideHideSeq.Destroy();
                this.talkAnimOutsideHideSeq = null;
            }
        }

        /// <summary>
        /// In parallel over 0.5s, slides the bubble to x = 59 on the left or -59 on the right and
        /// fades it in. The sequence is kept so StopTalkAnimSeq can cancel it.
        /// </summary>
        private void ShowTalkOutsideAnim()
        {
            var seqs = new List<CSLeanBase>();
            var anchorXTween = new CSMoveAnchorXTween(this.parent, this.isLeft ? 59 : -59, 0.5f);
            anchorXTween.SetEase(LeanTweenType.easeOutQuart);
            seqs.Add(anchorXTween);

            var to = new CSToCanvasGroupAlphaTween(this.canvasGroup, 1.0f, 0.5f);
            to.SetEase(LeanTweenType.easeOutQuart);
            seqs.Add(to);

            this.talkAnimOutsideShowSeq = new CSParallelTween(seqs.ToArray());
            this.talkAnimOutsideShowSeq.Play();
        }

        /// <summary>
        /// Slides the bubble back to x = 0 and fades it out, both over 0.5s, reversing the show
        /// animation.
        /// </summary>
        private void HideTalkOutsideAnim()
        {
            var seqs = new List<CSLeanBase>();
            var anchorXTween = new CSMoveAnchorXTween(this.parent, 0f, 0.5f);
            anchorXTween.SetEase(LeanTweenType.easeOutQuart);
            anchorXTween.Play();

            var toTween = new CSToCanvasGroupAlphaTween(this.canvasGroup, 0f, 0.5f);
            toTween.SetEase(LeanTweenType.easeOutQuart);
            toTween.Play();

            this.talkAnimOutsideHideSeq = new CSParallelTween(seqs.ToArray());
            this.talkAnimOutsideHideSeq.Play();
        }
        
        /// <summary>
        /// Creates the icon loader on first use; the same loader is reused for every later sprite
        /// on this bubble.
        /// </summary>
        private void SetSprite(Image image, string path, string name = null, bool nativeSize = false, bool encrypt = false, int maskIndex = 0)
        {
            if (this.baseIconLoader == null)
            {
                this.baseIconLoader = new BaseIconLoader();
            }

            this.baseIconLoader.setSprite(image, path, name, nativeSize, encrypt, maskIndex);
        }

        /// <summary>
        /// A null image returns every sprite the loader holds; a specific image returns only that
        /// one. Without a loader there is nothing to release.
        /// </summary>
        private void RemoveSprite(Image image)
        {
            if (baseIconLoader == null)
            {
                return;
            }

            if (image != null)
            {
                this.baseIconLoader.pushIconLoader(image);
            }
            else
            {
                this.baseIconLoader.pushAllIconLoader();
            }
        }
    }
}
