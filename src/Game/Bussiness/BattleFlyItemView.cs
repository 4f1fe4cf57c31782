/*
 * Plays the battle screen's short-lived UI animations: icons that burst from a spot and fly to the
 * sp counter, floating number tips, hero merge count badges, unlock-grid effects, material
 * pickups, gate countdown popups, monster sp drops, challenge boxes and defense skill name
 * banners. Most kinds follow one pattern: a handler registered in OnBindEvent projects a world
 * position through the entity camera into flyItemNode's local space, takes an item from its own
 * queue or clones a template cached in OnCacheObject, drives it with chained tweens, and enqueues
 * it again when the chain completes. OnCreate relies on the nodes cached by OnCacheObject to fix
 * the destination positions. Gate countdown items only advance when UpdateLogic is called; OnHide
 * hides everything under flyItemNode and destroys the items sitting in the queues.
 */
using Game.Bussiness;
using Game.BussinessData;
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game.Bussiness
{
    /// <summary>
    /// Each pooled item type below pairs a cloned GameObject with the components a handler touches,
    /// so a reused item needs no further Find calls. Items are put back in their queue from the
    /// completion callback of their own tween chain, not when they are requested.
    /// </summary>
    public class BattleFlyItemView : BaseViewExtend
    {
        
        #region fieldTemplate 模板类
        
        //爆炸
        private UIEffectLoader boomEffectLoader;
        //小爆炸
        private UIEffectLoader smallBoomEffectLoader;

        //节点
        private RectTransform flyItemNode; //特效节点
        /// <summary>
        /// Excluded by name from the mass hide in OnHide, and used as the parent of every
        /// BattleFlyItem created in AddFlyItem.
        /// </summary>
        private RectTransform groundFloor; //地板
        
        //飞sp节点
        private GameObject addSpTipsItemTemplate;
        /// <summary>
        /// Shared by PlayFlySpBoss, PlayFlySpGold and ShowAddSpTips, so a label used by one of them
        /// can be reused by another once it is back in the queue.
        /// </summary>
        private Queue<AddSpTipsItem> addSpTipsItemPool = new Queue<AddSpTipsItem>();
        
        //英雄染色显示倍数
        private GameObject heroMergeCountTipsItemTemplate;
        /// <summary>
        /// Shared by the timed tips in ShowHeroMergeCountTips and the persistent badge in
        /// ShowHeroMergeCount.
        /// </summary>
        private Queue<HeroMergeCountTipsItem> heroMergeCountTipsItemPool = new Queue<HeroMergeCountTipsItem>();

        //飞图标节点
        private GameObject flyItemTemplate;

        //穿越开格子文字动画
        private GameObject unlockGridItemTemplate;
        /// <summary>
        /// Target of every sp fly icon and of PlayFlyMonsterSp; converted into spDestinationPos in
        /// OnCreate.
        /// </summary>
        private RectTransform spDestination;
        /// <summary>
        /// Items here are reused with whatever effect they last loaded; GetUnlockGridItem reloads
        /// the effect only when the requested type maps to a different effect id.
        /// </summary>
        private Queue<UnlockGridItemItem> unlockGridItemPool = new Queue<UnlockGridItemItem>();

        /// <summary>
        /// Fly target for the unlock grid item; its position is cached in unlockGridDestinationPos
        /// during OnCreate.
        /// </summary>
        private RectTransform unlockGridDestination;
        /// <summary>
        /// Only read in OnCreate to compute openGridPos.
        /// </summary>
        private RectTransform btnOpenGrid;
        /// <summary>
        /// Start point of the place-hero fly item, cached as placeHeroPos during OnCreate.
        /// </summary>
        private RectTransform btnPlaceHero;

        //产出材料
        private GameObject produceMaterialItemTemplate;
        private Queue<ProduceMaterialItem> produceMaterialItemPool = new Queue<ProduceMaterialItem>();
        
        //关卡即将到来弹窗
        private GameObject gateReadyItemTemplate;
        /// <summary>
        /// Holds only gate items that are not on screen; visible ones are tracked in
        /// gateReadyShowItems until their countdown ends.
        /// </summary>
        private Queue<GateReadyItem> gateReadyItemPool = new Queue<GateReadyItem>();
        /// <summary>
        /// Gate popups that are currently counting down. UpdateLogic decrements and retires them;
        /// OnHide moves all of them back into gateReadyItemPool in one step.
        /// </summary>
        private List<GateReadyItem> gateReadyShowItems = new List<GateReadyItem>();

        //放置英雄飞行Item
        private GameObject dummyItemTemplate;
        /// <summary>
        /// PlaceHeroFlyItem, OpenGridFlyItem and both monster sp items are cloned from the same
        /// dummy template and only differ by the effect they load into it.
        /// </summary>
        private Queue<PlaceHeroFlyItem> placeHeroFlyItemPool = new Queue<PlaceHeroFlyItem>();
        private Queue<OpenGridFlyItem> openGridFlyItemPool = new Queue<OpenGridFlyItem>();
        
        /// <summary>
        /// These positions are in flyItemNode's local space and are computed once in OnCreate, so
        /// they assume the destination nodes do not move while the view stays alive.
        /// </summary>
        private Vector3 spDestinationPos;
        private Vector3 unlockGridDestinationPos;
        private Vector3 openGridPos;
        private Vector3 placeHeroPos;

        /// <summary>
        /// Items here already hold spModel and spImage found inside their loaded effect, which is
        /// why a pooled item can animate immediately while a new one waits for the load.
        /// </summary>
        private Queue<FlyMonsterSpItem> flyMonsterSpItemPool = new Queue<FlyMonsterSpItem>();
        /// <summary>
        /// Same idea as flyMonsterSpItemPool but for the drop that bounces in place and never flies
        /// to the sp counter.
        /// </summary>
        private Queue<BounceMonsterSpItem> bounceMonsterSpItemPool = new Queue<BounceMonsterSpItem>();

        //公会飞宝箱
        private GameObject guildFlyBoxItemTemplate;
        private RectTransform imgGuildChallengeBox;
        private Vector3 guildChallengeBoxPos;
        /// <summary>
        /// Recycled boxes keep their five effect loaders, which the next ShowGuildFlyBox call
        /// resets to a known active state before replaying.
        /// </summary>
        private Queue<GuildFlyBoxItem> guildFlyBoxItemPool = new Queue<GuildFlyBoxItem>();
        //周挑战分数飞图标
        private GameObject weekChallengeFireItemTemplate;
        /// <summary>
        /// Each item's button is re-bound on every ShowFlyWeekChallengeFireItem call so a click
        /// sends it straight to the score icon.
        /// </summary>
        private Queue<WeekChallengeFlyItemItem> weekChallengeFlyItemPool = new Queue<WeekChallengeFlyItemItem>();
        private RectTransform imgWeekChallengeScore;
        /// <summary>
        /// Recomputed on each ShowFlyWeekChallengeFireItem call from imgWeekChallengeScore, so the
        /// value cached in OnCreate is overwritten before it is read.
        /// </summary>
        private Vector3 weekChallengeScorePos;
        
        //英雄塔技能释放飞物品
        public RectTransform flyItemMoveNode;
        private GameObject rampartSkillItemTemplate;
        /// <summary>
        /// Recycled banners keep their effect loader and CanvasGroup references; alpha and scale
        /// are reset at the start of each use.
        /// </summary>
        private Queue<RampartSkillFlyItem> rampartSkillFlyItemPool = new Queue<RampartSkillFlyItem>();
        
        //圣诞飞宝箱
        private GameObject christmasFlyBoxItemTemplate;
        private RectTransform imgChristmasChallengeBox;
        private Vector3 christmasChallengeBoxPos;
        /// <summary>
        /// Mirrors the guild box pool; the Christmas variant also re-parents its show and explode
        /// effects during each run.
        /// </summary>
        private Queue<ChristmasFlyBoxItem> christmasFlyBoxItemPool = new Queue<ChristmasFlyBoxItem>();

        /// <summary>
        /// anim is only set by ShowAddSpTips, which destroys any previous chain before starting a
        /// new one; the sp fly paths show the label without a tween and hide it from a fly item
        /// callback.
        /// </summary>
        private class AddSpTipsItem
        {
            public GameObject obj;
            public RectTransform transform;
            public Text lblSp;
            public UIEffectLoader effectLoader;
            public CSLeanBase anim;
        }

        /// <summary>
        /// imgHeroIconBg and imgSkillIconBg are toggled against each other by the type argument:
        /// type 1 shows the hero icon with a count, type 2 shows a skill icon with a multiplier.
        /// </summary>
        private class HeroMergeCountTipsItem
        {
            public GameObject obj;
            public RectTransform transform;
            public Text lblPrefix;
            public UIEffectLoader effectLoader;
            public List<RectTransform> arrowList;
            public CSLeanBase anim;
            
            public Text lblNum;
            public Image imgIcon;
            
            public Image imgHeroIconBg;
            public Image imgSkillIconBg;
            public Image imgSkillIcon;
            public Image imgHeroIcon;
        }

        /// <summary>
        /// effectLoader is created per effect id in GetUnlockGridItem and parents its object under
        /// this item's transform with a sorting order added.
        /// </summary>
        private class UnlockGridItemItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            public CSLeanBase anim;
        }

        /// <summary>
        /// effectNode is the parent that GetProduceMaterialItem places the loaded effect under;
        /// imgIcon is given one fixed item icon when the item is first built.
        /// </summary>
        private class ProduceMaterialItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            public RectTransform effectNode;
            public Image imgIcon;
            public CSLeanBase anim;
        }

        /// <summary>
        /// time is the remaining countdown in the unit passed to ShowGateReady; the label shows it
        /// divided by 1000 and rounded up.
        /// </summary>
        private class GateReadyItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            public Text lblTime;
            /// <summary>
            /// Decremented by UpdateLogic; the item leaves the screen once this reaches 0 or below.
            /// </summary>
            public int time;
        }

        /// <summary>
        /// anim is destroyed and cleared in the finish callback before the item goes back to
        /// placeHeroFlyItemPool.
        /// </summary>
        private class PlaceHeroFlyItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            public CSLeanBase anim;
        }
        
        /// <summary>
        /// Built by GetOpenGridFlyItem with its own effect id, otherwise identical to
        /// PlaceHeroFlyItem.
        /// </summary>
        private class OpenGridFlyItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
        }

        private class FlyMonsterSpItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            /// <summary>
            /// spModel and spImage are children found inside the loaded effect object; they stay
            /// null until the effect load callback runs.
            /// </summary>
            public Transform spModel;
            public Transform spImage;
            public CSLeanBase anim;
        }

        /// <summary>
        /// Field layout matches FlyMonsterSpItem; only the tween chain and the effect id differ.
        /// </summary>
        private class BounceMonsterSpItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            public Transform spImage;
            public Transform spModel;
            public CSLeanBase anim;
        }

        private class WeekChallengeFlyItemItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            /// <summary>
            /// The root Button of the cloned template; clicking it cuts the intro animation short.
            /// </summary>
            public Button button;
            public Transform spModel;
            public CSLeanBase anim;
        }

        /// <summary>
        /// The box, its shadow and five effect loaders move together as one unit; ShowGuildFlyBox
        /// switches the loaders on and off at fixed points of the chain.
        /// </summary>
        private class GuildFlyBoxItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            public UIEffectLoader showEffectLoader;
            public UIEffectLoader bgEffectLoader;
            public UIEffectLoader explodeEffectLoader;
            public UIEffectLoader downEffectLoader;
            public UIEffectLoader bulletEffectLoader;
            public RectTransform imgShadow;
            public RectTransform imgBox;
            public CSLeanBase anim;
        }
        
        /// <summary>
        /// Values are cast to int and passed to BattleFlyItem.UpdateData, and sp additionally picks
        /// the sp counter as the fly destination in AddFlyItem.
        /// </summary>
        enum itemType
        {
            sp = 1,
            reward = 2,
        };

        /// <summary>
        /// Copied from the view's root Canvas so the extra Canvas added to new monster sp items
        /// uses the same shader channels.
        /// </summary>
        private AdditionalCanvasShaderChannels additionalShaderChannels;
        
        /// <summary>
        /// bg and lblName each carry a CanvasGroup so ShowFlyRampartSkillItem can fade them
        /// independently of the item's scale.
        /// </summary>
        private class RampartSkillFlyItem
        {
            public GameObject obj;
            public RectTransform transform;
            public UIEffectLoader effectLoader;
            public Image imgIcon;
            public CSLeanBase anim;

            public RectTransform bg;
            public CanvasGroup bgCanvasGroup;
            public Text lblName;
            public CanvasGroup nameCanvasGroup;
        }
        
        /// <summary>
        /// Same parts as GuildFlyBoxItem without a plain effectLoader; ShowChristmasFlyBox also
        /// hides imgBox when the box lands.
        /// </summary>
        private class ChristmasFlyBoxItem
        {
            public GameObject obj;
            public RectTransform transform;
            public RectTransform imgShadow;
            public RectTransform imgBox;
            public UIEffectLoader showEffectLoader;
            public UIEffectLoader bgEffectLoader;
            public UIEffectLoader explodeEffectLoader;
            public UIEffectLoader downEffectLoader;
            public UIEffectLoader bulletEffectLoader;
            public CSLeanBase anim;
        }
        
        #endregion


        public BattleFlyItemView(BaseView baseView) : base(baseView)
        {
        }

        /// <summary>
        /// Only the two shared boom loaders are released here; the pooled items are destroyed in
        /// OnHide.
        /// </summary>
        protected override void __delete()
        {
            // Each loader is nulled after DeleteMe so OnShow creates a fresh one if the view is
            // shown again.
            if (boomEffectLoader != null)
            {
                boomEffectLoader.DeleteMe();
                boomEffectLoader = null;
            }
            
            if (smallBoomEffectLoader != null)
            {
                smallBoomEffectLoader.DeleteMe();
                smallBoomEffectLoader = null;
            }
            
            base.__delete();
        }

        /// <summary>
        /// Every template and destination node is looked up by a fixed hierarchy path; a renamed
        /// prefab node leaves the matching field null and the handler that clones or measures it
        /// fails when it runs.
        /// </summary>
        public override void OnCacheObject()
        {
            flyItemNode = Find<RectTransform>("battle_run_node/fly_item_node");
            groundFloor = FindRectTransform(flyItemNode, "ground_floor");
            
            // Cast straight to RectTransform, so the child must exist and carry a RectTransform.
            flyItemMoveNode = (RectTransform)flyItemNode.Find("fly_item_move_node");
            
            heroMergeCountTipsItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "hero_merge_count_tips");
            addSpTipsItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "add_sp_tips");
            flyItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "fly_item");
            unlockGridItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "unlock_grid_item");
            produceMaterialItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "produce_material_item");
            gateReadyItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "gate_ready_item");
            guildFlyBoxItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "guild_fly_box_item");
            christmasFlyBoxItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "christmas_fly_box_item");
            dummyItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "dummy_item");
            weekChallengeFireItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "week_challenge_fire_item");
            rampartSkillItemTemplate = CustomUnityUtils.FindNodeGameObject(flyItemNode, "release_rampart_skill_item");
            
            // Destination nodes live outside flyItemNode; OnCreate converts their world positions
            // into flyItemNode's local space.
            spDestination = Find<RectTransform>("battle_run_node/op_node/sp_node");
            unlockGridDestination = Find<RectTransform>("battle_run_node/lock_grid_node/open_grid_num_node");
            btnOpenGrid = Find<RectTransform>("battle_run_node/op_node/btn_open_grid");
            btnPlaceHero = Find<RectTransform>("battle_run_node/op_node/btn_place_hero");
            imgGuildChallengeBox = Find<RectTransform>("battle_base_node/type_node/guild_challenge_node/top/boss_node/img_box");
            imgWeekChallengeScore = Find<RectTransform>("battle_base_node/type_node/week_challenge_node/count_node/lbl_score/img_fire");
            imgChristmasChallengeBox = Find<RectTransform>("battle_base_node/type_node/christmas_challenge_node/top/boss_node/img_box");

            // The root Canvas's shader channels are stored so new monster sp items can copy them
            // onto their own Canvas.
            Canvas canvas = baseView.transform.GetComponent<Canvas>();
            additionalShaderChannels = canvas.additionalShaderChannels;
        }

        /// <summary>
        /// Each handler is registered with generic arguments matching its parameter list, so the
        /// argument types a sender supplies must match these lists.
        /// </summary>
        public override void OnBindEvent()
        {
            BindEvent<Vector3, int, float, bool>(PlayFlySpBoss);
            BindEvent<Vector2, int, float, string>(PlayFlySpGold);
            BindEvent<string, int, Vector3>(ShowAddSpTips);
            BindEvent<BattleHeroEntity, int, int>(ShowHeroMergeCountTips);
            
            // Registered with the same argument types as ShowHeroMergeCountTips; the two differ in
            // that this one keeps a single persistent badge until HideHeroMergeCount.
            BindEvent<BattleHeroEntity, int, int>(ShowHeroMergeCount);
            BindEvent(HideHeroMergeCount);
            
            BindEvent<Vector3, int, float, bool, string>(ShowAddUnlockGridNum);
            BindEvent<Vector2, Vector2, int>(ShowGetProduceMaterial);

            BindEvent<Vector3, int>(ShowGateReady);
            BindEvent<int>(ShowPlaceHeroFlyItem);

            BindEvent<Vector3, Action<object>>(PlayFlyMonsterSp);
            BindEvent<Vector3>(PlayBounceMonsterSp);
            
            BindEvent<Vector3>(ShowGuildFlyBox);
            BindEvent<Vector3>(ShowChristmasFlyBox);

            BindEvent<Vector3, int>(ShowFlyWeekChallengeFireItem);
            
            BindEvent<FlyRampartSkillData>(ShowFlyRampartSkillItem);
        }

        /// <summary>
        /// Uses the nodes cached in OnCacheObject, so it has to run after that.
        /// InverseTransformPoint turns each node's world position into flyItemNode's local space,
        /// which is the space every fly tween in this class moves in.
        /// </summary>
        public override void OnCreate()
        {
            spDestinationPos = flyItemNode.InverseTransformPoint(spDestination.position);
            unlockGridDestinationPos = flyItemNode.InverseTransformPoint(unlockGridDestination.position);
            openGridPos = flyItemNode.InverseTransformPoint(btnOpenGrid.position);
            placeHeroPos = flyItemNode.InverseTransformPoint(btnPlaceHero.position);
            guildChallengeBoxPos = flyItemNode.InverseTransformPoint(imgGuildChallengeBox.position);
            weekChallengeScorePos = flyItemNode.InverseTransformPoint(imgWeekChallengeScore.position);
            christmasChallengeBoxPos = flyItemNode.InverseTransformPoint(imgChristmasChallengeBox.position);
        }

        /// <summary>
        /// The null checks keep repeated shows from creating duplicate loaders; OnHide only
        /// deactivates the loaders, so after the first show they are simply reused.
        /// </summary>
        public override void OnShow(object args = null)
        {
            if (boomEffectLoader == null)
            {
                // Runs once the effect object exists: it is placed under flyItemNode and given
                // sorting order 11 so it draws with the fly items. The loader starts inactive, so
                // nothing shows until a handler positions and activates it.
                Action<GameObject> callback = (GameObject obj) =>
                {
                    obj.transform.SetParentNormalized(flyItemNode);
                    int sortingOrder = 11;
                    UIUtils.SetEffectSortingOrder(obj, sortingOrder);
                };
                
                boomEffectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = 400020,
                    callback = callback,
                    active = OptResult.False
                });
                boomEffectLoader.Load();
            }
            
            if (smallBoomEffectLoader == null)
            {
                Action<GameObject> callback = (GameObject obj) =>
                {
                    obj.transform.SetParentNormalized(flyItemNode);
                    int sortingOrder = 11;
                    UIUtils.SetEffectSortingOrder(obj, sortingOrder);
                };
                
                smallBoomEffectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = 400072,
                    callback = callback,
                    active = OptResult.False
                });
                smallBoomEffectLoader.Load();
            }
        }

        /// <summary>
        /// Works in three stages: hide every child of flyItemNode except the ground floor, return
        /// on-screen gate popups to their pool, then empty each pool, deleting effect loaders,
        /// releasing sprites and destroying the GameObjects. Items still mid-tween are not in a
        /// queue here, so they are hidden rather than destroyed.
        /// </summary>
        public override void OnHide()
        {
            if (boomEffectLoader != null)
            {
                boomEffectLoader.SetActive(false);
            }

            if (smallBoomEffectLoader != null)
            {
                smallBoomEffectLoader.SetActive(false);
            }
            
            // Walks children from last to first and matches the ground floor by name, so any other
            // child that happens to share its name also stays visible.
            for (int i = flyItemNode.childCount; i >= 1; i--)
            {
                Transform child = flyItemNode.GetChild(i - 1);
                if (child.name != groundFloor.gameObject.name)
                {
                    child.SetSmartActive(false);
                }
            }
            
            // Done before the gate pool is drained below, so popups that were counting down are
            // destroyed together with the idle ones.
            foreach (GateReadyItem item in gateReadyShowItems)
            {
                item.obj.SetSmartActive(false);
                gateReadyItemPool.Enqueue(item);
            }
            gateReadyShowItems.Clear();

            // After this loop the queue is empty; Clear afterwards has nothing left to remove. The
            // same drain pattern repeats for each pool below.
            while (addSpTipsItemPool.Count > 0)
            {
                AddSpTipsItem item = addSpTipsItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            addSpTipsItemPool.Clear();
            
            while (christmasFlyBoxItemPool.Count > 0)
            {
                var item = christmasFlyBoxItemPool.Dequeue();
                if (item.showEffectLoader != null)
                {
                    item.showEffectLoader.DeleteMe();
                    item.showEffectLoader = null;
                }
                if (item.bgEffectLoader != null)
                {
                    item.bgEffectLoader.DeleteMe();
                    item.bgEffectLoader = null;
                }
                if (item.explodeEffectLoader != null)
                {
                    item.explodeEffectLoader.DeleteMe();
                    item.explodeEffectLoader = null;
                }
                if (item.downEffectLoader != null)
                {
                    item.downEffectLoader.DeleteMe();
                    item.downEffectLoader = null;
                }
                if (item.bulletEffectLoader != null)
                {
                    item.bulletEffectLoader.DeleteMe();
                    item.bulletEffectLoader = null;
                }
                GameObject.Destroy(item.obj);
                item = null;
            }
            christmasFlyBoxItemPool.Clear();
            
            while (heroMergeCountTipsItemPool.Count > 0)
            {
                HeroMergeCountTipsItem item = heroMergeCountTipsItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }

                if (item.imgHeroIcon != null)
                {
                    RemoveSprite(item.imgHeroIcon);
                }
                if (item.imgSkillIcon != null)
                {
                    RemoveSprite(item.imgSkillIcon);
                }

                GameObject.Destroy(item.obj);
            }
            heroMergeCountTipsItemPool.Clear();
            
            while (unlockGridItemPool.Count > 0)
            {
                UnlockGridItemItem item = unlockGridItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            unlockGridItemPool.Clear();
            
            while (produceMaterialItemPool.Count > 0)
            {
                ProduceMaterialItem item = produceMaterialItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }

                if (item.imgIcon != null)
                {
                    RemoveSprite(item.imgIcon);
                }
                
                GameObject.Destroy(item.obj);
            }
            produceMaterialItemPool.Clear();
            
            // Gate items own no effect loader or sprite, so only their GameObjects need
            // destroying.
            while (gateReadyItemPool.Count > 0)
            {
                GameObject.Destroy(gateReadyItemPool.Dequeue().obj);
            }
            gateReadyItemPool.Clear();
            
            while (placeHeroFlyItemPool.Count > 0)
            {
                PlaceHeroFlyItem item = placeHeroFlyItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            placeHeroFlyItemPool.Clear();

            while (openGridFlyItemPool.Count > 0)
            {
                OpenGridFlyItem item = openGridFlyItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            openGridFlyItemPool.Clear();

            while (flyMonsterSpItemPool.Count > 0)
            {
                FlyMonsterSpItem item = flyMonsterSpItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            flyMonsterSpItemPool.Clear();
            
            while (bounceMonsterSpItemPool.Count > 0)
            {
                BounceMonsterSpItem item = bounceMonsterSpItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            bounceMonsterSpItemPool.Clear();
            
            while (guildFlyBoxItemPool.Count > 0)
            {
                GuildFlyBoxItem item = guildFlyBoxItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                if (item.bgEffectLoader != null)
                {
                    item.bgEffectLoader.DeleteMe();
                    item.bgEffectLoader = null;
                }
                if (item.explodeEffectLoader != null)
                {
                    item.explodeEffectLoader.DeleteMe();
                    item.explodeEffectLoader = null;
                }
                if (item.downEffectLoader != null)
                {
                    item.downEffectLoader.DeleteMe();
                    item.downEffectLoader = null;
                }
                if (item.bulletEffectLoader != null)
                {
                    item.bulletEffectLoader.DeleteMe();
                    item.bulletEffectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            guildFlyBoxItemPool.Clear();
            
            while (weekChallengeFlyItemPool.Count > 0)
            {
                WeekChallengeFlyItemItem item = weekChallengeFlyItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            weekChallengeFlyItemPool.Clear();
            
            while (rampartSkillFlyItemPool.Count > 0)
            {
                RampartSkillFlyItem item = rampartSkillFlyItemPool.Dequeue();
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                GameObject.Destroy(item.obj);
            }
            rampartSkillFlyItemPool.Clear();
        }
        
        #region Sp飞行
        
        /// <summary>
        /// Shows a boom effect and a "+value" label at pos, then sends ten sp icons to the sp
        /// counter. pos is either already a flyItemNode local position (isUiPos) or a world
        /// position that is mirrored when the battle UI is flipped and projected through the entity
        /// camera. A waitTime of 0 becomes 0.45 s.
        /// </summary>
        public void PlayFlySpBoss(Vector3 pos, int value, float waitTime = 0f, bool isUiPos = false)
        {
            Vector2 uiPos;
            if (isUiPos)
            {
                uiPos = pos;
            }
            else
            {
                // Mirroring x before projection keeps the effect over the entity when
                // BattleDefine.isUIOverturn is set.
                if (BattleDefine.isUIOverturn)
                {
                    pos.x = -pos.x;
                }
                
                Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(pos);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out uiPos);
            }

            // Example: waitTime 0 gives endTime 0.45, so icon 1 starts collecting at 0.45 + 0.5 +
            // 0.05 = 1.0 s and icon 10 at 1.45 s.
            float endTime = waitTime == 0f ? 0.45f : waitTime;

            // Raised once per call; AddFlyItem raises the flag as false once for every icon that
            // arrives, so a call with ten icons sends ten false notifications.
            NotifyEvent("ChangeFlySpAnimFlag", true);
            
            // Toggling the loader off before on replays the effect even when it is still active
            // from an earlier call.
            if (boomEffectLoader != null)
            {
                boomEffectLoader.ChangePos(new Vector3(uiPos.x, uiPos.y, 0));
                boomEffectLoader.SetActive(false);
                boomEffectLoader.SetActive(true);
            }

            // GetAddSpTipsItem can return null when the template is missing or cloning fails; the
            // guard then logs and skips the label and the icons.
            AddSpTipsItem item = GetAddSpTipsItem();
            if (item != null && !BaseUtils.IsNull(item.lblSp) && !BaseUtils.IsNull(item.transform))
            {
                item.lblSp.text = "+" + value;
                // The label sits 100 units above the burst point and stays there; it has no tween
                // of its own on this path.
                item.transform.SetLocalPosition(uiPos.x, uiPos.y + 100, 0);
                item.transform.SetActive(true);

                // offset bounds the random scatter of each icon around uiPos in AddFlyItem, here
                // up to 50 units per axis.
                const int offset = 50;
                // Shared by all ten icon callbacks: the first icon to arrive hides the label and
                // returns it to the pool, and the flag stops the other nine from enqueuing the
                // same item again.
                bool returned = false;
                for (int i = 1; i <= 10; i++)
                {
                    AddFlyItem(itemType.sp, i, uiPos, endTime, offset, () =>
                    {
                        if (returned)
                        {
                            return;
                        }
                        returned = true;
                        if (item != null && !BaseUtils.IsNull(item.transform))
                        {
                            item.transform.SetSmartActive(false);
                        }
                        addSpTipsItemPool.Enqueue(item);
                    });
                }
            }
            else
            {
                PrintUtils.LogError($"[BattleFlyItemView] GetAddSpTipsItem failed: item={item}, lblSp={item?.lblSp}, transform={item?.transform}");
            }
        }

        /// <summary>
        /// Same flow as PlayFlySpBoss with four icons and a 20-unit scatter. pos is always treated
        /// as a world position, waitTime is used as given with no zero substitute, and the small
        /// boom only plays when effectType equals the one string checked below.
        /// </summary>
        private void PlayFlySpGold(Vector2 pos, int value, float waitTime, string effectType)
        {
            if (BattleDefine.isUIOverturn)
            {
                pos.x = -pos.x;
            }
            
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(pos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);

            NotifyEvent("ChangeFlySpAnimFlag", true);
            
            // Any other effectType value, including null, plays no burst effect but still flies
            // the icons.
            if (effectType == "小爆")
            {
                if (smallBoomEffectLoader != null)
                {
                    smallBoomEffectLoader.SetActive(false);
                    smallBoomEffectLoader.ChangePos(new Vector3(uiPos.x, uiPos.y, 0f));
                    smallBoomEffectLoader.SetActive(true);
                }
            }

            AddSpTipsItem item = GetAddSpTipsItem();
            if (item != null && !BaseUtils.IsNull(item.lblSp) && !BaseUtils.IsNull(item.transform))
            {
                item.lblSp.text = "+" + value;
                item.transform.SetLocalPosition(uiPos.x, uiPos.y + 100, 0);
                item.transform.SetActive(true);

                // Four icons with index 1 to 4 stagger their collection by 0.05 s each after
                // waitTime + 0.5 s.
                const int offset = 20;
                bool returned = false;
                for (int i = 1; i <= 4; i++)
                {
                    AddFlyItem(itemType.sp, i, uiPos, waitTime, offset, () =>
                    {
                        if (returned)
                        {
                            return;
                        }
                        returned = true;
                        if (item != null && !BaseUtils.IsNull(item.transform))
                        {
                            item.transform.SetSmartActive(false);
                        }
                        addSpTipsItemPool.Enqueue(item);
                    });
                }
            }
            else
            {
                PrintUtils.LogError($"[BattleFlyItemView] GetAddSpTipsItem failed in PlayFlySpGold: item={item}, lblSp={item?.lblSp}, transform={item?.transform}");
            }
        }

        /// <summary>
        /// 添加飞行的物品
        /// </summary>
        /// <param name="type">物品类型，1：sp 2：物品</param>
        /// <param name="index">物品动画下标1，2，3，4，5</param>
        /// <param name="uiPos">预设位置</param>
        /// <param name="delay">延迟播放</param>
        /// <param name="offset">随机偏移位置</param>
        /// <param name="callBack">达到目的地回调</param>
        /// <param name="itemConfig">物品配置</param>
        private void AddFlyItem(itemType type, int index, Vector2 uiPos, float delay, int offset, Action callBack, ItemDataInfo itemConfig = null)
        {
            // Creates or reuses a BattleFlyItem under groundFloor; item.Push in the completion
            // callback hands it back to that type's own pooling.
            BattleFlyItem item = BattleFlyItem.Create(flyItemTemplate, groundFloor);
            item.transform.SetLocalPosition(uiPos.x, uiPos.y, 0);
            item.UpdateData((int)type, itemConfig);

            // Only the sp branch assigns a destination; for reward items this stays Vector3's
            // default value.
            Vector3 tempDestination = default;
            if (type == itemType.sp)
            {
                tempDestination = spDestinationPos;
                
                // Sp icons get a random scale from 0.8 to 1.0 so a burst does not look uniform.
                float scale = BaseUtils.MathRandom(8, 10) * 0.1f;
                item.transform.SetLocalScale(scale, scale, 1f);
            }
            else if (type == itemType.reward)
            {
                // For reward items the caller's index is replaced by one derived from the item
                // config: 1 by default, 2 or 3 for the checked icon ids, and 3 for box-type items.
                index = 1;
                if (itemConfig.icon == 89982) //星币
                {
                    index = 1;
                }
                else if (itemConfig.icon == 14001) //蓝晶
                {
                    index = 2;
                }
                else if (itemConfig.cli_type == BackpackEumn.ItemClientType.Box) //宝箱
                {
                    index = 3;
                }
                
                item.transform.SetLocalScale(1f, 1f, 1f);
            }
            
            //随机
            int offsetUiPosX = BaseUtils.MathRandom(-offset, offset);
            int offsetUiPosY = BaseUtils.MathRandom(-offset, offset);

            //飞起
            var anim1 = new CSMoveAnchorTween(item.transform, new Vector2(uiPos.x + offsetUiPosX, uiPos.y + offsetUiPosY), 0.2f);
            // anim1 scatters the icon to uiPos plus a random offset within ±offset on each axis
            // over 0.2 s after delay.
            anim1.SetDelay(delay);
            anim1.SetEase(LeanTweenType.easeOutQuad);

            //收集
            var anim2 = new CSMoveAnchorTween(item.transform, tempDestination, 0.3f);
            // anim2 starts 0.5 s after the scatter's delay plus 0.05 s per index, so icons arrive
            // one after another. Example: delay 0.45 and index 3 start collection at 1.1 s and
            // land at 1.4 s.
            anim2.SetDelay(delay + 0.5f + 0.05f * index);
            anim2.SetEase(LeanTweenType.easeOutQuad);
            // Runs once per icon: returns it to its pool, clears the sp animation flag, then calls
            // the caller's callback.
            anim2.SetComplete((obj) =>
            {
                //回收
                if (item != null)
                {
                    item.Push();
                }
                
                NotifyEvent("ChangeFlySpAnimFlag", false);
                
                //回调
                if (callBack != null)
                {
                    callBack();
                }
            });

            // Both tweens are placed in one parallel group; the staggered delays make the
            // collection begin after the scatter.
            var anim = new CSParallelTween(new CSLeanBase[] { anim1, anim2 });

            // Activated only after both tweens are set, so the icon never shows at its old
            // position.
            item.gameObject.SetSmartActive(true);
            item.ShowFlyEffect(anim);
        }

        #endregion

        #region Sp飞行数字显示

        /// <summary>
        /// Pops text at pos (already in anchored UI coordinates), scales it up while rising 60
        /// units, holds, shrinks to zero and returns the label to the pool. num only selects the
        /// hold time.
        /// </summary>
        void ShowAddSpTips(string text, int num, Vector3 pos)
        {
            AddSpTipsItem item = GetAddSpTipsItem();
            if (item == null || BaseUtils.IsNull(item.lblSp) || BaseUtils.IsNull(item.transform))
            {
                PrintUtils.LogError($"[BattleFlyItemView] GetAddSpTipsItem failed in ShowAddSpTips: item={item}, lblSp={item?.lblSp}, transform={item?.transform}");
                return;
            }
            
            item.lblSp.text = text;

            // A pooled label may still reference the chain from its previous use; destroying it
            // stops that chain from hiding or re-enqueuing the label mid-way.
            if (item.anim != null)
            {
                item.anim.Destroy();
                item.anim = null;
            }

            // Starts at half size so the 1.5 then 1.1 scale steps read as a pop.
            item.transform.SetLocalScale(0.5f, 0.5f, 1f);
            item.transform.SetAnchoredPosition(pos.x, pos.y);
            item.transform.SetSmartActive(true);
            CSDelayTween anim1 = new CSDelayTween(0.1f);
            CSScaleTween anim2 = new CSScaleTween(item.transform, 1.5f, 0.2f);
            CSScaleTween anim3 = new CSScaleTween(item.transform, 1.1f, 0.08f);
            CSSequenceTween anim4 = new CSSequenceTween(new CSLeanBase[] { anim2, anim3 });

            CSMoveAnchorYTween anim5 = new CSMoveAnchorYTween(item.transform, pos.y + 60, 0.2f);

            CSParallelTween anim6 = new CSParallelTween(new CSLeanBase[] { anim4, anim5 });

            // Example: num 31 holds the label for 1.5 s, num 30 or less for 0.5 s.
            float time = num > 30 ? 1.5f : 0.5f;
            CSDelayTween anim7 = new CSDelayTween(time);

            CSScaleTween anim8 = new CSScaleTween(item.transform, 0, 0.1f);

            // The final callback hides the label, destroys its own chain and enqueues the item;
            // each step checks for null.
            CSCallBackTween anim9 = new CSCallBackTween(() =>
            {
                if (item != null && !BaseUtils.IsNull(item.transform))
                {
                    item.transform.SetSmartActive(false);
                }
                if (item != null && item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                if (item != null)
                {
                    addSpTipsItemPool.Enqueue(item);
                }
            });

            // Order: 0.1 s wait, pop and rise together, hold, shrink over 0.1 s, recycle.
            item.anim = new CSSequenceTween(new CSLeanBase[] { anim1, anim6, anim7, anim8, anim9 });
            item.anim.Play();
        }

        /// <summary>
        /// Returns a pooled label or clones a new one under flyItemNode. Returns null when the
        /// template is missing or cloning fails; a new clone without a lbl_sp text is still
        /// returned after logging.
        /// </summary>
        private AddSpTipsItem GetAddSpTipsItem()
        {
            AddSpTipsItem item;
            // TryDequeue gives false on an empty queue, which is the only path that clones.
            if (!addSpTipsItemPool.TryDequeue(out item))
            {
                // Without a template there is nothing to clone, so the caller gets null and logs
                // its own error.
                if (addSpTipsItemTemplate == null)
                {
                    UnityEngine.Debug.LogError("[BattleFlyItemView] addSpTipsItemTemplate is null, cannot create AddSpTipsItem");
                    return null;
                }
                
                item = new AddSpTipsItem();
                item.obj = UnityEngine.Object.Instantiate(addSpTipsItemTemplate);
                if (item.obj == null)
                {
                    PrintUtils.LogError("[BattleFlyItemView] Failed to instantiate addSpTipsItemTemplate");
                    return null;
                }
                item.transform = (RectTransform)item.obj.transform;
                
                item.transform.SetParentNormalized(flyItemNode);
                item.lblSp = item.transform.FindTextComponent("lbl_sp");
                if (item.lblSp == null)
                {
                    PrintUtils.LogError("[BattleFlyItemView] Failed to find 'lbl_sp' component in addSpTipsItemTemplate");
                }
            }
            else if (item != null)
            {
                // Check if the Unity objects were destroyed
                if (BaseUtils.IsNull(item.lblSp) || BaseUtils.IsNull(item.transform))
                {
                    // The broken item is dropped, not re-enqueued, and the recursive call tries
                    // the next pooled item or clones a fresh one.
                    PrintUtils.LogError("[BattleFlyItemView] Item from pool has null Unity components, discarding and creating new one");
                    // Create new one instead of reusing broken one
                    return GetAddSpTipsItem(); // Recursive call to create new item
                }
            }

            return item;
        }

        #endregion

        #region 英雄染色显示

        /// <summary>
        /// Shows a hero or skill badge above the hero for about 1.84 s and then recycles it. Calls
        /// with num below 1 or for a hero not on the local player's side do nothing.
        /// </summary>
        void ShowHeroMergeCountTips(BattleHeroEntity heroEntity, int type, int num)
        {
            if (num < 1)
            {
                return;
            }

            // battlePvpProxy.IsMe decides whether the group belongs to the local player; other
            // groups get no badge.
            int groupIndex = heroEntity.entityData.groupIndex;
            if (!battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }

            // Taken before the type checks, so a type other than 1 or 2 shows the label and icons
            // the item last held.
            HeroMergeCountTipsItem item = GetHeroMergeCountTipsItem();
            
            Vector3 heroPos = heroEntity.GetRenderPos();
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(heroPos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);

            int heroId = heroEntity.entityData.baseId;
            // Type 1 prints a count with a size tag, choosing between two localized formats by
            // hero id, and shows the hero icon; type 2 prints a multiplier and a skill icon.
            if (type == 1)
            {
                if (heroId == 40007)
                {
                    item.lblNum.text = string.Format(T.TI18N("<size=34>{0}个</size>"), num);
                }
                else
                {
                    item.lblNum.text = string.Format(T.TI18N("<size=34>{0}星</size>"), num);
                }
                item.lblNum.transform.SetLocalScaleSingle(0.8f);

                int iconId = BattleUtils.GetHeroIconId(heroId, groupIndex);
                SetSprite(item.imgHeroIcon, string.Format("Textures/Icon/Single/HeroIcon/{0}.png", iconId), null, false, false, 7);
                
                item.imgHeroIconBg.SetSmartActive(true);
                item.imgSkillIconBg.SetSmartActive(false);
            }
            else if (type == 2)
            {
                item.lblNum.text = string.Format("X<size=34>{0}</size>", num);
                item.lblNum.transform.SetLocalScaleSingle(0.9f);

                int iconId = BattleUtils.GetHeroIconId(heroId, groupIndex);

                if (heroId == 30037)
                {
                    iconId = 800292;
                }
                SetSprite(item.imgSkillIcon, string.Format("Textures/Icon/Single/hero_skill_icon/{0}.png", iconId));
                
                item.imgHeroIconBg.SetSmartActive(false);
                item.imgSkillIconBg.SetSmartActive(true);
            }
            
            // Destroying a leftover chain keeps an older recycle callback from hiding this badge
            // early.
            if (item.anim != null)
            {
                item.anim.Destroy();
                item.anim = null;
            }
            
            // Starts at zero scale 30 units above the hero, then pops to 1.5 and settles at 1.1
            // while rising to 90 units above it.
            item.transform.SetLocalScale(0f, 0f, 1f);
            item.transform.SetAnchoredPosition(uiPos.x, uiPos.y + 30);
            item.transform.SetSmartActive(true);
            CSDelayTween anim1 = new CSDelayTween(0.1f);
            CSScaleTween anim2 = new CSScaleTween(item.transform, 1.5f, 0.16f);
            CSScaleTween anim3 = new CSScaleTween(item.transform, 1.1f, 0.08f);
            CSSequenceTween anim4 = new CSSequenceTween(new CSLeanBase[] { anim2, anim3 });

            CSMoveAnchorYTween anim5 = new CSMoveAnchorYTween(item.transform, uiPos.y + 90, 0.16f);

            CSParallelTween anim6 = new CSParallelTween(new CSLeanBase[] { anim4, anim5 });

            CSDelayTween anim7 = new CSDelayTween(1.5f);

            CSScaleTween anim8 = new CSScaleTween(item.transform, 0, 0.1f);

            // Unlike ShowAddSpTips, only a non-null item and transform lead to recycling;
            // otherwise the item stays out of the pool.
            CSCallBackTween anim9 = new CSCallBackTween(() =>
            {
                if (item != null && item.transform != null)
                {
                    item.transform.SetSmartActive(false);
                    if (item.anim != null)
                    {
                        item.anim.Destroy();
                        item.anim = null;
                    }

                    heroMergeCountTipsItemPool.Enqueue(item);
                }
            });

            // Durations: 0.1 s wait, 0.16 s pop with 0.08 s settle, 1.5 s hold, 0.1 s shrink.
            item.anim = new CSSequenceTween(new CSLeanBase[] { anim1, anim6, anim7, anim8, anim9 });
            item.anim.Play();
        }

        /// <summary>
        /// The single badge shown by ShowHeroMergeCount; it stays out of the pool until
        /// HideHeroMergeCount returns it.
        /// </summary>
        private HeroMergeCountTipsItem heroMergeCountItem;
        /// <summary>
        /// Places one persistent badge above the hero and updates it in place on later calls, with
        /// no timer and no tween. It stays visible until HideHeroMergeCount runs.
        /// </summary>
        void ShowHeroMergeCount(BattleHeroEntity heroEntity, int type, int num)
        {
            int iconId;
            
            int groupIndex = heroEntity.entityData.groupIndex;
            if (!battlePvpProxy.IsMe(groupIndex))
            {
                return;
            }

            // Reuses the badge already on screen so repeated calls move and relabel it rather than
            // stacking new ones.
            HeroMergeCountTipsItem item = null;
            if (heroMergeCountItem != null)
            {
                item = heroMergeCountItem;
            }
            else
            {
                item = GetHeroMergeCountTipsItem();
            }
            
            Vector3 heroPos = heroEntity.GetRenderPos();
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(heroPos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);

            // When the group's random element change skill is on (changeTimes above 0), the hero's
            // step is within limitStep and the hero is not already in the random change state, the
            // badge is lifted 100 units more. Example: changeTimes 2, limitStep 3, step 2 puts it
            // 190 units above the hero.
            Dictionary<string, object> skillHeroElemRandomParams = battleHeroEchoAttributeCtrl.GetSkillRandomChangeHeroElem(groupIndex);
            if (skillHeroElemRandomParams != null)
            {
                int changeTimes = ConfigUtils.GetParamInt(skillHeroElemRandomParams, "changeTimes", 0); //个数  0关闭技能
                int limitStep = ConfigUtils.GetParamInt(skillHeroElemRandomParams, "limitStep", 0);
                // A changeTimes of 0 means the skill is off, so no extra offset applies.
                if (changeTimes > 0 && limitStep >= heroEntity.entityData.step)
                {
                    if (!heroEntity.IsState(BattleDefine.EntityState.random_change_hero))
                    {
                        uiPos.y = uiPos.y + 100;
                    }
                }
            }
            
            // Same text and icon rules as ShowHeroMergeCountTips, with one more hero id mapped to
            // a fixed skill icon for type 2.
            int heroId = heroEntity.entityData.baseId;
            if (type == 1)
            {
                if (heroId == 40007)
                {
                    item.lblNum.text = string.Format(T.TI18N("<size=34>{0}个</size>"), num);
                }
                else
                {
                    item.lblNum.text = string.Format(T.TI18N("<size=34>{0}星</size>"), num);
                }
                item.lblNum.transform.SetLocalScaleSingle(0.8f);

                iconId = BattleUtils.GetHeroIconId(heroId, groupIndex);
                SetSprite(item.imgHeroIcon, string.Format("Textures/Icon/Single/HeroIcon/{0}.png", iconId), null, false, false, 7);
                
                item.imgHeroIconBg.SetSmartActive(true);
                item.imgSkillIconBg.SetSmartActive(false);
            }
            else if (type == 2)
            {
                item.lblNum.text = string.Format("X<size=34>{0}</size>", num);
                item.lblNum.transform.SetLocalScaleSingle(0.9f);

                iconId = BattleUtils.GetHeroIconId(heroId, groupIndex);
                if (heroId == 30037)
                {
                    iconId = 800292;
                }
                else if (heroId == 40004) //流浪猫武士
                {
                    iconId = 800362;
                }
                
                SetSprite(item.imgSkillIcon, string.Format("Textures/Icon/Single/hero_skill_icon/{0}.png", iconId));
                
                item.imgHeroIconBg.SetSmartActive(false);
                item.imgSkillIconBg.SetSmartActive(true);
            }

            // Shown at full scale right away since this badge has no pop animation.
            item.transform.SetLocalScale(1f, 1f, 1f);
            item.transform.SetAnchoredPosition(uiPos.x, uiPos.y + 90);
            item.transform.SetSmartActive(true);

            // Stored so the next call and HideHeroMergeCount act on this same item.
            heroMergeCountItem = item;
        }

        /// <summary>
        /// No-op when no badge is showing. The item goes back to the shared pool, where
        /// ShowHeroMergeCountTips may pick it up.
        /// </summary>
        private void HideHeroMergeCount()
        {
            if (heroMergeCountItem == null)
            {
                return;
            }
            heroMergeCountTipsItemPool.Enqueue(heroMergeCountItem);
            heroMergeCountItem.transform.SetSmartActive(false);
            heroMergeCountItem = null;
        }

        /// <summary>
        /// New badges are cloned under flyItemNode and all icon images are looked up once by child
        /// path; pooled badges are returned as they are.
        /// </summary>
        private HeroMergeCountTipsItem GetHeroMergeCountTipsItem()
        {
            HeroMergeCountTipsItem item;
            // No null check on the template here, unlike GetAddSpTipsItem.
            if (!heroMergeCountTipsItemPool.TryDequeue(out item))
            {
                item = new HeroMergeCountTipsItem();
                item.obj = UnityEngine.Object.Instantiate(heroMergeCountTipsItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
                
                item.lblNum = item.transform.FindTextComponent("lbl_num");
                item.imgIcon = item.transform.GetNodeImageComponent("lbl_num/img_icon_bg/img_icon");
                item.imgHeroIconBg = item.transform.GetNodeImageComponent("lbl_num/img_hero_icon_bg");
                item.imgHeroIcon = item.transform.GetNodeImageComponent("lbl_num/img_hero_icon_bg/img_icon");
                item.imgSkillIconBg = item.transform.GetNodeImageComponent("lbl_num/img_skill_icon_bg");
                item.imgSkillIcon = item.transform.GetNodeImageComponent("lbl_num/img_skill_icon_bg/img_icon");
            }

            return item;
        }
        #endregion

        #region 开格子*增加可放置格子数

        /// <summary>
        /// Moves an unlock-grid effect from pos to the grid counter and then raises
        /// OnUnlockGridChange with num. With isUiPos the position is used as is and the boom effect
        /// plays there; otherwise pos is projected from world space with no mirroring and no boom.
        /// </summary>
        void ShowAddUnlockGridNum(Vector3 pos, int num, float waitTime, bool isUiPos, string type)
        {
            // The item's effect is chosen by type before the branch, so a recycled item may reload
            // its effect here.
            UnlockGridItemItem item = GetUnlockGridItem(type);
            if (isUiPos)
            {
                Vector2 temUiPos = pos;
                item.transform.SetLocalPosition(temUiPos.x, temUiPos.y, 0);
                Vector3 fromPos = new Vector3(temUiPos.x, temUiPos.y, 0);
                if (boomEffectLoader != null)
                {
                    boomEffectLoader.ChangePos(fromPos);
                    boomEffectLoader.SetActive(false);
                    boomEffectLoader.SetActive(true);
                }
            }
            else
            {
                // The world path leaves boomEffectLoader untouched.
                Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(pos);
                RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);
                item.transform.SetLocalPosition(uiPos.x, uiPos.y, 0);
            }

            // Loaded asynchronously by GetUnlockGridItem; setting it active here means it shows
            // once the load finishes.
            item.effectLoader.SetActive(true);
            item.transform.SetSmartActive(true);

            //等待
            var anim1 = new CSDelayTween(waitTime);

            //收集
            var anim2 = new CSMoveAnchorTween(item.transform, new Vector2(unlockGridDestinationPos.x, unlockGridDestinationPos.y), 1.4f);
            anim2.SetEase(LeanTweenType.easeOutQuad);

            // The effect is switched off before the recycle step so it does not linger on a hidden
            // item.
            var anim3 = new CSCallBackTween(() =>
            {
                item.effectLoader.SetActive(false);
            });

            //回收
            var anim4 = new CSCallBackTween(() =>
            {
                if (item.transform != null)
                {
                    item.transform.SetSmartActive(false);
                }
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                unlockGridItemPool.Enqueue(item);
                // Raised after the item is back in the pool, so a listener that calls
                // ShowAddUnlockGridNum again can reuse it at once.
                NotifyEvent("OnUnlockGridChange", num);
            });

            // Timeline: waitTime delay, 1.4 s flight to the counter with ease-out, effect off,
            // then recycle and notify.
            item.anim = new CSSequenceTween(new CSLeanBase[] { anim1, anim2, anim3, anim4 });
            item.anim.Play();
        }

        /// <summary>
        /// Maps type to an effect id: three exact strings each select their own id and anything
        /// else, including null, gets the fallback. The loader is reused only when its effect id
        /// already matches.
        /// </summary>
        private UnlockGridItemItem GetUnlockGridItem(string type)
        {
            int effectId = 0;
            if (type == "牛逼")
            {
                effectId = 400216;
            } else if (type == "冰"){
                effectId = 400244;
            } else if (type == "毒"){
                effectId = 400246;
            } else {
                effectId = 400127;
            }
            UnlockGridItemItem item;
            if (!unlockGridItemPool.TryDequeue(out item))
            {
                item = new UnlockGridItemItem();
                item.obj = UnityEngine.Object.Instantiate(unlockGridItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
            }

            // Changing effect deletes the old loader first so a recycled item never carries two
            // effects.
            if (item.effectLoader == null || item.effectLoader.effectId != effectId)
            {
                if (item.effectLoader != null)
                {
                    item.effectLoader.DeleteMe();
                    item.effectLoader = null;
                }
                
                // Centres the loaded effect on the item and adds 11 to its sorting order.
                Action<GameObject> effectLoaderCallBack = (obj) =>
                {
                    obj.transform.SetParentNormalizedPosition(item.transform, 0f, 0f, 0f);
                    UIUtils.AddEffectSortingOrder(obj, 11);
                };
                item.effectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = effectId,
                    callback = effectLoaderCallBack
                });
                item.effectLoader.Load();
            }

            return item;
        }

        #endregion
        
        #region 材料产出飘动

        /// <summary>
        /// Spawns six pickups from the same start; each picks its own random scatter and scale, so
        /// they fan out before converging on targetUiPos.
        /// </summary>
        void ShowGetProduceMaterial(Vector2 startUiPos, Vector2 targetUiPos, int num)
        {
            for (int i = 1; i <= 6; i++)
            {
                ShowGetProduceMaterialItem(startUiPos, targetUiPos, num);
            }
        }

        /// <summary>
        /// Both positions are local to flyItemNode. The item is shown only by the second step of
        /// its chain, after being moved to the start.
        /// </summary>
        void ShowGetProduceMaterialItem(Vector2 startUiPos, Vector2 targetUiPos, int num)
        {
            ProduceMaterialItem item = GetProduceMaterialItem();
            item.transform.SetLocalPosition(startUiPos.x, startUiPos.y, 0);
            item.effectLoader.SetActive(true);
            
            // Hides the item, destroys its chain and enqueues it; the last step of the chain
            // below.
            UnityAction finishCallBack = () =>
            {
                item.transform.SetSmartActive(false);
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                produceMaterialItemPool.Enqueue(item);
            };

            // Example: offsets of 30 and -45 send the pickup to startUiPos + (30, -45) during the
            // 0.2 s burst.
            int offsetUiPosX = BaseUtils.MathRandom(-60, 60);
            int offsetUiPosY = BaseUtils.MathRandom(-60, 60);

            // Random scale from 0.6 to 1.0, applied before the item becomes visible.
            float scale = BaseUtils.MathRandom(60, 100) * 0.01f;
            item.transform.SetLocalScale(scale, scale, 1f);
            
            // Timeline: zero-length wait, activate, 0.2 s burst, 0.8 s pause, 0.9 s flight to
            // target, recycle.
            CSDelayTween anim1 = new CSDelayTween(0); //等待
            CSCallBackTween anim1_5 = new CSCallBackTween(() =>
            {
                item.transform.SetSmartActive(true);
            });
            CSMoveAnchorTween anim2 = new CSMoveAnchorTween(item.transform, new Vector2(startUiPos.x + offsetUiPosX, startUiPos.y + offsetUiPosY),
                0.2f); //飞向随机的位置
            anim2.SetEase(LeanTweenType.easeOutQuad);
            CSDelayTween anim3 = new CSDelayTween(0.8f); //等待
            CSMoveAnchorTween anim4 = new CSMoveAnchorTween(item.transform, targetUiPos, 0.9f); //移动到目标位置
            anim4.SetEase(LeanTweenType.easeOutQuad);
            CSCallBackTween anim5 = new CSCallBackTween(finishCallBack); //完成

            // The chain is kept on the item so the finish callback can destroy it.
            item.anim = new CSSequenceTween(new CSLeanBase[] { anim1, anim1_5, anim2, anim3, anim4, anim5 });
            item.anim.Play();
        }

        /// <summary>
        /// Builds a pickup on first use: clone, fixed item icon, 0.8 scale and an effect parented
        /// to effect_node. Pooled items come back unchanged, keeping the scale their last run
        /// chose.
        /// </summary>
        private ProduceMaterialItem GetProduceMaterialItem()
        {
            ProduceMaterialItem item;
            produceMaterialItemPool.TryDequeue(out item);
            if (item == null)
            {
                item = new ProduceMaterialItem();
                item.obj = UnityEngine.Object.Instantiate(produceMaterialItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.effectNode = (RectTransform)item.transform.Find("effect_node");
                item.imgIcon = item.transform.GetNodeImageComponent("img_icon");
                // Reads a fixed entry from the item table, so the icon is the same for every
                // pickup.
                ItemDataInfo itemConfig = DT.DataItem.data_get[40000];
                SetSprite(item.imgIcon, UtilsPath.GetItemPath(itemConfig.icon));
                item.transform.SetParentNormalized(flyItemNode);
                item.transform.SetLocalScale(0.8f, 0.8f, 1f);
                // Runs when the effect loads: puts it under effectNode and adds 10 to its sorting
                // order.
                Action<GameObject> effectLoaderCallBack = obj =>
                {
                    obj.transform.SetParentNormalizedPosition(item.effectNode);
                    UIUtils.AddEffectSortingOrder(obj, 10);
                };
                item.effectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = 400138,
                    callback = effectLoaderCallBack
                });
                item.effectLoader.Load();
            }

            return item;
        }

        #endregion

        #region 关卡即将到来弹窗
        /// <summary>
        /// Shows a countdown popup above a world position. waitTime is stored on the item and
        /// counted down by UpdateLogic, which also hides it.
        /// </summary>
        void ShowGateReady(Vector3 pos, int waitTime)
        {
            GateReadyItem item = GetGateReadyItem();
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(pos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);
            item.transform.SetLocalPosition(uiPos.x, uiPos.y, 0);
            item.time = waitTime;
            // Shows whole units rounded up; example: waitTime 2500 displays 3.
            item.lblTime.text = ((int) Math.Ceiling(waitTime / 1000f)).ToString();
            item.transform.SetSmartActive(true);
            // Must be tracked here or UpdateLogic never retires it.
            gateReadyShowItems.Add(item);
        }

        /// <summary>
        /// Pooled items are reused without resetting their label; ShowGateReady sets it on each
        /// use.
        /// </summary>
        private GateReadyItem GetGateReadyItem()
        {
            GateReadyItem item;
            gateReadyItemPool.TryDequeue(out item);
            if (item == null)
            {
                item = new GateReadyItem();
                item.obj = UnityEngine.Object.Instantiate(gateReadyItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
                item.lblTime = item.transform.FindTextComponent("lbl_time");
            }

            return item;
        }
        #endregion


        #region 飞放置英雄/开启格子
        /// <summary>
        /// Flies an effect from the place-hero button to the screen position of a grid cell along a
        /// curve, turning it to face its direction of travel, then shrinks it to zero and recycles
        /// it.
        /// </summary>
        void ShowPlaceHeroFlyItem(int grid)
        {
            PlaceHeroFlyItem item = GetPlaceHeroFlyItem();
            // placeHeroPos is already local to flyItemNode, while the grid position comes from
            // world space and is projected.
            Vector3 startPos = placeHeroPos;
            Vector3 gridPos = battleLevelProxy.GetGridPosByXYZ(grid).vec3;
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(gridPos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 gridUiPos);
            item.transform.SetLocalPosition(startPos.x, startPos.y, 0);
            item.transform.SetLocalScale(1f, 1f, 1f);
            // Turning the object off then on gives a fresh activation even when the pooled object
            // is still active.
            item.obj.SetActive(false);
            item.obj.SetActive(true);

            // Hides by scaling to zero instead of deactivating; the next use restores scale 1.
            UnityAction finishCallBack = () =>
            {
                item.transform.SetLocalScale(0, 0, 0);
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                placeHeroFlyItemPool.Enqueue(item);
            };

            // The centre point ends up with the start's x and the target's y. Example: start (100,
            // -400) and target (-50, 200) give centre (100, 200), so the path rises first and then
            // bends sideways.
            Vector3 tempStartPos = new Vector3(startPos.x, startPos.y, 0);
            Vector3 tempTargetPos = new Vector3(gridUiPos.x, gridUiPos.y, 0);
            
            Vector3 temp1 = tempTargetPos - tempStartPos;
            Vector3 tempCenterPos = new Vector3(startPos.x + temp1.x, startPos.y + temp1.y, 0);
            tempCenterPos.x = tempCenterPos.x + tempStartPos.x - tempTargetPos.x;
            Vector2 lastUiPos = new Vector2(startPos.x, startPos.y);
            // Value runs from 0 to 1 over 0.6 s; CurveUtils.Curve2 samples the path defined by
            // start, centre and target at that value.
            var anim1 = new CSToFloatValueTween(0, 1, 0.6f, value =>
            {
                Vector3 uiPos = CurveUtils.Curve2(tempStartPos, tempCenterPos, tempTargetPos, value);
                item.transform.SetLocalPosition(uiPos.x, uiPos.y, uiPos.z);
                Vector2 tempUiPos = new Vector2(uiPos.x, uiPos.y);
                Vector2 tempDistance = tempUiPos - lastUiPos;
                // Before 90 percent of the path the heading is always updated; after that only
                // when the step moved more than 1 unit on both axes, so tiny final steps do not
                // swing the rotation.
                if (value < 0.9 || (Math.Abs(tempDistance.x) > 1 && Math.Abs(tempDistance.y) > 1))
                {
                    // Vector2.Angle returns an unsigned angle from straight up, from 0 to 180
                    // degrees; negating it for rightward motion turns it clockwise, matching
                    // Unity's positive-is-counterclockwise z rotation.
                    float angles = Vector2.Angle(new Vector2(0f, 1f), (tempUiPos - lastUiPos));
                    if (tempUiPos.x > lastUiPos.x)
                    {
                        angles = -angles;
                    }

                    item.transform.SetLocalEulerAngles(0, 0, angles);
                    lastUiPos = new Vector2(tempUiPos.x, tempUiPos.y);
                }
            });
            
            // The chain is the 0.6 s curve followed by the recycle callback.
            var anim2 = new CSCallBackTween(finishCallBack);
            item.anim = new CSSequenceTween(new CSLeanBase[] { anim1, anim2 });
            item.anim.Play();
        }

        /// <summary>
        /// New items get a loaded effect parented under them with 10 added to its sorting order;
        /// pooled items already hold it.
        /// </summary>
        private PlaceHeroFlyItem GetPlaceHeroFlyItem()
        {
            PlaceHeroFlyItem item;
            placeHeroFlyItemPool.TryDequeue(out item);
            if (item == null)
            {
                item = new PlaceHeroFlyItem();
                item.obj = UnityEngine.Object.Instantiate(dummyItemTemplate);
                item.transform = (RectTransform)item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
                
                Action<GameObject> callback = (GameObject obj) =>
                {
                    obj.transform.SetParentNormalized(item.transform);
                    int sortingOrder = 10;
                    UIUtils.AddEffectSortingOrder(obj, sortingOrder);
                };
                
                item.effectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = 400361, 
                    callback = callback
                });
                item.effectLoader.Load();
            }

            return item;
        }

        /// <summary>
        /// Same build as GetPlaceHeroFlyItem with a different effect id and the openGridFlyItemPool
        /// queue.
        /// </summary>
        private OpenGridFlyItem GetOpenGridFlyItem()
        {
            OpenGridFlyItem item;
            openGridFlyItemPool.TryDequeue(out item);
            if (item == null)
            {
                item = new OpenGridFlyItem();
                item.obj = UnityEngine.Object.Instantiate(dummyItemTemplate);
                item.transform = (RectTransform)item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
                
                Action<GameObject> callback = (GameObject obj) =>
                {
                    obj.transform.SetParentNormalized(item.transform);
                    int sortingOrder = 10;
                    UIUtils.AddEffectSortingOrder(obj, sortingOrder);
                };
                
                item.effectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = 400362, 
                    callback = callback
                });
                item.effectLoader.Load();
            }

            return item;
        }
        


        /// <summary>
        /// Advances every visible gate countdown by delta, in the same unit as the waitTime given
        /// to ShowGateReady. Example: 1200 then deltas of 500 and 800 show 1 and then retire the
        /// popup.
        /// </summary>
        public void UpdateLogic(int delta)
        {
            // Indices are collected during the scan and removed afterwards, so the loop never
            // changes the list it is walking.
            List<int> removeIndex = new List<int>();
            for (int i = 0; i < gateReadyShowItems.Count; i++)
            {
                GateReadyItem item = gateReadyShowItems[i];
                // A countdown at exactly 0 counts as finished.
                item.time -= delta;
                if (item.time > 0)
                {
                    item.lblTime.text = ((int) Math.Ceiling(item.time / 1000f)).ToString();
                }
                else
                {
                    item.obj.SetSmartActive(false);
                    gateReadyItemPool.Enqueue(item);
                    removeIndex.Add(i);
                }
            }
            // Removing from the highest index down keeps the lower recorded indices valid.
            for (int i = removeIndex.Count - 1; i >= 0; i--)
            {
                gateReadyShowItems.RemoveAt(removeIndex[i]);
            }
        }
        #endregion
        
        
        /// <summary>
        /// Pops an sp coin at a world position, flips it from model to image, then flies it to the
        /// sp counter and calls callback with null at the end. A pooled item starts right away; a
        /// new one starts only when its effect finishes loading.
        /// </summary>
        private void PlayFlyMonsterSp(Vector3 pos, Action<object> callback)
        {
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(pos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);

            // The cb closure captures the item variable itself, so the item built in the else
            // branch is what cb sees when the load callback runs it.
            bool isPool = flyMonsterSpItemPool.TryDequeue(out FlyMonsterSpItem item);
            // Resets the item to zero scale at the start point with the model showing and the
            // image hidden, since a pooled item keeps its last state.
            Action cb = () =>
            {
                RectTransform itemTransform = item.transform;
                itemTransform.SetLocalPosition(uiPos.x, uiPos.y, 0f);
                itemTransform.SetLocalScale(0f, 0f, 0f);
                item.spModel.SetLocalEulerAngles(-312.8f, 148f, 0f);
                item.spImage.SetLocalPosition(0f, 0f, 0f);
                item.spModel.SetSmartActive(true);
                item.spImage.SetSmartActive(false);
                itemTransform.SetActive(true);

                // Flight time is distance / 2000, with each squared axis difference truncated to
                // int. Example: dx 300 and dy 400 give sqrt(90000 + 160000) = 500, so 0.25 s.
                float moveTime = (float)Math.Sqrt((int)((spDestinationPos.x - uiPos.x) * (spDestinationPos.x - uiPos.x)) +
                                                  (int)((spDestinationPos.y - uiPos.y) * (spDestinationPos.y - uiPos.y))) / 2000f;

                // Over the first 0.5 s the coin rises 70 units and falls back, scales from 0 to
                // 1.1 and then 1, and spins its model before swapping it for the image.
                var anim1 = new CSMoveLocalYTween(itemTransform, uiPos.y + 70f, 0.2667f);
                anim1.SetEase(LeanTweenType.easeOutCubic);
                var anim2 = new CSMoveLocalYTween(itemTransform, uiPos.y, 0.2333f);
                anim2.SetEase(LeanTweenType.easeInOutSine);
                CSSequenceTween anim12 = new CSSequenceTween(new CSLeanBase[] { anim1, anim2 });
                
                var anim3 = new CSScaleTween(itemTransform, 1.1f, 0.1667f);
                anim3.SetEase(LeanTweenType.easeOutCubic);
                var anim4 = new CSScaleTween(itemTransform, 1f, 0.3333f);
                anim4.SetEase(LeanTweenType.easeInOutSine);
                CSSequenceTween anim34 = new CSSequenceTween(new CSLeanBase[] { anim3, anim4 });
                
                // The swap to the image happens when the 0.5 s rotation completes.
                var anim5 = new CSRotationLocalTween(item.spModel, new Vector3(6.7f, 31f, -360.8f), 0.5f);
                CSCallBackTween anim6 = new CSCallBackTween(() =>
                {
                    item.spModel.SetSmartActive(false);
                    item.spImage.SetSmartActive(true);
                });
                CSSequenceTween anim56 = new CSSequenceTween(new CSLeanBase[] { anim5, anim6 });

                // Jump, scale and spin run together as one parallel group.
                CSParallelTween anim123456 = new CSParallelTween(new CSLeanBase[] { anim12, anim34, anim56 });

                // From 0.5 s the image eases to a local y of 0.05 over 0.5 s.
                var anim7 = new CSDelayTween(0.5f);
                var anim8 = new CSMoveLocalYTween(item.spImage, 0.05f, 0.5f);
                anim8.SetEase(LeanTweenType.easeInOutSine);
                CSSequenceTween anim78 = new CSSequenceTween(new CSLeanBase[] { anim7, anim8 });
                
                // From 0.7 s the coin moves to the sp counter and shrinks to 0.7 over the computed
                // flight time.
                CSDelayTween anim9 = new CSDelayTween(0.7f);
                CSMoveAnchorTween anim10 = new CSMoveAnchorTween(itemTransform, spDestinationPos, moveTime);
                CSScaleTween anim11 = new CSScaleTween(itemTransform, 0.7f, moveTime);

                CSParallelTween anim910111213 = new CSParallelTween(new CSLeanBase[] {anim10, anim11});
                CSSequenceTween anim9101112 = new CSSequenceTween(new CSLeanBase[] { anim9, anim910111213 });

                item.anim = new CSParallelTween(new CSLeanBase[] { anim123456, anim78, anim9101112});
                // Recycles the coin and then calls callback once, for every coin, whether pooled
                // or new.
                item.anim.SetComplete((obj) =>
                {
                    if (item.anim != null)
                    {
                        item.anim.Destroy();
                        item.anim = null;
                    }
                    
                    itemTransform.SetSmartActive(false);
                    flyMonsterSpItemPool.Enqueue(item);

                    if (callback != null)
                    {
                        callback(null);
                    }
                });
                item.anim.Play();
            };

            // A pooled item already has spModel and spImage, so it can animate now.
            if (isPool)
            {
                cb();
            }
            else
            {
                // Built from the dummy template under flyItemNode, then given its own Canvas
                // before the effect loads.
                item = new FlyMonsterSpItem();
                item.obj = UnityEngine.Object.Instantiate(dummyItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
                
                // The override sorting with order 12 draws the coin above siblings, and copying
                // the root's shader channels keeps the canvas consistent with the view.
                Canvas canvas = item.obj.AddComponent<Canvas>();
                canvas.overrideSorting = true;
                canvas.additionalShaderChannels = additionalShaderChannels;
                canvas.sortingOrder = 12;
                
                // On load: parent the effect, add 10 to its sorting order, find the model and
                // image children inside it, then run the animation.
                Action<GameObject> callback2 = (GameObject obj) =>
                {
                    Transform objTransform = obj.transform;
                    obj.transform.SetParentNormalized(item.transform);
                    int sortingOrder = 10;
                    UIUtils.AddEffectSortingOrder(obj, sortingOrder);
                    
                    item.spModel = objTransform.Find("texiao/jinbi");
                    item.spImage = objTransform.Find("texiao/other383_Blend");
                    cb();
                };

                item.effectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = 410083, 
                    callback = callback2
                });
                item.effectLoader.Load();
            }
        }

        /// <summary>
        /// Same pop, spin and swap as PlayFlyMonsterSp at a world position, but the coin stays
        /// where it landed and there is no completion callback.
        /// </summary>
        private void PlayBounceMonsterSp(Vector3 pos)
        {
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(pos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);

            // As in PlayFlyMonsterSp, cb reads the captured item variable, which the else branch
            // assigns before loading.
            bool isPool = bounceMonsterSpItemPool.TryDequeue(out BounceMonsterSpItem item);
            Action cb = () =>
            {
                RectTransform itemTransform = item.transform;
                itemTransform.SetLocalPosition(uiPos.x, uiPos.y, 0f);
                itemTransform.SetLocalScale(0f, 0f, 0f);
                item.spModel.SetLocalEulerAngles(-312.8f, 148f, 0f);
                item.spImage.SetLocalPosition(0f, 0f, 0f);
                item.spModel.SetSmartActive(true);
                item.spImage.SetSmartActive(false);
                itemTransform.SetActive(true);
                
                var anim1 = new CSMoveLocalYTween(itemTransform, uiPos.y + 70f, 0.2667f);
                anim1.SetEase(LeanTweenType.easeOutCubic);
                var anim2 = new CSMoveLocalYTween(itemTransform, uiPos.y, 0.2333f);
                anim2.SetEase(LeanTweenType.easeInOutSine);
                CSSequenceTween anim9 = new CSSequenceTween(new CSLeanBase[] { anim1, anim2 });
                
                var anim3 = new CSScaleTween(itemTransform, 1.1f, 0.1667f);
                anim3.SetEase(LeanTweenType.easeOutCubic);
                var anim4 = new CSScaleTween(itemTransform, 1f, 0.3333f);
                anim4.SetEase(LeanTweenType.easeInOutSine);
                CSSequenceTween anim34 = new CSSequenceTween(new CSLeanBase[] { anim3, anim4 });

                var anim5 = new CSRotationLocalTween(item.spModel, new Vector3(6.7f, 31f, -360.8f), 0.5f);
                CSCallBackTween anim6 = new CSCallBackTween(() =>
                {
                    item.spModel.SetSmartActive(false);
                    item.spImage.SetSmartActive(true);
                });
                CSSequenceTween anim56 = new CSSequenceTween(new CSLeanBase[] { anim5, anim6 });

                CSParallelTween anim123456 = new CSParallelTween(new CSLeanBase[] { anim9, anim34, anim56 });
                
                // From 0.7 s the image moves to a local y of 0.5 over 0.3 s with a sharp ease-in.
                var anim7 = new CSDelayTween(0.7f);
                var anim8 = new CSMoveLocalYTween(item.spImage, 0.5f, 0.3f);
                anim8.SetEase(LeanTweenType.easeInQuint);
                CSSequenceTween anim78 = new CSSequenceTween(new CSLeanBase[] { anim7, anim8 });

                // When both groups finish, the coin is hidden and returned to
                // bounceMonsterSpItemPool.
                item.anim = new CSParallelTween(new CSLeanBase[] { anim123456, anim78});
                item.anim.SetComplete((obj) =>
                {
                    if (item.anim != null)
                    {
                        item.anim.Destroy();
                        item.anim = null;
                    }
                    
                    itemTransform.SetSmartActive(false);
                    bounceMonsterSpItemPool.Enqueue(item);
                });
                item.anim.Play();
            };

            if (isPool)
            {
                cb();
            }
            else
            {
                // Unlike the flying coin, no extra Canvas is added here.
                item = new BounceMonsterSpItem();
                item.obj = UnityEngine.Object.Instantiate(dummyItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);

                Action<GameObject> callback = (GameObject obj) =>
                {
                    Transform objTransform = obj.transform;
                    obj.transform.SetParentNormalized(item.transform);
                    int sortingOrder = 10;
                    UIUtils.AddEffectSortingOrder(obj, sortingOrder);
                    
                    item.spModel = objTransform.Find("texiao/jinbi");
                    item.spImage = objTransform.Find("texiao/other383_Blend");
                    cb();
                };

                item.effectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = 410084, 
                    callback = callback
                });
                item.effectLoader.Load();
            }
        }
        
        #region 公会挑战飞宝箱

        /// <summary>
        /// Drops a box 80 units above a world position, arcs it out and down to a random landing
        /// spot, plays landing and burst effects over about 1.8 s, then flies it to the guild box
        /// icon and recycles it.
        /// </summary>
        private void ShowGuildFlyBox(Vector3 startPos)
        {
            GuildFlyBoxItem item;
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(startPos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);
            // The extra 80 units lift the start above the projected point.
            uiPos.y += 80;
            
            // A new box is built once with a shadow, a box image and five effect loaders, all but
            // the show effect starting inactive.
            guildFlyBoxItemPool.TryDequeue(out item);
            if (item == null)
            {
                item = new GuildFlyBoxItem();
                item.obj = UnityEngine.Object.Instantiate(guildFlyBoxItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
                item.imgShadow = (RectTransform)item.transform.Find("img_shadow");
                item.imgBox = (RectTransform)item.transform.Find("img_box");
                item.showEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 410123, parent = item.transform, sortingOrder = 13
                });
                item.bgEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 400544, parent = item.transform, sortingOrder = 13, active = false
                });
                item.explodeEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 400545, parent = item.transform, sortingOrder = 13, active = false
                });
                item.downEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 400546, parent = item.transform, sortingOrder = 13, active = false
                });
                item.bulletEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 410469, parent = item.transform, sortingOrder = 13, active = false
                });
            }

            RectTransform itemTransform = item.transform;
            // Show and explode effects are re-centred on the box each run.
            item.showEffectLoader.ChangePos(new Vector3(0, 0, 0));
            item.explodeEffectLoader.ChangePos(new Vector3(0, 0, 0));
            
            itemTransform.SetLocalPosition(uiPos.x, uiPos.y, 0);
            // Starts at zero scale and grows to 1 over 0.3333 s while moving.
            itemTransform.SetLocalScale(0f, 0f, 0f);
            item.imgShadow.SetSmartActive(true);

            item.showEffectLoader.ChangeScale(new Vector3(1, 1, 1));
            item.showEffectLoader.SetActive(false);
            item.showEffectLoader.SetActive(true);
            item.bgEffectLoader.SetActive(false);
            item.explodeEffectLoader.SetActive(false);
            item.downEffectLoader.SetActive(false);
            item.bulletEffectLoader.SetActive(false);

            itemTransform.SetActive(true);

            // The landing point lies on a circle of radius sqrt(stopR), about 186.75 units, below
            // the start. A random whole x from 1 to the truncated radius with a random sign picks
            // the spot, and gitterWorkY is the negative y on that circle.
            float speedX = 0.29310346f;
            
            float stopR = 34877.05f;
            float r2 = (float)Math.Sqrt(stopR);
            // Example: gitterWork 100 gives gitterWorkY = -sqrt(34877.05 - 10000), about -157.7,
            // and posX = 100 × 0.2931, about 29.3.
            int gitterWork = BaseUtils.MathRandom(1, (int)r2);
            gitterWork = BaseUtils.MathRandom(1, 2) == 1? gitterWork : -gitterWork;
            // Negating the root keeps the landing below the start point.
            double gitterWorkY = -Math.Sqrt(stopR - Math.Pow(gitterWork, 2));
            float posX = gitterWork * speedX;

            float posY = 53.30f;
            
            // With the example values the box first moves to (x + 29.3, y + 53.3) over 0.2667 s,
            // then to (x + 100, y - 157.7) over 0.3 s.
            var anim1 = new CSScaleTween(itemTransform, 1f, 0.3333f);
            anim1.SetEase(LeanTweenType.easeOutCubic);
            var anim2 = new CSMoveLocalXTween(itemTransform, uiPos.x + posX, 0.2667f);
            anim2.SetEase(LeanTweenType.easeInQuad);
            var anim3 = new CSMoveLocalYTween(itemTransform, uiPos.y + posY, 0.2667f);
            anim3.SetEase(LeanTweenType.easeOutSine);
            CSParallelTween anim23 = new CSParallelTween(new CSLeanBase[] { anim2, anim3 });

            var anim4 = new CSMoveLocalXTween(itemTransform, uiPos.x + gitterWork, 0.3f);
            anim4.SetEase(LeanTweenType.easeOutQuad);
            var anim5 = new CSMoveLocalYTween(itemTransform, (uiPos.y + (float)gitterWorkY), 0.3f);
            anim5.SetEase(LeanTweenType.easeInOutSine);
            CSParallelTween anim45 = new CSParallelTween(new CSLeanBase[] { anim4, anim5 });

            CSSequenceTween anim2345 = new CSSequenceTween(new CSLeanBase[] { anim23, anim45 });
            CSParallelTween anim12345 = new CSParallelTween(new CSLeanBase[] { anim1, anim2345 });

            // On landing, the background and down effects switch on.
            var anim6 = new CSCallBackTween(() =>
            {
                item.bgEffectLoader.SetActive(true);
                item.downEffectLoader.SetActive(true);
            });

            // After 1.63 s the explode effect plays, and 0.15 s later the shadow, background and
            // down effects switch off and the bullet effect switches on.
            CSDelayTween anim7 = new CSDelayTween(1.63f);

            CSCallBackTween anim8 = new CSCallBackTween(() =>
            {
                item.explodeEffectLoader.SetActive(true);
            });

            CSDelayTween anim9 = new CSDelayTween(0.15f);

            CSCallBackTween anim12 = new CSCallBackTween(() =>
            {
                item.imgShadow.SetSmartActive(false);
                item.bgEffectLoader.SetActive(false);
                item.downEffectLoader.SetActive(false);
                item.bulletEffectLoader.SetActive(true);
            });

            // Final 0.6667 s flight to the guild box icon's cached position.
            var anim13 = new CSMoveLocalTween(itemTransform, guildChallengeBoxPos, 0.6667f);
            anim13.SetEase(LeanTweenType.easeOutQuad);
            
            item.anim = new CSSequenceTween(new CSLeanBase[] { anim12345, anim6, anim7, anim8, anim9, anim12, anim13});
            // Effects left active here, such as the bullet, are switched off at the start of the
            // next call.
            item.anim.SetComplete((obj) =>
            {
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                
                itemTransform.SetSmartActive(false);
                guildFlyBoxItemPool.Enqueue(item);
            });
            item.anim.Play();
        }
        #endregion
        
        #region 周挑战宝箱分数
        /// <summary>
        /// Drops a fire icon 100 units above a world position with a bounce and squash, then flies
        /// it to the score icon. On arrival it is recycled and UpdateWeekChallengeScore is raised
        /// with score; clicking the icon starts the flight right away.
        /// </summary>
        private void ShowFlyWeekChallengeFireItem(Vector3 pos, int score)
        {
            WeekChallengeFlyItemItem item;
            
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(pos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);
            // The icon bounces down about 98 units from here, so it ends close to the projected
            // point.
            uiPos.y += 100;
            
            weekChallengeFlyItemPool.TryDequeue(out item);
            
            if (item == null)
            {
                item = new WeekChallengeFlyItemItem();
                item.obj = UnityEngine.Object.Instantiate(weekChallengeFireItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
                // Taken from the clone's root, so the template's root must carry a Button.
                item.button = item.transform.GetComponent<Button>();
                
                Action<GameObject> callback = (GameObject obj) =>
                {
                    obj.transform.SetParentNormalized(item.transform);
                    int sortingOrder = 10;
                    UIUtils.AddEffectSortingOrder(obj, sortingOrder);
                };
                
                // The effect sits 20 units below the icon's centre with 10 added to its sorting
                // order.
                item.effectLoader = new UIEffectLoader(new UIEffectLoaderSetting()
                {
                    effectId = 410474, 
                    callback = callback,
                    position = new Vector3(0f, -20f, 0f)
                });
                item.effectLoader.Load();
            }

            RectTransform itemTransform = item.transform;

            itemTransform.SetLocalPosition(uiPos.x, uiPos.y, 0 );
            itemTransform.SetLocalScaleSingle(1f);
            itemTransform.SetActive(true);
            
            // The icon appears at 0.2 scale; anim6 grows it to 1.
            itemTransform.SetLocalScaleSingle(0.2f);
            
            // Recomputed each call from the score icon's current position, then used for both the
            // click flight and the normal flight.
            weekChallengeScorePos = flyItemNode.InverseTransformPoint(imgWeekChallengeScore.position);
            float tempDistance = (float)Math.Sqrt((weekChallengeScorePos.x - uiPos.x) * (weekChallengeScorePos.x - uiPos.x) + (weekChallengeScorePos.y - uiPos.y) * (weekChallengeScorePos.y - uiPos.y));
            // Example: a 600-unit distance gives a 0.3 s flight.
            float moveTime = tempDistance / 2000f;
            // Shared by the click path and the normal path; it ends the chain, recycles the icon
            // and reports score.
            Action<object> endCb = (obj) =>
            {
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                
                itemTransform.SetSmartActive(false);
                weekChallengeFlyItemPool.Enqueue(item);
                NotifyEvent("UpdateWeekChallengeScore", score);
            };
            
            // A click replaces whatever chain is running with the straight flight, so the score is
            // reported once via endCb.
            item.button.SetClick(() =>
            {
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                
                item.anim = new CSMoveLocalTween(itemTransform, weekChallengeScorePos, moveTime);
                item.anim.SetComplete(endCb);
                item.anim.Play();
            });
            
            
            // Vertical bounce: up 6 units, fall about 98 over a third of a second, then small
            // rebounds, 0.8 s in total.
            var anim1 = new CSMoveLocalYTween(itemTransform, uiPos.y + 6.08f, 0.0667f);
            anim1.SetEase(LeanTweenType.easeOutQuad);
            var anim2 = new CSMoveLocalYTween(itemTransform, uiPos.y - 97.8f, 1 / 3f);
            anim2.SetEase(LeanTweenType.easeInQuad);
            var anim3 = new CSMoveLocalYTween(itemTransform, uiPos.y - 93.6f, 0.1333f);
            var anim4 = new CSMoveLocalYTween(itemTransform, uiPos.y - 97.8f, 0.1333f);
            var anim5 = new CSMoveLocalYTween(itemTransform, uiPos.y - 96.2f, 0.1333f);
            CSSequenceTween anim1234 = new CSSequenceTween(new CSLeanBase[] { anim1, anim2, anim3, anim4, anim5 });

            // Squash: grow to 1 over 0.2 s, then alternating x and y stretches settling at 1, also
            // 0.8 s in total.
            var anim6 = new CSScaleTween(itemTransform, 1f, 0.2f);
            
            var anim71 = new CSScaleXTween(itemTransform, 0.92f, 0.1f);
            var anim72 = new CSScaleYTween(itemTransform, 1.12f, 0.1f);
            CSParallelTween anim7172 = new CSParallelTween(new CSLeanBase[] { anim71, anim72 });
            var anim81 = new CSScaleXTween(itemTransform, 1.07f, 0.1f);
            var anim82 = new CSScaleYTween(itemTransform, 0.96f, 0.1f);
            CSParallelTween anim8182 = new CSParallelTween(new CSLeanBase[] { anim81, anim82 });
            var anim91 = new CSScaleXTween(itemTransform, 0.97f, 0.1333f);
            var anim92 = new CSScaleYTween(itemTransform, 1.03f, 0.1333f);
            CSParallelTween anim9192 = new CSParallelTween(new CSLeanBase[] { anim91, anim92 });
            var anim101 = new CSScaleXTween(itemTransform, 1.02f, 0.1333f);
            var anim102 = new CSScaleYTween(itemTransform, 0.98f, 0.1333f);
            CSParallelTween anim101102 = new CSParallelTween(new CSLeanBase[] { anim101, anim102 });
            var anim111 = new CSScaleXTween(itemTransform, 1f, 0.1333f);
            var anim112 = new CSScaleYTween(itemTransform, 1f, 0.1333f);
            CSParallelTween anim111112 = new CSParallelTween(new CSLeanBase[] { anim111, anim112 });
            CSSequenceTween anim67 = new CSSequenceTween(new CSLeanBase[] { anim6, anim7172, anim8182, anim9192, anim101102, anim111112 });

            // The 1 s delay is the longest member of the group, so the flight begins about 1 s
            // after the drop starts.
            CSDelayTween anim12 = new CSDelayTween(1f);
            
            item.anim = new CSParallelTween(new CSLeanBase[] { anim1234, anim67 , anim12});
            
            // Replaces the finished intro chain with the flight chain on the same field so a click
            // or OnHide can find it.
            Action<object> cb = (obj) =>
            {
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                item.anim = new CSMoveLocalTween(itemTransform, weekChallengeScorePos, moveTime);
                item.anim.SetComplete(endCb);
                item.anim.Play();
            };
            item.anim.SetComplete(cb);
            item.anim.Play();
        }

        #endregion
        
        #region 英雄塔技能释放飞物品

        /// <summary>
        /// Shows a defense skill name banner above the player's strategy entity. Nothing happens
        /// when the defense config has shout 0; otherwise the banner slides, scales and fades in
        /// and out over about 1.07 s and is recycled.
        /// </summary>
        private void ShowFlyRampartSkillItem(FlyRampartSkillData data)
        {
            RampartSkillFlyItem item;

            int groupIndex = data.groupIndex;
            int itemId = data.defenseId;
            
            // Indexing the table throws if defenseId has no entry.
            DefenseInfo config = DT.DefenseData.data_get_defense_base[itemId];
            
            // A shout of 0 means no banner; the check comes before the move node is activated.
            if (config.shout == 0)
            {
                return;
            }

            // The parent must be active for the banner to show, and positions are projected into
            // this node, not flyItemNode.
            ToLuaShortcut.SetSmartActive(flyItemMoveNode, true);
            BattleRoleStrategyEntity roleEntity = battleChessProxy.GetRoleStrategyEntity(groupIndex);

            // The banner anchors on the group's strategy entity render position.
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(roleEntity.GetRenderPos());
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemMoveNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);
            
            // New banners are parented under flyItemMoveNode with an effect loader; both
            // CanvasGroups are read from the children once.
            if (!rampartSkillFlyItemPool.TryDequeue(out item))
            {
                item = new RampartSkillFlyItem();
                item.obj = UnityEngine.Object.Instantiate(rampartSkillItemTemplate);
                item.transform = (RectTransform) item.obj.transform;
                item.bg = (RectTransform) item.transform.Find("bg");
                item.bgCanvasGroup = item.bg.GetComponent<CanvasGroup>();
                item.lblName = item.transform.FindTextComponent("lbl_name");
                item.nameCanvasGroup = item.lblName.transform.GetComponent<CanvasGroup>();
                item.transform.SetParentNormalized(flyItemMoveNode);
                item.effectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 410542, parent = item.transform, sortingOrder = 10
                });
            }

            RectTransform itemTransform = item.transform;
            // In PvP an opponent's banner is 2300 units up instead of 100; in co-op group 1 shifts
            // 40 right and other groups 40 left.
            int offsetY = 100;
            int offsetX = 0;
            if (battleProxy.IsPvp())
            {
                if (!battlePvpProxy.IsMe(groupIndex))
                {
                    offsetY = 2300;
                }
            }

            if (battleProxy.IsCooperate())
            {
                offsetX = groupIndex == 1 ? 40 : -40;
            }
            
            itemTransform.SetLocalPosition(uiPos.x + offsetX, uiPos.y + offsetY, 0);
            itemTransform.SetLocalScaleSingle(1f);
            // Moving to the last sibling draws the newest banner above earlier ones.
            itemTransform.SetAsLastSibling();
            itemTransform.SetActive(true);

            RectTransform bg = item.bg;
            RectTransform nameTrans = (RectTransform)item.lblName.transform;
            // Both parts start transparent with zero y scale so they can grow in.
            item.bgCanvasGroup.alpha = 0f;
            item.nameCanvasGroup.alpha = 0f;

            item.lblName.text = config.skill_name;
            
            bg.SetLocalPosition(108.2f, 50.4f, 0f);
            bg.SetLocalScale(1, 0, 1);

            nameTrans.SetLocalPosition(-126.1f, -1.6f, 0f);
            nameTrans.SetLocalScale(1, 0, 1);
            
            // Background: slide to the origin in 0.1333 s, hold 0.5 s, rise to y 5.4 in 0.2667 s;
            // meanwhile its y scale grows to 1 in 0.1 s.
            var anim1 = new CSMoveAnchorTween(bg, new Vector2(0f, 0f), 0.1333f);
            anim1.SetEase(LeanTweenType.easeOutSine);
            var anim2 = new CSDelayTween(0.5f);
            var anim3 = new CSMoveAnchorYTween(bg, 5.4f, 0.2667f);
            anim3.SetEase(LeanTweenType.easeInSine);
            CSSequenceTween anim123 = new CSSequenceTween(new CSLeanBase[] { anim1, anim2, anim3 });
            
            var anim4 = new CSScaleYTween(bg, 1f, 0.1f);

            // Background alpha: in over 0.0333 s, hold 0.6667 s, out over 0.2 s, 0.9 s in total.
            var anim51 = new CSToCanvasGroupAlphaTween(item.bgCanvasGroup, 1f, 0.0333f);
            var anim52 = new CSDelayTween(0.6667f);
            var anim53 = new CSToCanvasGroupAlphaTween(item.bgCanvasGroup, 0f, 0.2f);
            CSSequenceTween anim5253 = new CSSequenceTween(new CSLeanBase[] { anim51, anim52, anim53 });
            CSParallelTween anim123445253 = new CSParallelTween(new CSLeanBase[] { anim123, anim4, anim5253 });
            
            // Name: slide to (0, 14), hold 0.5 s, rise to y 25.6 in 0.3667 s, 1.0 s in total.
            var anim91 = new CSMoveAnchorTween(nameTrans, new Vector2(0f, 14f), 0.1333f);
            anim91.SetEase(LeanTweenType.easeOutSine);
            var anim92 = new CSDelayTween(0.5f);
            var anim93 = new CSMoveAnchorYTween(nameTrans, 25.6f, 0.3667f);
            anim93.SetEase(LeanTweenType.easeInSine);
            CSSequenceTween anim91223 = new CSSequenceTween(new CSLeanBase[] { anim91, anim92, anim93 });

            // The name pops from a squashed 1.4 × 0.5 to 1.7 and back to 1 within about 0.13 s.
            var anim101 = new CSScaleToTween(nameTrans, new Vector3(1.4f, 0.5f, 1f), 0.0333f);
            var anim102 = new CSScaleToTween(nameTrans, new Vector3(1.7f, 1.7f, 1f), 0.0333f);
            var anim103 = new CSScaleToTween(nameTrans, new Vector3(1f, 1f, 1f), 0.0667f);
            CSSequenceTween anim101102103 = new CSSequenceTween(new CSLeanBase[] { anim101, anim102, anim103 });
            
            // Name alpha lasts 0.0333 + 0.8333 + 0.2, about 1.07 s, the longest track, so it sets
            // when the banner recycles.
            var anim111 = new CSToCanvasGroupAlphaTween(item.nameCanvasGroup, 1f, 0.0333f);
            var anim112 = new CSDelayTween(0.8333f);
            var anim113 = new CSToCanvasGroupAlphaTween(item.nameCanvasGroup, 0f, 0.2f);
            CSSequenceTween anim111112113 = new CSSequenceTween(new CSLeanBase[] { anim111, anim112, anim113 });
            CSParallelTween anim91234101102103111112113 = new CSParallelTween(new CSLeanBase[] { anim91223, anim101102103, anim111112113 });
            
            item.anim = new CSParallelTween(new CSLeanBase[] { anim123445253, anim91234101102103111112113});
            // Recycling hides the banner and enqueues it; the move node stays active.
            item.anim.SetComplete((obj) =>
            {
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                
                itemTransform.SetSmartActive(false);
                rampartSkillFlyItemPool.Enqueue(item);
            });
            item.anim.Play();
        }

        #endregion
        
        #region 圣诞挑战飞宝箱

        /// <summary>
        /// Same arc and timing as ShowGuildFlyBox, ending at the Christmas box icon, with its own
        /// effects. The show and explode effects are detached from the box so they stay behind
        /// while it moves.
        /// </summary>
        private void ShowChristmasFlyBox(Vector3 startPos)
        {
            ChristmasFlyBoxItem item;
            Vector3 screenPos = BattleDefine.entityCamera.WorldToScreenPoint(startPos);
            RectTransformUtility.ScreenPointToLocalPointInRectangle(flyItemNode, screenPos, CameraUtils.GetUICamera(), out Vector2 uiPos);
            // Start is lifted 80 units above the projected point, as for the guild box.
            uiPos.y += 80;
            if (!christmasFlyBoxItemPool.TryDequeue(out item))
            {
                item = new ChristmasFlyBoxItem();
                item.obj = UnityEngine.Object.Instantiate(christmasFlyBoxItemTemplate);
                item.transform = (RectTransform)item.obj.transform;
                item.transform.SetParentNormalized(flyItemNode);
                item.imgShadow = (RectTransform)item.transform.Find("img_shadow");
                item.imgBox = (RectTransform)item.transform.Find("img_box");
                
                item.showEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 400597, parent = item.transform, sortingOrder = 13
                });
                item.bgEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 400598, parent = item.transform, sortingOrder = 13, active = false
                });
                item.explodeEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 400600, parent = item.transform, sortingOrder = 13, active = false
                });
                item.downEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 400599, parent = item.transform, sortingOrder = 13, active = false
                });
                item.bulletEffectLoader = UIUtils.CreateEffectLoader(new CreateUIEffectLoaderParam()
                {
                    effectId = 400601, parent = item.transform, sortingOrder = 13, active = false
                });
            }

            RectTransform itemTransform = item.transform;

            // Both effects are re-attached to the box and centred each run because earlier runs
            // moved them to flyItemNode.
            item.showEffectLoader.SetParent(item.transform);
            item.showEffectLoader.ChangePos(new Vector3(0f, 0f, 0));
            item.explodeEffectLoader.SetParent(item.transform);
            item.explodeEffectLoader.ChangePos(new Vector3(0, 0, 0));
            
            itemTransform.SetLocalPosition(uiPos.x, uiPos.y, 0);
            itemTransform.SetLocalScale(0f, 0f, 0f);
            item.imgShadow.SetSmartActive(true);
            item.imgBox.SetSmartActive(true);
            
            // After the box is placed, the show effect is moved to flyItemNode so it no longer
            // follows the box's later moves.
            item.showEffectLoader.SetParent(flyItemNode);
            item.showEffectLoader.ChangeScale(new Vector3(1f, 1f, 1));
            item.showEffectLoader.SetActive(false);
            item.showEffectLoader.SetActive(true);
            item.bgEffectLoader.SetActive(false);
            item.explodeEffectLoader.SetActive(false);
            item.downEffectLoader.SetActive(false);
            item.bulletEffectLoader.SetActive(false);

            itemTransform.SetActive(true);

            float speedX = 0.29310346f;

            // 69.6² + 173.3² = 4844.16 + 30032.89 = 34877.05, the same squared radius as stopR in
            // ShowGuildFlyBox, so both boxes land on a circle of about 186.75 units.
            double sqrtDenominator = Math.Pow(-69.5999984741211, 2) + Math.Pow(-173.3, 2);
            double sqrtNumation = Math.Sqrt(sqrtDenominator);
            // As for the guild box, a random whole x with a random sign picks the landing point on
            // the lower half of that circle.
            int gitterWork = BaseUtils.MathRandom(1, (int)sqrtNumation);
            gitterWork = BaseUtils.MathRandom(1, 2) == 1? gitterWork : -gitterWork;
            double gitterWorkY = -Math.Sqrt(sqrtDenominator - Math.Pow(gitterWork, 2));
            float posX = gitterWork * speedX;

            float posY = 53.30f;
            
            var anim1 = new CSScaleTween(itemTransform, 1f, 0.3333f);
            anim1.SetEase(LeanTweenType.easeOutCubic);
            var anim2 = new CSMoveLocalXTween(itemTransform, uiPos.x + posX, 0.2667f);
            anim2.SetEase(LeanTweenType.easeInQuad);
            var anim3 = new CSMoveLocalYTween(itemTransform, uiPos.y + posY, 0.2667f);
            anim3.SetEase(LeanTweenType.easeOutSine);
            CSParallelTween anim23 = new CSParallelTween(new CSLeanBase[] { anim2, anim3 });

            var anim4 = new CSMoveLocalXTween(itemTransform, uiPos.x + gitterWork, 0.3f);
            anim4.SetEase(LeanTweenType.easeOutQuad);
            var anim5 = new CSMoveLocalYTween(itemTransform, (uiPos.y + (float)gitterWorkY), 0.3f);
            anim5.SetEase(LeanTweenType.easeInOutSine);
            CSParallelTween anim45 = new CSParallelTween(new CSLeanBase[] { anim4, anim5 });

            CSSequenceTween anim2345 = new CSSequenceTween(new CSLeanBase[] { anim23, anim45 });
            CSParallelTween anim12345 = new CSParallelTween(new CSLeanBase[] { anim1, anim2345 });

            // Here the box image hides on landing, leaving the effects and shadow.
            var anim6 = new CSCallBackTween(() =>
            {
                item.bgEffectLoader.SetActive(true);
                item.downEffectLoader.SetActive(true);
                item.imgBox.SetSmartActive(false);
            });

            CSDelayTween anim7 = new CSDelayTween(1.63f);

            // Moving the explode effect to flyItemNode before it plays keeps it where the box
            // burst while the box flies off.
            CSCallBackTween anim8 = new CSCallBackTween(() =>
            {
                item.explodeEffectLoader.SetParent(flyItemNode);
                item.explodeEffectLoader.SetActive(true);
            });

            CSDelayTween anim9 = new CSDelayTween(0.15f);

            CSCallBackTween anim12 = new CSCallBackTween(() =>
            {
                item.imgShadow.SetSmartActive(false);
                item.bgEffectLoader.SetActive(false);
                item.downEffectLoader.SetActive(false);
                item.bulletEffectLoader.SetActive(true);
            });

            var anim13 = new CSMoveLocalTween(itemTransform, christmasChallengeBoxPos, 0.6667f);
            anim13.SetEase(LeanTweenType.easeOutQuad);
            
            // Order: appear and arc, landing effects, 1.63 s wait, explode, 0.15 s wait, swap to
            // the bullet effect, 0.6667 s flight, recycle.
            item.anim = new CSSequenceTween(new CSLeanBase[] { anim12345, anim6, anim7, anim8, anim9, anim12, anim13});
            item.anim.SetComplete((obj) =>
            {
                if (item.anim != null)
                {
                    item.anim.Destroy();
                    item.anim = null;
                }
                
                itemTransform.SetSmartActive(false);
                christmasFlyBoxItemPool.Enqueue(item);
            });
            item.anim.Play();
        }
        #endregion
    }
}
