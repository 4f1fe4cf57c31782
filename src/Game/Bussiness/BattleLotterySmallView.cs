/*
 * Plays the small battle slot-machine popup. A bound event delivers the lottery result, the rogue
 * entries and a category pool to ShowSmallLottery. That method fills four rolling slots and
 * schedules their tweens, reveals the reward cards, and queues the final reward effect and sound.
 * Every tween it starts goes into aryAnims, so RemoveAnims can cancel the whole sequence at once.
 * A click on the mask either jumps to the end state through StopImmediate or, once the animation
 * window has passed, plays the out animation and then calls CloseLotteryView on a short timer.
 * HideLotteryView puts every slot, card, effect and sound back to idle, and both closing and
 * OnHide use it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;
using Game.BussinessData;
using static Game.BussinessData.DT;
using Game.Logic;

namespace Game.Bussiness
{

	/// <summary>
	/// View extension that owns the lottery node under the battle UI; it only reacts to the bound
	/// lottery event and to clicks on the mask.
	/// </summary>
	public class BattleLotterySmallView : BaseViewExtend
	{
		public BattleLotterySmallView(BaseView baseView) : base(baseView)
		{
		}

		// ==================== 成员变量 ====================

		private RectTransform lotteryNode;
		/// <summary>
		/// Sorting order of the lottery canvas; effects, borders and final effects are layered at
		/// fixed offsets above it (+1, +4, +5).
		/// </summary>
		private int sorterOrder;
		private Animator animator;
		/// <summary>
		/// Every running tween sequence is kept here so RemoveAnims can destroy them all before a
		/// new show, a skip or a hide.
		/// </summary>
		private List<CSLeanBase> aryAnims = new List<CSLeanBase>();
		private RectTransform maskPanel;
		private CanvasGroup maskCg;
		private RectTransform rogueNode;
		private CanvasGroup bgCg;
		/// <summary>
		/// X positions for the rolling slots, indexed by slot number; ShowSmallLottery reads the
		/// first four, one per rolling item.
		/// </summary>
		private float[] aryElitePos = { -221.475f, -73.82501f, 73.82498f, 221.475f, 0f };
		private GameObject rollingItemClone;
		private RectTransform rollingNode;
		private CanvasGroup rollingCg;
		/// <summary>
		/// The three reward cards found under rogue_node, in item1..item3 order; the card index in
		/// ShowRogue maps straight into this list.
		/// </summary>
		private List<RogueItem> aryRogueItem = new List<RogueItem>();
		private List<RollingItem> aryRollingItem = new List<RollingItem>();
		private UIEffectLoader finalRewardEffect;
		private UIEffectLoader finalRewardWordEffect;
		/// <summary>
		/// Final reward effects keyed by effect id, so repeated ShowFinalRewardEffect calls reuse a
		/// loader instead of loading it again; HideLotteryView deletes and clears them.
		/// </summary>
		private Dictionary<int, UIEffectLoader> dicFinalEffect = new Dictionary<int, UIEffectLoader>();
		/// <summary>
		/// Sound handle of the final reward jingle; NULL_PLAYER means none is playing, which is
		/// also the guard against playing it twice.
		/// </summary>
		private long finalRewardSoundPlayer = CSSoundManager.NULL_PLAYER;
		/// <summary>
		/// Sound handle of the rolling loop started shortly after the show; it is stopped as soon
		/// as the final reward sound starts or the view hides.
		/// </summary>
		private long lotterySoundPlayer = CSSoundManager.NULL_PLAYER;

		// 动画总时间 3400 ms
		private const int fullAnimTime = 3400;
		/// <summary>
		/// Length of the click window in milliseconds: a mask click within this time after
		/// startTime skips the animation, a later click closes. StopImmediate replaces it with a
		/// configured value.
		/// </summary>
		private int currentAnimTime = fullAnimTime;

		// 背景图
		private const string normalBgImage = "battle_67";
		/// <summary>
		/// Sprite names swapped onto a rolling slot's two background images: match when the slot
		/// hit, normal when reset.
		/// </summary>
		private const string matchBgImage = "battle_64";

		// 是否正在关闭
		private bool isClosing = false;

		// 音效ID
		private int finalSoundId = 0;

		// 数据缓存
		private BattleLotteryInfo lotteryData;
		private List<BigLotteryRogueElement> rogueDataList;
		/// <summary>
		/// Time in milliseconds when the current show started, compared in OnMaskClicked.
		/// </summary>
		private long startTime = 0;
		/// <summary>
		/// Set once the out animation has started so further mask clicks cannot start it or its
		/// close timer again; reset in HideLotteryView.
		/// </summary>
		private bool isInClosing = false;
		/// <summary>
		/// Pending one-shot timer that runs CloseLotteryView after the out animation; cleared by
		/// RemoveCloseTimer.
		/// </summary>
		private TimerAction closeTimer = null;

		// ==================== 子结构 ====================

		private class RogueItem
		{
			public RectTransform transform;
			public RectTransform bg;
			public Text lblName;
			public Text lblDesc;
			public Image imgIcon;
			public Animator animator;
			public CanvasGroup cg;
			public CanvasGroup bgCg;
			public bool matched;
			public UIEffectLoader effectLoader;
			public VerticalLayoutGroup verticalLayout;
		}

		/// <summary>
		/// Cached parts of one rolling slot: the positioned parent, the instantiated clone, its
		/// roll strip of three images and the centre match item.
		/// </summary>
		private class RollingItem
		{
			public RectTransform parent;
			public RectTransform transform;
			public Animator animator;
			public Canvas borderCanvas;
			public Image bgImage1;
			public Image bgImage2;
			public RectTransform bgMask;
			public RectTransform rollNode;
			public Animator rollAnimator;
			public List<Image> rollItems;
			public UIEffectLoader effectLoader;
			/// <summary>
			/// Centre image of the roll strip (item2), animated and given its own effect when the
			/// slot matches.
			/// </summary>
			public MatchItem matchItem;
			/// <summary>
			/// True when the slot's centre shows a hero or coin that belongs to the result; drives
			/// the match or mask branch in both the tween path and StopImmediate.
			/// </summary>
			public bool matched;
		}

		private class MatchItem
		{
			public Animator animator;
			public RectTransform transform;
			public UIEffectLoader effectLoader;
		}

		/// <summary>
		/// A filler entry for the outer roll images: a hero id or the coin.
		/// </summary>
		private class RandomRollItem
		{
			public BattleDefine.LotteryCategory type;
			public int id;
		}

		/// <summary>
		/// One final reward effect with its activation delay in seconds; effect is filled in by
		/// ShowFinalRewardEffectInner from the cache or a new load.
		/// </summary>
		private class RogueEffectItem
		{
			public int id;
			public bool loop;
			public float time;
			public UIEffectLoader effect;
		}

		// ==================== 核心方法 ====================

		protected override void __delete()
		{
			// Releases every effect loader this view created; loaders must be deleted explicitly
			// because they are not children the base class tracks here.
			foreach (var item in aryRollingItem)
			{
				if (item.effectLoader != null)
					item.effectLoader.DeleteMe();
			}

			foreach (var item in aryRogueItem)
			{
				if (item.effectLoader != null)
					item.effectLoader.DeleteMe();
			}

			foreach (var kvp in dicFinalEffect)
			{
				kvp.Value.DeleteMe();
			}

			base.__delete();
		}

		/// <summary>
		/// Looks up all nodes once, builds the three reward cards and the four rolling slots, and
		/// starts loading their effects inactive so later tweens only toggle visibility.
		/// </summary>
		public override void OnCacheObject()
		{
			lotteryNode = FindRectTransform("battle_base_node/type_node/union_node/lottery_small_node");
			Canvas c = CustomUnityUtils.GetCanvasComponent(lotteryNode);
			// The lottery canvas order is read first because every effect and border order below
			// is derived from it.
			sorterOrder = c.sortingOrder;
			animator = CustomUnityUtils.GetAnimatorComponent(lotteryNode);

			maskPanel = lotteryNode.Find("mask") as RectTransform;
			maskCg = CustomUnityUtils.GetCanvasGroupComponent(maskPanel);

			rogueNode = lotteryNode.Find("rogue_node") as RectTransform;
			bgCg = CustomUnityUtils.GetNodeCanvasGroupComponent(lotteryNode, "bg");

			// Cards are hidden and unmatched from the start; ShowRogue or StopImmediate activates
			// only the ones it fills.
			for (int i = 1; i <= 3; i++)
			{
				RogueItem item = new RogueItem();
				item.transform = rogueNode.Find("item" + i.ToString()) as RectTransform;
				item.bg = item.transform.Find("bg") as RectTransform;
				item.verticalLayout = item.bg.Find("ver_layout").GetComponent<VerticalLayoutGroup>();
				item.lblName = CustomUnityUtils.FindTextComponent(item.bg, "ver_layout/lbl_name");
				item.lblDesc = CustomUnityUtils.FindTextComponent(item.bg, "ver_layout/lbl_desc");
				item.imgIcon = CustomUnityUtils.GetNodeImageComponent(item.bg, "img_icon");
				item.animator = CustomUnityUtils.GetAnimatorComponent(item.transform);
				item.cg = CustomUnityUtils.GetCanvasGroupComponent(item.transform);
				item.bgCg = CustomUnityUtils.GetCanvasGroupComponent(item.bg);
				ToLuaShortcut.SetSmartActive(item.transform, false);
				item.matched = false;

				UIEffectLoaderSetting setting = new UIEffectLoaderSetting();
				setting.effectId = 410015;
				setting.parent = item.bg;
				setting.sorterOrder = sorterOrder + 1;
				setting.active = OptResult.False;
				setting.callback = EffectCb;
				item.effectLoader = new UIEffectLoader(setting);
				// Loading starts now with active False, so the effect exists hidden and can be
				// switched on by a tween later.
				item.effectLoader.Load();

				aryRogueItem.Add(item);
			}

			rollingItemClone = lotteryNode.Find("rolling_item_clone").gameObject;
			// The template stays inactive; each slot gets its own active copy.
			ToLuaShortcut.SetSmartActive(rollingItemClone, false);
			rollingNode = lotteryNode.Find("rolling_node") as RectTransform;
			rollingCg = CustomUnityUtils.GetCanvasGroupComponent(rollingNode);

			// Each of the four slot holders item1..item4 gets a clone of the template, parented
			// and centred with pivot (0.5, 0.5) at anchored position (0, 0).
			for (int i = 1; i <= 4; i++)
			{
				RectTransform itemBg = rollingNode.Find("item" + i.ToString()) as RectTransform;
				GameObject cloneGo = UnityEngine.Object.Instantiate(rollingItemClone);
				cloneGo.name = "item";
				RectTransform itemCloneTrans = cloneGo.transform as RectTransform;
				UIUtils.AddPanelEx(itemBg, itemCloneTrans);
				itemCloneTrans.pivot = new Vector2(0.5f, 0.5f);
				CustomUnityUtils.SetAnchoredPosition(itemCloneTrans, 0f, 0f);
				ToLuaShortcut.SetSmartActive(cloneGo, true);

				RollingItem item = new RollingItem();
				item.parent = itemBg;
				item.transform = itemCloneTrans;
				item.animator = CustomUnityUtils.GetAnimatorComponent(itemCloneTrans);
				item.borderCanvas = CustomUnityUtils.GetNodeCanvasComponent(itemCloneTrans, "border");
				// The border is drawn four orders above the lottery canvas so it sits over the
				// slot effects placed at +1.
				item.borderCanvas.sortingOrder = sorterOrder + 4;
				item.bgImage1 = CustomUnityUtils.GetNodeImageComponent(item.transform, "bg/bg_1");
				item.bgImage2 = CustomUnityUtils.GetNodeImageComponent(item.transform, "bg/bg_2");
				item.bgMask = itemCloneTrans.Find("bg_mask") as RectTransform;
				// The dark mask is hidden until a non-matching slot finishes rolling.
				ToLuaShortcut.SetSmartActive(item.bgMask, false);

				item.rollNode = itemCloneTrans.Find("roll_node") as RectTransform;
				item.rollAnimator = CustomUnityUtils.GetAnimatorComponent(item.rollNode);
				item.rollItems = new List<Image>();
				// Roll strip images item1..item3; index 1 (item2) is the centre that shows the
				// result, indices 0 and 2 are filler.
				for (int j = 1; j <= 3; j++)
				{
					Image image = CustomUnityUtils.GetNodeImageComponent(item.rollNode, "item" + j.ToString());
					item.rollItems.Add(image);
				}

				UIEffectLoaderSetting setting = new UIEffectLoaderSetting();
				setting.effectId = 410013;
				setting.parent = itemBg;
				setting.sorterOrder = sorterOrder + 1;
				setting.active = OptResult.False;
				// The slot glow is parented to the holder rather than the clone, scaled to 90%
				// height and shifted (-7, 7).
				setting.scale = new Vector3(1f, 0.9f, 0f);
				setting.position = new Vector3(-7f, 7f, 0f);
				setting.callback = EffectSpCb;
				item.effectLoader = new UIEffectLoader(setting);
				item.effectLoader.Load();

				// The match effect is parented to the centre roll image, so it follows that image
				// when the roll animation moves it.
				Transform matchTrans = item.rollNode.Find("item" + 2.ToString());
				item.matchItem = new MatchItem();
				item.matchItem.animator = CustomUnityUtils.GetAnimatorComponent(matchTrans);
				item.matchItem.transform = matchTrans as RectTransform;

				setting = new UIEffectLoaderSetting();
				setting.effectId = 410014;
				setting.parent = matchTrans;
				setting.sorterOrder = sorterOrder + 1;
				setting.active = OptResult.False;
				setting.callback = EffectCb;
				item.matchItem.effectLoader = new UIEffectLoader(setting);
				item.matchItem.effectLoader.Load();

				aryRollingItem.Add(item);
			}
		}

		public override void OnBindListener()
		{
			// The full-screen mask is the only input: it skips or closes depending on elapsed
			// time.
			ToLuaShortcut.SetClick(CustomUnityUtils.GetButtonComponent(maskPanel), OnMaskClicked);
		}

		public override void OnBindEvent()
		{
			// Registers ShowSmallLottery as the handler for the three-argument lottery event; that
			// event is the only way a show starts.
			BindEvent<BattleLotteryInfo, List<BigLotteryRogueElement>, List<BigLotteryCategroyElement>>(this.ShowSmallLottery);
		}

		public override void OnCreate()
		{
		}

		public override void OnShow(object args)
		{
		}

		/// <summary>
		/// Cancels a pending close and resets everything, without CloseLotteryView's unpause or
		/// rogue action.
		/// </summary>
		public override void OnHide()
		{
			this.RemoveCloseTimer();
			this.HideLotteryView();
		}

		// ==================== 核心方法：ShowSmallLottery ====================

		private void ShowSmallLottery(BattleLotteryInfo lotteryData, List<BigLotteryRogueElement> rogueDataList, List<BigLotteryCategroyElement> aryCategory)
		{
			// Any invalid argument aborts before the node is shown, so no tween or state from this
			// call exists afterwards.
			if (lotteryData == null)
			{
				PrintUtils.LogError("ShowSmallLottery: lotteryData is null");
				return;
			}

			if (rogueDataList == null)
			{
				PrintUtils.LogError("ShowSmallLottery: rogueDataList is null");
				return;
			}

			if (aryCategory == null || aryCategory.Count == 0)
			{
				PrintUtils.LogError("ShowSmallLottery: aryCategory is null or empty");
				return;
			}

			if (DebugUtils.IS_DEBUG)
			{
				PrintUtils.LogColorFormat("BattleLotterySmallView.ShowLottery([lotteryId.{0}])", lotteryData.id);
				PrintUtils.LogColorFormat("老虎机摇出[英雄1词条数量.{0}][英雄2词条数量.{1}][银币.{2}]", lotteryData.hero_rogue_sum1, lotteryData.hero_rogue_sum2, lotteryData.coin_count);
			}

			// Start time and the 3400 ms window are reset on each show, so OnMaskClicked measures
			// from this show.
			startTime = Utils.GetTimeInMillisecond();
			currentAnimTime = fullAnimTime;

			ToLuaShortcut.SetSmartActive(lotteryNode, true);
			animator.Play("lottery_node_in");

			this.lotteryData = lotteryData;
			this.rogueDataList = rogueDataList;

			// Heroes already in the rogue result are marked so random_hero slots pick a different
			// hero for display.
			Dictionary<int, bool> dicHeroRogueSelected = new Dictionary<int, bool>();
			foreach (var rogue in rogueDataList)
			{
				if (rogue != null)
				{
					dicHeroRogueSelected[rogue.heroId] = true;
				}
			}

			// For each slot a category is drawn from the pool and its centre image is set. hero1,
			// hero2 and coin set matched; random_coin and random_hero only show an icon as a near
			// miss.
			for (int i = 0; i < aryRollingItem.Count; i++)
			{
				var item = aryRollingItem[i];
				if (item == null || item.parent == null || item.rollItems == null || item.rollItems.Count <= 1)
				{
					PrintUtils.LogErrorFormat("ShowSmallLottery: item[{0}] or its components is null", i);
					continue;
				}

				CustomUnityUtils.SetAnchoredPositionX(item.parent, aryElitePos[i]);

				if (aryCategory.Count == 0)
				{
					PrintUtils.LogError("ShowSmallLottery: aryCategory is empty during loop");
					break;
				}

				// The drawn index is checked against the pool size before use; an out-of-range
				// value stops filling the remaining slots.
				int index = BaseUtils.MathRandom(0, aryCategory.Count - 1);
				if (index < 0 || index >= aryCategory.Count)
				{
					PrintUtils.LogErrorFormat("ShowSmallLottery: index[{0}] is out of range, aryCategory.Count[{1}]", index, aryCategory.Count);
					break;
				}

				BigLotteryCategroyElement category = aryCategory[index];
				if (category == null)
				{
					PrintUtils.LogErrorFormat("ShowSmallLottery: category at index[{0}] is null", index);
					continue;
				}

				Image matchItem = item.rollItems[1];
				if (matchItem == null)
				{
					PrintUtils.LogErrorFormat("ShowSmallLottery: item[{0}].rollItems[1] is null", i);
					continue;
				}

				// The roll strip stays hidden until its tween shows it at the slot's roll time.
				ToLuaShortcut.SetSmartActive(item.rollNode, false);
				item.matched = false;

				if (category.type == BattleDefine.LotteryCategory.hero1)
				{
					if (rogueDataList.Count > 0 && rogueDataList[0] != null)
					{
						BigLotteryRogueElement hero = rogueDataList[0];
						SetHeroIcon(matchItem, hero.heroId);
						item.matched = true;
					}
					else
					{
						PrintUtils.LogError("ShowSmallLottery: rogueDataList[0] is null or empty");
					}
				}
				else if (category.type == BattleDefine.LotteryCategory.hero2)
				{
					if (rogueDataList.Count > 1 && rogueDataList[1] != null)
					{
						BigLotteryRogueElement hero = rogueDataList[1];
						SetHeroIcon(matchItem, hero.heroId);
						item.matched = true;
					}
					else
					{
						PrintUtils.LogError("ShowSmallLottery: rogueDataList[1] is null or not exists");
					}
				}
				else if (category.type == BattleDefine.LotteryCategory.coin)
				{
					SetCoinIcon(matchItem);
					item.matched = true;
				}
				else if (category.type == BattleDefine.LotteryCategory.random_coin)
				{
					SetCoinIcon(matchItem);
				}
				else if (category.type == BattleDefine.LotteryCategory.random_hero)
				{
					// Candidates are heroes who entered the battle and are not yet marked; the
					// pick is marked too, so two random_hero slots do not show the same hero.
					List<int> ids = new List<int>();
					if (battleProxy.dicEnterRoleBaseId != null)
					{
						foreach (var kv in battleProxy.dicEnterRoleBaseId)
						{
							int roleBaseId = kv.Key;
							int pos = kv.Value;
							if (!dicHeroRogueSelected.ContainsKey(roleBaseId))
							{
								ids.Add(roleBaseId);
							}
						}
					}

					if (ids.Count > 0)
					{
						int index2 = BaseUtils.MathRandom(0, ids.Count - 1);
						int heroId = ids[index2];
						SetHeroIcon(matchItem, heroId);
						dicHeroRogueSelected[heroId] = true;
					}
					else
					{
						PrintUtils.LogError("估计只上了一个英雄，特殊处理吧");
					}
				}

				// Each category carries a remaining count; e.g. a coin category with count 2 can
				// fill two slots, and at 0 it is removed so later draws cannot pick it. The
				// element's count is changed in the caller's list.
				category.count = category.count - 1;
				if (category.count == 0)
				{
					if (index >= 0 && index < aryCategory.Count)
					{
						aryCategory.RemoveAt(index);
					}
					else
					{
						PrintUtils.LogErrorFormat("ShowSmallLottery: cannot RemoveAt index[{0}], aryCategory.Count[{1}]", index, aryCategory.Count);
					}
				}
			}

			// Filler pool for the outer roll images: every entered hero plus one coin entry.
			List<RandomRollItem> ary = new List<RandomRollItem>();
			foreach (var kv in battleProxy.dicEnterRoleBaseId)
			{
				int roleBaseId = kv.Key;
				int pos = kv.Value;
				ary.Add(new RandomRollItem() { type = BattleDefine.LotteryCategory.random_hero, id = roleBaseId });
			}
			ary.Add(new RandomRollItem() { type = BattleDefine.LotteryCategory.coin, id = 89999 });

			foreach (var item in aryRollingItem)
			{
				// i takes the values 1 and 3, so i - 1 fills strip images 0 and 2 and leaves the
				// result image at index 1 untouched.
				for (int i = 1; i <= 3; i += 2)
				{
					int index = BaseUtils.MathRandom(0, ary.Count - 1);
					RandomRollItem info = ary[index];
					if (info.type == BattleDefine.LotteryCategory.random_hero)
					{
						SetHeroIcon(item.rollItems[i - 1], info.id);
					}
					else if (info.type == BattleDefine.LotteryCategory.coin)
					{
						SetCoinIcon(item.rollItems[i - 1]);
					}
				}
			}

			// Per slot {start, roll} times in seconds. Slot 0 starts its in animation and glow at
			// 0.5, shows the roll strip at 1.16, and disables its animator and glow at 1.26. Later
			// slots start progressively later.
			float[][] times = new float[][]
			{
				new float[] { 0.5f, 1.16f },
				new float[] { 0.56f, 1.37f },
				new float[] { 0.6f, 1.47f },
				new float[] { 0.66f, 1.71f },
				new float[] { 0.7f, 1.96f }
			};

			// Tweens from a previous show are destroyed before new ones are added, so two
			// sequences never drive the same slot.
			RemoveAnims();
			for (int i = 0; i < this.aryRollingItem.Count; i++)
			{
				RollingItem item = this.aryRollingItem[i];
				CSDelayTween t1 = new CSDelayTween(times[i][0]);
				CSEnableAnimatorTween t2 = new CSEnableAnimatorTween(item.animator, true);
				CSPlayAnimatorTween t3 = new CSPlayAnimatorTween(item.animator, "lottery_node_rolling_item_clone_" + (i + 1).ToString());
				CSUIEffectLoaderActiveTween t4 = new CSUIEffectLoaderActiveTween(item.effectLoader, true);
				CSSequenceTween o2 = new CSSequenceTween(new CSLeanBase[]
				{
					t1,
					t2,
					t3,
					t4,
				});

				CSDelayTween t5 = new CSDelayTween(times[i][1] + 0.1f);
				CSEnableAnimatorTween t6 = new CSEnableAnimatorTween(item.animator, false);
				CSUIEffectLoaderActiveTween t7 = new CSUIEffectLoaderActiveTween(item.effectLoader, false);
				// Scale is forced back to 1 after the animator is disabled, so the slot does not
				// keep whatever scale the animation left.
				CSScaleImmediateTween t8 = new CSScaleImmediateTween(item.transform, 1f);
				CSSequenceTween o3 = new CSSequenceTween(new CSLeanBase[]
				{
					t5,
					t6,
					t7,
					t8
				});

				CSDelayTween t9 = new CSDelayTween(times[i][1]);
				CSActiveTween t10 = new CSActiveTween(item.rollNode, true);
				CSPlayAnimatorTween t11Roll = new CSPlayAnimatorTween(item.rollAnimator, "lottery_node_roll_node");
				CSSequenceTween o4 = new CSSequenceTween(new CSLeanBase[]
				{
					t9,
					t10,
					t11Roll
				});
				List<CSLeanBase> o = new List<CSLeanBase>();
				o.Add(o2);
				o.Add(o3);
				o.Add(o4);

				// At 2.14 s every slot reveals its outcome at once: a matching slot enables its
				// match animation and effect and swaps both backgrounds to the match sprite; any
				// other slot shows its dark mask.
				if (item.matched)
				{
					CSDelayTween t301 = new CSDelayTween(2.14f);
					CSEnableAnimatorTween t302 = new CSEnableAnimatorTween(item.matchItem.animator, true);
					CSUIEffectLoaderActiveTween t303 = new CSUIEffectLoaderActiveTween(item.matchItem.effectLoader, true);
					CSSetSpriteSameAtlasTween t304 = new CSSetSpriteSameAtlasTween(item.bgImage1, matchBgImage);
					CSSetSpriteSameAtlasTween t305 = new CSSetSpriteSameAtlasTween(item.bgImage2, matchBgImage);
					CSSequenceTween o5 = new CSSequenceTween(new CSLeanBase[]
					{
						t301,
						t302,
						t303,
						t304,
						t305
					});
					o.Add(o5);
				}
				else
				{
					CSDelayTween t301 = new CSDelayTween(2.14f);
					CSActiveTween t302 = new CSActiveTween(item.bgMask, true);
					CSSequenceTween o5 = new CSSequenceTween(new CSLeanBase[]
					{
						t301,
						t302,
					});
					o.Add(o5);
				}

				// The three or four sequences of a slot run in parallel, each from time zero with
				// its own delay.
				CSParallelTween o1 = new CSParallelTween(o.ToArray());
				o1.Play();
				aryAnims.Add(o1);
			}

			// Only for lottery types 8 through 12 does the whole node play the feedback animation
			// at 2.4 s, the same time the first card appears.
			if (HasHeroRogue())
			{
				CSDelayTween t1 = new CSDelayTween(2.4f);
				CSPlayAnimatorTween t2 = new CSPlayAnimatorTween(animator, "lottery_node_feedback");
				CSSequenceTween o = new CSSequenceTween(new CSLeanBase[]
				{
					t1,
					t2
				});
				o.Play();
				aryAnims.Add(o);
			}

			CSDelayTween t11 = new CSDelayTween(0.2f);
			// The rolling sound starts 0.2 s in; its handle is kept so the final reward or a hide
			// can stop it.
			CSCallBackTween t12 = new CSCallBackTween(() =>
			{
				lotterySoundPlayer = CSSoundManager.Instance.Play(1050, false);
			});
			CSSequenceTween seq2 = new CSSequenceTween(new CSLeanBase[] { t11, t12 });
			seq2.Play();
			aryAnims.Add(seq2);
			// Clearing the handle lets the final reward sound of this show play once, even after
			// an earlier show.
			finalRewardSoundPlayer = CSSoundManager.NULL_PLAYER;

			ShowRogue();
			ShowFinalRewardEffect(false);
			NotifyEvent("SetShowRampartTips", false);

			// With this debug flag the view closes at once and applies the rogue action straight
			// away.
			if (BattleDefine.isDebugOpenMissionAi)
			{
				CloseLotteryView(null);
			}
		}

		// ==================== 动画方法 ====================

		private void RemoveAnims()
		{
			// Destroying each tween stops any pending callbacks, so callbacks from an aborted show
			// cannot touch reset nodes.
			foreach (var ani in aryAnims)
			{
				ani.Destroy();
			}
			aryAnims.Clear();
		}

		private void SetHeroIcon(Image image, int heroBaseId)
		{
			if (image == null)
			{
				PrintUtils.LogErrorFormat("SetHeroIcon: image is null for heroBaseId[{0}]", heroBaseId);
				return;
			}

			// An unknown hero id only logs; the image keeps its previous sprite.
			if (DT.HeroData.data_get_base.TryGetValue(heroBaseId, out var heroConfig) && heroConfig != null)
			{
				SetSprite(image, string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", heroConfig.icon));
			}
			else
			{
				PrintUtils.LogErrorFormat("SetHeroIcon: heroConfig not found for heroBaseId[{0}]", heroBaseId);
			}
		}

		private void SetCoinIcon(Image image)
		{
			SetSprite(image, string.Format("Textures/Icon/Single/mixed/{0}.png", 89999));
		}

		/// <summary>
		/// Shared callback for loaded UI effects: adds a RectTransform if missing so the effect can
		/// sit in the UI, and lets particles use unscaled time so they still play while the game is
		/// paused.
		/// </summary>
		private void EffectCb(GameObject obj)
		{
			if (!BaseUtils.IsUnityNull(obj))
			{
				RectTransform tran = obj.transform.GetRectTransformComponent();
				if (tran == null)
				{
					obj.AddRectTransformComponent();
				}

				obj.SetParticleSystemUseUnscaledTime(true);
			}
		}

		/// <summary>
		/// Slot glow callback: does the same setup as EffectCb, then binds temporary render
		/// textures 0 and 1 to the two named particle renderers. It changes sharedMaterial, so
		/// every renderer using that material sees the texture.
		/// </summary>
		private void EffectSpCb(GameObject obj)
		{
			if (!BaseUtils.IsUnityNull(obj))
			{
				RectTransform tran = obj.transform.GetRectTransformComponent();
				if (tran == null)
				{
					obj.AddRectTransformComponent();
				}

				obj.SetParticleSystemUseUnscaledTime(true);
				RenderTexture rt1 = WLRendererUtils.GetTempRt(0);
				RenderTexture rt2 = WLRendererUtils.GetTempRt(1);

				Transform par = obj.transform.Find("texiao/trailui004_Blend");
				ParticleSystemRenderer[] particleSystemRenderers = par.gameObject.GetComponentsInChildren<ParticleSystemRenderer>();
				for (int i = 0; i <= particleSystemRenderers.Length - 1; i++)
				{
					ParticleSystemRenderer particleSystem = particleSystemRenderers[i];
					if (particleSystem.name == "ui003lottery_Blend")
					{
						particleSystem.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", rt2);
					}
					else if (particleSystem.name == "ui002lottery_Blend")
					{
						particleSystem.GetComponent<Renderer>().sharedMaterial.SetTexture("_MainTex", rt1);
					}
				}
			}
		}

		/// <summary>
		/// Cards appear from 2.4 s, 0.1 s apart by slot index. The coin card takes slot 0 and the
		/// bonus cards follow, so at most three cards fit, e.g. coin plus two bonuses, or three
		/// bonuses without coin.
		/// </summary>
		private void ShowRogue()
		{
			// Base delay in seconds for the first card. The handle closure schedules a card at 2.4
			// + index × 0.1, e.g. index 2 at 2.6 s, then plays its in animation and effect and
			// switches to the loop 0.43 s later.
			float startTime = 2.4f;

			Action<RogueItem, int> handle = (rogueItem, index) =>
			{
				CSDelayTween t1 = new CSDelayTween(startTime + index * 0.1f);
				CSCallBackTween t2 = new CSCallBackTween(() =>
				{
					if (rogueItem != null && rogueItem.transform != null)
					{
						ToLuaShortcut.SetSmartActive(rogueItem.transform, true);

						// 关键：调用 Canvas.ForceUpdateCanvases() 立即更新画布
						Canvas.ForceUpdateCanvases();

						// 计算行间距
						float spacing = 10;
						// Spacing shrinks as the description grows: above 46 it is 0, above 24 it
						// is 5, otherwise 10; e.g. a height of 30 gives 5.
						if (rogueItem.lblDesc.preferredHeight > 46)
						{
							spacing = 0;
						}
						else if (rogueItem.lblDesc.preferredHeight > 24)
						{
							spacing = 5;
						}
						rogueItem.verticalLayout.spacing = spacing;
					}
				});
				CSPlayAnimatorTween t3 = new CSPlayAnimatorTween(rogueItem.animator, "lottery_node_rogue_node_item_in");
				CSUIEffectLoaderActiveTween t4 = new CSUIEffectLoaderActiveTween(rogueItem.effectLoader, true);
				CSDelayTween t5 = new CSDelayTween(0.43f);
				CSPlayAnimatorTween t6 = new CSPlayAnimatorTween(rogueItem.animator, "lottery_node_rogue_node_item_loop");
				CSSequenceTween o = new CSSequenceTween(new CSLeanBase[]
				{
					t1,
					t2,
					t3,
					t4,
					t5,
					t6,
				});
				o.Play();
				aryAnims.Add(o);
			};

			int index = 0;
			// The coin card, when present, always takes index 0 and shares the coin icon path used
			// by SetCoinIcon.
			if (lotteryData.coin_count > 0)
			{
				RogueItem rogueItem = null;
				if (aryRogueItem.Count > index)
				{
					rogueItem = aryRogueItem[index];
				}

				AssertExUtils.IsNotNull(rogueItem, "无法通过索引[{0}]获取到rogueItem");
				SetSprite(rogueItem.imgIcon, string.Format("Textures/Icon/Single/mixed/{0}.png", 89999));
				rogueItem.lblName.text = lotteryData.coin_title;
				rogueItem.lblDesc.text = string.Format(T.TI18N("立即获得{0}枚银币"), lotteryData.coin_count);
				rogueItem.matched = true;
				handle(rogueItem, index);
				index++;
			}

			foreach (var rogueSum in rogueDataList)
			{
				// Each rogue entry of each hero's result fills the next card in order; index
				// continues after the coin card.
				foreach (var rogueElement in rogueSum.rogue)
				{
					RogueInfo rogueInfo = battleRogueCtrl.GetRogueConfig(rogueElement.rogueId);
					RogueItem rogueItem = null;
					if (aryRogueItem.Count > index)
					{
						rogueItem = aryRogueItem[index];
					}

					AssertExUtils.IsNotNull(rogueItem, "无法通过索引[{0}]获取到rogueItem");
					// Entries with a hero id or tag 2 show the hero portrait, others the rogue
					// icon.
					bool isHeroRogue = rogueInfo.tag == 2;
					if ((rogueInfo.hero_id != 0) || isHeroRogue)
					{
						DT.HeroData.data_get_base.TryGetValue(rogueInfo.hero_id, out var table);
						SetSprite(rogueItem.imgIcon, string.Format("Textures/Icon/Single/hero_half_draw/{0}.png", table.icon));
					}
					else
					{
						SetSprite(rogueItem.imgIcon, string.Format("Textures/Icon/Single/battle_rogue_icon/{0}.png", rogueInfo.icon));
					}

					rogueItem.lblName.text = rogueInfo.name;

					// 直接用作战力说明即可 因为其他的词条 也不能变成新词条
					string descStr = battleRogueCtrl.GetDisposeRogueBattleInfoDesc(rogueInfo);
					rogueItem.lblDesc.text = descStr.Replace("\n", "");
					// Marking the card lets StopImmediate reveal it if the user skips before its
					// tween fires.
					rogueItem.matched = true;

					handle(rogueItem, index);
					index++;
				}
			}
		}

		/// <summary>
		/// Maps the result's reward tier to the effects to play, each with its delay and loop flag,
		/// and to the sound id; the four tiers are common, middle, big and super. isImmediate shows
		/// them at once instead of after their delays.
		/// </summary>
		private void ShowFinalRewardEffect(bool isImmediate)
		{
			BattleDefine.LotteryRewardType rewardType = (BattleDefine.LotteryRewardType)lotteryData.lottery_reward_type;
			List<RogueEffectItem> effectIds = null;
			int soundId = 0;

			if (rewardType == BattleDefine.LotteryRewardType.common)
			{
				effectIds = new List<RogueEffectItem>()
				{
					new RogueEffectItem(){id = 410235, loop = false, time = 2.3f},
				};
				soundId = 1051;
			}
			else if (rewardType == BattleDefine.LotteryRewardType.middle)
			{
				effectIds = new List<RogueEffectItem>()
				{
					new RogueEffectItem(){id = 410234, loop = true, time = 2.3f},
					new RogueEffectItem(){id = 410214, loop = false, time = 2.3f},
					new RogueEffectItem(){id = 410233, loop = false, time = 2.3f},
				};
				soundId = 1052;
			}
			else if (rewardType == BattleDefine.LotteryRewardType.big)
			{
				effectIds = new List<RogueEffectItem>()
				{
					new RogueEffectItem(){id = 410232, loop = false, time = 2.3f},
					new RogueEffectItem(){id = 410213, loop = true, time = 2.54f},
				};
				soundId = 1053;
			}
			else if (rewardType == BattleDefine.LotteryRewardType.super)
			{
				effectIds = new List<RogueEffectItem>()
				{
					new RogueEffectItem(){id = 410212, loop = false, time = 2.3f},
					new RogueEffectItem(){id = 410211, loop = true, time = 2.54f},
				};
				soundId = 1053;
			}

			ShowFinalRewardEffectInner(effectIds, soundId, isImmediate);
			return;
		}

		/// <summary>
		/// Loads each effect or takes it from dicFinalEffect, then either schedules its activation
		/// or turns everything on at once. The reward sound plays when the delayed set completes,
		/// or right away in immediate mode.
		/// </summary>
		private void ShowFinalRewardEffectInner(List<RogueEffectItem> aryEffectId, int soundId, bool isImmediate)
		{
			foreach (var item in aryEffectId)
			{
				int effectId = item.id;
				if (!dicFinalEffect.ContainsKey(effectId))
				{
					UIEffectLoaderSetting setting = new UIEffectLoaderSetting()
					{
						effectId = effectId,
						parent = lotteryNode,
						sorterOrder = sorterOrder + 5,
						active = isImmediate ? OptResult.True : OptResult.False,
						callback = EffectCb,
					};
					UIEffectLoader effect = new UIEffectLoader(setting);
					effect.Load();
					item.effect = effect;
					dicFinalEffect[effectId] = effect;
				}
				else
				{
					item.effect = dicFinalEffect[effectId];
				}
			}

			List<CSLeanBase> aryTween = new List<CSLeanBase>();
			if (!isImmediate)
			{
				foreach (var item in aryEffectId)
				{
					CSDelayTween t1 = new CSDelayTween(item.time);
					CSUIEffectLoaderActiveTween t2 = new CSUIEffectLoaderActiveTween(item.effect, true);
					CSSequenceTween o = new CSSequenceTween(new CSLeanBase[]
					{
						t1,
						t2,
					});
					aryTween.Add(o);
				}

				CSParallelTween seq = new CSParallelTween(aryTween.ToArray());
				// Completion means the longest delay has passed (2.3 or 2.54 s); the rolling sound
				// is then swapped for the reward sound.
				seq.SetComplete((obj) =>
				{
					StopLotterySoundPlayer();
					if (finalRewardSoundPlayer == CSSoundManager.NULL_PLAYER)
					{
						finalRewardSoundPlayer = CSSoundManager.Instance.Play(soundId, false);
						finalSoundId = soundId;
					}
				}, null);
				seq.Play();
				aryAnims.Add(seq);
			}
			else
			{
				StopLotterySoundPlayer();
				foreach (var item in aryEffectId)
				{
					item.effect.SetActive(true);
				}

				// The NULL_PLAYER check keeps a skip from playing the reward sound a second time
				// if it already started.
				if (finalRewardSoundPlayer == CSSoundManager.NULL_PLAYER)
				{
					finalRewardSoundPlayer = CSSoundManager.Instance.Play(soundId, false);
					finalSoundId = soundId;
				}
			}
		}

		/// <summary>
		/// Jumps to the final frame: cancels all tweens, applies each slot's and card's end state
		/// directly, shows the reward effects at once and sets the new click window.
		/// </summary>
		private void StopImmediate()
		{
			if (!isClosing)
			{
				isClosing = true;
			}

			RemoveAnims();
			foreach (var item in aryRollingItem)
			{
				// The roll strip is shown regardless of where its tween stopped, since the
				// cancelled sequence may not have reached it yet.
				ToLuaShortcut.SetSmartActive(item.rollNode, true);
				item.effectLoader.SetActive(false);
				if (item.matched)
				{
					item.matchItem.animator.enabled = true;
					ToLuaShortcut.SetSpriteSameAtlas(item.bgImage1, matchBgImage);
					ToLuaShortcut.SetSpriteSameAtlas(item.bgImage2, matchBgImage);
				}
				else
				{
					ToLuaShortcut.SetSmartActive(item.bgMask, true);
				}
			}

			// Only cards filled by ShowRogue are shown, going straight to their loop animation
			// with the same spacing rule as in ShowRogue.
			foreach (var item in aryRogueItem)
			{
				if (item.matched)
				{
					ToLuaShortcut.SetSmartActive(item.transform, true);

					// 关键：调用 Canvas.ForceUpdateCanvases() 立即更新画布
					Canvas.ForceUpdateCanvases();

					// 计算行间距
					float spacing = 10;
					if (item.lblDesc.preferredHeight > 46)
					{
						spacing = 0;
					}
					else if (item.lblDesc.preferredHeight > 24)
					{
						spacing = 5;
					}
					item.verticalLayout.spacing = spacing;
					item.animator.Play("lottery_node_rogue_node_item_loop");
				}
			}

			// Effects already loaded by the first ShowFinalRewardEffect call are reused from
			// dicFinalEffect and switched on.
			ShowFinalRewardEffect(true);
			// After a skip the click window becomes the first integer of chess constant 112, still
			// measured from startTime; e.g. if that value has already passed, the next click
			// closes.
			currentAnimTime = DT.BattleData.data_chess_const[112].GetArrayInt()[0];
		}

		/// <summary>
		/// Starts the out animations of the node and every visible card, then closes after 0.17 s
		/// so they can play; isInClosing blocks repeats.
		/// </summary>
		private void ShowCloseLotteryViewAnim()
		{
			if (isInClosing)
				return;

			isInClosing = true;
			animator.Play("lottery_node_out");
			foreach (var item in aryRogueItem)
			{
				if (item.transform.gameObject.activeSelf)
				{
					item.animator.Play("lottery_node_rogue_node_item_out");
				}
			}

			// One-shot timer; its handle is kept so OnHide or CloseLotteryView can remove it.
			closeTimer = TimerManager.Instance.AddTimer(1, 0.17f, CloseLotteryView);
		}

		private void RemoveCloseTimer()
		{
			if (closeTimer != null)
			{
				TimerManager.Instance.RemoveTimer(closeTimer);
				closeTimer = null;
			}
		}

		/// <summary>
		/// Resets the view, unpauses a single-player battle, then hands the cached lottery result
		/// and rogue list to the rogue controller. The two fields are still set from the last show
		/// because HideLotteryView does not clear them.
		/// </summary>
		private void CloseLotteryView(object obj = null)
		{
			PrintUtils.LogColor("老虎机界面关闭");
			RemoveCloseTimer();
			HideLotteryView();
			if (battleProxy.IsSingle())
			{
				battlePvpCtrl.PauseBattle(false);
			}

			battleRogueCtrl.DoLotteryRogueAction(lotteryData, rogueDataList, null, false);
		}

		private void StopLotterySoundPlayer()
		{
			if (lotterySoundPlayer != CSSoundManager.NULL_PLAYER)
			{
				// The stop call takes the handle and the sound id that was started for it (1050
				// for the rolling loop).
				CSSoundManager.Instance.Stop(lotterySoundPlayer, 1050);
				lotterySoundPlayer = CSSoundManager.NULL_PLAYER;
			}
		}

		private void StopFinalRewardSoundPlayer()
		{
			if (finalRewardSoundPlayer != CSSoundManager.NULL_PLAYER)
			{
				CSSoundManager.Instance.Stop(finalRewardSoundPlayer, finalSoundId);
				finalRewardSoundPlayer = CSSoundManager.NULL_PLAYER;
				finalSoundId = 0;
			}
		}

		/// <summary>
		/// Restores the idle state for the next show: cancels tweens, stops both sounds, resets
		/// every slot and card, deletes the final effects, hides the node and re-enables the
		/// rampart tips hidden by ShowSmallLottery.
		/// </summary>
		private void HideLotteryView()
		{
			RemoveAnims();
			StopLotterySoundPlayer();
			StopFinalRewardSoundPlayer();
			foreach (var item in aryRollingItem)
			{
				// Turning the clone off and on again before disabling its animator leaves the slot
				// in its default pose for the next show.
				ToLuaShortcut.SetActive(item.transform, false);
				ToLuaShortcut.SetActive(item.transform, true);
				item.animator.enabled = false;
				if (item.effectLoader != null)
				{
					item.effectLoader.SetActive(false);
				}

				ToLuaShortcut.SetSmartActive(item.bgMask, false);
				ToLuaShortcut.SetActive(item.matchItem.transform, false);
				ToLuaShortcut.SetActive(item.matchItem.transform, true);
				item.matchItem.animator.enabled = false;
				if (item.matchItem.effectLoader != null)
				{
					item.matchItem.effectLoader.SetActive(false);
				}

				// Both backgrounds go back to the normal sprite, undoing the match swap.
				ToLuaShortcut.SetSpriteSameAtlas(item.bgImage1, normalBgImage);
				ToLuaShortcut.SetSpriteSameAtlas(item.bgImage2, normalBgImage);
			}

			foreach (var item in aryRogueItem)
			{
				ToLuaShortcut.SetSmartActive(item.transform, false);
				if (item.effectLoader != null)
				{
					item.effectLoader.SetActive(false);
				}

				// Alpha values are set back to 1 in case animations left them faded.
				item.cg.alpha = 1;
				item.bgCg.alpha = 1;
				item.matched = false;
			}

			if (finalRewardEffect != null)
			{
				finalRewardEffect.DeleteMe();
				finalRewardEffect = null;
			}

			if (finalRewardWordEffect != null)
			{
				finalRewardWordEffect.DeleteMe();
				finalRewardWordEffect = null;
			}

			// Final effects are deleted rather than hidden, so the next show loads them again
			// through ShowFinalRewardEffectInner.
			foreach (var kv in dicFinalEffect)
			{
				kv.Value.DeleteMe();
			}
			dicFinalEffect.Clear();

			rollingCg.alpha = 1;
			bgCg.alpha = 1;
			maskCg.alpha = 1;
			ToLuaShortcut.SetSmartActive(lotteryNode, false);
			isInClosing = false;
			isClosing = false;
			// Called after the view is reset so the rogue controller can act on any lottery data
			// it still holds.
			battleRogueCtrl.CheckKeepLotteryData();
            NotifyEvent("SetShowRampartTips", true);
		}

		/// <summary>
		/// Decides skip or close: e.g. with currentAnimTime 3400, a click 2000 ms after startTime
		/// calls StopImmediate, and one at 3500 ms starts the out animation.
		/// </summary>
		private void OnMaskClicked()
		{
			if (Utils.GetTimeInMillisecond() - startTime > currentAnimTime)
			{
				ShowCloseLotteryViewAnim();
			}
			else
			{
				StopImmediate();
			}
		}

		/// <summary>
		/// True only for lottery types 8 to 12; that alone decides whether the feedback animation
		/// is scheduled.
		/// </summary>
		private bool HasHeroRogue()
		{
			if (this.lotteryData.lottery_type == 8 || this.lotteryData.lottery_type == 9 || this.lotteryData.lottery_type == 10 || this.lotteryData.lottery_type == 11 || this.lotteryData.lottery_type == 12)
			{
				return true;
			}

			return false;
		}
	}

}
